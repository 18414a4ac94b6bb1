using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Windows.Forms;
using DalleTro.Elements;
using DalleTro.Finder;
using DalleTro.Projects;
using SylaRio.Language;
using SylaRio.Properties;
using Microsoft.Win32;


namespace SylaRio.ProjectViews
{
    /// <summary>
    /// project TreeView
    /// </summary>
    public class ProjectTreeView : TreeView, IProjectView
    {
        #region Definitions

        /// <summary>
        /// Keys stored as TreeNode.Name for the folder nodes and for the single preset-table and
        /// firmware nodes. Folder nodes other than the project root carry a null Tag, so
        /// FindNodeWithObject, SelectedFolder and the folder switch cases recognise them only by
        /// these names. Renaming a key changes which branches those methods search or report.
        /// </summary>
        private const string ProjectFolderKey = "PROJECTFOLDER";
        private const string PresetTableKey = "PRESETTABLE";
        private const string PresetLayoutFolderKey = "PRESETLAYOUTFOLDER";
        private const string TemplateFolderKey = "TEMPLATEFOLDER";
        private const string LayoutFolderKey = "LAYOUTFOLDER";
        private const string TableFolderKey = "TABLEFOLDER";
        private const string GraphicFolderKey = "GRAPHICFOLDER";
        private const string ExCharFolderKey = "EXCHARFOLDER";
        private const string InternalFolderKey = "INTERNALFOLDER";
        private const string FirmwareKey = "FIRMWARE";

        /// <summary>
        /// Win32 tree-view message numbers, written as TV_FIRST (0x1100) plus an offset, and the
        /// extended-style bit that OnHandleCreated sends to turn on the control's native double
        /// buffering.
        /// </summary>
        private const int TVM_SETEXTENDEDSTYLE = 0x1100 + 44;
        private const int TVM_GETEXTENDEDSTYLE = 0x1100 + 45;
        private const int TVS_EX_DOUBLEBUFFER = 0x0004;

        /// <summary>
        /// Maximum number of layouts for which groups are expanded automatically
        /// </summary>
        private const int MaxAutoExpandLayouts = 30;

        /// <summary>
        /// ItemType
        /// </summary>
        public enum ItemImageIndex
        {
            /// <summary>
            /// project
            /// </summary>
            ProjectFolder = 0,

            /// <summary>
            /// folder　Template
            /// </summary>
            TemplateFolder,

            /// <summary>
            /// folder　layout
            /// </summary>
            LayoutFolder,

            /// <summary>
            /// a group　of templates
            /// </summary>
            TemplateGroup,

            /// <summary>
            /// a group　of layouts
            /// </summary>
            LayoutGroup,

            /// <summary>
            /// template
            /// </summary>
            Template,

            /// <summary>
            /// layout
            /// </summary>
            Layout,
            
            /// <summary>
            /// preset
            /// </summary>
            Preset,

            /// <summary>
            /// folder  table
            /// </summary>
            TableFolder,

            /// <summary>
            /// table
            /// </summary>
            Table,

            /// <summary>
            /// graphic table
            /// </summary>
            GraphicTable,

            /// <summary>
            /// folder  graphic
            /// </summary>
            GraphicFolder,

            /// <summary>
            /// graphic
            /// </summary>
            Graphic,

            /// <summary>
            /// folder exChar
            /// </summary>
            ExCharFolder,

            /// <summary>
            /// exChar
            /// </summary>
            ExChar,

            /// <summary>
            /// PresetTable
            /// </summary>
            PresetTable,

            /// <summary>
            /// PresetLayoutFolder
            /// </summary>
            PresetLayoutFolder,

            /// <summary>
            /// PresetLayout
            /// </summary>
            PresetLayout,

            /// <summary>
            /// Firmware
            /// </summary>
            Firmware,

            /// <summary>
            /// String
            /// </summary>
            ToolString,

            /// <summary>
            /// Price
            /// </summary>
            ToolPrice,

            /// <summary>
            /// Barcode
            /// </summary>
            ToolBarcode,

            /// <summary>
            /// DateTime
            /// </summary>
            ToolDateTime,

            /// <summary>
            /// Sequence
            /// </summary>
            ToolSequence,

            /// <summary>
            /// Graphic
            /// </summary>
            ToolGraphic,

            /// <summary>
            /// GraphicField
            /// </summary>
            ToolGraphicField,

            /// <summary>
            /// Line
            /// </summary>
            ToolLine,

            /// <summary>
            /// Frame
            /// </summary>
            ToolFrame,

            /// <summary>
            /// Table
            /// </summary>
            ToolTable,

            /// <summary>
            /// Command
            /// </summary>
            ToolCommand,

            /// <summary>
            /// Selected
            /// </summary>
            Selected,

            /// <summary>
            /// NonSelected
            /// </summary>
            NonSelected,

            /// <summary>
            /// InternalData folder
            /// </summary>
            InternalFolder,

            /// <summary>
            /// InternalDataファイル ファイル
            /// </summary>
            InternalDataFile,

            /// <summary>
            /// InternalDataフォルダ フォルダ
            /// </summary>
            InternalDataFolder,

            /// <summary>
            /// InternalDataファイル 画像ファイル
            /// </summary>
            InternalDataFileImage,

            /// <summary>
            /// InternalDataファイル 動画ファイル
            /// </summary>
            InternalDataFileMovie,

            /// <summary>
            /// InternalDataファイル WEBファイル
            /// </summary>
            InternalDataFileWeb,

            /// <summary>
            /// group　of Layout Item
            /// </summary>
            ItemGroup,
        }
        #endregion

        #region Events

        /// <summary>
        /// Will be raised, when the selected object in the tree changed
        /// </summary>
        public event EventHandler SelectionChanged;

        /// <summary>
        /// Raises the SelectionChanged event
        /// </summary>
        protected virtual void OnSelectionChanged()
        {
            // The delegate is copied to a local before the null check, so a handler removed
            // between the check and the call cannot cause a null invocation. The event carries a
            // fresh EventArgs and no data; subscribers read SelectedObjects or CurrentObject to
            // learn what changed.
            EventHandler handler = SelectionChanged;
            if (handler != null)
            {
                handler(this, new EventArgs());
            }
        }
        #endregion

        #region Fields
        /// <summary>
        /// Container created in InitializeComponent that owns imageListProject, so disposing it in
        /// Dispose also releases the image list and its bitmaps.
        /// </summary>
        private IContainer components;

        /// <summary>
        /// The image list for the tree
        /// </summary>
        private ImageList imageListProject;

        /// <summary>
        /// The object for the tree-view
        /// </summary>
        private Project mProject;
        #endregion

        #region Constructor

        /// <summary>
        /// initialize 'new	ProjectTreeView'
        /// </summary>
        public ProjectTreeView()
            : base()
        {
            // This call must come before the image additions below, because it creates
            // imageListProject and attaches it to the tree.
            InitializeComponent();

            // Every section starts visible. These flags are read only while nodes are built, so a
            // change made after construction shows up only at the next Project assignment or
            // update.
            mPresetTableVisible = true;
            mPresetLayoutVisible = true;
            mGroupVisible = true;
            mTemplateVisible = true;
            mLayoutVisible = true;
			mPresetVisible = true;
            mTableVisible = true;
            mGraphicVisible = true;
            mExCharVisible = true;
            mInternalVisible = true;

            // No multi-selection at start, so right-clicks select nodes normally and OnDrawNode
            // highlights the selected node as usual.
            mMultiSelectedFlg = false;


        // the imageList
            ImageList.ImageCollection images = imageListProject.Images;
            // Images are added in exactly the order of ItemImageIndex, because every node sets
            // ImageIndex by casting that enum to int. Inserting, removing or reordering one image
            // shifts every icon after it. PresetLayoutFolder and PresetLayout reuse the template
            // folder and template bitmaps, and the Ram bitmap sits at Firmware's position.
            images.Add(Resources.Project16);
            images.Add(Resources.TemplateFolder16);
            images.Add(Resources.LayoutFolder16);
            images.Add(Resources.TemplateGroup16);
            images.Add(Resources.LayoutGroup16);
            images.Add(Resources.Template16);
            images.Add(Resources.Layout16);
            images.Add(Resources.Preset16);
            images.Add(Resources.TableFolder16);
            images.Add(Resources.Table16);
            images.Add(Resources.GraphicTable16);
            images.Add(Resources.GraphicFolder16);
            images.Add(Resources.Graphic16);
            images.Add(Resources.ExCharFolder16);
            images.Add(Resources.ExChar16);
            images.Add(Resources.PresetTable16);
            images.Add(Resources.TemplateFolder16);
            images.Add(Resources.Template16);
            images.Add(Resources.Ram);
            images.Add(Resources.ToolString);
            images.Add(Resources.ToolPrice);
            images.Add(Resources.ToolBarcode);
            images.Add(Resources.ToolDateTime);
            images.Add(Resources.ToolSequence);
            images.Add(Resources.ToolGraphic);
            images.Add(Resources.ToolGraphicField);
            images.Add(Resources.ToolLine);
            images.Add(Resources.ToolFrame);
            images.Add(Resources.ToolTablle);
            images.Add(Resources.ToolCommand);
            images.Add(Resources.SelectedItem);
            images.Add(Resources.NonSelectedItem);
            images.Add(Resources.InternalFolder16);
            images.Add(Resources.InternalDataFile16);
            images.Add(Resources.InternalDataFolder16);
            images.Add(Resources.InternalDataFileImage16);
            images.Add(Resources.InternalDataFileMovie16);
            images.Add(Resources.InternalDataFileWeb16);
            images.Add(Resources.LayoutGroupFolder16);

            // Turns on managed double buffering. OnHandleCreated additionally sets the native
            // tree-view double-buffer style.
            DoubleBuffered = true;
        }

        /// <summary>
        /// Release the resources used by the component
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            // Follows the standard dispose pattern: owned components, here the image list, are
            // released only on explicit disposal and not during finalization. The base TreeView is
            // disposed in both cases.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Initialize the components
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            imageListProject = new ImageList(components);
            SuspendLayout();

            // imageListProject
            imageListProject.ColorDepth = ColorDepth.Depth24Bit;
            imageListProject.ImageSize = new Size(16, 16);
            imageListProject.TransparentColor = Color.Magenta;

            // ProjectTreeView
            ImageIndex = 0;
            ImageList = imageListProject;
            SelectedImageIndex = 0;
            ResumeLayout(false);
        }
        #endregion

        #region Properties
        /// <summary>
        /// Get current displayed objects
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public virtual IList<object> DisplayedObjects
        {
            get
            {
                throw new NotSupportedException();
            }
        }

