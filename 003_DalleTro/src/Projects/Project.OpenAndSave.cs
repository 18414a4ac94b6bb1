/*
 * Opens, saves and checks the on-disk layout of a project. Open builds a Project from a file path.
 * When the file belongs to another app, Open re-targets the project to the first enabled input
 * device and printer. SaveAll chooses between an in-place save and a Save As. The Save As route
 * goes through ShowProjectSaveFileDialog, which loops until the user picks an acceptable path or
 * cancels. That dialog calls CheckProjectPathLength, which builds worst-case file names from the
 * device limits so that a PathTooLongException surfaces before anything is written. Save, SaveAs
 * and SaveBackup all call SetProjectFile before writing through the shared mFile, and clear
 * IsChanged only after the write returns.
 */
using DalleTro.Elements;
using LayoutSettings = DalleTro.Elements.LayoutSettings;
using DalleTro.Files;
using DalleTro.Language;
using DalleTro.PrinterInfos;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.IO;
using System.Windows.Forms;

namespace DalleTro.Projects
{
    public partial class Project : ICloneable
    {
        #region プロパティ

        /// <summary>
        /// 最後に保存された状態から内容が変更されたかどうかを取得します。
        /// </summary>
        [Browsable(false)]
        public bool IsContentsChanged
        {
            get
            {
                // The result starts false and each later stage runs only while it is still false,
                // so the scan stops at the first changed item. A project with no preset layouts
                // and no groups reports false.
                bool changed = false;

                // プリセットレイアウトの内容に変更がないか。
                if (!changed)
                {
                    // Null preset layout entries are skipped rather than treated as changes.
                    foreach (ProjectPresetLayout layout in mPresetLayouts)
                    {
                        if (layout != null && layout.IsContentsChanged)
                        {
                            changed = true;
                            break;
                        }
                    }
                }

                ProjectTemplate template;
                if (!changed)
                {
                    // Each group is checked in two steps, template first and then its layouts. A
                    // group with a null template still has its layouts checked.
                    foreach (ProjectGroup group in mGroups)
                    {
                        if (!changed)
                        {
                            // テンプレートの設定に変更がないか。
                            template = group.Template;
                            if (template != null && template.IsContentsChanged)
                            {
                                changed = true;
                                break;
                            }
                        }
                        if(!changed)
                        {
                            // 商品登録レイアウトの内容に変更がないか。
                            foreach (ProjectLayout layout in group.Layouts)
                            {
                                // The break here leaves only the inner layout loop, and the outer
                                // loop's !changed guards then skip the remaining groups.
                                if (layout.IsContentsChanged)
                                {
                                    changed = true;
                                    break;
                                }
                            }
                        }
                    }
                }

                return changed;
            }
        }

        /// <summary>
        /// リアルタイムデータを使用したことが疑われる黒矩形テキストレイアウトを配置しているかどうかを取得または設定します。
        /// </summary>
        [Browsable(false)]
        public bool SuspectedRealTimeDataOFF { get { return mSuspectedRealTimeDataOFF; } set { mSuspectedRealTimeDataOFF = value; } }

        /// <summary>
        /// 現在のユーザーの設定を取得または設定します。
        /// </summary>
        [Browsable(false)]
        public UserConfigurations UserConfiguration { get { return mUserConfiguration; } set { mUserConfiguration = value; } }

        /// <summary>
        /// 処理の進行状況を報告するためのインタフェースを提供します。
        /// </summary>
        [Browsable(false)]
        public IProgress Progress { get { return mProgress; } set { mProgress = value; } }

        #endregion

        #region プロジェクトファイルの操作

        /// <summary>
        /// プロジェクトのデータを格納するフォルダの名前を取得します。
        /// </summary>
        /// <param name="projectName">基となるプロジェクトの表示名。</param>
        public static string GetProjectFolderName(string projectName)
        {
            // The folder name is the display name with ".files" appended, for example "Shop"
            // becomes "Shop.files". ShowProjectSaveFileDialog and CheckProjectPathLength use this
            // name to locate the data folder next to the project file.
            return projectName + ".files";
        }

