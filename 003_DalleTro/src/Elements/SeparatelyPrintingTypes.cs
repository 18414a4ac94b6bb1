/*
 * On/off switch for separate printing. Off is value 0 and so the default, and property grids
 * convert values through SeparatelyPrintingTypesConverter.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace DalleTro.Elements
{
    [Serializable]
    [TypeConverterAttribute(typeof(SeparatelyPrintingTypesConverter))]
    [ComVisibleAttribute(true)]
    public enum SeparatelyPrintingTypes
    {
        /// <summary>オフ</summary>
        Off,
        /// <summary>オン</summary>
        On
    }
}
