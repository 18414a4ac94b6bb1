/*
 * Decides which properties of a ProjectLayout a property grid shows and which of them are
 * read-only. IsBrowsableProperty gates visibility by whether the project is a standard one,
 * whether the layout has a reference layout, what the input device supports and how many category
 * levels exist. ChangePropertyDescription then marks properties read-only from the layout's own
 * IsEnabled flags. Anything that is not a ProjectLayout, and any property name not listed, goes to
 * the base converter, and a missing finder or device info always hides the property it gates.
 */
using System.ComponentModel;
using System.Windows.Forms;
using DalleTro.Elements;
using DalleTro.Files;
using DalleTro.Finder;
using DalleTro.PropertyDisplay;
using System.Xml.Serialization;
using DalleTro.Language;
using DalleTro.PrinterInfos;

namespace DalleTro.Projects
{
    public class ProjectLayoutConverter : ProjectBaseConverter
    {
        #region Method
        /// <summary>
        /// Returns whether a property appears at all; whether it can be edited is decided
        /// separately in ChangePropertyDescription.
        /// </summary>
        public override bool IsBrowsableProperty(object value, PropertyDescriptor propertyDescriptor)
        {
            bool isEnable;
            ProjectLayout prLayout = value as ProjectLayout;
            if (prLayout == null)
            {
                isEnable = base.IsBrowsableProperty(value, propertyDescriptor);
            }
            else
            {
                switch (propertyDescriptor.Name)
                {
                    // Shown only in standard projects; without a finder the project type is
                    // unknown, so the property is hidden.
                    case "No":
                        {
                            ProjectItemFinder finder = prLayout.ProjectFinder;
                            if (finder != null)
                            {
                                isEnable = finder.IsStandardProject;
                            }
                            else
                            {
                                isEnable = false;
                            }
                            break;
                        }
                    // Both rotation and measure type apply only when the layout has a reference
                    // layout.
                    case "SheetRotation":
                        isEnable = (prLayout.LayoutReference != null);
                        break;
                    case "MeasureType":
                        isEnable = (prLayout.LayoutReference != null);
                        break;
                    // Needs both a device that supports name search and a standard project.
                    case "SearchName":
                        {
                            InputDeviceInfo info = prLayout.InputDeviceInfo;
                            bool available;
                            if (info != null)
                            {
                                available = info.FunctionInfo.IsAvailableNameSearch;
                            }
                            else
                            {
                                available = false;
                            }

                            ProjectItemFinder finder = prLayout.ProjectFinder;
                            bool standard;
                            if (finder != null)
                            {
                                standard = finder.IsStandardProject;
                            }
                            else
                            {
                                standard = false;
                            }

                            isEnable = available && standard;
                            break;
                        }
                    // The three barcode properties share one rule: the device must support barcode
                    // search and the project must be a standard one.
                    case "SearchBarcode":
                    case "SearchBarcodeFieldName":
                    case "SearchBarcodeStartStopChar":
                        {
                            InputDeviceInfo info = prLayout.InputDeviceInfo;
                            bool available;
                            if (info != null)
                            {
                                available = info.FunctionInfo.IsAvailableBarcodeSearch;
                            }
                            else
                            {
                                available = false;
                            }

                            ProjectItemFinder finder = prLayout.ProjectFinder;
                            bool standard;
                            if (finder != null)
                            {
                                standard = finder.IsStandardProject;
                            }
                            else
                            {
                                standard = false;
                            }

                            isEnable = available && standard;
                            break;
                        }
                    // Category levels appear by depth: a count of 0 shows only the large level, 1
                    // adds the middle level, 2 or more adds the small level, and a negative count
                    // hides all three.
                    case "CategoryLarge":
                        {
                            ProjectItemFinder finder = prLayout.ProjectFinder;
                            if (finder != null)
                            {
                                isEnable = finder.CategoryRecursiveCount >= 0;
                            }
                            else
                            {
                                isEnable = false;
                            }
                            break;
                        }
                    case "CategoryMiddle":
                        {
                            ProjectItemFinder finder = prLayout.ProjectFinder;
                            if (finder != null)
                            {
                                isEnable = finder.CategoryRecursiveCount >= 1;
                            }
                            else
                            {
                                isEnable = false;
                            }
                            break;
                        }
                    case "CategorySmall":
                        {
                            ProjectItemFinder finder = prLayout.ProjectFinder;
                            if (finder != null)
                            {
                                isEnable = finder.CategoryRecursiveCount >= 2;
                            }
                            else
                            {
                                isEnable = false;
                            }
                            break;
                        }
                    default:
                        isEnable = base.IsBrowsableProperty(value, propertyDescriptor);
                        break;
                }
            }
            return isEnable;
        }

        /// <summary>
        /// Makes each listed property read-only when the layout reports it disabled, so a property
        /// can be visible yet not editable. The names here differ from the visibility list:
        /// ReadOnly is handled here, while SheetRotation, MeasureType and the category levels go to
        /// the base converter.
        /// </summary>
        public override void ChangePropertyDescription(object value, DynamicPropertyDescriptor propertyDescriptor)
        {
            ProjectLayout prLayout = value as ProjectLayout;
            if (prLayout == null)
            {
                base.ChangePropertyDescription(value, propertyDescriptor);
            }
            else
            {
                switch (propertyDescriptor.Name)
                {
                    case "No":
                        propertyDescriptor.SetReadOnly(!prLayout.IsEnabledNo);
                        break;
                    case "SearchName":
                        propertyDescriptor.SetReadOnly(!prLayout.IsEnabledSearchName);
                        break;
                    case "SearchBarcode":
                        propertyDescriptor.SetReadOnly(!prLayout.IsEnabledSearchBarcode);
                        break;
                    case "SearchBarcodeFieldName":
                        propertyDescriptor.SetReadOnly(!prLayout.IsEnabledSearchBarcodeFieldName);
                        break;
                    case "SearchBarcodeStartStopChar":
                        propertyDescriptor.SetReadOnly(!prLayout.IsEnabledSearchBarcodeStartStopChar);
                        break;
                    case "ReadOnly":
                        propertyDescriptor.SetReadOnly(!prLayout.IsEnabledReadOnly);
                        break;
                    default:
                        base.ChangePropertyDescription(value, propertyDescriptor);
                        break;
                }
            }
        }
        #endregion
    }
}
