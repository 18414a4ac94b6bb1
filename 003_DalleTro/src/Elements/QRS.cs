using System;
using System.Runtime.InteropServices;

namespace DalleTro.Elements
{
    // QRSQRコード情報構造体
    [StructLayout(LayoutKind.Sequential)]
    public unsafe struct QRS
    {
        /// <summary>
        /// The listed ranges hold: Ecc 0 to 3, Rmd 1 to 2, and Md -1 to 7, where -1 picks the
        /// masking type automatically.
        /// </summary>
        public Int16 Ecc;       // 誤り訂正レベル( 0-3)
        public Int16 Rmd;       // 要求モデル( 1-2; Model1, Model2)
        public Int16 Cel;       // セルサイズ
        public Int16 Did;       // データID( 1-15) -既知
        public Int16 Didt;      // 構造連接数( 1-64) -既知
        public Int16 Parity;    // 構造連接データの誤り訂正情報( 0-255) -既知
        public Int16 Md;        // マスキングタイプ(初期値 = -1：自動選択)(-1-7)
        public Int16 Modle;     // 生成したQRのタイプ(1-2)
        public char* dtp;       // 入力バッファポインタ
        public Int16 len;       // 入力バッファ長
    }
}
