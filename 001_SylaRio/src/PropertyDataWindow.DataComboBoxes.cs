/*
 * Writes the values chosen or typed in the property window's combo boxes back onto the object held
 * in CurrentObject, which is a layout field item, a date/time item or a project layout. Every
 * handler has the same shape. It returns at once while mDataLoading is set, casts CurrentObject to
 * the type it expects and calls LoadProperty when the cast or the selection is null. Otherwise it
 * records the old value, assigns the new one and raises OnPropertyValueChanged only if the value
 * read back differs. Failures are shown in a warning box and followed by LoadProperty, so the
 * controls match the model again. The preset table handler is also reached through the date/time
 * caption and data-set print quantity handlers, and the font height handlers choose between point
 * and PtTimes properties by tool type.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Windows.Forms;
using DalleTro;
using DalleTro.Elements;
using DalleTro.Finder;
using DalleTro.Undo;
using System.ComponentModel;
using DalleTro.Projects;
using DalleTro.Files;
using DalleTro.PrinterInfos;

namespace SylaRio
{
    /// <summary>
    /// プロパティウィンドウ
    /// </summary>
    public partial class PropertyDataWindow : WeifenLuo.WinFormsUI.Docking.DockContent, IMessageFilter, SylaRio.PropertyDataDialog.INotifyPropertyValueChanged, SylaRio.PropertyDataDialog.INotifyPropertyFontValueChanged, SylaRio.PropertyDataDialog.INotifyPropertyVerticalRelativePositionValueChanged
    {
        /// <summary>
        /// プリセットテーブル定義の選択が変更された時に呼び出されます。
        /// プリセットテーブル定義の一番下の項目が選択された時は、新規作成の確認を行います。
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "ユーザーインターフェイスのコードであるため、予期しない例外を検出してメッセージボックスで表示する。")]
        private void comboBoxPresetTableDefinition_SelectionChangeCommitted(object sender, EventArgs e)
        {
            try
            {
                // While mDataLoading is set, the combo boxes are being filled from the model, so
                // selection events raised during that time are ignored instead of being written
                // back as edits.
                if (mDataLoading)
                {
                    return;
                }

                // This is null when the sender is not a ComboBox, nothing is selected, or the
                // selected item is not a string; each of these cases ends in LoadProperty below.
                string presetTableDefinition = (sender as System.Windows.Forms.ComboBox)?.SelectedItem as string;

                // 選択したものがプリセットテーブル定義の場合は、一番下の項目は新規作成専用のため、その処理をする。

                LayoutItemField layoutItemField = CurrentObject as LayoutItemField;
                // Normally at most one of the two casts succeeds. A field item edits its own
                // preset definition name, while a project layout edits the name on its print
                // quantity item.
                ProjectLayout projectLayout = CurrentObject as ProjectLayout;

                var comboBox = sender as System.Windows.Forms.ComboBox;
                // Both guards end the same way: nothing is changed and the panel is reloaded from
                // the model, which also resets the combo box.
                if (comboBox is null || presetTableDefinition is null)
                {
                    // コンボボックスがnullの場合や、設定する値がnullの場合は処理をせずにプロパティウィンドウを更新する。
                    LoadProperty();
                }
                else if (layoutItemField is null && projectLayout is null)
                {
                    // No other CurrentObject type carries a preset table definition, so the
                    // selection is simply discarded by reloading.
                    LoadProperty();
                }
                else
                {
                    // The last list entry is reserved for creating a new definition. With entries
                    // A, B and the new-entry item, Count is 3, so index 2 starts creation, while
                    // index 0 or 1 skips this block and assigns "A" or "B" directly below.
                    if (comboBox.SelectedIndex == comboBox.Items.Count - 1)
                    {
                        // The finder is taken from whichever of the two objects is present. Later
                        // it supplies the project used to save the preset table.
                        ProjectItemFinder projectFinder = null;
                        if (layoutItemField is not null)
                        {
                            projectFinder = layoutItemField.ProjectFinder;
                        }
                        else if (projectLayout is not null)
                        {
                            projectFinder = projectLayout.ProjectFinder;
                        }

                        ProjectPresetTable projectPresetTable = projectFinder?.PresetTable;

                        // Both lookups are null-conditional, so a missing finder or a missing
                        // project preset table both leave presetTable null.
                        PresetTable presetTable = projectPresetTable?.GetPresetTable();

                        // With no preset table nothing can be created. Clearing the value sends
                        // control to the LoadProperty branch below, which reverts the selection.
                        if (presetTable is null)
                        {
                            presetTableDefinition = null;

                        }
                        else if (projectPresetTable.IsBelongingToOtherApp)
                        {
                            // 未保存プロジェクトを除く他アプリのプロジェクトで表示している場合は新規作成の選択を不許可にする。
                            PathUtils pathUtils = PathUtils.GetInstanceForProject(projectPresetTable.ProjectFinder.Project);
                            // The application title is built from the project's tool type and
                            // edition, so the warning names the application that owns the table
                            // rather than the running one.
                            string appName = Properties.Settings.GetApplicationTitle(pathUtils.ToolType, pathUtils.Edition, Properties.Settings.Default.InstalledForJapan);
                            string messageStr = string.Format(CultureInfo.InvariantCulture, Language.MessageString.PresetTableDefinitionBelongingToOtherAppWarning, appName);

                            MessageBox.Show(messageStr, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            // Clearing the value makes the assignment step below reload instead,
                            // so the "new" entry does not stay selected.
                            presetTableDefinition = null;
                        }
                        else if (projectPresetTable.ReadOnly)
                        {
                            // 読み取り専用の場合は新規作成の選択を不許可にする。

                            MessageBox.Show(Language.MessageString.PresetTableDefinitionReadOnlyWarning, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            // As with the other refusals, a null value makes the panel reload and
                            // restores the previous selection.
                            presetTableDefinition = null;
                        }
                        else
                        {
                            // The user is asked to confirm only when a table exists, belongs to
                            // this application and is writable.
                            DialogResult dialogResult = MessageBox.Show(Language.MessageString.AddNewPresetTableDefinitionConfirmation, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.YesNo, MessageBoxIcon.Question);

                            // Only a Yes answer changes anything. Any other result clears the
                            // value in the else branch.
                            if (dialogResult == DialogResult.Yes)
                            {
                                // プリセットテーブル定義を新規追加する。

                                if (layoutItemField is not null)
                                {
                                    // The pattern match both checks the file item's type and binds
                                    // it. Fields whose file item is not a LayoutFileItemField skip
                                    // the cleanup.
                                    if (layoutItemField.FileItem is not null && layoutItemField.FileItem is LayoutFileItemField layoutFileItemField)
                                    {
                                        // ファイル項目入力をしていて、プリセットテーブル定義を設定されているが、
                                        // プリセットテーブルがプリセットテーブルファイルには無い場合は、削除する。
                                        var mPresetTableDefinitionName = layoutFileItemField.PresetTableDefinitionName;
                                        if (!string.IsNullOrEmpty(mPresetTableDefinitionName))
                                        {
                                            // A name is treated as stale when GetDefinition
                                            // returns null for it in the current preset table.
                                            var existingDefinition = presetTable.GetDefinition(mPresetTableDefinitionName);
                                            if (existingDefinition is null)
                                            {
                                                // Renaming to the empty string detaches the file
                                                // item from the missing definition before the new
                                                // definition is added.
                                                layoutItemField.ChangePresetTableDefinitionName(mPresetTableDefinitionName, "");
                                            }
                                        }
                                    }
                                }

                                if (projectLayout is not null)
                                {
                                    // The same stale-name cleanup is applied to the layout's print
                                    // quantity item, which is cast to LayoutItemField for the
                                    // rename.
                                    var itemPrintQuantity = projectLayout.GetLayout().ItemPrintQuantity;
                                    if (itemPrintQuantity.FileItem is not null && itemPrintQuantity.FileItem is LayoutFileItemField layoutFileItemField)
                                    {
                                        // ファイル項目入力をしていて、プリセットテーブル定義を設定されているが、
                                        // プリセットテーブルがプリセットテーブルファイルには無い場合は、削除する。
                                        var mPresetTableDefinitionName = layoutFileItemField.PresetTableDefinitionName;
                                        if (!string.IsNullOrEmpty(mPresetTableDefinitionName))
                                        {
                                            var existingDefinition = presetTable.GetDefinition(mPresetTableDefinitionName);
                                            if (existingDefinition is null)
                                            {
                                                ((LayoutItemField)itemPrintQuantity).ChangePresetTableDefinitionName(mPresetTableDefinitionName, "");
                                            }
                                        }
                                    }
                                }

                                // AddNewDefinition is given the field the definition is created
                                // for. For a project layout this is again the print quantity item,
                                // cast to LayoutItemField.
                                PresetTableDefinition presetTableDefinition2 = null;
                                if (layoutItemField is not null)
                                {
                                    presetTableDefinition2 = presetTable.AddNewDefinition(layoutItemField);
                                }
                                else if (projectLayout is not null)
                                {
                                    var itemPrintQuantity = projectLayout.GetLayout().ItemPrintQuantity;
                                    presetTableDefinition2 = presetTable.AddNewDefinition((LayoutItemField)itemPrintQuantity);
                                }
                                // The created definition's name replaces the selected text, so the
                                // assignment step below links the item to the new definition
                                // instead of to the new-entry text.
                                presetTableDefinition = presetTableDefinition2.Name;

                                // Only a project that is already saved writes its preset table
                                // straight away through SavePresetTable; otherwise the new
                                // definition stays in memory with the project.
                                if (projectPresetTable.IsSaved)
                                {
                                    // 名前のついたプロジェクトの場合は、指定項目のプリセットテーブル項目を保存する。
                                    projectFinder.Project.SavePresetTable(projectPresetTable, true);
                                }
                            }
                            else
                            {
                                // Declining creation leaves the item's current definition
                                // untouched, and the null value triggers a reload.
                                presetTableDefinition = null;
                            }
                        }
                    }

                    // This is reached both for ordinary selections and after the new-entry branch.
                    // Null here means a refusal, a cancel or a missing selection, and LoadProperty
                    // puts the combo box back to the model's value.
                    if (presetTableDefinition is null)
                    {
                        LoadProperty();
                    }
                    else if (layoutItemField is not null)
                    {
                        var oldPresetTableDefinitionName = layoutItemField.PresetTableDefinitionName;

                        // The property is read back after the assignment and compared with the old
                        // name, so selecting the entry that is already set raises no change
                        // notification.
                        layoutItemField.PresetTableDefinitionName = presetTableDefinition;
                        if (layoutItemField.PresetTableDefinitionName != oldPresetTableDefinitionName)
                        {
                            OnPropertyValueChanged();
                        }
                    }
                    else if (projectLayout is not null)
                    {
                        var itemPrintQuantity = projectLayout.GetLayout().ItemPrintQuantity;
                        // For a project layout the definition name lives on the print quantity
                        // item, reached through GetLayout and cast to LayoutItemField for both the
                        // read and the write.
                        var oldPresetTableDefinitionName = ((LayoutItemField)itemPrintQuantity).PresetTableDefinitionName;

                        ((LayoutItemField)itemPrintQuantity).PresetTableDefinitionName = presetTableDefinition;
                        if (((LayoutItemField)itemPrintQuantity).PresetTableDefinitionName != oldPresetTableDefinitionName)
                        {
                            OnPropertyValueChanged();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure, including ones from AddNewDefinition or SavePresetTable, is shown
                // as a warning, and the panel is reloaded so the combo box and the model agree
                // again.
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                LoadProperty();
            }
        }

        /// <summary>
        /// 見出し項目(文字見出し見本)の参照データの選択が変更された時に呼び出されます。
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "ユーザーインターフェイスのコードであるため、予期しない例外を検出してメッセージボックスで表示する。")]
        private void comboBoxAddValueReferenceItem_SelectionChangeCommitted(object sender, EventArgs e)
        {
            try
            {
                // The same reload guard applies; without it, filling this list would write values
                // back into the item.
                if (mDataLoading)
                {
                    return;
                }

                // Only date/time items have an add-value reference. Any other object makes the
                // panel reload.
                LayoutItemDateTime layoutItemDateTime = CurrentObject as LayoutItemDateTime;
                if (layoutItemDateTime is null)
                {
                    LoadProperty();
                    return;
                }

                // Data-set captions use preset table definitions, so the whole selection is passed
                // to the preset table handler with the same sender, including its last-entry
                // "create new" behaviour.
                if (layoutItemDateTime.DataSet)
                {
                    // データセットの帳票作成の見出しの場合

                    comboBoxPresetTableDefinition_SelectionChangeCommitted(sender, e);
                }
                else if (layoutItemDateTime.AddValueFieldReference)
                {
                    // データベースの帳票作成の見出しの場合

                    string addValueReferenceFieldName = (sender as System.Windows.Forms.ComboBox)?.SelectedItem as string;

                    // The branch below stores the selected field name directly. No last-entry
                    // special case applies here.
                    var comboBox = sender as System.Windows.Forms.ComboBox;
                    if (comboBox is null || layoutItemDateTime is null || addValueReferenceFieldName is null)
                    {
                        // コンボボックスがnullの場合や、設定する値がnullの場合は処理をせずにプロパティウィンドウを更新する。
                        LoadProperty();
                    }
                    else
                    {
                        // The old name is kept so that a change notification is raised only when
                        // the stored field name really differs. When neither DataSet nor
                        // AddValueFieldReference is set, the handler leaves the item unchanged.
                        var oldAddValueReferenceFieldName = layoutItemDateTime.AddValueReferenceFieldName;

                        layoutItemDateTime.AddValueReferenceFieldName = addValueReferenceFieldName;
                        if (layoutItemDateTime.AddValueReferenceFieldName != oldAddValueReferenceFieldName)
                        {
                            OnPropertyValueChanged();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors from the delegated preset handler are caught there; this catch covers
                // failures in this handler's own steps.
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                LoadProperty();
            }
        }

        /// <summary>
        /// 印字枚数の参照データの選択が変更された時に呼び出されます。
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "ユーザーインターフェイスのコードであるため、予期しない例外を検出してメッセージボックスで表示する。")]
        private void comboBoxPrintReference_SelectionChangeCommitted(object sender, EventArgs e)
        {
            try
            {
                if (mDataLoading)
                {
                    return;
                }

                // The print quantity reference belongs to the layout itself, so only a
                // ProjectLayout is accepted.
                ProjectLayout projectLayout = CurrentObject as ProjectLayout;
                if (projectLayout is null)
                {
                    LoadProperty();
                    return;
                }

                LayoutItemPrintQuantity layoutItemPrintQuantity = projectLayout.GetLayout().ItemPrintQuantity;
                // The selection is stored only while the print quantity item allows a reference
                // field; otherwise the handler returns without writing anything.
                if (layoutItemPrintQuantity.IsEnabledReferenceFieldName)
                {
                    // Despite its variable name, this holds the chosen reference field name, which
                    // may be the empty string.
                    string presetTableDefinition = (sender as System.Windows.Forms.ComboBox)?.SelectedItem as string;

                    var comboBox = sender as System.Windows.Forms.ComboBox;
                    if (comboBox is null || layoutItemPrintQuantity is null || presetTableDefinition is null)
                    {
                        // コンボボックスがnullの場合や、設定する値がnullの場合は処理をせずにプロパティウィンドウを更新する。
                        LoadProperty();
                    }
                    else
                    {
                        var oldReferenceFieldName = layoutItemPrintQuantity.ReferenceFieldName;

                        layoutItemPrintQuantity.ReferenceFieldName = presetTableDefinition;

                        // フィールド名が選択された場合は結合条件を設定する。
                        if (!presetTableDefinition.Equals(""))
                        {
                            // For a non-empty field, join slot 0 is enabled, set to FieldCopy and
                            // joined on the same field name. The reference start is then reset to
                            // 1. Choosing the empty string only clears ReferenceFieldName and
                            // leaves the join settings as they were.
                            layoutItemPrintQuantity.SetJoinEnabled(0, true);
                            layoutItemPrintQuantity.SetJoinType(0, JoinTypes.FieldCopy);
                            layoutItemPrintQuantity.SetJoinFieldName(0, presetTableDefinition, true);

                            layoutItemPrintQuantity.PrintQuantityReferenceStart = 1;
                        }

                        // The notification depends only on ReferenceFieldName. Re-selecting the
                        // same field reapplies the join settings but raises nothing.
                        if (layoutItemPrintQuantity.ReferenceFieldName != oldReferenceFieldName)
                        {
                            OnPropertyValueChanged();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // A failure partway through, for example in one of the join setters, may leave
                // some settings applied; the reload shows whatever state the item ended in.
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                LoadProperty();
            }
        }

        /// <summary>
        /// 印字枚数の参照入力項目(データセットの帳票作成の印字枚数に限る)の選択が変更された時に呼び出されます。
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "ユーザーインターフェイスのコードであるため、予期しない例外を検出してメッセージボックスで表示する。")]
        private void comboBoxDataSetLayout_SelectionChangeCommitted(object sender, EventArgs e)
        {
            try
            {
                if (mDataLoading)
                {
                    return;
                }

                // As with the other print quantity handlers, only a ProjectLayout is accepted; any
                // other object reloads.
                ProjectLayout projectLayout = CurrentObject as ProjectLayout;
                if (projectLayout is null)
                {
                    LoadProperty();
                    return;
                }

                LayoutItemPrintQuantity layoutItemPrintQuantity = projectLayout.GetLayout().ItemPrintQuantity;
                // Only the data-set print quantity is handled here. For other print quantity items
                // the selection is ignored.
                if (layoutItemPrintQuantity.DataSet)
                {
                    // データセットの帳票作成の印字枚数の場合

                    comboBoxPresetTableDefinition_SelectionChangeCommitted(sender, e);
                    // The panel is always reloaded after delegating, so fields that depend on the
                    // new definition, and the combo box itself, show the model's current state.
                    LoadProperty();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                LoadProperty();
            }
        }

        /// <summary>
        /// 検索バーコードの選択が変更されました。
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "ユーザーインターフェイスのコードであるため、予期しない例外を検出してメッセージボックスで表示する。")]
        private void comboBoxSearchBarcode_SelectionChangeCommitted(object sender, EventArgs e)
        {
            try
            {
                if (mDataLoading)
                {
                    return;
                }

                ProjectLayout projectLayout = CurrentObject as ProjectLayout;
                // This reads the designer field comboBoxSearchBarcode instead of the sender,
                // unlike the preset and reference handlers above.
                string fieldName = comboBoxSearchBarcode.SelectedItem as string;

                if (projectLayout is null || fieldName is null)
                {
                    LoadProperty();
                }
                else
                {
                    var oldValue = projectLayout.SearchBarcodeFieldName;

                    try
                    {
                        // A WarningException from the change is shown but not rethrown. The
                        // comparison below then decides whether anything changed, so a refused
                        // change raises no notification.
                        projectLayout.ChangeSearchBarcodeFieldName(null, oldValue, fieldName);
                    }
                    catch (WarningException ex)
                    {
                        MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                    if (projectLayout.SearchBarcodeFieldName != oldValue)
                    {
                        // A changed search barcode notifies both the property window and, through
                        // OnProjecWindowUpdateForPropertyValueChanged, the project window.
                        OnPropertyValueChanged();
                        OnProjecWindowUpdateForPropertyValueChanged();
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                LoadProperty();
            }
        }

        /// <summary>
        /// 品目コード(大)の選択が変更されました。
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "ユーザーインターフェイスのコードであるため、予期しない例外を検出してメッセージボックスで表示する。")]
        private void comboBoxCategoryLarge_SelectedIndexChanged(Object sender, EventArgs e)
        {
            try
            {
                // This and the category handlers below run on SelectedIndexChanged, which also
                // fires when the list is filled in code, so this guard is what stops a reload from
                // writing values back.
                if (mDataLoading)
                {
                    return;
                }

                ProjectLayout projectLayout = CurrentObject as ProjectLayout;
                string categoryLarge = comboBoxCategoryLarge.SelectedItem as string;

                if (projectLayout is null || categoryLarge is null)
                {
                    LoadProperty();
                }
                else
                {
                    var oldValue = projectLayout.CategoryLarge;

                    try
                    {
                        // The setter may reject the value with a WarningException. That is
                        // reported in place, and the old-value comparison below then shows that
                        // nothing changed.
                        projectLayout.CategoryLarge = categoryLarge;
                    }
                    catch (WarningException ex)
                    {
                        MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                    if (projectLayout.CategoryLarge != oldValue)
                    {
                        // Category changes update the project window as well, as the search
                        // barcode does.
                        OnPropertyValueChanged();
                        OnProjecWindowUpdateForPropertyValueChanged();
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                LoadProperty();
            }
        }

        /// <summary>
        /// 品目名の選択が変更されました。
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "ユーザーインターフェイスのコードであるため、予期しない例外を検出してメッセージボックスで表示する。")]
        private void comboBoxCategoryMiddle_SelectedIndexChanged(Object sender, EventArgs e)
        {
            try
            {
                if (mDataLoading)
                {
                    return;
                }

                ProjectLayout projectLayout = CurrentObject as ProjectLayout;
                string categoryMiddle = comboBoxCategoryMiddle.SelectedItem as string;

                if (projectLayout is null || categoryMiddle is null)
                {
                    LoadProperty();
                }
                else
                {
                    var oldValue = projectLayout.CategoryMiddle;

                    try
                    {
                        // Handled the same way as the large category: a rejected value is
                        // reported, and only a real change is notified.
                        projectLayout.CategoryMiddle = categoryMiddle;
                    }
                    catch (WarningException ex)
                    {
                        MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                    if (projectLayout.CategoryMiddle != oldValue)
                    {
                        // Both notifications are raised only when the middle category read back
                        // differs from the value recorded before the change.
                        OnPropertyValueChanged();
                        OnProjecWindowUpdateForPropertyValueChanged();
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                LoadProperty();
            }
        }

        /// <summary>
        /// 種類(小)の選択が変更されました。
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "ユーザーインターフェイスのコードであるため、予期しない例外を検出してメッセージボックスで表示する。")]
        private void comboBoxCategorySmall_SelectedIndexChanged(Object sender, EventArgs e)
        {
            try
            {
                if (mDataLoading)
                {
                    return;
                }

                ProjectLayout projectLayout = CurrentObject as ProjectLayout;
                string categorySmall = comboBoxCategorySmall.SelectedItem as string;

                if (projectLayout is null || categorySmall is null)
                {
                    LoadProperty();
                }
                else
                {
                    var oldValue = projectLayout.CategorySmall;

                    try
                    {
                        // Handled the same way as the other two category levels, including the
                        // project window update on change.
                        projectLayout.CategorySmall = categorySmall;
                    }
                    catch (WarningException ex)
                    {
                        MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                    // Reading the property back after a caught WarningException shows whether the
                    // setter kept the old value.
                    if (projectLayout.CategorySmall != oldValue)
                    {
                        OnPropertyValueChanged();
                        OnProjecWindowUpdateForPropertyValueChanged();
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                LoadProperty();
            }
        }

        /// <summary>
        /// ボトムラックの選択が変更されました。
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "ユーザーインターフェイスのコードであるため、予期しない例外を検出してメッセージボックスで表示する。")]
        private void comboBoxContainerMaster_SelectedIndexChanged(Object sender, EventArgs e)
        {
            try
            {
                if (mDataLoading)
                {
                    return;
                }

                ProjectLayout projectLayout = CurrentObject as ProjectLayout;
                string containerMaster = comboBoxContainerMaster.SelectedItem as string;

                if (projectLayout is null || containerMaster is null)
                {
                    LoadProperty();
                }
                else
                {
                    var oldValue = projectLayout.ContainerMaster;

                    try
                    {
                        // As with the categories, a WarningException from the setter is shown
                        // without rethrowing.
                        projectLayout.ContainerMaster = containerMaster;
                    }
                    catch (WarningException ex)
                    {
                        MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                    if (projectLayout.ContainerMaster != oldValue)
                    {
                        // Unlike the category and search barcode handlers, a container master
                        // change notifies only the property window.
                        OnPropertyValueChanged();
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                LoadProperty();
            }
        }

        /// <summary>
        /// 参照データの選択が変更された時に呼び出されます。
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "ユーザーインターフェイスのコードであるため、予期しない例外を検出してメッセージボックスで表示する。")]
        private void comboBoxReference_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                if (mDataLoading)
                {
                    return;
                }

                LayoutItemField layoutItemField = CurrentObject as LayoutItemField;
                // Like the category lists, this handler runs on SelectedIndexChanged and depends
                // on the mDataLoading guard during reloads.
                string value = comboBoxReference.SelectedItem as string;

                if (layoutItemField is null || value is null)
                {
                    // フィールドのレイアウト項目でない場合や、設定する値がnullの場合は処理をせずにプロパティウィンドウを更新する。
                    LoadProperty();
                }
                else
                {
                    var oldValue = layoutItemField.ReferenceFieldName;
                    // The new reference field name is written directly; any TableLengthException
                    // thrown while doing so is handled below.
                    layoutItemField.ReferenceFieldName = value;

                    if (layoutItemField.ReferenceFieldName != oldValue)
                    {
                        OnPropertyValueChanged();
                    }
                }
            }
            catch (TableLengthException ex)
            {
                // A TableLengthException gets the same warning and reload as any other exception.
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                LoadProperty();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                LoadProperty();
            }
        }

        /// <summary>
        /// テーブル番号の選択が変更された時に呼び出されます。
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "ユーザーインターフェイスのコードであるため、予期しない例外を検出してメッセージボックスで表示する。")]
        private void comboBoxTable_SelectionChangeCommitted(object sender, EventArgs e)
        {
            try
            {
                if (mDataLoading)
                {
                    return;
                }

                LayoutItemField layoutItemField = CurrentObject as LayoutItemField;
                ProjectTable projectTable;
                // The list items are ProjectTable objects; only the table's No is stored on the
                // field.
                projectTable = comboBoxTable.SelectedItem as ProjectTable;

                if (layoutItemField is null || projectTable is null)
                {
                    // フィールドのレイアウト項目でない場合や、設定する値がnullの場合は処理をせずにプロパティウィンドウを更新する。
                    LoadProperty();
                }
                else
                {
                    var oldValue = layoutItemField.TableNo;
                    layoutItemField.TableNo = projectTable.No;

                    // Only a different table number raises the notification, so re-selecting the
                    // current table does nothing.
                    if (layoutItemField.TableNo != oldValue)
                    {
                        OnPropertyValueChanged();
                    }
                }
            }
            catch (TableLengthException ex)
            {
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                LoadProperty();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                LoadProperty();
            }
        }

        /// <summary>
        /// フォント名の選択が変わりました。
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "ユーザーインターフェイスのコードであるため、予期しない例外を検出してメッセージボックスで表示する。")]
        private void cmbFontName_SelectionChangeCommitted(object sender, EventArgs e)
        {
            try
            {
                if (mDataLoading)
                {
                    return;
                }

                // フォント名の選択が変更されました。
                string fontName = (sender as ComboBox)?.SelectedItem as string;

                // The font name applies to a single field item, or to a multi-selection or group
                // handled in the branch below.
                LayoutItemField item = CurrentObject as LayoutItemField;
                if (item is null || fontName is null)
                {
                    // For a multi-selection list or a group, the chosen name is handed to
                    // OnSetFontName. In every case of this branch the panel is then reloaded.
                    if (CurrentObject is List<ILayoutLocatedItem> || CurrentObject is LayoutGroup)
                    {
                        OnSetFontName(fontName);
                    }
                    LoadProperty();
                    return;
                }
                else
                {
                    // The font type and proportional flag are captured before the assignment, so
                    // the notices below can detect a transition that the new font name causes.
                    var oldFont = item.FontNameForGui;

                    var oldType = item.FontType;
                    var oldProportional = item.Proportional;

                    // The finally block raises the change notification even when the setter throws
                    // after the name has changed. The exception then reaches the outer catch,
                    // which shows it and reloads.
                    try
                    {
                        item.FontNameForGui = fontName;
                    }
                    finally
                    {
                        if (item.FontNameForGui != oldFont)
                        {
                            OnPropertyValueChanged();
                        }
                    }
                    var newType = item.FontType;
                    var newProportional = item.Proportional;

                    var settings = item.Settings;
                    var embedding = settings is not null && settings.FontEmbedding;
                    // The Windows font notice appears only on a change into WindowsFont while font
                    // embedding is off. Its wording depends on whether embedding could be enabled
                    // in the settings.
                    if (oldType != newType && newType == FontTypes.WindowsFont && !embedding)
                    {
                        var settingsIsEnabledFontEmbedding = settings is not null && settings.IsEnabledFontEmbedding;
                        MessageBox.Show(
                            settingsIsEnabledFontEmbedding
                            ? Language.MessageString.WindowsFontConfirmationFontEmbeddingEnabled
                            : Language.MessageString.WindowsFontConfirmation,
                            Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    }
                    // The filling notice is considered only when the font switches from
                    // non-proportional to proportional, not when it was already proportional.
                    if (!oldProportional)
                    {
                        if (newProportional)
                        {
                            bool filling;
                            // Space filling means AlignRightWithSpace or AlignLeftWithSpace. For
                            // date/time items the hour or minute filling also counts, so Filling
                            // without spaces plus HourFilling AlignRightWithSpace still sets
                            // filling to true.
                            switch (item.Filling)
                            {
                                case FillingTypes.AlignRightWithSpace:
                                case FillingTypes.AlignLeftWithSpace:
                                    filling = true;
                                    break;

                                default:
                                    filling = false;
                                    break;
                            }
                            if (item is LayoutItemDateTime timeItem)
                            {
                                switch (timeItem.HourFilling)
                                {
                                    case FillingTypes.AlignRightWithSpace:
                                    case FillingTypes.AlignLeftWithSpace:
                                        filling = true;
                                        break;
                                }
                                switch (timeItem.MinuteFilling)
                                {
                                    case FillingTypes.AlignRightWithSpace:
                                    case FillingTypes.AlignLeftWithSpace:
                                        filling = true;
                                        break;
                                }
                            }
                            // barcodeWithoutOcr is true only for a barcode item whose OCR flag
                            // is off. For any other item it is false, so the notice can still be
                            // shown.
                            var barcodeWithoutOcr = item is LayoutItemBarcode bItem && !bItem.OCR;
                            // The notice is shown only for a non-scalable font with space filling,
                            // and never for a barcode whose OCR flag is off.
                            if (!item.IsScalableFont)
                            {
                                if (filling && !barcodeWithoutOcr)
                                {
                                    MessageBox.Show(Language.MessageString.FillingRightAndProportional, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors from setting the font name arrive here after the finally block has
                // already run.
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                LoadProperty();
            }
        }

        /// <summary>
        /// フォント高さの選択が変わりました。
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "ユーザーインターフェイスのコードであるため、予期しない例外を検出してメッセージボックスで表示する。")]
        private void cmbFontHeight_SelectionChangeCommitted(object sender, EventArgs e)
        {
            try
            {
                if (mDataLoading)
                {
                    return;
                }

                // For a single field, the list entries are decimal sizes. A string entry is
                // forwarded only for a multi-selection or a group.
                Object mValue = (sender as ComboBox)?.SelectedItem;

                LayoutItemField item = CurrentObject as LayoutItemField;

                // A null item or a non-decimal entry leads to the reload path. Only a
                // multi-selection or group with a string entry also passes the text to
                // OnSetFontHeight.
                if (item is null || !(mValue is decimal))
                {
                    if (CurrentObject is List<ILayoutLocatedItem> || CurrentObject is LayoutGroup)
                    {
                        if (mValue is string mStrValue)
                        {
                            OnSetFontHeight(mStrValue);
                        }
                    }
                    LoadProperty();
                    return;
                }
                else
                {
                    decimal old;
                    decimal now;

                    // The tool type decides which property holds the size. FITool and
                    // BarlabeTempoTool use FontHeightPtTimes; ELabeDesigner uses FontHeightPt when
                    // the main frame's UsePt is set and FontHeightPtTimes otherwise; SylaRio and
                    // any other value use FontHeightPt. The old and new values come from the same
                    // property, so the comparison below is consistent.
                    switch (Properties.Settings.Default.ToolType)
                    {
                        case Properties.ToolTypes.FITool:
                        case Properties.ToolTypes.BarlabeTempoTool:
                            old = item.FontHeightPtTimes;
                            item.FontHeightPtTimes = (decimal)mValue;
                            now = item.FontHeightPtTimes;
                            break;

                        case Properties.ToolTypes.ELabeDesigner:
                            // ParentForm is cast to MdiMainFrame to read UsePt. If the cast fails,
                            // the outer catch reports the error and reloads.
                            if (((MdiMainFrame)ParentForm).UsePt)
                            {
                                old = item.FontHeightPt;
                                item.FontHeightPt = (decimal)mValue;
                                now = item.FontHeightPt;
                            }
                            else
                            {
                                old = item.FontHeightPtTimes;
                                item.FontHeightPtTimes = (decimal)mValue;
                                now = item.FontHeightPtTimes;
                            }
                            break;

                        case Properties.ToolTypes.SylaRio:
                        default:
                            old = item.FontHeightPt;
                            item.FontHeightPt = (decimal)mValue;
                            now = item.FontHeightPt;
                            break;
                    }

                    // Comparing the values read back before and after means a size that the setter
                    // leaves unchanged raises no notification.
                    if (now != old)
                    {
                        OnPropertyValueChanged();
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                LoadProperty();
            }
        }

        /// <summary>
        /// フォント高さの入力が確定された場合に呼び出されます。
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "ユーザーインターフェイスのコードであるため、予期しない例外を検出してメッセージボックスで表示する。")]
        private void cmbFontHeight_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // This handles sizes typed into an editable font height box; choices from the list go
            // through the SelectionChangeCommitted handler.
            try
            {
                if (mDataLoading)
                {
                    return;
                }

                object value;

                var combo = sender as ComboBox;
                // A sender that is not a ComboBox only reloads the panel, and validation is not
                // cancelled.
                if (combo is null)
                {
                    LoadProperty();
                    return;
                }

                // 非表示の場合や、ドロップダウンリスト形式の場合は処理しない。

                if (!combo.Visible || combo.DropDownStyle == ComboBoxStyle.DropDownList)
                {
                    // A hidden box is not validated, and a DropDownList box cannot hold typed
                    // text, so its values arrive only through the selection handler.
                    return;
                }

                LayoutItemField item = CurrentObject as LayoutItemField;

                try
                {
                    // Parsing uses the invariant culture, so "10.5" gives 10.5 regardless of the
                    // user's regional settings.
                    value = decimal.Parse(combo.Text, CultureInfo.InvariantCulture);
                }
                catch
                {
                    // Any parse failure, including empty text, makes the value null, which sends
                    // control to the reload branch and discards the typed text.
                    value = null;
                }
                if (item is null || !(value is decimal))
                {
                    if (CurrentObject is List<ILayoutLocatedItem> || CurrentObject is LayoutGroup)
                    {
                        // For a multi-selection or group, a parsed size is passed on as text to
                        // OnSetFontHeight before the panel reloads.
                        if (value is decimal decValue)
                        {
                            OnSetFontHeight(decValue.ToString());
                        }
                    }
                    LoadProperty();
                    return;
                }
                else
                {
                    // Setter failures are handled here instead of in the outer catch, so
                    // validation can be cancelled and focus kept in the box.
                    try
                    {
                        decimal old;
                        decimal now;
                        // The unit is chosen with the same tool-type rules as in the selection
                        // handler, so typed and selected sizes go to the same property.
                        switch (Properties.Settings.Default.ToolType)
                        {
                            case Properties.ToolTypes.FITool:
                            case Properties.ToolTypes.BarlabeTempoTool:
                                old = item.FontHeightPtTimes;
                                item.FontHeightPtTimes = (decimal)value;
                                now = item.FontHeightPtTimes;
                                break;

                            case Properties.ToolTypes.ELabeDesigner:
                                if (((MdiMainFrame)ParentForm).UsePt)
                                {
                                    old = item.FontHeightPt;
                                    item.FontHeightPt = (decimal)value;
                                    now = item.FontHeightPt;
                                }
                                else
                                {
                                    old = item.FontHeightPtTimes;
                                    item.FontHeightPtTimes = (decimal)value;
                                    now = item.FontHeightPtTimes;
                                }
                                break;

                            case Properties.ToolTypes.SylaRio:
                            default:
                                old = item.FontHeightPt;
                                item.FontHeightPt = (decimal)value;
                                now = item.FontHeightPt;
                                break;
                        }

                        if (now != old)
                        {
                            OnPropertyValueChanged();
                        }
                    }
                    catch (Exception ex)
                    {
                        // Cancelling validation keeps focus in the font height box, so the user
                        // cannot leave it while the entry is rejected.
                        e.Cancel = true;
                        Activate();
                        var result = MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OKCancel, MessageBoxIcon.Warning);
                        // With OK, the rejected text stays for editing. With Cancel, the box is
                        // refilled with the item's current height in the unit chosen for this tool
                        // type, formatted with the invariant culture.
                        if (result == DialogResult.Cancel)
                        {
                            switch (Properties.Settings.Default.ToolType)
                            {
                                case Properties.ToolTypes.FITool:
                                case Properties.ToolTypes.BarlabeTempoTool:
                                    combo.Text = item.FontHeightPtTimes.ToString(CultureInfo.InvariantCulture);
                                    break;

                                case Properties.ToolTypes.ELabeDesigner:
                                    if (((MdiMainFrame)ParentForm).UsePt)
                                    {
                                        combo.Text = item.FontHeightPt.ToString(CultureInfo.InvariantCulture);
                                    }
                                    else
                                    {
                                        combo.Text = item.FontHeightPtTimes.ToString(CultureInfo.InvariantCulture);
                                    }
                                    break;

                                case Properties.ToolTypes.SylaRio:

                                default:
                                    combo.Text = item.FontHeightPt.ToString(CultureInfo.InvariantCulture);
                                    break;
                            }
                        }

                        // The whole text is selected so the next keystrokes replace it, and this
                        // window is activated again after the message box closes.
                        combo.SelectAll();
                        Activate();
                    }
                }
            }
            catch (Exception ex)
            {
                // Failures outside the setter step, such as a failed ParentForm cast, are reported
                // and followed by a reload without cancelling validation.
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                LoadProperty();
            }
        }
    }
}
