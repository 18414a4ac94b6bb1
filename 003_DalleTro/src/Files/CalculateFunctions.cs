/*
 * Lists rounding, length and remainder functions for calculations. The values follow declaration
 * order, from ROUNDUP as 0 to MOD as 4.
 */
using System;
using System.Runtime.InteropServices;

namespace DalleTro.Files
{
    [Serializable]
    [ComVisible(true)]
    public enum CalculateFunctions
    {
        /// <summary>切り上げ</summary>
        ROUNDUP,

        /// <summary>切り捨て</summary>
        ROUNDDOWN,

        /// <summary>四捨五入</summary>
        ROUND,

        /// <summary>文字長</summary>
        LEN,

        /// <summary>剰余</summary>
        MOD
    }
}
