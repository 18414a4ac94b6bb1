using DalleTro.Elements;
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace DalleTro.Files
{
    /// <summary>
    /// クリア処理契機
    /// </summary>
    [Serializable]
    [ComVisible(true)]
    [TypeConverter(typeof(ClearTimingSequenceTypesConverter))]
    [DefaultValue(ClearTimingSequenceTypes.None)]
    public enum ClearTimingSequenceTypes
    {
        /// <summary>なし</summary>
        None = 0,
        /// <summary>主電源再投入後</summary>
        BootCompleted = 1,
        /// <summary>日付切替時</summary>
        DateChanged = 2,
    }
}
