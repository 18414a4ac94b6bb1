using System;
using System.Runtime.InteropServices;

namespace DalleTro.Elements
{
    // CCS複合2次元コード情報構造体
    [StructLayout(LayoutKind.Sequential)]
    public unsafe struct CCS
    {
        /// <summary>
        /// Type takes only the codes 0 to 4 listed here; dtp must point to a buffer the caller
        /// allocates first, ending in a null byte.
        /// </summary>
        public short Type;      // 0:8A, 1:8C, 2:9A, 3:9B, 4:9C
        public short Minb;      // 8C時の最小横幅（モジュール）
        public short Height;    // 合成用横高さ（モジュール）
        public byte* dtp;       // データポインタ；あらかじめバッファをとっておき、それへのポインタをここに入れておく
        public short dt_len;    // 入力した文字列長（dtpに入る文字列は'\0'終端とすること）
    }
}