        /// <summary>
        /// Get or set the selected objects.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public virtual IList<object> SelectedObjects
        {
            get
            {
                // The list never holds more than one object: the selected node's Tag. Folder nodes
                // and layout-item type nodes have a null Tag, so selecting them gives an empty
                // list, as does having no selection at all. The root node gives the project
                // itself.
                var result = new List<object>();
                object o = SelectedNode == null ? null : SelectedNode.Tag;
                if (o != null)
                {
                    result.Add(o);
                }
                return result;
            }

            set
            {
                // The multi-select flag is recomputed on every assignment and stays true only when
                // more than one object is passed. OnMouseDown and OnDrawNode read it after this
                // setter returns.
                mMultiSelectedFlg = false;        // 変更

                // オブジェクトを変数に格納
                object o;
                // A null list clears the selection and puts the tree back into normal drawing, so
                // OnDrawNode is no longer called.
                if (value == null)
                {
                    DrawMode = TreeViewDrawMode.Normal;
                    o = null;
                }
                else
                {
                    int count = value.Count;
                    // With a single object, owner drawing is used only for a layout item while
                    // Shift is held. This lets OnDrawNode paint that item without the highlight
                    // colour.
                    if (count == 1)
                    {
                        o = value[0];
                        if (o is LayoutItem && ModifierKeys == Keys.Shift)
                        {
                            DrawMode = TreeViewDrawMode.OwnerDrawText;
                        }
                        else
                        {
                            DrawMode = TreeViewDrawMode.Normal;
                        }
                    }
                    else if (count > 1)
                    {
                        // Several objects always switch to owner drawing. A node is focused only
                        // when every object is a LayoutItem or LayoutGroup; a mixed list, for
                        // example an item together with a table, selects nothing.
                        DrawMode = TreeViewDrawMode.OwnerDrawText;
                        bool isLayoutItems = true;
                        mMultiSelectedFlg = true;        // 変更
                        foreach (object item in value)
                        {
                            if (!(item is LayoutItem) && !(item is LayoutGroup))
                            {
                                isLayoutItems = false;
                                break;
                            }
                        }
                        // Choose which of the layout objects gets the tree's single real
                        // selection. The others are shown only through their Selected icons.
                        if (isLayoutItems)
                        {
                            o = null;
                            // Prefer the object whose node is already selected so the focus does
                            // not jump. Example: value holds items A and B and B's node is
                            // selected, so o becomes B; if neither node is selected, o falls back
                            // to A, the first entry.
                            if (SelectedNode != null)
                            {
                                if (SelectedNode.Tag is LayoutItem ||
                                         SelectedNode.Tag is LayoutGroup)
                                {
                                    foreach (object item in value)
                                    {
                                        if (item == SelectedNode.Tag)
                                        {
                                            o = item;
                                            break;
                                        }
                                    }
                                }
                            }

                            if (o == null)
                            {
                                o = value[0];
                            }
                        }
                        else
                        {
                            // A mixed multi-selection cannot be shown as one tree node, so the
                            // selection is cleared.
                            o = null;
                        }
                    }
                    else
                    {
                        // An empty list is treated like null and clears the selection.
                        o = null;
                    }
                }

                // 変更前の選択ノード
                TreeNode previousNode = SelectedNode;

                // 全体ツリー選択状態変更処理
                if (o == null)
                {
                    // 解除する場合

                    SelectedNode = null;
                }
                else
                {
                    // 設定する場合

                    SelectedNode = FindNodeWithObject(o);
                }

                // First branch: the new selection is an existing layout-item or item-group node.
                // Before the selection icons are set, the group nodes of its layout are compared
                // with the layout's current groups and are rebuilt or pruned when they no longer
                // match.
                if (SelectedNode != null &&
                    (SelectedNode.Tag is LayoutItem ||
                     SelectedNode.Tag is LayoutGroup))
                {
                    // ノードが選択されていた場合
                    LayoutItem item = SelectedNode.Tag as LayoutItem;
                    LayoutGroup group = SelectedNode.Tag as LayoutGroup;
                    IList<LayoutItem> UserItems = new List<LayoutItem>();
                    IList<LayoutGroup> layoutGroups = new List<LayoutGroup>();

                    if (item != null)
                    {
                        // Both lists come from the item's finder, which covers the whole layout
                        // the item belongs to, not just the item's own type node.
                        UserItems = item.LayoutFinder.UserItems;
                        layoutGroups = item.LayoutFinder.Groups;

						// ここでの表示状態確認
						bool isExistenceSettingGroupNode = false;
						// An item node sits under a type node whose parent is the layout node, so
						// Parent.Parent.Nodes lists all type nodes of the layout. The group
						// container is recognised by the ItemGroup icon that SetItemGroupList
						// gives it, because type nodes have no Tag to test.
						foreach (TreeNode itemNode in SelectedNode.Parent.Parent.Nodes)
						{
							if (itemNode.ImageIndex == (int)ItemImageIndex.ItemGroup)
							{ 
								isExistenceSettingGroupNode = true;

								//ここでの表示確認
								if (layoutGroups.Count != itemNode.Nodes.Count)
								{
									// The number of group nodes differs from the layout's group
									// count. If the layout has no groups left, the whole container
									// is removed; otherwise the layout's item and group nodes are
									// rebuilt through setIsSelectLayoutItemCreateTreeView.
									if (layoutGroups.Count == 0)
									{
										itemNode.Remove();
									}
									else
									{
										//帳票アイテムノードツリーの作成（グループ作成あり）
										setIsSelectLayoutItemCreateTreeView(UserItems, layoutGroups, item.LayoutFinder.Parent);
									}
								}
								else
								{
									//名称変更があった場合の処理　ここから
									foreach (TreeNode ItemGroup in itemNode.Nodes)
									{
										// The count is the same, so re-point each group node's Tag
										// to the current LayoutGroup with the same name, matched
										// against the old Tag's ToString(). Afterwards the
										// reference comparisons in Contains and FindNodeWithObject
										// see the live instances and not objects the layout has
										// replaced.
										if (ItemGroup.Tag is LayoutGroup)
										{
											foreach (LayoutGroup group1 in layoutGroups)
											{
												if (group1.Name == ItemGroup.Tag.ToString())
												{
													ItemGroup.Tag = group1;//レイアウトアイテムのグループのチェック
												}
											}
										}
									}

									// If any group node's Tag is still not among the current
									// groups after re-pointing, a group was renamed or replaced
									// even though the count matches, so the layout's nodes are
									// rebuilt.
									bool isExistenceLayoutGroupFinder = false;
									foreach (TreeNode ItemGroup in itemNode.Nodes)
									{
										LayoutGroup grp = ItemGroup.Tag as LayoutGroup;
										if ((grp != null) &&
												(!layoutGroups.Contains(grp)))
										{
											isExistenceLayoutGroupFinder = true;
											break;
										}
									}
									if (isExistenceLayoutGroupFinder)
									{
										//帳票アイテムノードツリーの作成（グループ作成あり）
										setIsSelectLayoutItemCreateTreeView(UserItems, layoutGroups, item.LayoutFinder.Parent);
									}
									//名称変更があった場合の処理　ここまで
								}
							}
						}
						// The layout has groups but no container node yet, for example just after
						// its first group was made, so the item and group nodes are built now.
						if ((!isExistenceSettingGroupNode) && (layoutGroups.Count > 0))
						{
							//帳票アイテムノードツリーの作成（グループ作成あり）
							setIsSelectLayoutItemCreateTreeView(UserItems, layoutGroups, item.LayoutFinder.Parent);
						}
					}
					else if (group != null)
					{
						// For a selected group node the parent is the group container itself, so
						// its child count is compared directly with the layout's group count.
						layoutGroups = group.LayoutFinder.Groups;
						UserItems = group.LayoutFinder.UserItems;

						//帳票のグループのノードの数と違った場合は
						if (layoutGroups.Count != SelectedNode.Parent.Nodes.Count)
						{
							// When the count differs and no groups remain, the container is
							// removed, taking the selected node with it. Otherwise only the
							// selected group's own node is removed.
							if (layoutGroups.Count == 0)
							{
								SelectedNode.Parent.Remove();
							}
							else
							{
								SelectedNode.Parent.Nodes.Remove(SelectedNode);
							}
						}
						else
						{
							// Re-point the container's group Tags to the current groups of the
							// same name, for the same reason as in the item case.
							foreach(TreeNode itemGtoup in SelectedNode.Parent.Nodes)
							{
								if (itemGtoup.Tag is LayoutGroup)
								{
									foreach (LayoutGroup group1 in layoutGroups)
									{
										if (group1.Name == itemGtoup.Tag.ToString())
										{
											itemGtoup.Tag = group1;//レイアウトアイテムのグループのチェック
										}
									}
								}
							}

							// A group Tag still missing from the current list after re-pointing
							// means the group set changed, so the layout's item and group nodes
							// are rebuilt.
							bool isCreateItemTreeViewOnlyIncludeGroup = false;
							foreach (TreeNode ItemGroup in SelectedNode.Parent.Nodes)
							{
								LayoutGroup grp = ItemGroup.Tag as LayoutGroup;
								if ((grp != null) &&
										(!layoutGroups.Contains(grp)))
								{
									isCreateItemTreeViewOnlyIncludeGroup = true;
									break;
								}
							}
							if (isCreateItemTreeViewOnlyIncludeGroup)
							{
								//帳票アイテムノードツリーの作成（グループ作成あり）
								setIsSelectLayoutItemCreateTreeView(UserItems, layoutGroups, group.LayoutFinder.Parent);
							}
						}
					}

					// Finally, every item and group node of the layout gets the Selected or
					// NonSelected icon, depending on whether its object is in value. The parent of
					// each selected node is expanded so it can be seen.
					if ((item != null) || (group != null))
					{
						setIsSelectImage(layoutGroups, value);
						setIsSelectImage(UserItems, value);
					}
                }
                else if (SelectedNode != null && SelectedNode.Tag is ProjectLayout)
                {
                    // Second branch: a layout, template or preset-layout node is selected. Its
                    // item nodes exist only while its design window is open; when the window is
                    // closed they are removed.
                    ProjectLayout layout = (ProjectLayout)SelectedNode.Tag;

                    if (layout != null)

                    {
                        // Items and groups are read from the layout object, which is only asked
                        // for while the design window is open.
                        if (layout.IsOnOpenLayoutDesignWindow)
                        {
                            IList<LayoutItem> UserItems = layout.GetLayout().UserItems;
                            IList<LayoutGroup> layoutGroups = layout.GetLayout().Groups;
                            IList<ProjectPreset> PresetItems = new List<ProjectPreset>();
                            // Only templates have presets. Preset nodes sit before the item type
                            // nodes under a template node.
                            if (layout is ProjectTemplate)
                            {
                                PresetItems = ((ProjectTemplate)layout).Presets;
                            }
                            // If the layout node has exactly as many children as presets, no item
                            // type nodes exist yet. They are built if the layout has any items or
                            // groups.
                            if (SelectedNode.Nodes.Count == PresetItems.Count)
                            {
                                if (UserItems.Count != 0 ||
                                     layoutGroups.Count != 0)
                                {
                                    setIsSelectLayoutItemCreateTreeView(UserItems, layoutGroups, layout);
                                }
                            }

                            // Re-point item, group and preset Tags to the current objects with the
                            // same name, then count the preset nodes plus all grandchildren.
                            // Example: 2 presets, a text type node with 3 items and a group
                            // container with 1 group give 2 + 3 + 1 = 6; the model has 3 items + 1
                            // group + 2 presets = 6, so nothing is pruned.
                            int count = 0;

                            foreach (TreeNode node in SelectedNode.Nodes)
                            {
                                foreach (TreeNode itemnode in node.Nodes)
                                {
                                    if (itemnode.Tag is LayoutItem)
                                    {
                                        foreach (LayoutItem lay_item in UserItems)
                                        {
                                            if (lay_item.Name == itemnode.Tag.ToString())
                                            {
                                                itemnode.Tag = lay_item;
                                            }
                                        }
                                    }
                                    else if (itemnode.Tag is LayoutGroup)
                                    {
                                        foreach (LayoutGroup group in layoutGroups)
                                        {
                                            if (group.Name == itemnode.Tag.ToString())
                                            {
                                                itemnode.Tag = group;
                                            }
                                        }
                                    }
                                }


                                if (node.Tag is ProjectPreset)
                                {
                                    foreach (ProjectPreset preset in PresetItems)
                                    {
                                        if (preset.Name == node.Tag.ToString())
                                        {
                                            node.Tag = preset;
                                        }
                                    }
                                    count++;
                                }

                                count += node.Nodes.Count;
                            }
                            int presetItemCount = UserItems.Count + layoutGroups.Count + PresetItems.Count;

                            // A mismatch between the counted nodes and the model prunes the nodes
                            // whose Tags are no longer in the model.
                            if (presetItemCount != count)
                            {
                                removeLayoutItemNode(UserItems, layoutGroups, PresetItems);
                            }

                            // With the layout node itself selected, no item or group counts as
                            // selected, so all of their icons are reset.
                            foreach (TreeNode node in SelectedNode.Nodes)
                            {
                                foreach (TreeNode itemnode in node.Nodes)
                                {
                                    if (itemnode.Tag is LayoutItem ||
                                        itemnode.Tag is LayoutGroup)
                                    {
                                        itemnode.ImageIndex = (int)ItemImageIndex.NonSelected;
                                        itemnode.SelectedImageIndex = (int)ItemImageIndex.NonSelected;
                                    }
                                }
                            }
                        }
                        else
                        {
                            // The design window is closed, so all item nodes of this layout are
                            // removed and the node is collapsed.
                            removeLayoutItemNode();
                        }
                    }
                }
                else if (o != null)
                {
                    // Third branch: o is a layout item or group for which FindNodeWithObject found
                    // no node. This happens when its layout's item nodes were never built. They
                    // are built now, the icons are set, and the lookup is repeated so the new node
                    // can be selected.
                    if (o is LayoutItem || o is LayoutGroup)
                    {
                        LayoutItem item = o as LayoutItem;
                        LayoutGroup group = o as LayoutGroup;
                        ProjectLayout layout = null;
                        IList<LayoutItem> UserItems = new List<LayoutItem>();
                        IList<LayoutGroup> layoutGroups = new List<LayoutGroup>();
                        if (item != null)
                        {
                            UserItems = item.LayoutFinder.UserItems;
                            layoutGroups = item.LayoutFinder.Groups;
                            layout = item.LayoutFinder.Parent;
                        }
                        else if (group != null)
                        {
                            UserItems = group.LayoutFinder.UserItems;
                            layoutGroups = group.LayoutFinder.Groups;
                            layout = group.LayoutFinder.Parent;
                        }
                        if (item != null || group != null)
                        {
                            //帳票アイテムノードツリーの作成（グループ作成あり）
                            setIsSelectLayoutItemCreateTreeView(UserItems, layoutGroups, layout);
                            setIsSelectImage(UserItems, value);
                            setIsSelectImage(layoutGroups, value);
                        }
                        // Assigning SelectedNode here raises AfterSelect, which OnAfterSelect
                        // turns into SelectionChanged.
                        SelectedNode = FindNodeWithObject(o);
                    }
                }

                // 各クラスのイベント通知処理

                if (SelectedNode == null && previousNode != null)
                {
                    // Only the change from a selected node to no selection is raised here;
                    // selecting a node is reported through OnAfterSelect.
                    OnSelectionChanged();
                }

            }
        }

        /// <summary>
        /// Root object of the view
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public virtual object RootObject
        {
            get
            {
                return null;
            }
        }


/// <summary>
/// Prunes the selected layout node's child nodes against the model, so SelectedNode must be that
/// layout node. The nodes to drop are collected first so no collection is changed while it is being
/// enumerated.
/// </summary>
private void removeLayoutItemNode(
			IList<LayoutItem> UserItems, IList<LayoutGroup> layoutGroups,IList<ProjectPreset> PresetItems)
		{
			List<TreeNode> removeTreeNode = new List<TreeNode>();
			foreach(TreeNode itemnode in SelectedNode.Nodes)
			{
				foreach (TreeNode node in itemnode.Nodes)
				{
					if (node.Tag is LayoutItem)
					{
						if(!UserItems.Contains((LayoutItem)node.Tag))
						{
							removeTreeNode.Add(node);
						}
					}
					else if (node.Tag is LayoutGroup)
					{
						if (!layoutGroups.Contains((LayoutGroup)node.Tag))
						{
							removeTreeNode.Add(node);
						}
					}
				}
				if (itemnode.Tag is ProjectPreset)
				{
					if (!PresetItems.Contains((ProjectPreset)itemnode.Tag))
					{
						removeTreeNode.Add(itemnode);
					}
				}
			}
			// Each collected node is removed from whichever child collection holds it; Remove does
			// nothing in the others. A non-preset child left with no children, such as an emptied
			// type node, is removed as well. The inner loop then stops, because SelectedNode.Nodes
			// has just changed under its foreach.
			foreach (TreeNode node in removeTreeNode)
			{
				foreach (TreeNode node2 in SelectedNode.Nodes)
				{
					node2.Nodes.Remove(node);
					if (node2.Nodes.Count == 0)
					{
						if (!(node2.Tag is ProjectPreset))
						{
							SelectedNode.Nodes.Remove(node2);
							break;
						}
					}
				}
			}
		}

		/// <summary>
		/// Removes every grandchild of the selected layout node, then each non-preset child that is
		/// left empty, keeping preset nodes, and finally collapses the layout node. Used when the
		/// layout's design window is closed.
		/// </summary>
		private void removeLayoutItemNode()
		{
			List<TreeNode> removeTreeNode = new List<TreeNode>();
			foreach (TreeNode itemnode in SelectedNode.Nodes)
			{
				foreach (TreeNode node in itemnode.Nodes)
				{
					removeTreeNode.Add(node);
				}
			}
			foreach (TreeNode node in removeTreeNode)
			{
				foreach (TreeNode node2 in SelectedNode.Nodes)
				{
					node2.Nodes.Remove(node);
					if (node2.Nodes.Count == 0)
					{
						if (!(node2.Tag is ProjectPreset))
						{
							SelectedNode.Nodes.Remove(node2);
							break;
						}
					}
				}
			}
			SelectedNode.Collapse();
		}

		    /// <summary>
		    /// Gives each item node the Selected icon when its item is in value, compared by
		    /// reference, and NonSelected otherwise. Items without a node are skipped. Each item
		    /// costs one full FindNodeWithObject search over the tree.
		    /// </summary>
		    private void setIsSelectImage(IList<LayoutItem> UserItems, IList<object> value)
        {
            bool isSelect;
            foreach (LayoutItem item1 in UserItems)
            {
                isSelect = false;
                foreach (object val in value)
                {
                    if ((val is LayoutItem) && (item1 == val))
                    {
                        isSelect = true;
                    }
                }
                TreeNode itemNode = FindNodeWithObject(item1);
                if (itemNode != null)
                {
                    if (isSelect)
                    {
                        // The parent is the item's type node. Expanding it makes a selected item
                        // visible even when the type node was collapsed.
                        if (!itemNode.Parent.IsExpanded)
                        {
                            itemNode.Parent.Expand();
                        }
                        setSelectLayoutItemImage(itemNode);
                    }
                    else
                    {
                        itemNode.ImageIndex = (int)ItemImageIndex.NonSelected;
                        itemNode.SelectedImageIndex = (int)ItemImageIndex.NonSelected;
                    }
                }
            }
        }

        /// <summary>
        /// Same as the item overload, but for LayoutGroup objects, whose nodes live under the group
        /// container node.
        /// </summary>
        private void setIsSelectImage(IList<LayoutGroup> layoutGroupss, IList<object> value)
        {
            bool isSelect;
            foreach (LayoutGroup item1 in layoutGroupss)
            {
                isSelect = false;
                foreach (object val in value)
                {
                    if ((val is LayoutGroup) && (item1 == val))
                    {
                        isSelect = true;
                    }
                }
                TreeNode itemNode = FindNodeWithObject(item1);
                if (itemNode != null)
                {
                    if (isSelect)
                    {
                        if (!itemNode.Parent.IsExpanded)
                        {
                            itemNode.Parent.Expand();
                        }
                        setSelectLayoutItemImage(itemNode);
                    }
                    else
                    {
                        itemNode.ImageIndex = (int)ItemImageIndex.NonSelected;
                        itemNode.SelectedImageIndex = (int)ItemImageIndex.NonSelected;
                    }
                }
            }
        }

        /// <summary>
        /// Rebuilds the item and group nodes of one layout node in place. selectIndex records where
        /// the selected node sat among the layout's direct children, or -1 if it is deeper, so
        /// RemoveNodeFrom can reselect that position if the selected node is trimmed.
        /// </summary>
        private void setIsSelectLayoutItemCreateTreeView(IList<LayoutItem> UserItems, IList<LayoutGroup> layoutGropus, ProjectLayout projectLayout)
        {
            List<LayoutItem> layoutAllItems = new List<LayoutItem>(UserItems);
            List<LayoutGroup> layoutAllGroups = new List<LayoutGroup>(layoutGropus);

            // The layout must already have a node; this method only fills it and never creates
            // one.
            TreeNode nodeLayout = FindNodeWithObject(projectLayout);

            // Captured before any node is moved, because the positions change once
            // SetLayoutItemTreeView starts placing type nodes.
            int selectIndex = nodeLayout.Nodes.IndexOf(SelectedNode);
            int itemCount = 0;

            // A template's presets keep the first child positions, so the running index starts
            // after them. Example: with 2 presets, the first type node goes to index 2.
            if (projectLayout is ProjectTemplate)
            {
                if (((ProjectTemplate)projectLayout).Presets.Count != 0)
                {
                    itemCount = ((ProjectTemplate)projectLayout).Presets.Count;
                }
            }
            // Example: a template with 2 presets, text items and one group gets its text type node
            // at 2 and its group container at 3. SetLayoutItemTreeView returns 4, and every child
            // from index 4 on is removed.
            itemCount = SetLayoutItemTreeView(layoutAllItems, layoutAllGroups, nodeLayout, itemCount, mProject.IsEnabledSetPrint, mProject.IsEnableHeedAndTailLabel);

            RemoveNodeFrom(nodeLayout.Nodes, itemCount, selectIndex);
            // Expanded so the rebuilt item nodes are visible straight away.
            nodeLayout.Expand();
        }

        /// <summary>
        /// return the tag corresponding to the tree so that the tree-view indicates selection status
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public virtual object CurrentObject
        {
            get
            {
                // searching for the tag, for which selecting status is needed
                TreeNode node = SelectedNode;
                // Same object the SelectedObjects getter would return, but unwrapped: null when
                // nothing is selected or when the selected node has no Tag.
                object o = node == null ? null : node.Tag;

                // the object, that is needed. it is seleceed on tree-view component
                return o;
            }
        }

