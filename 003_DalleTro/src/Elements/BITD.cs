/*
 * Sequential layout of bit-string lengths and pointers for both the variable-data side and the
 * template side.
 */
using System.Runtime.InteropServices;

namespace DalleTro.Elements
{
    // BITD可変データ情報構造体
    [StructLayout(LayoutKind.Sequential)]
    public unsafe struct BITD
    {
        public short bitlen;        // ビット列データ全体のデータ長
        public int* bbitp;          // 可変データ側ビット列データ先頭アドレス
        public int* tbitp;          // テンプレート側ビット列データ先頭アドレス
        public short dtlen;         // 1データあたりのデータ長(バイト);
        public byte* bdtp;          // 可変データ側文字列データ(Shift-JISコード列;asciiもあり)
        /// <summary>
        /// The fixed buffer stores six shorts inline in the struct rather than behind a pointer.
        /// </summary>
        public fixed short ktcnt[6];    // テンプレート側文字列(連続)繰り返し数
    }
}
