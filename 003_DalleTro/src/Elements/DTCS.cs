using System.Runtime.InteropServices;

namespace DalleTro.Elements
{
    // DTCSデータマトリックス情報構造体
    [StructLayout(LayoutKind.Sequential)]
    unsafe public struct DTCS
    {
        /// <summary>
        /// The caller must allocate the buffer behind dtp and set len to match; Ecc must be even
        /// and Mirr is 0 or 1.
        /// </summary>
        public short Fid;      // フォーマット番号
        public short Ecc;      // CheckData生成数(偶数)
        public short Hcel;     // 幅モジュール数
        public short Pcel;     // 高さモジュール数
        public short Celc;     // 幅上限
        public short Cell;     // 高さ上限
        public short Mirr;     // 1:ミラー(左右反転出力), 0:正像
        public short Gcel;     // モジュール（セル）の太さ
        public char* dtp;      // 入力バッファポインタ
        public short len;      // 入力バッファ長
    }
}
