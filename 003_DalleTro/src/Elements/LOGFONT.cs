/*
 * Mirrors the Win32 LOGFONTW structure for interop, with fields in declaration order and strings
 * marshaled as Unicode, so it can be passed to or filled by native font functions.
 */
using System.Runtime.InteropServices;

namespace DalleTro.Elements
{
    /// <summary>
    /// Win32API互換;LOGFONT構造体のC#版
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    public struct LOGFONT
    {
        public int lfHeight;
        public int lfWidth;
        public int lfEscapement;
        public int lfOrientation;
        public int lfWeight;
        public byte lfItalic;
        public byte lfUnderline;
        public byte lfStrikeOut;
        public byte lfCharSet;
        public byte lfOutPrecision;
        public byte lfClipPrecision;
        public byte lfQuality;
        public byte lfPitchAndFamily;
        /// <summary>
        /// The face name is stored inline as 32 wide characters, counting the terminating null.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
        public string lfFaceName;
    }
}