        /// <summary>
        /// 指定した場所に存在する既存のプロジェクトファイルを開きます。「まるごと開く・すぐ使える・送れます・便利な・プロジェクトファイル」を開く場合は追加の手順が必要です。<see cref="M:DalleTro.Projects.Project.SaveAll" />,<see cref="M:DalleTro.Projects.Project.SaveAllAs" />を参照してください。
        /// </summary>
        /// <param name="path">開くプロジェクトファイルの場所。</param>
        /// <param name="userConfiguration">プロジェクトに使用するユーザーの設定。</param>
        /// <exception cref="System.IO.DirectoryNotFoundException" />
        /// <exception cref="System.IO.PathTooLongException" />
        /// <exception cref="System.IO.FileNotFoundException" />
        /// <exception cref="System.IO.FileLoadException" />
        public static Project Open(string path, UserConfigurations userConfiguration, IProgress progress)
        {
            Project project;

            // The path is split into its directory and its file name, because the constructor
            // takes the two separately. The name keeps its extension.
            string directory = System.IO.Path.GetDirectoryName(path);
            string projectName = System.IO.Path.GetFileName(path);
            try
            {
                // The first attempt passes false as the third constructor argument.
                project = new Project(directory, projectName, false, userConfiguration, progress, null);
            }
            catch (System.UnauthorizedAccessException)
            {
                // If the first attempt is refused with UnauthorizedAccessException, the
                // constructor is called again with the flag set to true. This is the same value
                // OpenSample always passes. Other exceptions propagate to the caller.
                project = new Project(directory, projectName, true, userConfiguration, progress, null);
            }

            // The device and printer adjustment below applies only to projects that report
            // IsBelongingToOtherApp. Any other project is returned exactly as constructed.
            if (project.IsBelongingToOtherApp)
            {
                InputDeviceInfo info = null;
                // The first enabled entry in InputDeviceInfo.CurrentInputDeviceInfos wins. If none
                // is enabled, info stays null and the project is returned unchanged.
                foreach (var inf2 in InputDeviceInfo.CurrentInputDeviceInfos)
                {
                    if (inf2.Enabled)
                    {
                        info = inf2;
                        break;
                    }
                }
                if (info != null)
                {
                    PrinterInfo enablePrinterInfo = null;
                    // The device infos for that device type are scanned in order, and the first
                    // one whose PrinterInfo is enabled is chosen. If none is enabled, no printer
                    // change is made.
                    IList<DeviceInfo> infos = DeviceInfo.GetDeviceInfo(info.DeviceTypeString);
                    foreach (DeviceInfo info2 in infos)
                    {
                        if (info2.PrinterInfo.Enabled)
                        {
                            enablePrinterInfo = info2.PrinterInfo;
                            break;
                        }
                    }
                    if (enablePrinterInfo != null)
                    {
                        //現在有効なプリンタ情報に合わせる
                        LayoutSettings ls = project.LayoutSettings;
                        // The printer number and device type are compared with the values stored
                        // in the project's layout settings. The layout settings are re-initialized
                        // only when either value differs.
                        int pNo = enablePrinterInfo.No;
                        string dType = info.DeviceTypeString;
                        // 開いているプロジェクトで設定されているプリンタ情報と異なる場合
                        if (pNo != ls.PrinterNo || dType != ls.InputDeviceType)
                        {
                            // プリンタ情報を設定する
                            ls.InitializePrinter(pNo, dType);
                            // InitializePrinter is called before ChangePrinter on the same layout
                            // settings. Both calls receive the same printer number and device
                            // type.
                            ls.ChangePrinter(pNo, dType);
                        }

                        // FXの場合SearchBarcodeModeがメモリの状態によって初期化できないことがあるので追加
                        if (info.DeviceType == InputDeviceInfo.InputDeviceTypes.FX3)
                        {
                            // The barcode search mode is forced only for an FX3 device, and only
                            // for a file whose extension is exactly ".pfproz" or ".pfproj".
                            string ext = System.IO.Path.GetExtension(path);
                            if (!string.IsNullOrEmpty(ext))
                            {
                                // string.Equals here is ordinal and case-sensitive, so an
                                // extension written as ".PFPROJ" does not take this branch.
                                if (ext.Equals(".pfproz") ||
                                    ext.Equals(".pfproj"))
                                {
                                    project.SearchBarcodeModeValue = SearchBarcodeModes.compatibilityModeByFItoolPRO;
                                }
                            }
                        }

                        // Project-level ChangePrinter runs whenever an enabled printer was found,
                        // even if the layout settings already matched it.
                        project.ChangePrinter();
                        // IsChanged is cleared so that the automatic re-targeting does not count
                        // as an unsaved user edit.
                        project.IsChanged = false;
                    }
                }
            }
            return project;
        }

        /// <summary>
        /// サンプルプロジェクトを開きます。
        /// </summary>
        public static Project OpenSample(string path, UserConfigurations userConfiguration, DeviceInfo deviceInfo)
        {
            string directory = System.IO.Path.GetDirectoryName(path);
            string projectName = System.IO.Path.GetFileName(path);

            // A sample is always opened with the flag set to true and no progress reporter. The
            // caller's DeviceInfo is passed through to the constructor, whereas Open passes null
            // there.
            Project project = new Project(directory, projectName, true, userConfiguration, null, deviceInfo);


            return project;
        }

        /// <summary>
        /// 開いているプロジェクトファイルのバージョンを現在のアプリケーションと比較します。
        /// </summary>
        public int CompareFileVersion()
        {
            // The comparison is delegated entirely to the project file object, and its integer
            // result is returned unchanged.
            int result = mFile.CompareVersion();
            return result;
        }

        /// <summary>
        /// Forwards to mFile.UpdateSetTaxVersion and returns its boolean result as is.
        /// </summary>
        public bool UpdateSetTaxVersion()
        {
            bool result = mFile.UpdateSetTaxVersion();


            return result;
        }

        /// <summary>
        /// プロジェクトファイルを上書き保存します。
        /// </summary>
        protected void Save()
        {
            // SetProjectFile runs before mFile.Save, so the file object is written only after
            // SetProjectFile has run. IsChanged is cleared only if Save returns without throwing.
            SetProjectFile();
            mFile.Save();
            this.IsChanged = false;
        }

        /// <summary>
        /// プロジェクトファイルに名前をつけて保存します。
        /// </summary>
        /// <param name="relativePath">新しいファイルの名前、相対パスでも絶対パスでも構いません。</param>
        protected void SaveAs(string relativePath)
        {
            SetProjectFile();
            // The second argument passed to mFile.SaveAs is always true here. The relative or
            // absolute path is handed over unchanged.
            mFile.SaveAs(relativePath, true);
            this.IsChanged = false;
        }

        /// <summary>
        /// 開いているプロジェクトの最終状態を「前回の状態」としてバックアップします。
        /// </summary>
        /// <exception cref="System.IO.UnauthorizedAccessException" />
        /// <exception cref="System.IO.IOException" />
        protected void SaveBackup(ProjectArchive projectArchive)
        {
            // A backup is written only while there are unsaved changes. An unchanged project
            // leaves any earlier backup as it is.
            if (this.IsChanged)
            {
                SetProjectFile();
                mFile.SaveBackup(projectArchive);
            }
        }

