/*
 * Sequential layout of symbol settings and input buffer fields for native code.
 */
using System;
using System.Runtime.InteropServices;

namespace DalleTro.Elements
{
    // MAXIコード情報構造体
    [StructLayout(LayoutKind.Sequential)]
    unsafe public struct MAXI
    {
        public Int16 Symnum;        // SymbolのNo
        public Int16 Numsym;        // 入力データ数（一対多の場合；SPEED値が１以上の場合）
        public Int16 Md;            // マルチプル
        public char* Pcode;         // 入力データの文字数
        public Int16 Class;         // 以下，P140[分類]参照
        public Int16 Ccode;         // 国略号：0〜99999
        /// <summary>
        /// dtp and len together describe the input buffer as a pointer plus its length.
        /// </summary>
        public char* dtp;           // 入力バッファポインタ
        public Int16 len;           // 入力バッファ長
    }
}
