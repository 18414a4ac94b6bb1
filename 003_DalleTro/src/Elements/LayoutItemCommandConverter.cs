/*
 * Controls how a LayoutItemCommand shows in the property grid. It hides RelativeValue and
 * UnderlyingObject and keeps AddPosition and Command editable. Objects that are not a
 * LayoutItemCommand, and every other property, go to the LayoutItemConverter base rules unchanged.
 */
using System.Windows.Forms;
using System.ComponentModel;
using DalleTro.PropertyDisplay;
using DalleTro.Language;
using DalleTro.PrinterInfos;
using DalleTro.Files;
using System.Reflection.Emit;
using System.Linq.Expressions;

namespace DalleTro.Elements
{
    public class LayoutItemCommandConverter : LayoutItemConverter
    {
        public override bool IsBrowsableProperty(object value, PropertyDescriptor propertyDescriptor)
        {
            LayoutItemCommand item = value as LayoutItemCommand;
            if (item == null)
            {
                return base.IsBrowsableProperty(value, propertyDescriptor);
            }
            // Only these two names are forced hidden. Any other name falls through to the base
            // rule, so a property the base already hides stays hidden.
            switch (propertyDescriptor.Name)
            {
                case "RelativeValue":
                    return false;

                case "UnderlyingObject":
                    return false;
            }
            return base.IsBrowsableProperty(value, propertyDescriptor);
        }

        public override void ChangePropertyDescription(object value, DynamicPropertyDescriptor propertyDescriptor)
        {
            LayoutItemCommand item = value as LayoutItemCommand;
            if (item == null)
            {
                base.ChangePropertyDescription(value, propertyDescriptor);
                return;
            }
            // Read-only is cleared outright for these two names and the base logic is skipped for
            // them, so they stay editable whatever state the item is in.
            switch (propertyDescriptor.Name)
            {
                case "AddPosition":
                    propertyDescriptor.SetReadOnly(false);
                    break;

                case "Command":
                    propertyDescriptor.SetReadOnly(false);
                    break;

                default:
                    base.ChangePropertyDescription(value, propertyDescriptor);
                    break;
            }
        }
    }
}
