/*
 * Pairs the byte length of one data item with a pointer to its string bytes.
 */
using System.Runtime.InteropServices;

namespace DalleTro.Elements
{
    // BDT可変データ情報構造体
    [StructLayout(LayoutKind.Sequential)]
    public unsafe struct BDT
    {
        public short len;   // 1データあたりのデータ長(バイト);
        public byte* dt;    // 文字列データ
    }
}
