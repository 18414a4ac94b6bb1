/*
 * Works out, freshly on every read, which project view is showing and which add, paste and edit
 * commands the project window allows. The answers depend on mCurrentProject (whether it is a
 * preset table project, read-only or tied to another application), on its device information, on
 * application settings and on the clipboard's data formats. The add rules feed the paste rules,
 * and both feed the edit menu. The remaining handlers switch the view type from the toolbar, pass
 * focus into the visible view and save the view type as the next default when the window is
 * disposed.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using DalleTro.ClipboardData;
using DalleTro.PrinterInfos;
using DalleTro.Projects;
using SylaRio.ProjectViews;
using WeifenLuo.WinFormsUI.Docking;

namespace SylaRio
{
    /// <summary>
    /// プロジェクトウィンドウ (表示ビュー、追加と貼り付けの可否、表示切替メニュー)
    /// </summary>
    public partial class ProjectWindow : DockContent
    {
        #region VisibleProjectView - 表示しているビュー
        /// <summary>
        /// 表示しているビューを取得または設定します。設定したビューだけを表示し、他のビューは隠します。
        /// ウィンドウが表示されていないときは null です。
        /// </summary>
        protected IProjectView VisibleProjectView
        {
            get
            {
                // Returns the first visible view in ProjectViews order, or null when no view is
                // visible.
                foreach (IProjectView view in this.ProjectViews)
                {
                    if (((Control)view).Visible)
                    {
                        return view;
                    }
                }
                return null;
            }
            set
            {
                // Every view other than value is hidden, so assigning null hides them all.
                foreach (IProjectView view in this.ProjectViews)
                {
                    ((Control)view).Visible = (view == value);
                }
            }
        }

        /// <summary>
        /// すべてのビュー
        /// </summary>
        private IProjectView[] ProjectViews
        {
            get
            {
                // A new array is built on each read, listing the tree view first and then each
                // list view.
                return new IProjectView[] {
                    projectTreeView, categoryListView, presetLayoutListView, templateListView, presetDataListView,
                    layoutListView, tableListView, graphicListView, exCharListView, internalListView };
            }
        }
        #endregion

        #region Can* - 追加できる項目
        /// <summary>
        /// 入力端末情報 (プロジェクトがないか未設定のときは null)
        /// </summary>
        private InputDeviceInfo CurrentInputDeviceInfo
        {
            get
            {
                DeviceInfo deviceInfo = (mCurrentProject == null) ? null : mCurrentProject.DeviceInfo;
                // Null when there is no project, the project has no DeviceInfo, or that DeviceInfo
                // has no InputDeviceInfo. Most callers below treat null as meaning no device
                // limits.
                return (deviceInfo == null) ? null : deviceInfo.InputDeviceInfo;
            }
        }

        /// <summary>
        /// プリセットテーブル プロジェクトか
        /// </summary>
        private bool IsPresetTableProject
        {
            // False when there is no project, so the rules that negate it still check
            // mCurrentProject themselves.
            get { return mCurrentProject != null && mCurrentProject.IsPresetTableProject; }
        }

        /// <summary>プリセットレイアウトを追加できるか (プリセットテーブル プロジェクトのみ)</summary>
        public bool CanAddPresetLayout
        {
            // Preset layouts are the one kind here allowed only in a preset table project. Groups,
            // layouts, templates and illustrations are refused there.
            get { return mCurrentProject != null && this.IsPresetTableProject; }
        }

        /// <summary>グループを追加できるか</summary>
        public bool CanAddGroup
        {
            get { return mCurrentProject != null && !this.IsPresetTableProject; }
        }

        /// <summary>テンプレートを追加できるか (端末がテンプレートに対応しているとき)</summary>
        public bool CanAddTemplate
        {
            get
            {
                if (mCurrentProject == null || this.IsPresetTableProject)
                {
                    return false;
                }
                InputDeviceInfo inputDeviceInfo = this.CurrentInputDeviceInfo;
                // Without input device information, the answer comes from
                // DeviceInfo.IsAvailableTemplateOfEnabledDevices instead of a per-device flag.
                return (inputDeviceInfo == null) ? DeviceInfo.IsAvailableTemplateOfEnabledDevices : inputDeviceInfo.IsAvailableTemplate;
            }
        }

        /// <summary>プリセットデータを追加できるか (テンプレートと同じ)</summary>
        public bool CanAddPresetData
        {
            get { return this.CanAddTemplate; }
        }

        /// <summary>レイアウトを追加できるか</summary>
        public bool CanAddLayout
        {
            get { return mCurrentProject != null && !this.IsPresetTableProject; }
        }

        /// <summary>テーブルを追加できるか (端末に入力テーブルかユーザーテーブルがあるとき)</summary>
        public bool CanAddTable
        {
            get
            {
                if (mCurrentProject == null)
                {
                    return false;
                }
                InputDeviceInfo inputDeviceInfo = this.CurrentInputDeviceInfo;
                // Example: a device with EntryMax 0 and no user tables refuses tables. EntryMax 1,
                // or one user table, or no device information at all allows them.
                return (inputDeviceInfo == null) || (inputDeviceInfo.TableInfo.EntryMax > 0) || (inputDeviceInfo.TableInfo.UserTables.Count > 0);
            }
        }

        /// <summary>グラフィックテーブルを追加できるか (端末にグラフィックテーブルがあるとき)</summary>
        public bool CanAddGraphicTable
        {
            get
            {
                if (mCurrentProject == null)
                {
                    return false;
                }
                InputDeviceInfo inputDeviceInfo = this.CurrentInputDeviceInfo;
                // Graphic tables are judged only by the device's GraphicTables list, separately
                // from CanAddTable.
                return (inputDeviceInfo == null) || (inputDeviceInfo.TableInfo.GraphicTables.Count > 0);
            }
        }

        /// <summary>イラストを追加できるか</summary>
        public bool CanAddGraphic
        {
            get
            {
                if (mCurrentProject == null || this.IsPresetTableProject)
                {
                    return false;
                }
                InputDeviceInfo inputDeviceInfo = this.CurrentInputDeviceInfo;
                return (inputDeviceInfo == null) || inputDeviceInfo.IsAvailableGraphic;
            }
        }

        /// <summary>外字を追加できるか</summary>
        public bool CanAddExChar
        {
            get
            {
                if (mCurrentProject == null)
                {
                    return false;
                }
                // Unlike the other checks, external characters are gated by the project's
                // DeviceInfo itself rather than its InputDeviceInfo, and they are not refused for
                // preset table projects.
                DeviceInfo deviceInfo = mCurrentProject.DeviceInfo;
                return (deviceInfo == null) || deviceInfo.IsAvailableExChar;
            }
        }

        /// <summary>内部データを追加できるか (メディア表示に対応し、設定で使うとき)</summary>
        public bool CanAddInternal
        {
            get
            {
                // The UseMediaDisplay setting is checked before any device information, so turning
                // it off refuses internal data for every project.
                if (mCurrentProject == null || !Properties.Settings.Default.UseMediaDisplay)
                {
                    return false;
                }
                InputDeviceInfo inputDeviceInfo = this.CurrentInputDeviceInfo;
                return (inputDeviceInfo == null) || inputDeviceInfo.FormatInfo.MediaDisplaySupport;
            }
        }

        /// <summary>プロジェクト設定を開けるか</summary>
        public bool CanProjectSettings
        {
            // A ProjectNoSave project is refused, and so is having no project.
            get { return mCurrentProject != null && !(mCurrentProject is ProjectNoSave); }
        }
        #endregion

        #region IsEnabled*Paste - 貼り付けできるか
        /// <summary>
        /// プロジェクトを変更できるか
        /// </summary>
        private bool IsWritableProject
        {
            // Every paste rule starts from this check: the project exists, is not read-only and
            // does not belong to another application.
            get { return mCurrentProject != null && !mCurrentProject.ReadOnly && !mCurrentProject.IsBelongingToOtherApp; }
        }

        /// <summary>
        /// クリップボードに指定の形式のデータがあるか
        /// </summary>
        private static bool ClipboardContains(params Type[] types)
        {
            try
            {
                // Clipboard access throws ExternalException when the clipboard cannot be opened,
                // for example while another process holds it. That case reports false instead of
                // failing the caller.
                IDataObject data = Clipboard.GetDataObject();
                if (data != null)
                {
                    foreach (Type type in types)
                    {
                        // Returns true as soon as any one of the given types is present in the
                        // data object.
                        if (data.GetDataPresent(type))
                        {
                            return true;
                        }
                    }
                }
            }
            catch (System.Runtime.InteropServices.ExternalException)
            {
            }
            return false;
        }

        /// <summary>プロジェクトに貼り付けできるか</summary>
        private bool IsEnabledProjectPaste
        {
            get
            {
                // Pasting into the project is allowed when any of these folder-level pastes would
                // be allowed.
                return this.IsEnabledCategoryFolderPaste || this.IsEnabledPresetLayoutFolderPaste || this.IsEnabledTemplateFolderPaste
                    || this.IsEnabledGroupFolderPaste || this.IsEnabledLayoutFolderPaste || this.IsEnabledTableFolderPaste
                    || this.IsEnabledGraphicFolderPaste || this.IsEnabledExCharFolderPaste || this.IsEnabledInternalPaste;
            }
        }

        /// <summary>カテゴリ フォルダに貼り付けできるか</summary>
        private bool IsEnabledCategoryFolderPaste
        {
            // Categories depend on the project's IsCategorySupported flag rather than on an add
            // rule.
            get { return this.IsWritableProject && mCurrentProject.IsCategorySupported && ClipboardContains(typeof(ProjectCategoryData)); }
        }

        /// <summary>プリセットレイアウト フォルダに貼り付けできるか</summary>
        private bool IsEnabledPresetLayoutFolderPaste
        {
            get { return this.IsWritableProject && this.CanAddPresetLayout && ClipboardContains(typeof(ProjectPresetLayoutData)); }
        }

        /// <summary>テンプレート フォルダに貼り付けできるか</summary>
        private bool IsEnabledTemplateFolderPaste
        {
            get { return this.IsWritableProject && this.CanAddTemplate && ClipboardContains(typeof(ProjectTemplateData)); }
        }

        /// <summary>グループ フォルダに貼り付けできるか</summary>
        private bool IsEnabledGroupFolderPaste
        {
            get { return this.IsWritableProject && this.CanAddGroup && ClipboardContains(typeof(ProjectGroupData)); }
        }

        /// <summary>レイアウト フォルダに貼り付けできるか</summary>
        private bool IsEnabledLayoutFolderPaste
        {
            // The layout folder also accepts copied groups, while a layout group accepts only
            // layouts.
            get { return this.IsWritableProject && this.CanAddLayout && ClipboardContains(typeof(ProjectLayoutData), typeof(ProjectGroupData)); }
        }

        /// <summary>レイアウト グループに貼り付けできるか</summary>
        private bool IsEnabledLayoutGroupPaste
        {
            get { return this.IsWritableProject && this.CanAddLayout && ClipboardContains(typeof(ProjectLayoutData)); }
        }

        /// <summary>レイアウトに貼り付けできるか (レイアウト要素か、同じ種類のレイアウト)</summary>
        private bool IsEnabledLayoutPaste
        {
            get
            {
                // No add rule applies here: a writable project plus layout items, layouts, preset
                // layouts or templates on the clipboard is enough.
                return this.IsWritableProject && ClipboardContains(
                    typeof(LayoutLocatedItemData), typeof(ProjectLayoutData), typeof(ProjectPresetLayoutData), typeof(ProjectTemplateData));
            }
        }

        /// <summary>テーブル フォルダに貼り付けできるか</summary>
        private bool IsEnabledTableFolderPaste
        {
            // Tables may be pasted when either ordinary or graphic tables can be added, and the
            // clipboard format is the same for both.
            get { return this.IsWritableProject && (this.CanAddTable || this.CanAddGraphicTable) && ClipboardContains(typeof(ProjectTableData)); }
        }

        /// <summary>イラスト フォルダに貼り付けできるか</summary>
        private bool IsEnabledGraphicFolderPaste
        {
            get { return this.IsWritableProject && this.CanAddGraphic && ClipboardContains(typeof(ProjectGraphicData)); }
        }

        /// <summary>外字 フォルダに貼り付けできるか</summary>
        private bool IsEnabledExCharFolderPaste
        {
            get { return this.IsWritableProject && this.CanAddExChar && ClipboardContains(typeof(ProjectExCharData)); }
        }

        /// <summary>内部データに貼り付けできるか</summary>
        private bool IsEnabledInternalPaste
        {
            get { return this.IsWritableProject && this.CanAddInternal && ClipboardContains(typeof(ProjectInternalData)); }
        }
        #endregion

        #region IsEnabledMenu* - 編集メニューの可否
        /// <summary>
        /// プロジェクト以外の項目を選択しているか
        /// </summary>
        private bool HasItemSelection
        {
            get
            {
                IList<object> objects = this.SelectedObjects;
                // Only the first selected object is examined, so a selection led by the project
                // itself counts as having no item selected.
                return objects.Count > 0 && !(objects[0] is Project);
            }
        }

        /// <summary>切り取りできるか</summary>
        public bool IsEnabledMenuCut
        {
            // Cut and delete also need a writable project, while copy needs only an item
            // selection.
            get { return this.IsWritableProject && this.HasItemSelection; }
        }

        /// <summary>コピーできるか</summary>
        public bool IsEnabledMenuCopy
        {
            get { return this.HasItemSelection; }
        }

        /// <summary>貼り付けできるか</summary>
        public bool IsEnabledMenuPaste
        {
            // Paste is offered when a folder-level paste or a paste into a layout is allowed.
            get { return this.IsEnabledProjectPaste || this.IsEnabledLayoutPaste; }
        }

        /// <summary>削除できるか</summary>
        public bool IsEnabledMenuDelete
        {
            get { return this.IsWritableProject && this.HasItemSelection; }
        }
        #endregion

        #region VIEW - 表示切替
        private void toolStripSplitButtonView_MouseDown(object sender, MouseEventArgs e)
        {
            try
            {
                // ドロップダウンを開く前に、表示できるビューを更新する
                UpdateViewList();
            }
            catch (Exception ex)
            {
                // Errors while refreshing the list are shown in a message box titled with the
                // application name instead of leaving the event handler.
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void toolStripMenuItemProjectView_Click(object sender, EventArgs e)
        {
            SetViewType(ProjectViewTypes.Project);
        }

        private void toolStripMenuItemCategoryView_Click(object sender, EventArgs e)
        {
            SetViewType(ProjectViewTypes.Category);
        }

        private void toolStripMenuItemPresetLayoutView_Click(object sender, EventArgs e)
        {
            SetViewType(ProjectViewTypes.PresetLayout);
        }

        private void toolStripMenuItemTemplateView_Click(object sender, EventArgs e)
        {
            SetViewType(ProjectViewTypes.Template);
        }

        private void toolStripMenuItemPresetDataView_Click(object sender, EventArgs e)
        {
            SetViewType(ProjectViewTypes.PresetData);
        }

        private void toolStripMenuItemLayoutView_Click(object sender, EventArgs e)
        {
            SetViewType(ProjectViewTypes.Layout);
        }

        private void toolStripMenuItemTableView_Click(object sender, EventArgs e)
        {
            SetViewType(ProjectViewTypes.Table);
        }

        /// <summary>
        /// 表示形式を切り替えます。例外はメッセージで表示します。
        /// </summary>
        private void SetViewType(ProjectViewTypes viewType)
        {
            try
            {
                // Any exception from the ViewType setter is shown in a message box titled with the
                // application name instead of reaching the menu click.
                ViewType = viewType;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// ウィンドウにフォーカスが入ったら、表示しているビューにフォーカスを移します。
        /// </summary>
        private void ProjectWindow_Enter(object sender, EventArgs e)
        {
            Control control = this.VisibleProjectView as Control;
            // Focus moves only when the visible view does not already hold it, so a focused child
            // inside the view keeps the focus.
            if (control != null && !control.ContainsFocus)
            {
                control.Select();
            }
        }

        /// <summary>
        /// 破棄されるときに、次回の既定の表示形式として現在の表示形式を保存します。
        /// </summary>
        private void ProjectWindow_Disposed(object sender, EventArgs e)
        {
            // None is never stored, so the previously saved default survives a window closed
            // without a chosen view.
            if (mViewType != ProjectViewTypes.None)
            {
                Properties.Settings.Default.ProjectViewType = (int)mViewType;
            }
        }
        #endregion
    }
}
