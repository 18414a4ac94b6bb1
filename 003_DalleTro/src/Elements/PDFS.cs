using System;
using System.Runtime.InteropServices;

namespace DalleTro.Elements
{
    // PDFSPDF417コード情報構造体
    [StructLayout(LayoutKind.Sequential)]
    unsafe public struct PDFS
    {
        /// <summary>
        /// Smw must be in the range 3 to 6; the caller allocates the buffer behind dtp and len must
        /// match it.
        /// </summary>
        public Int16 Minm;      // 最小行数
        public Int16 Minp;      // 最小段数
        public Int16 Ecc;       // CheckData生成数
        public Int16 Dcw;       // 1: マクロ1次元; 2: マクロ2次元
        public Int16 Smw;       // 横モジュール幅サイズ(3〜6)
        public Int16 Cds;       // 0: バーの色は DC_BLACK; 1: CDS = DC_BRUSH を指定し 描画時に 0 以上を与える。
        public char* dtp;       // 入力バッファポインタ
        public Int16 len;       // 入力バッファ長
    }
}
