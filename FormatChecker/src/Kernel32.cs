/*
 * Declares P/Invoke bindings to the Win32 ini-file read and write functions, both using Unicode
 * strings, which SystemSettings calls for every setting.
 */
using System.Runtime.InteropServices;
using System.Text;

namespace FormatChecker
{
    static class Kernel32
    {
        /// <summary>
        /// Bound to GetPrivateProfileString: the caller supplies the buffer and its size in
        /// characters, and the function copies the stored value, or the default, into it.
        /// </summary>
        [DllImport("KERNEL32.DLL", EntryPoint = "GetPrivateProfileString", CharSet = CharSet.Unicode)]
        public static extern uint GetPrivateProfileStringBuilder(
            string lpAppName,
            string lpKeyName,
            string lpDefault,
            StringBuilder lpReturnedString,
            uint nSize,
            string lpFileName
        );

        [DllImport("KERNEL32.dll", CharSet = CharSet.Unicode)]
        public static extern int WritePrivateProfileString(string lpAppName,
                string lpKeyName, string lpString, string lpFileName);
    }
}