        /// <summary>
        /// Get selected folder type
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public virtual ProjectViewFolderTypes SelectedFolder
        {
            get
            {
                ProjectViewFolderTypes result;
                TreeNode node = SelectedNode;
                // No selection gives None.
                if (node == null)
                {
                    result = ProjectViewFolderTypes.None;
                }
                else
                {
                    // Nodes whose Tag is not a ProjectGroup are classified by their Name. The root
                    // matches because its Tag is the project and its Name is the project folder
                    // key. Object nodes, layout-item type nodes and the preset-table node have
                    // other names and give None.
                    var group = node.Tag as ProjectGroup;
                    if (group == null)
                    {
                        // Tag is not of ProjectGroup so examine the node's key
                        switch (node.Name)
                        {
                            case ProjectFolderKey:
                                result = ProjectViewFolderTypes.Project;
                                break;
                            case PresetLayoutFolderKey:
                                result = ProjectViewFolderTypes.PresetLayout;
                                break;
                            case TemplateFolderKey:
                                result = ProjectViewFolderTypes.Template;
                                break;
                            case LayoutFolderKey:
                                result = ProjectViewFolderTypes.GroupList;
                                break;
                            case TableFolderKey:
                                result = ProjectViewFolderTypes.Table;
                                break;
                            case GraphicFolderKey:
                                result = ProjectViewFolderTypes.Graphic;
                                break;
                            case ExCharFolderKey:
                                result = ProjectViewFolderTypes.ExChar;
                                break;
                            case InternalFolderKey:
                                result = ProjectViewFolderTypes.Internal;
                                break;
                            default:
                                result = ProjectViewFolderTypes.None;
                                break;
                        }
                    }
                    else
                    {
                        // A group tied to a template is reported as a template group and any other
                        // as a layout group. This matches the icon and menu choice in
                        // UpdateProjectTreeObjectBase.
                        ProjectTemplate template = group.Template;
                        if (template == null /* this case, the tag is layout */)
                        {
                            result = ProjectViewFolderTypes.LayoutGroup;
                        }
                        else
                        {
                            result = ProjectViewFolderTypes.TemplateGroup;
                        }
                    }
                }
                return result;
            }
        }

        /// <summary>
        /// Project object
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public Project Project
        {
            get
            {
                return mProject;
            }

            set
            {
                // The old project is kept so it can be compared with the new one after the tree
                // has been refreshed.
                Project saveProject = mProject;

                mProject = value;
                UpdateProjectTreeNodes();

                // The tree is always refreshed, and assigning null clears every node. Expansion is
                // reset only when a different project object is assigned, so reassigning the same
                // project keeps the user's expanded nodes.
                if (saveProject != value)
                {
                    InitializeTreeNodeExpansion();
                }
            }
        }

        #region ContextMenuStrips

        /// <summary>
        /// Each context menu field is copied onto its matching nodes every time those nodes are
        /// built or updated. A menu assigned later reaches existing nodes only at the next update
        /// that visits them.
        /// </summary>
        private ContextMenuStrip mContextMenuStripProjectFolder;

        /// <summary>
        /// Context menu for 'Project' folder
        /// </summary>
        public ContextMenuStrip ContextMenuStripProjectFolder
        {
            get
            {
                return mContextMenuStripProjectFolder;
            }
            set
            {
                mContextMenuStripProjectFolder = value;
            }
        }

        private ContextMenuStrip mContextMenuStripPresetTable;

        /// <summary>
        /// Context menu for 'PresetTable'
        /// </summary>
        public ContextMenuStrip ContextMenuStripPresetTable
        {
            get
            {
                return mContextMenuStripPresetTable;
            }
            set
            {
                mContextMenuStripPresetTable = value;
            }
        }

        private ContextMenuStrip mContextMenuStripPresetLayoutFolder;

        /// <summary>
        /// Context menu for 'PresetLayoutFolder'
        /// </summary>
        public ContextMenuStrip ContextMenuStripPresetLayoutFolder
        {
            get
            {
                return mContextMenuStripPresetLayoutFolder;
            }
            set
            {
                mContextMenuStripPresetLayoutFolder = value;
            }
        }

        private ContextMenuStrip mContextMenuStripPresetLayout;

        /// <summary>
        /// Context menu for 'PresetLayout'
        /// </summary>
        public ContextMenuStrip ContextMenuStripPresetLayout
        {
            get
            {
                return mContextMenuStripPresetLayout;
            }
            set
            {
                mContextMenuStripPresetLayout = value;
            }
        }


        private ContextMenuStrip mContextMenuStripTemplateFolder;

        /// <summary>
        /// Context menu for 'template' folder
        /// </summary>
        public ContextMenuStrip ContextMenuStripTemplateFolder
        {
            get
            {
                return mContextMenuStripTemplateFolder;
            }
            set
            {
                mContextMenuStripTemplateFolder = value;
            }
        }

        private ContextMenuStrip mContextMenuStripLayoutFolder;

        /// <summary>
        /// Context menu for layout folder
        /// </summary>
        public ContextMenuStrip ContextMenuStripLayoutFolder
        {
            get
            {
                return mContextMenuStripLayoutFolder;
            }
            set
            {
                mContextMenuStripLayoutFolder = value;
            }
        }

        /// <summary>
        /// Template groups and layout groups share one node type. UpdateProjectTreeObjectBase picks
        /// this menu or the layout-group menu from whether the group has a template.
        /// </summary>
        private ContextMenuStrip mContextMenuStripTemplateGroup;

        /// <summary>
        /// Context menu for template group
        /// </summary>
        public ContextMenuStrip ContextMenuStripTemplateGroup
        {
            get
            {
                return mContextMenuStripTemplateGroup;
            }
            set
            {
                mContextMenuStripTemplateGroup = value;
            }
        }

        private ContextMenuStrip mContextMenuStripLayoutGroup;

        /// <summary>
        /// Context menu for layout group
        /// </summary>
        public ContextMenuStrip ContextMenuStripLayoutGroup
        {
            get
            {
                return mContextMenuStripLayoutGroup;
            }
            set
            {
                mContextMenuStripLayoutGroup = value;
            }
        }

        private ContextMenuStrip mContextMenuStripTemplate;

        /// <summary>
        /// Context menu for template
        /// </summary>
        public ContextMenuStrip ContextMenuStripTemplate
        {
            get
            {
                return mContextMenuStripTemplate;
            }
            set
            {
                mContextMenuStripTemplate = value;
            }
        }

        private ContextMenuStrip mContextMenuStripLayout;

        /// <summary>
        /// Context menu for layout
        /// </summary>
        public ContextMenuStrip ContextMenuStripLayout
        {
            get
            {
                return mContextMenuStripLayout;
            }
            set
            {
                mContextMenuStripLayout = value;
            }
        }

        /// <summary>
        /// Given to every individual layout-item node in SetItemList. The type nodes above the
        /// items get no menu at all.
        /// </summary>
        private ContextMenuStrip mContextMenuStripLayoutItem;

        /// <summary>
        /// Context menu for layout item
        /// </summary>
        public ContextMenuStrip ContextMenuStripLayoutItem
        {
            get
            {
                return mContextMenuStripLayoutItem;
            }
            set
            {
                mContextMenuStripLayoutItem = value;
            }
        }

        /// <summary>
        /// Given to each group node under the group container. The container itself has no menu.
        /// </summary>
        private ContextMenuStrip mContextMenuStripLayoutItemGroup;

        /// <summary>
        /// Context menu for layout item group
        /// </summary>
        public ContextMenuStrip ContextMenuStripLayoutItemGroup
        {
            get
            {
                return mContextMenuStripLayoutItemGroup;
            }
            set
            {
                mContextMenuStripLayoutItemGroup = value;
            }
        }


        private ContextMenuStrip mContextMenuStripPreset;

        /// <summary>
        /// Context menu for preset
        /// </summary>
        public ContextMenuStrip ContextMenuStripPreset
        {
            get
            {
                return mContextMenuStripPreset;
            }
            set
            {
                mContextMenuStripPreset = value;
            }
        }

        private ContextMenuStrip mContextMenuStripTableFolder;

        /// <summary>
        /// Context menu for table folder
        /// </summary>
        public ContextMenuStrip ContextMenuStripTableFolder
        {
            get
            {
                return mContextMenuStripTableFolder;
            }
            set
            {
                mContextMenuStripTableFolder = value;
            }
        }

        private ContextMenuStrip mContextMenuStripTable;

        /// <summary>
        /// Context menu for table
        /// </summary>
        public ContextMenuStrip ContextMenuStripTable
        {
            get
            {
                return mContextMenuStripTable;
            }
            set
            {
                mContextMenuStripTable = value;
            }
        }

        private ContextMenuStrip mContextMenuStripGraphicFolder;

        /// <summary>
        /// Context menu for graphic folder
        /// </summary>
        public ContextMenuStrip ContextMenuStripGraphicFolder
        {
            get
            {
                return mContextMenuStripGraphicFolder;
            }
            set
            {
                mContextMenuStripGraphicFolder = value;
            }
        }

        private ContextMenuStrip mContextMenuStripGraphic;

        /// <summary>
        /// Context menu for graphic
        /// </summary>
        public ContextMenuStrip ContextMenuStripGraphic
        {
            get
            {
                return mContextMenuStripGraphic;
            }
            set
            {
                mContextMenuStripGraphic = value;
            }
        }

        private ContextMenuStrip mContextMenuStripExCharFolder;

        /// <summary>
        /// Context menu for exChar folder
        /// </summary>
        public ContextMenuStrip ContextMenuStripExCharFolder
        {
            get
            {
                return mContextMenuStripExCharFolder;
            }
            set
            {
                mContextMenuStripExCharFolder = value;
            }
        }

        private ContextMenuStrip mContextMenuStripExChar;

        /// <summary>
        /// Context menu for exChar 
        /// </summary>
        public ContextMenuStrip ContextMenuStripExChar
        {
            get
            {
                return mContextMenuStripExChar;
            }
            set
            {
                mContextMenuStripExChar = value;
            }
        }

        private ContextMenuStrip mContextMenuStripInternalFolder;

        /// <summary>
        /// InternalDataフォルダの コンテキストメニュー
        /// </summary>
        public ContextMenuStrip ContextMenuStripInternalFolder
        {
            get
            {
                return mContextMenuStripInternalFolder;
            }
            set
            {
                mContextMenuStripInternalFolder = value;
            }
        }

        private ContextMenuStrip mContextMenuStripInternal;

        /// <summary>
        /// InternalData 対し コンテキストメニュー
        /// </summary>
        public ContextMenuStrip ContextMenuStripInternal
        {
            get
            {
                return mContextMenuStripInternal;
            }
            set
            {
                mContextMenuStripInternal = value;
            }
        }

        /// <summary>
        /// Attached to the single firmware node, which exists whenever the project has firmware,
        /// independent of any visibility flag.
        /// </summary>
        private ContextMenuStrip mContextMenuStripFirmware;

        /// <summary>
        /// Firmware　コンテキストメニュー
        /// </summary>
        public ContextMenuStrip ContextMenuStripFirmware
        {
            get
            {
                return mContextMenuStripFirmware;
            }
            set
            {
                mContextMenuStripFirmware = value;
            }
        }
        #endregion

        #region ShowPreference

        /// <summary>
        /// Hides the preset-table node when false. Like the other flags, the setter does not
        /// refresh the tree.
        /// </summary>
        private bool mPresetTableVisible;

        /// <summary>
        /// Indicates whether the PresetTable is displayed
        /// </summary>
        [DefaultValue(true)]
        public bool PresetTableVisible
        {
            get
            {
                return mPresetTableVisible;
            }
            set
            {
                mPresetTableVisible = value;
            }
        }

        /// <summary>
        /// When true, the preset-layout folder appears if the project is a preset-table project or
        /// has at least one preset layout.
        /// </summary>
        private bool mPresetLayoutVisible;

        /// <summary>
        /// Indicates whether the PresetLayout is displayed
        /// </summary>
        [DefaultValue(true)]
        public bool PresetLayoutVisible
        {
            get
            {
                return mPresetLayoutVisible;
            }
            set
            {
                mPresetLayoutVisible = value;
            }
        }

        /// <summary>
        /// When true, the layout folder appears unless the project is a preset-table project with
        /// no groups.
        /// </summary>
        private bool mGroupVisible;

        /// <summary>
        /// Indicates whether the group is displayed
        /// </summary>
        [DefaultValue(true)]
        public bool GroupVisible
        {
            get
            {
                return mGroupVisible;
            }
            set
            {
                mGroupVisible = value;
            }
        }

        private bool mTemplateVisible;

        /// <summary>
        /// template 表示
        /// </summary>
        [DefaultValue(true)]
        public bool TemplateVisible
        {
            get
            {
                return mTemplateVisible;
            }
            set
            {
                mTemplateVisible = value;
            }
        }

        /// <summary>
        /// Controls whether layouts are placed under their group nodes.
        /// </summary>
        private bool mLayoutVisible;

        /// <summary>
        /// layout 表示
        /// </summary>
        [DefaultValue(true)]
        public bool LayoutVisible
        {
            get
            {
                return mLayoutVisible;
            }
            set
            {
                mLayoutVisible = value;
            }
        }

        /// <summary>
        /// Read by UpdateProjectTreeNodes and UpdateProjectTreeLayoutNode to decide whether preset
        /// nodes are placed under template nodes.
        /// </summary>
        private bool mPresetVisible;

        /// <summary>
        /// preset 表示
        /// </summary>
        [DefaultValue(true)]
        public bool PresetVisible
        {
            get
            {
                return mPresetVisible;
            }
            set
            {
                mPresetVisible = value;
            }
        }

        /// <summary>
        /// The table, graphic and extra-character folders appear only when their flag is true and
        /// the project has at least one such object.
        /// </summary>
        private bool mTableVisible;

        /// <summary>
        /// Table フォルダ 表示
        /// </summary>
        [DefaultValue(true)]
        public bool TableVisible
        {
            get
            {
                return mTableVisible;
            }
            set
            {
                mTableVisible = value;
            }
        }

        private bool mGraphicVisible;

        /// <summary>
        /// graphic フォルダ 表示
        /// </summary>
        [DefaultValue(true)]
        public bool GraphicVisible
        {
            get
            {
                return mGraphicVisible;
            }
            set
            {
                mGraphicVisible = value;
            }
        }

        private bool mExCharVisible;

        /// <summary>
        /// exChar folder 表示
        /// </summary>
        [DefaultValue(true)]
        public bool ExCharVisible
        {
            get
            {
                return mExCharVisible;
            }
            set
            {
                mExCharVisible = value;
            }
        }

        /// <summary>
        /// When true, the internal-data folder appears whenever the project's Internals list is not
        /// null, even if that list is empty.
        /// </summary>
        private bool mInternalVisible;

        /// <summary>
        /// Internaldata フォルダ 表示
        /// </summary>
        [DefaultValue(true)]
        public bool InternalVisible
        {
            get
            {
                return mInternalVisible;
            }
            set
            {
                mInternalVisible = value;
            }
        }
        #endregion

        #endregion

        /// <summary>
        /// True only after SelectedObjects was given more than one object. Read by OnMouseDown and
        /// OnDrawNode.
        /// </summary>
        private bool mMultiSelectedFlg;

        #region Methods

        public TreeNode FindNodeWithObject(object findObject)
        {
            // Depth-first search over the top-level nodes. It returns the first node whose Tag is
            // the same reference as findObject, or null if there is none.
            TreeNode findNode = null;
            foreach (TreeNode node in Nodes)
            {
                findNode = FindNodeWithObject(node, findObject);
                if (findNode != null)
                {
                    break;
                }
            }
            return findNode;
        }

