/*
 * Holds the declarations of ProjectWindow, a docking pane derived from DockContent of the
 * DockPanel Suite library, which passes user requests about project objects to whoever subscribes.
 * Requests to create presets, categories, groups, templates, layouts, preset data and tables are
 * public events. Further requests for graphics, external characters, internal files and folders,
 * opening, clipboard operations and layout-item edits live in private delegate fields. Alongside
 * them it keeps the current project, the active view type, three breadcrumb texts and three flags,
 * plus the menus, tool strips, list views and tree view. A P/Invoke declaration of user32
 * DestroyIcon lets the class free native icon handles, which the garbage collector does not
 * release.
 */
using SylaRio.Events;
using SylaRio.ProjectViews;
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using WeifenLuo.WinFormsUI.Docking;

namespace SylaRio
{
    /// <summary>
    /// プロジェクト ウィンドウを表すクラスです。
    /// </summary>
    public partial class ProjectWindow : DockContent
    {
        /// <summary>
        /// 現在のプロジェクトを取得します。
        /// </summary>
        private DalleTro.Projects.Project mCurrentProject = null;

        /// <summary>
        /// 現在のビュータイプ
        /// </summary>
        private ProjectViewTypes mViewType;

        /// <summary>
        /// 選択オブジェクトが変更されたときに発生します。
        /// </summary>
        public event EventHandler SelectedObjectsChanged;

        /// <summary>
        /// プリセットレイアウトの作成が要求されたときに発生します。
        /// </summary>
        public event EventHandler CreatePresetLayoutRequest;

        /// <summary>
        /// カテゴリーの作成が要求されたときに発生します。
        /// </summary>
        public event EventHandler<CreateCategoryEventArgs> CreateCategoryRequest;

        /// <summary>
        /// グループの作成が要求されたときに発生します。
        /// </summary>
        public event EventHandler CreateGroupRequest;

        /// <summary>
        /// テンプレートレイアウトの作成が要求されたときに発生します。
        /// </summary>
        public event EventHandler CreateTemplateLayoutRequest;

        /// <summary>
        /// レイアウトの作成が要求されたときに発生します。
        /// </summary>
        public event EventHandler<CreateLayoutEventArgs> CreateLayoutRequest;

        /// <summary>
        /// プリセットデータの作成が要求されたときに発生します。
        /// </summary>
        public event EventHandler<CreatePresetDataEventArgs> CreatePresetDataRequest;

        /// <summary>
        /// テーブルの作成が要求されたときに発生します。
        /// </summary>
        public event EventHandler CreateTableRequest;

