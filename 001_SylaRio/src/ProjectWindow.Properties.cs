/*
 * Manages the project window: which project it shows, which of its ten project views is active,
 * and what is selected in that view. The constructor starts with no view type and then applies the
 * saved view type, which runs the full switch. Assigning CurrentProject either refreshes the same
 * project, shows a new standard project, or clears the window and hides its controls. Showing a
 * project again restores the toolbars and the remembered view type. The ViewType setter swaps the
 * visible view and carries the previous selection over to it. DisplayedObjects, SelectedObjects
 * and CurrentObject pass through to whichever view is visible, with empty or null results when
 * none is.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using WeifenLuo.WinFormsUI.Docking;
using SylaRio.ProjectViews;
using SylaRio.Events;
using DalleTro.Projects;
using DalleTro.Finder;

namespace SylaRio
{
    /// <summary>
    /// プロジェクトウィンドウクラスです。
    /// </summary>
    public partial class ProjectWindow : DockContent
    {
        /// <summary>
        /// レイアウト要素の切り取りがリクエストされた時に発生します。
        /// </summary>
        public event EventHandler<LayoutItemContextMenuClickCutEventArgs> LayoutItemContextMenuClickCutRequest;

        /// <summary>
        /// レイアウト要素のコピーがリクエストされた時に発生します。
        /// </summary>
        public event EventHandler<LayoutItemContextMenuClickCopyEventArgs> LayoutItemContextMenuClickCopyRequest;

        /// <summary>
        /// レイアウト要素の貼り付けがリクエストされた時に発生します。
        /// </summary>
        public event EventHandler<LayoutItemContextMenuClickPasteEventArgs> LayoutItemContextMenuClickPasteRequest;

        /// <summary>
        /// レイアウト要素の削除がリクエストされた時に発生します。
        /// </summary>
        public event EventHandler<LayoutItemContextMenuClickDeleteEventArgs> LayoutItemContextMenuClickDeleteRequest;

        /// <summary>
        /// レイアウトのセルの結合がリクエストされた時に発生します。
        /// </summary>
        public event EventHandler<LayoutItemContextMenuClickCombineCellEventArgs> LayoutItemContextMenuClickCombineCellRequest;

        /// <summary>
        /// レイアウトの表のセルの分割がリクエストされた時に発生します。
        /// </summary>
        public event EventHandler<LayoutItemContextMenuClickSplitCellEventArgs> LayoutItemContextMenuClickSplitCellRequest;

        /// <summary>
        /// レイアウトのセルの行サイズの均等割付がリクエストされた時に発生します。
        /// </summary>
        public event EventHandler<LayoutItemContextMenuClickEqualizeRowHeightEventArgs> LayoutItemContextMenuClickEqualizeRowHeightRequest;

        /// <summary>
        /// レイアウトのセルの列サイズの均等割付がリクエストされた時に発生します。
        /// </summary>
        public event EventHandler<LayoutItemContextMenuClickEqualizeColumnWidthEventArgs> LayoutItemContextMenuClickEqualizeColumnWidthRequest;

        /// <summary>
        /// レイアウトの表の要素のグループ化がリクエストされた時に発生します。
        /// </summary>
        public event EventHandler<LayoutItemContextMenuClickGroupingEventArgs> LayoutItemContextMenuClickGroupingRequest;

        /// <summary>
        /// レイアウトの表の要素のグループ化の解除がリクエストされた時に発生します。
        /// </summary>
        public event EventHandler<LayoutItemContextMenuClickUnGroupingEventArgs> LayoutItemContextMenuClickUnGroupingRequest;

        /// <summary>
        /// レイアウトの表の要素の再グループ化がリクエストされた時に発生します。
        /// </summary>
        public event EventHandler<LayoutItemContextMenuClickReGroupingEventArgs> LayoutItemContextMenuClickReGroupingRequest;

        /// <summary>
        /// レイアウトの表の要素の表示順序の変更がリクエストされた時に発生します。
        /// </summary>
        public event EventHandler<LayoutItemContextMenuClickZorderEventArgs> LayoutItemContextMenuClickZorderRequest;

        /// <summary>
        /// レイアウトの表の要素の型の変更がリクエストされた時に発生します。
        /// </summary>
        public event EventHandler<LayoutItemContextMenuClickChangeObjectTypeEventArgs> LayoutItemContextMenuClickChangeObjectTypeRequest;

        /// <summary>
        /// <c>ProjectWindow</c>クラスの新しいインスタンスを初期化します。
        /// </summary>
        public ProjectWindow()
        {
            InitializeComponent();

            // 未選択の表示形式で初期化。
            mViewType = ProjectViewTypes.None;

            // ユーザーデータを退避。
            mBreadcrumbLargeText = toolStripButtonBreadcrumbLarge.Text;
            mBreadcrumbMiddleText = toolStripButtonBreadcrumbMiddle.Text;
            mBreadcrumbSmallText = toolStripButtonBreadcrumbSmall.Text;

            mVisibleUpdateView = true;

            // アイコン設定
            System.Drawing.Color imageTransparentColor = System.Drawing.Color.Magenta;
            System.Drawing.Bitmap icon =
                new System.Drawing.Bitmap(Properties.Resources.ProjectWindow);
            // Magenta pixels of the copied resource bitmap become transparent before the bitmap is
            // turned into the window icon.
            icon.MakeTransparent(imageTransparentColor);
            this.Icon = System.Drawing.Icon.FromHandle(icon.GetHicon());
            
            // レイアウト数を初期化。
            toolStripLabelLayoutCount.Text = string.Empty;

            // ドッキング設定
            projectTreeView.Dock = DockStyle.Fill;
            // Every view, the tree view above included, is docked to fill the same client area, so
            // the views overlap in one space.
            categoryListView.Dock = DockStyle.Fill;
            presetLayoutListView.Dock = DockStyle.Fill;
            templateListView.Dock = DockStyle.Fill;
            presetDataListView.Dock = DockStyle.Fill;
            layoutListView.Dock = DockStyle.Fill;
            tableListView.Dock = DockStyle.Fill;
            graphicListView.Dock = DockStyle.Fill;
            exCharListView.Dock = DockStyle.Fill;
            internalListView.Dock = DockStyle.Fill;

            // プロジェクト表示 既定表示シート。
            this.ViewType = (ProjectViewTypes)(SylaRio.Properties.Settings.Default.ProjectViewType);

            this.Disposed += new EventHandler(ProjectWindow_Disposed);

            mCancelTreeNodeSelect = false;
            mRunningTreeNodeMouseClick = false;
        }

        /// <summary>
        /// 表示しているプロジェクトを取得または設定します。
        /// </summary>
        public Project CurrentProject
        {
            get
            {
                return mCurrentProject;
            }
            set
            {
                // The finder is built for the incoming value before any comparison, and only its
                // IsStandardProject answer is used below.
                ProjectItemFinder itemFinder = new ProjectItemFinder(value);
                // Assigning the project already shown again only refreshes the view.
                if (mCurrentProject != null && mCurrentProject == value)
                {
                    this.UpdateView();
                    return;
                }
                // Only a different project that the finder reports as a standard project is shown;
                // a non-standard one takes the else branch and clears the window.
                if (mCurrentProject != value && itemFinder.IsStandardProject)
                {
                    // 未選択表示 -> 何かしらのビューへ復元。
                    if (!toolStripView.Visible)
                    {
                        // The view type remembered in mViewType is reused when the window comes
                        // back from the hidden state. Category falls back to Project when the new
                        // project cannot offer a category view.
                        ProjectViewTypes viewType = mViewType;
                        if (viewType == ProjectViewTypes.Category)
                        {
                            // カテゴリビューが利用できない場合は、プロジェクトビューに切り替える。
                            if (!IsAvailableCategoryView(value))
                            {
                                viewType = ProjectViewTypes.Project;
                            }
                        }
                        // 既定値は未選択表示
                        mViewType = ProjectViewTypes.None;
                        // mViewType was just reset to None, so this assignment passes the setter's
                        // equality check and rebuilds the view. For example, a remembered Project
                        // would otherwise equal mViewType and return at once, leaving no view
                        // shown. A remembered None still returns early.
                        this.ViewType = viewType;

                        // The view toolbar is shown only after the view type is applied, so the
                        // toolbar's visibility is what marks the hidden state on the next
                        // assignment.
                        toolStripView.Visible = true;
                    }

                    // レイアウト数表示が非表示の場合。
                    if (!toolStripLayoutCount.Visible)
                    {
                        toolStripLayoutCount.Visible = true;
                    }

                    // The project is stored only after ViewType has run, so the UpdateView call
                    // inside that setter still sees the previous value. That is why the view is
                    // updated again right after this assignment.
                    mCurrentProject = value;

                    this.UpdateView();

                    // After a new project is shown, the selection becomes a one-item list holding
                    // the project itself, replacing whatever the view carried over.
                    List<object> selectedObjects = new List<object>();
                    selectedObjects.Add(mCurrentProject);
                    this.SelectedObjects = selectedObjects;
                }
                else
                {
                    // Any rejected value leaves no current
                    // project and hides every child control, so a later assignment must go through
                    // the restore path above.
                    mCurrentProject = null;

                    // Assigning null always lands here, because null fails the first check and
                    // equals mCurrentProject in the second once the project is null. Only the
                    // window's direct child controls are hidden.
                    foreach (Control control in this.Controls)
                    {
                        control.Visible = false;
                    }
                }
            }
        }

        /// <summary>
        /// プロジェクトデータの表示形式を取得または設定します。
        /// </summary>
        public ProjectViewTypes ViewType
        {
            get
            {
                return mViewType;
            }
            set
            {
                // Assigning the current value does nothing. This is why the constructor and the
                // CurrentProject restore path first set mViewType to None when they need the
                // switch below to run.
                if (mViewType == value)
                {
                    return;
                }

                string itemText;
                System.Drawing.Image itemImage;
                IProjectView projectView;

                // The selection is read here, while the old view is still the visible one, so it
                // can be handed to the new view at the end.
                IList<object> selectedObjects = this.SelectedObjects;

                // The field is updated before the switch because the switch reads it, and later
                // calls in this setter see the new type.
                mViewType = value;

                switch (mViewType)
                {
                case ProjectViewTypes.Project:
                    itemText = toolStripMenuItemProjectView.Text;
                    itemImage = toolStripMenuItemProjectView.Image;
                    projectView = projectTreeView;
                    break;
                case ProjectViewTypes.Category:
                    itemText = toolStripMenuItemCategoryView.Text;
                    itemImage = toolStripMenuItemCategoryView.Image;
                    projectView = categoryListView;
                    break;
                case ProjectViewTypes.PresetLayout:
                    itemText = toolStripMenuItemPresetLayoutView.Text;
                    itemImage = toolStripMenuItemPresetLayoutView.Image;
                    projectView = presetLayoutListView;
                    break;
                case ProjectViewTypes.Template:
                    itemText = toolStripMenuItemTemplateView.Text;
                    itemImage = toolStripMenuItemTemplateView.Image;
                    projectView = templateListView;
                    break;
                case ProjectViewTypes.PresetData:
                    itemText = toolStripMenuItemPresetDataView.Text;
                    itemImage = toolStripMenuItemPresetDataView.Image;
                    projectView = presetDataListView;
                    break;

                case ProjectViewTypes.Layout:
                    itemText = toolStripMenuItemLayoutView.Text;
                    itemImage = toolStripMenuItemLayoutView.Image;
                    projectView = layoutListView;
                    break;
                case ProjectViewTypes.Table:
                    itemText = toolStripMenuItemTableView.Text;
                    itemImage = toolStripMenuItemTableView.Image;
                    projectView = tableListView;
                    break;
                case ProjectViewTypes.Graphic:
                    itemText = toolStripMenuItemGraphicView.Text;
                    itemImage = toolStripMenuItemGraphicView.Image;
                    projectView = graphicListView;
                    break;
                case ProjectViewTypes.ExChar:
                    itemText = toolStripMenuItemExCharView.Text;
                    itemImage = toolStripMenuItemExCharView.Image;
                    projectView = exCharListView;
                    break;
                case ProjectViewTypes.Internal:
                    itemText = toolStripMenuItemInternalView.Text;
                    itemImage = toolStripMenuItemInternalView.Image;
                    projectView = internalListView;
                    break;

                // None falls through to here, as does any integer from the saved setting that
                // matches no case, because the constructor casts it to the enum unchecked. The
                // split button then shows no text or image, no view is made visible, and no focus
                // is set.
                default:
                    itemText = string.Empty;
                    itemImage = null;
                    projectView = null;
                    break;
                }

                // 表示形式名に応じた表示に切り替える。
                toolStripSplitButtonView.Text = itemText;
                toolStripSplitButtonView.Image = itemImage;

                // 選択した表示形式ビューを表示。
                this.VisibleProjectView = projectView;

                // 表示を更新。
                this.UpdateView();

                // プロジェクト表示切替前の選択を引き継ぐ。
                this.SelectedObjects = selectedObjects;

                // フォーカスを適用。
                Control control = projectView as Control;
                // Select gives the new view keyboard focus. It is skipped when there is no view or
                // when the view is not a Control.
                if (control != null)
                {
                    control.Select();
                }
            }
        }

        /// <summary>
        /// 表示されているアイテムを取得します。
        /// </summary>
        public IList<object> DisplayedObjects
        {
            get
            {
                IList<object> displayedItems;

                IProjectView visibleProjectView = this.VisibleProjectView;
                // With no visible view the result is a new empty list, never null, so callers can
                // iterate it directly.
                if (visibleProjectView == null)
                {
                    displayedItems = new List<object>();
                }
                else
                {
                    displayedItems = visibleProjectView.DisplayedObjects;
                }

                return displayedItems;
            }
        }

        /// <summary>
        /// 選択されているアイテムを取得または設定します。
        /// </summary>
        public IList<object> SelectedObjects
        {
            get
            {
                IList<object> selectedItems;

                IProjectView visibleProjectView = this.VisibleProjectView;
                // Like DisplayedObjects, this returns a fresh empty list when no view is visible,
                // so changing that list has no effect on any view.
                if (visibleProjectView == null)
                {
                    selectedItems = new List<object>();
                }
                else
                {
                    selectedItems = visibleProjectView.SelectedObjects;
                }

                return selectedItems;
            }
            set
            {
                IProjectView visibleProjectView = this.VisibleProjectView;
                // With no visible view the assigned selection is dropped without error. This
                // happens, for example, when the ViewType setter switches to None and passes the
                // earlier selection here.
                if (visibleProjectView != null)
                {
                    visibleProjectView.SelectedObjects = value;
                }
            }
        }

        /// <summary>
        /// 現在のアイテムを取得します。
        /// </summary>
        protected object CurrentObject
        {
            get
            {
                object currentItem;

                IProjectView visibleProjectView = this.VisibleProjectView;
                // Unlike the list properties, this returns null rather than an empty value when no
                // view is visible, so callers must check for null.
                if (visibleProjectView == null)
                {
                    currentItem = null;
                }
                else
                {
                    currentItem = visibleProjectView.CurrentObject;
                }

                return currentItem;
            }
        }
    }
}