        /// <summary>
        /// Update the nodes corresponding to target object
        /// </summary>
        public void UpdateTargetTreeNodes(object target)
        {
            // BeginUpdate suppresses repainting during the changes. EndUpdate sits in finally, so
            // painting resumes even if an update throws.
            BeginUpdate();
            try
            {
                // Find the node corresponding to the object
                TreeNode targetNode = FindNodeWithObject(target);
                // A node already exists for target. A List<ProjectInternal> resolves to a folder
                // node with a null Tag, so it always skips this block and is handled further down.
                if (targetNode != null && targetNode.Tag != null)
                {
                    // Found the corresponding node 
                    // To avoid complicating the process we will stick with this node
                    // and just update its properties while leaving its siblings unchanged
                    if (target is ProjectBase)
                    {
                        // Groups and layouts have child nodes, so the whole tree is reconciled and
                        // the node is looked up again. Reconciliation may have replaced the node,
                        // for example when a rename changed its key.
                        if (target is ProjectGroup || target is ProjectLayout)
                        {
                            UpdateProjectTreeNodes();
                            targetNode = FindNodeWithObject(target);
                        }
                        else
                        {
                            // Update self node without updating the entire project nodes
                            TreeNodeCollection siblings = targetNode.Parent.Nodes;
                            // For other project objects the node is removed and re-created at the
                            // top of its siblings from the object's current state; Sort below
                            // moves it back into order. Children of the old node go with it, and
                            // internal data rebuilds its own children inside
                            // UpdateProjectTreeObjectBase.
                            siblings.Remove(targetNode);
                            targetNode = UpdateProjectTreeObjectBase(0, siblings, (ProjectBase)target);
                        }
                    }
                    else if (target is LayoutItem || target is LayoutGroup)
                    {
                        // For a layout item or group, only the owning layout's item nodes are
                        // rebuilt when the finder has a layout; otherwise the whole tree is
                        // reconciled.
                        LayoutItem item = target as LayoutItem;
                        LayoutGroup items = target as LayoutGroup;
                        LayoutItemFinder finder = null;
                        if (item != null)
                        {
                            finder = item.LayoutFinder;
                        }
                        if (items != null)
                        {
                            finder = items.LayoutFinder;
                        }
                        if (finder != null && finder.Layout != null)
                        {

                            setIsSelectLayoutItemCreateTreeView(finder.UserItems, finder.Groups, finder.Parent);

                        }
                        else
                        {
                            UpdateProjectTreeNodes();
                        }
                        targetNode = FindNodeWithObject(target);
                    }
                    else
                    {
                        // Other objects
                        // Update entire project nodes for convenience
                        UpdateProjectTreeNodes();
                        targetNode = FindNodeWithObject(target);
                    }

                    // The refreshed node's siblings are re-sorted. Internal data uses its own
                    // order, with folders before files, and has its icon recomputed.
                    if (targetNode.Tag is ProjectInternal)
                    {
                        SortInternal(targetNode.Parent);
                        //ここで画像の設定
                        int imageIndex = GetImageIndexInternal((ProjectInternal)targetNode.Tag);
                        targetNode.ImageIndex = imageIndex;
                        targetNode.SelectedImageIndex = imageIndex;
                    }
                    else
                    {
                        Sort(targetNode.Parent);
                    }
                }
                else if (target is ProjectPreset)
                {
                    // No node exists yet for this preset, so it is appended under its template's
                    // node, because index -1 means append, and the template's children are
                    // re-sorted. Nothing happens if the template has no node.
                    ProjectPreset preset = (ProjectPreset)target;
                    ProjectTemplate projectTemplate = preset.ProjectTemplate;
                    TreeNode templateNode = FindNodeWithObject(projectTemplate);
                    if (projectTemplate != null && templateNode != null)
                    {
                        UpdateProjectTreeObjectBase(-1, templateNode.Nodes, preset);
                        Sort(templateNode);
                    }
                }
                else if (target is ProjectGroup)
                {
                    ProjectGroup targetGrp = (ProjectGroup)target;
                    // The root and the layout folder are found or created first, appending them if
                    // missing, so a group can be added even when the folder did not exist before.
                    TreeNode nodeRoot = UpdateProjectTreeFolderNode(-1, Nodes, ProjectViewFolderTypes.Project, mProject);
                    TreeNode nodeGroupFolder = UpdateProjectTreeFolderNode(-1, nodeRoot.Nodes, ProjectViewFolderTypes.GroupList, null);
                    UpdateProjectTreeObjectBase(-1, nodeGroupFolder.Nodes, targetGrp);
                    Sort(nodeGroupFolder);
                }
                else if (target is ProjectLayout)
                {
                    UpdateProjectTreeNodes();
                }
                else if (target is ProjectExChar)
                {
                    // ExChar
                    ProjectExChar proChar = (ProjectExChar)target;
                    TreeNode nodeRoot = UpdateProjectTreeFolderNode(-1, Nodes, ProjectViewFolderTypes.Project, mProject);
                    TreeNode nodeExCharFolder = UpdateProjectTreeFolderNode(-1, nodeRoot.Nodes, ProjectViewFolderTypes.ExChar, null);
                    UpdateProjectTreeObjectBase(-1, nodeExCharFolder.Nodes, proChar);
                    Sort(nodeExCharFolder);
                    // Sorting the root as well moves a newly appended folder into its ranked place
                    // among the root's children.
                    Sort(nodeRoot);
                }
                else if (target is ProjectGraphic)
                {
                    // Graphic
                    ProjectGraphic proGraphic = (ProjectGraphic)target;
                    TreeNode nodeRoot = UpdateProjectTreeFolderNode(-1, Nodes, ProjectViewFolderTypes.Project, mProject);
                    TreeNode nodeGraphicFolder = UpdateProjectTreeFolderNode(-1, nodeRoot.Nodes, ProjectViewFolderTypes.Graphic, null);
                    UpdateProjectTreeObjectBase(-1, nodeGraphicFolder.Nodes, proGraphic);
                    Sort(nodeGraphicFolder);
                    Sort(nodeRoot);
                }
                else if (target is List<ProjectInternal>)
                {
                    // Internal
                    List<ProjectInternal> proInternal = (List<ProjectInternal>)target;
                    // Reaches here for every List<ProjectInternal>, because FindNodeWithObject
                    // returns a null-tagged folder for it. The whole internal folder is reconciled
                    // against the project's internals, and the passed list itself is not used.
                    TreeNode nodeRoot = UpdateProjectTreeFolderNode(-1, Nodes, ProjectViewFolderTypes.Project, mProject);
                    TreeNode nodeInternalFolder = UpdateProjectTreeFolderNode(-1, nodeRoot.Nodes, ProjectViewFolderTypes.Internal, null);
                    UpdateProjectTreeInternalNodes(nodeInternalFolder, mProject.Internals);
                    SortInternal(nodeRoot);
                }
                else
                {
                    // Other objects
                    // Update entire project nodes for convenience
                    UpdateProjectTreeNodes();
                }
            }
            finally
            {
                EndUpdate();
            } 
        }

        /// <summary>
        /// ツリービュー内でソートを行う処理
        /// </summary>
        /// <param name="parentNode">ソートを行うフォルダのノード</param>
        void Sort(TreeNode parentNode)
        {
            // Re-orders the direct children of parentNode by detaching them all, sorting them with
            // Compare(TreeNode, TreeNode) and adding them back. A null parent, which is what a
            // top-level node has, is ignored.
            List<TreeNode> tServerList = new List<TreeNode>();

            //テーブルノードの無効チェック

            if (parentNode == null)
            {
                return;
            }
            foreach (TreeNode node in parentNode.Nodes)
            {
                tServerList.Add(node);
            }
            // The children are copied to the list before the collection is cleared; otherwise the
            // nodes would be lost.
            parentNode.Nodes.Clear();

            //ソート処理

            tServerList.Sort(Compare);

            //ソートされた状態でノードを格納
            foreach (TreeNode node in tServerList)
            {
                parentNode.Nodes.Add(node);
            }
        }

        /// <summary>
        /// InternalData用ツリー内でソートを行う処理
        /// </summary>
        /// <param name="parentNode">ソートを行うフォルダのノード</param>
        void SortInternal(TreeNode parentNode)
        {
            // Splits the children into two lists. Non-file internal entries, and nodes that hold
            // no internal data, go first; file entries go after them. Each list is sorted with
            // Compare.
            List<TreeNode> treeNodes = new List<TreeNode>();
            List<TreeNode> treeNodesFile = new List<TreeNode>();

            //テーブルノードの無効チェック

            if (parentNode == null)
            {
                return;
            }

            foreach (TreeNode node in parentNode.Nodes)
            {
                ProjectInternal proInter = node.Tag as ProjectInternal;

                if (proInter != null)
                {
                    //ここでファイルのものと分ける
                    if (proInter.IsTypeFile)
                    {
                        treeNodesFile.Add(node);
                    }
                    else
                    {
                        treeNodes.Add(node);
                    }
                }
                else
                {
                    treeNodes.Add(node);
                }

            }
            parentNode.Nodes.Clear();

            //ソート処理

            treeNodes.Sort(Compare);
            //fileのもの
            treeNodesFile.Sort(Compare);

            // File entries are appended after the sorted folder entries, so folders always come
            // first.
            treeNodes.AddRange(treeNodesFile);

            //ソートされた状態でノードを格納
            foreach (TreeNode node in treeNodes)
            {
                parentNode.Nodes.Add(node);
            }
        }

        /// <summary>
        /// InternalData　状態　画像
        /// </summary>
        /// <param name="projectInternal">　InternalData</param>
        int GetImageIndexInternal(ProjectInternal projectInternal)
        {
            // A null entry falls back to the plain file icon. File entries are checked for image,
            // then movie, then web, in that order, and the first match decides the icon; non-file
            // entries get the folder icon.
            int imageIndex = (int)ItemImageIndex.InternalDataFile;
            if (projectInternal != null)
            {
                if (projectInternal.IsTypeFile)
                {
                    if (projectInternal.IsTypeFileImage)
                    {
                        imageIndex = (int)ItemImageIndex.InternalDataFileImage;
                    }
                    else if (projectInternal.IsTypeFileMovie)
                    {
                        imageIndex = (int)ItemImageIndex.InternalDataFileMovie;
                    }
                    else if (projectInternal.IsTypeFileWeb)
                    {
                        imageIndex = (int)ItemImageIndex.InternalDataFileWeb;
                    }
                    else
                    {
                        imageIndex = (int)ItemImageIndex.InternalDataFile;
                    }
                }
                else
                {
                    imageIndex = (int)ItemImageIndex.InternalDataFolder;
                }
            }
            return (imageIndex);
        }

        /// <summary>
        /// Initialize the tree node expansion
        /// </summary>
        protected void InitializeTreeNodeExpansion()
        {
            // Sets the initial expansion after a new project is loaded. Template and layout counts
            // for the whole project are gathered once and passed down to every level of the
            // recursion.
            BeginUpdate();
            try
            {
                int templateCount;
                int layoutCount;
                Project project = Project;
                if (project == null)
                {
                    templateCount = 0;
                    layoutCount = 0;
                }
                else
                {
                    // A null project gives counts of 0, so groups would qualify for expansion. In
                    // that case, though, UpdateProjectTreeNodes has already cleared all nodes.
                    templateCount = project.Templates.Count;
                    layoutCount = project.Layouts.Count;
                }
                foreach (TreeNode node in Nodes)
                {
                    InitializeTreeNodeExpansion(node, 0, templateCount, layoutCount);
                }
            }
            finally
            {
                EndUpdate();
            }
        }

        /// <summary>
        /// Initialize the tree node expansion (recursive core method)
        /// </summary>
        /// <param name="node"></param>
        /// <param name="hierarchyLevel"></param>
        /// <param name="templateCount"></param>
        /// <param name="layoutCount"></param>
        protected void InitializeTreeNodeExpansion(TreeNode node, int hierarchyLevel, int templateCount, int layoutCount)
        {
            bool isExpanded;
            // Levels 0 and 1 are the root and its folders, which are always opened. Example: with
            // no templates and 25 layouts, groups at level 2 open; with 31 layouts, or with any
            // template, they stay closed.
            if (hierarchyLevel < 2)
            {
                // project > group type folders (always expanded)
                isExpanded = true;
            }
            else
            {
                object tag = node.Tag;
                // Templates never open on their own, because their children can include many
                // presets and layout items.
                if (tag is ProjectTemplate)
                {
                    // never expand, any child node potential huge number
                    isExpanded = false;
                }
                else if (tag is ProjectGroup)
                {
                    // group > layouts (expanded only if there are no templates and the layouts don't exceed the limit)
                    isExpanded = templateCount <= 0 && layoutCount <= MaxAutoExpandLayouts;
                }
                else
                {
                    // table > [table item] (never expand, huge potential number)
                    // graphic > [graphic item] (never expand, huge potential number)
                    // product any layout > layout item (never expand, huge potential number)
                    // preset > [presetted behavior] (never expand, huge potential number)
                    isExpanded = false;
                }
            }
            // Only Expand is ever called, so nodes not chosen here keep whatever state they
            // already had. The recursion stops at the first node that is not expanded.
            if (isExpanded)
            {
                node.Expand();
                foreach (TreeNode child in node.Nodes)
                {
                    InitializeTreeNodeExpansion(child, hierarchyLevel + 1, templateCount, layoutCount);
                }
            }
        }

        /// <summary>
        /// Make match between object to project tree node
        /// </summary>
        /// <param name="node"></param>
        /// <param name="findObject"></param>
        /// <returns></returns>
        protected TreeNode FindNodeWithObject(TreeNode node, object findObject)
        {
            // Tags are compared by reference. A node with a null Tag is a folder or a layout-item
            // type node. For the model types listed below, only the folders that can hold that
            // type are searched, which skips large branches of the tree.
            TreeNode findNode = null;
            if (node.Tag == findObject)
            {
                findNode = node;
            }
            else
            {
                bool isFindChildNode = false;

                // Nodes with a Tag, including the root that is tagged with the project, are always
                // searched into.
                if (node.Tag == null)
                {
                    // folder nodes: search only the folders that can contain the object
                    if (findObject is ProjectGroup)
                    {
                        // Groups exist only inside the layout folder, so the other folders are
                        // skipped.
                        switch (node.Name)
                        {
                            case ProjectFolderKey:
                            case LayoutFolderKey:
                                isFindChildNode = true;
                                break;
                            case PresetTableKey:
                            case PresetLayoutFolderKey:
                            case TemplateFolderKey:
                            case TableFolderKey:
                            case GraphicFolderKey:
                            case ExCharFolderKey:
                            case InternalFolderKey:
                            case FirmwareKey:
                                isFindChildNode = false;
                                break;
                            default:
                                isFindChildNode = true;
                                break;
                        }
                    }
                    else if (findObject is ProjectLayout)
                    {
                        // A layout can be a preset layout, a template or a layout inside a group,
                        // so those three folders are searched. Names not listed, such as type
                        // nodes, are searched too.
                        switch (node.Name)
                        {
                            case ProjectFolderKey:
                            case PresetLayoutFolderKey:
                            case TemplateFolderKey:
                            case LayoutFolderKey:
                                isFindChildNode = true;
                                break;
                            case PresetTableKey:
                            case TableFolderKey:
                            case GraphicFolderKey:
                            case ExCharFolderKey:
                            case InternalFolderKey:
                            case FirmwareKey:
                                isFindChildNode = false;
                                break;
                            default:
                                isFindChildNode = true;
                                break;
                        }
                    }
                    else if (findObject is ProjectPreset)
                    {
                        // Presets hang only under template nodes, so the template folder is the
                        // only folder searched.
                        switch (node.Name)
                        {
                            case PresetTableKey:
                            case PresetLayoutFolderKey:
                            case LayoutFolderKey:
                            case TableFolderKey:
                            case GraphicFolderKey:
                            case ExCharFolderKey:
                            case InternalFolderKey:
                            case FirmwareKey:
                                isFindChildNode = false;
                                break;
                            case ProjectFolderKey:
                            case TemplateFolderKey:
                                isFindChildNode = true;
                                break;
                            default:
                                isFindChildNode = true;
                                break;
                        }
                    }
                    else if (findObject is ProjectTable)
                    {
                        // folder nodes under table
                        switch (node.Name)
                        {
                            // Tables, graphics and extra characters are each searched only in
                            // their own folder.
                            case PresetTableKey:
                            case PresetLayoutFolderKey:
                            case TemplateFolderKey:
                            case LayoutFolderKey:
                            case GraphicFolderKey:
                            case ExCharFolderKey:
                            case InternalFolderKey:
                            case FirmwareKey:
                                isFindChildNode = false;
                                break;
                            case ProjectFolderKey:
                            case TableFolderKey:
                                isFindChildNode = true;
                                break;
                            default:
                                isFindChildNode = true;
                                break;
                        }
                    }
                    else if (findObject is ProjectGraphic)
                    {
                        // folder nodes under graphic
                        switch (node.Name)
                        {
                            case PresetTableKey:
                            case PresetLayoutFolderKey:
                            case TemplateFolderKey:
                            case LayoutFolderKey:
                            case TableFolderKey:
                            case ExCharFolderKey:
                            case InternalFolderKey:
                            case FirmwareKey:
                                isFindChildNode = false;
                                break;
                            case ProjectFolderKey:
                            case GraphicFolderKey:
                                isFindChildNode = true;
                                break;
                            default:
                                isFindChildNode = true;
                                break;
                        }
                    }
                    else if (findObject is ProjectExChar)
                    {
                        // folder nodes under exChar
                        switch (node.Name)
                        {
                            case PresetTableKey:
                            case PresetLayoutFolderKey:
                            case TemplateFolderKey:
                            case LayoutFolderKey:
                            case TableFolderKey:
                            case GraphicFolderKey:
                            case InternalFolderKey:
                            case FirmwareKey:
                                isFindChildNode = false;
                                break;
                            case ProjectFolderKey:
                            case ExCharFolderKey:
                                isFindChildNode = true;
                                break;
                            default:
                                isFindChildNode = true;
                                break;
                        }
                    }
                    else if (findObject is ProjectInternal)
                    {
                        // Single internal entries are searched for in the internal-data folder
                        // and, through recursion, in its sub-entries.
                        switch (node.Name)
                        {
                            case PresetTableKey:
                            case PresetLayoutFolderKey:
                            case TemplateFolderKey:
                            case LayoutFolderKey:
                            case TableFolderKey:
                            case GraphicFolderKey:
                            case ExCharFolderKey:
                            case FirmwareKey:
                                isFindChildNode = false;
                                break;
                            case ProjectFolderKey:
                            case InternalFolderKey:
                                isFindChildNode = true;
                                break;
                            default:
                                isFindChildNode = true;
                                break;
                        }
                    }
                    else if (findObject is List<ProjectInternal>)
                    {
                        // For a list of internals, the first eligible folder node reached is
                        // returned itself, not a node tagged with the list. UpdateTargetTreeNodes
                        // relies on this result having a null Tag.
                        switch (node.Name)
                        {
                            case PresetTableKey:
                            case PresetLayoutFolderKey:
                            case TemplateFolderKey:
                            case LayoutFolderKey:
                            case TableFolderKey:
                            case GraphicFolderKey:
                            case ExCharFolderKey:
                            case FirmwareKey:
                                isFindChildNode = false;
                                break;
                            case ProjectFolderKey:
                            case InternalFolderKey:
                                isFindChildNode = true;
                                findNode = node;
                                break;
                            default:
                                isFindChildNode = true;
                                findNode = node;
                                break;
                        }
                    }
                    else
                    {
                        // Any other object type searches every folder.
                        isFindChildNode = true;
                    }
                }
                else
                {
                    // project and other sub nodes
                    isFindChildNode = true;
                }

                // Children are searched only if no match was made above.
                if (findNode == null)
                {
                    if (isFindChildNode)
                    {
                        foreach (TreeNode child in node.Nodes)
                        {
                            findNode = FindNodeWithObject(child, findObject);
                            if (findNode != null)
                            {
                                break;
                            }
                        }
                    }
                }
            }
            return findNode;
        }

