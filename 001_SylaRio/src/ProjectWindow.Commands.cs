/*
 * Routes the project window's menu and context-menu commands to request methods, and sets which
 * entries of the project context menu are shown and enabled. Each click handler reads the current
 * or selected object, checks its type and forwards it to the matching On...Request call. Any
 * exception on the way is shown in a message box titled with the application title instead of
 * leaving the event handler. The public AddNew, Add, Cut, Copy, Paste, Delete and CopyPath methods
 * choose between layout-element handling and general project handling from the first selected
 * object or the clipboard format. AddNew, Add, Cut and Delete then refresh through UpdateView.
 * UpdateProjectContextMenu takes enabled state from the current project's flags and visibility
 * from the CanAdd properties.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using System.ComponentModel;
using System.Data;
using System.Resources;
using WeifenLuo.WinFormsUI.Docking;
using DalleTro;
using DalleTro.Projects;
using DalleTro.Elements;
using DalleTro.ClipboardData;
using SylaRio.Properties;
using SylaRio.ProjectViews;

namespace SylaRio
{
	public partial class ProjectWindow : DockContent
	{
		/// <summary>
		/// ユーザテーブル定義ファイルを開く
		/// </summary>
		private void UserTableDefinition_Click(object sender, EventArgs e)
		{
			// The cast and the request both run inside the try, so a failure while opening the
			// definition file reaches the user as a message box rather than escaping the click
			// handler.
			try
			{
				// The as cast yields null when the current object is not a ProjectTable, so for
				// any other selection the command does nothing and shows no message.
				ProjectTable pt = CurrentObject as ProjectTable;
				if (pt != null)
				{
					OnOpenUserTableDefinitionRequest(pt);
				}
			}
			catch(Exception ex)
			{
				// Only the exception message is shown, with the Hand icon and an OK button, and
				// the handler then returns normally; every handler in this file ends with this
				// same catch.
				MessageBox.Show(ex.Message, Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Hand);
			}
		}
		
		/// <summary>
		/// プリセットテーブル定義ファイルを開く
		/// </summary>
		private void PresetTableDefinition_Click(object sender, EventArgs e)
		{
			try
			{
				// The preset table command follows the user table rule: only a ProjectPresetTable
				// is accepted, and any other current object is ignored without a message.
				ProjectPresetTable pt = CurrentObject as ProjectPresetTable;
				if (pt != null)
				{
					OnOpenPresetTableDefinitionRequest(pt);
				}
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message, Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Hand);
			}
		}
		
		/// <summary>
		/// テンプレート設定ファイルを開く
		/// </summary>
		private void TemplateDefineExternalData_Click(object sender, EventArgs e)
		{
			try
			{
				// The three template commands accept only a ProjectTemplate and differ only in
				// which request they raise.
				ProjectTemplate pt = CurrentObject as ProjectTemplate;
				if (pt != null)
				{
					OnOpenTemplateSettingsDataRequest(pt);
				}
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message, Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Hand);
			}
		}
		
		/// <summary>
		/// 追加データファイルを開く
		/// </summary>
		private void TemplateImportExtraData_Click(object sender, EventArgs e)
		{
			try
			{
				// The extra data file is opened for the current template; the same type check
				// applies as for the settings file above.
				ProjectTemplate pt = CurrentObject as ProjectTemplate;
				if (pt != null)
				{
					OnOpenImportExternalDataRequest(pt);
				}
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message, Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Hand);
			}
		}
		
		/// <summary>
		/// データセットオーダー定義ファイルを開く
		/// </summary>
		private void TemplateDefineDatasetOrder_Click(object sender, EventArgs e)
		{
			try
			{
				ProjectTemplate pt = CurrentObject as ProjectTemplate;
				if (pt != null)
				{
					OnOpenDefineDatasetOrderRequest(pt);
				}
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message, Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Hand);
			}
		}
		
		/// <summary>
		/// 新規追加
		/// </summary>
		private void AddNew_Click(object sender, EventArgs e)
		{
			try
			{
				// AddNew works out its own folder and target, so the handler passes nothing from
				// the event arguments.
				AddNew();
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message, Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Hand);
			}
		}
		
		/// <summary>
		/// ファイルを追加
		/// </summary>
		private void Add_Click(object sender, EventArgs e)
		{
			try
			{
				Add();
			}
			catch(Exception ex)
			{
				MessageBox.Show(ex.Message, Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Hand);
			}
		}
		
		/// <summary>
		/// 切り取り
		/// </summary>
		private void Cut_Click(object sender, EventArgs e)
		{
			try
			{
				Cut();
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message, Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Hand);
			}
		}

		/// <summary>
		/// コピー
		/// </summary>
		private void Copy_Click(object sender, EventArgs e)
		{
			try
			{
				Copy();
			}
			catch(Exception ex)
			{
				MessageBox.Show(ex.Message, Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Hand);
			}
		}

		/// <summary>
		/// 貼り付け
		/// </summary>
		private void Paste_Click(object sender, EventArgs e)
		{
			try
			{
				// Paste picks its data and target from the clipboard and the current views itself;
				// the handler only adds error reporting.
				Paste();
			}
			catch(Exception ex)
			{
				MessageBox.Show(ex.Message, Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Hand);
			}
		}
		
		/// <summary>
		/// 削除
		/// </summary>
		private void Delete_Click(object sender, EventArgs e)
		{
			try
			{
				Delete();
			}
			catch(Exception ex)
			{
				MessageBox.Show(ex.Message, Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Hand);
			}
		}
		
		/// <summary>
		/// パスをコピー
		/// </summary>
		private void CopyPath_Click(object sender, EventArgs e)
		{
			try
			{
				CopyPath();
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message, Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Hand);
			}
		}
		
		#region メインメニューから呼び出される動作
		
		/// <summary>
		/// プロジェクト設定を開く
		/// </summary>
		private void ProjectSettings_Click(object sender, EventArgs e)
		{
			try
			{
				// No selection is required here: the request is raised whatever object is current.
				OnOpenProjectSettingsRequest();
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message, Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Hand);
			}
		}
		
		/// <summary>
		/// デフォルト設定を開く
		/// </summary>
		private void LayoutDefaultSettings_Click(object sender, EventArgs e)
		{
			try
			{
				// Layout default settings also need no selection, unlike the per-layout settings
				// below.
				OnOpenLayoutDefaultSettingsRequest();
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message, Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Hand);
			}
		}
		
		/// <summary>
		/// 選択されたレイアウトの設定を開く
		/// </summary>
		private void LayoutSettings_Click(object sender, EventArgs e)
		{
			try
			{
				// Only a ProjectLayout can have its settings opened; for any other current object
				// the click is ignored.
				ProjectLayout pl = CurrentObject as ProjectLayout;
				if (pl != null)
				{
					OnOpenLayoutSettingsRequest(pl);
				}
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message, Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Hand);
			}
		}
		
		private void toolStripMenuItemLayoutPaste_Click(object sender, EventArgs e)
		{
			try
			{
				// This handler does not inspect the clipboard; it hands the selected ProjectLayout
				// to the layout paste request, and does nothing for other objects.
				ProjectLayout pl = CurrentObject as ProjectLayout;
				if (pl != null)
				{
					OnLayoutContextMenuClickPasteRequest(pl);
				}
			}
			catch(Exception ex)
			{
				MessageBox.Show(ex.Message, Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Hand);
			}
		}
		
		private void toolStripMenuItemLayoutItemCut_Click(object sender, EventArgs e)
		{
			try
			{
				// Both casts are taken first and LayoutItem is tested before LayoutGroup, so a
				// LayoutItem always takes the first call; if the object is neither, nothing is
				// cut.
				LayoutItem li = CurrentObject as LayoutItem;
				LayoutGroup lg = CurrentObject as LayoutGroup;
				if (li != null)
				{
					OnLayoutItemContextMenuClickCutRequest(li);
				}
				else
				{
					if (lg != null)
					{
						OnLayoutItemContextMenuClickCutRequest(lg);
					}
				}
			}
			catch(Exception ex)
			{
				MessageBox.Show(ex.Message, Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Hand);
			}
		}

		private void toolStripMenuItemLayoutItemCopy_Click(object sender, EventArgs e)
		{
			try
			{
				// The copy routing mirrors the cut handler: item first, then group, otherwise
				// nothing happens.
				LayoutItem li = CurrentObject as LayoutItem;
				LayoutGroup lg = CurrentObject as LayoutGroup;
				if (li != null)
				{
					OnLayoutItemContextMenuClickCopyRequest(li);
				}
				else
				{
					if (lg != null)
					{
						OnLayoutItemContextMenuClickCopyRequest(lg);
					}
				}
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message, Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Hand);
			}
		}

		private void toolStripMenuItemLayoutItemPaste_Click(object sender, EventArgs e)
		{
			try
			{
				// Layout paste targets either the selected item or the selected group, with the
				// same precedence as cut and copy.
				LayoutItem li = CurrentObject as LayoutItem;
				LayoutGroup lg = CurrentObject as LayoutGroup;
				if (li != null)
				{
					OnLayoutItemContextMenuClickPasteRequest(li);
				}
				else
				{
					if (lg != null)
					{
						OnLayoutItemContextMenuClickPasteRequest(lg);
					}
				}
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message, Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Hand);
			}
		}
		
		private void toolStripMenuItemLayoutItemDelete_Click(object sender, EventArgs e)
		{
			try
			{
				// Delete from the layout context menu accepts an item or a group; other objects
				// are ignored.
				LayoutItem li = CurrentObject as LayoutItem;
				LayoutGroup lg = CurrentObject as LayoutGroup;
				if (li != null)
				{
					OnLayoutItemContextMenuClickDeleteRequest(li);
				}
				else
				{
					if (lg != null)
					{
						OnLayoutItemContextMenuClickDeleteRequest(lg);
					}
				}
			}
			catch(Exception ex)
			{
				MessageBox.Show(ex.Message, Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Hand);
			}
		}
		
		private void toolStripMenuLayoutItemCombineCell_Click(object sender, EventArgs e)
		{
			try
			{
				// Combining cells is offered for a single LayoutItem only; a selected LayoutGroup
				// is ignored here, as it is in the split and equalize commands below.
				LayoutItem li = CurrentObject as LayoutItem;
				if (li != null)
				{
					OnLayoutItemContextMenuClickCombineCellRequest(li);
				}
			}
			catch(Exception ex)
			{
				MessageBox.Show(ex.Message, Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Hand);
			}
		}

		private void toolStripMenuLayoutItemSplitCell_Click(object sender, EventArgs e)
		{
			try
			{
				LayoutItem li = CurrentObject as LayoutItem;
				if (li != null)
				{
					OnLayoutItemContextMenuClickSplitCellRequest(li);
				}
			}
			catch(Exception ex)
			{
				MessageBox.Show(ex.Message, Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Hand);
			}
		}

		private void toolStripMenuLayoutItemEqualizeRowHeight_Click(object sender, EventArgs e)
		{
			try
			{
				// Equalizing row height, like equalizing column width below, works only on a
				// LayoutItem.
				LayoutItem li = CurrentObject as LayoutItem;
				if (li != null)
				{
					OnLayoutItemContextMenuClickEqualizeRowHeightRequest(li);
				}
			}
			catch(Exception ex)
			{
				MessageBox.Show(ex.Message, Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Hand);
			}
		}
		
		private void toolStripMenuLayoutItemEqualizeColumnWidth_Click(object sender, EventArgs e)
		{
			try
			{
				LayoutItem li = CurrentObject as LayoutItem;
				if (li != null)
				{
					OnLayoutItemContextMenuClickEqualizeColumnWidthRequest(li);
				}
			}
			catch(Exception ex)
			{
				MessageBox.Show(ex.Message, Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Hand);
			}
		}

		private void toolStripMenuLayoutItemGroup_Click(object sender, EventArgs e)
		{
			try
			{
				// Grouping accepts either an item or an existing group, with the item checked
				// first.
				LayoutItem li = CurrentObject as LayoutItem;
				LayoutGroup lg = CurrentObject as LayoutGroup;
				if (li != null)
				{
					OnLayoutItemContextMenuClickGroupingRequest(li);
				}
				else
				{
					if (lg != null)
					{
						OnLayoutItemContextMenuClickGroupingRequest(lg);
					}
				}
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message, Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Hand);
			}
		}

		private void toolStripMenuLayoutItemUngroup_Click(object sender, EventArgs e)
		{
			try
			{
				LayoutItem li = CurrentObject as LayoutItem;
				LayoutGroup lg = CurrentObject as LayoutGroup;
				if (li != null)
				{
					OnLayoutItemContextMenuClickUnGroupingRequest(li);
				}
				else
				{
					if (lg != null)
					{
						// mCancelTreeNodeSelect is raised only while the group's ungroup request
						// runs and lowered again once it returns, so code reading it during that
						// call sees true; the LayoutItem branch above does not set it.
						mCancelTreeNodeSelect = true;
						OnLayoutItemContextMenuClickUnGroupingRequest(lg);
						mCancelTreeNodeSelect = false;
					}
				}
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message, Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Hand);
			}
		}

		private void toolStripMenuLayoutItemRegroup_Click(object sender, EventArgs e)
		{
			try
			{
				LayoutItem li = CurrentObject as LayoutItem;
				LayoutGroup lg = CurrentObject as LayoutGroup;
				if (li != null)
				{
					OnLayoutItemContextMenuClickReGroupingRequestt(li);
				}
				else
				{
					if (lg != null)
					{
						OnLayoutItemContextMenuClickReGroupingRequestt(lg);
					}
				}
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message, Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Hand);
			}
		}

		private void toolStripMenuItemLayoutItemBringToMostForward_Click(object sender, EventArgs e)
		{
			try
			{
				LayoutItem li = CurrentObject as LayoutItem;
				LayoutGroup lg = CurrentObject as LayoutGroup;
				if (li != null)
				{
					// The four z-order commands share one request and differ only in the
					// ZOrderChangeType passed: MostForward, MostBack, Forward or Back.
					OnLayoutItemContextMenuClickZorderRequest(li, LayoutDesignWindow.ZOrderChangeType.MostForward);
				}
				else
				{
					if (lg != null)
					{
						OnLayoutItemContextMenuClickZorderRequest(lg, LayoutDesignWindow.ZOrderChangeType.MostForward);
					}
				}
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message, Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Hand);
			}
		}
		
		private void toolStripMenuItemLayoutItemBringToMostBack_Click(object sender, EventArgs e)
		{
			try
			{
				LayoutItem li = CurrentObject as LayoutItem;
				LayoutGroup lg = CurrentObject as LayoutGroup;
				if (li != null)
				{
					OnLayoutItemContextMenuClickZorderRequest(li, LayoutDesignWindow.ZOrderChangeType.MostBack);
				}
				else
				{
					if (lg != null)
					{
						OnLayoutItemContextMenuClickZorderRequest(lg, LayoutDesignWindow.ZOrderChangeType.MostBack);
					}
				}
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message, Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Hand);
			}
		}
		
		private void toolStripMenuItemLayoutItemBringToForward_Click(object sender, EventArgs e)
		{
			try
			{
				LayoutItem li = CurrentObject as LayoutItem;
				LayoutGroup lg = CurrentObject as LayoutGroup;
				if (li != null)
				{
					OnLayoutItemContextMenuClickZorderRequest(li, LayoutDesignWindow.ZOrderChangeType.Forward);
				}
				else
				{
					if (lg != null)
					{
						OnLayoutItemContextMenuClickZorderRequest(lg, LayoutDesignWindow.ZOrderChangeType.Forward);
					}
				}
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message, Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Hand);
			}
		}
		
		private void toolStripMenuItemLayoutItemBringToBack_Click(object sender, EventArgs e)
		{
			try
			{
				LayoutItem li = CurrentObject as LayoutItem;
				LayoutGroup lg = CurrentObject as LayoutGroup;
				if (li != null)
				{
					OnLayoutItemContextMenuClickZorderRequest(li, LayoutDesignWindow.ZOrderChangeType.Back);
				}
				else
				{
					if (lg != null)
					{
						OnLayoutItemContextMenuClickZorderRequest(lg, LayoutDesignWindow.ZOrderChangeType.Back);
					}
				}
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message, Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Hand);
			}
		}
		
		private void toolStripMenuItemLayoutItemChangeObjectType_Click(object sender, EventArgs e)
		{
			try
			{
				// Changing the object type applies to a LayoutItem only; a group is ignored.
				LayoutItem li = CurrentObject as LayoutItem;
				if (li != null)
				{
					OnLayoutItemContextMenuClickChangeObjectTypeRequest(li);
				}
			}
			catch(Exception ex)
			{
				MessageBox.Show(ex.Message, Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Hand);
			}
		}
		#endregion

		#region 統合メニューから呼び出される動作
		/// <summary>
		/// The method assume project view selection, or current object type.
		/// </summary>
		public void AddNew()
		{
			// None is kept when no project view is visible, so the request then gets no folder.
			ProjectViewFolderTypes selectedFolder = ProjectViewFolderTypes.None;
			object targetObject = CurrentObject;
			IProjectView pv = VisibleProjectView;
			if (pv != null)
			{
				selectedFolder = pv.SelectedFolder;
				// When the current object is not a ProjectBase, the visible view's root object
				// becomes the target if the view has one; otherwise the original current object,
				// possibly null, is passed on unchanged.
				if (!(targetObject is ProjectBase))
				{
					if (pv.RootObject != null)
					{
						targetObject = pv.RootObject;
					}
				}
			}
			OnAddNewRequest(selectedFolder, targetObject);
			// The view is refreshed after the request so it reflects whatever the add changed.
			UpdateView();
		}

		/// <summary>
		/// The method assume project view selection, or current object type.
		/// </summary>
		public void Add()
		{
			// Add uses the same folder and target rules as AddNew and differs only in the request
			// it raises.
			ProjectViewFolderTypes selectedFolder = ProjectViewFolderTypes.None;
			object targetObject = CurrentObject;
			IProjectView pv = VisibleProjectView;
			if (pv != null)
			{
				selectedFolder = pv.SelectedFolder;
				if (!(targetObject is ProjectBase))
				{
					if (pv.RootObject != null)
					{
						targetObject = pv.RootObject;
					}
				}
			}
			OnAddRequest(selectedFolder, targetObject);
			UpdateView();
		}
		
		public void Cut()
		{
			// Only the first selected object decides the route. If it is a LayoutItem or
			// LayoutGroup, just that one object is cut as a layout element and the rest of the
			// selection is not passed. Otherwise the whole list goes to OnCutRequest. The method
			// indexes the first entry, so it assumes the selection is not empty.
			if (SelectedObjects[0] is LayoutItem)
			{
				LayoutItem li = SelectedObjects[0] as LayoutItem;
				OnLayoutItemContextMenuClickCutRequest(li);
			}
			else if (SelectedObjects[0] is LayoutGroup)
			{
				LayoutGroup lg = SelectedObjects[0] as LayoutGroup;
				OnLayoutItemContextMenuClickCutRequest(lg);
			}
			else
			{
				OnCutRequest(SelectedObjects);
			}
			// The refresh runs on both the layout path and the general path.
			UpdateView();
		}

		public void Copy()
		{
			// Copy uses the same first-object routing as Cut, but no UpdateView follows here,
			// unlike Cut.
			if (SelectedObjects[0] is LayoutItem)
			{
				LayoutItem li = SelectedObjects[0] as LayoutItem;
				OnLayoutItemContextMenuClickCopyRequest(li);
			}
			else if (SelectedObjects[0] is LayoutGroup)
			{
				LayoutGroup lg = SelectedObjects[0] as LayoutGroup;
				OnLayoutItemContextMenuClickCopyRequest(lg);
			}
			else
			{
				OnCopyRequest(SelectedObjects);
			}
		}

		public void Paste()
		{
			// Without a clipboard data object there is nothing to paste, so the method returns
			// before any target is chosen.
			System.Windows.Forms.IDataObject data = Clipboard.GetDataObject();
			if (data == null)
			{
				return;
			}
			ProjectItemData pasteData;
			object targetObject;

			// Formats are tested in this fixed order and the first one present wins. For example,
			// a clipboard holding both category and group data pastes as category data. Each
			// payload is held as ProjectItemData.
			if (data.GetDataPresent(typeof(DalleTro.ClipboardData.ProjectCategoryData)))
			{
				pasteData = (DalleTro.ClipboardData.ProjectCategoryData)data.GetData(typeof(DalleTro.ClipboardData.ProjectCategoryData));
				// A category is pasted onto the category selected in the category list only while
				// that list is visible; otherwise the target is null.
				if (categoryListView.Visible)
				{
					targetObject = categoryListView.SelectedCategory;
				}
				else
				{
					targetObject = null;
				}
			}
			else if (data.GetDataPresent(typeof(DalleTro.ClipboardData.ProjectGroupData)))
			{
				pasteData = (DalleTro.ClipboardData.ProjectGroupData)data.GetData(typeof(DalleTro.ClipboardData.ProjectGroupData));
				// For the group, preset layout, template, layout, table, graphic and ExChar
				// formats the target is simply the current object.
				targetObject = CurrentObject;
			}
			else if (data.GetDataPresent(typeof(DalleTro.ClipboardData.ProjectPresetLayoutData)))
			{
				pasteData = (DalleTro.ClipboardData.ProjectPresetLayoutData)data.GetData(typeof(DalleTro.ClipboardData.ProjectPresetLayoutData));
				targetObject = CurrentObject;
			}
			else if(data.GetDataPresent(typeof(DalleTro.ClipboardData.ProjectTemplateData)))
			{
				pasteData = (DalleTro.ClipboardData.ProjectTemplateData)data.GetData(typeof(DalleTro.ClipboardData.ProjectTemplateData));
				targetObject = CurrentObject;
			}
			else if (data.GetDataPresent(typeof(DalleTro.ClipboardData.ProjectLayoutData)))
			{
				pasteData = (DalleTro.ClipboardData.ProjectLayoutData)data.GetData(typeof(DalleTro.ClipboardData.ProjectLayoutData));
				targetObject = CurrentObject;
			}
			else if (data.GetDataPresent(typeof(DalleTro.ClipboardData.ProjectTableData)))
			{
				pasteData = (DalleTro.ClipboardData.ProjectTableData)data.GetData(typeof(DalleTro.ClipboardData.ProjectTableData));
				targetObject = CurrentObject;
			}
			else if (data.GetDataPresent(typeof(DalleTro.ClipboardData.ProjectGraphicData)))
			{
				pasteData = (DalleTro.ClipboardData.ProjectGraphicData)data.GetData(typeof(DalleTro.ClipboardData.ProjectGraphicData));
				targetObject = CurrentObject;
			}
			else if (data.GetDataPresent(typeof(DalleTro.ClipboardData.ProjectExCharData)))
			{
				pasteData = (DalleTro.ClipboardData.ProjectExCharData)data.GetData(typeof(DalleTro.ClipboardData.ProjectExCharData));
				targetObject = CurrentObject;
			}
			else if (data.GetDataPresent(typeof(DalleTro.ClipboardData.ProjectInternalData)))
			{
				pasteData = (DalleTro.ClipboardData.ProjectInternalData)data.GetData(typeof(DalleTro.ClipboardData.ProjectInternalData));
				targetObject = CurrentObject;
				// Internal data goes to the internal list's root object when the current object is
				// not itself a ProjectInternal and that list is visible. If the list is hidden,
				// the current object stays the target.
				if (!(targetObject is ProjectInternal))
				{
					if (internalListView.Visible)
					{
						targetObject = internalListView.RootObject;
					}
				}
			}
			else
			{
				// When no project format is present, pasteData stays null, which sends control to
				// the layout paste branches below with the current object as target.
				pasteData = null;
				targetObject = CurrentObject;
			}
			
			if(pasteData != null)
			{
				// The request returns the pasted objects. The view is refreshed first and only
				// then are those objects made the selection, so the new items end up selected
				// after the refresh.
				IList<object> pastedItems = OnPasteRequest(pasteData, targetObject);
				UpdateView();
				SelectedObjects = pastedItems;
			}
			else
			{
				// On this path the layout requests handle the clipboard: a ProjectLayout,
				// LayoutItem or LayoutGroup target gets a layout paste, any other target gets
				// nothing, and no UpdateView runs.
				if (targetObject is ProjectLayout)
				{
					ProjectLayout pl = targetObject as ProjectLayout;
					OnLayoutContextMenuClickPasteRequest(pl);
				}
				else if (targetObject is LayoutItem)
				{
					LayoutItem li = targetObject as LayoutItem;
					OnLayoutItemContextMenuClickPasteRequest(li);
				}
                else if (targetObject is LayoutGroup)
                {
                    LayoutGroup lg = targetObject as LayoutGroup;
                    OnLayoutItemContextMenuClickPasteRequest(lg);
                }
            }
		}
		
		public void Delete()
		{
			IList<object> objs = SelectedObjects;
			// An empty selection raises the request with the visible view's selected folder, or
			// with None when no view is visible, instead of a list of objects.
			if (objs.Count == 0)
			{
				ProjectViewFolderTypes selectedFolder = ProjectViewFolderTypes.None;
				IProjectView pv = VisibleProjectView;
				if (pv != null)
				{
					selectedFolder = pv.SelectedFolder;
				}
				OnDeleteRequest(selectedFolder);
			}
			else if (objs[0] is LayoutItem)
			{
				// With a selection, the first object decides as in Cut: a layout element is
				// deleted on its own, and anything else sends the full list to OnDeleteRequest.
				LayoutItem li = objs[0] as LayoutItem;
				OnLayoutItemContextMenuClickDeleteRequest(li);
			}
			else if (objs[0] is LayoutGroup)
			{
				LayoutGroup lg = objs[0] as LayoutGroup;
				OnLayoutItemContextMenuClickDeleteRequest(lg);
			}
			else
			{
				OnDeleteRequest(objs);
			}
			// The refresh runs on every path, including the folder delete.
			UpdateView();
		}

		public void CopyPath()
		{
			// A LayoutItem takes the layout copy request, the same call Copy makes, instead of a
			// path copy. A LayoutGroup has no special case and goes to OnCopyPathRequest with the
			// rest of the selection.
			if (SelectedObjects[0] is LayoutItem)
			{
				LayoutItem li = SelectedObjects[0] as LayoutItem;
				OnLayoutItemContextMenuClickCopyRequest(li);
			}
			else
			{
				OnCopyPathRequest(SelectedObjects);
			}
		}
		#endregion
		
		/// <summary>
		/// プロジェクトエクスプローラでプロジェクトに対して右クリックした時のメニューを設定する
		/// </summary>
		private void UpdateProjectContextMenu()
		{
			#region 状態チェック
			bool readOnly;
			bool isBelongingToOtherApp;
			bool isPresetTableProject;
			bool isCategorySupported;
			bool isTemplateSupported;
			// Without a current project every state takes its most restrictive value: readOnly
			// true and all support flags false, so every add-new entry ends up disabled.
			if(mCurrentProject == null)
			{
				readOnly = true;
				isBelongingToOtherApp = false;
				isPresetTableProject = false;
				isCategorySupported = false;
				isTemplateSupported = false;
			}
			else
			{
				readOnly = mCurrentProject.ReadOnly;
				isBelongingToOtherApp = mCurrentProject.IsBelongingToOtherApp;
				isPresetTableProject = mCurrentProject.IsPresetTableProject;
				isCategorySupported = mCurrentProject.IsCategorySupported;
				// Templates count as supported once the project has at least one; with zero
				// templates isTemplateSupported is false.
				isTemplateSupported = (mCurrentProject.Templates.Count > 0);
			}
			// Paste is enabled from IsEnabledProjectPaste alone, whatever readOnly or
			// isBelongingToOtherApp say.
			bool canPaste = IsEnabledProjectPaste;

			bool cmdPasteEnabled = canPaste;
			// An add-new entry is enabled only for a writable project that does not belong to
			// another app, and preset data also needs a template. For example, with readOnly
			// false, isBelongingToOtherApp false and no templates, every add-new entry is enabled
			// except preset data.
			bool cmdAddNewPresetLayoutEnabled = ( (!readOnly) && (!isBelongingToOtherApp) );
			bool cmdAddNewGroupEnabled = ( (!readOnly) && (!isBelongingToOtherApp) );
			bool cmdAddNewTemplateEnabled = ( (!readOnly) && (!isBelongingToOtherApp) );
			bool cmdAddNewPresetDataEnabled = ( isTemplateSupported && (!readOnly) && (!isBelongingToOtherApp) );
			bool cmdAddNewLayoutEnabled = ( (!readOnly) && (!isBelongingToOtherApp) );
			bool cmdAddNewTableEnabled = ( (!readOnly) && (!isBelongingToOtherApp) );
			bool cmdAddNewGraphicTableEnabled = ( (!readOnly) && (!isBelongingToOtherApp) );
			bool cmdAddNewGraphicsEnabled = ( (!readOnly) && (!isBelongingToOtherApp) );
			bool cmdAddNewExCharEnabled = ( (!readOnly) && (!isBelongingToOtherApp) );
			bool cmdAddNewInternalEnabled = ( (!readOnly) && (!isBelongingToOtherApp) );

			// Project settings and layout default settings are always enabled; project settings
			// visibility comes from CanProjectSettings below.
			bool cmdProjectSettingsEnabled = true;
			bool cmdLayoutDefaultSettingsEnabled = true;

			// These CanAdd values set visibility separately from the enabled flags above, so an
			// entry can be shown but disabled.
			bool cmdPresetLayoutAddNewGroup = CanAddPresetLayout;
			bool cmdGroupAddNewGroup = CanAddGroup;
			bool cmdPresetDataAddNewGroup = CanAddTemplate;
			bool cmdTemplateAddNewPresetDataGroup = CanAddPresetData;
			bool cmdLayoutAddNewGroup = CanAddLayout;
			bool cmdTableAddNewGroup = CanAddTable;
			bool cmdGraphicTableAddNewGroup = CanAddGraphicTable;
			bool cmdGraphicsAddNewGroup = CanAddGraphic;
			bool cmdExCharAddNewGroup = CanAddExChar;
			bool cmdInternalAddNewGroup = CanAddInternal;

			bool cmdProjectSettingsVisible = CanProjectSettings;
			#endregion

			#region 更新
			toolStripMenuItemProjectPaste.Enabled = cmdPasteEnabled;
			toolStripMenuItemProjectAddNewPresetLayout.Enabled = cmdAddNewPresetLayoutEnabled;
			toolStripMenuItemProjectAddNewPresetLayout.Visible = cmdPresetLayoutAddNewGroup;
			// The group and folder entries share one enabled flag.
			toolStripMenuItemProjectAddNewGroup.Enabled = cmdAddNewGroupEnabled;
			toolStripMenuItemProjectAddNewFolder.Enabled = cmdAddNewGroupEnabled;
			// Group and folder are alternatives. When CanAddGroup holds, a project that supports
			// categories shows the folder entry and any other project shows the group entry; when
			// it does not hold, both are hidden. The folder expression equals cmdGroupAddNewGroup
			// && isCategorySupported.
			toolStripMenuItemProjectAddNewGroup.Visible = (cmdGroupAddNewGroup && (!isCategorySupported));
			toolStripMenuItemProjectAddNewFolder.Visible = (!cmdGroupAddNewGroup ? false : isCategorySupported);
			toolStripMenuItemProjectAddNewTemplate.Enabled = cmdAddNewTemplateEnabled;
			toolStripMenuItemProjectAddNewTemplate.Visible = cmdPresetDataAddNewGroup;
			toolStripMenuItemProjectAddNewPresetData.Enabled = cmdAddNewPresetDataEnabled;
			toolStripMenuItemProjectAddNewPresetData.Visible = cmdTemplateAddNewPresetDataGroup;
			toolStripMenuItemProjectAddNewLayout.Enabled = cmdAddNewLayoutEnabled;
			toolStripMenuItemProjectAddNewLayout.Visible = cmdLayoutAddNewGroup;
			toolStripMenuItemProjectAddNewTable.Enabled = cmdAddNewTableEnabled;
			toolStripMenuItemProjectAddNewTable.Visible = cmdTableAddNewGroup;
			toolStripMenuItemProjectAddNewGraphicTable.Enabled = cmdAddNewGraphicTableEnabled;
			toolStripMenuItemProjectAddNewGraphicTable.Visible = cmdGraphicTableAddNewGroup;
			toolStripMenuItemProjectAddNewGraphic.Enabled = cmdAddNewGraphicsEnabled;
			toolStripMenuItemProjectAddNewGraphic.Visible = cmdGraphicsAddNewGroup;
			toolStripMenuItemProjectAddNewExChar.Enabled = cmdAddNewExCharEnabled;
			toolStripMenuItemProjectAddNewExChar.Visible = cmdExCharAddNewGroup;
			toolStripMenuItemProjectAddNewInternal.Enabled = cmdAddNewInternalEnabled;
			toolStripMenuItemProjectAddNewInternal.Visible = cmdInternalAddNewGroup;

			toolStripMenuItemProjectSettings.Enabled = cmdProjectSettingsEnabled;
			toolStripMenuItemProjectSettings.Visible = cmdProjectSettingsVisible;

			// Only Enabled is set for layout default settings; its Visible state is left as it
			// was.
			toolStripMenuItemLayoutDefaultSettings.Enabled = cmdLayoutDefaultSettingsEnabled;
			#endregion
		}
	}
}
