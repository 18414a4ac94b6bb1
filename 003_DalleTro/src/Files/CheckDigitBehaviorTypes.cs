using DalleTro.Elements;
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace DalleTro.Files
{
    /// <summary>
    /// チェックデジットを作る
    /// </summary>
    [Serializable]
    [ComVisible(true)]
    [TypeConverter(typeof(CheckDigitBehaviorTypesConverter))]
    [DefaultValue(CheckDigitBehaviorTypes.Generation)]
    public enum CheckDigitBehaviorTypes
    {
        /// <summary>(なし)</summary>
        NoAction,
        /// <summary>作る</summary>
        Generation,
        /// <summary>チェックする</summary>
        CheckInput
    }
}
