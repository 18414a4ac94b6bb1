using DalleTro.Elements;
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace DalleTro.Files
{
    /// <summary>
    /// 動作定義固定or参照
    /// </summary>
    [Serializable]
    [TypeConverter(typeof(JudgmentTypesConverter))]
    [DefaultValue(ConditionTableActionFixOrReferenceTypes.Fixed)]
    [ComVisible(true)]
    public enum ConditionTableActionFixOrReferenceTypes
    {
        /// <summary>
        /// Fixed is value 0 and also the default.
        /// </summary>
        Fixed,
        /// <summary>
        /// 参照
        /// </summary>
        Reference
    }
}