        /// <summary>
        /// プロジェクトファイル及び、プリセットテーブルを保存します。
        /// </summary>
        /// <exception cref="System.IO.IOException" />
        /// <exception cref="System.IO.FileNotFoundException" />
        public virtual OperationMessageCollection SaveAll(SaveProjectType save, string filter, string defaultDocumentFolder, string initialDirectory, IProgress progress)
        {
            // The returned collection merges the messages from whichever inner save runs. Its
            // Cancel flag tells the caller whether the user backed out of the dialog.
            OperationMessageCollection messages = new OperationMessageCollection();

            // Save and ChangePrinter are bit flags, so both can be set at once and each is tested
            // on its own.
            // SaveAsAndChangeExtension is a Save As too; the dialog's filter gives the new extension.
            // Every other kind (None, Normal, Overwrite, Archive, All, ...) saves in place, and asks
            // for a path only when the project has none yet.
            bool saveAs = (save & SaveProjectType.SaveAs) == SaveProjectType.SaveAs
                || (save & SaveProjectType.SaveAsAndChangeExtension) == SaveProjectType.SaveAsAndChangeExtension;
            // changePrinter is passed on to the inner saves. It also decides whether the dialog
            // may accept the project's current path: allowToOverride is !changePrinter.
            bool changePrinter = (save & SaveProjectType.ChangePrinter) == SaveProjectType.ChangePrinter;

            // The dialog is shown when there is no path yet, when a Save As was requested, or when
            // the project belongs to another app. Only with a known path and an in-place request
            // does the code save without asking.
            if (string.IsNullOrEmpty(FilePath) || saveAs || IsBelongingToOtherApp)
            {
                // The cursor is captured before the modal dialog and restored right after it, so
                // the dialog cannot leave a different cursor behind.
                Cursor currentCursor = Cursor.Current;

                // 対象のパスが未定義または別名で保存する場合は、保存先のパスを入力するダイアログを表示して、
                // ファイルのパスのみを別名で保存します。プリンタ情報を変更していた場合は、
                // 上書きを許可しない。
                var path = ShowProjectSaveFileDialog(filter, defaultDocumentFolder, initialDirectory, !changePrinter);

                Cursor.Current = currentCursor;

                // A null or empty path means the dialog was cancelled. Nothing is saved, but
                // SuspectedRealTimeDataOFF is still reset below.
                if (string.IsNullOrEmpty(path))
                {
                    messages.Cancel = true;
                }
                else
                {
                    // An ordinal case-insensitive comparison treats "C:\P\a.x" and "c:\p\A.X" as
                    // the same file. Choosing the current path in the dialog therefore becomes an
                    // in-place save instead of a Save As.
                    int result = string.Compare(this.FilePath, path, StringComparison.OrdinalIgnoreCase);
                    if (result == 0)
                    {
                        OperationMessageCollection messages_save = SaveAll(changePrinter);
                        messages.AddRange(messages_save);
                        messages.Cancel = messages_save.Cancel;
                    }
                    else
                    {
                        // Each target that already exists is opened for read-write before saving.
                        // If another process holds it, the IOException propagates out of SaveAll
                        // before SaveAllAs writes anything.
                        FileIsOpenWhenThisExists(path);
                        if (mUserConfiguration.IsOutPutRelativeFilesToSOUKENKUNWhenSaveProjectFile
                            && IsPresetTableProject)
                        {
                            // The related CSV and XML files share the chosen path's base name. For
                            // example, "D:\w\Shop.ext" gives "D:\w\Shop.csv" and "D:\w\Shop.xml".
                            // Path.ChangeExtension accepts the extension with or without a leading
                            // period.
                            string filePathCsv = System.IO.Path.ChangeExtension(path, "csv");
                            FileIsOpenWhenThisExists(filePathCsv);
                            string filePathXml = System.IO.Path.ChangeExtension(path, ".xml");
                            FileIsOpenWhenThisExists(filePathXml);
                        }

                        // SaveAllAs receives the confirmed path, the printer flag and the caller's
                        // progress reporter. Its Cancel flag is copied to the outer result.
                        OperationMessageCollection messages_saveAs = SaveAllAs(path, changePrinter, progress);
                        messages.AddRange(messages_saveAs);
                        messages.Cancel = messages_saveAs.Cancel;
                    }
                }
            }
            else
            {
                // The wait cursor is set here but not restored in this method.
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

                // 別名で保存フラグが設定されていない場合は、ファイルのパスが定義されているかを確認し、
                // 定義されていれば、そのパスを利用して上書保存します。

                OperationMessageCollection messages_save = SaveAll(changePrinter);
                messages.AddRange(messages_save);
                messages.Cancel = messages_save.Cancel;
            }

            // シリアル実時間で挿入を試みたテキストレイアウトは、保存時に破棄。
            this.SuspectedRealTimeDataOFF = false;

            // The flag is reset on every exit through this return: cancelled, in place, or Save
            // As.
            return messages;
        }

        /// <summary>
        /// Probes a file by opening it with FileMode.Open, ReadWrite access and FileShare.Read,
        /// then closing it at once. Nothing is read or written, so the only effect is an exception
        /// when the file cannot be opened that way. A null, empty or missing path returns without
        /// doing anything.
        /// </summary>
        private void FileIsOpenWhenThisExists(string fileName)
        {
            if (string.IsNullOrEmpty(fileName)) { return; }

            //上書き保存する場合、ファイルが存在していたら
            if (File.Exists(fileName))
            {
                // An exception from the FileStream constructor leaves this method before Close,
                // and it reaches the caller.
                FileStream fileStrem;
                //書き込みでファイルを開く
                fileStrem = new System.IO.FileStream(
                    fileName,
                    System.IO.FileMode.Open,
                    System.IO.FileAccess.ReadWrite,
                    System.IO.FileShare.Read);
                fileStrem.Close();
            }
        }