        /// <summary>
        /// Update all nodes of project
        /// </summary>
        protected void UpdateProjectTreeNodes()
        {
            // Without a project the tree is simply emptied.
            if (mProject == null)
            {
                Nodes.Clear();
                return;
            }

            try
            {
                BeginUpdate();

                // The root is found or created by key and tagged with the project. rootNodeIndex
                // counts the root children placed so far, and each section puts its node at that
                // index. Because FindCreateNodeByKey moves each node to its index, nodes of hidden
                // or empty sections end up behind the last index, where the final RemoveNodeFrom
                // removes them.
                TreeNode nodeRoot =
                    UpdateProjectTreeFolderNode(-1, Nodes, ProjectViewFolderTypes.Project, mProject);
                int rootNodeIndex = 0;
                // Position of the selected node among the root's children before the update, used
                // by RemoveNodeFrom to reselect if that node is trimmed.
                int projectNodeIndex = nodeRoot.Nodes.IndexOf(SelectedNode);

                // PresetTable
                ProjectPresetTable preTable = mProject.PresetTable;

                // The preset-table node takes a root position only when a node was returned.
                if (mPresetTableVisible && preTable != null)
                {
                    TreeNode nodePreTable = UpdateProjectTreeObjectBase(rootNodeIndex, nodeRoot.Nodes, preTable);
                    if (nodePreTable != null)
                    {
                        rootNodeIndex++;
                    }
                }

                // PresetLayout
                List<ProjectPresetLayout> listPreLayouts = new List<ProjectPresetLayout>(mProject.PresetLayouts);

                if (mPresetLayoutVisible)
                {
                    // A preset-table project always shows the preset-layout folder, even when it
                    // has no preset layouts yet.
                    if (mProject.IsPresetTableProject || listPreLayouts.Count > 0)
                    {
                        TreeNode nodePreLayoutFolder = UpdateProjectTreeFolderNode(rootNodeIndex, nodeRoot.Nodes, ProjectViewFolderTypes.PresetLayout,
                            null);
                        rootNodeIndex++;

                        // index of the selected node before updating
                        int preLayoutNodeIndex = nodePreLayoutFolder.Nodes.IndexOf(SelectedNode);

                        // sort
                        listPreLayouts.Sort();
                        int projectpreLayoutIndex = 0;

                        foreach (ProjectPresetLayout layout in listPreLayouts)
                        {
                            // Preset layouts are placed in sorted order at consecutive indexes,
                            // and the folder's leftover children are trimmed after the loop.
                            TreeNode nodeLayout = UpdateProjectTreeLayoutNode(projectpreLayoutIndex, nodePreLayoutFolder.Nodes, layout);
                            if (nodeLayout != null)
                            {
                                projectpreLayoutIndex++;
                            }
                            // Layout item nodes follow the same pattern one level down. They are
                            // built from index 0 while the design window is open, and every child
                            // from the returned index on is removed. When the window is closed the
                            // index stays 0, so all children go.
                            int PresetItemNodeIndex = nodeLayout.Nodes.IndexOf(SelectedNode);

                            int ItemNodeIndex = 0;

                            if (layout.IsOnOpenLayoutDesignWindow)
                            {
                                List<LayoutItem> layoutAllItems = new List<LayoutItem>(layout.GetLayout().UserItems);
                                List<LayoutGroup> layoutAllGroups = new List<LayoutGroup>(layout.GetLayout().Groups);
                                ItemNodeIndex = SetLayoutItemTreeView(layoutAllItems, layoutAllGroups, nodeLayout, ItemNodeIndex, mProject.IsEnabledSetPrint, mProject.IsEnableHeedAndTailLabel);
                            }
                            RemoveNodeFrom(nodeLayout.Nodes, ItemNodeIndex, PresetItemNodeIndex);
                        }
                        RemoveNodeFrom(nodePreLayoutFolder.Nodes, projectpreLayoutIndex, preLayoutNodeIndex);
                    }
                }

                // Template
                List<ProjectTemplate> listTemplates = new List<ProjectTemplate>(mProject.Templates);

                // The template folder appears only when templates are visible and at least one
                // template exists.
                if (mTemplateVisible && listTemplates.Count > 0)
                {
                    TreeNode nodeTemplateFolder = UpdateProjectTreeFolderNode(rootNodeIndex, nodeRoot.Nodes, ProjectViewFolderTypes.Template,
                        null);
                    rootNodeIndex++;

                    // index of the selected node before updating
                    int templateNodeIndex = nodeTemplateFolder.Nodes.IndexOf(SelectedNode);

                    // sort
                    listTemplates.Sort();
                    int projectTemplateIndex = 0;

                    foreach (ProjectTemplate template in listTemplates)
                    {
                        int presetIndex = 0;
                        TreeNode nodeTemplate = UpdateProjectTreeLayoutNode(projectTemplateIndex, nodeTemplateFolder.Nodes, template);
                        if (nodeTemplate != null)
                        {
                            projectTemplateIndex++;
                        }


                        List<ProjectPreset> listPresets = new List<ProjectPreset>(template.Presets);

                        // Presets are placed first under each template. presetIndex stays 0 when
                        // presets are hidden.
                        if (mPresetVisible)
                        {
                            // index of the selected node before updating

                            int presetNodeIndex = nodeTemplate.Nodes.IndexOf(SelectedNode);

                            listPresets.Sort();
                            int projectPresetIndex = 0;

                            foreach (ProjectPreset preset in listPresets)
                            {
                                TreeNode nodePreset = UpdateProjectTreeObjectBase(projectPresetIndex, nodeTemplate.Nodes, preset);
                                if (nodePreset != null)
                                {
                                    projectPresetIndex++;
                                }
                            }
                            presetIndex = projectPresetIndex;
                            RemoveNodeFrom(nodeTemplate.Nodes, projectPresetIndex, presetNodeIndex);
                        }

                        int templateItemNodeIndex = nodeTemplate.Nodes.IndexOf(SelectedNode);


                        // Item type nodes start after the preset nodes, so the trim keeps the
                        // presets. When presets are hidden, the item type nodes start at 0.
                        int ItemNodeIndex = presetIndex;

                        if (template.IsOnOpenLayoutDesignWindow)
                        {
                            List<LayoutItem> layoutAllItems = new List<LayoutItem>(template.GetLayout().UserItems);
                            List<LayoutGroup> layoutAllGroups = new List<LayoutGroup>(template.GetLayout().Groups);
                            ItemNodeIndex = SetLayoutItemTreeView(layoutAllItems, layoutAllGroups, nodeTemplate, ItemNodeIndex, mProject.IsEnabledSetPrint, mProject.IsEnableHeedAndTailLabel);
                        }

                        RemoveNodeFrom(nodeTemplate.Nodes, ItemNodeIndex, templateItemNodeIndex);
                    }
                    RemoveNodeFrom(nodeTemplateFolder.Nodes, projectTemplateIndex, templateNodeIndex);
                }

                // Layout
                List<ProjectGroup> listGroups = new List<ProjectGroup>(mProject.Groups);

                // The layout folder is left out only for a preset-table project that has no
                // groups.
                if (mGroupVisible && ((!mProject.IsPresetTableProject) || listGroups.Count > 0))
                {
                    TreeNode nodeLayoutFolder = UpdateProjectTreeFolderNode(rootNodeIndex, nodeRoot.Nodes, ProjectViewFolderTypes.GroupList, null);
                    rootNodeIndex++;

                    // index of the selected node before updating
                    int layoutFolderNodeIndex = nodeLayoutFolder.Nodes.IndexOf(SelectedNode);

                    // sort
                    listGroups.Sort();
                    int projectGroupIndex = 0;

                    foreach (ProjectGroup group in listGroups)
                    {
                        TreeNode nodeGroup = UpdateProjectTreeObjectBase(projectGroupIndex, nodeLayoutFolder.Nodes, group);
                        if (nodeGroup != null)
                        {
                            projectGroupIndex++;
                        }

                        List<ProjectLayout> layouts = new List<ProjectLayout>(group.Layouts);



                        // Each group's layouts are sorted and placed, and each layout gets its
                        // item nodes while its design window is open.
                        if (mLayoutVisible)
                        {
                            // index of the selected node before updating
                            int layoutNodeIndex = nodeGroup.Nodes.IndexOf(SelectedNode);

                            layouts.Sort();
                            int projectLayoutIndex = 0;

                            foreach (ProjectLayout layout in layouts)
                            {
                                TreeNode nodeLayout = UpdateProjectTreeLayoutNode(projectLayoutIndex, nodeGroup.Nodes, layout);
                                if (nodeLayout != null)
                                {
                                    projectLayoutIndex++;
                                }

                                int itemNodeIndex = nodeLayout.Nodes.IndexOf(SelectedNode);
                                int ItemNodeIndex = 0;

                                if (layout.IsOnOpenLayoutDesignWindow)
                                {
                                    List<LayoutItem> layoutAllItems = new List<LayoutItem>(layout.GetLayout().UserItems);
                                    List<LayoutGroup> layoutAllGroups = new List<LayoutGroup>(layout.GetLayout().Groups);
                                    ItemNodeIndex = SetLayoutItemTreeView(layoutAllItems, layoutAllGroups, nodeLayout, ItemNodeIndex, mProject.IsEnabledSetPrint, mProject.IsEnableHeedAndTailLabel);
                                }

                                RemoveNodeFrom(nodeLayout.Nodes, ItemNodeIndex, itemNodeIndex);
                            }
                            RemoveNodeFrom(nodeGroup.Nodes, projectLayoutIndex, layoutNodeIndex);
                        }
                    }
                    RemoveNodeFrom(nodeLayoutFolder.Nodes, projectGroupIndex, layoutFolderNodeIndex);
                }

                // Table 
                List<ProjectTable> listTables = new List<ProjectTable>();
                // Kanji tables are listed first and all other tables after them, in the order the
                // project returns them. No sort is applied here.
                foreach (ProjectTable item in mProject.KanjiTables)
                {
                    listTables.Add(item);
                }
                foreach (ProjectTable item in mProject.getTablesWhioutKanjiTables)
                {
                    listTables.Add(item);
                }


                if (mTableVisible && listTables.Count > 0)
                {
                    TreeNode nodeTableFolder =
                        UpdateProjectTreeFolderNode(rootNodeIndex, nodeRoot.Nodes, ProjectViewFolderTypes.Table, null);
                    rootNodeIndex++;
                    int TableFolderNodeIndex = nodeTableFolder.Nodes.IndexOf(SelectedNode);

                    int tableIndex = 0;
                    foreach (ProjectTable table in listTables)
                    {
                        TreeNode nodeTable = UpdateProjectTreeObjectBase(tableIndex, nodeTableFolder.Nodes, table);
                        // A null node, which UpdateProjectTreeObjectBase returns for a table it
                        // does not show, does not advance the index.
                        if (nodeTable != null)
                        {
                            tableIndex++;
                        }

                    }
                    RemoveNodeFrom(nodeTableFolder.Nodes, tableIndex, TableFolderNodeIndex);
                }

                // Graphic
                List<ProjectGraphic> listGraphics = new List<ProjectGraphic>(mProject.Graphics);

                if (mGraphicVisible && listGraphics.Count > 0)
                {
                    TreeNode nodeGraphicFolder =
                        UpdateProjectTreeFolderNode(rootNodeIndex, nodeRoot.Nodes, ProjectViewFolderTypes.Graphic, null);
                    rootNodeIndex++;
                    int GraphicFolderIndex = nodeGraphicFolder.Nodes.IndexOf(SelectedNode);

                    // sort
                    listGraphics.Sort();
                    int GraphicIndex = 0;

                    foreach (ProjectGraphic graphic in listGraphics)
                    {
                        TreeNode nodeGraphic = UpdateProjectTreeObjectBase(GraphicIndex, nodeGraphicFolder.Nodes, graphic);
                        if (nodeGraphic != null)
                        {
                            GraphicIndex++;
                        }

                    }
                    RemoveNodeFrom(nodeGraphicFolder.Nodes, GraphicIndex, GraphicFolderIndex);
                }

                // ExChars

                List<ProjectExChar> listExChars = new List<ProjectExChar>(mProject.ExChars);

                if (mExCharVisible && listExChars.Count > 0)
                {
                    TreeNode nodeExCharFolder =
                        UpdateProjectTreeFolderNode(rootNodeIndex, nodeRoot.Nodes, ProjectViewFolderTypes.ExChar, null);
                    rootNodeIndex++;
                    int ExCharFolderIndex = nodeExCharFolder.Nodes.IndexOf(SelectedNode);

                    // sort
                    listExChars.Sort();
                    int ExCharIndex = 0;

                    foreach (ProjectExChar ExChar in listExChars)
                    {
                        TreeNode nodeExChar = UpdateProjectTreeObjectBase(ExCharIndex, nodeExCharFolder.Nodes, ExChar);
                        if (nodeExChar != null)
                        {
                            ExCharIndex++;
                        }

                    }
                    RemoveNodeFrom(nodeExCharFolder.Nodes, ExCharIndex, ExCharFolderIndex);
                }

                // InternalDatas

                if (mInternalVisible)
                {
                    // The internal-data folder and its whole subtree are reconciled by
                    // UpdateProjectTreeInternalNodes.
                    if (mProject.Internals != null)
                    {
                        TreeNode nodeInternalFolder =
                            UpdateProjectTreeFolderNode(rootNodeIndex, nodeRoot.Nodes, ProjectViewFolderTypes.Internal, null);
                        rootNodeIndex++;

                        UpdateProjectTreeInternalNodes(nodeInternalFolder, mProject.Internals);
                    }
                }

                // Firmware
                ProjectFirmware projectFirmware = mProject.Firmware;

                // The firmware node has no visibility flag. It is placed after all folders
                // whenever the project has firmware.
                if (projectFirmware != null)
                {
                    TreeNode nodeF = UpdateProjectTreeObjectBase(rootNodeIndex, nodeRoot.Nodes, projectFirmware);
                    if (nodeF != null)
                    {
                        rootNodeIndex++;
                    }
                }

                // Removes root children beyond the last placed index, which drops sections that
                // are now hidden or empty.
                RemoveNodeFrom(nodeRoot.Nodes, rootNodeIndex, projectNodeIndex);
            }
            finally
            {
                EndUpdate();
            }
        }


