/*
 * Saves a project and every item under it, either in place (SaveAll) or under a new file path
 * (SaveAllAs), and builds backup archives (SaveProjectBackup). Both save methods walk the list
 * from GetSaveItems and branch on each item's runtime type. When changePrinter is true they
 * convert the item to the current DeviceInfo, then write it. Each failure becomes an error
 * OperationMessage instead of stopping the loop. Afterwards a printer change also writes the fixed
 * tables from CreateFixedTables and calls ChangePrinter(); only then is the project file and its
 * archive written. SavePresetTable and SaveLayout are the per-item writers SaveAll uses; they
 * choose Save or SaveAs from the IsSaved state.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.ComponentModel;
using System.Windows.Forms.Design;
using System.Windows.Forms;
using System.Globalization;

using DalleTro.Elements;
using LayoutSettings = DalleTro.Elements.LayoutSettings;
using DalleTro.PrinterInfos;

using DalleTro.Files;
using DalleTro.Language;

namespace DalleTro.Projects
{
    public  partial class Project :  ICloneable

    {
        #region 保存メソッド

        /// <summary>
        /// プロジェクトを上書きして保存する。通常は保存ボタンを押したときか、
        /// 他のアプリケーションからエクスポートされたときに呼ばれる。
        /// 
        /// このメソッドで処理できるプロジェクトは、プロジェクトを開いた出力先プリンタと同じ
        /// プリンタの場合で、開いたプロジェクトをさらに他のプリンタ（HS82はPO-5410の場合など）
        /// に変換する場合は、partialの定義ファイルであるProjectCreate.cs内にあるChangePrinter()
        /// メソッドを呼び出す必要がある。
        /// </summary>
        public virtual OperationMessageCollection SaveAll(bool changePrinter)
        {
            // Gathers both the messages returned by item conversions and the errors from failed
            // saves; the caller gets them all in the return value instead of an exception, so one
            // bad item does not stop the rest.
            OperationMessageCollection messages = new OperationMessageCollection();

            // The device info is read once from the current layout settings and passed to every
            // ChangePrinter(deviceInfo) call below, so all items in this pass are converted to the
            // same printer.
            LayoutSettings settings = LayoutSettings;
            DeviceInfo deviceInfo = settings.DeviceInfo;

            // プロジェクトの下の全ての保存対象のアイテムを列挙する
            IList<ProjectBase> saveItems = GetSaveItems();

            // Each item goes into the first branch whose type test matches; ProjectPresetLayout
            // and ProjectTemplate are handled inside the ProjectLayout branch. Firmware items
            // match a branch that writes nothing, and items of any unlisted type are passed over.
            foreach (ProjectBase projectItem in saveItems)
            {
                #region プリセットデータ表

                // A preset table is rewritten when it has unsaved edits or when the printer
                // changes, because a printer change must convert and store even an unedited table.
                if (projectItem is ProjectPresetTable)
                {
                    ProjectPresetTable presetTable = (ProjectPresetTable)projectItem;

                    // 編集が加えられているか、プリンタを変更するならば保存する
                    if (presetTable.IsSaved == false || changePrinter)
                    {
                        try
                        {
                            // The reference is read before conversion and save. When it was null
                            // at that point it is set back to null afterwards, dropping whatever
                            // was attached during this pass; a reference already held before the
                            // save is left in place.
                            DalleTro.Elements.PresetTable presetTableReference = 
                                presetTable.PresetTableReference ;

                            // プリンタ変更
                            if (changePrinter)
                            {
                                // 配置要素コレクションのプリンタ情報を変更する
                                OperationMessageCollection changePrinterMessages =
                                    presetTable.ChangePrinter(deviceInfo);
                                // Conversion messages are kept even when conversion succeeds, so
                                // warnings reach the caller next to any save errors.
                                messages.AddRange(changePrinterMessages);
                            }


                            // 保存
                            this.SavePresetTable(presetTable, false);

                            // Only a reference that was null before the save is reset; this keeps
                            // a table that was already open in an editor loaded.
                            if (presetTableReference == null)
                            {
                                // 参照を解除
                                presetTable.PresetTableReference = null;
                            }
                            // Ends this item's handling; the loop moves on to the next saved item.
                            continue;
                        }
                        catch
                        {
                            // Any exception from conversion or from SavePresetTable lands here;
                            // the item is reported with FileSaveError and the exception text is
                            // not kept.
                            string target = presetTable.ToString();

                            OperationMessage message = new OperationMessage(
                                MessageSeverity.Error, MessageFileTypes.PresetTable, target,
                                string.Empty, string.Empty, ErrorMessage.FileSaveError);

                            messages.Add(message);
                            continue;
                        }

                    }
                    // 編集が加えられていなければ関連ファイルのみ保存する
                    else
                    {
                        // Reached when the table has no unsaved edits and no printer change is
                        // requested: the table itself is not rewritten, only the files related to
                        // the project file, and only when the user configuration asks for them in
                        // a preset-table project.
                        string projFilePath = this.FilePath;

                        try
                        {
                            // プリセット表プロジェクトの時に関連ファイルを保存しておく
                            if (mUserConfiguration.IsOutPutRelativeFilesToSOUKENKUNWhenSaveProjectFile &&
                                this.IsPresetTableProject)
                            {
                                // SaveRelativeProjectFile works from the project file path;
                                // SavePresetTable runs the same call after checking the .csv and
                                // .xml paths derived from it.
                                this.SaveRelativeProjectFile(projFilePath);
                            }
                            continue;
                        }
                        catch
                        {
                            string fileName = Path.GetFileNameWithoutExtension(projFilePath);

                            // The failure is reported against the project (DisplayName with
                            // ProjectSaveError), not the table, because the related files belong
                            // to the project file.
                            OperationMessage message = new OperationMessage(
                                MessageSeverity.Error, MessageFileTypes.Project, DisplayName,
                                string.Empty, string.Empty, ErrorMessage.ProjectSaveError);

                            messages.Add(message);

                            continue;
                        }
                    }
                }

                #endregion
                #region プリセットレイアウト

                else if (projectItem is ProjectPreset)
                {
                    // Presets are saved only when they have unsaved edits; no printer conversion
                    // is applied to them here.
                    ProjectPreset preset = (ProjectPreset)projectItem;

                    // The parent template is looked up each time so SavePresetData can place the
                    // preset data under it.
                    if (preset.IsSaved == false)
                    {
                        try
                        {
                            ProjectTemplate parent = this.GetTemplate(preset);
                            SavePresetData(preset, parent, false);

                            // The reference is cleared after every successful save, whether or not
                            // it was loaded before, unlike the preset-table and layout branches.
                            preset.LayoutPresetReference = null;
                        }
                        catch
                        {
                            // A failed preset save is reported and the loop continues; the
                            // reference is not cleared on this path.
                            string target = preset.ToString();

                            OperationMessage message = new OperationMessage(
                                MessageSeverity.Error, MessageFileTypes.Graphic, target,
                                string.Empty, string.Empty, ErrorMessage.FileSaveError);

                            messages.Add(message);
                            continue;
                        }
                    }
                }
                #endregion
                #region レイアウト

                else if (projectItem is ProjectLayout)
                {
                    // Layouts go to SaveLayout whatever their IsSaved state; SaveLayout itself
                    // returns when nothing is loaded and skips read-only layouts or ones belonging
                    // to another application.
                    ProjectLayout layout = (ProjectLayout)projectItem;

                    try
                    {
                        // Same capture-and-reset pattern as for preset tables: a layout loaded
                        // only for this save is released afterwards.
                        Layout layoutReference = layout.LayoutReference;

                        // プリンタ変更
                        if (changePrinter)
                        {
                            // 配置要素コレクションのプリンタ情報を変更する
                            OperationMessageCollection changePrinterMessages =
                                layout.ChangePrinter(deviceInfo);
                            // Conversion messages are recorded before the save so they are
                            // reported even if SaveLayout then throws.
                            messages.AddRange(changePrinterMessages);
                        }


                        // 保存
                        this.SaveLayout(layout, false);

                        // A layout already open before the save keeps its loaded reference.
                        if (layoutReference == null)
                        {
                            // 参照を解除
                            layout.LayoutReference = null;
                        }
                        continue;
                    }
                    catch
                    {
                        // Conversion and save failures alike are reported as FileSaveError for
                        // this layout.
                        string target = layout.ToString();

                        OperationMessage message = new OperationMessage(
                            MessageSeverity.Error, MessageFileTypes.Layout, target,
                            string.Empty, string.Empty, ErrorMessage.FileSaveError);

                        messages.Add(message);
                        continue;
                    }
                }

                #endregion
                #region 表

                else if (projectItem is ProjectTable)
                {
                    // Tables are handled only when edited or when the printer changes; the
                    // comments below explain why unedited tables must still be converted on a
                    // printer change.
                    ProjectTable table = (ProjectTable)projectItem;


                    //通常は時刻合わせテーブルが対象
                    //プリセットテーブル方式では、#PresetTable以下に、処理して生成されたテーブル群が保存される
                    // template.csvに関しては、プリンタ種類によっては存在しないことで正常なパターンもあるが、その場合は別途対応されている
                    // もし、以下のif文がなければ、プリンタ変更がある場合に、前段のプリンタで対応しているテーブルは変更されず、プリンタ変更された前提で
                    // 区間させようとし、ファイルがないためexception発生
                    if (table.IsSaved == false || changePrinter)
                    {
                        try
                        {
                            // Set only when conversion throws; it switches this table from saving
                            // to deleting its old file.
                            bool deleteTable = false;

                            // プリンタ変更
                            if (changePrinter)
                            {
                                // The inner try catches conversion failures only, so a table that
                                // cannot be converted is still handled by DeleteTable; failures in
                                // DeleteTable or SaveTable fall to the outer catch.
                                try
                                {
                                    // 配置要素コレクションのプリンタ情報を変更する
                                    OperationMessageCollection changePrinterMessages =
                                        table.ChangePrinter(deviceInfo);
                                    // Messages from a successful conversion join the returned
                                    // collection.
                                    messages.AddRange(changePrinterMessages);
                                }
                                catch (Exception e)
                                {
                                    // JH20系で表の行数が160行を超える場合は無視は
                                    // ここで保存を行わない用にして、
                                    //次の保存処理で「古いテーブルファイル」削除を行予定
                                    //ここで保存すると「古いテーブルファイル」が上書きされてしまう。
                                    deleteTable = true;

                                    // Unlike the other error paths, the message carries the
                                    // exception's own text, so the caller sees why conversion
                                    // failed.
                                    string target = table.ToString();
                                    OperationMessage message = new OperationMessage(
                                        MessageSeverity.Error, MessageFileTypes.Table, target,
                                        string.Empty, string.Empty, e.Message);
                                    messages.Add(message);
                                }
                            }
                            // A table that failed conversion is never saved; DeleteTable removes
                            // its old file instead, and TableReference is left as it was.
                            if (deleteTable)
                            {
                                //JH20系で表が160行を超える表は、古いファイルを削除。
                                DeleteTable(table, false);
                            }
                            else
                            {
                                // 保存
                                this.SaveTable(table, false);

                                // 参照を解除
                                table.TableReference = null;
                            }
                            // Either path ends this table's handling here.
                            continue;
                        }
                        catch
                        {
                            // Reports failures from DeleteTable or SaveTable as FileSaveError.
                            string target = table.ToString();

                            OperationMessage message = new OperationMessage(
                                MessageSeverity.Error, MessageFileTypes.Table, target,
                                string.Empty, string.Empty, ErrorMessage.FileSaveError);

                            messages.Add(message);
                            continue;
                        }
                    }
                        // 編集が加えられていなければとりあえず何もしない
                    // この際の処理として、プリセットテーブル方式では生成されたテーブルに保存が必要な場合がある
                    // その場合の保存処理のみ追加する
                    else
                    {
                        try
                        {
                            // Reached when the table is saved and no printer change is requested;
                            // it is still written if IsChanged is set, but only in a preset-table
                            // project. Other tables are left untouched.
                            if (table.IsChanged && this.IsPresetTableProject)
                            {
                                // 保存
                                this.SaveTable(table, false);
                                // 参照を解除
                                table.TableReference = null;
                            }
                            continue;
                        }
                        catch
                        {
                            // Failures while writing such a table are reported like any other
                            // table save error.
                            string target = table.ToString();

                            OperationMessage message = new OperationMessage(
                                MessageSeverity.Error, MessageFileTypes.Table, target,
                                string.Empty, string.Empty, ErrorMessage.FileSaveError);

                            messages.Add(message);
                            continue;
                        }
                    }
                }

                #endregion
                #region 画像

                else if (projectItem is ProjectGraphic)
                {
                    // Graphics are written only when they have unsaved edits and get no printer
                    // conversion.
                    ProjectGraphic graphic = (ProjectGraphic)projectItem;

                    // Saved graphics are left alone, so their references stay loaded.
                    if (graphic.IsSaved == false)
                    {
                        try
                        {
                            // 保存
                            this.SaveGraphic(graphic, false);

                            // 参照を解除
                            graphic.GraphicReference = null;
                        }
                        catch
                        {
                            // A failed graphic save is reported and the loop moves on.
                            string target = graphic.ToString();

                            OperationMessage message = new OperationMessage(
                                MessageSeverity.Error, MessageFileTypes.Graphic, target,
                                string.Empty, string.Empty, ErrorMessage.FileSaveError);

                            messages.Add(message);
                        }
                    }
                }

                #endregion

                #region DNLPのユーザーフォント

                else if (projectItem is ProjectExChar)
                {
                    // User-font items are written only when they have unsaved edits, then their
                    // reference is released.
                    ProjectExChar exChar = (ProjectExChar)projectItem;

                    if (exChar.IsSaved == false)
                    {
                        try
                        {
                            this.SaveExChar(exChar, false);

                            // 参照を解除
                            exChar.ExCharReference = null;
                        }
                        catch
                        {
                            // Failure is reported with the ExChar file type.
                            string target = exChar.ToString();
                            OperationMessage message = new OperationMessage(
                                MessageSeverity.Error, MessageFileTypes.ExChar, target,
                                string.Empty, string.Empty, ErrorMessage.FileSaveError);

                            messages.Add(message);
                        }
                    }
                }

                #endregion
                #region 内蔵データ

                else if (projectItem is ProjectInternal)
                {
                    // Internal data items are written only when unsaved, through
                    // SaveInternalDataFile.
                    ProjectInternal typeData = (ProjectInternal)projectItem;
                    if (typeData.IsSaved == false)
                    {
                        try
                        {
                            if (typeData.IsTypeFile)
                            {
                                SaveInternalDataFile(typeData, null, false, true);
                            }
                            else
                            {
                                SaveInternalDataFile(typeData, null, false, true);
                            }
                        }
                        catch
                        {
                            // A failed internal data save is reported and the loop continues.
                            string target = typeData.ToString();

                            OperationMessage message = new OperationMessage(
                                MessageSeverity.Error, MessageFileTypes.ExChar, target,
                                string.Empty, string.Empty, ErrorMessage.FileSaveError);

                            messages.Add(message);
                        }
                    }
                }

                #endregion
                #region ファームウェア

                else if (projectItem is ProjectFirmware)
                {
                }

                #endregion
                #region 拡張パラメータ

                else if (projectItem is ProjectExpandedParameter)
                {
                    // The extended parameter is written on every call, with no IsSaved check and
                    // outside any try block, so an exception from Save() ends SaveAll before the
                    // project file is written.
                    ProjectExpandedParameter expandedParameter = (ProjectExpandedParameter)projectItem;

                    // 上書き保存
                    expandedParameter.Save();
                }

                #endregion
            }

            // プリンタ変更メインメソッド
            if ((changePrinter) && (mSettings != null))
            {
                // On a printer change with settings present, fixed tables for the input device are
                // generated after all items and written into the project's table directory.
                IList<ProjectTable> fixedTables = CreateFixedTables(mSettings.InputDeviceInfo);
                foreach (ProjectTable table in fixedTables)
                {
                    try
                    {
                        // プロジェクト保存先のパスを取得する
                        string tempDirectory = ProjectTable.GetDefaultRelativeDirectoryPath(this.Name);

                        // 時刻合わせ用固定表をEditデータとして保存する
                        string extension = PathUtils.Default.GetTableExtension(table.TableType, table.ProjectFinder, table.ProjectFinder.IsPresetTableProject);
                        // Path is the default table directory for this project name, the table's
                        // FileName, and the extension PathUtils picks from the table type and the
                        // preset-table flag.
                        string tempPath = Path.Combine(tempDirectory, table.FileName) + extension;

                        // Written with SaveAs to the relative path, then the reference is released
                        // so the generated table is not kept in memory.
                        table.SaveAs(tempPath);

                        // 参照を解除
                        table.TableReference = null;

                    }
                    catch
                    {
                        // A fixed table that cannot be written is reported; the remaining fixed
                        // tables are still tried.
                        string target = table.ToString();

                        OperationMessage message = new OperationMessage(
                            MessageSeverity.Error, MessageFileTypes.Table, target,
                            string.Empty, string.Empty, ErrorMessage.FileSaveError);

                        messages.Add(message);

                    }
                }
            }

            // The project-level ChangePrinter() runs only after every item and fixed table has
            // been converted and written, and before the project file is saved.
            if (changePrinter)
            {
                // This parameterless overload is separate from the item-level
                // ChangePrinter(deviceInfo) calls made in the loop.
                this.ChangePrinter();
            }

            // 最後にプロジェクトファイルを保存する
            SaveProjectAndArchive();

            // SaveProjectAndArchive, called just above, writes only when the project has been
            // saved before (IsSaved), so for a project never saved the items are handled but no
            // archive is written here. An empty collection means no errors and no conversion
            // messages.
            return messages;

        }

        /// <summary>
        /// プロジェクトの下の全てのアイテムを上書きしなが、プロジェクトの下位に
        /// 新しい出力先プリンタ用のものを作り直すメソッド
        /// 
        /// 前のプリンタ用に作っていたものを、新規プリンタ用に変更して、ファイル
        /// をさらに作成し直すような場合は、partialの定義ファイルであるProjectCreate.cs内にあるChangePrinter()メソッドを呼び出す
        /// 
        /// 処理自体はSaveAll()メソッドとほとんど同じだが、エラーを返さない
        /// </summary>
        /// <param name="filePath">The file path.</param>
        public OperationMessageCollection SaveAllAs(string filePath, bool changePrinter, IProgress progress)
        {
            // Receives the project file name with a valid project extension; it is assigned after
            // the items are written.
            string fileName ;

            OperationMessageCollection messages = new OperationMessageCollection();

            // filePath is split into its directory and base name; for a path ending in Sample.ext
            // the base name is Sample.
            string destProjectPath = Path.GetDirectoryName(filePath);
            // destProjectName replaces the current name in every relative directory below, so all
            // items are laid out under the new project name.
            string destProjectName = Path.GetFileNameWithoutExtension(filePath);

            // Device info of the current layout settings is the conversion target for every item
            // when changePrinter is true.
            LayoutSettings settings = this.LayoutSettings;
            DeviceInfo deviceInfo = settings.DeviceInfo;

            // The outer try only sets an error status on progress and rethrows; per-item failures
            // are caught inside and added to messages instead of reaching it.
            try
            {
                #region 保存処理

                // 進捗表示のための準備
                if (progress != null)
                {
                    // Progress starts with a provisional range of 0 to 100 so it can be shown
                    // before the item count is known.
                    progress.Minimum = 0;
                    progress.Maximum = 100;
                    progress.Step = 1;
                    progress.Value = 0;
                    progress.Text = DisplayString.StatusSavingProject;
                    // Shown before any work starts; the finally block hides it on both success and
                    // failure.
                    progress.Show();
                }
                #region プロジェクトの中の各アイテムを保存

                // プロジェクトの下の全ての保存対象のアイテムを列挙する
                IList<ProjectBase> saveItems = this.GetSaveItems();
                // 進捗表示のための準備(Max値をセットする)
                if (progress != null)
                {
                    // One step per item plus one for the project file: with 12 items Maximum is
                    // 13, giving 12 steps in the loop and one after the project file is written.
                    progress.Maximum = saveItems.Count + 1;
                }

                // The default PathUtils supplies every file extension used for the new paths.
                PathUtils pathUtil = PathUtils.Default;

                // Unlike SaveAll, every item is written regardless of its IsSaved state, because
                // the whole project is copied to the new location.
                foreach (ProjectBase projectItem in saveItems)
                {
                    #region プリセットデータ表

                    // Preset tables are converted when requested and then always written under the
                    // new project name.
                    if (projectItem is ProjectPresetTable)
                    {
                        ProjectPresetTable presetTable = (ProjectPresetTable)projectItem;
                        try
                        {
                            DalleTro.Elements.PresetTable presetTableReference =
                                presetTable.PresetTableReference;

                            // プリンタ変更
                            if (changePrinter)
                            {
                                // 配置要素コレクションのプリンタ情報を変更する
                                OperationMessageCollection changePrinterMessages =
                                    presetTable.ChangePrinter(deviceInfo);
                                messages.AddRange(changePrinterMessages);
                            }

                            // Relative path is the preset table directory for destProjectName plus
                            // FileName plus the preset table extension.
                            string relativeDirectory = ProjectPresetTable.GetDefaultRelativeDirectoryPath(destProjectName);
                            string relativePath = Path.Combine(relativeDirectory, presetTable.FileName)
                                + pathUtil.PresetTableExtension(this.IsPresetTableProject);

                            // SaveAs writes to the new relative path.
                            presetTable.SaveAs(relativePath);

                            // A reference that was null before the save is released again
                            // afterwards.
                            if (presetTableReference == null)
                            {
                                // 参照を解除
                                presetTable.PresetTableReference = null;
                            }
                        }
                        catch
                        {
                            // Conversion or save failure becomes a FileSaveError message and the
                            // loop goes on.
                            string target = presetTable.ToString();

                            OperationMessage message = new OperationMessage(
                                MessageSeverity.Error, MessageFileTypes.PresetTable, target,
                                string.Empty, string.Empty, ErrorMessage.FileSaveError);

                            messages.Add(message);
                        }
                    }

                    #endregion
                    #region プリセットレイアウト

                    else if (projectItem is ProjectPreset)
                    {
                        // A preset needs both its parent template and that template's group to
                        // build its paths.
                        ProjectPreset preset = (ProjectPreset)projectItem;

                        try
                        {
                               ProjectTemplate parent = this.GetTemplate(preset);
                               // The group name chooses the layout directory under the new project
                               // name; a missing group throws and is reported by the catch below.
                               ProjectGroup parentGroup = this.GetGroup(parent);

                            // プリセットデータファイルのコピー
                            string relativeLayoutDirectory = ProjectLayout.GetDefaultRelativeDirectoryPath(destProjectName, parentGroup.Name);
                            // The preset's own directory comes from the template name, not from
                            // destProjectName; SaveAs receives both this path and the layout
                            // directory.
                            string relativeDirectory = ProjectPreset.GetDefaultRelativeDirectoryPath(parent.Name);
                            string relativePath = Path.Combine(relativeDirectory, preset.FileName)
                                + pathUtil.PresetExtension(preset.ProjectFinder.IsPresetTableProject);

                            preset.SaveAs(relativeLayoutDirectory, relativePath);
                        }
                        catch
                        {
                            // Preset failures are reported with the Preset file type.
                            string target = preset.ToString();

                            OperationMessage message = new OperationMessage(
                                MessageSeverity.Error, MessageFileTypes.Preset, target,
                                string.Empty, string.Empty, ErrorMessage.FileSaveError);

                            messages.Add(message);
                        }
                    }
                    #endregion
                    #region レイアウト

                    else if (projectItem is ProjectLayout)
                    {
                        // Layouts, templates and preset layouts share this branch and are told
                        // apart below.
                        ProjectLayout layout = (ProjectLayout)projectItem;

                        try
                        {
                            // Captured before any changes so a layout loaded only for this save
                            // can be released afterwards.
                            Layout layoutReference = layout.LayoutReference;

                            //real-time-dataが処理されていない
                            //（「時刻設定」の「実時間データにする」が選択されている場合）
                            if (SuspectedRealTimeDataOFF)
                            {
                                // When SuspectedRealTimeDataOFF is set, every date-time item of
                                // the layout that is not flagged IsChangeRealTimeData has
                                // RealTimeData cleared on its file item before writing.
                                Layout tempLayout = layout.GetLayout();
                                // A layout that cannot be obtained is skipped by this step and is
                                // still saved below.
                                if (tempLayout != null)
                                {
                                    foreach (LayoutItem layoutItem in tempLayout.UserItems)
                                    {
                                        if (layoutItem is LayoutItemDateTime)
                                        {
                                            // Only date-time items are checked; other user items
                                            // are left as they are.
                                            LayoutItemDateTime layoutItemDateTime = (DalleTro.Elements.LayoutItemDateTime)layoutItem;

                                            //「実時間データにする」のチェックオン指定はせず、
                                            //項目にリアルタイムデータ可否のチェックがなくて
                                            //リアルタイムデータ指定されているかを確認する
                                            if (!layoutItemDateTime.IsChangeRealTimeData && (
                                                layoutItem.FileItem is DalleTro.Files.LayoutFileItemDateTime))
                                            {
                                                // Only file items of the date-time file type carry
                                                // the flag being cleared.
                                                DalleTro.Files.LayoutFileItemDateTime fileItinDateTime = (DalleTro.Files.LayoutFileItemDateTime)layoutItem.FileItem;

                                                //リアルタイムデータ指定を解除する
                                                fileItinDateTime.RealTimeData = false;
                                            }
                                        }
                                    }
                                }
                            }
                            
                            // プリンタ変更
                            if (changePrinter)
                            {
                                // 配置要素コレクションのプリンタ情報を変更する
                                OperationMessageCollection changePrinterMessages =
                                    layout.ChangePrinter(deviceInfo);
                                messages.AddRange(changePrinterMessages);

                                // The layout is read again after conversion, so the check below
                                // sees the converted settings.
                                Layout newLayout = layout.GetLayout() ;

                                // After conversion to a JournalVariableSize sheet, each command
                                // field's send timing is forced to Data; other sheet types keep
                                // their timings.
                                if(newLayout != null && newLayout.Settings.SheetType == SheetTypes.JournalVariableSize){

                                    foreach (LayoutItem layoutItem in newLayout.UserItems)
                                    {
                                        // Only command-field file items carry a send timing; other
                                        // items are not touched.
                                        if(layoutItem.FileItem is DalleTro.Files.LayoutFileItemCommandField){
                                          DalleTro.Files.LayoutFileItemCommandField commandFile = (DalleTro.Files.LayoutFileItemCommandField)layoutItem.FileItem ;
                                          if(commandFile.SendTiming != CommandFieldSendTimings.Data){
                                            // Assigned only when it differs, so an item already
                                            // set to Data is left as it is.
                                            commandFile.SendTiming = CommandFieldSendTimings.Data;
                                          }
                                        }
                                    }

                                }
                            }

                            // Directory and extension depend on the layout kind and are assigned
                            // on every path below.
                            string relativeDirectory;
                            string extension;

                            // Preset layouts are tested first: they go under a project-level
                            // directory and use the template extension, with no group involved.
                            if (layout is ProjectPresetLayout)
                            {
                                    //レイアウトの新しい名前のディレクトリを取得しておく
                                relativeDirectory = ProjectPresetLayout.GetDefaultRelativeDirectoryPath(destProjectName);
                                extension = pathUtil.TemplateExtension(this.IsPresetTableProject);
                            }
                            else
                            {
                                // Templates and plain layouts live under their group's directory
                                // for the new project name.
                                ProjectGroup parent = this.GetGroup(layout);

                                //グループの新しい名前のディレクトリを取得しておく
                                relativeDirectory = ProjectLayout.GetDefaultRelativeDirectoryPath(
                                    destProjectName, parent.Name);

                                // Templates use the template extension and other layouts the
                                // layout extension, both chosen by the preset-table flag.
                                if (layout is ProjectTemplate)
                                {
                                    extension = pathUtil.TemplateExtension(this.IsPresetTableProject);
                                }
                                else
                                {
                                    extension = pathUtil.LayoutExtension(this.IsPresetTableProject);
                                }
                            }

                            // Final relative path is directory, FileName, then extension.
                            string relativePath = Path.Combine(relativeDirectory, layout.FileName) + extension;

                            // The layout is written to the new path even when it had no unsaved
                            // edits.
                            layout.SaveAs(relativePath);

                            // Releases a layout that was not loaded before this save.
                            if (layoutReference == null)
                            {
                                // 参照を解除
                                layout.LayoutReference = null;
                            }
                        }
                        catch
                        {
                            // The error type follows the same kind tests as the path choice, so
                            // the message names the right file kind.
                            MessageFileTypes fileType;

                            if (layout is ProjectPresetLayout)
                            {
                                fileType = MessageFileTypes.PresetLayout;
                            }
                            else if (layout is ProjectTemplate)
                            {
                                fileType = MessageFileTypes.Template;
                            }
                            else
                            {
                                fileType = MessageFileTypes.Layout;
                            }

                            string target = layout.ToString();

                            // The failing layout is reported and the loop continues with the next
                            // item.
                            OperationMessage message = new OperationMessage(
                                MessageSeverity.Error, fileType, target,
                                string.Empty, string.Empty, ErrorMessage.FileSaveError);

                            messages.Add(message);
                        }
                    }

                    #endregion
                    #region 表

                    else if (projectItem is ProjectTable)
                    {
                        // Tables are always written here unless conversion fails.
                        ProjectTable table = (ProjectTable)projectItem;

                        try
                        {
                            // Set when conversion throws; the table is then deleted instead of
                            // being written under the new name.
                            bool deleteTable= false;
                            // プリンタ変更
                            if (changePrinter)
                            {
                                // Only the conversion call is guarded here; any other failure
                                // falls to the outer catch.
                                try
                                {
                                    // 配置要素コレクションのプリンタ情報を変更する
                                    OperationMessageCollection changePrinterMessages =
                                        table.ChangePrinter(deviceInfo);
                                    messages.AddRange(changePrinterMessages);
                                }
                                catch (Exception exc)
                                {
                                    // JH20系で表の行数が160行を超える場合は無視は
                                    // ここで保存を行わない用にして、
                                    //次の保存処理で「古いテーブルファイル」削除を行予定
                                    //ここで保存すると「古いテーブルファイル」の名称対象となるため
                                    deleteTable = true;

                                    // The exception's own message is reported so the caller learns
                                    // why this table could not be converted.
                                    string target = table.ToString();
                                    OperationMessage message = new OperationMessage(
                                        MessageSeverity.Error, MessageFileTypes.Table, target,
                                        string.Empty, string.Empty, exc.Message);
                                    messages.Add(message);
                                }
                            }

                            // A table whose conversion failed is never written; DeleteTable
                            // removes its old file instead.
                            if (deleteTable)
                            {
                                //JH20系で160行を超える定周期通知表は保存しない
                                //古いファイルを削除。
                                DeleteTable(table, false);
                            }
                            else
                            {
                                //プリンタ変更時、KP26系では対象の表ファイル名に番号を付ける
                                if ( changePrinter)
                                {
                                    // The tool type comes from the PathUtils instance for this
                                    // table's own project, not from the default instance used
                                    // elsewhere.
                                    PathUtils pathUtils = PathUtils.GetInstanceForProject(table.ProjectFinder.Project) ;

                                    // Renumbering applies only for ELabeDesigner during a printer
                                    // change.
                                    if (pathUtils.ToolType == ToolTypes.ELabeDesigner)
                                    {
                                        // Table No decides renaming: values above 100 or exactly
                                        // 80 are renamed; every other number keeps its file name.
                                        int index = table.No ;
                                        bool isIndexChange = false;
                                        if (index > 100 || index == 80) 
                                        {
                                            isIndexChange = true;
                                        }
                                        if (isIndexChange)
                                        {
                                            // IJ用変換後に #0081_等 として保存
                                            string tableName = table.Name;
                                            // With invariant culture the number is padded to four
                                            // digits: No 120 and name Clock give #0120_Clock, and
                                            // No 80 gives #0080_Clock. A number longer than four
                                            // digits is not cut.
                                            table.SetFileName(string.Format(
                                                CultureInfo.InvariantCulture, "#{0:D4}_{1}",table.No,tableName ));

                                        }
                                    }
                                }

                                // 保存
                                string tableRelativeDirectory = ProjectTable.GetDefaultRelativeDirectoryPath(destProjectName);
                                // The extension depends on the table type and the preset-table
                                // flag, as for the fixed tables.
                                string extension = pathUtil.GetTableExtension(table.TableType,
                                    table.ProjectFinder, this.IsPresetTableProject);
                                // Uses the possibly renamed FileName, so the new number prefix
                                // appears in the saved path.
                                string tableRelativeFilePath = Path.Combine(tableRelativeDirectory, table.FileName) + extension;

                                // After writing, the reference is released whatever its state
                                // before.
                                table.SaveAs(tableRelativeFilePath);

                                // 参照を解除
                                table.TableReference = null;
                            }
                        }
                        catch
                        {
                            // Failures in DeleteTable, renaming or SaveAs are reported as
                            // FileSaveError for this table.
                            string target = table.ToString();

                            OperationMessage message = new OperationMessage(
                                MessageSeverity.Error, MessageFileTypes.Table, target,
                                string.Empty, string.Empty, ErrorMessage.FileSaveError);

                            messages.Add(message);
                        }
                    }

                    #endregion
                    #region 画像

                    else if (projectItem is ProjectGraphic)
                    {
                        // Graphics are written under the new project's graphic directory with the
                        // graphic extension.
                        ProjectGraphic graphic = (ProjectGraphic)projectItem;

                        try
                        {
                            // 保存
                            string graphicRelativeDirectory = ProjectGraphic.GetDefaultRelativeDirectoryPath(destProjectName);
                            // The relative path gets the single GraphicExtension, so graphic files
                            // share one extension.
                            string graphicRelativeFilePath = Path.Combine(graphicRelativeDirectory, graphic.FileName)
                                + pathUtil.GraphicExtension;

                            // Graphic references are not released here, unlike tables.
                            graphic.SaveAs(graphicRelativeFilePath);
                        }
                        catch
                        {
                            // A failed graphic copy is reported and the loop moves on.
                            string target = graphic.ToString();

                            OperationMessage message = new OperationMessage(
                                MessageSeverity.Error, MessageFileTypes.Graphic, target,
                                string.Empty, string.Empty, ErrorMessage.FileSaveError);

                            messages.Add(message);
                        }
                    }

                    #endregion
                    #region DNLPのユーザーフォント

                    else if (projectItem is ProjectExChar)
                    {
                        // User-font items are copied into the new project's directory.
                        ProjectExChar exChar = (ProjectExChar)projectItem;

                        try
                        {
                            string relativeDirectory = ProjectExChar.GetDefaultRelativeDirectoryPath(destProjectName);
                            // No extension is added: FileName is used exactly as stored.
                            string relativeFilePath = Path.Combine(relativeDirectory, exChar.FileName);

                            // SaveAs writes the item to the new relative path.
                            exChar.SaveAs(relativeFilePath);
                        }
                        catch
                        {
                            // A failed font copy is reported and the loop continues.
                            string target = exChar.ToString();

                            OperationMessage message = new OperationMessage(
                                MessageSeverity.Error, MessageFileTypes.ExChar, target,
                                string.Empty, string.Empty, ErrorMessage.FileSaveError);

                            messages.Add(message);
                        }
                    }

                    #endregion
                    #region 内蔵データ

                    else if (projectItem is ProjectInternal)
                    {
                        // Internal data items are copied whatever their IsSaved state.
                        ProjectInternal typeData = (ProjectInternal)projectItem;

                        // ファイルタイプの内蔵データの保存
                        try
                        {
                            string relativeDirectory = ProjectInternal.GetDefaultRelativeDirectoryPath(destProjectName);
                            // As for fonts, the stored FileName is used without adding an
                            // extension.
                            string relativeFilePath = Path.Combine(relativeDirectory, typeData.FileName);

                            // Written to the new relative path; failures go to the catch below.
                            typeData.SaveAs(relativeFilePath);
                        }
                        catch
                        {
                            // A failed internal data copy is reported with the ExChar type.
                            string target = typeData.ToString();

                            OperationMessage message = new OperationMessage(
                                MessageSeverity.Error, MessageFileTypes.ExChar, target,
                                string.Empty, string.Empty, ErrorMessage.FileSaveError);

                            messages.Add(message);
                        }
                    }

                    #endregion
                    #region ファームウェア

                    else if (projectItem is ProjectFirmware)
                    {
                        // Firmware, skipped by SaveAll, is copied here as part of the new project.
                        ProjectFirmware firmware = (ProjectFirmware)projectItem;
                        // プロジェクト保存先のパスにプログラムファイルを保存する
                        try
                        {
                            string relativeDirectory = ProjectFirmware.GetDefaultRelativeDirectoryPath(destProjectName);

                            // Firmware SaveAs gets a directory rather than a file path, so the
                            // item places its own files inside it.
                            firmware.SaveAs(relativeDirectory);
                        }
                        catch
                        {
                            // A failed firmware copy is reported and the loop goes on.
                            string target = firmware.ToString();

                            OperationMessage message = new OperationMessage(
                                MessageSeverity.Error, MessageFileTypes.Graphic, target,
                                string.Empty, string.Empty, ErrorMessage.FileSaveError);

                            messages.Add(message);
                        }
                    }

                    #endregion
                    #region 拡張パラメータ

                    else if (projectItem is ProjectExpandedParameter)
                    {
                        // The extended parameter is copied like the other items, but unlike in
                        // SaveAll a failure here is caught and reported.
                        ProjectExpandedParameter expandedParameter = (ProjectExpandedParameter)projectItem;

                        try
                        {
                            string relativeDirectory = ProjectExpandedParameter.GetDefaultRelativeDirectoryPath(destProjectName);
                            // FileName is combined with the directory as stored, with no extension
                            // added.
                            string relativePath = Path.Combine(relativeDirectory, expandedParameter.FileName);

                            expandedParameter.SaveAs(relativePath);
                        }
                        catch
                        {
                            // A failed extended-parameter copy is reported and the loop continues.
                            string target = expandedParameter.ToString();

                            OperationMessage message = new OperationMessage(
                                MessageSeverity.Error, MessageFileTypes.Graphic, target,
                                string.Empty, string.Empty, ErrorMessage.FileSaveError);

                            messages.Add(message);
                        }
                    }

                    #endregion

                    // 進捗表示のための準備(Value値をステップで一つ分進める)
                    if (progress != null)
                    {
                        // One step per item, including items whose save failed and items no branch
                        // matched, so progress stays in step with the count set above.
                        progress.PerformStep();
                    }

                   
                }


                // プリンタ変更メインメソッド
                if (changePrinter && mSettings != null)
                {
                        // Same fixed-table step as in SaveAll, but the tables are written under
                        // destProjectName.
                        IList<ProjectTable> fixedTables = CreateFixedTables(mSettings.InputDeviceInfo);
                        foreach (ProjectTable table in fixedTables)
                        {
                            try
                            {
                                // プロジェクト保存先のパスを取得する
                                string tempDirectory = ProjectTable.GetDefaultRelativeDirectoryPath(destProjectName);

                                // 時刻合わせ用固定表をEditデータとして保存する
                                string tempPath = Path.Combine(tempDirectory, table.FileName)
                                + pathUtil.GetTableExtension(table.TableType, table.ProjectFinder, this.IsPresetTableProject);

                                // Each fixed table is written to the new table directory, then its
                                // reference is released.
                                table.SaveAs(tempPath);

                                // 参照を解除
                                table.TableReference = null;

                            }
                            catch
                            {
                                // A failing fixed table is reported and the rest are still
                                // written.
                                string target = table.ToString();

                                OperationMessage message = new OperationMessage(
                                    MessageSeverity.Error, MessageFileTypes.Table, target,
                                    string.Empty, string.Empty, ErrorMessage.FileSaveError);

                                messages.Add(message);

                            }
                        }
                }

                // プロジェクトの拡張子
                string projectExtension = pathUtil.ProjectExtension(this.IsPresetTableProject);

                // 拡張子が不正なら有効な拡張子を付加する
                int ret = string.Compare(Path.GetExtension(filePath), projectExtension, StringComparison.OrdinalIgnoreCase);
                // The compare ignores case, so a path already ending in the project extension in
                // any casing keeps its name; otherwise the extension is replaced, so Sample.txt or
                // Sample both become Sample plus the project extension.
                if ( ret == 0 )
                {
                    // Only the file name is kept; the directory part of filePath is not part of
                    // fileName.
                    fileName = Path.GetFileName(filePath) ;
                }
                else 
                {
                    // Path.GetFileNameWithoutExtension drops whatever extension was given before
                    // the project extension is added.
                    fileName = Path.GetFileNameWithoutExtension(filePath) + projectExtension;
                }

                // Project-level conversion and the project file write share one try, so a failure
                // in either is reported as ProjectSaveError.
                try
                {
                    // プリンタ変更
                    if (changePrinter)
                    {
                        // As in SaveAll, the project-level printer change runs only after all
                        // items have been written.
                        this.ChangePrinter();
                    }

                    // SaveAs gets only the file name; the destination directory is applied when
                    // the archive is written below.
                    this.SaveAs(fileName);
                }
                catch
                {
                    string fileNameWithoutExtension = Path.GetFileNameWithoutExtension(fileName);

                    OperationMessage message = new OperationMessage(
                        MessageSeverity.Error, MessageFileTypes.Project, DisplayName,
                        string.Empty, string.Empty, ErrorMessage.ProjectSaveError);

                    messages.Add(message);
                }

                #region プリセットテーブルプロジェクトの時に配置区分設定.csvと配置区分設定.xml

                // Related files are written beside the target path using its directory and base
                // name, only when configured and in a preset-table project.
                try
                {
                    // プリセットテーブルプロジェクトの時
                    if (mUserConfiguration.IsOutPutRelativeFilesToSOUKENKUNWhenSaveProjectFile &&
                        this.IsPresetTableProject)
                    {
                        // Failures here are reported against the project and do not stop the
                        // archive write that follows.
                        this.SaveRelativeProjectFile(Path.GetDirectoryName(filePath), Path.GetFileNameWithoutExtension(filePath));
                    }
                }
                catch
                {
                    string fileNameWithoutExtension = Path.GetFileNameWithoutExtension(fileName);

                    OperationMessage message = new OperationMessage(
                        MessageSeverity.Error, MessageFileTypes.Project, DisplayName,
                        string.Empty, string.Empty, ErrorMessage.ProjectSaveError);

                    messages.Add(message);
                }

                #endregion
                

                // 進捗表示のための準備(Value値をステップで一つ分進める)
                if (progress != null)
                {
                    // The final progress step marks the project file as done.
                    progress.PerformStep();
                }
                #endregion


                #region Archive保存

                // 最後に指定された拡張子と同じならフォルダで保存する
                string compareExtension = projectExtension;

                try
                {
                    // This comparison is ordinal and case-sensitive, unlike the one above, so an
                    // extension that differs only in letter case takes the archive branch.
                    if (Path.GetExtension(filePath) == compareExtension)
                    {
                        // A matching extension writes the project as standard files into the
                        // directory of filePath.
                        this.mProjectArchive.SaveStandardFilesAs(Path.GetDirectoryName(filePath));
                    }
                    else
                    {
                        // Any other extension writes a single archive at filePath itself.
                        this.mProjectArchive.SaveArchiveAs(filePath);
                    }
                }
                catch
                {
                    string fileNameWithoutExtension = Path.GetFileNameWithoutExtension(fileName);

                    // This error uses the file name without extension instead of DisplayName.
                    OperationMessage message = new OperationMessage(
                        MessageSeverity.Error, MessageFileTypes.Project, fileNameWithoutExtension,
                        string.Empty, string.Empty, ErrorMessage.ProjectSaveError);

                    messages.Add(message);

                }


                #endregion

                if (progress != null)
                {
                    // Any message, including conversion warnings from ChangePrinter, shows the
                    // error status text.
                    if (messages.Count > 0)
                    {
                        progress.Text = DisplayString.StatusSavingProjectError;
                    }
                    else
                    {
                        progress.Text = DisplayString.StatusSavingProjectCompleted;
                    }
                }


                #endregion
            }
            catch
            {
                if (progress != null)
                {
                    progress.Text = DisplayString.StatusSavingProjectError;
                }
                // Rethrows with the original stack after the status text is set; the finally block
                // still hides progress.
                throw;
            }
            finally
            {
                // 進捗表示のための後片付け
                if (progress != null)
                {
                    // Runs on success and on failure, so the progress display never stays open.
                    progress.Hide();
                }
            }

            // Messages are returned only when no exception escaped; per-item errors never throw.
            return messages;

        }


  

        /// <summary>
        /// プロジェクト、ツール固有のファイルのバックアップ保存を行う
        /// </summary>
        /// <param name="backupFilePath"></param>
        public void SaveProjectBackup(string backupFilePath)
        {

            // Collects the relative path of every file the backup must contain; passed with the
            // main archive to SaveArchiveBackup at the end.
            List<string> relativePathes = new List<string> ();

            // The backup archive is rooted at the backup file's directory and is disposed when the
            // using block ends.
            string backupDirectory = Path.GetDirectoryName(backupFilePath);

            // The preset table and layouts are written into this archive through their backup
            // methods; all other items only add their paths.
            using (ProjectArchive backupArchive = new ProjectArchive(backupDirectory))
            {

                // プリセットデータ表
                if (mPresetTable != null)
                {
                    // SavePresetTableBackup returns without writing when the table is not loaded,
                    // but its path is still listed.
                    this.SavePresetTableBackup(backupArchive, mPresetTable);

                    relativePathes.Add(mPresetTable.RelativePath);
                }

                // Null entries in the preset layout list are skipped.
                foreach (ProjectPresetLayout presetLayout in mPresetLayouts)
                {
                    if (presetLayout != null)
                    {
                        this.SaveLayoutBackup(backupArchive, presetLayout);

                        relativePathes.Add(presetLayout.RelativePath);
                    }
                }

                // For each group, the template, its presets and the group's layouts are listed;
                // null groups, templates, presets and layouts are skipped.
                foreach (ProjectGroup group in mGroups)
                {
                    if (group != null)
                    {
                        // Presets are reached only through a non-null template; only their paths
                        // are listed, with no backup write.
                        ProjectTemplate template = group.Template;
                        if (template != null)
                        {
                            this.SaveLayoutBackup(backupArchive, template);

                            relativePathes.Add(template.RelativePath);
                            // Preset paths are listed without a backup write of their own.
                            foreach (ProjectPreset preset in template.Presets)
                            {
                                if (preset != null)
                                {
                                    relativePathes.Add(preset.RelativePath);
                                }
                            }
                        }



                        // Each layout is written into the backup archive before its path is
                        // listed.
                        foreach (ProjectLayout layout in group.Layouts)
                        {
                            if (layout != null)
                            {
                                this.SaveLayoutBackup(backupArchive, layout);

                                relativePathes.Add(layout.RelativePath);
                            }
                        }
                    }
                }

                // Tables contribute only their relative paths.
                foreach (ProjectTable table in mTables)
                {
                    if (table != null)
                    {
                        relativePathes.Add(table.RelativePath);
                    }
                }

                // Graphics contribute only their relative paths.
                foreach (ProjectGraphic graphic in mGraphics)
                {
                    if (graphic != null)
                    {
                        relativePathes.Add(graphic.RelativePath);
                    }
                }

                // A user-font item lists one path per character item, not a single file path.
                foreach (ProjectExChar exChar in mExChars)
                {
                    if (exChar != null)
                    {
                        // The reference is captured before GetExChar so a font loaded only to list
                        // its items can be released afterwards.
                        ExChar tempChar = exChar.ExCharReference;
                        // exCharData is used without a null check, so GetExChar must return data
                        // for every listed font.
                        Elements.ExChar exCharData = exChar.GetExChar();
                        foreach (ExCharItem item in exCharData.Items)
                        {
                            relativePathes.Add(item.RelativePath);
                        }

                        // A font that was not loaded before is released again.
                        if (tempChar == null)
                        {
                            // 参照を解除
                            exChar.ExCharReference = null;
                        }
                    }
                }

                // Internal data is the only item collection checked for null before iterating.
                if (mInternals != null)
                {
                    foreach (ProjectInternal typeData in mInternals)
                    {
                        if (typeData != null)
                        {
                            relativePathes.Add(typeData.RelativePath);
                        }
                    }
                }

                // Firmware contributes several paths at once through RelativePathes.
                if (mFirmware != null)
                {
                    relativePathes.AddRange(mFirmware.RelativePathes);
                }

                // The extended parameter contributes one path when present.
                if (mExpandedParameter != null)
                {
                    relativePathes.Add(mExpandedParameter.RelativePath);
                }

                // バックアップデータの保存
                this.SaveBackup(backupArchive);

                // The project file path is added after SaveBackup, so the list ends with the
                // project file.
                relativePathes.Add(this.mFile.RelativePath);

                // アーカイブの保存
                backupArchive.SaveArchiveBackup(mProjectArchive, relativePathes, backupFilePath);
            }
        }

        /// <summary>
        /// プロジェクトの下の全てのアイテムを上書きしながら、プロジェクトを
        /// 上書き保存する
        /// </summary>
        public void SaveProjectAndArchive()
        {
            // Writes only a project that has been saved before; for a project with no save
            // location nothing happens. The project file itself is written only when IsChanged is
            // set, while the archive is written on every call.
            if (this.IsSaved)
            {
                if (this.IsChanged)
                {
                    // Writes the project file before the archive so the archive picks up its
                    // current contents.
                    this.Save();
                }
                // InternalDataならば一時ディレクトリは削除しない
                // クリアするとプロジェクトアーカイブ削除時にInternalData一時ファイルも削除される
                mProjectArchive.NotRemoveDirectory = Path.Combine(mProjectArchive.TemporaryDirectory, ProjectInternal.GetDefaultRelativeDirectoryPathWoProjectName());

                // アーカイブ全体の保存
                mProjectArchive.Save(null);

            }
        }


        #endregion

        #region 選択項目保存メソッド

        /// <summary>
        /// プリセットテーブルを保存する
        /// 上書きされることが起こる
        /// </summary>
        public void SavePresetTable(ProjectPresetTable presetTable, bool saveProjectAndArchive)
        {
            // An already saved table is saved in place; otherwise it is written to the default
            // path, but only if it is loaded and the project has a RootPath. In any other case
            // nothing is written.
            if (presetTable.IsSaved)
            {
                presetTable.Save();
            }
            else
            {
                // Without a loaded reference or a root path the table is not written, and no error
                // is raised.
                if (presetTable.PresetTableReference != null
                    && !string.IsNullOrEmpty(this.RootPath))
                {
                    // アーカイブ内のディレクトリを選択する
                    string relativeDirectory = ProjectPresetTable.GetDefaultRelativeDirectoryPath(this.Name);

                    // Default path is the preset table directory for the current project name,
                    // FileName, and the preset table extension.
                    string relativePath = Path.Combine(relativeDirectory, presetTable.FileName)
                        + PathUtils.Default.PresetTableExtension(this.IsPresetTableProject);

                    presetTable.SaveAs(relativePath);
                }
            }

            // Callers that save many items pass false and write the archive once themselves, as
            // SaveAll does.
            if (saveProjectAndArchive)
            {
                // アーカイブ全体の保存
                SaveProjectAndArchive();
            }

            // プリセットテーブル方式の場合に関連ファイルをプロジェクトファイルの場所に保存する
            if (this.mUserConfiguration.IsOutPutRelativeFilesToSOUKENKUNWhenSaveProjectFile &&
                this.IsPresetTableProject && !string.IsNullOrEmpty(this.FilePath))
            {
                // Related files are handled only when configured, in a preset-table project, and
                // once the project has a file path.
                string projFilePath = this.FilePath;

                // For a project path ending in P.ext, Path.ChangeExtension yields P.csv here and
                // P.xml below; it inserts the dot whether or not one is given.
                string tempCsvFileFile = Path.ChangeExtension(projFilePath, "csv");

                // 開かれている
                FileIsOpenWhenThisExists(tempCsvFileFile);

                string tempXmlFileFile = Path.ChangeExtension(projFilePath, ".xml");

                // Both derived paths go through FileIsOpenWhenThisExists before the related files
                // are written.
                FileIsOpenWhenThisExists(tempXmlFileFile);

                // Writes the related files beside the project file, after the checks on both
                // derived paths.
                this.SaveRelativeProjectFile(projFilePath);
            }
        }

        /// <summary>
        /// プロジェクトのプリセットテーブルを指定したアーカイブに保存する
        /// このメソッドではバックアップファイルは保存されない
        /// </summary>
        /// <param name="projectArchive"></param>
        /// <param name="presetTable"></param>
        public virtual void SavePresetTableBackup(ProjectArchive projectArchive, ProjectPresetTable presetTable)
        {
            // プリセットテーブル
            DalleTro.Elements.PresetTable presetTableReference = presetTable.PresetTableReference;
            // A table that is not loaded has nothing to back up, and the method returns without
            // writing.
            if (presetTableReference == null)
            {
                return;
            }
            // A saved table writes itself into the backup archive; an unsaved one is written to
            // the default relative path, but only when the project has a RootPath.
            if (presetTableReference.IsSaved)
            {
                presetTableReference.SaveBackup(projectArchive);
            }
            else
            {
                if (!string.IsNullOrEmpty(this.RootPath))
                {
                    string relativeDirectory = ProjectPresetTable.GetDefaultRelativeDirectoryPath(this.Name);
                    string relativeFilePath = Path.Combine(relativeDirectory, presetTable.FileName)
                        + PathUtils.Default.PresetTableExtension(this.IsPresetTableProject);

                    // SaveBackupAs writes into the given archive rather than the project's own
                    // archive.
                    presetTable.SaveBackupAs(projectArchive, relativeFilePath);
                }
            }

        }

        /// <summary>
        /// レイアウトシリーズのレイアウト保存する
        /// 上書きされることが起こる
        /// </summary>
        /// <param name="layout">The layout.</param>
        public virtual void SaveLayout(ProjectLayout layout, bool saveProjectAndArchive)
        {
            // プロジェクトレイアウトシリーズの中の各レイアウト
            Layout layoutReference = layout.LayoutReference;
            // With no loaded layout the method returns at once, so even when saveProjectAndArchive
            // is true the archive is not written.
            if (layoutReference == null)
            {
                return;
            }


            // Read-only layouts and layouts belonging to another application are not written, but
            // the archive save below still runs.
            if (!layout.ReadOnly && !layout.IsBelongingToOtherApp)
            {
                // 他のアプリにより編集されているか、読み込み専用になっていないかを調べる
                if (layoutReference.IsSaved)
                {
                    // A saved layout writes itself in place.
                    layout.Save();
                }
                else
                {
                    // An unsaved layout needs a root path to build its default path; without one
                    // it is not written.
                    if (!string.IsNullOrEmpty(this.RootPath))
                    {
                        string relativeDirectory;
                        string extension;
                        // Same directory and extension choice as in SaveAllAs, but built from the
                        // current project name and the layout's own ProjectFinder flag.
                        if (layout is ProjectPresetLayout)
                        {
                                //レイアウトの新しい名前のディレクトリを取得しておく
                                relativeDirectory = ProjectPresetLayout.GetDefaultRelativeDirectoryPath(this.Name);
                                extension = PathUtils.Default.TemplateExtension(layout.ProjectFinder.IsPresetTableProject);
                        }
                        else
                        {
                            // Templates and plain layouts are placed under their group's
                            // directory.
                            ProjectGroup parent = this.GetGroup(layout);

                            //グループの新しい名前のディレクトリを取得しておく
                            relativeDirectory = ProjectLayout.GetDefaultRelativeDirectoryPath(
                                this.Name, parent.Name);
                            
                            if (layout is ProjectTemplate)
                            {
                                extension = PathUtils.Default.TemplateExtension(layout.ProjectFinder.IsPresetTableProject);
                            }
                            else
                            {
                                extension = PathUtils.Default.LayoutExtension(layout.ProjectFinder.IsPresetTableProject);
                            }
                        }

                        // Relative path is directory, FileName, then the chosen extension.
                        string relativePath =
                            Path.Combine(relativeDirectory, layout.FileName) + extension;
                        
                        layout.SaveAs(relativePath);
                    }
                }
            }


            // When true, the whole project and archive are written after this layout.
            if (saveProjectAndArchive)
            {
                // アーカイブ全体の保存
                SaveProjectAndArchive();
            }


        }
        #endregion
    }
}
