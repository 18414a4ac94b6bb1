/*
 * Builds a comma-separated table with one row per added layout. Each row holds the layout's number
 * and name, which preset table definition holds its search barcode field, that barcode's command
 * number and check digit setting, and one flag per definition telling whether the layout
 * references it. Layouts and definitions are first collected with the Add methods. Build turns
 * them into string rows in mData, using the device's printer info to size the name, and Save
 * writes those rows to a stream in the printer's encoding. Definition order matters, because it
 * fixes both the search number and the order of the flag columns.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Globalization;
using DalleTro.PrinterInfos;
using DalleTro.Projects;
using DalleTro.Elements;
using DalleTro.Files;

namespace DalleTro.CommandBuilder
{
    public class PresetTableDefinition2Builder
    {
        /// <summary>
        /// Widths of the fixed-length fields. The number widths also set how many dashes are
        /// written when a value is absent.
        /// </summary>
        const int LayoutNoLength = 4;
        const int LayoutNameLength = 16;
        const int SearchBarcodeDefinitionNoLength = 2;
        const int SearchBarcodeTypeLength = 2;

        DeviceInfo mDeviceInfo;
        List<ProjectLayout> mProjectLayouts;
        List<PresetTableDefinition> mPresetTableDefinitions;
        List<string[]> mData;   // 0:レイアウト番号／1:レイアウト名称／2:サーチ対象テーブル定義No／3:サーチ対象フィールドコード／4:使用桁数／5～:定義Noごとの参照有無

        public PresetTableDefinition2Builder(DeviceInfo deviceInfo)
        {
            mDeviceInfo = deviceInfo;
            mProjectLayouts = new List<ProjectLayout>();
            mPresetTableDefinitions = new List<PresetTableDefinition>();
        }

        /// <summary>
        /// Null when there is no device info, in which case Save falls back to Encoding.Default.
        /// </summary>
        protected PrinterInfo PrinterInfo
        {
            get
            {
                return mDeviceInfo == null ? null : mDeviceInfo.PrinterInfo;
            }
        }

        public void AddProjectLayout(ProjectLayout projectLayout)
        {
            mProjectLayouts.Add(projectLayout);
        }

        public void AddPresetTableDefinition(PresetTableDefinition definition)
        {
            mPresetTableDefinitions.Add(definition);
        }

        /// <summary>
        /// Replaces any previous rows with one row per added layout, in the order the layouts were
        /// added. Save writes whatever the last Build produced, so Build must run first.
        /// </summary>
        public void Build()
        {
            PrinterInfo printerInfo = PrinterInfo;

            mData = new List<string[]>();
            foreach ( ProjectLayout projectLayout in mProjectLayouts)
            {
                // The layout reference is saved before GetLayout and put back in finally, even if
                // building the row throws, so the project layout's reference is left as it was
                // found.
                Layout backupLayout = projectLayout.LayoutReference;
                Layout layout = projectLayout.GetLayout();
                try
                {
                    int presetTableDefinitionCount = mPresetTableDefinitions.Count;
                    // Five fixed columns are followed by one reference flag per definition, in
                    // definition order.
                    string[] itemData = new string[5 + presetTableDefinitionCount];

                    string reference = projectLayout.SearchBarcodeFieldName;
                    LayoutItemField searchBarcodeField = null;
                    PresetTableDefinition foundSearchBarcode = null;
                    bool[] psetTableReferences = new bool[presetTableDefinitionCount];
                    for (int i = 0; i < presetTableDefinitionCount; ++i)
                    {
                        PresetTableDefinition definition = mPresetTableDefinitions[i];
                        IList<LayoutItemField> fields = PresetTable.GetPresetTableReferenceField(layout, definition);
                        // The loop does not stop at a match, so if several definitions hold a
                        // field with the search name, the last definition wins.
                        foreach (LayoutItemField field in fields)
                        {
                            if (field.Name == reference)
                            {
                                searchBarcodeField = field;
                                foundSearchBarcode = definition;
                            }
                        }
                        // A definition counts as referenced when the layout has at least one field
                        // for it, whether or not that field is the search field.
                        psetTableReferences[i] = fields.Count > 0;
                    }

                    // レイアウト番号
                    int layoutNo = projectLayout.No;
                    string noFormat = "D" + LayoutNoLength.ToString(CultureInfo.InvariantCulture);
                    // Zero-padded to four digits with invariant digits; e.g. layout 7 gives 0007.
                    string layoutNoString = layoutNo.ToString(noFormat, CultureInfo.InvariantCulture);
                    itemData[0] = layoutNoString;
                    // レイアウト名称
                    string layoutName = projectLayout.Name;
                    // The name goes through the printer info's byte trim and right-pad helpers
                    // with LayoutNameLength, so the field is sized to that width in the printer's
                    // terms.
                    layoutName = printerInfo.TrimByte(layoutName, LayoutNameLength, true);
                    layoutName = printerInfo.PadRightByte(layoutName, LayoutNameLength);
                    itemData[1] = layoutName;
                    // サーチ対象テーブル定義No．
                    string searchString;
                    if (foundSearchBarcode == null)
                    {
                        searchString = new string('-', SearchBarcodeDefinitionNoLength);
                    }
                    else
                    {
                        // IndexOf is zero-based, so the first definition is written as 01 and the
                        // third as 03. With no match the field is two dashes.
                        int barcodeNo = mPresetTableDefinitions.IndexOf(foundSearchBarcode) + 1;
                        string barcodeNoFormat = "D" + SearchBarcodeDefinitionNoLength.ToString(CultureInfo.InvariantCulture);
                        searchString = barcodeNo.ToString(barcodeNoFormat, CultureInfo.InvariantCulture);
                    }
                    itemData[2] = searchString;
                    // サーチ対象フィールドコード
                    int commandNo;
                    int digitBehavior;
                    LayoutItemBarcode barcode = searchBarcodeField as LayoutItemBarcode;
                    // A matching field that is not a barcode is handled like no match: dashes for
                    // the command number and 0 for the digit setting.
                    if (barcode == null)
                    {
                        commandNo = -1;
                        digitBehavior = 0;
                    }
                    else
                    {
                        commandNo = barcode.ExtendedCommandNo;
                        digitBehavior = (int)barcode.CheckDigitBehavior;
                    }

                    string commandNoString;
                    // A negative command number, including the -1 set above, is written as two
                    // dashes; otherwise it is zero-padded, e.g. 5 gives 05.
                    if (commandNo < 0)
                    {
                        commandNoString = new string('-', SearchBarcodeTypeLength);
                    }
                    else
                    {
                        string commandNoFormat = "D" + SearchBarcodeTypeLength.ToString(CultureInfo.InvariantCulture);
                        commandNoString = commandNo.ToString(commandNoFormat, CultureInfo.InvariantCulture);
                    } 
                    itemData[3] = commandNoString;
                    // 使用桁数
                    string digitBehaviorString = digitBehavior.ToString(CultureInfo.InvariantCulture);
                    itemData[4] = digitBehaviorString;
                    // プリセットテーブルで参照されたかどうか
                    for (int i = 0; i < presetTableDefinitionCount; ++i)
                    {
                        string hasReference;
                        if (psetTableReferences[i])
                        {
                            hasReference = "1";
                        }
                        else
                        {
                            hasReference = "0";
                        }
                        itemData[5 + i] = hasReference;
                    }

                    mData.Add(itemData);
                }
                finally
                {
                    projectLayout.LayoutReference = backupLayout;
                }
            }
        }

        public void Save(Stream stream)
        {
            Encoding encoding = (PrinterInfo == null ? null : PrinterInfo.Encoding) ?? Encoding.Default;
            using (TextFieldWriter writer = new TextFieldWriter(stream, encoding))
            {
                // Each row becomes one comma-separated line, with no enclosing quotes around the
                // fields.
                writer.Delimiter = ",";
                writer.LineBreak = true;
                writer.Enclosed = false;

                writer.WriteFields(mData);
            }
        }
    }
}
