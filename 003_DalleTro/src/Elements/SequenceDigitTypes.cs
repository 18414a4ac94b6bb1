using System;
using System.Runtime.InteropServices;

namespace DalleTro.Elements
{
    /// <summary>
    /// 連番桁の進数
    /// </summary>
    [Serializable]
    [ComVisible(true)]
    public enum SequenceDigitTypes
    {
        /// <summary>10進数</summary>
        Decimal,
        /// <summary>16進数</summary>
        Hexadecimal,
    }
}
