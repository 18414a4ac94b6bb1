/*
 * Mirrors the Win32 TEXTMETRIC structure for platform invoke; the sequential layout keeps the
 * native field order, so the fields must not be reordered.
 */
using System.Runtime.InteropServices;

namespace DalleTro.Elements
{
    /// <summary>
    /// Win32API互換;TEXTMETRIC構造体のC#版(Unicode)
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    public struct TEXTMETRIC
    {
        public int tmHeight;
        public int tmAscent;
        public int tmDescent;
        public int tmInternalLeading;
        public int tmExternalLeading;
        public int tmAveCharWidth;
        public int tmMaxCharWidth;
        public int tmWeight;
        public int tmOverhang;
        public int tmDigitizedAspectX;
        public int tmDigitizedAspectY;
        /// <summary>
        /// Under CharSet.Unicode these char fields marshal as two-byte WCHAR values, matching the
        /// wide form of the native structure.
        /// </summary>
        public char tmFirstChar;
        public char tmLastChar;
        public char tmDefaultChar;
        public char tmBreakChar;
        public byte tmItalic;
        public byte tmUnderlined;
        public byte tmStruckOut;
        public byte tmPitchAndFamily;
        public byte tmCharSet;
    }
}