        /// <summary>
        /// Update project folder node
        /// </summary>
        /// <param name="projectNodeIndex"></param>
        /// <param name="projectNodes"></param>
        /// <param name="folderType"></param>
        /// <param name="setTag"></param>
        /// <returns></returns>
        TreeNode UpdateProjectTreeFolderNode(int projectNodeIndex, TreeNodeCollection projectNodes, ProjectViewFolderTypes folderType, object setTag)
        {
            // Finds or creates a folder node by its fixed key and refreshes its menu, icon and
            // Tag. The project root is always looked up in the control's top-level Nodes and
            // appended if missing, whatever collection and index are passed.
            TreeNode folderNode = null;
            switch (folderType)
            {
                case ProjectViewFolderTypes.Project:
                    folderNode = FindCreateNodeByKey(-1, Nodes, ProjectFolderKey, ObjectStrings.Project);
                    folderNode.ContextMenuStrip = mContextMenuStripProjectFolder;
                    folderNode.ImageIndex = (int)ItemImageIndex.ProjectFolder;
                    folderNode.SelectedImageIndex = (int)ItemImageIndex.ProjectFolder;
                    // The root's Tag is the project passed as setTag. Callers pass null for the
                    // other folders, keeping the null Tags that FindNodeWithObject and Compare
                    // rely on.
                    folderNode.Tag = setTag;
                    break;

				case ProjectViewFolderTypes.PresetLayout:
					folderNode = FindCreateNodeByKey(projectNodeIndex, projectNodes, PresetLayoutFolderKey, ObjectStrings.PresetLayout);
                    folderNode.ContextMenuStrip = mContextMenuStripPresetLayoutFolder;
					folderNode.ImageIndex = (int)ItemImageIndex.PresetLayoutFolder;
					folderNode.SelectedImageIndex = (int)ItemImageIndex.PresetLayoutFolder;
					folderNode.Tag = setTag;
					break;

                case ProjectViewFolderTypes.Template:
                    folderNode = FindCreateNodeByKey(projectNodeIndex, projectNodes, TemplateFolderKey, ObjectStrings.Template);
                    folderNode.ContextMenuStrip = mContextMenuStripTemplateFolder;
                    folderNode.ImageIndex = (int)ItemImageIndex.TemplateFolder;
                    folderNode.SelectedImageIndex = (int)ItemImageIndex.TemplateFolder;
                    folderNode.Tag = setTag;
                    break;

                case ProjectViewFolderTypes.GroupList:
                    folderNode = FindCreateNodeByKey(projectNodeIndex, projectNodes, LayoutFolderKey, ObjectStrings.Layout);
                    folderNode.ContextMenuStrip = mContextMenuStripLayoutFolder;
                    folderNode.ImageIndex = (int)ItemImageIndex.LayoutFolder;
                    folderNode.SelectedImageIndex = (int)ItemImageIndex.LayoutFolder;
                    folderNode.Tag = setTag;
                    break;

                case ProjectViewFolderTypes.Table:
                    folderNode = FindCreateNodeByKey(projectNodeIndex, projectNodes, TableFolderKey, ObjectStrings.Table);
                    folderNode.ContextMenuStrip = mContextMenuStripTableFolder;
                    folderNode.ImageIndex = (int)ItemImageIndex.TableFolder;
                    folderNode.SelectedImageIndex = (int)ItemImageIndex.TableFolder;
                    folderNode.Tag = setTag;
                    break;

                case ProjectViewFolderTypes.Graphic:
                    folderNode = FindCreateNodeByKey(projectNodeIndex, projectNodes, GraphicFolderKey, ObjectStrings.Graphic);
                    folderNode.ContextMenuStrip = mContextMenuStripGraphicFolder;
                    folderNode.ImageIndex = (int)ItemImageIndex.GraphicFolder;
                    folderNode.SelectedImageIndex = (int)ItemImageIndex.GraphicFolder;
                    folderNode.Tag = setTag;
                    break;

                case ProjectViewFolderTypes.ExChar:
                    folderNode = FindCreateNodeByKey(projectNodeIndex, projectNodes, ExCharFolderKey, ObjectStrings.ExChar);
                    folderNode.ContextMenuStrip = mContextMenuStripExCharFolder;
                    folderNode.ImageIndex = (int)ItemImageIndex.ExCharFolder;
                    folderNode.SelectedImageIndex = (int)ItemImageIndex.ExCharFolder;
                    // The extra-character folder always gets a null Tag, whatever setTag holds.
                    folderNode.Tag = null;
                    break;

                case ProjectViewFolderTypes.Internal:
                    folderNode = FindCreateNodeByKey(projectNodeIndex, projectNodes, InternalFolderKey, ObjectStrings.Internal);
                    folderNode.ContextMenuStrip = mContextMenuStripInternalFolder;
                    folderNode.ImageIndex = (int)ItemImageIndex.InternalFolder;
                    folderNode.SelectedImageIndex = (int)ItemImageIndex.InternalFolder;
                    folderNode.Tag = setTag;
                    break;
            }
            return folderNode;
        }

        /// <summary>
        /// Update project node of base object
        /// </summary>
        /// <param name="nodeIndex"></param>
        /// <param name="nodeFolder"></param>
        /// <param name="baseObject"></param>
        /// <returns></returns>
        TreeNode UpdateProjectTreeObjectBase(int nodeIndex, TreeNodeCollection nodeFolder, ProjectBase baseObject)
        {
            // Finds or creates the node for one model object under nodeFolder, keyed per type, and
            // refreshes its text, menu, icon and Tag. It returns null for a type it does not
            // handle, and callers then do not advance their index.
            TreeNode node = null;
            if (baseObject is ProjectPresetTable)
            {
                // PresetTable
                ProjectPresetTable projectPresetTable = (ProjectPresetTable)baseObject;
                node = FindCreateNodeByKey(nodeIndex, nodeFolder, PresetTableKey, projectPresetTable.ToString());

                node.ContextMenuStrip = mContextMenuStripPresetTable;
                node.ImageIndex = (int)ItemImageIndex.PresetTable;

                node.SelectedImageIndex = (int)ItemImageIndex.PresetTable;
                node.Tag = projectPresetTable;
            }
            else if (baseObject is ProjectPreset)
            {
                // preset
                ProjectPreset preset = (ProjectPreset)baseObject;
                // Presets and groups are keyed by Name, so a renamed one gets a new node and the
                // caller's trim removes the old node.
                string name = preset.Name;
                node = FindCreateNodeByKey(nodeIndex, nodeFolder, name, preset.ToString());

                node.ContextMenuStrip = mContextMenuStripPreset;
                node.ImageIndex = (int)ItemImageIndex.Preset;

                node.SelectedImageIndex = (int)ItemImageIndex.Preset;
                node.Tag = preset;
            }
            else if (baseObject is ProjectGroup)
            {
                // group
                ProjectGroup group = (ProjectGroup)baseObject;
                string name = group.Name;
                node = FindCreateNodeByKey(nodeIndex, nodeFolder, name, group.ToString());

                // A group with no template is a layout group; one with a template is a template
                // group. They get different icons and menus.
                if (group.Template == null)
                {
                    node.ContextMenuStrip = mContextMenuStripLayoutGroup;
                    node.ImageIndex = (int)ItemImageIndex.LayoutGroup;
                    node.SelectedImageIndex = (int)ItemImageIndex.LayoutGroup;
                }
                else
                {
                    node.ContextMenuStrip = mContextMenuStripTemplateGroup;
                    node.ImageIndex = (int)ItemImageIndex.TemplateGroup;
                    node.SelectedImageIndex = (int)ItemImageIndex.TemplateGroup;
                }
                node.Tag = group;
            }
            else if (baseObject is ProjectLayout)
            {
                node = UpdateProjectTreeLayoutNode(nodeIndex, nodeFolder, (ProjectLayout)baseObject);
            }
            else if (baseObject is ProjectTable)
            {
                ProjectTable table = (ProjectTable)baseObject;

                // Table number 94 gets a node only when the printer's operation info has container
                // masters and the finder's UseContainerMasterTable is set; otherwise the method
                // returns null for it. Every other table always gets a node keyed by its number.
                const int infoTableNo = 94;
                if ((table.No != infoTableNo) ||
                    ((table.ProjectFinder.PrinterInfo.OperationInfo.ContainerMasters != null) && table.ProjectFinder.UseContainerMasterTable))

                {
                    string key = table.No.ToString(CultureInfo.InvariantCulture);

                    node = FindCreateNodeByKey(nodeIndex, nodeFolder, key, table.ToString());

                    node.ContextMenuStrip = mContextMenuStripTable;
                    // Graphic tables get their own icon. Entry, user, system and any other table
                    // types share the plain table icon.
                    switch (table.TableType)
                    {
                        case TableTypes.Graphic:
                            node.ImageIndex = (int)ItemImageIndex.GraphicTable;
                            node.SelectedImageIndex = (int)ItemImageIndex.GraphicTable;
                            break;
                        case TableTypes.Entry:
                        case TableTypes.User:
                        case TableTypes.System:
                        default:
                            node.ImageIndex = (int)ItemImageIndex.Table;
                            node.SelectedImageIndex = (int)ItemImageIndex.Table;
                            break;
                    }
                    node.Tag = table;
                }
            }
            else if (baseObject is ProjectGraphic)
            {
                ProjectGraphic graphic = (ProjectGraphic)baseObject;
                string key = graphic.No.ToString(CultureInfo.InvariantCulture);

                node = FindCreateNodeByKey(nodeIndex, nodeFolder, key, graphic.ToString());

                node.ContextMenuStrip = mContextMenuStripGraphic;
                node.ImageIndex = (int)ItemImageIndex.Graphic;
                node.SelectedImageIndex = (int)ItemImageIndex.Graphic;
                node.Tag = graphic;
            }
            else if (baseObject is ProjectExChar)
            {
                ProjectExChar ExChar = (ProjectExChar)baseObject;
                string key = ExChar.No.ToString(CultureInfo.InvariantCulture);

                node = FindCreateNodeByKey(nodeIndex, nodeFolder, key, ExChar.ToString());

                node.ContextMenuStrip = mContextMenuStripExChar;
                node.ImageIndex = (int)ItemImageIndex.ExChar;
                node.SelectedImageIndex = (int)ItemImageIndex.ExChar;
                node.Tag = ExChar;
            }
            else if (baseObject is ProjectInternal)
            {
                // Internal data is keyed by Name, and its sub-entries are reconciled under the
                // node straight away.
                ProjectInternal Internals = (ProjectInternal)baseObject;
                string key = Internals.Name.ToString(CultureInfo.InvariantCulture);

                node = FindCreateNodeByKey(nodeIndex, nodeFolder, key, Internals.ToString());

                node.ContextMenuStrip = mContextMenuStripInternal;
                int imageIndex = GetImageIndexInternal(Internals);
                node.ImageIndex = imageIndex;
                node.SelectedImageIndex = imageIndex;
                node.Tag = Internals;

                UpdateProjectTreeInternalNodes(node, Internals.SubInternals);
            }
            else if (baseObject is ProjectFirmware)
            {
                // Firmware
                ProjectFirmware projectFirmware = (ProjectFirmware)baseObject;

                node = FindCreateNodeByKey(nodeIndex, nodeFolder, FirmwareKey, projectFirmware.ToString());

                node.ContextMenuStrip = mContextMenuStripFirmware;
                node.ImageIndex = (int)ItemImageIndex.Firmware;
                node.SelectedImageIndex = (int)ItemImageIndex.Firmware;
                node.Tag = projectFirmware;
            }
            return node;
        }

        /// <summary>
        /// プロジェクトツリーのレイアウト行のノード
        /// </summary>
        /// <param name="layoutNodeIndex"></param>
        /// <param name="nodeLayoutFolder"></param>
        /// <param name="layout"></param>
        /// <returns></returns>
        TreeNode UpdateProjectTreeLayoutNode(int layoutNodeIndex, TreeNodeCollection nodeLayoutFolder, ProjectLayout layout)
        {
            // Preset layouts and plain layouts are keyed by number and templates by name. Only a
            // template node gets its children here: its presets and, while its design window is
            // open, its item nodes. A null layout gives null.
            TreeNode node = null;
            if (layout is ProjectPresetLayout)
            {
                // preset layout
                ProjectPresetLayout presetLayout = (ProjectPresetLayout)layout;

                string key = presetLayout.No.ToString(CultureInfo.InvariantCulture);

                node = FindCreateNodeByKey(layoutNodeIndex, nodeLayoutFolder, key, presetLayout.ToString());

                node.ContextMenuStrip = mContextMenuStripPresetLayout;
                node.ImageIndex = (int)ItemImageIndex.PresetLayout;
                node.SelectedImageIndex = (int)ItemImageIndex.PresetLayout;
                node.Tag = layout;
            }
            else if (layout is ProjectTemplate)
            {
                // template
                ProjectTemplate template = (ProjectTemplate)layout;
                string key = template.Name;

                node = FindCreateNodeByKey(layoutNodeIndex, nodeLayoutFolder, key, template.ToString());

                node.ContextMenuStrip = mContextMenuStripTemplate;
                node.ImageIndex = (int)ItemImageIndex.Template;
                node.SelectedImageIndex = (int)ItemImageIndex.Template;
                node.Tag = template;

                int presetIndex = 0;
                List<ProjectPreset> listPresets = new List<ProjectPreset>(template.Presets);
                // The -1 selection indexes passed to RemoveNodeFrom mean that trimming here never
                // moves the selection.
                if (mPresetVisible && node.Nodes != null)
                {
                    int presetNodeIndex = -1;

                    listPresets.Sort();
                    int projectPresetIndex = 0;

                    foreach (ProjectPreset preset in listPresets)
                    {
                        TreeNode nodePreset = UpdateProjectTreeObjectBase(projectPresetIndex, node.Nodes, preset);
                        if (nodePreset != null)
                        {
                            projectPresetIndex++;
                        }
                    }

                    presetIndex = projectPresetIndex;
                    RemoveNodeFrom(node.Nodes, projectPresetIndex, presetNodeIndex);


                    int templateItemNodeIndex = -1;
                    // Item type nodes are placed after the preset nodes.
                    int ItemNodeIndex = presetIndex;

                    if (template.IsOnOpenLayoutDesignWindow)
                    {
                        List<LayoutItem> layoutAllItems = new List<LayoutItem>(template.GetLayout().UserItems);
                        List<LayoutGroup> layoutAllGroups = new List<LayoutGroup>(template.GetLayout().Groups);
                        ItemNodeIndex = SetLayoutItemTreeView(layoutAllItems, layoutAllGroups, node, ItemNodeIndex, mProject.IsEnabledSetPrint, mProject.IsEnableHeedAndTailLabel);
                    }

                    RemoveNodeFrom(node.Nodes, ItemNodeIndex, templateItemNodeIndex);
                }
            }
            else if (layout != null)
            {
                // Layout
                string key = layout.No.ToString(CultureInfo.InvariantCulture);

                node = FindCreateNodeByKey(layoutNodeIndex, nodeLayoutFolder, key, layout.ToString());

                node.ContextMenuStrip = mContextMenuStripLayout;
                node.ImageIndex = (int)ItemImageIndex.Layout;
                node.SelectedImageIndex = (int)ItemImageIndex.Layout;
                node.Tag = layout;
            }
            return node;
        }

        /// <summary>
        /// プロジェクトツリーのInternal行のノード
        /// </summary>
        IList<object> UpdateProjectTreeInternalNodes(TreeNode rootNode, IList<ProjectInternal> internals)
        {
            // Reconciles one level of internal data under rootNode. Non-file entries come first
            // and file entries after, each group sorted, placed at consecutive indexes.
            // Sub-entries are handled recursively and leftover children are trimmed. Returns every
            // internal object reached, sub-entries included, in visit order; a null node or list
            // gives an empty result.
            List<Object> retObjects = new List<object>();

            if (rootNode != null && internals != null)
            {
                int internalNoteInde = 0;
                int InternalSelectIndex = rootNode.Nodes.IndexOf(SelectedNode);

                List<ProjectInternal> listInternals = new List<ProjectInternal>();
                List<ProjectInternal> listInternalsFile = new List<ProjectInternal>();

                // Entries are split on IsTypeFile so that folders come before files, the same
                // order SortInternal produces.
                foreach (ProjectInternal internalData in internals)
                {
                    if (internalData.IsTypeFile)
                    {
                        listInternalsFile.Add(internalData);
                    }
                    else
                    {
                        listInternals.Add(internalData);
                    }
                }
                if (listInternals.Count > 0)
                {
                    listInternals.Sort();
                }
                if (listInternalsFile.Count > 0)
                {
                    listInternalsFile.Sort();
                    listInternals.AddRange(listInternalsFile);
                }

                if (listInternals.Count > 0)
                {
                    foreach (ProjectInternal item in listInternals)
                    {
                        string key = item.Name.ToString(CultureInfo.InvariantCulture);
                        TreeNode internalNode = UpdateProjectTreeObjectBase(internalNoteInde, rootNode.Nodes, item);
                        retObjects.Add(item);
                        if (internalNode != null)
                        {
                            internalNoteInde++;
                        }

                        // Recursion reconciles the sub-entries under the node just placed, and
                        // their objects are added to the returned list.
                        IList<Object> sub = UpdateProjectTreeInternalNodes(internalNode, item.SubInternals);
                        if ((sub != null) && (0 < sub.Count))
                        {
                            retObjects.AddRange(sub);
                        }
                    }
                }

                // Position of the previously selected node lets the trim reselect a surviving node
                // if the selected one is removed.
                RemoveNodeFrom(rootNode.Nodes, internalNoteInde, InternalSelectIndex);
            }
            return retObjects;
        }

