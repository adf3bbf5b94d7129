/*
 * Starts a single-instance Windows Forms application after confirming the OS is Windows 10 or
 * later, and routes every unhandled exception to one handler. That handler appends the error to a
 * daily log file, shows a message chosen by exception type, disposes all open forms and exits. The
 * retry helper lets the log folder be created even when the file system briefly refuses.
 */
using FormatCheckLibrary;
using System;
using System.IO;
using System.Linq;
using System.Management;
using System.Threading;
using System.Text;
using System.Windows.Forms;

namespace FormatChecker
{
    static class Program
    {
        /// <summary>
        /// Pause in milliseconds after each failed attempt; with the maximum of 60 attempts, a step
        /// that keeps failing sleeps about 30 seconds before giving up.
        /// </summary>
        private const int OPERATION_RETRY_SPAN = 500;
        private const int OPERATION_RETRY_MAX = 60;

        [STAThread]
        static void Main()
        {
            string asmName = SystemSettings.AssemblyTitle;

            // Catches exceptions raised on the UI thread while messages are dispatched.
            System.Windows.Forms.Application.ThreadException +=
                new ThreadExceptionEventHandler(Application_ThreadException);
            // Mono runs key preprocessing (menu shortcuts and menu keys) outside the dispatch that
            // hands exceptions to ThreadException; they end the process as unhandled, so they reach
            // the same handler here first.
            AppDomain.CurrentDomain.UnhandledException += (sender, e) =>
                Application_ThreadException(sender, new ThreadExceptionEventArgs((Exception)e.ExceptionObject));
            // SetCompatibleTextRenderingDefault must run before any window is created, or it
            // throws InvalidOperationException, so both calls come before MainForm.
            System.Windows.Forms.Application.EnableVisualStyles();
            System.Windows.Forms.Application.SetCompatibleTextRenderingDefault(false);

            // The named mutex allows one instance at a time; createdNew is false when another
            // process already holds the name.
            Mutex mutex = new Mutex(true, "FormatChecker", out bool createdNew);
            try
            {
                if (!createdNew)
                {
                    MessageBox.Show(asmName + "は、既に起動されています。",
                        asmName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }

                if (!Program.IsWindows10())
                {
                    MessageBox.Show(asmName + "は、Microsoft Windows 10 以上が必要です。",
                        asmName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

                System.Windows.Forms.Application.Run(new MainForm());
            }
            finally
            {
                // Only the process that created and owns the mutex may release it; releasing a
                // mutex not owned would throw.
                if (createdNew)
                {
                    mutex.ReleaseMutex();
                }
            }
        }

        // スレッド上で例外が発生するとイベントハンドラへ制御が移動
        internal static void Application_ThreadException(object sender, ThreadExceptionEventArgs e)
        {
            string asmName = SystemSettings.AssemblyTitle;

            // エラーログ
            string logPath = Path.Combine(SystemSettings.TempPath, "ログ");
            if (!Directory.Exists(logPath))
            {
                // Creation is retried because the folder may be briefly locked or unavailable; if
                // every attempt fails, the last exception escapes from this handler.
                ExecuteRetryAction(() =>
                {
                    Directory.CreateDirectory(logPath);
                });
            }
            // Opens in append mode, so all errors of one day collect in one file named by that day
            // in yyyyMMdd form.
            using (StreamWriter writer = new StreamWriter(
                Path.Combine(logPath, DateTime.Now.ToString("yyyyMMdd") + ".log"), true, Encoding.UTF8))
            {
                var dateText = DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss");
                var errorText = e.Exception.ToString();
                
                // Each entry holds the timestamp, the current header file path and the full
                // exception text, including the stack trace.
                writer.WriteLine(dateText + "," + CF2KFile.HeaderFilePath + "," + errorText);
            }
            
            // 表示メッセージ
            var message = "エラーが発生したため、" + asmName + "を終了します。";
            // Out-of-memory gets a fixed text, IOException shows its own message, and every other
            // exception keeps the generic text.
            if (e.Exception is OutOfMemoryException)   // OutOfMemoryException
            {
                message =
                    "空きメモリが不足しているため、処理を続行できません。" + Environment.NewLine +
                    Environment.NewLine + asmName + "を終了します。";
            }
            else if (e.Exception is IOException)
            {
                message = e.Exception.Message + Environment.NewLine + asmName + "を終了します。";
            }

            MessageBox.Show(message, asmName, MessageBoxButtons.OK, MessageBoxIcon.Warning);

            // Walks backwards because disposing a form removes it from OpenForms, which would
            // shift later indexes and skip forms in a forward loop.
            for (int i = System.Windows.Forms.Application.OpenForms.Count - 1; i >= 0; i--)
            {
                System.Windows.Forms.Application.OpenForms[i].Dispose();
            }
            System.Windows.Forms.Application.Exit();
        }

        #region OS情報

        public static bool IsWindows10()
        {
            using (var os = new ManagementClass("Win32_OperatingSystem"))
            {
                foreach (ManagementObject instance in os.GetInstances().Cast<ManagementObject>())
                {
                    // ToString(2) keeps major and minor only, so "10.0.19045" becomes "10.0".
                    var version = new Version((string)instance["Version"]);
                    var versionValue = version.ToString(2);

                    int.TryParse((string)instance["BuildNumber"], out int buildNumber);
                    // Requires version 10.0 and build 10240 or higher; a build number that fails
                    // to parse stays 0 and counts as older.
                    // Decides on the first instance only; if there are no instances, the method
                    // falls through and returns false.
                    return versionValue == "10.0" && buildNumber >= 10240;
                }
            }

            return false;
        }

        #endregion

        #region リトライ

        /// <summary>
        /// Runs the action up to OPERATION_RETRY_MAX times and returns true on the first success;
        /// after the last failure it rethrows that attempt's exception.
        /// </summary>
        private static bool ExecuteRetryAction(Action retryAction)
        {
            Exception exception = null;
            for (int i = 0; i < OPERATION_RETRY_MAX; i++)
            {
                exception = null;
                try
                {
                    retryAction();
                    return true;
                }
                catch (Exception ex)
                {
                    exception = ex;
                    // Sleeps after every failure, including the final one before the exception is
                    // rethrown.
                    System.Threading.Thread.Sleep(OPERATION_RETRY_SPAN);
                }
            }
            if (exception != null)
            {
                throw exception;
            }
            return false;
        }

        #endregion
    }
}
