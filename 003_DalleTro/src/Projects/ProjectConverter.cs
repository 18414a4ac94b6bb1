/*
 * Decides whether each property of a Project is browsable. The print history output shows only
 * when the device format allows print history and the project is standard, and the print quantity
 * name shows only when the project enables it. Any other object or property uses the base
 * converter's rule.
 */
using DalleTro.Finder;
using DalleTro.Language;
using DalleTro.PropertyDisplay;
using System.Drawing.Design;

namespace DalleTro.Projects
{
    /// <summary>
    /// プロジェクトのコンバーター
    /// </summary>
    public class ProjectConverter : DynamicPropertyConverter
    {
        public override bool IsBrowsableProperty(object value, System.ComponentModel.PropertyDescriptor propertyDescriptor)
        {
            Project proj = value as Project;
            if (proj == null)
            {
                return base.IsBrowsableProperty(value, propertyDescriptor);
            }

            switch (propertyDescriptor.Name)
            {
                case nameof(Project.PrintHistoryOutput):
                    {
                        // A missing InputDeviceInfo yields false through the null-conditional and
                        // ?? operators, which hides the property.
                        bool isAvailablePrintHistory = proj.InputDeviceInfo?.FormatInfo.IsAvailablePrintHistory ?? false;
                        ProjectItemFinder finder = new ProjectItemFinder(proj);
                        return (isAvailablePrintHistory) && finder.IsStandardProject;
                    }

                case nameof(Project.PrintQuantityName):
                    {
                        return proj.IsEnabledPrintQuantityName;
                    }
            }

            return base.IsBrowsableProperty(value, propertyDescriptor);
        }

        public override void ChangePropertyDescription(object value, DynamicPropertyDescriptor propertyDescriptor)
        {
            base.ChangePropertyDescription(value, propertyDescriptor);
        }
    }
}
