/*
 * Holds signed A and C values with an unsigned B, in native field order.
 */
using System.Runtime.InteropServices;

namespace DalleTro.Elements
{
    // ABC文字幅情報構造体
    [StructLayout(LayoutKind.Sequential)]
    public struct ABC
    {
        public int abcA;    // abcA値
        public uint abcB;   // abcB値
        public int abcC;    // abcC値
    }
}
