using System;
using System.ComponentModel;
using DalleTro.Files;
using DalleTro.Language;
using DalleTro.PropertyDisplay;

namespace DalleTro.Elements
{
    /// <summary>
    /// Converter to convert line properties.
    /// </summary>
    public class LayoutItemLineConverter : LayoutItemConverter
    {
        /// <summary>
        /// Returns whether this object is display target to the property window.
        /// </summary>
        /// <param name="value">Object to get properties</param>
        /// <param name="propertyDescriptor">The target property for a given value</param>
        /// <returns>Whether true the property will be displayed.</returns>
        public override bool IsBrowsableProperty(object value, PropertyDescriptor propertyDescriptor)
        {
            bool result;
            var needObject = value as LayoutItemLine;
            if (needObject == null)
            {
                result = base.IsBrowsableProperty(value, propertyDescriptor);
            }
            else
            {
                switch (propertyDescriptor.Name)
                {
                    case ("Pattern"):
                    case ("PatternHexString"):
                        result = needObject.IsEnabledPattern;
                        break;
                    default:
                        result = base.IsBrowsableProperty(value, propertyDescriptor);
                        break;
                }
            }
            return result;
        }

        /// <summary>
        /// Change the property attribute.
        /// </summary>
        /// <param name="value">Object to get properties</param>
        /// <param name="propertyDescriptor">The target property for a given value</param>
        public override void ChangePropertyDescription(object value, DynamicPropertyDescriptor propertyDescriptor)
        {
            var needObject = value as LayoutItemLine;
            if (needObject == null)
            {
                base.ChangePropertyDescription(value, propertyDescriptor);
                return;
            }
            switch (propertyDescriptor.Name)
            {
                case ("IsSpecifyLengthAsRelativePosition"):
                    // Both conditions must allow editing: the label must be variable and the line
                    // must not be horizontal. Otherwise the property is read-only.
                    propertyDescriptor.SetReadOnly(!needObject.IsVariableLabel || (needObject.Direction == LineDirectionTypes.Horizontal));
                    break;
                case ("UnderlyingObjectLength"):
                case ("RelativeValueLength"):
                    // The rule is the same as for IsSpecifyLengthAsRelativePosition, so changes to
                    // one should be made to both.
                    propertyDescriptor.SetReadOnly(!needObject.IsVariableLabel || (needObject.Direction == LineDirectionTypes.Horizontal));
                    break;
                default:
                        base.ChangePropertyDescription(value, propertyDescriptor);
                    break;
            }
        }
    }

    /// <summary>
    /// Converter to convert the line direction.
    /// </summary>
    internal class LineDirectionTypesConverter : EnumConverter
    {
        /// <summary>
        /// Initialize an object.
        /// </summary>
        /// <param name="type">The type of the enumeration</param>
        public LineDirectionTypesConverter(Type type) : base(type)
        {
        }

        /// <summary>
        /// Convert the specified value to the specified type.
        /// </summary>
        /// <param name="context">Information related to the type</param>
        /// <param name="culture">Culture information</param>
        /// <param name="value">Value</param>
        /// <param name="destinationType">Conversion destination type</param>
        /// <returns>Convert result</returns>
        public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType)
        {
            // Only the two known directions get localized text; any other value uses the default
            // enum name.
            if (destinationType == typeof(System.String) && value is LineDirectionTypes)
            {
                switch ((LineDirectionTypes)value)
                {
                    case LineDirectionTypes.Horizontal:
                        return DisplayString.LineDirectionTypesHorizontal;
                    case LineDirectionTypes.Vertical:
                        return DisplayString.LineDirectionTypesVertical;
                    default:
                        break;
                }
            }
            return base.ConvertTo(context, culture, value, destinationType);
        }

        /// <summary>
        /// Convert the specified value to the specified type.
        /// </summary>
        /// <param name="context">Information related to the type</param>
        /// <param name="culture">Culture information</param>
        /// <param name="value">Value</param>
        /// <returns>Convert result</returns>
        public override object ConvertFrom(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value)
        {
            var s = value as string;
            if (s != null)
            {
                // Display strings are compared exactly and ignore the culture; unmatched text
                // falls back to parsing the enum name.
                if (s == DisplayString.LineDirectionTypesHorizontal)
                {
                    return LineDirectionTypes.Horizontal;
                }
                if (s == DisplayString.LineDirectionTypesVertical)
                {
                    return LineDirectionTypes.Vertical;
                }
            }
            return base.ConvertFrom(context, culture, value);
        }
    }

    /// <summary>
    /// Converter to convert line pattern.
    /// </summary>
    internal class LinePatternConverter : TypeConverter
    {
        /// <summary>
        /// Returns a collection of values that can be set in the line type.
        /// </summary>
        /// <param name="context">The context of the data type to be used in the format</param>
        /// <returns>
        ///  Returns a collection that holds a standard set of valid values,
        /// or null if the data type does not support a standard set of values.
        /// </returns>
        public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
        {
            // A null context or instance skips reading the current value, and only the built-in
            // patterns are returned.
            var currentPattern = (context == null ? null : context.Instance);
            // This assumes a non-null context.PropertyDescriptor whenever an instance exists.
            var pattern = (currentPattern == null ? null : context.PropertyDescriptor.GetValue(context.Instance) as byte[]);
            var standardPatterns = new System.Collections.Generic.List<byte[]>();
            standardPatterns.Add(new byte[] { 0xff, 0xff, 0xff, 0xff });
            standardPatterns.Add(new byte[] { 0xcc, 0xcc, 0xcc, 0xcc });
            standardPatterns.Add(new byte[] { 0xf0, 0xf0, 0xf0, 0xf0 });
            standardPatterns.Add(new byte[] { 0xff, 0xf0, 0xff, 0xf0 });
            standardPatterns.Add(new byte[] { 0xff, 0xff, 0x07, 0xe0 });
            standardPatterns.Add(new byte[] { 0xff, 0xff, 0x00, 0x00 });
            if (pattern != null)
            {
                // The arrays are compared by Base64 text because byte arrays compare by reference.
                var patternString = Convert.ToBase64String(pattern);
                bool isExisting = false;
                foreach (var standardPattern in standardPatterns)
                {
                    var standardPatternString = Convert.ToBase64String(standardPattern);
                    if (patternString == standardPatternString)
                    {
                        isExisting = true;
                        break;
                    }
                }
                if (isExisting == false)
                {
                    // A custom current pattern is added so the exclusive list still contains the
                    // value the property holds.
                    standardPatterns.Add(pattern);
                }
            }
            return new System.ComponentModel.TypeConverter.StandardValuesCollection(standardPatterns);
        }

        /// <summary>
        /// Determines whether the standard values are an exclusive list.
        /// </summary>
        /// <param name="context">The context of the data type to be used in the format</param>
        /// <returns>True</returns>
        public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
        {
            return true;
        }

        /// <summary>
        /// It is determined whether to use "GetStandardValues" in this function.
        /// </summary>
        /// <param name="context">The context of the data type to be used in the format</param>
        /// <returns>Returns false because "GetStandardValues" is not used.</returns>
        public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
        {
            // This returns false, so the property grid shows no drop-down and the list above is
            // not offered through the standard-values path.
            return false;
        }
    }
}
