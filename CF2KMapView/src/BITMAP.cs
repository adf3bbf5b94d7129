using System;
using System.Runtime.InteropServices;

namespace FormatChecker
{
    /// <summary>
    /// BITMAP 構造体
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct BITMAP
    {
        /// <summary>
        /// The field order and sizes must match the native BITMAP layout exactly, because the
        /// struct is marshalled sequentially.
        /// </summary>
        public int bmType;                // ビットマップタイプ定数 ※0 を含む
        public int bmWidth;               // ビットマップの幅
        public int bmHeight;              // ビットマップの高さ
        public int bmWidthBytes;          // ビットマップの 1 ラインあたりのバイト数
        public System.UInt16 bmPlanes;    // ビットプレーンの数
        public System.UInt16 bmBitsPixel; // ピクセルあたりのビット数
        public IntPtr bmBits;             // ビット配列へのポインタ
    }
}
