using DalleTro.Elements;
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace DalleTro.Files
{
    /// <summary>
    /// 動作
    /// </summary>
    [Serializable]
    [TypeConverter(typeof(JudgmentConditionActionTypesConverter))]
    [DefaultValue(ConditionTableActionTypes.PrintingStatus)]
    [ComVisible(true)]
    public enum ConditionTableActionTypes
    {
        /// <summary>印字継続</summary>
        PrintingStatus,
        /// <summary>項目</summary>
        Item
    }
}