        /// <summary>
        /// Returns the chosen full path, or null when the user cancels. The dialog is shown
        /// repeatedly while dResult stays DialogResult.None. Each validation step below either
        /// passes OK on to the next, sets None to re-show the dialog, or sets Cancel to give up.
        /// allowToOverride false forbids choosing the project's current FilePath.
        /// </summary>
        private string ShowProjectSaveFileDialog(string filter, string defaultDocumentFolder, string initialDirectory, bool allowToOverride)
        {
            string selectedPath;
            using (var dialog = new SaveFileDialog())
            {
                string filenameWitoutExtension;
                // A project that was already saved offers its display name and the given initial
                // directory, but only if that directory exists. An unsaved project gets a
                // generated name and no directory.
                if (this.IsSaved)
                {
                    filenameWitoutExtension = this.DisplayName;
                    if (Directory.Exists(initialDirectory))
                    {
                        dialog.InitialDirectory = initialDirectory;
                    }
                    else { dialog.InitialDirectory = string.Empty; }
                }
                else
                {
                    // The generated name appends the month, day, hour and minute in parentheses.
                    // It uses InvariantCulture and hyphens, which keep the name free of the colons
                    // that Windows file names cannot contain.
                    filenameWitoutExtension = ObjectStrings.Project + System.DateTime.Now.ToString("(MM-dd HH-mm)", System.Globalization.CultureInfo.InvariantCulture);
                    dialog.InitialDirectory = string.Empty;
                }

                dialog.FileName = filenameWitoutExtension;
                dialog.Filter = filter;
                dialog.Title = DisplayString.TitleSaveProjectFile;

                // When no usable directory is set, the folder under Personal (My Documents) is
                // used and created if missing. Path.Combine returns defaultDocumentFolder
                // unchanged if it is already an absolute path.
                if (string.IsNullOrEmpty(dialog.InitialDirectory))
                {
                    string docments = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal);

                    // 相対パスから絶対パスを取得
                    string defaultDocumentFolderAbs
                        = System.IO.Path.Combine(docments, defaultDocumentFolder);

                    //　相対パスのディレクトリが存在しなかったら作る
                    if (!Directory.Exists(defaultDocumentFolderAbs))
                    {
                        Directory.CreateDirectory(defaultDocumentFolderAbs);
                    }

                    dialog.InitialDirectory = defaultDocumentFolderAbs;
                }

                // RestoreDirectory makes the dialog put back the process's current directory after
                // it closes.
                dialog.RestoreDirectory = true;

                DialogResult dResult = DialogResult.None;
                // Any outcome other than None ends the loop. ShowDialog's Cancel ends it directly,
                // as does a Cancel from the folder-overwrite confirmation.
                while (dResult == DialogResult.None)
                {
                    try
                    {
                        // Before each showing, the dialog reopens in the folder of the last chosen
                        // file, so a retry after a warning starts where the user was.
                        var currentPath = dialog.FileName;
                        var newDirectory = System.IO.Path.GetDirectoryName(currentPath);
                        if (!string.IsNullOrEmpty(newDirectory))
                        {
                            dialog.InitialDirectory = newDirectory;
                        }
                    }
                    catch
                    {
                        // Path.GetDirectoryName throws on some malformed names. When that happens,
                        // the file name is reset to the default so the dialog can still be shown.
                        dialog.FileName = filenameWitoutExtension;
                    }

                    dResult = dialog.ShowDialog();
                    if (dResult == DialogResult.OK)
                    {
                        try
                        {
                            // The selected extension is added first, so the length check sees the
                            // final file name. A too-long path shows a warning and sets None,
                            // which re-opens the dialog.
                            PathUtils.AddSelectedExtensionToSaveFileDialog(dialog);
                            CheckProjectPathLength(dialog.FileName);
                        }
                        catch (PathTooLongException ex)
                        {
                            MessageBox.Show(ex.Message, LibraryConfiguration.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            dResult = DialogResult.None;
                        }
                    }

                    // The current-path test runs only when overwriting the project's own file is
                    // disallowed, which is when the printer was changed. A project without a
                    // FilePath skips it.
                    if (dResult == DialogResult.OK && !allowToOverride)
                    {
                        var path = this.FilePath;
                        if (!string.IsNullOrEmpty(path))
                        {
                            int result = string.Compare(path, dialog.FileName, StringComparison.OrdinalIgnoreCase);
                            if (result == 0)
                            {
                                var region_result = MessageBox.Show(ErrorMessage.UnauthorizedOverwriteError, LibraryConfiguration.Default.ApplicationTitle, MessageBoxButtons.OKCancel, MessageBoxIcon.Warning);
                                if (region_result == DialogResult.OK)
                                {
                                    // OK on this warning means "choose again", so the dialog
                                    // re-opens. Cancel abandons the save altogether.
                                    dResult = DialogResult.None;
                                }
                                else
                                {
                                    dResult = DialogResult.Cancel;
                                }
                            }
                        }
                    }

                    if (dResult == DialogResult.OK)
                    {
                        // READONLYのフラグだけは見ないと上書きができない
                        var fileInfo = new FileInfo(dialog.FileName);
                        // Only the ReadOnly attribute is checked. Other access problems on an
                        // existing file are not detected here and surface later, for example in
                        // FileIsOpenWhenThisExists.
                        if (fileInfo.Exists && (fileInfo.Attributes & System.IO.FileAttributes.ReadOnly) == System.IO.FileAttributes.ReadOnly)
                        {
                            var region_result = MessageBox.Show(ErrorMessage.UnauthorizedAccessError, LibraryConfiguration.Default.ApplicationTitle, MessageBoxButtons.OKCancel, MessageBoxIcon.Warning);
                            if (region_result == DialogResult.OK)
                            {
                                dResult = DialogResult.None;
                            }
                            else
                            {
                                dResult = DialogResult.Cancel;
                            }
                        }
                    }

                    if (dResult == DialogResult.OK)
                    {
                        var extension = System.IO.Path.GetExtension(dialog.FileName);
                        int result;
                        // Choosing the plain project extension (the one PathUtils gives for this
                        // project kind) asks for confirmation of a non-archive save.
                        result = string.Compare(extension, PathUtils.Default.ProjectExtension(IsPresetTableProject), StringComparison.OrdinalIgnoreCase);
                        if (result == 0)
                        {
                            string message = MessageString.NonArchiveProjectConfirmation;

                            dResult = MessageBox.Show(message, LibraryConfiguration.Default.ApplicationTitle, MessageBoxButtons.OKCancel, MessageBoxIcon.Warning);
                            if (dResult != DialogResult.OK)
                            {
                                // Declining the non-archive confirmation does not cancel the save.
                                // It sets None, so the dialog opens again.
                                dResult = DialogResult.None;
                            }
                        }
                    }

                    if (dResult == DialogResult.OK)
                    {
                        var extension = System.IO.Path.GetExtension(dialog.FileName);
                        int result = string.Compare(extension, PathUtils.Default.ProjectExtension(IsPresetTableProject), StringComparison.OrdinalIgnoreCase);
                        if (result == 0)
                        {
                            // 同じフォルダにプロジェクトファイルが存在しているかを確認する
                            string fName = Path.GetFileNameWithoutExtension(dialog.FileName);
                            string fDir = Path.GetDirectoryName(dialog.FileName);
                            string flderName = GetProjectFolderName(fName);
                            string flderPath = Path.Combine(fDir, flderName);

                            // This warning is shown only when the chosen project file does not
                            // exist but its data folder does. For example, "D:\w\Shop" plus the
                            // project extension, with no such file but an existing
                            // "D:\w\Shop.files", triggers it.
                            if ((!File.Exists(dialog.FileName)) && Directory.Exists(flderPath))
                            {
                                var mes = string.Format(System.Globalization.CultureInfo.InvariantCulture, MessageString.ConfirmationOverwriteProjectFolder, flderPath);
                                // Button2 (Cancel) is the default, and the box's result becomes
                                // dResult directly. Cancel therefore ends the loop with no path,
                                // and OK accepts the path.
                                dResult = MessageBox.Show(mes, LibraryConfiguration.Default.ApplicationTitle, MessageBoxButtons.OKCancel, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2);
                            }
                        }
                    }
                }

                // Only an OK result yields a path. A Cancel or other non-None result returns null,
                // which SaveAll treats as cancellation.
                if (dResult == DialogResult.OK)
                {
                    selectedPath = dialog.FileName;
                }
                else
                {
                    selectedPath = null;
                }
            }

            return selectedPath;
        }

