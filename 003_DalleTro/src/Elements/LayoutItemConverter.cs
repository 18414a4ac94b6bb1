using System;
using System.ComponentModel;
using DalleTro.PropertyDisplay;

namespace DalleTro.Elements
{
    /// <summary>
    /// Provides a type converter to convert the object to another type.
    /// </summary>
    public class LayoutItemConverter : DynamicPropertyConverter
    {
        /// <summary>
        /// Initialize an object.
        /// </summary>
        public LayoutItemConverter() : base()
        {
        }

        /// <summary>
        /// Returns whether this object is display target to the property window.
        /// </summary>
        /// <param name="value">Object to get properties</param>
        /// <param name="propertyDescriptor">The target property for a given value</param>
        /// <returns>Whether true the property will be displayed.</returns>
        public override bool IsBrowsableProperty(object value, PropertyDescriptor propertyDescriptor)
        {
            return base.IsBrowsableProperty(value, propertyDescriptor);
        }

        /// <summary>
        /// Change the property attribute.
        /// </summary>
        /// <param name="value">Object to get properties</param>
        /// <param name="propertyDescriptor">The target property for a given value</param>
        public override void ChangePropertyDescription(object value, DynamicPropertyDescriptor propertyDescriptor)
        {
            // Values that are not layout items are left to the base behaviour.
            var needObject = value as LayoutItem;
            if (needObject == null)
            {
                base.ChangePropertyDescription(value, propertyDescriptor);
                return;
            }
            switch (propertyDescriptor.Name)
            {
                case ("Name"):
                    propertyDescriptor.SetReadOnly(!needObject.IsEnabledName);
                    break;
                case ("X"):
                    propertyDescriptor.SetReadOnly(!needObject.IsEnabledX);
                    break;
                case ("Y"):
                    propertyDescriptor.SetReadOnly(!needObject.IsEnabledY);
                    break;
                case ("Width"):
                    propertyDescriptor.SetReadOnly(!needObject.IsEnabledWidth);
                    break;
                case ("Height"):
                    propertyDescriptor.SetReadOnly(!needObject.IsEnabledHeight);
                    break;
                case ("Rotation"):
                    propertyDescriptor.SetReadOnly(!needObject.IsEnabledRotation);
                    break;
                case ("Reverse"):
                    propertyDescriptor.SetReadOnly(!needObject.IsEnabledReverse);
                    break;
                case ("Printable"):
                    propertyDescriptor.SetReadOnly(!needObject.IsEnabledPrintable);
                    break;
                case ("UnderlyingObject"):
                    // UnderlyingObject and RelativeValue are editable only on variable labels.
                    // LayoutFinder is not null-checked here.
                    propertyDescriptor.SetReadOnly(!needObject.LayoutFinder.IsEnabledVariableLabel);
                    break;
                case ("RelativeValue"):
                    propertyDescriptor.SetReadOnly(!needObject.LayoutFinder.IsEnabledVariableLabel);
                    break;
                default:
                    base.ChangePropertyDescription(value, propertyDescriptor);
                    break;
            }
        }
    }
}