        /// <summary>
        ///  レイアウトアイテムのノードの画像設定
        /// </summary>
        /// <param name="item"> レイアウトアイテム</param>
        /// <param name="nodeLayoutItem">　フォーカスされているノード</param>
        void setLayoutItemImage(LayoutItem item, TreeNode nodeLayoutItem)
        {
            // Type tests run in the same order as the buckets in SetLayoutItemTreeView, so a type
            // node's icon matches the bucket it represents.
            if (item is LayoutItemText)
            {
                nodeLayoutItem.ImageIndex = (int)ItemImageIndex.ToolString;
                nodeLayoutItem.SelectedImageIndex = (int)ItemImageIndex.ToolString;
                return;
            }
            else if (item is LayoutItemPrice)
            {
                nodeLayoutItem.ImageIndex = (int)ItemImageIndex.ToolPrice;
                nodeLayoutItem.SelectedImageIndex = (int)ItemImageIndex.ToolPrice;
                return;
            }
            else if (item is LayoutItemBarcode)
            {
                nodeLayoutItem.ImageIndex = (int)ItemImageIndex.ToolBarcode;
                nodeLayoutItem.SelectedImageIndex = (int)ItemImageIndex.ToolBarcode;
                return;
            }
            else if (item is LayoutItemDateTime)
            {
                nodeLayoutItem.ImageIndex = (int)ItemImageIndex.ToolDateTime;
                nodeLayoutItem.SelectedImageIndex = (int)ItemImageIndex.ToolDateTime;
                return;
            }
            else if (item is LayoutItemSequence)
            {
                nodeLayoutItem.ImageIndex = (int)ItemImageIndex.ToolSequence;
                nodeLayoutItem.SelectedImageIndex = (int)ItemImageIndex.ToolSequence;
                return;
            }
            else if (item is LayoutItemGraphic)
            {
                nodeLayoutItem.ImageIndex = (int)ItemImageIndex.ToolGraphic;
                nodeLayoutItem.SelectedImageIndex = (int)ItemImageIndex.ToolGraphic;
                return;
            }
            else if (item is LayoutItemGraphicField)
            {
                nodeLayoutItem.ImageIndex = (int)ItemImageIndex.ToolGraphicField;
                nodeLayoutItem.SelectedImageIndex = (int)ItemImageIndex.ToolGraphicField;
                return;
            }
            else if (item is LayoutItemLine)
            {
                nodeLayoutItem.ImageIndex = (int)ItemImageIndex.ToolLine;
                nodeLayoutItem.SelectedImageIndex = (int)ItemImageIndex.ToolLine;
                return;
            }
            else if (item is LayoutItemFrame)
            {
                nodeLayoutItem.ImageIndex = (int)ItemImageIndex.ToolFrame;
                nodeLayoutItem.SelectedImageIndex = (int)ItemImageIndex.ToolFrame;
                return;
            }
            else if (item is LayoutItemTable)
            {
                nodeLayoutItem.ImageIndex = (int)ItemImageIndex.ToolTable;
                nodeLayoutItem.SelectedImageIndex = (int)ItemImageIndex.ToolTable;
                return;
            }
            else if (item is LayoutItemCommand || item is LayoutItemCommandField)
            {
                nodeLayoutItem.ImageIndex = (int)ItemImageIndex.ToolCommand;
                nodeLayoutItem.SelectedImageIndex = (int)ItemImageIndex.ToolCommand;
                return;
            }

            // An item of none of the listed types gets the layout icon.
            nodeLayoutItem.ImageIndex = (int)ItemImageIndex.Layout;
            nodeLayoutItem.SelectedImageIndex = (int)ItemImageIndex.Layout;
            return;
        }

        /// <summary>
        /// グループ　状態　画像
        /// </summary>
        /// <param name="nodeLayoutItem">　フォーカスされているノード</param>
        void setLayoutItemGroupImage(TreeNode nodeLayoutItem)
        {
            // The ItemGroup icon is how the SelectedObjects setter recognises the group container,
            // because type nodes carry no Tag.
            nodeLayoutItem.ImageIndex = (int)ItemImageIndex.ItemGroup;
            nodeLayoutItem.SelectedImageIndex = (int)ItemImageIndex.ItemGroup;
        }

        /// <summary>
        /// ノードが選択されていた状態　画像
        /// </summary>
        /// <param name="selectnode">　フォーカスされているノード</param>
        void setSelectLayoutItemImage(TreeNode selectnode)
        {
            // Item and group selection is shown with the Selected icon rather than only the tree
            // highlight, because several of them can be selected at once.
            selectnode.ImageIndex = (int)ItemImageIndex.Selected;
            selectnode.SelectedImageIndex = (int)ItemImageIndex.Selected;
        }

        /// <summary>
        /// 検索したノードがない場合、ノードを作成する。
        /// </summary>
        /// <param name="index">挿入先のindex</param>
        /// <param name="nodes">検索を行うノードのコレクション</param>
        /// <param name="key">検索キー</param>
        /// <param name="text">追加するノードのテキスト</param>
        /// <returns>検索・作成したノード</returns>
        protected static TreeNode FindCreateNodeByKey(int index, TreeNodeCollection nodes, string key, string text)
        {
            // ノードを検索

            TreeNode node = null;
            // Searches nodes for a child whose Name equals key. A null or empty key is never
            // treated as a match, so such calls always create a node.
            foreach (TreeNode nd in nodes)
            {
                if (string.Equals(key, nd.Name))
                {
                    if (string.IsNullOrEmpty(key))
                    {
                        break;
                    }
                    node = nd;
                    break;
                }
            }

            //ノードを作成
            if (node == null)
            {
                // A new node is appended when index is negative and inserted at index otherwise.
                // TreeNodeCollection.Add and Insert with a key set the node's Name to that key.
                if (index < 0)
                {
                    node = nodes.Add(key, text);
                }
                else
                {
                    node = nodes.Insert(index, key, text);
                }
            }
            else
            {
                // An existing node is moved to index when it sits elsewhere, which lets callers
                // passing 0, 1, 2 and so on lay out children in their own order. With a negative
                // index the node stays where it is. The text is refreshed in both cases.
                if ((index >= 0) && (index != node.Index))
                {
                    TreeNode dummy;
                    if (nodes.Count < index)
                    {
                        dummy = nodes[index];
                    }
                    else
                    {
                        dummy = null;
                    }


                    if (!ReferenceEquals(dummy, node))
                    {
                        // Insert position changed
                        nodes.Remove(node);
                        nodes.Insert(index, node);
                    }
                }
                node.Text = text;
            }
            return node;
        }

        /// <summary>
        /// キーのパスでノードを検索・作成
        /// </summary>
        /// <param name="nodes">ルートノードのコレクション</param>
        /// <param name="keyPath">キーの相対パス</param>
        /// <returns>検索・作成したノード</returns>
        protected static TreeNode FindCreateNodeByPath(TreeNodeCollection nodes, string keyPath)
        {
            TreeNode node = null;

            // \でパースして、ループ処理
            foreach (string path in keyPath.Split(Path.DirectorySeparatorChar))
            {
                string text = path;
                // パスをもとに、ノードを検索・作成 
                node = FindCreateNodeByKey(-1, nodes, path, text);
                if (node != null)
                {
                    nodes = node.Nodes;
                }
            }
            return node;
        }

        /// <summary>
        /// 不要になったノード削除
        /// </summary>
        /// <param name="nodes"></param>
        /// <param name="indexFrom"></param>
        /// <param name="previousSelectedIndex"></param>
        void RemoveNodeFrom(TreeNodeCollection nodes, int indexFrom, int previousSelectedIndex)
        {
            // Removes children from the end down to indexFrom, so callers pass the number of nodes
            // they placed. If the selected node is among them and previousSelectedIndex is in the
            // kept range, the selection moves to the node now at that index. Example: with
            // indexFrom 3, the selected node at 4 and previousSelectedIndex 1, node 1 is selected
            // before node 4 is removed.
            TreeNode currentSelectedNode = SelectedNode;
            for (int index = nodes.Count - 1; index >= indexFrom; index--)
            {
                if ((previousSelectedIndex >= 0) && (previousSelectedIndex < indexFrom) && ReferenceEquals(nodes[index], currentSelectedNode))
                {
                    SelectedNode = nodes[previousSelectedIndex];
                }

                nodes.RemoveAt(index);
            }
        }

        void RemoveNodeIncludChild(TreeNodeCollection nodes, IList<object> tagObjects)
        {
            List<TreeNode> removeNodes = new List<TreeNode>();
            foreach (TreeNode node in nodes)
            {
                if (0<node.Nodes.Count)
                {
                    RemoveNodeIncludChild(node.Nodes, tagObjects);
                }

                if (!tagObjects.Contains(node.Tag))
                {
                    removeNodes.Add(node);
                }
                else if (!(node.Tag.ToString().Equals(node.Name, StringComparison.CurrentCultureIgnoreCase)))
                {
                    removeNodes.Add(node);
                }
            }
            foreach (TreeNode node in removeNodes)
            {
                nodes.Remove(node);
            }
        }

        /// <summary>
        /// Sort LayoutItem orders
        /// </summary>
        /// <param name="items"></param>
        /// <returns></returns>
        List<LayoutItem> Sort(List<LayoutItem> items)
        {
            List<LayoutItem> list = new List<LayoutItem>();
            List<LayoutItem> listText = new List<LayoutItem>();
            List<LayoutItem> listPrice = new List<LayoutItem>();
            List<LayoutItem> listBarcode = new List<LayoutItem>();
            List<LayoutItem> listDateTime = new List<LayoutItem>();
            List<LayoutItem> listSequence = new List<LayoutItem>();
            List<LayoutItem> listGraphic = new List<LayoutItem>();
            List<LayoutItem> listGraphicField = new List<LayoutItem>();
            List<LayoutItem> listLine = new List<LayoutItem>();
            List<LayoutItem> listFrame = new List<LayoutItem>();
            List<LayoutItem> listTable = new List<LayoutItem>();
            List<LayoutItem> listCommand = new List<LayoutItem>();

            foreach (LayoutItem item in items)
            {
                if (item is LayoutItemText)
                {
                    listText.Add(item);
                }
                else if (item is LayoutItemPrice)
                {
                    listPrice.Add(item);
                }
                else if (item is LayoutItemBarcode)
                {
                    listBarcode.Add(item);
                }
                else if (item is LayoutItemDateTime)
                {
                    listDateTime.Add(item);
                }
                else if (item is LayoutItemSequence)
                {
                    listSequence.Add(item);
                }
                else if (item is LayoutItemGraphic)
                {
                    listGraphic.Add(item);
                }
                else if (item is LayoutItemGraphicField)
                {
                    listGraphicField.Add(item);
                }
                else if (item is LayoutItemLine)
                {
                    listLine.Add(item);
                }
                else if (item is LayoutItemFrame)
                {
                    listFrame.Add(item);
                }
                else if (item is LayoutItemTable)
                {
                    listTable.Add(item);
                }
                else if (item is LayoutItemCommand || item is LayoutItemCommandField)
                {
                    listCommand.Add(item);
                }
            }

            if (listText.Count != 0)
            {
                listText.Sort(Compare);
                list.AddRange(listText);
            }
            if (listPrice.Count != 0)
            {
                listPrice.Sort(Compare);
                list.AddRange(listPrice);
            }
            if (listBarcode.Count != 0)
            {
                listBarcode.Sort(Compare);
                list.AddRange(listBarcode);
            }
            if (listDateTime.Count != 0)
            {
                listDateTime.Sort(Compare);
                list.AddRange(listDateTime);
            }
            if (listSequence.Count != 0)
            {
                listSequence.Sort(Compare);
                list.AddRange(listSequence);
            }
            if (listGraphic.Count != 0)
            {
                listGraphic.Sort(Compare);
                list.AddRange(listGraphic);
            }
            if (listGraphicField.Count != 0)
            {
                listGraphicField.Sort(Compare);
                list.AddRange(listGraphicField);
            }
            if (listLine.Count != 0)
            {
                listLine.Sort(Compare);
                list.AddRange(listLine);
            }
            if (listFrame.Count != 0)
            {
                listFrame.Sort(Compare);
                list.AddRange(listFrame);
            }
            if (listTable.Count != 0)
            {
                listTable.Sort(Compare);
                list.AddRange(listTable);
            }
            if (listCommand.Count != 0)
            {
                listCommand.Sort(Compare);
                list.AddRange(listCommand);
            }

            return list;
        }

        /// <summary>
        /// Compare LayoutItem orders
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <returns></returns>
        static int Compare(LayoutItem x, LayoutItem y)
        {
            // Orders items by DisplayName using the current culture's string.Compare; a null name
            // sorts before any other.
            return string.Compare(x.DisplayName, y.DisplayName);
        }

        /// <summary>
        /// Compare LayoutItemGroup orders
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <returns></returns>
        static int Compare(LayoutGroup x, LayoutGroup y)
        {
            // Orders item groups by Name, using the same culture-sensitive comparison.
            return string.Compare(x.Name, y.Name);
        }

        /// <summary>
        /// sort TreeNode 
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <returns></returns>
        static int Compare(TreeNode x, TreeNode y)
        {
            // Two layout nodes are ordered by the layouts' own CompareTo.
            if ((x.Tag is ProjectLayout) && (y.Tag is ProjectLayout))
            {
                return ((ProjectLayout)x.Tag).CompareTo((ProjectLayout)y.Tag);
            }

            // Folders are sorted by a fixed sequence
            if ((x.Tag == null || x.Tag is ProjectPresetTable) && (y.Tag == null || y.Tag is ProjectPresetTable))
            {
                // Folder-like nodes, meaning those with a null Tag or the preset table, are ranked
                // by icon. Example: the template folder ranks 1 and the table folder 3, giving -2,
                // so templates come first.
                return ((TreeVIewFolderCompareItemImageIndex(x)) - (TreeVIewFolderCompareItemImageIndex(y)));
            }

            // 表の場合は主に分割されたNoでの比較を行う
            if (x.Tag is ProjectTable && y.Tag is ProjectTable)
            {
                ProjectTable tableX = (ProjectTable)x.Tag;
                ProjectTable tableY = (ProjectTable)y.Tag;

                int ret;
                // Kanji tables come before all other tables, and otherwise tables are ordered by
                // number. Example: non-kanji tables 5 and 12 give -1, so 5 comes first.
                if (tableX.IsThisKanjiTable && !tableY.IsThisKanjiTable)
                {
                    ret = -1;
                }
                else if (!tableX.IsThisKanjiTable && tableY.IsThisKanjiTable)
                {
                    ret = 1;
                }
                else if (tableX.No < tableY.No)
                {
                    ret = -1;
                }
                else if (tableX.No == tableY.No)
                {
                    ret = 0;
                }
                else
                {
                    ret = 1;
                }

                return ret;
            }
            // Every other pair, including mixed kinds such as the firmware node against a folder,
            // is ordered by node text.
            return (string.Compare(x.Text, y.Text));
        }


        static int TreeVIewFolderCompareItemImageIndex(TreeNode value)
        {
            int result;

            // PresetLayout, Template, Layout, Table, Graphic, ExChar and Internal folders rank 0
            // to 6. The project icon and anything else, such as the preset table or layout-item
            // type nodes, rank -1 and sort before them.
            switch (value.ImageIndex)
            {
                case (int)ItemImageIndex.PresetLayoutFolder:
                    result = 0;
                    break;
                case (int)ItemImageIndex.TemplateFolder:
                    result = 1;
                    break;
                case (int)ItemImageIndex.LayoutFolder:
                    result = 2;
                    break;
                case (int)ItemImageIndex.TableFolder:
                    result = 3;
                    break;
                case (int)ItemImageIndex.GraphicFolder:
                    result = 4;
                    break;
                case (int)ItemImageIndex.ExCharFolder:
                    result = 5;
                    break;
                case (int)ItemImageIndex.InternalFolder:
                    result = 6;
                    break;

                case (int)ItemImageIndex.ProjectFolder:
                default:
                    result = -1;
                    break;
            }
            return result;
        }

