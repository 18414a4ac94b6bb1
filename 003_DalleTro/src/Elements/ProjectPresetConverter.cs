/*
 * Presents presets in the property display through the ProjectBaseConverter hooks; both overrides
 * here only forward to the base, so browsability and descriptions are exactly the base
 * converter's.
 */
using DalleTro.PropertyDisplay;
using System.ComponentModel;
using System.Windows.Forms;
using DalleTro.Language;

namespace DalleTro.Elements
{
    public class ProjectPresetConverter : ProjectBaseConverter
    {
        public override bool IsBrowsableProperty(object value, PropertyDescriptor propertyDescriptor)
        {
            return base.IsBrowsableProperty(value, propertyDescriptor);
        }

        public override void ChangePropertyDescription(object value, DynamicPropertyDescriptor propertyDescriptor)
        {
            base.ChangePropertyDescription(value, propertyDescriptor);
        }
    }
}
