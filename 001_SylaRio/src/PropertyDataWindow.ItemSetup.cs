/*
 * These methods keep the property window's controls in step with the object being edited. The
 * Visible... helpers take the selected object and show or hide one group box or panel by testing
 * its runtime type with `is`, so a null selection hides them. The ...Setup methods instead read
 * this.CurrentObject, cast it with `as` to the project or layout type they handle, and copy its
 * values and its IsEnabled... flags into text boxes, check boxes, spinners, radio buttons and
 * combo boxes; several of them return without touching anything when the object is of another
 * type. Combo box lists are built through ComboBoxListHelper, which is given the control, the
 * object, the property name, this.Site and the current value. Each setup method catches its own
 * exceptions and shows the message with the application title, so a failure in one group does not
 * stop the others from being set up.
 */
namespace SylaRio
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Data;
    using System.Drawing;
    using System.Globalization;
    using System.Windows.Forms;
    using WeifenLuo.WinFormsUI.Docking;

    using DalleTro;
    using DalleTro.Elements;
    using LayoutSettings = DalleTro.Elements.LayoutSettings;
    using DalleTro.Files;
    using DalleTro.Finder;
    using DalleTro.PrinterInfos;
    using DalleTro.Projects;
    using SylaRio.PropertyDataDialog;

    /// <summary>
    /// プロパティ表示ウィンドウ。
    /// </summary>
    public partial class PropertyDataWindow : DockContent, IMessageFilter, PropertyDataDialog.INotifyPropertyValueChanged, PropertyDataDialog.INotifyPropertyFontValueChanged, PropertyDataDialog.INotifyPropertyVerticalRelativePositionValueChanged
    {
        /// <summary>
        /// [サイズ] グループの表示状態を更新します。
        /// </summary>
        /// <param name="selectedObject">選択オブジェクト。</param>
        private void VisibleSize(object selectedObject)
        {
            // 表示状態
            if (selectedObject is LayoutItemFrame)
            {
                // Frame items are the only type that shows this group; VisibleFrame tests the same
                // type, so the size group and the frame group appear and disappear together.
                groupBoxSize.Visible = true;
            }
            else
            {
                groupBoxSize.Visible = false;
            }
        }

        /// <summary>
        /// [サイズ（表）] グループの表示状態を更新します。
        /// </summary>
        /// <param name="selectedObject">選択オブジェクト。</param>
        private void VisibleTableSize(object selectedObject)
        {
            // 表示状態
            if (selectedObject is LayoutItemTable)
            {
                // Same type test as VisibleTable and VisibleTableCellMergingDescription, so the
                // table size group, the table group and the merging note are shown as one set.
                groupBoxTableSize.Visible = true;
            }
            else
            {
                groupBoxTableSize.Visible = false;
            }
        }

        /// <summary>
        /// [サイズ] グループの表示状態を更新します。
        /// </summary>
        /// <param name="selectedObject">選択オブジェクト。</param>
        private void VisibleGraphicSize(object selectedObject)
        {
            // 表示状態
            if (selectedObject is LayoutItemGraphic)
            {
                // The `is` test also matches any type derived from LayoutItemGraphic, so such
                // items show this size group as well.
                groupBoxGraphicSize.Visible = true;
            }
            else
            {
                groupBoxGraphicSize.Visible = false;
            }
        }

        /// <summary>
        /// [その他] グループの表示状態を更新します。
        /// </summary>
        /// <param name="selectedObject">選択オブジェクト。</param>
        private void VisibleOthers(object selectedObject)
        {
            // 表示状態
            if (selectedObject is LayoutItemPrice)
            {
                // Only price items have anything in the others group; every other selection,
                // including none, hides it.
                groupBoxOthers.Visible = true;
            }
            else
            {
                groupBoxOthers.Visible = false;
            }
        }

        /// <summary>
        /// [日時設定] グループの表示状態を更新します。
        /// </summary>
        /// <param name="selectedObject">選択オブジェクト。</param>
        private void VisibleDateTimeSettings(object selectedObject)
        {
            // 表示状態
            if (selectedObject is LayoutItemDateTime)
            {
                // Shown for date-time items only, and hidden again as soon as another kind of
                // object is selected.
                groupBoxDateTimeSettings.Visible = true;
            }
            else
            {
                groupBoxDateTimeSettings.Visible = false;
            }
        }

        /// <summary>
        /// [枠線] グループの表示状態を更新します。
        /// </summary>
        /// <param name="selectedObject">選択オブジェクト。</param>
        private void VisibleLine(object selectedObject)
        {
            // 表示状態
            if (selectedObject is LayoutItemLine)
            {
                // Line items are the only selection that shows the border-line group.
                groupBoxLine.Visible = true;
            }
            else
            {
                groupBoxLine.Visible = false;
            }
        }

        /// <summary>
        /// 画像サイズ [四角] グループの表示状態を更新します。
        /// </summary>
        /// <param name="selectedObject">選択オブジェクト。</param>
        private void VisibleFrame(object selectedObject)
        {
            // 表示状態
            if (selectedObject is LayoutItemFrame)
            {
                // Paired with VisibleSize: both groups follow the same LayoutItemFrame test.
                groupBoxFrame.Visible = true;
            }
            else
            {
                groupBoxFrame.Visible = false;
            }
        }

        /// <summary>
        /// 画像サイズ [表] グループの表示状態を更新します。
        /// </summary>
        /// <param name="selectedObject">選択オブジェクト。</param>
        private void VisibleTable(object selectedObject)
        {
            // 表示状態
            if (selectedObject is LayoutItemTable)
            {
                // Paired with VisibleTableSize, which uses the same LayoutItemTable test.
                groupBoxTable.Visible = true;
            }
            else
            {
                groupBoxTable.Visible = false;
            }
        }

        /// <summary>
        /// グラフィック表示設定 [表示] グループの表示状態を更新します。
        /// </summary>
        /// <param name="selectedObject">選択オブジェクト。</param>
        private void VisibleDisplay(object selectedObject)
        {
            bool dataGraphic = true;
            
            // The chain only sorts the selection into "has a display group" or not, and every
            // branch except the last gives true. Which group shows is decided afterwards:
            // groupBoxDisplay reads back the Visible values just given to the graphic group and
            // the command-field group, so those two must be assigned first. Example: a
            // LayoutItemLine gives dataGraphic true, is neither LayoutItemGraphic nor
            // LayoutItemCommandField, and so shows groupBoxDisplay alone.
            if (selectedObject is LayoutItemGraphicField)
            {
                dataGraphic = true;
            }
            else if (selectedObject is LayoutItemGraphic)
            {
                dataGraphic = true;
            }
            else if (selectedObject is LayoutItemLine)
            {
                dataGraphic = true;
            }
            else if (selectedObject is LayoutItemFrame)
            {
                dataGraphic = true;
            }
            else if (selectedObject is LayoutItemTable)
            {
                dataGraphic = true;
            }
            else if (selectedObject is LayoutItemCommandField)
            {
                dataGraphic = true;
            }
            else
            {
                // Any other object, null included, ends here and hides all three display groups
                // below.
                dataGraphic = false;
            }

            // [表示]
            groupBoxDisplayGraphic.Visible = dataGraphic && (selectedObject is LayoutItemGraphic);

            // [文字列項目情報の出力]
            groupBoxOutputCommandField.Visible = dataGraphic && (selectedObject is LayoutItemCommandField);
            
            // [表示]
            groupBoxDisplay.Visible = dataGraphic && !groupBoxDisplayGraphic.Visible && !groupBoxOutputCommandField.Visible;
        }

        /// <summary>
        /// 表のセル結合説明ラベルの表示状態を更新します。
        /// </summary>
        /// <param name="selectedObject">選択オブジェクト。</param>
        private void VisibleTableCellMergingDescription(object selectedObject)
        {
            // The cell-merging note is visible exactly when the selection is a table item.
            labelTableCellMergingDescription.Visible = selectedObject is LayoutItemTable;
        }

        /// <summary>
        /// マスタ編集パネルの更新。
        /// </summary>
        /// <param name="selectedObject">選択オブジェクト。</param>
        private void VisibleMasterEdit(object selectedObject)
        {
            // Preset tables are tested before plain tables; for them the panel depends only on the
            // two format flags, and the checkbox state comes from the PresetTable they wrap rather
            // than from the project entry itself.
            if ( selectedObject is ProjectPresetTable )
            {
                ProjectPresetTable pt = selectedObject as ProjectPresetTable;
                PresetTable t = pt?.GetPresetTable();
                // Both EnableMasterEdit and EnableMasterEditOnthePrintingTerminal must be set for
                // the panel to show.
                this.panelMasterEdit.Visible = (pt != null) && pt.ProjectFinder.InputDeviceInfo.FormatInfo.EnableMasterEdit &&
                    pt.ProjectFinder.InputDeviceInfo.FormatInfo.EnableMasterEditOnthePrintingTerminal;
                // When the wrapped preset table is not found the checkbox keeps the state left by
                // the previous selection.
                if ( t != null )
                {
                    this.checkBoxMasterEdit.Checked = t.IsEnabledMasterEdit;
                }
            }
            else if (selectedObject is ProjectTable)
            {
                ProjectTable pj = selectedObject as ProjectTable;
                // A plain table also needs its InputDeviceInfo to exist and its finder to report a
                // preset-table project; the null test comes first so FormatInfo is not read when
                // there is no device info.
                bool isMasterEditFormatOK = pj.InputDeviceInfo != null && pj.InputDeviceInfo.FormatInfo.EnableMasterEdit &&
                                            pj.InputDeviceInfo.FormatInfo.EnableMasterEditOnthePrintingTerminal &&
                                            pj.ProjectFinder.IsPresetTableProject;
                if (pj.InputDeviceInfo != null)
                {
                    bool bExtendedTag99 = pj.InputDeviceInfo.ExtendedCommandInfo.IsTableExpansion99;
                }
                // Only some table numbers may show the panel: 10 or below, exactly 90, or 101 and
                // above. For example No 5, 90 or 120 pass on to the format check, while No 11, 50
                // or 100 hide the panel whatever the format flags say.
                if (((ProjectTable)selectedObject).No <= 10 || ((ProjectTable)selectedObject).No == 90 || ((ProjectTable)selectedObject).No >= 101)
                {
                    if (isMasterEditFormatOK)
                    {
                        this.panelMasterEdit.Visible = true;
                        // The checkbox is refreshed from the table only when the panel is shown; a
                        // hidden panel keeps its old check state.
                        this.checkBoxMasterEdit.Checked = ((ProjectTable)selectedObject).IsEnabledMasterEdit;
                    }
                    else
                    {
                        this.panelMasterEdit.Visible = false;
                    }
                }
                else
                {
                    this.panelMasterEdit.Visible = false;

                }
            }
            else
            {
                // Any other selection, null included, hides the master-edit panel.
                this.panelMasterEdit.Visible = false;
            }
        }

        /// <summary>
        /// パネル [項目名]、[No.] の設定を行います。
        /// </summary>
        private void PanelItemNameSetup()
        {
            try
            {
                // The work runs in three steps: decide whether the name box may be edited, fill
                // the name and the No. spinner, then set the read-only checkbox. A null current
                // object leaves every control as it was.
                object item = this.CurrentObject;

                // [項目名] の表示
                if (item != null)
                {
                    // Whole projects, preset tables and multi-selections (a List of located items)
                    // get a disabled name box; a multi-selection has no single name to edit.
                    if (item is Project)
                    {
                        this.textBoxItemName.Enabled = false;
                    }
                    else if (item is DalleTro.Projects.ProjectBase)
                    {
                        if ( item is ProjectPresetTable )
                        {
                            this.textBoxItemName.Enabled = false;
                        }
                        else
                        {
                            // Other project entries follow their own IsEnabledName flag;
                            // categories can still be overridden below by their preset rows.
                            // Layout items, groups and anything else fall to the final else and
                            // are editable.
                            this.textBoxItemName.Enabled = ((ProjectBase)item).IsEnabledName;
                        }
                    }
                    else if (item is List<ILayoutLocatedItem>)
                    {
                        this.textBoxItemName.Enabled = false;
                    }
                    else
                    {
                        this.textBoxItemName.Enabled = true;
                    }

                    // [項目名] の表示
                    if (item is Project)
                    {
                        this.textBoxItemName.Text = ((Project)item).DisplayName;
                    }
                    else if ( item is ProjectPresetTable )
                    {
                        // Preset tables show their ToString text in the name box instead of a Name
                        // property.
                        this.textBoxItemName.Text = ((ProjectBase)(ProjectPresetTable)item).ToString();
                    }
                    else if (item is DalleTro.Projects.ProjectBase)
                    {
                        this.textBoxItemName.Text = ((DalleTro.Projects.ProjectBase)item).Name;

                        if ( item is ProjectLayout )
                        {
                            ProjectLayout pj = (ProjectLayout)item;
                            decimal num = pj.No;
                            // The spinner range is widened to take in the current number, because
                            // a NumericUpDown throws when Value lies outside Minimum..Maximum.
                            // Example: NoMin 1, NoMax 50 and No 60 give Minimum 1, Maximum 60 and
                            // Value 60.
                            decimal minimum = Math.Min(pj.NoMin, num);
                            decimal maximum = Math.Max(pj.NoMax, num);
                            bool isEnabled = pj.IsEnabledNo;

                            // The spinner is only updated while visible; a hidden spinner keeps
                            // the range and value of an earlier selection.
                            if ( this.numericUpDownItemNo.Visible )
                            {
                                this.numericUpDownItemNo.Minimum = minimum;
                                this.numericUpDownItemNo.Maximum = maximum;
                                this.numericUpDownItemNo.Value = num;
                                this.numericUpDownItemNo.Enabled = isEnabled;
                            }
                        }
                        else if ( item is ProjectTable )
                        {
                            ProjectTable pj = (ProjectTable)item;
                            // Tables use the same widened range, built from the table's own NoMin,
                            // NoMax and IsEnabledNo.
                            decimal num = pj.No;
                            decimal minimum = Math.Min(pj.NoMin, num);
                            decimal maximum = Math.Max(pj.NoMax, num);
                            bool isEnabled = pj.IsEnabledNo;

                            if ( this.numericUpDownItemNo.Visible )
                            {
                                this.numericUpDownItemNo.Minimum = minimum;
                                this.numericUpDownItemNo.Maximum = maximum;
                                this.numericUpDownItemNo.Value = num;
                                this.numericUpDownItemNo.Enabled = isEnabled;
                            }
                        }
                        else if ( item is ProjectExChar )
                        {
                            ProjectExChar pj = (ProjectExChar)item;
                            // Same range rule for ProjectExChar entries, taken from their own
                            // bounds.
                            decimal num = pj.No;
                            decimal minimum = Math.Min(pj.NoMin, num);
                            decimal maximum = Math.Max(pj.NoMax, num);
                            bool isEnabled = pj.IsEnabledNo;

                            if ( this.numericUpDownItemNo.Visible )
                            {
                                this.numericUpDownItemNo.Minimum = minimum;
                                this.numericUpDownItemNo.Maximum = maximum;
                                this.numericUpDownItemNo.Value = num;
                                this.numericUpDownItemNo.Enabled = isEnabled;
                            }
                        }
                        else if ( item is ProjectGraphic )
                        {
                            ProjectGraphic pj = (ProjectGraphic)item;
                            // Same range rule for graphic entries, again widened around the
                            // current number.
                            decimal num = pj.No;
                            decimal minimum = Math.Min(pj.NoMin, num);
                            decimal maximum = Math.Max(pj.NoMax, num);
                            bool isEnabled = pj.IsEnabledNo;

                            if ( this.numericUpDownItemNo.Visible )
                            {
                                this.numericUpDownItemNo.Minimum = minimum;
                                this.numericUpDownItemNo.Maximum = maximum;
                                this.numericUpDownItemNo.Value = num;
                                this.numericUpDownItemNo.Enabled = isEnabled;
                            }
                        }
                        else if ( item is ProjectCategory )
                        {
                            ProjectCategory pj = (ProjectCategory)item;
                            // A category with no preset rows list, or an empty one, keeps its name
                            // editable; any preset rows lock it, replacing the IsEnabledName
                            // result set above. Categories carry no number, so the spinner is
                            // pinned to 0..0 with value 0.
                            IList<DataRow> rows = pj.PresetRows;
                            if ( rows == null )
                            {
                                this.textBoxItemName.Enabled = true;
                            }
                            else
                            {
                                this.textBoxItemName.Enabled = (rows.Count <= 0);
                            }

                            if ( this.numericUpDownItemNo.Visible )
                            {
                                this.numericUpDownItemNo.Minimum = 0;
                                this.numericUpDownItemNo.Maximum = 0;
                                this.numericUpDownItemNo.Value = 0;
                                this.numericUpDownItemNo.Enabled = true;
                            }
                        }
                        else
                        {
                            // Other project entries also get the 0..0 spinner, so no number from
                            // the previous selection stays on screen.
                            if (this.numericUpDownItemNo.Visible)
                            {
                                this.numericUpDownItemNo.Minimum = 0;
                                this.numericUpDownItemNo.Maximum = 0;
                                this.numericUpDownItemNo.Value = 0;
                                this.numericUpDownItemNo.Enabled = true;
                            }
                        }
                    }
                    else if (item is LayoutItem)
                    {
                        // Layout items and groups show their Name; their editability was already
                        // decided by the final else above.
                        this.textBoxItemName.Text = ((LayoutItem)item).Name;
                    }
                    else if (item is LayoutGroup)
                    {
                        this.textBoxItemName.Text = ((LayoutGroup)item).Name;
                    }
                    else if (item is List<ILayoutLocatedItem>)
                    {
                        // A multi-selection has no single name, so the box is emptied.
                        this.textBoxItemName.Text = string.Empty;
                    }

                    // [読み取り専用] の表示
                    // デザイナ専用読み取り専用にできないレイアウト（置換用テンプレートなど）
                    if (item is ProjectLayout)
                    {
                        // Only layouts carry a read-only setting; for any other object the
                        // checkbox keeps its previous enabled and checked state.
                        ProjectLayout pj = (ProjectLayout)item;
                        this.checkBoxReadOnly.Enabled = pj.IsEnabledReadOnly;
                        this.checkBoxReadOnly.Checked = pj.ReadOnly;
                    }
                }
            }
            catch (Exception ex)
            {
                // エラーメッセージ
                MessageBox.Show(ex.Message, SylaRio.Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// グループ [物品情報検索設定] の設定を行います。
        /// </summary>
        private void GroupBoxSearchSetup()
        {
            try
            {
                ProjectLayout pj = this.CurrentObject as ProjectLayout;
                // When the current object is not a layout, p is null; the pj test below comes
                // first, so the finder's IsStandardProject is then never read.
                Project p = pj?.ProjectFinder.Project;
                ProjectItemFinder finder = new ProjectItemFinder(p);

                // The group is refreshed only for layouts in a standard project; otherwise its
                // controls keep their previous contents and visibility.
                if ((pj != null) && (finder.IsStandardProject))
                {
                    bool available_SearchName = false;
                    bool available_SearchBarcode = false;
                    bool multipleKeywords = false;

                    #region Get Printer Function Status

                    // Name and barcode search start from the printer's function flags; with no
                    // input device info both stay off.
                    InputDeviceInfo info = pj.InputDeviceInfo;
                    if ( info != null )
                    {
                        InputDeviceFunctionInfo f = info.FunctionInfo;

                        available_SearchName = f.IsAvailableNameSearch;
                        available_SearchBarcode = f.IsAvailableBarcodeSearch;
                    }

                    #endregion

                    // The multiple-keywords setting only changes the colour of the name box
                    // further down; it does not change visibility.
                    multipleKeywords = finder.SearchByMultipleKeywordsValue;

                    #region Enabled SpecialSearch

                    // Barcode search is then withdrawn for preset-table projects unless the finder
                    // reports IsSearchBarcodeModeInterchangeableFItoolPRO.
                    if (!finder.IsSearchBarcodeModeInterchangeableFItoolPRO && finder.IsPresetTableProject)
                    {
                        available_SearchBarcode = false;
                    }

                    #endregion

                    #region Enabled SearchMode

                    // Templates and preset layouts never show name search, whatever the printer
                    // allows.
                    if ((pj is ProjectTemplate) || (pj is ProjectPresetLayout))
                    {
                        available_SearchName = false;
                    }

                    #endregion

                    #region Setup Selected Object

                    // SearchName
                    this.textBoxSearchName.Text = pj.SearchName;

                    // available SearchName
                    this.labelSearchName.Visible = available_SearchName;
                    // Label and text box share one flag so they appear and disappear together.
                    this.textBoxSearchName.Visible = available_SearchName;

                    // multiple Keywords
                    if ( multipleKeywords )
                    {
                        // The box stays visible either way; window colour means several keywords
                        // are accepted, light gray means they are not.
                        this.textBoxSearchName.BackColor = SystemColors.Window;
                    }
                    else
                    {
                        this.textBoxSearchName.BackColor = Color.LightGray;
                    }

                    // available SearchBarcode
                    this.labelSearchBarcode.Visible = available_SearchBarcode;
                    // The barcode label, combo and value label all share the same availability
                    // flag.
                    this.comboBoxSearchBarcode.Visible = available_SearchBarcode;
                    this.labelSearchBarcodeValue.Visible = available_SearchBarcode; 

                    // editable SearchBarcode
                    this.comboBoxSearchBarcode.Enabled = pj.IsEnabledSearchBarcodeFieldName;

                    // setup SearchBarcode items
                    ComboBoxListHelper.CreateItemComboBoxProperty(this.comboBoxSearchBarcode, pj, "SearchBarcodeFieldName", this.Site, pj.SearchBarcodeFieldName, false);

                    // SearchBarcode Value String
                    this.labelSearchBarcodeValue.Text = pj.SearchBarcode;
                    // The setting description is visible only when barcode search is available but
                    // the field-name combo is locked.
                    this.labelSearchBarcodeSettingDescription.Visible = available_SearchBarcode && !pj.IsEnabledSearchBarcodeFieldName;

                    #endregion
                }
            }
            catch (Exception ex)
            {
                // エラーメッセージ
                MessageBox.Show(ex.Message, SylaRio.Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// グループ [カテゴリ] の設定を行います。
        /// </summary>
        private void GroupBoxCategorySetup()
        {
            try
            {
                ProjectLayout pj = this.CurrentObject as ProjectLayout;
                ProjectItemFinder finder = pj?.ProjectFinder;
                bool available_CategoryLarge;
                bool available_CategoryMiddle;
                bool available_CategorySmall;

                // Unlike most setup methods here, this one always writes the visibility of its
                // controls, so a non-layout selection or a missing finder hides all three category
                // levels.
                if ( (pj != null) && (finder != null) )
                {
                    if ( finder.IsStandardProject )
                    {
                        // Preset layouts and templates show no category levels.
                        if ( pj is ProjectPresetLayout )
                        {
                            available_CategoryLarge = false;
                            available_CategoryMiddle = false;
                            available_CategorySmall = false;
                        }
                        else if ( pj is ProjectTemplate )
                        {
                            available_CategoryLarge = false;
                            available_CategoryMiddle = false;
                            available_CategorySmall = false;
                        }
                        else
                        {
                            // CategoryRecursiveCount sets how many levels appear: count 0 shows
                            // Large only, 1 adds Middle, 2 or more shows all three, and a negative
                            // count shows none.
                            int count = finder.CategoryRecursiveCount;

                            available_CategoryLarge = (0 <= count);
                            available_CategoryMiddle = (1 <= count);
                            available_CategorySmall = (2 <= count);
                        }
                    }
                    else
                    {
                        available_CategoryLarge = false;
                        available_CategoryMiddle = false;
                        available_CategorySmall = false;
                    }
                }
                else
                {
                    available_CategoryLarge = false;
                    available_CategoryMiddle = false;
                    available_CategorySmall = false;
                }

                this.labelCategoryLarge.Visible = available_CategoryLarge;
                this.comboBoxCategoryLarge.Visible = available_CategoryLarge;
                // Combos are filled only when shown; every path that leaves pj null also sets all
                // three flags false, so pj is non-null whenever a list is built.
                if ( available_CategoryLarge )
                {
                    ComboBoxListHelper.CreateItemComboBoxProperty(this.comboBoxCategoryLarge, pj, "CategoryLarge", this.Site, pj.CategoryLarge, false);
                }

                this.labelCategoryMiddle.Visible = available_CategoryMiddle;
                this.comboBoxCategoryMiddle.Visible = available_CategoryMiddle;
                if ( available_CategoryMiddle )
                {
                    ComboBoxListHelper.CreateItemComboBoxProperty(this.comboBoxCategoryMiddle, pj, "CategoryMiddle", this.Site, pj.CategoryMiddle, false);
                }

                this.labelCategorySmall.Visible = available_CategorySmall;
                this.comboBoxCategorySmall.Visible = available_CategorySmall;
                if ( available_CategorySmall )
                {
                    ComboBoxListHelper.CreateItemComboBoxProperty(this.comboBoxCategorySmall, pj, "CategorySmall", this.Site, pj.CategorySmall, false);
                }
            }
            catch (Exception ex)
            {
                // エラーメッセージ
                MessageBox.Show(ex.Message, SylaRio.Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// パネル [その名称] の設定を行います。
        /// </summary>
        private void PanelQuantityNameSetup()
        {
            try
            {
                Project pj = this.CurrentObject as Project;

                if (pj != null)
                {
                    // Only a whole Project has a print quantity name; the box follows the
                    // project's IsEnabledPrintQuantityName flag.
                    this.textBoxQuantityName.Enabled = pj.IsEnabledPrintQuantityName;
                    this.textBoxQuantityName.Text = pj.PrintQuantityName;
                }
            }
            catch (Exception ex)
            {
                // エラーメッセージ
                MessageBox.Show(ex.Message, SylaRio.Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// パネル [フォント埋め込み] の設定を行います。
        /// </summary>
        private void PanelFontEmbeddingSetup()
        {
            try
            {
                ProjectLayout pj = this.CurrentObject as ProjectLayout;
                // The null-conditional chain skips the update when the object is not a layout or
                // has no layout reference or settings.
                Layout layout = pj?.LayoutReference;
                LayoutSettings setting = layout?.Settings;

                if (setting != null)
                {
                    this.checkBoxFontEmbedding.Enabled = setting.IsEnabledFontEmbedding;
                    this.checkBoxFontEmbedding.Checked = setting.FontEmbedding;
                }
            }
            catch (Exception ex)
            {
                // エラーメッセージ
                MessageBox.Show(ex.Message, SylaRio.Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        #region PanelContainerMasterSetup

        /// <summary>
        /// パネル [容器マスタ利用設定] の設定を行います。
        /// </summary>
        private void PanelContainerMasterSetup()
        {
            try
            {
                // The list is cleared first, before the current object is read.
                this.comboBoxContainerMaster.Items.Clear();

                ProjectLayout pj = this.CurrentObject as ProjectLayout;
                string containerMaster = pj.ContainerMaster;
                int number;
                try
                {
                    // ContainerMaster holds either a bare number or text with the number in square
                    // brackets; a plain integer is parsed directly, for example "12" gives 12.
                    number = int.Parse(containerMaster, CultureInfo.InvariantCulture);
                }
                catch
                {
                    // Otherwise the text is split on '[' and ']' and the second piece is parsed:
                    // "[12]abc" splits into "", "12" and "abc" and gives 12. Text with no bracket
                    // or no number inside leaves number at 0.
                    char[] delim = { '[', ']' };
                    string[] strlist = containerMaster.Split(delim);
                    try
                    {
                        number = int.Parse(strlist[1], CultureInfo.InvariantCulture);
                    }
                    catch
                    {
                        number = 0;
                    }
                }

                // index holds the dictionary key of the record whose registration number matches;
                // 0 is read as no match.
                int index = 0;
                if (pj != null)
                {
                    ProjectItemFinder finder = pj.ProjectFinder;
                    List<string> li = new List<string>();
                    if (finder != null)
                    {
                        // Entries are taken from the project table numbered 94, and only when that
                        // table is a StringTable; any other result leaves the list empty.
                        int no = 94;
                        ProjectTable pt = finder.GetProjectTable(no);

                        if (pt != null)
                        {
                            Table t = pt.GetTable();
                            StringTable stable = t as StringTable;
                            if (stable != null)
                            {
                                Dictionary<int, StringTableRecord> records = stable.GetRecords();
                                StringTableRecord strRec;
                                // One pass over the records builds the list and finds the match.
                                // Each record whose registration number string is not the empty
                                // string is added as the text from RegistrationNoAndDataString(0);
                                // if several records match the number, the last in enumeration
                                // order wins.
                                foreach (int key in records.Keys)
                                {
                                    strRec = records[key];
                                    if (strRec != null)
                                    {
                                        if (strRec.RegistrationNo.Equals(number))
                                        {
                                            index = key;
                                        }
                                        if ((0 <= strRec.Data.Length) && (string.Empty != strRec.RegistrationNoString))
                                        {
                                            li.Add(strRec.RegistrationNoAndDataString(0));
                                        }
                                    }
                                }

                                try
                                {
                                    // With a match, containerMaster is replaced by that record's
                                    // list text so it equals one of the added items; the empty
                                    // catch keeps the raw value if this lookup throws.
                                    if (index != 0)
                                    {
                                        containerMaster = records[index].RegistrationNoAndDataString(0);
                                    }
                                }
                                catch
                                {
                                }
                            }
                        }
                    }

                    this.comboBoxContainerMaster.Items.AddRange(li.ToArray());
                    // The selection is matched against the list items added above, by the string
                    // built from the record or by the raw ContainerMaster text when no record
                    // matched.
                    this.comboBoxContainerMaster.SelectedItem = containerMaster;
                }
            }
            catch (Exception ex)
            {
                // エラーメッセージ
                MessageBox.Show(ex.Message, SylaRio.Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        #endregion

        /// <summary>
        /// グループ [入力方法] の設定を行います。
        /// </summary>
        private void GroupBoxInputMethodSetup()
        {
            try
            {
                LayoutItemField field = this.CurrentObject as LayoutItemField;
                if (field != null)
                {
                    // Each radio button needs both its own type flag and the general
                    // IsEnabledDataType flag.
                    this.radioButtonFixed.Enabled = (field.IsEnabledDataTypeText && field.IsEnabledDataType);
                    this.radioButtonInput.Enabled = (field.IsEnabledDataTypeInput && field.IsEnabledDataType);
                    // For price fields the third radio button follows the Reference type flag; for
                    // every other field it follows the Joined type flag. The price branch's combo
                    // enabling is set again below whenever the combo is visible.
                    if (field is LayoutItemPrice)
                    {
                        this.radioButtonReference.Enabled = (field.IsEnabledDataTypeReference && field.IsEnabledDataType);
                        this.comboBoxReference.Enabled = (field.IsEnabledReferenceFieldName);
                    }
                    else
                    {
                        this.radioButtonReference.Enabled = (field.IsEnabledDataTypeJoined && field.IsEnabledDataType);
                    }

                    // [参照項目選択]
                    if (this.comboBoxReference.Visible)
                    {
                        // When the reference combo is shown, its list is rebuilt only if the field
                        // allows choosing a reference field; otherwise its selection is cleared.
                        bool isdEnabledreferenceFieldName = (field.IsEnabledReferenceFieldName);
                        this.comboBoxReference.Enabled = isdEnabledreferenceFieldName;
                        if (isdEnabledreferenceFieldName)
                        {
                            ComboBoxListHelper.CreateItemComboBoxProperty(this.comboBoxReference, field, "ReferenceFieldName", this.Site, field.ReferenceFieldName, false);
                        }
                        else
                        {
                            this.comboBoxReference.SelectedItem = null;
                        }
                    }
                    // isInputCheck is true when the field has any detail setting to edit: a
                    // character-type or length check, or for barcodes a check-digit or
                    // scanner-input setting. It drives the detail button for ordinary fixed and
                    // input fields.
                    bool isInputCheck = (field.IsEnabledInputCharCheckType || field.IsEnabledInputLengthCheck);
                    LayoutItemBarcode barfield = field as LayoutItemBarcode;
                    if ( barfield != null )
                    {
                        isInputCheck = isInputCheck || barfield.IsEnabledCheckDigitBehavior;
                        isInputCheck = isInputCheck || barfield.IsEnabledAllowScannerInput;
                    }

                    switch (field.DataType)
                    {
                        case DataTypes.Text:
                            if (field is LayoutItemPrice)
                            {
                                LayoutItemPrice pfield = (LayoutItemPrice)field;
                                // Price fields offer details only when a minimum or maximum value
                                // can be set; date-time fields never do.
                                this.buttonInputDetail.Enabled = pfield.IsEnabledMinValue || pfield.IsEnabledMaxValue;
                            }
                            else if (field is LayoutItemDateTime)
                            {
                                this.buttonInputDetail.Enabled = false;
                            }
                            else
                            {
                                this.buttonInputDetail.Enabled = isInputCheck;
                            }
                            this.radioButtonFixed.Checked = true;

                            break;

                        case DataTypes.Input:
                            if (field is LayoutItemPrice)
                            {
                                LayoutItemPrice pfield = (LayoutItemPrice)field;
                                // Input fields use the same detail rules as fixed text, then check
                                // the Input radio button instead.
                                this.buttonInputDetail.Enabled = pfield.IsEnabledMinValue || pfield.IsEnabledMaxValue;
                            }
                            else if (field is LayoutItemDateTime)
                            {
                                this.buttonInputDetail.Enabled = false;
                            }
                            else
                            {
                                this.buttonInputDetail.Enabled = isInputCheck;
                            }
                            this.radioButtonInput.Checked = true;

                            break;

                        case DataTypes.Joined:
                            // Joined fields always enable the detail button and show as the third
                            // radio button.
                            this.buttonInputDetail.Enabled = true;
                            this.radioButtonReference.Checked = true;

                            break;

                        // Reference price fields show as Reference, because for prices that radio
                        // button stands for the reference type (see the Enabled setup above). Other
                        // reference fields leave all three radio buttons unchecked.
                        case DataTypes.Reference:
                            if (field is LayoutItemPrice)
                            {
                                this.radioButtonReference.Checked = true;
                            }
                            else
                            {
                                this.radioButtonFixed.Checked = false;
                                this.radioButtonInput.Checked = false;
                                this.radioButtonReference.Checked = false;
                            }
                            // Reference fields never offer the detail button, whichever radio
                            // state they show.
                            this.buttonInputDetail.Enabled = false;

                            break;

                        default:
                            // Unknown data types clear all three radio buttons and disable the
                            // detail button.
                            this.buttonInputDetail.Enabled = false;
                            this.radioButtonFixed.Checked = false;
                            this.radioButtonInput.Checked = false;
                            this.radioButtonReference.Checked = false;

                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                // エラーメッセージ
                MessageBox.Show(ex.Message, SylaRio.Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// グループ [機能表設定] の設定を行います。
        /// </summary>
        private void GroupBoxFunctionTableSetup()
        {
            try
            {
                LayoutItemField field = this.CurrentObject as LayoutItemField;
                if (field != null)
                {
                    this.checkBoxTableConversion.Enabled = field.IsEnabledTableConversion;
                    this.checkBoxTableConversion.Checked = field.TableConversion;
                    // [機能表 No.]
                    bool isTableNo = field.IsEnabledTableNo;
                    this.comboBoxTable.Enabled = isTableNo;
                    // The table combo list is built by CreateComboBoxProjectTable only when the
                    // field allows a table number; otherwise the selection is cleared so no table
                    // from a previous field stays shown.
                    if (isTableNo)
                    {
                        ComboBoxListHelper.CreateComboBoxProjectTable(this.comboBoxTable, field, "TableNo", this.Site, field.TableNo);
                    }
                    else
                    {
                        this.comboBoxTable.SelectedItem = null;
                    }
                }
            }
            catch (Exception ex)
            {
                // エラーメッセージ
                MessageBox.Show(ex.Message, SylaRio.Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// グループ [連番機能設定] の設定を行います。
        /// </summary>
        private void GroupBoxFunctionSequenceSetup()
        {
            try
            {
                LayoutItemSequence field = this.CurrentObject as LayoutItemSequence;
                if (field != null)
                {
                    // [加算・減算]
                    bool isEnabledDirection = field.IsEnabledDirection;
                    this.radioButtonSequenceAddition.Enabled = isEnabledDirection;
                    this.radioButtonSequenceSubtraction.Enabled = isEnabledDirection;
                    // Directions other than Addition or Subtraction leave both radio buttons as
                    // they were.
                    switch (field.Direction)
                    {
                        case SequenceDirectionTypes.Addition:
                            this.radioButtonSequenceAddition.Checked = true;
                            break;

                        case SequenceDirectionTypes.Subtraction:
                            this.radioButtonSequenceSubtraction.Checked = true;
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                // エラーメッセージ
                MessageBox.Show(ex.Message, SylaRio.Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// グループ [増加量・減少量]  の設定を行います。
        /// </summary>
        private void GroupBoxAddtionalFunctionSequenceSetup()
        {
            try
            {
                LayoutItemSequence field = this.CurrentObject as LayoutItemSequence;

                if (field != null)
                {
                    // 増加量
                    this.numericUpDownAddAndSubSequenceValue.Enabled = true;
                    // Without the additional sequence-number function the step is fixed at plus or
                    // minus one and follows the direction: Addition shows 1, anything else -1,
                    // within -1..1. With it the stored AddAndSubSequenceValue is shown within
                    // -9999..9999.
                    if (!field.IsAditionalFunctionSequenceNumber)
                    {
                        // 表示に関する設定
                        this.numericUpDownAddAndSubSequenceValue.Maximum = 1;
                        this.numericUpDownAddAndSubSequenceValue.Minimum = -1;

                        if (field.Direction == SequenceDirectionTypes.Addition)
                        {
                            this.numericUpDownAddAndSubSequenceValue.Value = 1;
                        }
                        else
                        {
                            this.numericUpDownAddAndSubSequenceValue.Value = -1;
                        }
                    }
                    else
                    {
                        // 表示に関する設定
                        this.numericUpDownAddAndSubSequenceValue.Maximum = 9999;
                        this.numericUpDownAddAndSubSequenceValue.Minimum = -9999;
                        this.numericUpDownAddAndSubSequenceValue.Value = field.AddAndSubSequenceValue;
                    }

                    // [連番値を保存する]
                    this.checkBoxSaveSequenceValue.Enabled = field.IsEnabledSaveSequence;
                    // The checkbox reads checked only when saving is both stored and currently
                    // allowed, so a stored true shows unchecked while saving is disabled.
                    this.checkBoxSaveSequenceValue.Checked = (field.SaveSequenceValue && field.IsEnabledSaveSequence);
                    // [連番クリアタイミング]
                    this.comboBoxClearTimingSequenceValue.Enabled = (field.IsEnabledClearTimingSequence && field.IsEnabledSaveSequence);
                    // The combo is enabled only when both the clear-timing and save flags allow
                    // it, but its list is rebuilt either way, so it still shows the stored timing
                    // while disabled.
                    ComboBoxListHelper.CreateItemComboBoxProperty(this.comboBoxClearTimingSequenceValue, field, "ClearTimingSequence", this.Site, field.ClearTimingSequence, false);
                    // [入力したパスワードチェック値を変更する]
                    this.checkBoxSequenceEnterPasswordChange.Enabled = (field.IsEnabledSetPassCheckValueSequence && field.IsEnabledSaveSequence);
                    this.checkBoxSequenceEnterPasswordChange.Enabled = (field.IsEnabledSetPassCheckValueSequence);
                    this.checkBoxSequenceEnterPasswordChange.Checked = field.SetPassCheckValue;
                    // ラベル発行設定
                    this.buttonSequenceCountValueReference.Enabled = field.IsEnabledSaveSequence;
                }
            }
            catch (Exception ex)
            {
                // エラーメッセージ
                MessageBox.Show(ex.Message, SylaRio.Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// パネル [入力制限] の設定を行います。
        /// </summary>
        private void PanelLengthSetup()
        {
            try
            {
                LayoutItemField field = this.CurrentObject as LayoutItemField;

                if (field != null)
                {
                    this.nupInputLength.Enabled = field.IsEnabledLength;
                    decimal length = field.Length;

                    // As with the item number, the range is widened around the current length so
                    // Value can be assigned. Example: LengthMin 1, LengthMax 20 and Length 0 give
                    // a range of 0..20.
                    this.nupInputLength.Minimum = Math.Min(field.LengthMin, length);
                    this.nupInputLength.Maximum = Math.Max(field.LengthMax, length);
                    this.nupInputLength.Value = length;
                }
            }
            catch (Exception ex)
            {
                // エラーメッセージ
                MessageBox.Show(ex.Message, SylaRio.Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// パネル [連番機能] の設定を行います。
        /// </summary>
        private void PanelRangeSetup()
        {
            try
            {
                LayoutItemSequence field = this.CurrentObject as LayoutItemSequence;

                if (field != null)
                {
                    // Both range spinners are editable only when the length is editable and the
                    // additional sequence-number function is on; otherwise their ranges and values
                    // are left as they were.
                    this.numericUpDownMinimumSequenceValue.Enabled = (field.IsEnabledLength && field.IsAditionalFunctionSequenceNumber);
                    this.numericUpDownMaximumSequenceValue.Enabled = (field.IsEnabledLength && field.IsAditionalFunctionSequenceNumber);
                    if (field.IsEnabledLength && field.IsAditionalFunctionSequenceNumber)
                    {
                        // multiplicationNum sums 10 to the power k for each k below the length,
                        // giving a run of ones (length 3: 1 + 10 + 100 = 111); times 9 this is the
                        // largest number with that many digits, 999. A length of 0 gives 0.
                        int addNum = field.Length;      // length
                        int multiplicationNum = 0;
                        for (int k = 0; k < addNum; k++)
                        {
                            multiplicationNum += (int)Math.Pow(10, k);
                        }
                        int maxLength = 9 * multiplicationNum;  // maximumDecimalNum

                        // The outer bounds come from the digit count: the maximum spinner cannot
                        // exceed the limit and the minimum spinner cannot go below 0. The inner
                        // bounds set next keep each spinner on its own side of the other.
                        this.numericUpDownMaximumSequenceValue.Maximum = maxLength;
                        this.numericUpDownMinimumSequenceValue.Minimum = 0;

                        // 初期化時のMin、Maxに値を入れる。
                        if (field.DataSetText.Equals(""))
                        {
                            // With no data-set text the stored values bound each other: the
                            // maximum spinner cannot go below MinimumSequenceValue and the minimum
                            // spinner cannot go above MaximumSequenceValue.
                            this.numericUpDownMaximumSequenceValue.Minimum = field.MinimumSequenceValue;
                            this.numericUpDownMinimumSequenceValue.Maximum = field.MaximumSequenceValue;
                        }
                        else
                        {
                            // Otherwise the data-set text, parsed as an integer, becomes both the
                            // lower bound of the maximum spinner and the upper bound of the
                            // minimum spinner; text that is not an integer throws and is reported
                            // by the catch below.
                            this.numericUpDownMaximumSequenceValue.Minimum = int.Parse(field.DataSetText);
                            this.numericUpDownMinimumSequenceValue.Maximum = int.Parse(field.DataSetText);
                        }

                        // set value
                        if (maxLength > field.MinimumSequenceValue)
                        {
                            // A stored minimum below the digit limit is shown as is. At or above
                            // the limit the spinner shows the limit, but only when its upper bound
                            // equals the limit; otherwise its value is left unchanged. Example:
                            // length 2 gives limit 99, and a stored minimum of 5 shows 5.
                            this.numericUpDownMinimumSequenceValue.Value = field.MinimumSequenceValue;
                        }
                        else if (this.numericUpDownMinimumSequenceValue.Maximum == maxLength)
                        {
                            this.numericUpDownMinimumSequenceValue.Value = maxLength;
                        }

                        if (maxLength > field.MaximumSequenceValue)
                        {
                            // The maximum spinner follows the same rule against the same limit:
                            // with length 2 a stored maximum of 50 shows 50, and 150 shows 99
                            // because this spinner's Maximum was set to 99 above.
                            this.numericUpDownMaximumSequenceValue.Value = field.MaximumSequenceValue;
                        }
                        else if (this.numericUpDownMaximumSequenceValue.Maximum == maxLength)
                        {
                            this.numericUpDownMaximumSequenceValue.Value = maxLength;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // エラーメッセージ
                MessageBox.Show(ex.Message, SylaRio.Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
    }
}
