/*
 * Keeps the MDI main frame in step with the open project. It creates, opens and closes the
 * project, opens each kind of project item in its design window or modal dialog, and afterwards
 * refreshes the title, menus, toolbars, property windows and project window. Most actions read
 * ActiveProject and finish by calling Update methods; UpdateAllMenus runs whenever the project
 * itself changes. Layout design windows are MDI children, found by scanning MdiChildren and wired
 * to the frame's handlers when they are created. The last region rewrites a layout's fields after
 * the input device loses or changes a feature, and saves the layout only if it had been saved
 * before.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Windows.Forms;
using DalleTro;
using DalleTro.Elements;
using DalleTro.Finder;
using DalleTro.PrinterInfos;
using DalleTro.Projects;
using SylaRio.Events;
using SylaRio.Language;
using WeifenLuo.WinFormsUI.Docking;
using LayoutSettings = DalleTro.Elements.LayoutSettings;

namespace SylaRio
{
    /// <summary>
    /// MDIメインフレームクラス (プロジェクトの開閉、各ウィンドウとダイアログの表示、メニューの更新)。
    /// </summary>
    public partial class MdiMainFrame : Form, IProgress
    {
        #region 定数
        /// <summary>
        /// 収容先マスタ テーブルの番号 (収容先マスタ用の編集画面で開く)
        /// </summary>
        private const int ContainerMasterTableNo = 94;
        #endregion

        #region プロパティ
        /// <summary>
        /// [新規作成]-[プロジェクト] コマンドの表示文字列
        /// </summary>
        internal string NewProjectCommandText
        {
            get { return this.toolStripMenuItemMenuAddNewProject.Text; }
        }

        /// <summary>
        /// [開く] コマンドの表示文字列
        /// </summary>
        internal string OpenProjectCommandText
        {
            get { return this.toolStripMenuItemOpenProject.Text; }
        }
        #endregion

        #region ウィンドウとメニューの更新
        /// <summary>
        /// ウィンドウのタイトルを、アプリケーションのタイトルと開いているプロジェクトの名前にします。
        /// </summary>
        public void UpdateWindowTitle()
        {
            // The title falls back to the settings title alone when no name is found, for example
            // with no project open or with an empty display name.
            string title = Properties.Settings.Default.ApplicationTitle;
            Project project = this.mProject;
            string name = null;
            // The ProjectNoSave test comes first because that project is named after the file it
            // opened. A path ending in "sample" gives "sample - AppTitle". A null project fails
            // both tests and leaves name null.
            if (project is ProjectNoSave)
            {
                name = Path.GetFileName(((ProjectNoSave)project).ItemFilePath);
            }
            else if (project != null)
            {
                name = project.DisplayName;
            }
            this.Text = string.IsNullOrEmpty(name) ? title : name + " - " + title;
        }

        /// <summary>
        /// ファイル メニューと標準ツールバーの表示と有効状態を更新します。
        /// </summary>
        public void UpdateFileMenu()
        {
            Project project = this.ActiveProject;
            // The finder is built even when project is null. Its IsStandardProject result gates
            // most of the commands below, including Save, Save As, settings, dump and data output.
            bool isStandardProject = new ProjectItemFinder(project).IsStandardProject;
            // Adding and converting need a writable project: it must be non-null, not read-only,
            // and not owned by another application.
            bool writable = (project != null) && !project.ReadOnly && !project.IsBelongingToOtherApp;
            InputDeviceInfo inputDeviceInfo = (project == null) ? null : project.InputDeviceInfo;
            ProjectLayout activeLayout = this.ActiveLayout;

            // 新規作成 (表示はプロジェクト ウィンドウと同じ条件)
            ProjectWindow projectWindow = this.mProjectWindow;
            // These Can flags are read from the project window, so the menu and toolbar offer the
            // same add commands as that window. mProjectWindow is dereferenced without a check, so
            // it must exist before this method runs.
            bool canAddPresetLayout = projectWindow.CanAddPresetLayout;
            bool canAddGroup = projectWindow.CanAddGroup;
            bool isCategorySupported = (project != null) && project.IsCategorySupported;
            bool canAddTemplate = projectWindow.CanAddTemplate;
            bool canAddPresetData = projectWindow.CanAddPresetData;
            bool canAddLayout = projectWindow.CanAddLayout;
            bool canAddTable = projectWindow.CanAddTable;
            bool canAddGraphicTable = projectWindow.CanAddGraphicTable;
            bool canAddGraphic = projectWindow.CanAddGraphic;
            bool canAddExChar = projectWindow.CanAddExChar;
            bool canAddInternal = projectWindow.CanAddInternal;
            // Visibility and enablement are separate. An add command can be visible, because its
            // Can flag holds, yet greyed out because the project is not standard or not writable.
            bool addEnabled = isStandardProject && writable;
            // project is dereferenced only when addEnabled is true, which requires writable and so
            // a non-null project. A project with zero templates keeps preset data disabled.
            bool presetDataEnabled = addEnabled && (project.Templates.Count > 0);

            SetAddNewItem(this.toolStripMenuItemMenuAddNewPresetLayout, this.toolStripMenuItemToolAddNewPresetLayout, canAddPresetLayout, addEnabled);
            // Groups and folders share CanAddGroup. The project's category support decides which
            // of the two is shown, so at most one of the pair is visible.
            SetAddNewItem(this.toolStripMenuItemMenuAddNewGroup, this.toolStripMenuItemToolAddNewGroup, canAddGroup && !isCategorySupported, addEnabled);
            SetAddNewItem(this.toolStripMenuItemMenuAddNewFolder, this.toolStripMenuItemToolAddNewFolder, canAddGroup && isCategorySupported, addEnabled);
            SetAddNewItem(this.toolStripMenuItemMenuAddNewTemplate, this.toolStripMenuItemToolAddNewTemplate, canAddTemplate, addEnabled);
            SetAddNewItem(this.toolStripMenuItemMenuAddNewPresetData, this.toolStripMenuItemToolAddNewPresetData, canAddPresetData, presetDataEnabled);
            SetAddNewItem(this.toolStripMenuItemMenuAddNewLayout, this.toolStripMenuItemToolAddNewLayout, canAddLayout, addEnabled);
            SetAddNewItem(this.toolStripMenuItemMenuAddNewTable, this.toolStripMenuItemToolAddNewTable, canAddTable, addEnabled);
            SetAddNewItem(this.toolStripMenuItemMenuAddNewGraphicTable, this.toolStripMenuItemToolAddNewGraphicTable, canAddGraphicTable, addEnabled);
            SetAddNewItem(this.toolStripMenuItemMenuAddNewGraphic, this.toolStripMenuItemToolAddNewGraphic, canAddGraphic, addEnabled);
            SetAddNewItem(this.toolStripMenuItemMenuAddNewExChar, this.toolStripMenuItemToolAddNewExChar, canAddExChar, addEnabled);
            SetAddNewItem(this.toolStripMenuItemMenuAddNewInternal, this.toolStripMenuItemToolAddNewInternal, canAddInternal, addEnabled);
            // The separators after the add items are shown only when at least one of these flags
            // is set. Otherwise they are hidden along with the items.
            bool anyItem = canAddPresetLayout || canAddGroup || canAddTemplate || canAddLayout || canAddTable || canAddGraphicTable || canAddGraphic || canAddExChar || canAddInternal;
            this.toolStripSeparatorMenuAddNew1.Visible = anyItem;
            this.toolStripSeparatorToolAddNew1.Visible = anyItem;

            // 開く・閉じる・保存
            this.toolStripMenuItemCloseProject.Enabled = (project != null);
            // Unlike the add commands, Save ignores IsBelongingToOtherApp and needs only a
            // standard, non-read-only project. CloseProject shows its own warning for projects
            // owned by another application.
            bool saveEnabled = isStandardProject && !project.ReadOnly;
            this.toolStripMenuItemSaveProject.Enabled = saveEnabled;
            this.toolStripButtonSaveProject.Enabled = saveEnabled;
            this.toolStripMenuItemSaveProjectAs.Enabled = isStandardProject;

            // サンプル・ファイル・ファームウェアの追加
            this.toolStripMenuItemImportSample.Enabled = addEnabled;
            this.toolStripButtonImportSample.Enabled = addEnabled;
            this.toolStripMenuItemAddFile.Enabled = addEnabled;
            this.toolStripButtonAddFile.Enabled = addEnabled;
            // With no project device, the firmware command appears if any enabled device supports
            // firmware. Otherwise only the project's own device is asked.
            bool availableFirmware = (inputDeviceInfo == null) ? DeviceInfo.IsAvailableFirmwareOfEnabledDevices : inputDeviceInfo.IsAvailableFirmware;
            this.toolStripMenuItemAddFirmware.Visible = availableFirmware;
            this.toolStripMenuItemAddFirmware.Enabled = addEnabled && availableFirmware;

            // 設定
            this.toolStripMenuItemProjectSettings.Enabled = isStandardProject;
            this.toolStripMenuItemLayoutDefaultSettings.Enabled = isStandardProject;
            this.toolStripMenuItemLayoutSettings.Text = this.mLayoutSettingMenuBaseText;
            this.toolStripMenuItemLayoutSettings.Enabled = (activeLayout != null);

            // テンプレートへの変換 (発行レイアウトのみ)
            bool isIssueLayout = (activeLayout != null) && !(activeLayout is ProjectTemplate) && !(activeLayout is ProjectPresetLayout);
            bool availableTemplate = (inputDeviceInfo == null) ? DeviceInfo.IsAvailableTemplateOfEnabledDevices : inputDeviceInfo.IsAvailableTemplate;
            this.toolStripMenuItemConvertToTemplate.Visible = availableTemplate;
            // Conversion is enabled only when the command is visible, the project is standard and
            // writable, and the active layout is an issue layout.
            this.toolStripMenuItemConvertToTemplate.Enabled = isStandardProject && writable && isIssueLayout && availableTemplate;

            // プレビュー・テスト印刷 (テスト印刷できる機器ではまとめて表示する)
            bool availableTestPrint = (inputDeviceInfo != null) && (inputDeviceInfo.FunctionInfo.TestPrintSheetCountMax > 0);
            this.toolStripMenuItemPreviewTest.Text = availableTestPrint ? this.mTitlePreviewTestPrint : this.mTitlePreview;
            this.toolStripButtonPreviewTestPrint.ToolTipText = availableTestPrint ? this.mToolTipPreviewTestPrint : this.mToolTipPreview;
            // Preview is enabled for issue layouts whether or not test printing is available; only
            // the caption changes.
            bool previewEnabled = isIssueLayout;
            this.toolStripMenuItemPreviewTest.Enabled = previewEnabled;
            this.toolStripButtonPreviewTestPrint.Enabled = previewEnabled;

            // ダンプ・データ出力
            this.toolStripMenuItemDump.Enabled = isStandardProject;
            // At most one of the three output command pairs is visible, the one matching
            // DataOutputType. Any other value hides all six items, while enablement still follows
            // isStandardProject.
            CommandOutputType outputType = this.DataOutputType;
            bool outputGeneral = (outputType == CommandOutputType.General);
            bool outputSdCard = (outputType == CommandOutputType.SdCardOutput);
            bool outputUsb = (outputType == CommandOutputType.UsbDownload);
            this.toolStripMenuItemOutputCommand.Visible = outputGeneral;
            this.toolStripButtonOutputCommand.Visible = outputGeneral;
            this.toolStripMenuItemOutputCommandToSdCard.Visible = outputSdCard;
            this.toolStripButtonOutputCommandToSdCard.Visible = outputSdCard;
            this.toolStripMenuItemOutputCommandToUsb.Visible = outputUsb;
            this.toolStripButtonOutputCommandToUsb.Visible = outputUsb;
            this.toolStripMenuItemOutputCommand.Enabled = isStandardProject;
            this.toolStripButtonOutputCommand.Enabled = isStandardProject;
            this.toolStripMenuItemOutputCommandToSdCard.Enabled = isStandardProject;
            this.toolStripButtonOutputCommandToSdCard.Enabled = isStandardProject;
            this.toolStripMenuItemOutputCommandToUsb.Enabled = isStandardProject;
            this.toolStripButtonOutputCommandToUsb.Enabled = isStandardProject;
        }

        /// <summary>
        /// ファイル メニューとツールバーの新規作成の項目を設定します。
        /// </summary>
        private static void SetAddNewItem(ToolStripMenuItem menuItem, ToolStripMenuItem toolItem, bool visible, bool enabled)
        {
            // The menu item and its toolbar twin always receive the same two flags, so the two
            // cannot drift apart.
            menuItem.Visible = visible;
            menuItem.Enabled = enabled;
            toolItem.Visible = visible;
            toolItem.Enabled = enabled;
        }

        /// <summary>
        /// プロジェクト ウィンドウのツリーとリストを更新します。
        /// </summary>
        private void UpdateProjectWindow()
        {
            // Skips the refresh when the project window is absent or already disposed, so this can
            // be called at any point without a check.
            if (this.mProjectWindow != null && !this.mProjectWindow.IsDisposed)
            {
                this.mProjectWindow.UpdateView();
            }
        }

        /// <summary>
        /// プロジェクトを開いた・閉じたあとに、すべてのメニューを更新します。
        /// </summary>
        private void UpdateAllMenus()
        {
            // Each Update method reads the current project state itself, so callers set
            // ActiveProject first. Every caller in this code does so before calling.
            this.UpdateWindowTitle();
            this.UpdateFileMenu();
            this.UpdateEditMenu();
            this.UpdatePositionTool();
            this.UpdateFontTool();
            this.UpdateFaceAndAlignmentTool();
            this.UpdateViewMenu();
            this.UpdateLayoutObjectMenu();
            this.UpdateDataMenu();
            this.UpdateToolMenu();
            this.UpdateWindowMenu();
        }
        #endregion

        #region プロジェクトの作成・開く・閉じる
        /// <summary>
        /// [新規作成]-[プロジェクト] コマンドを実行します。作成したプロジェクトは ActiveProject になります。
        /// </summary>
        internal void AddNewProject()
        {
            // Runs the click handler with this as sender and empty arguments, so the command and
            // its menu item behave the same.
            this.AddNewProject_Click(this, EventArgs.Empty);
        }

        /// <summary>
        /// 新しく作成したプロジェクトをアクティブにします。
        /// </summary>
        public void CreateProject(Project project)
        {
            // 起動時のプロジェクト選択ダイアログで [新規作成] したプロジェクトは既にアクティブ
            bool created = this.ActiveProject != project;
            if (created)
            {
                this.ActiveProject = project;
            }
            this.SetActiveObjectForProperty(project);
            this.UpdateAllMenus();
            // 最初の項目: 新規作成ウィザードのプロジェクトの種類で選んだ [テンプレート | レイアウト] (Settings.DefaultLayout)
            if (created && !project.IsPresetTableProject)
            {
                if ((Properties.DefaultLayoutTypes)Properties.Settings.Default.DefaultLayout == Properties.DefaultLayoutTypes.Template)
                {
                    this.AddNewTemplate_Click(this, EventArgs.Empty);
                }
                else
                {
                    this.AddNewLayout_Click(this, EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// 開いたプロジェクトをアクティブにし、プロジェクトが使う機能のメニューを有効にします。
        /// </summary>
        public void OpenProject(Project project)
        {
            // ActiveProject is set before the Check methods run and before UpdateAllMenus rebuilds
            // the menus from it.
            this.ActiveProject = project;
            this.CheckUseExpandedFunctionMenu();
            this.CheckUseMediaDisplay();
            this.CheckUseAllPrinter();
            this.SetActiveObjectForProperty(project);
            this.UpdateAllMenus();
        }

        /// <summary>
        /// プロジェクトに属さないファイル (レイアウト、テーブルなど) を、保存しないプロジェクトで開きます。
        /// </summary>
        /// <param name="project">ファイルを開くプロジェクト</param>
        /// <param name="filePath">ファイルのパス</param>
        public void OpenProjectForProjectItemFile(Project project, string filePath)
        {
            // Only a ProjectNoSave records the item file path, which UpdateWindowTitle later uses
            // for the title. Other project types still load the file below.
            ProjectNoSave projectNoSave = project as ProjectNoSave;
            if (projectNoSave != null)
            {
                projectNoSave.ItemFilePath = filePath;
            }
            this.ActiveProject = project;

            // A preset table file is loaded into a new preset table of the project and opened
            // straight in its data entry dialog, without going through AddProjectItemFile.
            if (PathUtils.Default.GetReadableFileType(filePath) == PathUtils.FileTypes.PresetTable)
            {
                ProjectPresetTable presetTable = project.CreateLoadPresetTable(filePath);
                this.UpdateProjectWindow(presetTable);
                this.ShowPresetTableDataEntry(presetTable);
            }
            else
            {
                // Only these item types are accepted from the file. Preset tables are handled by
                // the branch above.
                List<Type> allowedTypes = new List<Type>() {
                    typeof(ProjectPresetLayout), typeof(ProjectTemplate), typeof(ProjectLayout),
                    typeof(ProjectTable), typeof(ProjectGraphic), typeof(ProjectExChar) };
                ProjectBase projectItem = this.AddProjectItemFile(filePath, allowedTypes);
                // Only tables and external characters are opened at once. Layouts, templates and
                // graphics are just added to the project. A null result from AddProjectItemFile
                // matches neither type, so nothing opens.
                if (projectItem is ProjectTable || projectItem is ProjectExChar)
                {
                    this.OpenObject(projectItem);
                }
            }
            // Menus are refreshed after the item is loaded, in both branches, so the title picks
            // up the new ItemFilePath.
            this.UpdateAllMenus();
        }

        /// <summary>
        /// プロジェクトを閉じます。変更されているときは保存するかを確認します。
        /// </summary>
        /// <param name="sender">閉じる契機になったウィンドウ (閉じている途中なので閉じない)</param>
        /// <returns>閉じたときは true、取り消されたときは false</returns>
        public bool CloseProject(object sender)
        {
            Project project = this.ActiveProject;
            if (project != null)
            {
                // An unchanged project skips every prompt and goes straight to closing its
                // windows.
                if (project.IsChanged || project.IsContentsChanged)
                {
                    // A read-only project, or one owned by another application, cannot be saved
                    // here. The user can only discard with OK or keep it open with Cancel, and
                    // Button2 makes Cancel the default.
                    if (project.ReadOnly || project.IsBelongingToOtherApp)
                    {
                        string message;
                        if (project.IsBelongingToOtherApp)
                        {
                            // The warning names the owning application, whose title is looked up
                            // from the project's tool type and edition.
                            PathUtils p = PathUtils.GetInstanceForProject(project);
                            string applicationTitle = Properties.Settings.GetApplicationTitle(p.ToolType, p.Edition, Properties.Settings.Default.InstalledForJapan);
                            message = string.Format(CultureInfo.InvariantCulture, MessageString.ProjectBelongingToOtherAppResult, applicationTitle);
                        }
                        else
                        {
                            message = MessageString.FileReadOnlyResult;
                        }
                        DialogResult result = MessageBox.Show(message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OKCancel, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2);
                        if (result != DialogResult.OK)
                        {
                            return false;
                        }
                    }
                    else
                    {
                        // Yes saves, No discards, and Cancel keeps the project open with false
                        // returned.
                        DialogResult result = MessageBox.Show(Strings.MessageChangeProject, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
                        if (result == DialogResult.Cancel)
                        {
                            return false;
                        }
                        if (result == DialogResult.Yes)
                        {
                            // Before saving, every open design window is asked to finish its
                            // direct input. A refusal from any window cancels the whole close.
                            foreach (Form form in this.MdiChildren)
                            {
                                LayoutDesignWindow window = form as LayoutDesignWindow;
                                if (window != null && !window.CheckInputDisplay())
                                {
                                    return false;
                                }
                            }
                            // Any nonzero result from SaveAll stops the close, leaving the project
                            // and its windows open.
                            if (SavingProjectHelper.SaveAll(project, Project.SaveProjectType.Save, this) != 0)
                            {
                                return false;
                            }
                        }
                    }
                }

                // 開いているレイアウト設計画面を閉じる
                foreach (Form form in this.MdiChildren)
                {
                    LayoutDesignWindow window = form as LayoutDesignWindow;
                    if (window != null && window != sender)
                    {
                        window.CloseWithoutSave();
                    }
                }

                project.Close();
            }

            // These resets also run when no project was open, so the call still clears the active
            // form, the project and the property windows, and returns true.
            this.mActiveForm = null;
            this.ActiveProject = null;
            this.SetActiveObjectForProperty(null);
            this.UpdateAllMenus();
            return true;
        }
        #endregion

        #region オブジェクトを開く
        /// <summary>
        /// プロジェクトの項目を、その種類の編集画面で開きます。
        /// </summary>
        public void OpenObject(object obj)
        {
            // The type tests run in order and the first match wins. An object that matches no
            // branch only refreshes the file menu.
            Project project = this.ActiveProject;
            if (obj is ProjectLayout)
            {
                this.ShowLayoutDesign((ProjectLayout)obj);
            }
            else if (obj is ProjectPreset)
            {
                ProjectPreset preset = (ProjectPreset)obj;
                this.ShowPreset(preset.ProjectTemplate, preset);
            }
            else if (obj is ProjectPresetTable)
            {
                this.ShowPresetTableDataEntry((ProjectPresetTable)obj);
            }
            else if (obj is ProjectTable)
            {
                this.ShowTable((ProjectTable)obj);
            }
            else if (obj is ProjectGraphic)
            {
                ProjectGraphic graphic = (ProjectGraphic)obj;
                // The graphic is edited through a bitmap file. Changes are written back only if
                // that file changed and a project is open, then the graphic is saved and every
                // design window showing it is refreshed before the file is disposed.
                using (var bitmapFile = graphic.EditGraphic())
                {
                    using (var dialog = new GraphicEditingDialog(bitmapFile.FileName))
                    {
                        dialog.ShowDialog(this);
                    }
                    if (bitmapFile.IsChanged && project != null)
                    {
                        graphic.SetGraphic(bitmapFile.FileName);
                        project.SaveGraphic(graphic, true);
                        this.LayoutDesignAllRefresh(graphic);
                    }
                }
            }
            else if (obj is ProjectExChar)
            {
                ProjectExChar exChar = (ProjectExChar)obj;
                using (var dialog = new frmRegisterExChar(exChar))
                {
                    dialog.ShowDialog(this);
                }
                // Design windows are refreshed after the external character dialog whatever result
                // it returned.
                this.LayoutDesignAllRefresh(exChar);
            }
            else if (obj is LayoutItem)
            {
                // Items and groups are not opened on their own. Their layout's design window is
                // opened or activated and the object is selected as the only selection.
                this.ActivateLayoutDesignWindowSelectItem((LayoutItem)obj, false);
            }
            else if (obj is LayoutGroup)
            {
                this.ActivateLayoutDesignWindowSelectGroup((LayoutGroup)obj, false);
            }
            this.UpdateFileMenu();
        }
        #endregion

        #region レイアウト設計画面
        /// <summary>
        /// レイアウトを表示しているレイアウト設計画面を取得します。
        /// </summary>
        /// <returns>開いていないときは null</returns>
        public LayoutDesignWindow GetLayoutDesignWindow(ProjectLayout layout)
        {
            // Scans the MDI children linearly and returns the first undisposed design window whose
            // CurrentLayout equals layout by ==.
            foreach (Form form in this.MdiChildren)
            {
                LayoutDesignWindow window = form as LayoutDesignWindow;
                if (window != null && !window.IsDisposed && window.CurrentLayout == layout)
                {
                    return window;
                }
            }
            return null;
        }

        /// <summary>
        /// レイアウト設計画面を開きます。すでに開いているときはアクティブにします。
        /// </summary>
        public void ShowLayoutDesign(ProjectLayout layout)
        {
            // A null layout is ignored, so the Activate...Select methods then find no window and
            // return false.
            if (layout == null)
            {
                return;
            }
            // An existing window is brought forward instead of creating a second one, so this
            // method never opens two windows for the same layout.
            LayoutDesignWindow window = this.GetLayoutDesignWindow(layout);
            if (window != null)
            {
                window.Activate();
                return;
            }

            // A new window is wired to the frame's handlers before it is shown, including the
            // Enter and closing handlers that track mActiveForm.
            window = new LayoutDesignWindow(layout);
            window.MdiParent = this;
            window.SizeChanged += new EventHandler(this.LayoutDesign_FormAdjust);
            window.ThemeChanged += new EventHandler(this.LayoutDesign_ThemeChanged);
            window.AfterSelect += new EventHandler(this.LayoutDesign_AfterSelect);
            window.SelectedItemChanged += new EventHandler(this.LayoutDesign_SelectedItemChanged);
            window.PropertyItemChanged += new EventHandler(this.LayoutDesign_PropertyItemChanged);
            window.CopyObject += new EventHandler(this.LayoutDesign_CopyObject);
            window.OpenLayoutSettingRequest += new EventHandler<OpenLayoutSettingsEventArgs>(this.LayoutDesign_OpenLayoutSettingRequest);
            window.CreateTableRequest += new EventHandler<CreateTableEventArgs>(this.LayoutDesign_CreateTableRequest);
            window.EnterDirectInput += new EventHandler(this.LayoutDesign_EnterDirectInput);
            window.LeaveDirectInput += new EventHandler(this.LayoutDesign_LeaveDirectInput);
            window.Enter += new EventHandler(this.MdiChild_Enter);
            // 設計画面は、フォーカスが残ったときだけアクティブにします (ツリーで選んだレイアウトの画面は、
            // 開いたあとフォーカスをツリーに戻すため)。
            this.AttachEnterOnFocus(window, window, delegate(object sender, EventArgs e)
            {
                // The check is queued with BeginInvoke, so it runs after the current focus event
                // has finished. It then tests again that the window is not already active and
                // still contains the focus.
                this.BeginInvokeIfCreated(delegate
                {
                    if (this.mActiveForm != window && window.ContainsFocus)
                    {
                        this.MdiChild_Enter(window, e);
                    }
                });
            });
            window.PreFormClosing += new FormClosingEventHandler(this.MdiChild_PreFormClosing);
            window.FormClosed += new FormClosedEventHandler(this.MdiChild_FormClosed);
            // Every grid in the window gets the frame's editing and validation handlers for input
            // definitions.
            foreach (DataGridView grid in window.DataGridViews)
            {
                grid.EditingControlShowing += new DataGridViewEditingControlShowingEventHandler(this.LayoutDesignInputDefine_EditingControlShowing);
                grid.CellValidating += new DataGridViewCellValidatingEventHandler(this.LayoutDesignInputDefine_CellValidating);
            }

            window.Show();
            // The new window takes the zoom type used last, which is applied after Show.
            window.ZoomType = this.mLastZoomType;
        }

        /// <summary>
        /// レイアウト設計画面を保存せずに閉じます。
        /// </summary>
        public void CloseLayoutDesignWindow(ProjectLayout layout)
        {
            // Does nothing when no design window shows the layout.
            LayoutDesignWindow window = this.GetLayoutDesignWindow(layout);
            if (window != null)
            {
                window.CloseWithoutSave();
            }
        }

        /// <summary>
        /// レイアウト設計画面を開き、要素を選択します。
        /// </summary>
        /// <param name="item">選択する要素</param>
        /// <param name="addToSelection">選択に追加するときは true</param>
        /// <returns>選択したときは true</returns>
        public bool ActivateLayoutDesignWindowSelectItem(LayoutItem item, bool addToSelection)
        {
            // The layout to open is the item's parent found through its LayoutFinder.
            return this.ActivateLayoutDesignWindowSelect(item.LayoutFinder.Parent, item, addToSelection);
        }

        /// <summary>
        /// レイアウト設計画面を開き、グループを選択します。
        /// </summary>
        /// <param name="group">選択するグループ</param>
        /// <param name="addToSelection">選択に追加するときは true</param>
        /// <returns>選択したときは true</returns>
        public bool ActivateLayoutDesignWindowSelectGroup(LayoutGroup group, bool addToSelection)
        {
            return this.ActivateLayoutDesignWindowSelect(group.LayoutFinder.Parent, group, addToSelection);
        }

        /// <summary>
        /// レイアウト設計画面を開き、要素かグループを選択します。
        /// </summary>
        private bool ActivateLayoutDesignWindowSelect(ProjectLayout layout, object selectObject, bool addToSelection)
        {
            // ShowLayoutDesign returns nothing, so the window is looked up again. A null layout,
            // or a window that was not created, gives false.
            this.ShowLayoutDesign(layout);
            LayoutDesignWindow window = this.GetLayoutDesignWindow(layout);
            return (window != null) && window.SelectLayoutObjectForTreeView(selectObject, addToSelection);
        }

        /// <summary>
        /// レイアウト設計画面を開きます (開いているときはアクティブにします)。
        /// </summary>
        public void ActivateLayoutDesignWindow(ProjectLayout layout)
        {
            // Same as ShowLayoutDesign: an open window is activated, and otherwise a new one is
            // created.
            this.ShowLayoutDesign(layout);
        }

        /// <summary>
        /// MDI クライアントをドッキング パネルの文書領域に合わせ、最前面に置きます。
        /// Mono ではドッキング パネルの領域 (Region) による切り抜きが効かず、MDI クライアントの位置も
        /// 正しく計算されないため、MDI クライアントが前面になければ子ウィンドウが表示されない。
        /// </summary>
        private void AttachMdiClientToDocumentArea()
        {
            // Without an MdiClient among the frame's controls nothing is attached.
            MdiClient client = this.GetMdiClient();
            if (client == null)
            {
                return;
            }
            // Setting client.Bounds raises LocationChanged and SizeChanged, which call adjust
            // again. The adjusting flag makes those nested calls return at once instead of
            // recursing.
            bool adjusting = false;
            EventHandler adjust = delegate
            {
                if (adjusting)
                {
                    return;
                }
                // DocumentWindowBounds is relative to the dock panel, so it is shifted by the
                // panel's location. For example, bounds (0,0,400,300) with the panel at (0,50)
                // become (0,50,400,300).
                Rectangle bounds = this.dockPanel.DocumentWindowBounds;
                bounds.Offset(this.dockPanel.Location);
                // Bounds are assigned only when they differ, which avoids raising further resize
                // events.
                if (client.Bounds != bounds)
                {
                    adjusting = true;
                    try
                    {
                        client.Bounds = bounds;
                    }
                    finally
                    {
                        adjusting = false;
                    }
                }
            };
            client.LocationChanged += adjust;
            client.SizeChanged += adjust;
            this.dockPanel.SizeChanged += adjust;
            // The Layout event is handled later through BeginInvokeIfCreated, so the adjustment
            // runs after the layout pass. It is dropped if the frame has no handle yet.
            this.dockPanel.Layout += delegate { this.BeginInvokeIfCreated(adjust); };
            // The client is moved to the top of the z-order once, when these handlers are
            // attached.
            client.BringToFront();
        }

        /// <summary>
        /// ウィンドウ内のコントロールがフォーカスを得たとき、そのウィンドウの Enter と同じ処理を行います。
        /// Mono では最上位でないフォーム (ドッキング ウィンドウ、MDI 子ウィンドウ) の Enter が発生しない。
        /// </summary>
        private void AttachEnterOnFocus(Form window, Control control, EventHandler enter)
        {
            // Recurses through every descendant control that exists at call time. Controls added
            // to the window later get no GotFocus handler.
            foreach (Control child in control.Controls)
            {
                child.GotFocus += delegate(object sender, EventArgs e)
                {
                    // Focus moving inside a window that is already active does not repeat the
                    // enter handling.
                    if (this.mActiveForm != window)
                    {
                        enter(window, e);
                    }
                };
                this.AttachEnterOnFocus(window, child, enter);
            }
        }

        /// <summary>
        /// ハンドルが作成されていれば、処理を後で実行します。
        /// </summary>
        private void BeginInvokeIfCreated(EventHandler handler)
        {
            // Without a window handle the handler is dropped, not queued. Otherwise it runs later
            // on the UI thread with this as sender.
            if (this.IsHandleCreated)
            {
                this.BeginInvoke(handler, this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// MDI クライアントを取得します。
        /// </summary>
        public MdiClient GetMdiClient()
        {
            // Only direct children are searched, and the first MdiClient found is returned.
            foreach (Control control in this.Controls)
            {
                MdiClient client = control as MdiClient;
                if (client != null)
                {
                    return client;
                }
            }
            return null;
        }

        /// <summary>
        /// 挿入するオブジェクトの種類を設定し、対応するボタンとメニューをチェックします。
        /// </summary>
        public void SetDesignMode(LayoutObjectType layoutObjectType)
        {
            // Each button and menu pair is checked only when its type matches the mode. Graphic
            // checks both the Graphic and Fixed Graphic pairs, and None checks Select.
            this.mLayoutObjectMode = layoutObjectType;

            this.toolStripButtonSelect.Checked = (layoutObjectType == LayoutObjectType.None);
            this.toolStripMenuItemSelect.Checked = (layoutObjectType == LayoutObjectType.None);
            this.toolStripButtonString.Checked = (layoutObjectType == LayoutObjectType.String);
            this.toolStripMenuItemString.Checked = (layoutObjectType == LayoutObjectType.String);
            this.toolStripButtonPrice.Checked = (layoutObjectType == LayoutObjectType.Price);
            this.toolStripMenuItemPrice.Checked = (layoutObjectType == LayoutObjectType.Price);
            this.toolStripButtonBarcode.Checked = (layoutObjectType == LayoutObjectType.Barcode);
            this.toolStripMenuItemBarcode.Checked = (layoutObjectType == LayoutObjectType.Barcode);
            this.toolStripButtonDateTime.Checked = (layoutObjectType == LayoutObjectType.DateTime);
            this.toolStripMenuItemDateTime.Checked = (layoutObjectType == LayoutObjectType.DateTime);
            this.toolStripButtonSequence.Checked = (layoutObjectType == LayoutObjectType.Sequence);
            this.toolStripMenuItemSequence.Checked = (layoutObjectType == LayoutObjectType.Sequence);
            this.toolStripButtonGraphic.Checked = (layoutObjectType == LayoutObjectType.Graphic);
            this.toolStripMenuItemGraphic.Checked = (layoutObjectType == LayoutObjectType.Graphic);
            this.toolStripButtonFixedGraphic.Checked = (layoutObjectType == LayoutObjectType.Graphic);
            this.toolStripMenuItemFixedGraphic.Checked = (layoutObjectType == LayoutObjectType.Graphic);
            this.toolStripButtonSwitchingGraphic.Checked = (layoutObjectType == LayoutObjectType.GraphicField);
            this.toolStripMenuItemSwitchingGraphic.Checked = (layoutObjectType == LayoutObjectType.GraphicField);
            this.toolStripButtonLine.Checked = (layoutObjectType == LayoutObjectType.Line);
            this.toolStripMenuItemLine.Checked = (layoutObjectType == LayoutObjectType.Line);
            this.toolStripButtonFrame.Checked = (layoutObjectType == LayoutObjectType.Frame);
            this.toolStripMenuItemFrame.Checked = (layoutObjectType == LayoutObjectType.Frame);
            this.toolStripButtonTable.Checked = (layoutObjectType == LayoutObjectType.Table);
            this.toolStripMenuItemTable.Checked = (layoutObjectType == LayoutObjectType.Table);
            this.toolStripButtonCommand.Checked = (layoutObjectType == LayoutObjectType.Command);
            this.toolStripMenuItemCommand.Checked = (layoutObjectType == LayoutObjectType.Command);
            this.toolStripButtonBarcodeWizard.Checked = (layoutObjectType == LayoutObjectType.BarcodeWizard);
            this.toolStripMenuItemBarcodeWizard.Checked = (layoutObjectType == LayoutObjectType.BarcodeWizard);

            // Only the active design window gets the cross or default cursor. Other open design
            // windows keep their cursor.
            LayoutDesignWindow window = this.ActiveMdiChild as LayoutDesignWindow;
            if (window != null)
            {
                window.Cursor = (layoutObjectType == LayoutObjectType.None) ? Cursors.Default : Cursors.Cross;
            }
        }
        #endregion

        #region プロパティ ウィンドウ
        /// <summary>
        /// プロパティ ウィンドウとデータ ウィンドウに表示するオブジェクトを設定します。
        /// </summary>
        public void SetActiveObjectForProperty(object obj)
        {
            // Either window may be absent, and each one present receives the same object, which
            // may be null.
            if (this.mPropertyWindow != null)
            {
                this.mPropertyWindow.CurrentObject = obj;
            }
            if (this.mPropertyDataWindow != null)
            {
                this.mPropertyDataWindow.CurrentObject = obj;
            }
        }

        /// <summary>
        /// プロパティ ウィンドウとデータ ウィンドウの表示を、表示しているオブジェクトの値で更新します。
        /// </summary>
        public void UpdateActiveObjectForProperty()
        {
            // The object shown in the data window is preferred over the property window's.
            // Assigning it again makes both windows show its current values, and with neither
            // window present null is assigned to nothing.
            object obj = (this.mPropertyDataWindow != null) ? this.mPropertyDataWindow.CurrentObject
                : ((this.mPropertyWindow != null) ? this.mPropertyWindow.CurrentObject : null);
            this.SetActiveObjectForProperty(obj);
        }

        /// <summary>
        /// 値が変更されたオブジェクトを表示しているとき、プロパティ ウィンドウとデータ ウィンドウの表示を更新します。
        /// </summary>
        public void UpdateActiveObjectForProperty(object obj)
        {
            // obj is not used. Whatever object is currently shown is refreshed.
            this.UpdateActiveObjectForProperty();
        }

        /// <summary>
        /// プロパティの値が変更されたオブジェクトについて、レイアウト設計画面、プロジェクト ウィンドウ、メニューを更新します。
        /// </summary>
        public void PropertyValueChanged(object obj)
        {
            // A single object refreshes only the design windows and project window entries for it.
            // Null or a list, which may hold several objects, refreshes the whole project window
            // instead.
            if (obj != null && !(obj is IList))
            {
                this.LayoutDesignAllRefresh(obj);
                this.UpdateProjectWindow(obj);
            }
            else
            {
                this.UpdateProjectWindow();
            }
            // After a property change only the property windows, title, file and edit menus and
            // the formatting tools are refreshed. The view, data, tool and window menus are left
            // as they are.
            this.UpdateActiveObjectForProperty();
            this.UpdateWindowTitle();
            this.UpdateFileMenu();
            this.UpdateEditMenu();
            this.UpdatePositionTool();
            this.UpdateFontTool();
            this.UpdateFaceAndAlignmentTool();
        }
        #endregion

        #region テーブル・プリセットの画面
        /// <summary>
        /// テーブルの編集画面を表示します。
        /// </summary>
        public void ShowTable(ProjectTable table)
        {
            // Graphic tables always use the graphic dialog. Table 94 uses the container dialog
            // only when the project uses a container master table, and every other table uses the
            // string dialog.
            Project project = this.ActiveProject;
            if (table.GetTable() is GraphicTable)
            {
                using (GraphicTableEntryDialog dialog = new GraphicTableEntryDialog(table))
                {
                    dialog.ShowDialog(this);
                }
            }
            else if (project != null && project.UseContainerMasterTable && table.No == ContainerMasterTableNo)
            {
                using (StringTableEntryForContainerDialog dialog = new StringTableEntryForContainerDialog(table))
                {
                    dialog.ShowDialog(this);
                }
            }
            else
            {
                using (StringTableEntryDialog dialog = new StringTableEntryDialog(table))
                {
                    dialog.ShowDialog(this);
                }
            }
            // The project window and design windows are refreshed after any of the dialogs,
            // whatever result it returned.
            this.UpdateProjectWindow(table);
            this.LayoutDesignAllRefresh(table);
        }

        /// <summary>
        /// プリセット データの入力画面を表示します。
        /// </summary>
        /// <param name="template">テンプレート (null のときは画面で選ぶ)</param>
        /// <param name="preset">開くプリセット データ (null のときは新規)</param>
        public void ShowPreset(ProjectTemplate template, ProjectPreset preset)
        {
            this.ShowPreset(template, preset, false);
        }

        /// <summary>
        /// プリセット データの入力画面を表示し、startImport のときは表示したところでデータの取り込みを始めます。
        /// </summary>
        private void ShowPreset(ProjectTemplate template, ProjectPreset preset, bool startImport)
        {
            // Without an active project nothing is shown, and the project window and data menu are
            // not refreshed either.
            Project project = this.ActiveProject;
            if (project == null)
            {
                return;
            }

            PresetDataEntryDialog dialog;
            // The constructor depends on the arguments: no template lets the dialog choose one, a
            // template without a preset starts new data, and both open existing data.
            if (template == null)
            {
                dialog = new PresetDataEntryDialog(project, this);
            }
            else if (preset == null)
            {
                dialog = new PresetDataEntryDialog(project, template, this);
            }
            else
            {
                dialog = new PresetDataEntryDialog(project, template, preset, this);
            }
            using (dialog)
            {
                // Layouts the dialog creates and requests to close a layout form are passed on to
                // the frame's handlers.
                dialog.LayoutCreated += new EventHandler(this.RegisterPreset_LayoutCreated);
                dialog.CloseLayoutFormRequest += new EventHandler<CloseLayoutFormEventArgs>(this.CloseLayoutFormRequest);
                if (startImport)
                {
                    // The import is started from Shown, so it begins only once the dialog is
                    // visible.
                    dialog.Shown += delegate { dialog.StartImport(); };
                }
                dialog.ShowDialog(this);
            }
            this.UpdateProjectWindow(null);
            this.UpdateDataMenu();
        }

        /// <summary>
        /// プリセット テーブルの定義画面を表示します。
        /// </summary>
        public void ShowPresetTableDefinition(ProjectPresetTable presetTable)
        {
            Project project = this.ActiveProject;
            // A null project or preset table returns without opening the dialog or refreshing
            // anything.
            if (project == null || presetTable == null)
            {
                return;
            }
            using (PresetTableDefinitionDialog dialog = new PresetTableDefinitionDialog(presetTable, project.SearchBarcodeModeValue))
            {
                dialog.ShowDialog(this);
            }
            this.UpdateProjectWindow(presetTable);
        }

        /// <summary>
        /// プリセット テーブルのデータ入力画面を表示します。
        /// </summary>
        public void ShowPresetTableDataEntry(ProjectPresetTable presetTable)
        {
            this.ShowPresetTableDataEntry(presetTable, null);
        }

        /// <summary>
        /// プリセット テーブルのデータ入力画面を表示し、指定のファイルを取り込みます。
        /// </summary>
        /// <param name="presetTable">プリセット テーブル</param>
        /// <param name="importFilePath">取り込むファイルのパス (null のときは取り込まない)</param>
        public void ShowPresetTableDataEntry(ProjectPresetTable presetTable, string importFilePath)
        {
            if (presetTable == null)
            {
                return;
            }
            // A null importFilePath is passed on to the dialog unchanged.
            using (PresetTableDataEntryDialog dialog = new PresetTableDataEntryDialog(presetTable, importFilePath, this))
            {
                dialog.ShowDialog(this);
            }
            this.UpdateProjectWindow(presetTable);
            this.LayoutDesignAllRefresh(presetTable);
        }

        /// <summary>
        /// ユーザー テーブルの定義画面を表示します。
        /// </summary>
        public void ShowUserTableDefinition(ProjectTable table)
        {
            using (UserTableDefinitionDialog dialog = new UserTableDefinitionDialog(table))
            {
                dialog.ShowDialog(this);
            }
            this.UpdateProjectWindow(table);
        }

        /// <summary>
        /// 外部データの定義 (テンプレートの取り込み設定、プリセット データの取り込みのひな形) を行います。
        /// OK で閉じたときは、定義をテンプレートに保存します。
        /// </summary>
        /// <param name="template">テンプレート (null のときはアクティブなテンプレート)</param>
        public void ShowDefineExternalData(ProjectTemplate template)
        {
            Project project = this.ActiveProject;
            // The template is resolved before the null checks, so a null argument falls back to
            // the active or selected template.
            template = this.GetTargetTemplate(template);
            if (project == null || template == null)
            {
                return;
            }
            // The dialog edits the template layout's text merge settings. The template is saved
            // only after OK, but the project window is refreshed after OK or Cancel.
            using (ImportSettingsDialog dialog = new ImportSettingsDialog(project, template.GetLayout().GetTextMerge(), template, ImportSettingsDialog.SettingType.PresetDataImport))
            {
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    SavingProjectHelper.SaveTemplate(project, template, MessageString.SaveProjectForDefinitionOfExternalData, null, this);
                }
            }
            this.UpdateProjectWindow(template);
        }

        /// <summary>
        /// 外部データの取り込みを行います (テンプレートの新しいプリセット データの入力画面を開き、取り込みを始める)。
        /// </summary>
        /// <param name="template">テンプレート (null のときはアクティブなテンプレート)</param>
        public void ShowImportExternalData(ProjectTemplate template)
        {
            // Callers must check AvailableExternalDataImport first; otherwise this throws
            // InvalidOperationException.
            if (!Properties.Settings.Default.AvailableExternalDataImport)
            {
                throw new InvalidOperationException(MessageString.UnavailableExternalDataImport);
            }
            // If no template can be found, null reaches ShowPreset and the dialog opens in its
            // template-choosing form, then starts the import once shown.
            this.ShowPreset(this.GetTargetTemplate(template), null, true);
        }

        /// <summary>
        /// データ セットの順序 (プリセット データの列の順) の定義を行います。
        /// </summary>
        /// <param name="template">テンプレート (null のときはアクティブなテンプレート)</param>
        public void ShowDefineDatasetOrder(ProjectTemplate template)
        {
            Project project = this.ActiveProject;
            template = this.GetTargetTemplate(template);
            if (project == null || template == null)
            {
                return;
            }
            using (DataSetOrderDialog dialog = new DataSetOrderDialog(project, template))
            {
                dialog.ShowDialog(this);
            }
            this.UpdateProjectWindow(template);
        }

        /// <summary>
        /// 対象のテンプレートを取得します。指定がないときはアクティブなレイアウトか、選択されているテンプレートです。
        /// </summary>
        private ProjectTemplate GetTargetTemplate(ProjectTemplate template)
        {
            // Looks for a template in this order: the argument, then the active layout if it is a
            // template, then the first selected object that is a template or a preset.
            if (template == null)
            {
                template = this.ActiveLayout as ProjectTemplate;
            }
            if (template == null && this.mProjectWindow != null)
            {
                foreach (object obj in this.mProjectWindow.SelectedObjects)
                {
                    // A selected template is used as it is, a preset gives its own template, and
                    // any other object gives null so the search goes on.
                    template = (obj as ProjectTemplate) ?? ((obj is ProjectPreset) ? ((ProjectPreset)obj).ProjectTemplate : null);
                    if (template != null)
                    {
                        break;
                    }
                }
            }
            return template;
        }
        #endregion

        #region レイアウトの設定画面
        /// <summary>
        /// レイアウトの設定画面 (用紙、税率など。詳細設定は用紙のページから) を表示します。
        /// </summary>
        public void ShowLayoutSettings(ProjectLayout projectLayout)
        {
            Project project = this.ActiveProject;
            if (project == null || projectLayout == null)
            {
                return;
            }
            // A clone of the settings is edited, so Cancel, or OK on a read-only layout, leaves
            // the layout untouched.
            DalleTro.Elements.Layout layout = projectLayout.GetLayout();
            // The layout is treated as read-only when it is read-only itself or when the project
            // belongs to another application.
            bool readOnly = projectLayout.ReadOnly || project.IsBelongingToOtherApp;
            LayoutSettings settings = (LayoutSettings)layout.Settings.Clone();
            using (BasicSettingsDialog dialog = new BasicSettingsDialog(settings, layout.UserItems, readOnly))
            {
                if (dialog.ShowDialog(this) == DialogResult.OK && !readOnly)
                {
                    layout.Settings = dialog.Settings;
                    // IsChanged is set because a new settings object is assigned directly to the
                    // layout.
                    layout.IsChanged = true;
                    this.LayoutDesignAllRefresh(projectLayout);
                    this.UpdateActiveObjectForProperty();
                    this.UpdateFileMenu();
                }
            }
        }

        /// <summary>
        /// プロジェクトのレイアウト既定値の設定画面を表示します。
        /// </summary>
        public void ShowLayoutDefaultSettings()
        {
            Project project = this.ActiveProject;
            // Returns early unless the project is standard. project is dereferenced only after
            // this check.
            if (!new ProjectItemFinder(project).IsStandardProject)
            {
                return;
            }
            bool readOnly = project.ReadOnly || project.IsBelongingToOtherApp;
            // Edits a clone of the project's default layout settings. No layout user items are
            // passed, unlike in ShowLayoutSettings.
            LayoutSettings settings = (LayoutSettings)project.LayoutSettings.Clone();
            using (BasicSettingsDialog dialog = new BasicSettingsDialog(settings, readOnly))
            {
                if (dialog.ShowDialog(this) == DialogResult.OK && !readOnly)
                {
                    project.LayoutSettings = dialog.Settings;
                    this.UpdateActiveObjectForProperty();
                    // All menus are refreshed, not just the file menu as in ShowLayoutSettings.
                    this.UpdateAllMenus();
                }
            }
        }

        /// <summary>
        /// レイアウトの処理実績記録の設定画面を表示します。
        /// </summary>
        public void ShowPrintHistorySettings(ProjectLayout projectLayout)
        {
            Project project = this.ActiveProject;
            if (project == null || projectLayout == null)
            {
                return;
            }
            DalleTro.Elements.Layout layout = projectLayout.GetLayout();
            bool readOnly = projectLayout.ReadOnly || project.IsBelongingToOtherApp;
            // A clone is edited. The layout is changed only through the Save callback, and only if
            // the dialog invokes it; the callback always reports success.
            LayoutPrintHistory printHistory = (LayoutPrintHistory)layout.GetPrintHistory().Clone();
            using (PrintHistorySettingsDialog dialog = new PrintHistorySettingsDialog(printHistory, readOnly))
            {
                dialog.Save = delegate (LayoutPrintHistory edited)
                {
                    layout.SetPrintHistory(edited);
                    return true;
                };
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    this.LayoutDesignAllRefresh(projectLayout);
                    this.UpdateActiveObjectForProperty();
                }
            }
        }

        /// <summary>
        /// レイアウトの出力条件テーブルの設定画面を表示します。
        /// </summary>
        public void ShowConditionTableSettings(ProjectLayout projectLayout)
        {
            Project project = this.ActiveProject;
            if (project == null || projectLayout == null)
            {
                return;
            }
            DalleTro.Elements.Layout layout = projectLayout.GetLayout();
            // The condition table is edited the same way, through a clone and a Save callback, but
            // no read-only flag is passed to this dialog.
            LayoutConditionTable conditionTable = (LayoutConditionTable)layout.GetConditionTable().Clone();
            using (ConditionTableDialog dialog = new ConditionTableDialog(conditionTable))
            {
                dialog.Save = delegate (LayoutConditionTable edited)
                {
                    layout.SetConditionTable(edited);
                    return true;
                };
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    this.LayoutDesignAllRefresh(projectLayout);
                    this.UpdateActiveObjectForProperty();
                }
            }
        }
        #endregion

        #region 入出力機器の変更に伴うレイアウトの変換
        /// <summary>
        /// 変換でレイアウトを変更したとき、保存済みのレイアウトなら保存します。
        /// </summary>
        private static void SaveConvertedLayout(DalleTro.Elements.Layout layout, bool changed)
        {
            // With changed false nothing happens. A layout that was never saved is only marked
            // changed and is left for the user to save.
            if (changed)
            {
                layout.IsChanged = true;
                if (layout.IsSaved)
                {
                    layout.Save();
                }
            }
        }

        /// <summary>
        /// 選択レイアウトの拡張 (テーブル番号 99 拡張) の有無が変わったとき、参照テーブルの番号を変換します。
        /// </summary>
        private void ReferTableNumberChange(PathUtils pathUtils, DalleTro.Elements.Layout layout, bool isPreviousTableExpansion99)
        {
            // Uses mProject directly, not ActiveProject. Nothing is converted unless the table
            // number 99 expansion flag changed and the tool type is ELabeDesigner.
            InputDeviceInfo inputDeviceInfo = this.mProject.InputDeviceInfo;
            bool isTableExpansion99 = (inputDeviceInfo != null) && inputDeviceInfo.ExtendedCommandInfo.IsTableExpansion99;
            if (isTableExpansion99 == isPreviousTableExpansion99 || pathUtils.ToolType != DalleTro.ToolTypes.ELabeDesigner)
            {
                return;
            }

            bool changed = false;
            foreach (LayoutItem item in layout.AllItems)
            {
                LayoutItemField field = item as LayoutItemField;
                // Skips items that are not fields, graphic fields, and fields whose
                // TableConversion is off.
                if (field == null || field is LayoutItemGraphicField || !field.TableConversion)
                {
                    continue;
                }
                int tableNo = Table.ConvertTableNumber(field.TableNo, isTableExpansion99);
                // Only fields whose converted number differs are written, so a layout that needs
                // no change is not saved.
                if (tableNo != field.TableNo)
                {
                    field.TableNo = tableNo;
                    changed = true;
                }
            }
            SaveConvertedLayout(layout, changed);
        }

        /// <summary>
        /// 使えなくなったプリンタ フォント (拡大縮小、アウトライン、漢字対応) を既定のフォントにします。
        /// </summary>
        private void ChangeNonePrinterFont(DalleTro.Elements.Layout layout, bool isPreviousAvailableScalableFont, bool isPreviousAvailableOutLineFont, IList<InputDeviceExtendedCommandEnableKanjiFontInfo> previousEnableKanjiFonts)
        {
            InputDeviceInfo inputDeviceInfo = this.mProject.InputDeviceInfo;
            // With no input device, fonts are left as they are.
            if (inputDeviceInfo == null)
            {
                return;
            }
            InputDeviceExtendedCommandInfo extendedCommandInfo = inputDeviceInfo.ExtendedCommandInfo;

            // 以前は使えたが、今は使えない漢字対応フォント
            List<InputDeviceExtendedCommandEnableKanjiFontInfo> lostKanjiFonts = new List<InputDeviceExtendedCommandEnableKanjiFontInfo>();
            // Kanji fonts are matched by EnableFontNo. For example, previous numbers {1,2} and
            // current {2} give lost {1}.
            foreach (InputDeviceExtendedCommandEnableKanjiFontInfo previous in previousEnableKanjiFonts)
            {
                bool exists = false;
                foreach (InputDeviceExtendedCommandEnableKanjiFontInfo current in extendedCommandInfo.EnableKanjiFonts)
                {
                    exists |= (current.EnableFontNo == previous.EnableFontNo);
                }
                if (!exists)
                {
                    lostKanjiFonts.Add(previous);
                }
            }

            // A font kind counts as lost only when it was available before and is not now. Gaining
            // a font changes nothing.
            bool lostScalableFont = isPreviousAvailableScalableFont && !extendedCommandInfo.IsAvailableScalableFont;
            bool lostOutLineFont = isPreviousAvailableOutLineFont && !extendedCommandInfo.IsAvailableOutLineFont;
            if (!lostScalableFont && !lostOutLineFont && lostKanjiFonts.Count == 0)
            {
                return;
            }

            bool changed = false;
            foreach (LayoutItem item in layout.AllItems)
            {
                LayoutItemField field = item as LayoutItemField;
                if (field != null && field.FontType == FontTypes.PrinterFont)
                {
                    // Only printer-font fields are converted. The flags passed are true for each
                    // font kind that was not lost, even if it was never available.
                    changed |= field.ChangeNonePrinterFont(!lostScalableFont, !lostOutLineFont, lostKanjiFonts);
                }
            }
            SaveConvertedLayout(layout, changed);
        }

        /// <summary>
        /// 連結コードのユーザー定義の演算が使えなくなったとき、その演算を解除します。
        /// </summary>
        private void ChangeJoinUserDefinitionCalculationSupport(DalleTro.Elements.Layout layout, bool isPreviousJoinUserDefinitionCalculationSupport)
        {
            InputDeviceInfo inputDeviceInfo = this.mProject.InputDeviceInfo;
            bool isSupported = (inputDeviceInfo != null) && inputDeviceInfo.FormatInfo.JoinUserDefinitionCalculationSupport;
            // Runs only when support switches from on to off. Off to on, or no change, returns at
            // once.
            if (!isPreviousJoinUserDefinitionCalculationSupport || isSupported)
            {
                return;
            }

            bool changed = false;
            foreach (LayoutItem item in layout.AllItems)
            {
                LayoutItemField field = item as LayoutItemField;
                if (field != null)
                {
                    // Every field is asked to drop the calculation, and the layout counts as
                    // changed if any field reports a change.
                    changed |= field.ChangeJoinUserDefinitionCalculationSupport(isSupported);
                }
            }
            SaveConvertedLayout(layout, changed);
        }

        /// <summary>
        /// 拡大縮小・アウトライン フォントの高さ倍率が 1 に固定されるようになったとき、その高さを 1 にします。
        /// </summary>
        private void ScalableFontHeightMagnificationIsOne(DalleTro.Elements.Layout layout, bool previousScalableFontHeightMagnificationIsOne)
        {
            InputDeviceInfo inputDeviceInfo = this.mProject.InputDeviceInfo;
            bool isOne = (inputDeviceInfo != null) && inputDeviceInfo.FormatInfo.ScalableFontHeightMagnificationIsOne;
            // Runs only when the fixed-at-one height rule switches from off to on.
            if (previousScalableFontHeightMagnificationIsOne || !isOne)
            {
                return;
            }

            bool changed = false;
            foreach (LayoutItem item in layout.AllItems)
            {
                LayoutItemField field = item as LayoutItemField;
                if (field != null && (field.IsScalableFont || field.IsOutlineFont))
                {
                    // Every scalable or outline field is resized, and the layout counts as changed
                    // even if no size actually differs.
                    field.SetSize();
                    changed = true;
                }
            }
            SaveConvertedLayout(layout, changed);
        }

        /// <summary>
        /// 印刷部数の編集メニューが使えなくなったとき、印刷部数の設定を既定値に戻します。
        /// </summary>
        private void ChangePrintQuantityValueDefault(DalleTro.Elements.Layout layout, bool isPreviousEnablePrintQuantityEditMenu)
        {
            InputDeviceInfo inputDeviceInfo = this.mProject.InputDeviceInfo;
            bool isEnabled = (inputDeviceInfo != null) && inputDeviceInfo.FormatInfo.EnablePrintQuantityEditMenu;
            LayoutItemPrintQuantity printQuantity = layout.ItemPrintQuantity;
            // Runs only when the edit menu switches from enabled to disabled and the layout has a
            // print quantity item.
            if (!isPreviousEnablePrintQuantityEditMenu || isEnabled || printQuantity == null)
            {
                return;
            }

            bool changed = false;
            foreach (PropertyDescriptor property in TypeDescriptor.GetProperties(printQuantity))
            {
                // Resets, through the standard PropertyDescriptor calls, each writable and
                // resettable property whose ComponentType is LayoutItemPrintQuantity.
                if (property.ComponentType == typeof(LayoutItemPrintQuantity) && !property.IsReadOnly && property.CanResetValue(printQuantity))
                {
                    property.ResetValue(printQuantity);
                    changed = true;
                }
            }
            SaveConvertedLayout(layout, changed);
        }

        /// <summary>
        /// 参照する価格の書式を設定できなくなったとき、価格を参照する価格項目の大きさを計算し直します。
        /// </summary>
        private void ChangePriceFormatForReference(DalleTro.Elements.Layout layout, bool isPreviousAvailableSettingsPriceFormatForReference)
        {
            InputDeviceInfo inputDeviceInfo = this.mProject.InputDeviceInfo;
            bool isAvailable = (inputDeviceInfo != null) && inputDeviceInfo.PriceItemInfo.IsAvailableSettingsPriceFormatForReference;
            // A change in either direction, gained or lost, triggers the resize.
            if (isAvailable == isPreviousAvailableSettingsPriceFormatForReference)
            {
                return;
            }

            bool changed = false;
            foreach (LayoutItem item in layout.AllItems)
            {
                LayoutItemPrice price = item as LayoutItemPrice;
                // Only price items whose reference field is a price or a price calculation result
                // are resized.
                if (price != null && (price.ReferenceField is LayoutItemPrice || price.ReferenceField is LayoutItemPriceCalcResult))
                {
                    price.SetSize();
                    changed = true;
                }
            }
            SaveConvertedLayout(layout, changed);
        }

        /// <summary>
        /// バーコード検索キーの詳細設定の有無が変わったとき、プリセット テーブルの定義の詳細設定を既定値に戻します。
        /// </summary>
        private void ChangePresetTableDetailSettingsBarcodeSearchKeyDefault()
        {
            // A null project or a missing preset table leaves nothing to reset.
            ProjectPresetTable projectPresetTable = (this.mProject == null) ? null : this.mProject.PresetTable;
            PresetTable presetTable = (projectPresetTable == null) ? null : projectPresetTable.GetPresetTable();
            if (presetTable == null)
            {
                return;
            }
            foreach (PresetTableDefinition definition in presetTable.AllDefinitions)
            {
                // Every definition gets a fresh default barcode search key settings object,
                // whatever its previous settings were.
                definition.PresetTableGrantAttributeDetailSettings.PresetTableDetailSettingsBarcodeSearchKey = new PresetTableDetailSettingsBarcodeSearchKey();
            }
        }
        #endregion
    }
}
