/*
 * Compares strings through the Windows shell's StrCmpLogicalW, so runs of digits compare by value
 * and "file2" sorts before "file10".
 */
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace FormatChecker
{
    /// <summary>
    /// 文字列比較クラス（Sortメソッドで使います）
    /// </summary>
    class LogicalStringComparer : IComparer, IComparer<string>
    {
        [DllImport("shlwapi.dll", CharSet = CharSet.Unicode, ExactSpelling = true)]
        private static extern int StrCmpLogicalW(string x, string y);
        public int Compare(string x, string y)
        {
            return StrCmpLogicalW(x, y);
        }
        public int Compare(object x, object y)
        {
            return this.Compare(x.ToString(), y.ToString());
        }
    }
}
