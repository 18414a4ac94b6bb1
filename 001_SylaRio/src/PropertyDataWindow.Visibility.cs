/*
 * Shows and edits the properties of whatever object is current in a docking property window,
 * whether a project, a layout or a layout item. LoadProperty raises mDataLoading and suspends
 * layout, then calls SetControlVisibility, whose Visible methods show or hide each panel and group
 * box by the runtime type and flags of CurrentObject. It then fills only the sections left
 * visible, through their Setup methods. The edit handlers return early while mDataLoading is set,
 * so that filling controls does not write back into the model. Otherwise they assign the new value
 * to the current object and call OnPropertyValueChanged only when the value read back differs.
 * Escape reloads through LoadProperty to discard an edit, Return routes to the validating
 * handlers, and exceptions are shown in message boxes instead of propagating.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Xml.Serialization;
using DalleTro;
using DalleTro.Elements;
using LayoutSettings = DalleTro.Elements.LayoutSettings;
using DalleTro.Files;
using DalleTro.Projects;
using DalleTro.Finder;
using System.Drawing.Drawing2D;
using System.Resources;
using System.Collections.Generic;
using DalleTro.PrinterInfos;

namespace SylaRio
{
    public partial class PropertyDataWindow : WeifenLuo.WinFormsUI.Docking.DockContent, IMessageFilter
        , PropertyDataDialog.INotifyPropertyValueChanged
        , PropertyDataDialog.INotifyPropertyFontValueChanged
        , PropertyDataDialog.INotifyPropertyVerticalRelativePositionValueChanged
    {
        /// <summary>
        /// Writes the clear-timing choice of a sequence item. SelectionChangeCommitted is raised
        /// for the user's own selection, and the mDataLoading check below also ignores any commit
        /// that happens while LoadProperty is filling the combo.
        /// </summary>
        private void comboBoxClearTimingSequence_SelectionChangeCommitted(object sender, EventArgs e)
        {
            try
            {
                if (mDataLoading)
                    return;
                // SelectedItem holds a boxed enum. The as-cast gives null when nothing is selected
                // or the item is not a ClearTimingSequenceTypes, and the null-conditional gives
                // null when the sender is not a ComboBox.
                ClearTimingSequenceTypes? newValue = (sender as ComboBox)?.SelectedItem as ClearTimingSequenceTypes?;

                LayoutItemSequence item = CurrentObject as LayoutItemSequence;
                // When the current object is not a sequence item or no usable value was chosen,
                // reloading resets the combo to what the model holds instead of leaving a
                // selection that was never stored.
                if (item == null || !newValue.HasValue)
                {
                    LoadProperty();
                    return;
                }

                ClearTimingSequenceTypes oldValue;
                oldValue = item.ClearTimingSequence;
                item.ClearTimingSequence = newValue.Value;
                // The property is read back after the assignment, so a setter that keeps the old
                // value raises no change notification.
                if (item.ClearTimingSequence != oldValue)
                {
                    OnPropertyValueChanged();
                }
            }
            catch (Exception ex)
            {
                // After the error is reported, LoadProperty puts the combo back in line with the
                // value the item really has.
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                LoadProperty();
            }
        }

        /// <summary>
        /// Shared KeyDown handler for the font-size combo boxes of normal and date-time items.
        /// Return commits the typed size at once instead of waiting for focus to leave. Escape
        /// throws the typed text away.
        /// </summary>
        private void ComboBox_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                Keys key = e.KeyData;
                switch (key)
                {
                    case (Keys.Return):
                        // The plain and the date-time font-height combos share one validator, and
                        // so do the two font-width combos. The fresh CancelEventArgs is discarded,
                        // so a cancel set by the validator has no effect on this key press.
                        if (sender == cmbFontHeight || sender == comboBoxFontHeightDateTime)
                        {
                            cmbFontHeight_Validating(sender, new System.ComponentModel.CancelEventArgs());
                        }
                        else if (sender == cmbFontWidth || sender == comboBoxFontWidthDateTime)
                        {
                            cmbFontWidth_Validating(sender, new System.ComponentModel.CancelEventArgs());
                        }
                        break;
                    // Reloading puts back the stored size, and Select keeps focus in the same
                    // combo so that the user can type again.
                    case (Keys.Escape):
                        // キャンセル
                        LoadProperty();
                        (sender as ComboBox).Select();
                        break;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }

        /// <summary>
        /// Selecting all text on entry means the first key typed replaces the old value instead of
        /// adding to it.
        /// </summary>
        private void richTextBoxData_Enter(object sender, EventArgs e)
        {
            try
            {
                RichTextBox rtb = sender as RichTextBox;
                if (rtb != null)
                {
                    rtb.SelectAll();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }

        /// <summary>
        /// Keeps the data box single-line: Return commits through the same validating handler that
        /// runs when focus leaves, and Escape restores the model's text.
        /// </summary>
        private void richTextBoxData_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                Keys key = e.KeyData;
                switch (key)
                {
                    // Return runs the validator directly, so the value is stored while focus stays
                    // in the box.
                    case (Keys.Return):
                        // 確定
                        richTextBoxData_Validating(sender, new System.ComponentModel.CancelEventArgs());

                        //改行コードの入力を抑止する
                        e.Handled = true;
                        // SuppressKeyPress also keeps the KeyPress event from being raised, so the
                        // box never receives the character for Return.
                        e.SuppressKeyPress = true;
                        break;
                    case (Keys.Escape):
                        // キャンセル
                        LoadProperty();

                        // After the reload the text is selected again, so the restored value can
                        // be overtyped at once.
                        RichTextBox rtb = sender as RichTextBox;
                        if (rtb != null)
                        {
                            rtb.Select();
                            rtb.SelectAll();
                        }
                        break;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }

        /// <summary>
        /// Writes the box's text into the current field item when focus leaves or Return is
        /// pressed. It does nothing while loading, for a sender that is not a RichTextBox, for a
        /// hidden box or when the current object is not a LayoutItemField.
        /// </summary>
        private void richTextBoxData_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            try
            {
                if (mDataLoading)
                    return;

                RichTextBox rtb = sender as RichTextBox;
                if (rtb == null)
                    return;

                // A hidden box belongs to a section that SetControlVisibility turned off for this
                // object, so its text is not written back.
                if (!rtb.Visible)
                    return;

                LayoutItemField item;

                item = CurrentObject as LayoutItemField;
                if (item == null)
                    return;

                String oldValue;
                try
                {
                    // Binary-data fields are edited through BinaryDataString, and every other data
                    // type goes through Text. Each path compares the old and new value so that the
                    // notification fires only on a real change.
                    if (item.DataType == DataTypes.BinaryData)
                    {
                        oldValue = item.BinaryDataString;

                        item.BinaryDataString = rtb.Text;
                        if (oldValue != item.BinaryDataString)
                        {
                            OnPropertyValueChanged();
                        }
                    }
                    else
                    {
                        bool lastField = false;
                        LayoutItemSequence itemSeq = CurrentObject as LayoutItemSequence;

                        // Sequence items flagged as additional-function sequence numbers also
                        // drive the bounds of the range spinners, which is marked by lastField.
                        // The cast acts on the same object as itemSeq, so it only runs when the
                        // item is a LayoutItemSequence.
                        if (itemSeq != null
                            && (((LayoutItemSequence)item).IsAditionalFunctionSequenceNumber)
                            )
                        {
                            lastField = true;

                            oldValue = item.Text;

                            item.Text = rtb.Text;
                        }
                        else
                        {
                            oldValue = item.Text;

                            item.Text = rtb.Text;
                        }

                        // The comparison uses the value read back from the item, so a setter that
                        // rewrites or keeps the text decides whether a change is reported.
                        if (oldValue != item.Text)
                        {
                            OnPropertyValueChanged();

                            if (lastField)
                            {
                                // Empty text is skipped because int.Parse would throw on it. For
                                // example, text "500" sets the maximum spinner's Minimum to 500
                                // and the minimum spinner's Maximum to 500, so a range can neither
                                // end below nor start above that value. Text that is not an
                                // integer makes int.Parse throw, and the inner catch handles it.
                                if (!(item.Text.Equals("")))
                                {
                                    numericUpDownMaximumSequenceValue.Minimum = int.Parse(item.Text);
                                    numericUpDownMinimumSequenceValue.Maximum = int.Parse(item.Text);
                                }
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Cancelling Validating keeps focus in the box. OK in the dialog leaves the
                    // user's text for correction, while Cancel replaces it with the value the item
                    // still holds, using the same binary-or-text choice as above.
                    e.Cancel = true;

                    // The window is activated before the dialog so that the message appears over
                    // it, and again afterwards so that focus comes back to the box.
                    Activate();
                    DialogResult result = MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OKCancel, MessageBoxIcon.Exclamation);
                    if (result == DialogResult.Cancel)
                    {
                        if (item.DataType == DataTypes.BinaryData)
                            rtb.Text = item.BinaryDataString;
                        else
                            rtb.Text = item.Text;
                    }
                    rtb.SelectAll();

                    Activate();
                }
            }
            catch (Exception ex)
            {
                // Catches failures outside the inner block, including any raised while restoring
                // the text in the inner catch.
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }

        /// <summary>
        /// Gives the spinner step for length values: 1 for millimetres and 0.1 for inch. For
        /// example, 2.0 inches steps to 2.1. Unknown units fall back to 1.
        /// </summary>
        public static decimal GetIncrementOfLength(MeasureTypes measureType)
        {
            switch (measureType)
            {
                case (MeasureTypes.Mm):
                    return new decimal(1);
                case (MeasureTypes.Inch):
                    // The decimal constructor that takes a double rounds to 15 significant digits,
                    // so this gives exactly 0.1m rather than the binary approximation of the
                    // double.
                    return new decimal(0.1);
                default:
                    return new decimal(1);
            }
        }

        /// <summary>
        /// プロパティ情報を表示とフォームコントロールに反映させます。
        /// </summary>
        private void LoadProperty()
        {
            // The flag is raised first, so the many control changes made by the Setup methods are
            // ignored by the change handlers. Suspending layout avoids a relayout each time a
            // section is shown or hidden.
            mDataLoading = true;
            tableLayoutPanel.SuspendLayout();
            try
            {
                // Visibility must be decided before any setup, because each Setup call below is
                // gated on its section's Visible. In WinForms, Visible reads back false while a
                // parent is hidden, so a section inside a hidden parent is not filled.
                SetControlVisibility();

                if (panelItemName.Visible)
                    PanelItemNameSetup();

                if (groupBoxSearch.Visible)
                    GroupBoxSearchSetup();

                if (groupBoxCategory.Visible)
                    GroupBoxCategorySetup();

                if (panelQuantityName.Visible)
                    PanelQuantityNameSetup();

                if (panelFontEmbedding.Visible)
                    PanelFontEmbeddingSetup();

                if (groupBoxInputMethod.Visible)
                    GroupBoxInputMethodSetup();

                if (groupBoxFunctionTable.Visible)
                    GroupBoxFunctionTableSetup();

                if (panelLength.Visible)
                    PanelLengthSetup();

                if (panelContainerMaster.Visible)
                    PanelContainerMasterSetup();

                if (panelRange.Visible)
                    PanelRangeSetup();

                if (groupBoxAditionalFunctionSequence.Visible)
                    GroupBoxAddtionalFunctionSequenceSetup();

                if (groupBoxFunctionSequence.Visible)
                    GroupBoxFunctionSequenceSetup();

                if (groupBoxData.Visible)
                    GroupBoxDataSetup();

                if (groupBoxDataPresetLayout.Visible)
                    GroupBoxDataPresetLayoutSetup();

                if (groupBoxDataGraphicField.Visible)
                    GroupBoxDataGraphicFieldSetup();

                if (groupBoxDataGraphicFieldPresetLayout.Visible)
                    GroupBoxDataGraphicFieldPresetLayoutSetup();

                if (groupBoxDisplayField.Visible)
                    GroupBoxDisplayFieldSetup();

                if (groupBoxDisplayBarcode.Visible)
                    GroupBoxDisplayBarcodeSetup();

                if (groupBoxDisplay2DBarcode.Visible)
                    GroupBoxDisplay2DBarcodeSetup();

                if (groupBoxGraphicSelect.Visible)
                    GroupBoxGraphicSelectSetup();

                if (groupBoxGraphicSelectInput.Visible)
                    GroupBoxGraphicSelectInputSetup();

                if (groupBoxSize.Visible)
                    GroupBoxSizeSetup();

                if (groupBoxDisplayGraphic.Visible)
                    GroupBoxDisplayGraphicSetup();

                if (groupBoxTableSize.Visible)
                    GroupBoxTableSizeSetup();

                if (groupBoxGraphicSize.Visible)
                    GroupBoxGraphicSizeSetup();

                if (groupBoxOthers.Visible)
                    GroupBoxOthersSetup();

                if (groupBoxLine.Visible)
                    GroupBoxLineSetup();

                if (groupBoxFrame.Visible)
                    GroupBoxFrameSetup();

                if (groupBoxTable.Visible)
                    GroupBoxTableSetup();

                if (groupBoxDisplay.Visible)
                    GroupBoxDisplaySetup();

                if (groupBoxOutputCommandField.Visible)
                    GroupBoxOutputCommandFieldSetup();

                if (groupBoxInputMethodDateTime.Visible)
                    GroupBoxInputMethodDateTimeSetup();

                if (groupBoxInputMethodDateTimeAddValueReference.Visible)
                    GroupBoxInputMethodDateTimeAddValueReferenceSetup();

                if (groupBoxDisplayDateTime.Visible)
                    GroupBoxDisplayDateTimeSetup();

                if (groupBoxDateTimeSettings.Visible)
                    GroupBoxDateTimeSettingsSetup();

                if (groupBoxPrintOfNumber.Visible)
                    GroupBoxPrintOfNumberSetup();
            }
            finally
            {
                // Running in finally clears the flag and resumes layout even when a Setup method
                // throws. Otherwise every later edit handler would keep returning early.
                mDataLoading = false;

                tableLayoutPanel.ResumeLayout(true);
                // The panel is sized to end at the bottom of panelLayoutEnd, read after
                // ResumeLayout has placed the visible sections. For example, an end panel at Y 800
                // with height 10 gives a panel height of 810.
                tableLayoutPanel.Size = new Size(tableLayoutPanel.Size.Width, panelLayoutEnd.Location.Y + panelLayoutEnd.Height);
            }
        }

        /// <summary>
        /// CurrentObject is read once, so every Visible method decides from the same object even if
        /// the current object is changed during the pass.
        /// </summary>
        private void SetControlVisibility()
        {
            object selectedObject = CurrentObject;

            VisibleItemName(selectedObject);
            VisibleItemNo(selectedObject);
            VisibleSearch(selectedObject);
            VisibleCategory(selectedObject);
            VisibleQuantityName(selectedObject);
            VisibleFontEmbedding(selectedObject);
            VisibleItemSettings(selectedObject);
            VisibleInputMethod(selectedObject);
            VisibleInputMethodDateTime(selectedObject);
            VisibleFunctionTable(selectedObject);
            VisibleFunctionSequence(selectedObject);
            VisibleLength(selectedObject);
            VisibleRange(selectedObject);
            VisibleData(selectedObject);
            VisibleDataGraphicField(selectedObject);
            VisibleDisplayField(selectedObject);
            VisibleDisplayBarcode(selectedObject);
            VisibleDisplayDateTime(selectedObject);
            VisibleGraphicSelect(selectedObject);
            VisibleSize(selectedObject);
            VisibleTableSize(selectedObject);
            VisibleGraphicSize(selectedObject);
            VisibleOthers(selectedObject);
            VisibleDateTimeSettings(selectedObject);
            VisibleLine(selectedObject);
            VisibleFrame(selectedObject);
            VisibleTable(selectedObject);
            VisibleDisplay(selectedObject);
            VisibleTableCellMergingDescription(selectedObject);
            VisibleMasterEdit(selectedObject);
            VisiblePrint(selectedObject);
        }

        /// <summary>
        /// 品目の表示・非表示
        /// </summary>
        /// <param name="selectedObject"></param>
        private void VisibleItemName(object selectedObject)
        {
            // A Project always shows the name. Among the other ProjectBase objects only
            // ProjectFirmware hides it, layout items hide it only for command items, and a group
            // shows it.
            if (selectedObject is Project)
            {
                panelItemName.Visible = true;
            }
            else if (selectedObject is ProjectBase)
            {
                if (selectedObject is ProjectPresetTable)
                    panelItemName.Visible = true;
                else if (selectedObject is ProjectFirmware)
                    panelItemName.Visible = false;
                else
                    panelItemName.Visible = true;
            }
            else if (selectedObject is LayoutItem)
            {
                panelItemName.Visible = !(selectedObject is LayoutItemCommand);
            }
            else if (selectedObject is LayoutGroup)
            {
                panelItemName.Visible = true;
            }
            else if (selectedObject is List<ILayoutLocatedItem>)
            {
                // For a multi-selection, the local is replaced by the first item, so the label
                // below is taken from that item's Name property. An empty list hides the panel.
                List<ILayoutLocatedItem> items = selectedObject as List<ILayoutLocatedItem>;
                if (items.Count > 0)
                {
                    selectedObject = items[0];
                    panelItemName.Visible = true;
                }
                else
                {
                    panelItemName.Visible = false;
                }
            }
            else
            {
                panelItemName.Visible = false;
            }

            if (panelItemName.Visible)
            {
                String propertyName;
                // A Project labels its DisplayName property and everything else labels Name. The
                // label text comes from the property descriptor through GetParameterName, except
                // for preset tables, which get a fixed label. A missing descriptor leaves an empty
                // label while the panel stays visible.
                if (selectedObject is Project)
                    propertyName = "DisplayName";
                else
                    propertyName = "Name";

                System.ComponentModel.PropertyDescriptor descriptor = TypeDescriptorUtility.GetProperty(selectedObject, propertyName, false);
                if (descriptor == null)
                {
                    labelItemName.Text = string.Empty;
                    return;
                }
                if (selectedObject is ProjectPresetTable)
                {
                    labelItemName.Text = "テーブル名";
                    return;
                }
                labelItemName.Text = PropertyInputCheck.GetParameterName(descriptor);
            }
        }

        /// <summary>
        /// 番号の表示・非表示
        /// </summary>
        /// <param name="selectedObject"></param>
        private void VisibleItemNo(object selectedObject)
        {
            // Templates are tested before ProjectLayout, so a template that is also a layout gets
            // no number panel. Only the layout branch also shows the label and spinner inside the
            // panel.
            if (selectedObject is ProjectTemplate)
            {
                panelItemNo.Visible = false;
            }
            else if (selectedObject is ProjectLayout)
            {
                panelItemNo.Visible = true;

                labelItemNo.Visible = true;
                numericUpDownItemNo.Visible = true;
            }
            else if (selectedObject is ProjectTable)
            {
                panelItemNo.Visible = true;
            }
            else if (selectedObject is ProjectExChar)
            {
                panelItemNo.Visible = true;
            }
            else if (selectedObject is ProjectGraphic)
            {
                panelItemNo.Visible = true;
            }
            else
            {
                panelItemNo.Visible = false;
            }

            if (panelItemNo.Visible)
            {
                System.ComponentModel.PropertyDescriptor descriptor = TypeDescriptorUtility.GetProperty(selectedObject, "No", false);
                if (descriptor == null)
                {
                    labelItemNo.Text = string.Empty;
                    return;
                }
                labelItemNo.Text = PropertyInputCheck.GetParameterName(descriptor);
            }
        }

        private void VisibleSearch(object selectedObject)
        {
            // The finder is built even when the object is not a layout, because the
            // null-conditional chain passes a null project. The search group appears only for a
            // layout in a standard project whose device supports name or barcode search. Name
            // search is dropped for templates and preset layouts, and barcode search is dropped
            // for preset-table projects unless the interchangeable barcode mode is set. For
            // example, a template in a preset-table project with that mode off has both turned
            // off, so the group is hidden.
            ProjectLayout projectLayout = selectedObject as ProjectLayout;
            ProjectItemFinder finder = new ProjectItemFinder(projectLayout?.ProjectFinder?.Project);

            if (projectLayout != null && finder.IsStandardProject)
            {
                InputDeviceInfo inputDeviceInfo = projectLayout.InputDeviceInfo;
                if (inputDeviceInfo == null)
                    groupBoxSearch.Visible = false;
                else
                {
                    InputDeviceFunctionInfo inputDeviceInfoFunction = inputDeviceInfo.FunctionInfo;

                    bool nameSearch = inputDeviceInfoFunction.IsAvailableNameSearch;
                    if (projectLayout is ProjectTemplate || projectLayout is ProjectPresetLayout)
                        nameSearch = false;

                    bool barcodeSearch = inputDeviceInfoFunction.IsAvailableBarcodeSearch;
                    if (!finder.IsSearchBarcodeModeInterchangeableFItoolPRO && finder.IsPresetTableProject)
                        barcodeSearch = false;

                    groupBoxSearch.Visible = nameSearch || barcodeSearch;
                }
            }
            else
                groupBoxSearch.Visible = false;
        }

        /// <summary>
        /// Categories appear only for ordinary layouts of a standard project, not for preset
        /// layouts or templates. They also need a CategoryRecursiveCount of zero or more, so a
        /// negative count hides the group while zero still shows it.
        /// </summary>
        private void VisibleCategory(object selectedObject)
        {
            ProjectLayout projectLayout = selectedObject as ProjectLayout;
            ProjectItemFinder finder = projectLayout?.ProjectFinder;

            if (projectLayout != null && finder != null)
            {
                if (finder.IsStandardProject)
                {
                    if (projectLayout is ProjectPresetLayout)
                        groupBoxCategory.Visible = false;
                    else if (projectLayout is ProjectTemplate)
                        groupBoxCategory.Visible = false;
                    else
                        groupBoxCategory.Visible = finder.CategoryRecursiveCount >= 0;
                }
                else
                    groupBoxCategory.Visible = false;
            }
            else
                groupBoxCategory.Visible = false;
        }

        private void VisibleQuantityName(object selectedObject)
        {
            // The quantity-name panel shows only for a Project, and only when that project enables
            // the print quantity name.
            Project project = selectedObject as Project;

            if (project == null)
                panelQuantityName.Visible = false;
            else
                panelQuantityName.Visible = project.IsEnabledPrintQuantityName;
        }

        /// <summary>
        /// A null anywhere in the layout, reference and settings chain hides the panel. Otherwise
        /// it needs both the layout's font-embedding flag and the application's UseWindowsFont
        /// setting.
        /// </summary>
        private void VisibleFontEmbedding(object selectedObject)
        {
            ProjectLayout project = selectedObject as ProjectLayout;
            Layout layout = project?.LayoutReference;
            LayoutSettings settings = layout?.Settings;
            if (settings == null)
            {
                panelFontEmbedding.Visible = false;
            }
            else
            {
                panelFontEmbedding.Visible = settings.IsEnabledFontEmbedding && Properties.Settings.Default.UseWindowsFont;
            }
        }

        /// <summary>
        /// 品目の設定（印刷回数情報）の表示・非表示
        /// </summary>
        /// <param name="selectedObject"></param>
        private void VisibleItemSettings(object selectedObject)
        {
            // Sets the settings, default, print-history, condition-table and container-master
            // panels for a project, a layout or any other object. A project shows its settings
            // button only when BasicSettingsDialog offers at least one page for it, and it shows
            // the default layout settings. A layout shows its own settings button with the
            // read-only check box. Every other object hides all five panels.
            if (selectedObject is Project)
            {
                Project project = (Project)selectedObject;

                IList<BasicSettingsDialog.TabPageTypes> pageList = BasicSettingsDialog.GetAvailablePages(BasicSettingsDialog.SettingTypes.ProjectExist, project.LayoutSettings, project.IsPresetTableProject);

                bool available = pageList.Count > 0;

                if (available)
                {
                    checkBoxReadOnly.Visible = false;
                    buttonSettings.Visible = true;
                    buttonSettings.Text = Language.Strings.LabelProjectSettings;
                    panelItemSettings.Visible = true;
                }
                else
                {
                    panelItemSettings.Visible = false;
                }

                panelLayoutDefaultSettings.Visible = true;
                buttonLayoutDefaultSettings.Visible = true;
                panelPrintHistorySettings.Visible = false;

                panelConditionTable.Visible = false;

                panelContainerMaster.Visible = false;
            }
            else if (selectedObject is ProjectLayout)
            {
                checkBoxReadOnly.Visible = true;

                buttonSettings.Visible = true;
                buttonSettings.Text = Language.Strings.LabelLayoutSettings;
                panelItemSettings.Visible = true;

                panelLayoutDefaultSettings.Visible = false;

                {
                    ProjectLayout layout = (ProjectLayout)selectedObject;
                    InputDeviceInfo inputDeviceInfo = layout.InputDeviceInfo;
                    // The print-history panel follows the device format. Its button is enabled
                    // only when the layout has a finder whose project turns print-history output
                    // on.
                    if (inputDeviceInfo != null && inputDeviceInfo.FormatInfo.IsAvailablePrintHistory)
                    {
                        panelPrintHistorySettings.Visible = true;
                        ProjectItemFinder finder = layout.ProjectFinder;
                        if (finder == null)
                            buttonPrintHistorySettings.Enabled = false;
                        else
                        {
                            if (finder.PrintHistoryOutput)
                                buttonPrintHistorySettings.Enabled = true;
                            else
                                buttonPrintHistorySettings.Enabled = false;
                        }
                    }
                    else
                    {
                        panelPrintHistorySettings.Visible = false;
                    }

                    // Without device info the condition table is hidden. Otherwise the device
                    // format decides.
                    panelConditionTable.Visible = (inputDeviceInfo == null) ? false : inputDeviceInfo.FormatInfo.IsAvailableConditionTable;

                    if (selectedObject is ProjectTemplate || selectedObject is ProjectPresetLayout)
                    {
                        panelContainerMaster.Visible = false;
                    }
                    else
                    {
                        // The && chain stops at a null ProjectFinder before
                        // UseContainerMasterTable is read. The panel also needs container masters
                        // to be defined in the printer's operation info.
                        panelContainerMaster.Visible = (layout.PrinterInfo.OperationInfo.ContainerMasters != null) &&
                                                        layout.ProjectFinder != null &&
                                                        layout.ProjectFinder.UseContainerMasterTable;
                    }
                }
            }
            else
            {
                panelItemSettings.Visible = false;
                panelLayoutDefaultSettings.Visible = false;
                panelPrintHistorySettings.Visible = false;
                panelConditionTable.Visible = false;
                panelContainerMaster.Visible = false;
            }
        }

        /// <summary>
        /// The first matching type wins. Price items show the group with the plain reference label
        /// and the reference combo. Text, barcode, sequence, graphic-field and command-field items
        /// show it with the join label and no combo. Every other object hides it.
        /// </summary>
        private void VisibleInputMethod(object selectedObject)
        {
            bool visible, visibleReference;
            if (selectedObject is LayoutItemText)
            {
                visible = true;
                visibleReference = false;
            }
            else if (selectedObject is LayoutItemBarcode)
            {
                visible = true;
                visibleReference = false;
            }
            else if (selectedObject is LayoutItemPrice)
            {
                visible = false;
                visibleReference = true;
            }
            else if (selectedObject is LayoutItemSequence)
            {
                visible = true;
                visibleReference = false;
            }
            else if (selectedObject is LayoutItemGraphicField)
            {
                visible = true;
                visibleReference = false;
            }
            else if (selectedObject is LayoutItemCommandField)
            {
                visible = true;
                visibleReference = false;
            }
            else
            {
                visible = false;
                visibleReference = false;
            }

            if (visible)
            {
                groupBoxInputMethod.Visible = true;
                radioButtonReference.Text = Language.Strings.LabelReferencecJoin;
                comboBoxReference.Visible = false;
            }
            else if (visibleReference)
            {
                groupBoxInputMethod.Visible = true;
                radioButtonReference.Text = Language.Strings.LabelReference;
                comboBoxReference.Visible = true;
            }
            else
            {
                groupBoxInputMethod.Visible = false;
            }
        }

        private void VisibleInputMethodDateTime(object selectedObject)
        {
            // Exactly one of the two date-time input groups is visible for a date-time item, and
            // neither is for other objects. The add-value reference group is chosen for a preset
            // layout, for a device that supports reference as an additional value, or for an item
            // that already references an add-value field. For example, with no device support but
            // AddValueFieldReference set, the reference group is still shown, so the existing
            // reference stays editable.
            if (selectedObject is LayoutItemDateTime)
            {
                LayoutItemDateTime item = (LayoutItemDateTime)selectedObject;

                bool presetLayout, referenceAddValue;

                LayoutItemFinder finder = item.LayoutFinder;
                if (finder == null)
                    presetLayout = false;
                else
                    presetLayout = finder.IsPresetLayout;

                InputDeviceInfo inputDeviceInfo = item.InputDeviceInfo;
                if (inputDeviceInfo == null)
                    referenceAddValue = false;
                else
                    referenceAddValue = inputDeviceInfo.DateTimeItemInfo.IsAvailableReferenceAsAdditionalValue;

                if (!referenceAddValue)
                {
                    if (item.AddValueFieldReference)
                        referenceAddValue = true;
                }

                bool available = (presetLayout || referenceAddValue);

                groupBoxInputMethodDateTime.Visible = !available;
                groupBoxInputMethodDateTimeAddValueReference.Visible = available;
            }
            else
            {
                groupBoxInputMethodDateTime.Visible = false;
                groupBoxInputMethodDateTimeAddValueReference.Visible = false;
            }
        }

        private void VisibleFunctionTable(object selectedObject)
        {
            // The function table is offered only for text and barcode items.
            if (selectedObject is LayoutItemText || selectedObject is LayoutItemBarcode)
            {
                groupBoxFunctionTable.Visible = true;
            }
            else
                groupBoxFunctionTable.Visible = false;
        }

        private void VisibleFunctionSequence(object selectedObject)
        {
            // Only the additional-function sequence group is switched here, on for sequence items
            // and off otherwise.
            if (selectedObject is LayoutItemSequence)
            {
                groupBoxAditionalFunctionSequence.Visible = true;
            }
            else
                groupBoxAditionalFunctionSequence.Visible = false;
        }

        private void VisibleLength(object selectedObject)
        {
            // Text, barcode, price, date-time and sequence items show the length panel, and every
            // other object hides it.
            if (selectedObject is LayoutItemText)
            {
                panelLength.Visible = true;
            }
            else if (selectedObject is LayoutItemBarcode)
            {
                panelLength.Visible = true;
            }
            else if (selectedObject is LayoutItemPrice)
            {
                panelLength.Visible = true;
            }
            else if (selectedObject is LayoutItemDateTime)
            {
                panelLength.Visible = true;
            }
            else if (selectedObject is LayoutItemSequence)
            {
                panelLength.Visible = true;
            }
            else
                panelLength.Visible = false;
        }

        private void VisibleRange(object selectedObject)
        {
            // The range panel is shown only for sequence items.
            if (selectedObject is LayoutItemSequence)
            {
                panelRange.Visible = true;
            }
            else
                panelRange.Visible = false;
        }

        private void VisibleData(object selectedObject)
        {
            // For text, barcode, price, sequence and command-field items, exactly one of the two
            // data groups is shown, and for other objects both are hidden.
            if (selectedObject is LayoutItemText)
            {
                VisibleField(selectedObject);
            }
            else if (selectedObject is LayoutItemBarcode)
            {
                VisibleField(selectedObject);
            }
            else if (selectedObject is LayoutItemPrice)
            {
                VisibleField(selectedObject);
            }
            else if (selectedObject is LayoutItemSequence)
            {
                VisibleField(selectedObject);
            }
            else if (selectedObject is LayoutItemCommandField)
            {
                VisibleField(selectedObject);
            }
            else
            {
                groupBoxData.Visible = false;
                groupBoxDataPresetLayout.Visible = false;
            }

            // A missing finder counts as not preset, so the normal data group is shown. A preset
            // layout swaps it for the preset-layout group.
            void VisibleField(object obj)
            {
                LayoutItemFinder finder = (obj as LayoutItem)?.LayoutFinder;

                bool presetLayout;

                if (finder == null)
                    presetLayout = false;
                else
                    presetLayout = finder.IsPresetLayout;

                groupBoxData.Visible = !presetLayout;
                groupBoxDataPresetLayout.Visible = presetLayout;
            }
        }

        private void VisibleDataGraphicField(object selectedObject)
        {
            // This makes the same preset-layout choice as VisibleData, applied to the two data
            // groups for graphic fields.
            if (selectedObject is LayoutItemGraphicField)
            {
                LayoutItemFinder finder = (selectedObject as LayoutItem)?.LayoutFinder;

                bool presetLayout;

                if (finder == null)
                    presetLayout = false;
                else
                    presetLayout = finder.IsPresetLayout;

                groupBoxDataGraphicField.Visible = !presetLayout;
                groupBoxDataGraphicFieldPresetLayout.Visible = presetLayout;
            }
            else
            {
                groupBoxDataGraphicField.Visible = false;
                groupBoxDataGraphicFieldPresetLayout.Visible = false;
            }
        }

        /// <summary>
        /// 表示内容の表示・非表示
        /// </summary>
        /// <param name="selectedObject"></param>
        private void VisibleDisplayField(object selectedObject)
        {
            // Text items, groups and multi-selections show every display check box without the
            // format combo. Price items show the format combo and the zero option, and sequence
            // items show only the zero option. When the group is hidden, its inner controls keep
            // whatever visibility was set last.
            if (selectedObject is LayoutItemText)
            {
                groupBoxDisplayField.Visible = true;

                lblFormat.Visible = false;
                cmbDisplayFormat.Visible = false;

                cbxSide.Visible = true;
                cbxLine.Visible = true;
                cbxZero.Visible = true;
                cbxAutoAdjust.Visible = true;
                cbxAutoWidthReduction.Visible = true;
            }
            else if (selectedObject is LayoutItemPrice)
            {
                groupBoxDisplayField.Visible = true;

                lblFormat.Visible = true;
                cmbDisplayFormat.Visible = true;

                cbxSide.Visible = false;
                cbxLine.Visible = false;
                cbxZero.Visible = true;
                cbxAutoAdjust.Visible = false;
                cbxAutoWidthReduction.Visible = false;
            }
            else if (selectedObject is LayoutItemSequence)
            {
                groupBoxDisplayField.Visible = true;

                lblFormat.Visible = false;
                cmbDisplayFormat.Visible = false;

                cbxSide.Visible = false;
                cbxLine.Visible = false;
                cbxZero.Visible = true;
                cbxAutoAdjust.Visible = false;
                cbxAutoWidthReduction.Visible = false;
            }
            else if (selectedObject is LayoutGroup  || selectedObject is List<ILayoutLocatedItem>)
            {
                groupBoxDisplayField.Visible = true;

                lblFormat.Visible = false;
                cmbDisplayFormat.Visible = false;

                cbxSide.Visible = true;
                cbxLine.Visible = true;
                cbxZero.Visible = true;
                cbxAutoAdjust.Visible = true;
                cbxAutoWidthReduction.Visible = true;
            }
            else
                groupBoxDisplayField.Visible = false;
        }

        /// <summary>
        /// 表示内容（バーコード）の表示・非表示
        /// </summary>
        /// <param name="selectedObject"></param>
        private void VisibleDisplayBarcode(object selectedObject)
        {
            if (selectedObject is LayoutItemBarcode)
            {
                LayoutItemBarcode barcode = (LayoutItemBarcode)selectedObject;
                // PDF417 uses the 2D display group and every other barcode type uses the 1D group.
                // The ratio option button is enabled only for CODE39 set to AnyRatio.
                if (barcode.BarcodeType == BarcodeTypes.PDF417)
                {
                    groupBoxDisplayBarcode.Visible = false;
                    groupBoxDisplay2DBarcode.Visible = true;
                }
                else
                {
                    groupBoxDisplayBarcode.Visible = true;
                    groupBoxDisplay2DBarcode.Visible = false;

                    if (barcode.BarcodeType == BarcodeTypes.CODE39 && barcode.BarRatio == BarRatioTypes.AnyRatio)
                        btnOptionRate.Enabled = true;
                    else
                        btnOptionRate.Enabled = false;
                }
            }
            else
            {
                groupBoxDisplayBarcode.Visible = false;
                groupBoxDisplay2DBarcode.Visible = false;
            }
        }

        /// <summary>
        /// 表示内容（時刻）の表示・非表示
        /// </summary>
        /// <param name="selectedObject"></param>
        private void VisibleDisplayDateTime(object selectedObject)
        {
            // The date-time display group is shown only for date-time items.
            if (selectedObject is LayoutItemDateTime)
            {
                groupBoxDisplayDateTime.Visible = true;
            }
            else
                groupBoxDisplayDateTime.Visible = false;
        }

        private void VisibleGraphicSelect(object selectedObject)
        {
            // A graphic item shows the input group when it is input-enabled and the fixed
            // selection group otherwise, so exactly one of the two is visible. Both are hidden for
            // any other object.
            if (selectedObject is LayoutItemGraphic)
            {
                bool isInput = ((LayoutItemGraphic)selectedObject).IsEnabledInput;
                groupBoxGraphicSelect.Visible = !isInput;
                groupBoxGraphicSelectInput.Visible = isInput;
            }
            else
            {
                groupBoxGraphicSelect.Visible = false;
                groupBoxGraphicSelectInput.Visible = false;
            }
        }
    }
}
