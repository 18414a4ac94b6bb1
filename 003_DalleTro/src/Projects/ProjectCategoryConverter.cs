/*
 * Adjusts how a ProjectCategory is shown in the property grid. For its Name property it sets the
 * read-only state and a display name that depends on how deep the category sits. Every other value
 * or property is left to the base converter.
 */
using System;
using System.Linq;
using System.ComponentModel;
using System.Windows.Forms.Design;

using DalleTro.PropertyDisplay;
using DalleTro.Language;
using DalleTro.Elements;

namespace DalleTro.Projects
{
    public class ProjectCategoryConverter : ProjectBaseConverter
    {
        public override bool IsBrowsableProperty(object value, PropertyDescriptor propertyDescriptor)
        {
            return base.IsBrowsableProperty(value, propertyDescriptor);
        }

        #region 項目フォーマット関係

        public override void ChangePropertyDescription(object value, DynamicPropertyDescriptor propertyDescriptor)
        {
            var category = value as ProjectCategory;
            if (category == null)
            {
                base.ChangePropertyDescription(value, propertyDescriptor);
                return;
            }

            string valueName = propertyDescriptor.Name;
            if (valueName == "Name")
            {
                // The read-only flag is set again on each call, so it follows IsEnabledName as
                // that value changes.
                propertyDescriptor.SetReadOnly(!category.IsEnabledName);

                string displayName;
                // The ancestor count picks the level: 0 gives the large-category label, 1 the
                // middle and 2 the small. A deeper category keeps its existing display name, and
                // so does a null Ancestors, because the ?. yields null.
                switch (category.Ancestors?.Count)
                {
                    case 0:
                        displayName = DisplayString.DisplayNameLargeCategoryName;
                        break;
                    case 1:
                        displayName = DisplayString.DisplayNameMiddleCategoryName;
                        break;
                    case 2:
                        displayName = DisplayString.DisplayNameSmallCategoryName;
                        break;
                    default:
                        displayName = null;
                        break;
                }
                if (displayName != null)
                {
                    propertyDescriptor.SetDisplayName(displayName);
                }
            }
            else
            {
                base.ChangePropertyDescription(value, propertyDescriptor);
            }
        }

        #endregion
    }
}
