/*
 * Marks a property with the LayoutItem edit mode that applies when it is handled as an external
 * parameter. The mode is set once in the constructor and is read-only afterwards.
 */
using System;
using DalleTro.Elements;

namespace DalleTro.PropertyDisplay
{
    /// <summary>
    /// 外部パラメータとして扱うときの編集モードを表す属性クラス
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class ExternalParameterConditionAttribute : Attribute
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="mode">編集モード</param>
        public ExternalParameterConditionAttribute(LayoutItem.EditMode mode)
        {
            Mode = mode;
        }

        /// <summary>編集モード</summary>
        public LayoutItem.EditMode Mode { get; private set; }
    }
}
