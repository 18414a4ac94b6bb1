using DalleTro.Elements;
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace DalleTro.Files
{
    /// <summary>
    /// バーコードHRI（基底）表示位置
    /// </summary>
    [Serializable]
    [TypeConverter(typeof(BasePositionTypesConverter))]
    [DefaultValue(BasePositionTypes.UpperOfBorder)]
    [ComVisible(true)]
    public enum BasePositionTypes
    {
        /// <summary>ボーダーの上</summary>
        UpperOfBorder = 0,
        /// <summary>ボーダーの下</summary>
        UnderOfBorder = 1
    }
}
