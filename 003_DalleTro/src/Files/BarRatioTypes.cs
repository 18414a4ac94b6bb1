using DalleTro.Elements;
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace DalleTro.Files
{
    /// <summary>
    /// バー／スペースの太さの比
    /// </summary>
    [Serializable]
    [DefaultValue(BarRatioTypes.Narrow1_Wide2)]
    [TypeConverter(typeof(BarRatioTypesConverter))]
    [ComVisible(true)]
    public enum BarRatioTypes
    {
        /// <summary>任意の比</summary>
        AnyRatio,
        /// <summary>細1:太2</summary>
        Narrow1_Wide2,
        /// <summary>細1:太3</summary>
        Narrow1_Wide3,
        /// <summary>細2:太5</summary>
        Narrow2_Wide5,
    }
}
