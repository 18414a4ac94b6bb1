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
        /// <summary>入力中の選択時</summary>
        SelectingInInput = 3,
        /// <summary>ステータス変更時</summary>
        StatusChange = 4,
        /// <summary>ステータス前のみ</summary>
        OnlyBeforeStatus = 5,
    }
}
