/*
 * Keeps window positions, last-used paths and the last check state in an ini file beside the
 * executable, and exposes assembly metadata and a per-user folder path. The static constructor
 * fixes SystemPath before any member runs, and IniFilePath is built from it. Every property reads
 * or writes one section/key pair through the shared helpers at the bottom, which call the Win32
 * profile functions. Nothing is cached, so each getter returns what the file holds at that moment.
 * Points and sizes are stored as "a,b" text, and enums are stored by name; both are parsed back
 * with a fallback value when the key is missing or unreadable.
 */
using System;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.Reflection;
using System.IO;

namespace FormatChecker
{
    class SystemSettings
    {
        /// <summary>
        /// These three read attributes and the name of the running assembly; the title and company
        /// also form part of TempPath.
        /// </summary>
        public static string AssemblyTitle { get { return Assembly.GetExecutingAssembly().GetCustomAttribute<AssemblyTitleAttribute>().Title; } }
        public static string AssemblyCompany { get { return Assembly.GetExecutingAssembly().GetCustomAttribute<AssemblyCompanyAttribute>().Company; } }
        public static Version AssemblyVersion { get { return Assembly.GetExecutingAssembly().GetName().Version; } }
        /// <summary>
        /// Assigned only in the static constructor, and read-only to other code.
        /// </summary>
        public static string SystemPath { get; private set; }
        private const string IniFileName = "FormatChecker.ini";
        /// <summary>
        /// Combined on each access; for example, an executable in C:\App gives
        /// C:\App\FormatChecker.ini.
        /// </summary>
        public static string IniFilePath { get { return Path.Combine(SystemPath, IniFileName); } }
        /// <summary>
        /// Only builds the path as AppData\company\title; nothing here creates the folder.
        /// </summary>
        public static string TempPath { get { return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), AssemblyCompany, AssemblyTitle); } }

        /// <summary>
        /// Runs before the first access to any static member, so SystemPath is already set whenever
        /// IniFilePath is evaluated.
        /// </summary>
        static SystemSettings()
        {
            SystemPath = Path.GetDirectoryName(Application.ExecutablePath);
        }

        #region ini

        /// <summary>
        /// Stored as "x,y"; a missing or malformed value reads back as Point.Empty (0,0).
        /// </summary>
        public static Point MainWindowLocation
        {
            get { return GetIniPoint("メイン", "WindowLocation", IniFilePath); }
            set { SetIniPoint("メイン", "WindowLocation", value, IniFilePath); }
        }

        /// <summary>
        /// Stored as "width,height"; a missing or malformed value reads back as Size.Empty.
        /// </summary>
        public static Size MainWindowSize
        {
            get { return GetIniSize("メイン", "WindowSize", IniFilePath); }
            set { SetIniSize("メイン", "WindowSize", value, IniFilePath); }
        }

        public static FormWindowState MainWindowState
        {
            get
            {
                // Normal is kept when the key is missing or its text is not a FormWindowState
                // name.
                FormWindowState result = FormWindowState.Normal;
                if (Enum.TryParse(GetIniValue("メイン", "WindowState", IniFilePath), out FormWindowState fws))
                    result = fws;
                return result;
            }
            set { SetIniValue("メイン", "WindowState", value.ToString(), IniFilePath); }
        }

        /// <summary>
        /// Reads as an empty string when the key or the file is absent, because GetIniValue passes
        /// an empty default.
        /// </summary>
        public static string HeaderFilePath
        {
            get { return GetIniValue("前回値", "HeaderFilePath", IniFilePath); }
            set { SetIniValue("前回値", "HeaderFilePath", value, IniFilePath); }
        }

        public static CheckStatus CheckStatus
        {
            get
            {
                // Initial is kept when no saved state exists or the saved text does not parse.
                CheckStatus ct = CheckStatus.Initial;
                if (Enum.TryParse(GetIniValue("前回値", "CheckStatus", IniFilePath), out CheckStatus cs))
                    ct = cs;
                return ct;
            }
            set { SetIniValue("前回値", "CheckStatus", value.ToString(), IniFilePath); }
        }

        public static ファイル種類 FormatType
        {
            get
            {
                ファイル種類 ft;
                // The parse result is ignored, so ft is whatever EnumEx.TryParse assigned to its
                // out parameter.
                EnumEx.TryParse<ファイル種類>(GetIniValue("前回値", "FormatType", IniFilePath), out ft);
                return ft;
            }
            set { SetIniValue("前回値", "FormatType", value.ToString(), IniFilePath); }
        }

        public static string HedFileFolder
        {
            get { return GetIniValue("前回値", "HedFileFolder", IniFilePath); }
            set { SetIniValue("前回値", "HedFileFolder", value, IniFilePath); }
        }

        public static string GeoJSONFolder
        {
            get { return GetIniValue("前回値", "GeoJSONFolder", IniFilePath); }
            set { SetIniValue("前回値", "GeoJSONFolder", value, IniFilePath); }
        }

        /// <summary>
        /// The section is named after the record type and holds separate SearchLocation and
        /// ShowLocation keys, so the search and show positions for 筆 share a section but not a key.
        /// </summary>
        public static Point SearchChibanLocation
        {
            get { return GetIniPoint("筆", "SearchLocation", IniFilePath); }
            set { SetIniPoint("筆", "SearchLocation", value, IniFilePath); }
        }

        public static Point SearchDotLocation
        {
            get { return GetIniPoint("筆界点", "SearchLocation", IniFilePath); }
            set { SetIniPoint("筆界点", "SearchLocation", value, IniFilePath); }
        }

        public static Point SearchMapLocation
        {
            get { return GetIniPoint("地図番号", "SearchLocation", IniFilePath); }
            set { SetIniPoint("地図番号", "SearchLocation", value, IniFilePath); }
        }

        public static Point SearchTraverLocation
        {
            get { return GetIniPoint("図根点", "SearchLocation", IniFilePath); }
            set { SetIniPoint("図根点", "SearchLocation", value, IniFilePath); }
        }

        /// <summary>
        /// 地区別情報 has only a ShowLocation key; it has no search position.
        /// </summary>
        public static Point ShowHeaderLocation
        {
            get { return GetIniPoint("地区別情報", "ShowLocation", IniFilePath); }
            set { SetIniPoint("地区別情報", "ShowLocation", value, IniFilePath); }
        }

        public static Point ShowChibanLocation
        {
            get { return GetIniPoint("筆", "ShowLocation", IniFilePath); }
            set { SetIniPoint("筆", "ShowLocation", value, IniFilePath); }
        }

        public static Point ShowDotLocation
        {
            get { return GetIniPoint("筆界点", "ShowLocation", IniFilePath); }
            set { SetIniPoint("筆界点", "ShowLocation", value, IniFilePath); }
        }
        public static Point ShowMapLocation
        {
            get { return GetIniPoint("地図番号", "ShowLocation", IniFilePath); }
            set { SetIniPoint("地図番号", "ShowLocation", value, IniFilePath); }
        }

        public static Point ShowTraverLocation
        {
            get { return GetIniPoint("図根点", "ShowLocation", IniFilePath); }
            set { SetIniPoint("図根点", "ShowLocation", value, IniFilePath); }
        }

        /// <summary>
        /// PreviousValue is a third key in the same sections that hold the dialog positions.
        /// </summary>
        public static string PreviousDotValue
        {
            get { return GetIniValue("筆界点", "PreviousValue", IniFilePath); }
            set { SetIniValue("筆界点", "PreviousValue", value, IniFilePath); }
        }

        public static string PreviousMapValue
        {
            get { return GetIniValue("地図番号", "PreviousValue", IniFilePath); }
            set { SetIniValue("地図番号", "PreviousValue", value, IniFilePath); }
        }

        public static string PreviousTraverValue
        {
            get { return GetIniValue("図根点", "PreviousValue", IniFilePath); }
            set { SetIniValue("図根点", "PreviousValue", value, IniFilePath); }
        }

        #endregion

        #region 共通メソッド

        /// <summary>
        /// Reads into a 1024-character buffer with an empty default, so a missing key or file
        /// yields "" and the API truncates any longer value to fit.
        /// </summary>
        public static string GetIniValue(string section, string key, string iniPath)
        {
            StringBuilder retVal = new StringBuilder(1024);
            // The buffer's capacity is passed as its size; the count of characters copied, which
            // the API returns, is not used.
            Kernel32.GetPrivateProfileStringBuilder(section, key, "", retVal, Convert.ToUInt32(retVal.Capacity), iniPath);
            return retVal.ToString();
        }

        /// <summary>
        /// Example: "120,45" gives Point(120,45); "120", "1,2,3" or "a,45" all give Point.Empty.
        /// </summary>
        public static Point GetIniPoint(string section, string key, string iniPath)
        {
            Point rtn = Point.Empty;
            string value = GetIniValue(section, key, iniPath);
            if (!string.IsNullOrEmpty(value))
            {
                string[] points = value.Split(',');
                // Only exactly two comma-separated parts are accepted.
                if (2 == points.Length)
                {
                    // Both parts must parse; a saved "0,0" cannot be told apart from a missing
                    // key.
                    if (int.TryParse(points[0], out int x) && int.TryParse(points[1], out int y))
                        rtn = new Point(x, y);
                }
            }
            return rtn;
        }

        /// <summary>
        /// Parses the same way as GetIniPoint, so "800,600" gives Size(800,600) and anything
        /// malformed gives Size.Empty.
        /// </summary>
        public static Size GetIniSize(string section, string key, string iniPath)
        {
            Size rtn = Size.Empty;
            string value = GetIniValue(section, key, iniPath);
            if (!string.IsNullOrEmpty(value))
            {
                string[] sizes = value.Split(',');
                if (2 == sizes.Length)
                {
                    if (int.TryParse(sizes[0], out int width) && int.TryParse(sizes[1], out int height))
                        rtn = new Size(width, height);
                }
            }
            return rtn;
        }

        /// <summary>
        /// WritePrivateProfileString creates the file, section and key as needed; its result is not
        /// checked, and the input value is returned unchanged.
        /// </summary>
        public static string SetIniValue(string section, string key, string value, string iniPath)
        {
            Kernel32.WritePrivateProfileString(section, key, value, iniPath);
            return value;
        }

        public static string SetIniPoint(string section, string key, Point point, string iniPath)
        {
            // Writes the form GetIniPoint parses; for example, Point(-8,30) becomes "-8,30".
            string value = string.Format("{0},{1}", point.X, point.Y);
            Kernel32.WritePrivateProfileString(section, key, value, iniPath);
            return value;
        }

        public static string SetIniSize(string section, string key, Size size, string iniPath)
        {
            // Writes the form GetIniSize parses; for example, Size(800,600) becomes "800,600".
            string value = string.Format("{0},{1}", size.Width, size.Height);
            Kernel32.WritePrivateProfileString(section, key, value, iniPath);
            return value;
        }

        #endregion
    }
}
