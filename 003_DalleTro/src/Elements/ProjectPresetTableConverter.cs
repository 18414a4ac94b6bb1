/*
 * Decides how a ProjectPresetTable appears in the property grid: whether IsEnabledMasterEdit is
 * shown, and whether Name and IsEnabledMasterEdit can be edited. Any other object, and any other
 * property, is handed to ProjectBaseConverter. Both overrides read the same pair of flags from the
 * input device's format info. As a result, IsEnabledMasterEdit is visible exactly when it is
 * editable.
 */
using System.ComponentModel;

using DalleTro.Language;
using DalleTro.PrinterInfos;
using DalleTro.PropertyDisplay;
using DalleTro.Projects;

namespace DalleTro.Elements
{
    /// <summary>
    /// プロジェクトプレセットテーブルのプロパティの並びの分類や、見出しと実際の値をローカル言語で表示するための TypeConverter
    /// </summary>
    public class ProjectPresetTableConverter : ProjectBaseConverter
    {
        /// <summary>
        /// プロパティの表示・非表示を実装したい場合、TypeConverter を継承しているクラスの内部でオーバーライドする
        /// </summary>
        /// <param name="value">選択オブジェクト</param>
        /// <param name="propertyDescriptor">プロパティの情報</param>
        /// <returns>表示する場合は true を返す。</returns>
        public override bool IsBrowsableProperty(object value, PropertyDescriptor propertyDescriptor)
        {
            bool isVisible;
            // The `as` cast yields null for any object that is not a ProjectPresetTable, so such
            // objects get the base converter's answer unchanged.
            ProjectPresetTable presetTable = value as ProjectPresetTable;
            if (presetTable == null)
            {
                isVisible = base.IsBrowsableProperty(value, propertyDescriptor);
            }
            else
            {
                switch (propertyDescriptor.Name)
                {
                    case "IsEnabledMasterEdit":
                        // Both flags must be true. For example, EnableMasterEdit true with
                        // EnableMasterEditOnthePrintingTerminal false hides the property. Keep
                        // this condition identical to the one in ChangePropertyDescription.
                        isVisible = presetTable.ProjectFinder.InputDeviceInfo.FormatInfo.EnableMasterEdit && presetTable.ProjectFinder.InputDeviceInfo.FormatInfo.EnableMasterEditOnthePrintingTerminal;
                        break;
                    default:
                        isVisible = base.IsBrowsableProperty(value, propertyDescriptor);
                        break;
                }
            }

            return isVisible;
        }

        /// <summary>
        /// プロパティの表示を動的に変更したい場合、TypeConverter を継承しているクラスの内部でオーバーライドする
        /// </summary>
        /// <param name="value">選択オブジェクト</param>
        /// <param name="propertyDescriptor">プロパティの情報</param>
        public override void ChangePropertyDescription(object value, DynamicPropertyDescriptor propertyDescriptor)
        {
            ProjectPresetTable presetTable = value as ProjectPresetTable;
            if (presetTable == null)
            {
                base.ChangePropertyDescription(value, propertyDescriptor);
                return;
            }

            switch (propertyDescriptor.Name)
            {
                case "Name":
                    // 名称
                    propertyDescriptor.SetReadOnly(true);
                    break;
                case "IsEnabledMasterEdit":
                    // マスターデータ編集画面を使用する
                    bool isVisible = presetTable.ProjectFinder.InputDeviceInfo.FormatInfo.EnableMasterEdit && presetTable.ProjectFinder.InputDeviceInfo.FormatInfo.EnableMasterEditOnthePrintingTerminal;
                    // Read-only whenever either flag is false, mirroring the visibility test in
                    // IsBrowsableProperty.
                    propertyDescriptor.SetReadOnly(!isVisible);
                    break;
                default:
                    base.ChangePropertyDescription(value, propertyDescriptor);
                    break;
            }
        }
    }
}