        /// <summary>
        ///  帳票アイテムノードツリーのアイテムを設定します。
        /// </summary>
        /// <param name="items">設定するUserItemsのリスト</param>
        /// <param name="groups">設定するグループのリスト</param>
        /// <param name="nodeLayout">ツリーの帳票のノード</param>
        /// <param name="ItemNodeIndex">アイテムのノードの開始位置</param>
        int SetLayoutItemTreeView(List<LayoutItem> items, List<LayoutGroup> groups, TreeNode nodeLayout, int ItemNodeIndex, bool isShowSetPrint, bool isShowHeadOrTailLabelItem)
        {
            // Lays out one layout's item nodes under nodeLayout starting at ItemNodeIndex. Hidden
            // items are skipped, the rest are bucketed by type, and each non-empty bucket is
            // sorted and written as one type node; groups go into one final container. Returns the
            // index after the last node placed. Example: starting at 2 with text and barcode items
            // and one group, the type nodes go to 2 and 3, the container to 4, and 5 is returned.
            int ControItemNodeIndex = ItemNodeIndex;

            List<LayoutItem> listText = new List<LayoutItem>();
            List<LayoutItem> listPrice = new List<LayoutItem>();
            List<LayoutItem> listBarcode = new List<LayoutItem>();
            List<LayoutItem> listDateTime = new List<LayoutItem>();
            List<LayoutItem> listSequence = new List<LayoutItem>();
            List<LayoutItem> listGraphic = new List<LayoutItem>();
            List<LayoutItem> listGraphicField = new List<LayoutItem>();
            List<LayoutItem> listLine = new List<LayoutItem>();
            List<LayoutItem> listFrame = new List<LayoutItem>();
            List<LayoutItem> listTable = new List<LayoutItem>();
            List<LayoutItem> listCommand = new List<LayoutItem>();

            foreach (LayoutItem item in items)
            {
                // Set-print items appear only when isShowSetPrint is true, and head or tail label
                // items only when isShowHeadOrTailLabelItem is true. An item must pass both tests.
                if (isShowSetPrint || (!item.IsSetPrintItem))
                {
                    if (isShowHeadOrTailLabelItem || (!item.IsHeadOrTailLabelItem))
                    {
                        // The first matching type test wins. Items of no listed type get no node.
                        if (item is LayoutItemText)
                        {
                            listText.Add(item);
                        }
                        else if (item is LayoutItemPrice)
                        {
                            listPrice.Add(item);
                        }
                        else if (item is LayoutItemBarcode)
                        {
                            listBarcode.Add(item);
                        }
                        else if (item is LayoutItemDateTime)
                        {
                            listDateTime.Add(item);
                        }
                        else if (item is LayoutItemSequence)
                        {
                            listSequence.Add(item);
                        }
                        else if (item is LayoutItemGraphic)
                        {
                            listGraphic.Add(item);
                        }
                        else if (item is LayoutItemGraphicField)
                        {
                            listGraphicField.Add(item);
                        }
                        else if (item is LayoutItemLine)
                        {
                            listLine.Add(item);
                        }
                        else if (item is LayoutItemFrame)
                        {
                            listFrame.Add(item);
                        }
                        else if (item is LayoutItemTable)
                        {
                            listTable.Add(item);
                        }
                        else if (item is LayoutItemCommand || item is LayoutItemCommandField)
                        {
                            listCommand.Add(item);
                        }
                    }
                }
            }
            // Buckets are written in a fixed order, text first and command last, so type nodes
            // always appear in that order. Each type node's text is the DefaultName of the first
            // item after sorting.
            if (listText.Count != 0)
            {
                listText.Sort(Compare);
                ControItemNodeIndex = SetItemList(listText, nodeLayout, ControItemNodeIndex, listText[0].DefaultName);
            }
            if (listPrice.Count != 0)
            {
                listPrice.Sort(Compare);
                ControItemNodeIndex = SetItemList(listPrice, nodeLayout, ControItemNodeIndex, listPrice[0].DefaultName);
            }
            if (listBarcode.Count != 0)
            {
                listBarcode.Sort(Compare);
                ControItemNodeIndex = SetItemList(listBarcode, nodeLayout, ControItemNodeIndex, listBarcode[0].DefaultName);
            }
            if (listDateTime.Count != 0)
            {
                listDateTime.Sort(Compare);
                ControItemNodeIndex = SetItemList(listDateTime, nodeLayout, ControItemNodeIndex, listDateTime[0].DefaultName);
            }
            if (listSequence.Count != 0)
            {
                listSequence.Sort(Compare);
                ControItemNodeIndex = SetItemList(listSequence, nodeLayout, ControItemNodeIndex, listSequence[0].DefaultName);
            }
            if (listGraphic.Count != 0)
            {
                listGraphic.Sort(Compare);
                ControItemNodeIndex = SetItemList(listGraphic, nodeLayout, ControItemNodeIndex, listGraphic[0].DefaultName);
            }
            if (listGraphicField.Count != 0)
            {
                listGraphicField.Sort(Compare);
                ControItemNodeIndex = SetItemList(listGraphicField, nodeLayout, ControItemNodeIndex, listGraphicField[0].DefaultName);
            }
            if (listLine.Count != 0)
            {
                listLine.Sort(Compare);
                ControItemNodeIndex = SetItemList(listLine, nodeLayout, ControItemNodeIndex, listLine[0].DefaultName);
            }
            if (listFrame.Count != 0)
            {
                listFrame.Sort(Compare);
                ControItemNodeIndex = SetItemList(listFrame, nodeLayout, ControItemNodeIndex, listFrame[0].DefaultName);
            }
            if (listTable.Count != 0)
            {
                listTable.Sort(Compare);
                ControItemNodeIndex = SetItemList(listTable, nodeLayout, ControItemNodeIndex, listTable[0].DefaultName);
            }
            if (listCommand.Count != 0)
            {
                listCommand.Sort(Compare);
                ControItemNodeIndex = SetItemList(listCommand, nodeLayout, ControItemNodeIndex, listCommand[0].DefaultName);
            }


            // Groups pass the same two filters as items and always form the last node under the
            // layout.
            List<LayoutGroup> listGroup = new List<LayoutGroup>();
            foreach (LayoutGroup group in groups)
            {
                if (isShowSetPrint || (!group.IsSetPrintItem))
                {
                    if (isShowHeadOrTailLabelItem || (!group.IsHeadOrTailLabelItem))
                    {
                        listGroup.Add(group);
                    }
                }
            }
            if (listGroup.Count != 0)
            {
                listGroup.Sort(Compare);
                ControItemNodeIndex = SetItemGroupList(listGroup, nodeLayout, ControItemNodeIndex, listGroup[0].DefaultName);
            }

            return (ControItemNodeIndex);
        }

        /// <summary>
        /// Set the type node and the item nodes of the layout items
        /// </summary>
        /// <param name="items"></param>
        /// <param name="nodeLayout"></param>
        /// <param name="ItemNodeIndex"></param>
        /// <param name="defaltName"></param>
        /// <returns></returns>
        int SetItemList(List<LayoutItem> items, TreeNode nodeLayout, int ItemNodeIndex, string defaltName)
        {
            // The type node is keyed by the Name of the first item in the sorted bucket. When a
            // different item sorts first, the node is re-created under the new key and the
            // caller's RemoveNodeFrom trims the old one.
            string key;
            string text;

            key = items[0].Name.ToString(CultureInfo.InvariantCulture);
            text = defaltName;

            TreeNode nodeLayoutItem = FindCreateNodeByKey(ItemNodeIndex, nodeLayout.Nodes, key, text);
            // Type nodes have no menu and a null Tag, so FindNodeWithObject searches through them,
            // SelectedFolder reports None for them, and Compare ranks them as folders.
            nodeLayoutItem.ContextMenuStrip = null;
            setLayoutItemImage(items[0], nodeLayoutItem);
            nodeLayoutItem.Tag = null;
            ItemNodeIndex++;
            // Captured before the items are placed, so a trimmed selected item can pass the
            // selection to the node now at its old position.
            int ItemListSelectIndex = nodeLayoutItem.Nodes.IndexOf(SelectedNode);
            int itme = 0;
            foreach (LayoutItem item in items)
            {
                key = item.Name.ToString(CultureInfo.InvariantCulture);
                text = item.ToString();
                // Each item node is keyed by the item's Name and starts with the NonSelected icon.
                // If it is the currently selected node, it gets the Selected icon straight away.
                TreeNode selectnode = FindCreateNodeByKey(itme, nodeLayoutItem.Nodes, key, text);
                selectnode.ContextMenuStrip = mContextMenuStripLayoutItem;
                selectnode.ImageIndex = (int)ItemImageIndex.NonSelected;
                selectnode.SelectedImageIndex = (int)ItemImageIndex.NonSelected;
                selectnode.Tag = item;

                if (selectnode == SelectedNode)
                {
                    setSelectLayoutItemImage(selectnode);
                }
                itme++;
            }

            // Removes item nodes left over from items that are no longer in this bucket.
            RemoveNodeFrom(nodeLayoutItem.Nodes, itme, ItemListSelectIndex);

            return (ItemNodeIndex);
        }

        /// <summary>
        /// Same pattern as SetItemList, but for groups. One container is keyed by the first group's
        /// Name and given the ItemGroup icon that the SelectedObjects setter looks for, and each
        /// group gets one node keyed and labelled by its Name.
        /// </summary>
        int SetItemGroupList(List<LayoutGroup> groups, TreeNode nodeLayout, int ItemNodeIndex, string defaltName)
        {
            string key;
            string text;

            key = groups[0].Name.ToString(CultureInfo.InvariantCulture);
            text = defaltName;

            TreeNode nodeGroupItem = FindCreateNodeByKey(ItemNodeIndex, nodeLayout.Nodes, key, text);
            nodeGroupItem.ContextMenuStrip = null;
            setLayoutItemGroupImage(nodeGroupItem);
            nodeGroupItem.Tag = null;
            ItemNodeIndex++;
            int ItemListSelectIndex = nodeGroupItem.Nodes.IndexOf(SelectedNode);
            int itme = 0;
            foreach (LayoutGroup group in groups)
            {
                key = group.Name.ToString(CultureInfo.InvariantCulture);
                text = group.Name;
                TreeNode selectnode = FindCreateNodeByKey(itme, nodeGroupItem.Nodes, key, text);
                selectnode.ContextMenuStrip = mContextMenuStripLayoutItemGroup;
                selectnode.ImageIndex = (int)ItemImageIndex.NonSelected;
                selectnode.SelectedImageIndex = (int)ItemImageIndex.NonSelected;
                selectnode.Tag = group;

                if (selectnode == SelectedNode)
                {
                    setSelectLayoutItemImage(selectnode);
                }
                itme++;
            }

            RemoveNodeFrom(nodeGroupItem.Nodes, itme, ItemListSelectIndex);

            return (ItemNodeIndex);
        }
        #endregion

        #region Event handlers
        /// <summary>
        /// The extended style is applied every time the native handle is created, so it survives
        /// re-creation of the handle. Both mask and value are the double-buffer bit, so only that
        /// style is switched on.
        /// </summary>
        protected override void OnHandleCreated(EventArgs e)
        {
            // ダブルバッファを有効にして、親クラスのOnHandleCreatedメソッドを呼び出す
            ProjectTreeView.SendMessage(this.Handle, ProjectTreeView.TVM_SETEXTENDEDSTYLE, (IntPtr)ProjectTreeView.TVS_EX_DOUBLEBUFFER, (IntPtr)ProjectTreeView.TVS_EX_DOUBLEBUFFER);
            base.OnHandleCreated(e);
        }


        /// <summary>
        /// Direct user32 SendMessage, used only to set the tree-view extended style.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("user32.dll")]
        static extern IntPtr SendMessage(IntPtr hWnd, int msg, IntPtr wp, IntPtr lp);
       

        /// <summary>
        /// MouseDownイベントハンドラ
        /// </summary>
        /// <param name="e"></param>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            // A right-click selects the node under the cursor so its context menu acts on that
            // node. Clicking a layout item during a multi-selection leaves the selection as the
            // SelectedObjects setter made it.
            base.OnMouseDown(e);

            if (e.Button == MouseButtons.Right)
            {
                TreeNode node = GetNodeAt(e.Location);
                if (node != null)
                {

                    // レイアウトアイテム複数選択中は、レイアウトデザイナの選択状態解除を行わない
                    bool isLayoutItemClick = ((node.Tag is LayoutItem)
                            && (mMultiSelectedFlg));
                    if (node != null && !isLayoutItemClick)
                    {
                        SelectedNode = node;
                    }
                }
            }
        }

        /// <summary>
        /// AfterSelectイベントハンドラ
        /// </summary>
        /// <param name="e"></param>
        protected override void OnAfterSelect(TreeViewEventArgs e)
        {
            // Every selection change, by user or code, is passed on as SelectionChanged after the
            // base handling.
            base.OnAfterSelect(e);
            OnSelectionChanged();
        }

        /// <summary>
        /// DrawNodeイベントハンドラ
        /// </summary>
        /// <param name="e"></param>
        protected override void OnDrawNode(DrawTreeNodeEventArgs e)
        {
            // Runs only while DrawMode is OwnerDrawText, which the SelectedObjects setter turns on
            // for multi-selection and for a Shift-selected layout item. A selected layout item is
            // painted without the highlight when Shift is held, when it belongs to a group, or
            // during a multi-selection, leaving the Selected icon to show the selection.
            Rectangle boundsRctTextNode; //色がなくなってしまうことを回避

            boundsRctTextNode = e.Node.Bounds;

            // Falls back to the tree's font and fore colour when the node has none of its own.
            Font nodeFont = e.Node.NodeFont ?? e.Node.TreeView.Font;
            Color fore = e.Node.ForeColor;
            if (fore == Color.Empty)
            {
                fore = e.Node.TreeView.ForeColor;
            }

            // Text is drawn in the node bounds shrunk by 2 pixels at the top and bottom, while the
            // background fills the whole of e.Bounds.
            boundsRctTextNode = Rectangle.Inflate(e.Node.Bounds, 0, -2); //色がなくなってしまうことを回避

            if (((e.Node == e.Node.TreeView.SelectedNode)))
            {
                if (e.Node.Tag is LayoutItem)
                {
                    // While Shift is held, a selected layout item is drawn like an unselected one,
                    // on white.
                    if (ModifierKeys == Keys.Shift)
                    {
                        //背景色
                        e.Graphics.FillRectangle(new SolidBrush(Color.White), e.Bounds);
                        TextRenderer.DrawText(e.Graphics, e.Node.Text, nodeFont, boundsRctTextNode, fore, TextFormatFlags.Default); //色がなくなってしまうことを回避
                    }
                    else
                    {
                        LayoutItem item = e.Node.Tag as LayoutItem;
                        // An item that belongs to any group of its layout is drawn on white, not
                        // highlighted.
                        if (item.LayoutFinder.Groups.Count > 0)
                        {
                            bool isHasGroup = false;
                            foreach (LayoutGroup group in item.LayoutFinder.Groups)
                            {
                                if (group.Contains(item))
                                {
                                    isHasGroup = true;
                                }
                            }
                            if (isHasGroup)
                            {
                                //背景色
                                e.Graphics.FillRectangle(new SolidBrush(Color.White), e.Bounds);
                                TextRenderer.DrawText(e.Graphics, e.Node.Text, nodeFont, boundsRctTextNode, fore, TextFormatFlags.Default); //色がなくなってしまうことを回避                            
                            }
                            else
                            {
                                // During a multi-selection the focused item is not highlighted
                                // either, so it looks like the other selected items, which show
                                // only their icons.
                                if (mMultiSelectedFlg) //　追加
                                {
                                    //背景色
                                    e.Graphics.FillRectangle(new SolidBrush(Color.White), e.Bounds);
                                    TextRenderer.DrawText(e.Graphics, e.Node.Text, nodeFont, boundsRctTextNode, fore, TextFormatFlags.Default); //色がなくなってしまうことを回避                            
                                }
                                else
                                {
                                    fore = SystemColors.HighlightText;
                                    e.Graphics.FillRectangle(new SolidBrush(SystemColors.Highlight), e.Bounds);
                                    TextRenderer.DrawText(e.Graphics, e.Node.Text, nodeFont, boundsRctTextNode, fore, SystemColors.Highlight, TextFormatFlags.Default); //色がなくなってしまうことを回避

                                }
                            }
                        }
                        else
                        {
                            //レイアウトアイテム複数選択削除のためにレイアウトアイテムの場合修正追加
                            if (mMultiSelectedFlg)
                            {
                                //背景色
                                e.Graphics.FillRectangle(new SolidBrush(Color.White), e.Bounds);
                                TextRenderer.DrawText(e.Graphics, e.Node.Text, nodeFont, boundsRctTextNode, fore, TextFormatFlags.Default); //色がなくなってしまうことを回避                            
                            }
                            else
                            {
                                fore = SystemColors.HighlightText;
                                e.Graphics.FillRectangle(new SolidBrush(SystemColors.Highlight), e.Bounds);
                                TextRenderer.DrawText(e.Graphics, e.Node.Text, nodeFont, boundsRctTextNode, fore, SystemColors.Highlight, TextFormatFlags.Default); //色がなくなってしまうことを回避
                            }
                        }
                    }
                }
                else
                {
                    fore = SystemColors.HighlightText;
                    e.Graphics.FillRectangle(new SolidBrush(SystemColors.Highlight), e.Bounds);
                    TextRenderer.DrawText(e.Graphics, e.Node.Text, nodeFont, boundsRctTextNode, fore, SystemColors.Highlight, TextFormatFlags.Default); //色がなくなってしまうことを回避
                }
            }
            else
            {
                // Unselected nodes are drawn on the window background in their normal colour.
                e.Graphics.FillRectangle(SystemBrushes.Window, e.Bounds);
                TextRenderer.DrawText(e.Graphics, e.Node.Text, nodeFont, boundsRctTextNode, fore, TextFormatFlags.Default); //色がなくなってしまうことを回避
            }
        }

        #endregion
      
    }
}
