/*
 * Controls how project items show in a property grid. Every common property stays visible. The
 * Name property of a ProjectBase item becomes read-only when the item says its name cannot be
 * edited.
 */
using System.ComponentModel;
using DalleTro.Projects;
using DalleTro.PropertyDisplay;

namespace DalleTro.Elements
{
    /// <summary>
    /// プロジェクトアイテムのコンバーター。各アイテムのコンバーターの基本クラス
    /// </summary>
    public class ProjectBaseConverter : DynamicPropertyConverter
    {
        /// <summary>
        /// プロパティを表示するかどうか。共通のプロパティはすべて表示する。
        /// </summary>
        public override bool IsBrowsableProperty(object value, PropertyDescriptor propertyDescriptor)
        {
            return base.IsBrowsableProperty(value, propertyDescriptor);
        }

        /// <summary>
        /// 名前は変更できないアイテム(読み取り専用、他のアプリケーションのアイテムなど)では読み取り専用にする。
        /// </summary>
        public override void ChangePropertyDescription(object value, DynamicPropertyDescriptor propertyDescriptor)
        {
            ProjectBase item = value as ProjectBase;
            // Both the type test and the property name must match. Any other value or property
            // falls through to the base behaviour.
            if (item != null && propertyDescriptor.Name == "Name")
            {
                propertyDescriptor.SetReadOnly(!item.IsEnabledName);
                return;
            }
            base.ChangePropertyDescription(value, propertyDescriptor);
        }
    }
}