        /// <summary>
        /// Checks worst-case path lengths for a candidate project file. The file name, extension
        /// included, is always checked against ProjectArchive.TemporaryDirectory. The chosen
        /// directory is checked as well, but only when the extension is the plain project
        /// extension.
        /// </summary>
        public void CheckProjectPathLength(string projectFilePath)
        {
            var fileName = System.IO.Path.GetFileName(projectFilePath);
            var extension = System.IO.Path.GetExtension(projectFilePath);
            string directory;

            // The temporary directory is checked first, so a path that would be too long there
            // fails even if the target folder is short.
            String projectdir = ProjectArchive.TemporaryDirectory;
            CheckProjectPathLength(projectdir, fileName);

            int result = string.Compare(extension, PathUtils.Default.ProjectExtension(IsPresetTableProject), StringComparison.OrdinalIgnoreCase);
            if (result == 0)
            {
                // 一時ディレクトリとディレクトリが異なる可能性がある為、保存先のディレクトリ側もテストする
                directory = System.IO.Path.GetDirectoryName(projectFilePath);
                CheckProjectPathLength(directory, fileName);
            }
        }

        /// <summary>
        /// The name is built from projectFileName with its extension removed. Each check appends a
        /// relative path assembled from the longest names the device allows. Every letter in a name
        /// is the same placeholder letter, and indexed names take the "#0000_" form. For example,
        /// with FormatNameLengthMax 3, a layout menu name is "#0000_lll". Device limits come from
        /// InputDeviceInfo, and preset table and firmware data come from mPresetTable and
        /// mFirmware.
        /// </summary>
        public void CheckProjectPathLength(string directory, string projectFileName)
        {
            PrinterInfo printerInfo = PrinterInfo;
            InputDeviceInfo deviceInfo = InputDeviceInfo;

            var isPresetTable = IsPresetTableProject;

            var pathUtil = PathUtils.Default;
            var projectName = System.IO.Path.GetFileNameWithoutExtension(projectFileName);

            // Preset table projects check the preset table file, when one exists, and a template
            // file under the preset layout folder. Other projects check group template, layout and
            // preset files instead.
            if (isPresetTable)
            {
                if (mPresetTable != null)
                {
                    //+プリセットテーブル
                    //+相対パス
                    var presetRelativeDirectory = ProjectPresetTable.GetDefaultRelativeDirectoryPath(projectName);
                    //++ファイル名
                    var presetFileName = System.IO.Path.Combine(presetRelativeDirectory, mPresetTable.FileName) + pathUtil.PresetTableExtension(isPresetTable);
                    //+チェック
                    PathUtils.CheckPathLength(System.IO.Path.Combine(directory, presetFileName));
                }
                //+レイアウト
                //+相対パス
                var formatInfo = deviceInfo.FormatInfo;
                int formatNameLength = formatInfo.FormatNameLengthMax;
                // A layout name as long as the device format name limit stands in for the longest
                // possible layout folder name.
                string layoutName = new string('l', formatNameLength);

                System.Globalization.CultureInfo ci = System.Globalization.CultureInfo.InvariantCulture;
                string layoutMenuName = string.Format(ci, "#{0:D4}_{1}", 0, layoutName);
                //+相対パス
                var layoutRelativeDirectory = ProjectPresetLayout.GetDefaultRelativeDirectoryPath(projectName);

                //+ファイル名
                var layoutDirectoryName = System.IO.Path.Combine(layoutRelativeDirectory, layoutName);

                //+テンプレートファイル名
                var templateFileName = layoutDirectoryName + pathUtil.TemplateExtension(isPresetTable);
                //+チェック
                var tempFilePath = System.IO.Path.Combine(directory, templateFileName);
                PathUtils.CheckPathLength(tempFilePath);
            }
            else
            {
                var formatInfo = deviceInfo.FormatInfo;
                //+グループ
                int groupNameLength = formatInfo.FormatNameLengthMax;
                // The group, menu and preset names all take their length from the same
                // FormatNameLengthMax.
                string groupName = new string('g', groupNameLength);

                var menuFormatInfo = deviceInfo.FormatInfo;
                int menuFormatNameLength = menuFormatInfo.FormatNameLengthMax;
                string menuName = new string('l', menuFormatNameLength);

                System.Globalization.CultureInfo ci = System.Globalization.CultureInfo.InvariantCulture;
                // The "#{0:D4}_{1}" format pads the index to four digits, so index 0 gives the
                // prefix "#0000_" in front of the name.
                string layoutMenuName = string.Format(ci, "#{0:D4}_{1}", 0, menuName);

                // グループ相対パス
                var groupRelativeDirectory = ProjectLayout.GetDefaultRelativeDirectoryPath(projectName, groupName);
                // テンプレートファイル名
                var templateFileName = System.IO.Path.Combine(groupRelativeDirectory, menuName) + pathUtil.TemplateExtension(isPresetTable);
                // レイアウトファイル名
                var layoutFileName = System.IO.Path.Combine(groupRelativeDirectory, layoutMenuName) + pathUtil.LayoutExtension(isPresetTable);
                // チェック
                PathUtils.CheckPathLength(System.IO.Path.Combine(directory, templateFileName));
                // Both the template path and the "#0000_"-prefixed layout path are checked,
                // because the prefix makes the layout file name longer than the template name.
                PathUtils.CheckPathLength(System.IO.Path.Combine(directory, layoutFileName));

                var presetInfo = deviceInfo.FormatInfo;
                int presetNameLength = presetInfo.FormatNameLengthMax;
                string presetName = new string('p', presetNameLength);

                // プリセット相対パス
                var presetRelativeDirectory = System.IO.Path.Combine(groupRelativeDirectory, ProjectPreset.GetDefaultRelativeDirectoryPath(menuName));
                // The preset folder is nested inside the group folder under the menu name, which
                // makes this the deepest path checked in this branch.
                var presetFileName = System.IO.Path.Combine(presetRelativeDirectory, presetName) + pathUtil.PresetExtension(isPresetTable);
                // チェック
                PathUtils.CheckPathLength(System.IO.Path.Combine(directory, presetFileName));
            }

            //+テーブル
            // +相対パス
            var tableInfo = deviceInfo.TableInfo;
            int entryMaxNameLength = tableInfo.EntryTableNameLengthMax;
            int userTableNameLength = tableInfo.UserTableNameLengthMax;
            // Item tables and user tables share one folder, so the longer of the two name limits
            // is used. For example, limits of 8 and 12 give a 12-character name.
            int tableNameLength = Math.Max(entryMaxNameLength, userTableNameLength);
            string tableName = new string('t', tableNameLength);

            System.Globalization.CultureInfo ci2 = System.Globalization.CultureInfo.InvariantCulture;
            string tableMenuName = string.Format(ci2, "#{0:D4}_{1}", 0, tableName);
            var tableRelativeDirectory = ProjectTable.GetDefaultRelativeDirectoryPath(projectName);

            // ファイル名
            string graphicSuffix = string.Empty;

            // 商品テーブル
            string tableFileName = System.IO.Path.Combine(tableRelativeDirectory, tableMenuName) + pathUtil.StringTableExtension(isPresetTable);
            // チェック
            PathUtils.CheckPathLength(System.IO.Path.Combine(directory, tableFileName));

            // グラフィックテーブル
            int graphicTableNameLength = tableInfo.GraphicTableNameLengthMax;
            // Graphic tables have their own name limit but use the same table folder.
            string graphicTableName = new string('t', graphicTableNameLength);
            System.Globalization.CultureInfo ci3 = System.Globalization.CultureInfo.InvariantCulture;
            string graphicTableMenuName = string.Format(ci3, "#{0:D4}_{1}", 0, graphicTableName);
            var graphicTableRelativeDirectory = ProjectTable.GetDefaultRelativeDirectoryPath(projectName);
            var graphicTableDirectoryName = System.IO.Path.Combine(graphicTableRelativeDirectory, graphicTableMenuName) + pathUtil.GraphicTableExtension(isPresetTable);
            PathUtils.CheckPathLength(System.IO.Path.Combine(directory, graphicTableDirectoryName));

            //+グラフィック
            // +相対パス
            var gmFormatInfo = deviceInfo.FormatInfo;
            int gmFormatNameLength = gmFormatInfo.FormatNameLengthMax;
            string  gmenuName = new string('g', gmFormatNameLength);

            System.Globalization.CultureInfo ci4 = System.Globalization.CultureInfo.InvariantCulture;
            string graphicMenuName = string.Format(ci4, "#{0:D4}_{1}", 0, gmenuName);
            var graphicRelativeDirectory = ProjectGraphic.GetDefaultRelativeDirectoryPath(projectName);

            // +ファイル名
            string graphicFileName = System.IO.Path.Combine(graphicRelativeDirectory, graphicMenuName) + pathUtil.GraphicExtension;
            PathUtils.CheckPathLength(System.IO.Path.Combine(directory, graphicFileName));

            //+外字
            // +相対パス
            var exFormatInfo = deviceInfo.FormatInfo;
            int exFormatNameLength = exFormatInfo.FormatNameLengthMax;
            string exMenuName = new string('e', exFormatNameLength);

            System.Globalization.CultureInfo ci6 = System.Globalization.CultureInfo.InvariantCulture;
            string exName = string.Format(ci6, "#{0:D4}_{1}", 0, exMenuName);
            var exRelativeDirectory = ProjectExChar.GetDefaultRelativeDirectoryPath(projectName);
            var exDirectoryName = System.IO.Path.Combine(exRelativeDirectory, exName);
            //+ファイル名
            string exSuffix = DalleTro.Elements.ExChar.GetFileNameSuffix(new System.Drawing.Size(99, 99));
            // The external character file name adds the suffix generated for a 99 by 99 size
            // between the name and the extension.
            string exFileName = System.IO.Path.Combine(exDirectoryName, exMenuName + exSuffix) + pathUtil.ExCharExtension(isPresetTable);
            PathUtils.CheckPathLength(System.IO.Path.Combine(directory, exFileName));

            //+アプリケーション
            //+相対パス
            var iFormatInfo = deviceInfo.FormatInfo;
            int iFormatNameLength =iFormatInfo.FormatNameLengthMax;
            // Only the folder path is checked for internal application data, without a file name
            // inside it.
            string internalName = new string('i', iFormatNameLength);

            var internalRelativeDirectory = ProjectInternal.GetDefaultRelativeDirectoryPath(projectName);

            //+ファイル名
            var internalFolder = System.IO.Path.Combine(internalRelativeDirectory, internalName);
            //+チェック
            PathUtils.CheckPathLength(System.IO.Path.Combine(directory, internalFolder));

            //+FWE
            if (mFirmware != null)
            {
                //+ルートパス
                var routeFolder = ProjectFirmware.GetDefaultRelativeDirectoryPath(projectName);
                // Each firmware file name is combined with the firmware folder under the project
                // data folder.
                foreach (var item in mFirmware.Files)
                {
                    PathUtils.CheckPathLength(System.IO.Path.Combine(routeFolder, item));
                }
            }

            //+コマンドファイル
            //+ルートパス
            var rootCommandFolder = System.IO.Path.Combine(Project.GetProjectFolderName(projectName), PathUtils.CommandFolder);
            // グループ
            {
                //+コマンドフォルダ
                var commandFolder = deviceInfo.CommandDataDirectory;
                {
                    //+プリセットテーブル用
                    if (isPresetTable)
                    {
                        //+定義ファイル
                        var resultEntreFiles = DalleTro.CommandBuilder.CommandOutputPresetTable.GetAllPresetTableDefinitionFiles(rootCommandFolder, commandFolder);
                        // Command files sit under "<project>.files" in PathUtils.CommandFolder and
                        // then the device's command data directory. Definition, header and data
                        // files for preset tables are each checked in turn.
                        foreach (var resultFile in resultEntreFiles)
                        {
                            var filePath = System.IO.Path.Combine(directory, resultFile);
                            PathUtils.CheckPathLength(filePath);
                        }
                        //+ヘッダファイル
                        var headerEntreFiles = DalleTro.CommandBuilder.CommandOutputPresetTable.GetAllPresetTableHeaderFiles(rootCommandFolder, commandFolder);
                        foreach (var resultFile in headerEntreFiles)
                        {
                            var filePath = System.IO.Path.Combine(directory, resultFile);
                            PathUtils.CheckPathLength(filePath);
                        }
                        //+データファイル
                        var resultFiles = DalleTro.CommandBuilder.CommandOutputPresetTable.GetAllPresetTableDataFiles(rootCommandFolder, commandFolder);
                        foreach (var resultFile in resultFiles)
                        {
                            var filePath = System.IO.Path.Combine(directory, resultFile);
                            PathUtils.CheckPathLength(filePath);
                        }
                    }
                    // レイアウト
                    {
                        //+レイアウト
                        //+プリントフォーマット番号
                        int formatNo = deviceInfo.FormatInfo.PrintFormatNoMax;
                        //+フォーマット形式
                        var isXml = deviceInfo.FormatInfo.OutputFormat == CommandOutputFormatTypes.Xml;
                        //+プリントフォーマットファイル
                        var printFormatFileName = DalleTro.CommandBuilder.CommandOutputLayout.GetOutputFile(rootCommandFolder, commandFolder, formatNo, isPresetTable, isXml);
                        //+ファイルパスを保持
                        var printFormatFilePath = System.IO.Path.Combine(directory, printFormatFileName);
                        //+チェック
                        PathUtils.CheckPathLength(printFormatFilePath);
                    }
                    //+コマンドファイル
                    //+プリセットテーブル共通
                    //+商品検索インデックス
                    if (deviceInfo.FunctionInfo.IsAvailableNameSearch)
                    {
                        //+ファイル名
                        var resultFiles = DalleTro.CommandBuilder.CommandOutputSearchIndex.GetAllSearchNameIndexFiles(rootCommandFolder, commandFolder, isPresetTable);
                        // The name search index files are checked only when the device supports
                        // name search. Barcode index files likewise depend on barcode search
                        // support.
                        foreach (var resultFile in resultFiles)
                        {
                            var filePath = System.IO.Path.Combine(directory, resultFile);
                            PathUtils.CheckPathLength(filePath);
                        }
                    }
                    //+バーコード検索インデックス
                    if (deviceInfo.FunctionInfo.IsAvailableBarcodeSearch)
                    {
                        //+ファイル名
                        var resultFiles = DalleTro.CommandBuilder.CommandOutputSearchIndex.GetAllSearchBarcodeIndexFiles(rootCommandFolder, commandFolder, isPresetTable);
                        foreach (var resultFile in resultFiles)
                        {
                            var filePath = System.IO.Path.Combine(directory, resultFile);
                            PathUtils.CheckPathLength(filePath);
                        }
                    }

                    //+商品テーブル
                    //+エントリーテーブル
                    int entryCount = tableInfo.EntryMax;
                    // Entry table files are checked only for a positive EntryMax. A device with no
                    // entries skips this.
                    if (entryCount > 0)
                    {
                        var resultFiles = DalleTro.CommandBuilder.CommandOutputTable.GetAllFiles(rootCommandFolder, commandFolder, entryCount, deviceInfo);
                        foreach (var resultFile in resultFiles)
                        {
                            var filePath = System.IO.Path.Combine(directory, resultFile);
                            PathUtils.CheckPathLength(filePath);
                        }
                    }
                    //+ユーザーテーブル
                    foreach (var userTable in tableInfo.UserTables)
                    {
                        var tableColumns = userTable.TableColumns;
                        // A user table is identified by the No of its first column. Tables without
                        // columns have no command files to check.
                        if (tableColumns.Count > 0)
                        {
                            var resultFiles = DalleTro.CommandBuilder.CommandOutputTable.GetAllFiles(rootCommandFolder, commandFolder, tableColumns[0].No, deviceInfo);
                            foreach (var resultFile in resultFiles)
                            {
                                var filePath = System.IO.Path.Combine(directory, resultFile);
                                PathUtils.CheckPathLength(filePath);
                            }
                        }
                    }
                    //+グラフィックテーブル
                    foreach (var graphicTable in tableInfo.GraphicTables)
                    {
                        // Graphic table files are looked up by each graphic table's own No.
                        // Separate graphic output files are then checked with print format number
                        // 0.
                        var resultFiles = DalleTro.CommandBuilder.CommandOutputTable.GetAllFiles(rootCommandFolder, commandFolder, graphicTable.No, deviceInfo);
                        foreach (var resultFile in resultFiles)
                        {
                            var filePath = System.IO.Path.Combine(directory, resultFile);
                            PathUtils.CheckPathLength(filePath);
                        }
                    }

                    //+グラフィックファイル
                    //+プリントフォーマット番号0固定
                    foreach (var graphicTable in tableInfo.GraphicTables)
                    {
                        //+ファイル名
                        var resultFile = DalleTro.CommandBuilder.CommandOutputTableGraphic.GetOutputFile(rootCommandFolder, commandFolder, 0, graphicTable);
                        //+ファイルパスを保持
                        var filePath = System.IO.Path.Combine(directory, resultFile);
                        //+チェック
                        PathUtils.CheckPathLength(filePath);
                    }

                    //+通貨ファイル
                    //+外字を用いたカスタムを利用する場合
                    if (deviceInfo.PriceItemInfo.SymbolType == DalleTro.PrinterInfos.CurrencySymbolTypes.Optional)
                    {
                        //+外字の固定値（最終外字に出力するため）
                        var resultFile =DalleTro.CommandBuilder.CommandOutputCurrencySymbol.GetOutputFilePathName(rootCommandFolder, commandFolder, 1);
                        //+ファイルパスを保持
                        var filePath = System.IO.Path.Combine(directory, resultFile);
                        //+チェック
                        PathUtils.CheckPathLength(filePath);
                    }
                }
            }

            //+コマンドリスト
            {
                //+プリセットテーブル用
                if (isPresetTable)
                {
                    //+ファイルリストファイル名
                    var commandFileListInfoPath = System.IO.Path.Combine(rootCommandFolder, deviceInfo.CommandFileListInfoPath);
                    // The command file list exists only for preset table projects. The metadata
                    // and list files below apply to both kinds.
                    var fiterFilePath = System.IO.Path.Combine(directory, commandFileListInfoPath);

                    //+チェック
                    PathUtils.CheckPathLength(fiterFilePath);
                }
                //+プリセットテーブル、商品登録共通
                {
                    //+メタデータファイル名
                    var commandMetaDataPath = System.IO.Path.Combine(rootCommandFolder, deviceInfo.CommandMetaInfoPath);
                    var commandMetaFilePath = System.IO.Path.Combine(directory, commandMetaDataPath);

                    //+チェック
                    PathUtils.CheckPathLength(commandMetaFilePath);

                    //+レイアウトリストファイル名
                    var commandLayoutListPath = System.IO.Path.Combine(rootCommandFolder, "OutputLayoutList.xml");
                    // The layout, table and graphic table list file names are fixed and sit
                    // directly in the command root folder.
                    var commandLayoutListFilePath = System.IO.Path.Combine(directory, commandLayoutListPath);

                    //+チェック
                    PathUtils.CheckPathLength(commandLayoutListFilePath);

                    //+商品テーブルリストファイル名
                    var commandTableListPath = System.IO.Path.Combine(rootCommandFolder, "OutputTableList.xml");
                    var commandTableListFilePath = System.IO.Path.Combine(directory, commandTableListPath);

                    //+チェック
                    PathUtils.CheckPathLength(commandTableListFilePath);

                    //+グラフィックテーブルリストファイル名
                    var commandTableGraphicListPath = System.IO.Path.Combine(rootCommandFolder, "OutputTableGraphicList.xml");
                    var commandTableGraphicListFilePath = System.IO.Path.Combine(directory, commandTableGraphicListPath);

                    //+チェック
                    PathUtils.CheckPathLength(commandTableGraphicListFilePath);

                    //+通貨記号リストが必要か確認し
                    if (deviceInfo.PriceItemInfo.SymbolType == DalleTro.PrinterInfos.CurrencySymbolTypes.Optional)
                    {
                        //+通貨記号リストファイル名
                        var commandCurrencyListPath = System.IO.Path.Combine(rootCommandFolder, "OutputCurrencySymbolList.xml");
                        var commandCurrencyListFilePath = System.IO.Path.Combine(directory, commandCurrencyListPath);

                        //+チェック
                        PathUtils.CheckPathLength(commandCurrencyListFilePath);
                    }
                    //+ファームウエアがあるか確認
                    if (mFirmware != null)
                    {
                        // コマンドリスト格納フォルダ名
                        var commandFirmwarePath = System.IO.Path.Combine(rootCommandFolder, deviceInfo.FirmwareDirectory);
                        //+２つのアップデートファイルすべて
                        foreach (var item in mFirmware.Files)
                        {
                            //+ファームウエアファイルパス
                            var commandFirmwareFilePath = System.IO.Path.Combine(commandFirmwarePath, item);
                            // Every firmware file is checked again inside the device's firmware
                            // folder under the command root.
                            var commandFirmwareFile = System.IO.Path.Combine(directory, commandFirmwareFilePath);

                            //+チェック
                            PathUtils.CheckPathLength(commandFirmwareFile);
                        }
                    }
                }
            }
        }

        #endregion
    }
}
