/*
 * Decides how a ProjectTable's properties appear in a property grid: whether the "No" and
 * "IsEnabledMasterEdit" entries are shown, and whether they can be edited. IsBrowsableProperty
 * answers visibility, and ChangePropertyDescription sets the read-only state on a
 * DynamicPropertyDescriptor. Both methods hand any other property name, and any value that is not
 * a ProjectTable, to the base converter. The master-edit rule is written out in both methods, so
 * that property is editable exactly when it is shown, and a change to one copy must be made to the
 * other.
 */
using System;
using DalleTro.Elements;
using DalleTro.PropertyDisplay;
using DalleTro.Projects;
namespace DalleTro.Elements
{
    /// <summary>
    /// プロジェクトテーブルの変換クラス
    /// </summary>
    public class ProjectTableConverter : ProjectBaseConverter
    {
        /// <summary>
        /// プロパティを表示するかどうかの値を返します。
        /// </summary>
        /// <param name="value">プロパティを持ったオブジェクト</param>
        /// <param name="propertyDescriptor">プロパティの情報</param>
        /// <returns>表示させるならばTrueを返します。</returns>
        public override bool IsBrowsableProperty(object value, System.ComponentModel.PropertyDescriptor propertyDescriptor)
        {
            // The as-cast yields null for any other object type, and the base converter then makes
            // the whole decision.
            ProjectTable objProjectTable = value as ProjectTable;
            if (objProjectTable == null)
            {
                return (base.IsBrowsableProperty(value, propertyDescriptor));
            }
            // ProjectFinder may be null here; the "No" case below then hides the number.
            DalleTro.PrinterInfos.InputDeviceInfo inputDeviceInfo = (objProjectTable.ProjectFinder == null) ? null : objProjectTable.ProjectFinder.InputDeviceInfo;
            if (inputDeviceInfo != null)
            {
                if (inputDeviceInfo.ExtendedCommandInfo.IsTableExpansion99)
                {
                }
            }
            System.String strName = propertyDescriptor.Name;
            // Only two property names get table-specific handling; every other name reaches the
            // default branch.
            switch (strName)
            {
                case "No":
                    {
                        // When a ProjectFinder exists, visibility follows its IsStandardProject
                        // flag.
                        return ((objProjectTable.ProjectFinder == null) ? false : objProjectTable.ProjectFinder.IsStandardProject);
                    }
                case "IsEnabledMasterEdit":
                    {
                        // Master edit counts as available only when the finder's device info
                        // exists, the table's own FormatInfo allows both master edit and master
                        // edit on the printing terminal, and the finder reports a preset table
                        // project. Any false step gives false. The null test is on the finder's
                        // device info, while the format flags are read through the table's
                        // InputDeviceInfo.
                        bool isMasterEditAvailable = ((inputDeviceInfo != null && objProjectTable.InputDeviceInfo.FormatInfo.EnableMasterEdit && 
                            objProjectTable.InputDeviceInfo.FormatInfo.EnableMasterEditOnthePrintingTerminal)
                            ? objProjectTable.ProjectFinder.IsPresetTableProject : false);
                        // Only table numbers up to 10, exactly 90, or 101 and above can show the
                        // entry. For example, No 50 is hidden whatever the device allows, while No
                        // 90 follows isMasterEditAvailable.
                        return ((objProjectTable.No <= 10 || objProjectTable.No == 90 || 
                            (objProjectTable.No >= 101)) ? isMasterEditAvailable : false);
                    }
                default:
                    {
                        return (base.IsBrowsableProperty(value, propertyDescriptor));
                    }
            }
        }

        /// <summary>
        /// プロパティの説明を変更する関数
        /// </summary>
        /// <param name="value">プロパティを持ったオブジェクト</param>
        /// <param name="propertyDescriptor">プロパティの情報</param>
        public override void ChangePropertyDescription(object value, DynamicPropertyDescriptor propertyDescriptor)
        {
            // The same fallback as in IsBrowsableProperty: a non-ProjectTable value is described
            // entirely by the base converter.
            ProjectTable objProjectTable = value as ProjectTable;
            if (objProjectTable == null)
            {
                base.ChangePropertyDescription(value, propertyDescriptor);
                return;
            }
            DalleTro.PrinterInfos.InputDeviceInfo inputDeviceInfo = (objProjectTable.ProjectFinder == null) ? null : objProjectTable.ProjectFinder.InputDeviceInfo;
            if (inputDeviceInfo != null)
            {
                if (inputDeviceInfo.ExtendedCommandInfo.IsTableExpansion99)
                {
                }
            }
            switch (propertyDescriptor.Name)
            {
                case "No":
                    {
                        // "No" is editable exactly when the table's IsEnabledNo is true; unlike
                        // its visibility, this does not depend on the ProjectFinder.
                        propertyDescriptor.SetReadOnly(!objProjectTable.IsEnabledNo);
                    } break;
                case "IsEnabledMasterEdit":
                    {
                        // This must stay identical to the condition in IsBrowsableProperty so that
                        // the entry is shown and editable under the same conditions.
                        bool isMasterEditAvailable = ((inputDeviceInfo != null && objProjectTable.InputDeviceInfo.FormatInfo.EnableMasterEdit && 
                            objProjectTable.InputDeviceInfo.FormatInfo.EnableMasterEditOnthePrintingTerminal)
                            ? objProjectTable.ProjectFinder.IsPresetTableProject : false);
                        // Read-only is the negation of the visibility result, so No 20 is always
                        // read-only, while No 5 is editable only when master edit is available.
                        propertyDescriptor.SetReadOnly(!((objProjectTable.No <= 10 || objProjectTable.No == 90 || (objProjectTable.No >= 101))
                            ? isMasterEditAvailable : false));
                    } break;
                default:
                    {
                        // Any other property keeps whatever description and read-only state the
                        // base converter gives it.
                        base.ChangePropertyDescription(value, propertyDescriptor);
                    } break;
            }
        }
    }
}
