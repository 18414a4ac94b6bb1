using System;
using System.ComponentModel;
using DalleTro.Language;
using DalleTro.PropertyDisplay;

namespace DalleTro.Elements
{
    /// <summary>
    /// Type converter that converts text properties to other types.
    /// </summary>
    public class LayoutItemTextConverter : LayoutItemFieldConverter
    {
        /// <summary>
        /// Returns whether this object is display target to the property window.
        /// </summary>
        /// <param name="value">Object to get properties</param>
        /// <param name="propertyDescriptor">The target property for a given value</param>
        /// <returns>Whether true the property will be displayed.</returns>
        public override bool IsBrowsableProperty(object value, PropertyDescriptor propertyDescriptor)
        {
            // Text items have no visibility rules of their own; the field rules also cover
            // AutoAdjust for them.
            return base.IsBrowsableProperty(value, propertyDescriptor);
        }

        /// <summary>
        /// Change the property attribute.
        /// </summary>
        /// <param name="value">Object to get properties</param>
        /// <param name="propertyDescriptor">The target property for a given value</param>
        public override void ChangePropertyDescription(object value, DynamicPropertyDescriptor propertyDescriptor)
        {
            // Values that are not text items, and names not in the list below, go to the field
            // converter.
            var needObject = value as LayoutItemText;
            if (needObject == null)
            {
                base.ChangePropertyDescription(value, propertyDescriptor);
                return;
            }
            switch (propertyDescriptor.Name)
            {
                case ("LineFeedType"):
                    propertyDescriptor.SetReadOnly(!needObject.IsEnabledLineFeedType);
                    break;
                case ("AutoLineFeed"):
                    propertyDescriptor.SetReadOnly(!needObject.IsEnabledAutoLineFeed);
                    break;
                case ("LineFeedPitch"):
                    propertyDescriptor.SetReadOnly(!needObject.IsEnabledLineFeedPitch);
                    break;
                case ("LineFeedString"):
                    propertyDescriptor.SetReadOnly(!needObject.IsEnabledLineFeedString);
                    break;
                case ("LineFeedableChars"):
                    propertyDescriptor.SetReadOnly(!needObject.IsEnabledLineFeedableChars);
                    break;
                case ("CharsPerLine"):
                    propertyDescriptor.SetReadOnly(!needObject.IsEnabledCharsPerLine);
                    break;
                case ("RectangleAdjust"):
                    propertyDescriptor.SetReadOnly(!needObject.IsEnabledRectangleAdjust);
                    break;
                case ("MinimumNumberOfLines"):
                    propertyDescriptor.SetReadOnly(!needObject.IsEnabledMinimumNumberOfLines);
                    break;
                case ("PrintableOnlyWhenDump"):
                    propertyDescriptor.SetReadOnly(!needObject.IsEnabledPrintableOnlyWhenDump);
                    break;
                default:
                    base.ChangePropertyDescription(value, propertyDescriptor);
                    break;
            }
        }
    }

    /// <summary>
    /// Type converter that converts text properties to other types.
    /// </summary>
    internal class LineFeedStringConverter : StringConverter
    {
        /// <summary>
        /// Returns a collection of standard values for the data type this type converter is designed
        /// for when provided with a format context.
        /// </summary>
        /// <param name="context">Context of the data type</param>
        /// <returns>
        /// Returns a collection that holds a standard set of valid values,
        /// or null if the data type does not support a standard set of values.
        /// </returns>
        public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
        {
            // These values fill the drop-down. Because GetStandardValuesExclusive is not
            // overridden, other strings can still be typed.
            var convertValues = new System.Collections.Generic.List<string>();
            convertValues.Add(string.Empty);
            convertValues.Add("\\n");
            convertValues.Add("/");
            var standardValues = new TypeConverter.StandardValuesCollection(convertValues);
            return standardValues;
        }

        /// <summary>
        /// Gets whether this object supports a standard set of values that can be
        /// picked from a list, using the specified context.
        /// </summary>
        /// <param name="context">Context of the data type</param>
        /// <returns>True</returns>
        public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
        {
            return true;
        }
    }
}
