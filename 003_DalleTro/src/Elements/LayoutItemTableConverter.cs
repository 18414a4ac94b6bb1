/*
 * Decides, for a table item shown in a property grid, which properties appear and which are
 * read-only. The three line-pattern properties are shown only when the table reports pattern
 * support. Corner radius, row and column counts and the three line widths are locked whenever
 * their matching IsEnabled flag is false. Any other value or property name falls through to the
 * base converter, so these rules override only the names listed here.
 */
using System.ComponentModel;
using DalleTro.PropertyDisplay;

namespace DalleTro.Elements
{
    /// <summary>
    /// 表のプロパティ編集用コンバータクラスです。
    /// </summary>
    public class LayoutItemTableConverter : LayoutItemConverter
    {
        /// <summary>
        /// 引数のプロパティ表示記述子を基に、対象プロパティを判断する。
        /// </summary>
        /// <param name="value"></param>
        /// <param name="propertyDescriptor"></param>
        /// <returns></returns>
        public override bool IsBrowsableProperty(object value, PropertyDescriptor propertyDescriptor)
        {
            // A null or non-table value gets exactly the base converter's decision, and the switch
            // below never reads members of a missing table.
            LayoutItemTable table = value as LayoutItemTable;
            if (table == null)
            {
                return base.IsBrowsableProperty(value, propertyDescriptor);
            }
            // 線種は線種を扱えるプリンタのときだけ表示する
            switch (propertyDescriptor.Name)
            {
                // The three pattern properties share one branch; they are hidden, not made
                // read-only, when IsEnabledPattern is false.
                case "FramePatternHexString":
                case "HorizontalLinePatternHexString":
                case "VerticalLinePatternHexString":
                    return table.IsEnabledPattern;
                default:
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
            // As above, non-table values go straight to the base converter, and the early return
            // keeps the switch from using a null table.
            LayoutItemTable table = value as LayoutItemTable;
            if (table == null)
            {
                base.ChangePropertyDescription(value, propertyDescriptor);
                return;
            }
            switch (propertyDescriptor.Name)
            {
                // Each listed property is read-only exactly when its flag is false, e.g.
                // IsEnabledRowCount false makes RowCount read-only; the flag is read afresh on
                // every call.
                case "CornerRadius":
                    propertyDescriptor.SetReadOnly(!table.IsEnabledCornerRadius);
                    break;
                case "RowCount":
                    propertyDescriptor.SetReadOnly(!table.IsEnabledRowCount);
                    break;
                case "ColCount":
                    propertyDescriptor.SetReadOnly(!table.IsEnabledColCount);
                    break;
                case "FrameLineWidth":
                    propertyDescriptor.SetReadOnly(!table.IsEnabledFrameLineWidth);
                    break;
                case "HorizontalLineWidth":
                    propertyDescriptor.SetReadOnly(!table.IsEnabledHorizontalLineWidth);
                    break;
                case "VerticalLineWidth":
                    propertyDescriptor.SetReadOnly(!table.IsEnabledVerticalLineWidth);
                    break;
                // Names not listed, the pattern properties included, keep whatever read-only state
                // the base converter assigns.
                default:
                    base.ChangePropertyDescription(value, propertyDescriptor);
                    break;
            }
        }
    }
}
