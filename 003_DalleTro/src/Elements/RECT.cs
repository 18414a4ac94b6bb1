/*
 * Sequential int fields in left, top, right, bottom order match the Win32 RECT layout.
 */
using System.Runtime.InteropServices;

namespace DalleTro.Elements
{
    /// <summary>
    /// Win32API互換;RECT構造体のC#版
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct RECT
    {
        public int left;
        public int top;
        public int right;
        public int bottom;
    }
}
