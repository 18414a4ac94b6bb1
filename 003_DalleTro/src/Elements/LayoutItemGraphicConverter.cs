/*
 * Decides how a graphic layout item appears in the property grid. IsBrowsableProperty shows or
 * hides the DirectGraphic and GraphicNo properties according to the graphic's IsEnabled flags.
 * ChangePropertyDescription leaves a fixed set of other properties visible but makes each one
 * read-only when its flag is false. Values that are not graphics, and property names without a
 * case, are handed to the LayoutItemConverter base, so this class only adds graphic-specific rules
 * on top of it.
 */
using System.ComponentModel;
using DalleTro.PropertyDisplay;

namespace DalleTro.Elements
{
    /// <summary>
    /// グラフィックのプロパティ編集用コンバータクラスです。
    /// </summary>
    public class LayoutItemGraphicConverter : LayoutItemConverter
    {
        /// <summary>
        /// 引数のプロパティ表示記述子を基に、対象プロパティを判断する。
        /// </summary>
        /// <param name="value"></param>
        /// <param name="propertyDescriptor"></param>
        /// <returns></returns>
        public override bool IsBrowsableProperty(object value, PropertyDescriptor propertyDescriptor)
        {
            // The "as" cast yields null for null and for any object that is not a
            // LayoutItemGraphic. That case goes straight to the base converter.
            LayoutItemGraphic graphic = value as LayoutItemGraphic;
            if (graphic == null)
            {
                return base.IsBrowsableProperty(value, propertyDescriptor);
            }
            // グラフィックの種類(直接・プロジェクト)で使う設定だけを表示する
            switch (propertyDescriptor.Name)
            {
                // Each flag is returned as is. When IsEnabledDirectGraphic is false the
                // DirectGraphic row is removed from the grid rather than greyed out.
                case "DirectGraphic":
                    return graphic.IsEnabledDirectGraphic;
                case "GraphicNo":
                    return graphic.IsEnabledGraphicNo;
                default:
                    // Names not listed here, including the ones handled in
                    // ChangePropertyDescription, keep the base visibility rule.
                    return base.IsBrowsableProperty(value, propertyDescriptor);
            }
        }

        /// <summary>
        /// 引数のプロパティ表示記述子を基に、プロパティ記述子を変更します。
        /// </summary>
        /// <param name="value"></param>
        /// <param name="propertyDescriptor"></param>
        public override void ChangePropertyDescription(object value, DynamicPropertyDescriptor propertyDescriptor)
        {
            // Non-graphic values get the base description changes and nothing else, hence the
            // early return.
            LayoutItemGraphic graphic = value as LayoutItemGraphic;
            if (graphic == null)
            {
                base.ChangePropertyDescription(value, propertyDescriptor);
                return;
            }
            // These properties stay visible and SetReadOnly receives the inverted flag. For
            // example, IsEnabledDataSet false gives SetReadOnly(true), so DataSet is shown greyed
            // out.
            switch (propertyDescriptor.Name)
            {
                case "Type":
                    propertyDescriptor.SetReadOnly(!graphic.IsEnabledType);
                    break;
                case "Input":
                    propertyDescriptor.SetReadOnly(!graphic.IsEnabledInput);
                    break;
                case "DataSet":
                    propertyDescriptor.SetReadOnly(!graphic.IsEnabledDataSet);
                    break;
                case "BinarizationMethod":
                    propertyDescriptor.SetReadOnly(!graphic.IsEnabledBinarizationMethod);
                    break;
                case "HorizontalZoom":
                    propertyDescriptor.SetReadOnly(!graphic.IsEnabledHorizontalZoom);
                    break;
                case "VerticalZoom":
                    propertyDescriptor.SetReadOnly(!graphic.IsEnabledVerticalZoom);
                    break;
                case "LockAspectRatio":
                    propertyDescriptor.SetReadOnly(!graphic.IsEnabledLockAspectRatio);
                    break;
                case "HorizontalAlignment":
                    propertyDescriptor.SetReadOnly(!graphic.IsEnabledHorizontalAlignment);
                    break;
                case "VerticalAlignment":
                    propertyDescriptor.SetReadOnly(!graphic.IsEnabledVerticalAlignment);
                    break;
                default:
                    // Any other name keeps whatever the base converter decides about read-only
                    // state.
                    base.ChangePropertyDescription(value, propertyDescriptor);
                    break;
            }
        }
    }
}
