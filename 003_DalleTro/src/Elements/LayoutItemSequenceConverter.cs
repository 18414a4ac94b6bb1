/*
 * Makes three sequence-specific properties of a sequence layout item read-only when that item
 * reports them disabled, and passes every other property, and any value that is not a sequence, to
 * the base field converter.
 */
using System.ComponentModel;
using DalleTro.PropertyDisplay;

namespace DalleTro.Elements
{
    /// <summary>
    /// 連番のプロパティ編集用コンバータクラスです。
    /// </summary>
    public class LayoutItemSequenceConverter : LayoutItemFieldConverter
    {
        /// <summary>
        /// 引数のプロパティ表示記述子を基に、プロパティ記述子を変更します。
        /// </summary>
        /// <param name="value"></param>
        /// <param name="propertyDescriptor"></param>
        public override void ChangePropertyDescription(object value, DynamicPropertyDescriptor propertyDescriptor)
        {
            LayoutItemSequence sequence = value as LayoutItemSequence;
            // The `as` cast gives null for values of other types, so those fall through to the
            // base converter unchanged.
            if (sequence == null)
            {
                base.ChangePropertyDescription(value, propertyDescriptor);
                return;
            }
            // Cases match on the property name string, so a property renamed without updating its
            // case here falls to the base handling.
            switch (propertyDescriptor.Name)
            {
                case "Direction":
                    // A false enable flag makes the property read-only; for example,
                    // IsEnabledDirection false gives SetReadOnly(true).
                    propertyDescriptor.SetReadOnly(!sequence.IsEnabledDirection);
                    break;
                case "SaveSequenceValue":
                    propertyDescriptor.SetReadOnly(!sequence.IsEnabledSaveSequence);
                    break;
                case "ClearTimingSequence":
                    propertyDescriptor.SetReadOnly(!sequence.IsEnabledClearTimingSequence);
                    break;
                default:
                    base.ChangePropertyDescription(value, propertyDescriptor);
                    break;
            }
        }
    }
}