        /// <summary>
        /// The private delegate fields below carry the rest of the requests. Each is null until a
        /// handler is combined into it with += or assigned, so raising one without a null check
        /// such as ?.Invoke throws NullReferenceException. Being private, they can be invoked only
        /// inside ProjectWindow. A multicast delegate stored here calls its handlers in the order
        /// they were added and stops at the first handler that throws.
        /// </summary>
        private EventHandler mCreateGraphicRequest;
        private EventHandler mCreateExCharRequest;
        private EventHandler mCreateInternalFolderRequest;
        /// <summary>
        /// mCreateInternalFolderRequest and mAddInternalFileRequest use plain EventHandler, so the
        /// argument is a bare EventArgs and carries no data about which folder or file is meant.
        /// </summary>
        private EventHandler mAddInternalFileRequest;
        private EventHandler mCreateGraphicTableRequest;
        private EventHandler mCreateFolderRequest;
        /// <summary>
        /// From here each request field is an EventHandler&lt;T&gt; with its own argument class, so
        /// a handler subscribed to one field receives only that field's kind of argument object.
        /// </summary>
        private EventHandler<OpenLayoutSettingsEventArgs> mOpenLayoutSettingsRequest;
        private EventHandler<OpenObjectEventArgs> mOpenObjectRequest;
        private EventHandler<OpenPresetTableEventArgs> mOpenPresetTableRequest;
        private EventHandler<OpenUserTableEventArgs> mOpenUserTableRequest;
        /// <summary>
        /// mOpenTemplateSettingsRequest, mOpenTemplateExternalDataRequest and
        /// mOpenTemplateDatasetOrderRequest share OpenTemplateSettingsEventArgs. One handler method
        /// can therefore be attached to all three, and only the field it was invoked through tells
        /// the three requests apart.
        /// </summary>
        private EventHandler<OpenTemplateSettingsEventArgs> mOpenTemplateSettingsRequest;
        private EventHandler<OpenTemplateSettingsEventArgs> mOpenTemplateExternalDataRequest;
        private EventHandler<OpenTemplateSettingsEventArgs> mOpenTemplateDatasetOrderRequest;
        /// <summary>
        /// Adding a new object and adding an existing object are kept apart by the distinct
        /// argument classes AddNewObjectEventArgs and AddObjectEventArgs.
        /// </summary>
        private EventHandler<AddNewObjectEventArgs> mAddNewObjectRequest;
        private EventHandler<AddObjectEventArgs> mAddObjectRequest;
        /// <summary>
        /// Cut, copy, copy path, paste and delete each have their own field. A handler attached to
        /// mCopyObjectRequest is therefore not called through mCopyPathObjectRequest, even though
        /// both names speak of copying.
        /// </summary>
        private EventHandler<CutObjectEventArgs> mCutObjectRequest;
        private EventHandler<CopyObjectEventArgs> mCopyObjectRequest;
        private EventHandler<CopyPathObjectEventArgs> mCopyPathObjectRequest;
        private EventHandler<PasteObjectEventArgs> mPasteObjectRequest;
        private EventHandler<DeleteObjectEventArgs> mDeleteObjectRequest;
        /// <summary>
        /// mLayoutContextMenuClickPaste is independent of mLayoutItemContextMenuClickPaste below.
        /// The two use different argument classes and keep separate invocation lists, so
        /// subscribing to one never triggers the other.
        /// </summary>
        private EventHandler<LayoutContextMenuClickPasteEventArgs> mLayoutContextMenuClickPaste;
        private EventHandler<SetLayoutMenuItemContextMenuEventArgs> mSetLayoutMenuItemContextMenu;
        private EventHandler<SetMultiSelectLayoutItemEventArgs> mSetMultiSelectLayoutItem;
        /// <summary>
        /// Each layout-item menu action, from cut through change of object type, has its own field.
        /// Combining cells, splitting cells, equalizing row height and equalizing column width are
        /// four separate requests rather than one field with a mode.
        /// </summary>
        private EventHandler<LayoutItemContextMenuClickCutEventArgs> mLayoutItemContextMenuClickCut;
        private EventHandler<LayoutItemContextMenuClickCopyEventArgs> mLayoutItemContextMenuClickCopy;
        private EventHandler<LayoutItemContextMenuClickPasteEventArgs> mLayoutItemContextMenuClickPaste;
        private EventHandler<LayoutItemContextMenuClickDeleteEventArgs> mLayoutItemContextMenuClickDelete;
        private EventHandler<LayoutItemContextMenuClickCombineCellEventArgs> mLayoutItemContextMenuClickCombineCell;
        private EventHandler<LayoutItemContextMenuClickSplitCellEventArgs> mLayoutItemContextMenuClickSplitCell;
        private EventHandler<LayoutItemContextMenuClickEqualizeRowHeightEventArgs> mLayoutItemContextMenuClickEqualizeRowHeight;
        private EventHandler<LayoutItemContextMenuClickEqualizeColumnWidthEventArgs> mLayoutItemContextMenuClickEqualizeColumnWidth;
        private EventHandler<LayoutItemContextMenuClickGroupingEventArgs> mLayoutItemContextMenuClickGrouping;
        private EventHandler<LayoutItemContextMenuClickUnGroupingEventArgs> mLayoutItemContextMenuClickUnGrouping;
        private EventHandler<LayoutItemContextMenuClickReGroupingEventArgs> mLayoutItemContextMenuClickReGrouping;
        private EventHandler<LayoutItemContextMenuClickZorderEventArgs> mLayoutItemContextMenuClickZorder;
        private EventHandler<LayoutItemContextMenuClickChangeObjectTypeEventArgs> mLayoutItemContextMenuClickChangeObjectType;

