/*
 * Marks a property with the LayoutItem edit mode in which it is shown. The mode is fixed by the
 * constructor and can only be read back through Mode.
 */
using System;
using DalleTro.Elements;

namespace DalleTro.PropertyDisplay
{
    /// <summary>
    /// 指定した編集モードのときにプロパティを表示することを表す属性クラス
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class BrowsableWithModeAttribute : Attribute
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="mode">表示する編集モード</param>
        public BrowsableWithModeAttribute(LayoutItem.EditMode mode)
        {
            Mode = mode;
        }

        /// <summary>表示する編集モード</summary>
        public LayoutItem.EditMode Mode { get; private set; }
    }
}