        /// <summary>
        /// パンくずリスト（ラージ）の表示テキスト
        /// </summary>
        private string mBreadcrumbLargeText;

        /// <summary>
        /// パンくずリスト（ミドル）の表示テキスト
        /// </summary>
        private string mBreadcrumbMiddleText;

        /// <summary>
        /// パンくずリスト（スモール）の表示テキスト
        /// </summary>
        private string mBreadcrumbSmallText;

        /// <summary>
        /// mVisibleUpdateView, mCancelTreeNodeSelect and mRunningTreeNodeMouseClick start false, as
        /// every bool field does, until code in the class sets them.
        /// </summary>
        private bool mVisibleUpdateView;
        private bool mCancelTreeNodeSelect;
        private bool mRunningTreeNodeMouseClick;

        /// <summary>
        /// components is an IContainer. When it holds a System.ComponentModel.Container, disposing
        /// that container disposes every component added to it. It is null until assigned.
        /// </summary>
        private IContainer components;
        /// <summary>
        /// Each ContextMenuStrip field is matched by name with ToolStripMenuItem and
        /// ToolStripSeparator fields that share its middle part, as contextMenuStripLayoutGroup is
        /// with toolStripMenuItemLayoutGroupAddNew. The names alone do not show which items a strip
        /// actually holds.
        /// </summary>
        private ContextMenuStrip contextMenuStripProject;
        private ContextMenuStrip contextMenuStripLayoutGroup;
        private ToolStripMenuItem toolStripMenuItemLayoutGroupAddNew;
        private ToolStripMenuItem toolStripMenuItemLayoutGroupDelete;
        private ContextMenuStrip contextMenuStripLayout;
        private ToolStripMenuItem toolStripMenuItemLayoutDelete;
        private ContextMenuStrip contextMenuStripTableFolder;
        private ToolStripMenuItem toolStripMenuItemTableFolderAddNewTable;
        private ContextMenuStrip contextMenuStripTable;
        private ToolStripMenuItem toolStripMenuItemTableDelete;
        private ContextMenuStrip contextMenuStripExCharFolder;
        private ToolStripMenuItem toolStripMenuItemExCharFolderAddNew;
        private ContextMenuStrip contextMenuStripExChar;
        private ToolStripMenuItem toolStripMenuItemExCharDelete;
        private ContextMenuStrip contextMenuStripGraphicFolder;
        private ToolStripMenuItem toolStripMenuItemGraphicFolderAddNew;
        private ContextMenuStrip contextMenuStripGraphic;
        private ToolStripMenuItem toolStripMenuItemGraphicDelete;
        private ToolStripMenuItem toolStripMenuItemLayoutOpen;
        private ToolStripMenuItem toolStripMenuItemExCharOpen;
        private ToolStripMenuItem toolStripMenuItemTableOpen;
        private ToolStripMenuItem toolStripMenuItemGraphicOpen;
        /// <summary>
        /// ToolStripSeparator fields such as this one only draw a dividing line inside their menu
        /// and raise no click of their own.
        /// </summary>
        private ToolStripSeparator toolStripSeparatorLayoutGroup1;
        private ToolStripMenuItem toolStripMenuItemLayoutGroupCut;
        private ToolStripMenuItem toolStripMenuItemLayoutGroupCopy;
        private ToolStripMenuItem toolStripMenuItemLayoutGroupPaste;
        private ToolStripSeparator toolStripSeparatorLayout1;
        private ToolStripMenuItem toolStripMenuItemLayoutCut;
        private ToolStripMenuItem toolStripMenuItemLayoutCopy;
        private ContextMenuStrip contextMenuStripTemplate;
        private ToolStripMenuItem toolStripMenuItemTemplateOpen;
        private ToolStripMenuItem toolStripMenuItemTemplateDelete;
        private ToolStripMenuItem toolStripMenuItemProjectSettings;
        private ToolStripMenuItem toolStripMenuItemTemplateImportExternalData;
        private ToolStripMenuItem toolStripMenuItemTemplateAddNewPresetData;
        private ToolStripMenuItem toolStripMenuItemTemplateSettings;
        private ToolStripSeparator toolStripSeparatorTemplate3;
        private ToolStripMenuItem toolStripMenuItemTemplateCut;
        private ToolStripMenuItem toolStripMenuItemTemplateCopy;
        private ToolStripMenuItem toolStripMenuItemTableFolderPaste;
        private ToolStripSeparator toolStripSeparatorTable1;
        private ToolStripMenuItem toolStripMenuItemTableCut;
        private ToolStripMenuItem toolStripMenuItemTableCopy;
        private ToolStripMenuItem toolStripMenuItemExCharFolderPaste;
        private ToolStripSeparator toolStripSeparatorExChar1;
        private ToolStripMenuItem toolStripMenuItemExCharCut;
        private ToolStripMenuItem toolStripMenuItemExCharCopy;
        private ToolStripMenuItem toolStripMenuItemGraphicFolderPaste;
        private ToolStripSeparator toolStripSeparatorGraphic1;
        private ToolStripMenuItem toolStripMenuItemGraphicCut;
        private ToolStripMenuItem toolStripMenuItemGraphicCopy;
        private ToolStripMenuItem toolStripMenuItemLayoutSettings;
        private ContextMenuStrip contextMenuStripPreset;
        private ToolStripMenuItem toolStripMenuItemPresetOpen;
        private ToolStripMenuItem toolStripMenuItemPresetDelete;
        private ContextMenuStrip contextMenuStripTemplateFolder;
        private ToolStripSeparator toolStripSeparatorTemplateFolder1;
        private ToolStripMenuItem toolStripMenuItemTemplateFolderPaste;
        private ToolStripMenuItem toolStripMenuItemTemplateFolderAddNew;
        private ContextMenuStrip contextMenuStripTemplateGroup;
        private ToolStripMenuItem toolStripMenuItemTemplateGroupCopy;
        private ContextMenuStrip contextMenuStripGroupFolder;
        private ToolStripMenuItem toolStripMenuItemGroupFolderAddNewGroup;
        private ToolStripMenuItem toolStripMenuItemGroupFolderPaste;
        private ToolStripSeparator toolStripSeparatorGroupFolder1;
        private ToolStripSeparator toolStripSeparatorTemplate4;
        private ToolStripSeparator toolStripSeparatorLayout2;
        private ToolStripMenuItem toolStripMenuItemProjectPaste;
        private ToolStripSeparator toolStripSeparatorProject1;
        private ToolStripSeparator toolStripSeparatorExCharFolder1;
        private ToolStripSeparator toolStripSeparatorGraphicFolder1;
        private ToolStripSeparator toolStripSeparatorTableFolder1;
        private ToolStripSeparator toolStripSeparatorPreset1;
        private ToolStripSeparator toolStripSeparatorTemplate1;
        private ToolStripMenuItem toolStripMenuItemTemplateDefineExternalData;
        private ToolStripSeparator toolStripSeparatorTemplate2;
        /// <summary>
        /// toolStripLayoutCount is a ToolStrip, and toolStripLabelLayoutCount is a ToolStripLabel,
        /// which shows text and, unlike a ToolStripButton, is not meant for clicking.
        /// </summary>
        private ToolStrip toolStripLayoutCount;
        private ToolStripLabel toolStripLabelLayoutCount;
        private ToolStripMenuItem toolStripMenuItemProjectAddNew;
        private ToolStripSeparator toolStripSeparatorProject2;
        private ToolStripMenuItem toolStripMenuItemProjectAddNewGroup;
        private ToolStripMenuItem toolStripMenuItemProjectAddNewTemplate;
        private ToolStripMenuItem toolStripMenuItemProjectAddNewLayout;
        private ToolStripMenuItem toolStripMenuItemProjectAddNewTable;
        private ToolStripMenuItem toolStripMenuItemProjectAddNewGraphic;
        private ToolStripMenuItem toolStripMenuItemProjectAddNewExChar;
        private ToolStripMenuItem toolStripMenuItemProjectAddNewInternal;
        private ToolStripMenuItem toolStripMenuItemTemplateDefineDatasetOrder;
        /// <summary>
        /// Nine list-view fields and one tree view, projectTreeView, are declared. There are ten
        /// view menu items, toolStripMenuItemProjectView through toolStripMenuItemCategoryView, so
        /// the view items do not pair one-to-one with list views by name. mViewType holds the
        /// current ProjectViewTypes value.
        /// </summary>
        private TemplateListView templateListView;
        private PresetDataListView presetDataListView;
        private LayoutListView layoutListView;
        private TableListView tableListView;
        private GraphicListView graphicListView;
        private ExCharListView exCharListView;
        private InternalListView internalListView;
        private ToolStrip toolStripView;
        private ProjectTreeView projectTreeView;
        private ContextMenuStrip contextMenuStripLayoutFolder;
        private ToolStripMenuItem toolStripMenuItemLayoutFolderAddNew;
        private ToolStripSeparator toolStripSeparatorLayoutFolder1;
        private ToolStripMenuItem toolStripMenuItemLayoutFolderPaste;
        private ContextMenuStrip contextMenuStripPresetFolder;
        private ToolStripMenuItem toolStripMenuItemPresetFolderAddNew;
        private ToolStripMenuItem toolStripMenuItemProjectAddNewPresetData;
        /// <summary>
        /// Despite its name, toolStripSplitButtonView is declared as ToolStripDropDownButton, not
        /// ToolStripSplitButton. It has no separate button part and no ButtonClick event, so
        /// clicking anywhere on it opens its drop-down.
        /// </summary>
        private ToolStripDropDownButton toolStripSplitButtonView;
        private ToolStripMenuItem toolStripMenuItemProjectView;
        private ToolStripSeparator toolStripSeparatorView1;
        private ToolStripMenuItem toolStripMenuItemTemplateView;
        private ToolStripMenuItem toolStripMenuItemPresetDataView;
        private ToolStripMenuItem toolStripMenuItemLayoutView;
        private ToolStripMenuItem toolStripMenuItemTableView;
        private ToolStripMenuItem toolStripMenuItemGraphicView;
        private ToolStripMenuItem toolStripMenuItemExCharView;
        private ToolStripMenuItem toolStripMenuItemInternalView;
        private ToolStripMenuItem toolStripMenuItemLayoutDefaultSettings;
        private ContextMenuStrip contextMenuStripPresetTable;
        private ToolStripMenuItem toolStripMenuItemPresetTableOpen;
        private ToolStripSeparator toolStripSeparatorPresetTable1;
        private ToolStripMenuItem toolStripMenuItemPresetTableDefinition;
        private ToolStripMenuItem toolStripMenuItemProjectAddNewPresetLayout;
        private ContextMenuStrip contextMenuStripPresetLayoutFolder;
        private ToolStripMenuItem toolStripMenuItemPresetLayoutFolderAddNew;
        private ToolStripSeparator toolStripSeparatorPresetLayoutFolder1;
        private ToolStripMenuItem toolStripMenuItemPresetLayoutFolderPaste;
        private ContextMenuStrip contextMenuStripPresetLayout;
        private ToolStripMenuItem toolStripMenuItemPresetLayoutOpen;
        private ToolStripSeparator toolStripSeparatorPresetLayout1;
        private ToolStripMenuItem toolStripMenuItemPresetLayoutCut;
        private ToolStripMenuItem toolStripMenuItemPresetLayoutCopy;
        private ToolStripMenuItem toolStripMenuItemPresetLayoutDelete;
        private ToolStripSeparator toolStripSeparatorPresetLayout2;
        private ToolStripMenuItem toolStripMenuItemPresetLayoutSettings;
        private PresetLayoutListView presetLayoutListView;
        private ToolStripMenuItem toolStripMenuItemPresetLayoutView;
        private ToolStripMenuItem toolStripMenuItemProjectAddNewGraphicTable;
        private ToolStripMenuItem toolStripMenuItemTableFolderAddNewGraphicTable;
        /// <summary>
        /// contextMenuStripFirmware is the strip whose name-matched fields amount to a single item,
        /// toolStripMenuItemFirmwareDelete.
        /// </summary>
        private ContextMenuStrip contextMenuStripFirmware;
        private ToolStripMenuItem toolStripMenuItemFirmwareDelete;
        private CategoryListView categoryListView;
        private ToolStripMenuItem toolStripMenuItemCategoryView;
        /// <summary>
        /// toolStripCategory is a ToolStrip whose name-matched items follow: three breadcrumb
        /// levels, move-up and move-down buttons, and a filter button.
        /// </summary>
        private ToolStrip toolStripCategory;
        /// <summary>
        /// The breadcrumb levels are ToolStripButton, so each raises Click, while the two
        /// separators between them are ToolStripLabel. Their texts correspond by name to
        /// mBreadcrumbLargeText, mBreadcrumbMiddleText and mBreadcrumbSmallText.
        /// </summary>
        private ToolStripButton toolStripButtonBreadcrumbLarge;
        private ToolStripLabel toolStripLabelBreadcrumbSeparator1;
        private ToolStripButton toolStripButtonBreadcrumbMiddle;
        private ToolStripLabel toolStripLabelBreadcrumbSeparator2;
        private ToolStripButton toolStripButtonBreadcrumbSmall;
        /// <summary>
        /// toolStripButtonMoveUp and toolStripButtonMoveDown are plain ToolStripButton items, so
        /// each click raises Click once with no direction argument. The field being clicked is what
        /// tells up from down.
        /// </summary>
        private ToolStripButton toolStripButtonMoveUp;
        private ToolStripButton toolStripButtonMoveDown;
        private ContextMenuStrip contextMenuStripCategory;
        private ToolStripMenuItem toolStripMenuItemCategoryCut;
        private ToolStripMenuItem toolStripMenuItemCategoryCopy;
        private ToolStripMenuItem toolStripMenuItemCategoryDelete;
        private ContextMenuStrip contextMenuStripCategoryFolder;
        private ToolStripMenuItem toolStripMenuItemCategoryAddNew;
        private ToolStripSeparator toolStripSeparatorCategoryFolder1;
        private ToolStripMenuItem toolStripMenuItemCategoryPaste;
        /// <summary>
        /// toolStripButtonCategoryFilter is a ToolStripButton, which keeps a Checked state between
        /// clicks when CheckOnClick is set.
        /// </summary>
        private ToolStripButton toolStripButtonCategoryFilter;
        private ToolStripMenuItem toolStripMenuItemProjectAddNewFolder;
        private ToolStripMenuItem toolStripMenuItemGroupFolderAddNewFolder;
        /// <summary>
        /// The items name-matched to contextMenuStripLayoutItem cover cut, copy, paste, delete,
        /// four bring-to items, grouping, cell and equalize actions and a change of object type. By
        /// name they mirror the layout-item request fields above.
        /// </summary>
        private ContextMenuStrip contextMenuStripLayoutItem;
        private ToolStripMenuItem toolStripMenuItemLayoutItemCut;
        private ToolStripMenuItem toolStripMenuItemLayoutItemCopy;
        private ToolStripMenuItem toolStripMenuItemLayoutItemPaste;
        private ToolStripMenuItem toolStripMenuItemLayoutItemDelete;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripMenuItem toolStripMenuItemLayoutItemBringToMostForward;
        private ToolStripMenuItem toolStripMenuItemLayoutItemBringToMostBack;
        private ToolStripMenuItem toolStripMenuItemLayoutItemBringToForward;
        private ToolStripMenuItem toolStripMenuItemLayoutItemBringToBack;
        private ToolStripSeparator toolStripSeparator3;
        private ToolStripMenuItem toolStripMenuItemLayoutItemChangeObjectType;
        private ToolStripMenuItem toolStripMenuItemLayoutPaste;
        private ToolStripMenuItem toolStripMenuItemTemplatePaste;
        private ToolStripMenuItem toolStripMenuItemUngroup;
        private ToolStripMenuItem toolStripMenuILayouttemGroup;
        private ToolStripMenuItem toolStripMenuLayoutItemGroup;
        /// <summary>
        /// The group, regroup, cell and equalize items use the prefix toolStripMenu without Item,
        /// which matters when searching for them by name.
        /// </summary>
        private ToolStripMenuItem toolStripMenuLayoutItemRegroup;
        private ToolStripSeparator toolStripSeparatorGroup1;
        private ToolStripMenuItem toolStripMenuLayoutItemCombineCell;
        private ToolStripMenuItem toolStripMenuLayoutItemSplitCell;
        private ToolStripMenuItem toolStripMenuLayoutItemEqualizeRowHeight;
        private ToolStripMenuItem toolStripMenuLayoutItemEqualizeColumnWidth;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripMenuItem toolStripMenuItemPresetLayoutPaste;
        /// <summary>
        /// contextMenuStripInternal and contextMenuStripInternalFolder both have add-folder,
        /// add-file, paste and delete items matched by name. Only the former has open, cut, copy
        /// and copy-path items.
        /// </summary>
        private ContextMenuStrip contextMenuStripInternal;
        private ToolStripMenuItem toolStripMenuItemInternalOpen;
        private ToolStripSeparator toolStripSeparatorInternal1;
        private ToolStripSeparator toolStripSeparatorInternal2;
        private ToolStripMenuItem toolStripMenuItemInternalAddNewFolder;
        private ToolStripMenuItem toolStripMenuItemInternalAddFile;
        private ToolStripMenuItem toolStripMenuItemInternalCut;
        private ToolStripMenuItem toolStripMenuItemInternalCopy;
        private ToolStripMenuItem toolStripMenuItemInternalPaste;
        private ToolStripMenuItem toolStripMenuItemInternalDelete;
        private ToolStripMenuItem toolStripMenuItemInternalCopyPath;
        private ContextMenuStrip contextMenuStripInternalFolder;
        private ToolStripMenuItem toolStripMenuItemInternalFolderAddNewFolder;
        private ToolStripMenuItem toolStripMenuItemInternalFolderAddFile;
        private ToolStripMenuItem toolStripMenuItemInternalFolderPaste;
        private ToolStripMenuItem toolStripMenuItemInternalFolderDelete;
        /// <summary>
        /// toolStripInternal is the fourth ToolStrip field, after toolStripLayoutCount,
        /// toolStripView and toolStripCategory.
        /// </summary>
        private ToolStrip toolStripInternal;
        /// <summary>
        /// The order of field declarations says nothing about menu order. A ToolStripMenuItem's
        /// place in a menu comes from the Items collection of its strip, so
        /// toolStripMenuItemTableDefinition may sit anywhere in contextMenuStripTable.
        /// </summary>
        private ToolStripMenuItem toolStripMenuItemTableDefinition;

        /// <summary>
        /// アイコンハンドルを破棄します。
        /// </summary>
        /// <param name="handle">アイコンハンドル</param>
        /// <returns>成功したかどうか</returns>
        [DllImport("user32.dll", EntryPoint = "DestroyIcon", CharSet = CharSet.Auto)]
        private static extern bool DestroyIcon(IntPtr handle);
    }
}
