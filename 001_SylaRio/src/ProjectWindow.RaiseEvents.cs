/*
 * Works out which view-switching menu items and category/internal move buttons the project window
 * shows or enables, and raises the window's request events for the code that handles them.
 * UpdateViewList first decides visibility from the device's capabilities and the view now shown,
 * then forces on any view whose collection in mCurrentProject already holds items.
 * UpdateCategoryMoveButtonEnabled reads the list view that is currently visible and the selection
 * to decide whether up and down moves make sense. Each On…Request method wraps its arguments in an
 * event-args object and invokes the matching event only when it has subscribers, so with no
 * handler nothing happens. OnPasteRequest also returns the pasted objects from its args after the
 * handlers run.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Windows.Forms;


using WeifenLuo.WinFormsUI.Docking;

using DalleTro;
using DalleTro.Elements;
using DalleTro.ClipboardData;
using DalleTro.Projects;
using DalleTro.PrinterInfos;

using SylaRio.Events;
using SylaRio.ProjectViews;

namespace SylaRio
{
    /// <summary>
    /// プロジェクトウィンドウ
    /// </summary>
    public partial class ProjectWindow : DockContent
    {
        /// <summary>
        /// Viewのリストの表示を更新する
        /// </summary>
        protected void UpdateViewList()
        {
            // Null propagates down the chain: with no project both deviceInfo and inputDeviceInfo
            // end up null and every project-based check below is skipped.
            DeviceInfo deviceInfo = (mCurrentProject == null ? null : mCurrentProject.DeviceInfo);
            InputDeviceInfo inputDeviceInfo = (deviceInfo == null ? null : deviceInfo.InputDeviceInfo);
            // Preset table projects switch between two kinds of layout view: the preset layout
            // view starts shown and the plain layout view hidden, and the reverse holds for any
            // other project or when there is no project.
            bool isPresetTableProject = (mCurrentProject != null && mCurrentProject.IsPresetTableProject);
            bool showPresetLayout = isPresetTableProject;
            bool showLayout = !isPresetTableProject;

            bool showTemplate, showTable, showGraphic, showExChar, showInternal;
            // With no device information there are no capabilities to test, so a fallback set is
            // used: table, special character and internal views are on, while template and graphic
            // views are on only outside preset table projects.
            if (deviceInfo == null || inputDeviceInfo == null)
            {
                showTemplate = !isPresetTableProject;
                showTable = true;
                showGraphic = !isPresetTableProject;
                showExChar = true;
                showInternal = true;
            }
            else
            {
                // From here the device's input capabilities decide each flag, and the project's
                // own content can still turn a flag on further below.
                InputDeviceTableInfo tableInfo = inputDeviceInfo.TableInfo;

                //テーブル情報では、デフォルトで作成されているシートが必ずあるので、
                //何らかシートがある場合にオブジェクト一覧のTableを表示するように変更
                bool showTable2 = false;
                // The three checks are independent, so their order does not affect the result: any
                // one of EntryMax above zero, a user table or a graphic table makes showTable2
                // true.
                if (!showTable2 && tableInfo.EntryMax > 0)
                {
                    showTable2 = true;
                }
                if (!showTable2 && tableInfo.UserTables.Count > 0)
                {
                    showTable2 = true;
                }
                if (!showTable2 && tableInfo.GraphicTables.Count > 0)
                {
                    showTable2 = true;
                }

                //この端末でサポートされている場合に表示するように変更
                showTemplate = ((mViewType == ProjectViewTypes.Template) || inputDeviceInfo.IsAvailableTemplate) && !isPresetTableProject;
                // Table visibility ignores the device's support flags and uses only the table-info
                // content found above, unless the table view is the current view.
                showTable = ((mViewType == ProjectViewTypes.Table) ? true : showTable2);
                showGraphic = ((mViewType == ProjectViewTypes.Graphic) || inputDeviceInfo.IsAvailableGraphic) && !isPresetTableProject;
                // Special characters are checked on deviceInfo itself rather than on its input
                // device info, unlike the template and graphic checks.
                showExChar = (mViewType == ProjectViewTypes.ExChar) || deviceInfo.IsAvailableExChar;
                // The internal view needs both the device format's media display support and the
                // user's UseMediaDisplay setting to be on; either one off hides it unless it is
                // the current view.
                showInternal = (mViewType == ProjectViewTypes.Internal) ||
                    (inputDeviceInfo.FormatInfo.MediaDisplaySupport && Properties.Settings.Default.UseMediaDisplay);
            }

            // From here on, content the project already holds turns a view back on. This keeps
            // existing objects reachable even when the device-based decision above hid the view.
            // Each check runs only while its flag is still false.
            if (!showPresetLayout && (mCurrentProject != null))
            {
                if (mCurrentProject.PresetLayouts.Count > 0)
                {
                    showPresetLayout = true;
                }
            }
            // This can override the preset-table exclusion above: a preset table project that
            // already has two templates still gets showTemplate true.
            if (!showTemplate && (mCurrentProject != null))
            {
                if (mCurrentProject.Templates.Count > 0)
                {
                    showTemplate = true;
                }
            }
            // In a preset table project the layout view starts hidden, so it reappears only when
            // the project still holds layouts.
            if (!showLayout && (mCurrentProject != null))
            {
                if (mCurrentProject.Layouts.Count > 0)
                {
                    showLayout = true;
                }
            }
            // Only tables whose type is not System count here. A project holding only system
            // tables does not force the table view on.
            if (!showTable)
            {
                // Uses a loop instead of a count check because system tables must be skipped; the
                // loop stops at the first table of another type.
                if (mCurrentProject != null)
                {
                    foreach (ProjectTable table in mCurrentProject.Tables)
                    {
                        if (table.TableType != TableTypes.System)
                        {
                            showTable = true;
                            break;
                        }
                    }
                }
            }
            // As with templates, existing graphics bring the graphic view back even in a preset
            // table project.
            if (!showGraphic && (mCurrentProject != null))
            {
                if (mCurrentProject.Graphics.Count > 0)
                {
                    showGraphic = true;
                }
            }
            if (!showExChar && (mCurrentProject != null))
            {
                if (mCurrentProject.ExChars.Count > 0)
                {
                    showExChar = true;
                }
            }
            if (!showInternal && (mCurrentProject != null))
            {
                // Internals is the only collection here checked for null before its Count is read.
                if (mCurrentProject.Internals != null && mCurrentProject.Internals.Count > 0)
                {
                    showInternal = true;
                }
            }

            // Only the Visible property is written here; which view is active is not changed by
            // this method.
            toolStripMenuItemPresetLayoutView.Visible = showPresetLayout;
            // Category view visibility is not computed from the flags above; it depends only on
            // the project, through IsAvailableCategoryView.
            toolStripMenuItemCategoryView.Visible = IsAvailableCategoryView(mCurrentProject);
            toolStripMenuItemTemplateView.Visible = showTemplate;
            // The preset data view shares the template flag, so the two menu items are always
            // shown or hidden together.
            toolStripMenuItemPresetDataView.Visible = showTemplate;
            toolStripMenuItemLayoutView.Visible = showLayout;

            // Table, graphic, special character and internal items take the final flags after the
            // device rules and the content overrides have both been applied.
            toolStripMenuItemTableView.Visible = showTable;
            toolStripMenuItemGraphicView.Visible = showGraphic;
            toolStripMenuItemExCharView.Visible = showExChar;
            toolStripMenuItemInternalView.Visible = showInternal;
        }

        /// <summary>
        /// カテゴリー移動ボタンの有効チェックを判定する
        /// </summary>
        private void UpdateCategoryMoveButtonEnabled()
        {
            // When both move buttons are hidden, their Enabled state is left as it was.
            if (toolStripButtonMoveUp.Visible || toolStripButtonMoveDown.Visible)
            {
                bool enableUp = false;
                bool enableDown = false;
                // Only one of the two list views is expected to be visible. The category view is
                // tested first, and if neither is visible both buttons end up disabled.
                if (categoryListView.Visible)
                {
                    ProjectCategory currParent = categoryListView.SelectedCategory;
                    IList<DalleTro.Projects.ProjectCategory> list;
                    // The selected objects are moved within their sibling list. With no category
                    // selected in the view, that list is the project's top-level categories;
                    // otherwise it is the selected category's subcategories.
                    if (currParent == null)
                    {
                        list = mCurrentProject.Categories;
                    }
                    else
                    {
                        list = currParent.SubCategories;
                    }

                    // An empty selection disables both directions; otherwise both start enabled
                    // and each selected item can only turn them off.
                    IList<object> sel = SelectedObjects;
                    if (sel.Count <= 0)
                    {
                        enableUp = false;
                        enableDown = false;
                    }
                    else
                    {
                        enableUp = true;
                        enableDown = true;
                        foreach (object item in sel)
                        {
                            ProjectCategory projectCategory = item as ProjectCategory;

                            // Items that are not ProjectCategory become null through the as cast.
                            // IndexOf then returns -1 for them, so they disable neither direction
                            // unless the list is empty.
                            int idx = list.IndexOf(projectCategory);
                            // Any selected item already at the top blocks a move up for the whole
                            // selection. For example, in a list of three with items at indices 0
                            // and 2 selected, both buttons end up disabled.
                            if (idx == 0)
                            {
                                enableUp = false;
                            }

                            // In a one-item list index 0 is also Count - 1, so that single item
                            // disables both up and down.
                            if (idx == list.Count - 1)
                            {
                                enableDown = false;
                            }
                        }
                    }
                }
                else if (internalListView.Visible)
                {
                    // In the internal view, moving up needs only a selected internal. Moving down
                    // is decided separately from CurrentObject.
                    if (internalListView.SelectedInternal == null)
                    {
                        enableUp = false;
                    }
                    else
                    {
                        enableUp = true;
                    }

                    // Moving down needs CurrentObject to be a ProjectInternal whose IsTypeFile is
                    // false; other objects, null, or a type-file internal disable it.
                    ProjectInternal projectInternal = CurrentObject as ProjectInternal;
                    if (projectInternal == null)
                    {
                        enableDown = false;
                    }
                    else if (projectInternal.IsTypeFile)
                    {
                        enableDown = false;
                    }
                    else
                    {
                        enableDown = true;
                    }
                }

                // Both buttons are written together, so the state from a previous selection never
                // carries over into this one.
                toolStripButtonMoveUp.Enabled = enableUp;
                toolStripButtonMoveDown.Enabled = enableDown;
            }
        }
        /// <summary>
        /// Returns false when there is no project. Otherwise it needs CategoryRecursiveCount of
        /// zero or more, so a project with count -1 gets false. Preset table projects must also
        /// report IsCategorySupportedForSortByPresetTable.
        /// </summary>
        private static bool IsAvailableCategoryView(Project project)
        {
            return project == null ? false : (project.IsPresetTableProject ? project.CategoryRecursiveCount >= 0 && project.IsCategorySupportedForSortByPresetTable : project.CategoryRecursiveCount >= 0);
        }

        /// <summary>
        /// 現在選択されているオブジェクトが変更されたことをイベント発行する
        /// </summary>
        protected void OnSelectedObjectsChanged()
        {
            // Sent with empty EventArgs: subscribers read the new selection from the window rather
            // than from the event.
            if (this.SelectedObjectsChanged != null)
            {
                this.SelectedObjectsChanged(this, new EventArgs());
            }
        }

        /// <summary>
        /// カテゴリに１ページの定型レイアウトデータの新規作成をリクエストすることを、イベント発行する
        /// </summary>
        protected void OnCreatePresetLayoutRequest()
        {
            // Like most requests without a target, this sends plain EventArgs; the handler decides
            // where the new item goes.
            if (this.CreatePresetLayoutRequest != null)
            {
                this.CreatePresetLayoutRequest(this, new EventArgs());
            }
        }
        /// <summary>
        /// カテゴリの新規作成（フォルダを作成）をリクエストすることを、イベント発行する
        /// </summary>
        protected void OnCreateCategoryRequest(ProjectCategory parent)
        {
            if (this.CreateCategoryRequest != null)
            {
                // The parent category is passed through as given. A null parent is not rejected
                // here, so handlers decide what it means.
                this.CreateCategoryRequest(this, new CreateCategoryEventArgs(parent));
            }
        }
        /// <summary>
        /// レイアウトグループの新規作成をリクエストすることを、イベント発行する
        /// </summary>
        protected void OnCreateGroupRequest()
        {
            if (this.CreateGroupRequest != null)
            {
                this.CreateGroupRequest(this, new EventArgs());
            }
        }
        /// <summary>
        /// テンプレートの定型レイアウトデータの新規作成をリクエストすることを、イベント発行する
        /// </summary>
        protected void OnCreateTemplateLayoutRequest()
        {
            if (this.CreateTemplateLayoutRequest != null)
            {
                this.CreateTemplateLayoutRequest(this, new EventArgs());
            }
        }
        /// <summary>
        /// レイアウトの新規作成をリクエストすることを、イベント発行する
        /// </summary>
        protected void OnCreateLayoutRequest(ProjectGroup group)
        {
            if (this.CreateLayoutRequest != null)
            {
                // The group the new layout should belong to travels in CreateLayoutEventArgs; it
                // is not checked here.
                this.CreateLayoutRequest(this, new CreateLayoutEventArgs(group));
            }
        }
        /// <summary>
        /// テンプレートの差込文字列セットの新規作成をリクエストすることを、イベント発行する
        /// </summary>
        protected void OnCreatePresetDataRequest(ProjectTemplate template)
        {
            if (this.CreatePresetDataRequest != null)
            {
                // The template that receives the new preset data set is handed to subscribers
                // inside CreatePresetDataEventArgs.
                this.CreatePresetDataRequest(this, new CreatePresetDataEventArgs(template));
            }
        }
        /// <summary>
        /// テーブルの新規作成をリクエストすることを、イベント発行する
        /// </summary>
        protected void OnCreateTableRequest()
        {
            if (this.CreateTableRequest != null)
            {
                this.CreateTableRequest(this, new EventArgs());
            }
        }
        /// <summary>
        /// テーブルグラフィック定義の新規作成をリクエストすることを、イベント発行する
        /// </summary>
        protected void OnCreateGraphicTableRequest()
        {
            if (this.CreateGraphicTableRequest != null)
            {
                this.CreateGraphicTableRequest(this, new EventArgs());
            }
        }
        /// <summary>
        /// オブジェクトの新規作成をリクエストすることを、イベント発行する
        /// </summary>
        protected void OnCreateGraphicRequest()
        {
            if (this.CreateGraphicRequest != null)
            {
                this.CreateGraphicRequest(this, new EventArgs());
            }
        }
        /// <summary>
        /// 特殊文字の新規作成をリクエストすることを、イベント発行する
        /// </summary>
        protected void OnCreateExCharRequest()
        {
            if (this.CreateExCharRequest != null)
            {
                this.CreateExCharRequest(this, new EventArgs());
            }
        }
        /// <summary>
        /// 固定レイアウト・フェイスファイルの新規作成をリクエストすることを、イベント発行する
        /// </summary>
        protected void OnCreateInternalRequest()
        {
            if (this.CreateInternalRequest != null)
            {
                this.CreateInternalRequest(this, new EventArgs());
            }
        }

        /// <summary>
        /// 対象プロジェクトフォルダにオブジェクトを新規作成をリクエストすることを、イベント発行する
        /// </summary>
        /// <param name="filderType"></param>
        /// <param name="addNewObject"></param>
        protected void OnAddNewRequest(ProjectViewFolderTypes filderType, object addNewObject)
        {
            if (this.AddNewRequest != null)
            {
                // Carries both the target folder type and the object to create, so one event
                // serves every folder kind.
                this.AddNewRequest(this, new AddNewObjectEventArgs(filderType, addNewObject));
            }
        }
        /// <summary>
        /// 対象プロジェクトフォルダに既存ファイルの追加を要求することを、イベント発行する
        /// </summary>
        /// <param name="filderType"></param>
        /// <param name="addObject"></param>
        protected void OnAddRequest(ProjectViewFolderTypes filderType, object addObject)
        {
            if (this.AddRequest != null)
            {
                // Unlike OnAddNewRequest, this passes an object to add rather than one to create,
                // under the separate AddRequest event.
                this.AddRequest(this, new AddObjectEventArgs(filderType, addObject));
            }
        }
        /// <summary>
        /// 対象オブジェクトの切り取りを要求することを、イベント発行する
        /// </summary>
        /// <param name="cutObjects"></param>
        protected void OnCutRequest(IList<object> cutObjects)
        {
            if (this.CutRequest != null)
            {
                // The caller's list object itself goes into the args, so subscribers work on the
                // same list instance the caller holds.
                this.CutRequest(this, new CutObjectEventArgs(cutObjects));
            }
        }
        /// <summary>
        /// 対象オブジェクトのコピーを要求することを、イベント発行する
        /// </summary>
        /// <param name="copyObjects"></param>
        protected void OnCopyRequest(IList<object> copyObjects)
        {
            if (this.CopyRequest != null)
            {
                this.CopyRequest(this, new CopyObjectEventArgs(copyObjects));
            }
        }
        /// <summary>
        /// 対象プロジェクトフォルダに貼り付けを要求することを、イベント発行する
        /// </summary>
        /// <param name="projectItemData"></param>
        /// <param name="selectedObject"></param>
        /// <returns></returns>
        protected IList<object> OnPasteRequest(ProjectItemData projectItemData, object selectedObject)
        {
            // The args are built before the subscriber check on purpose: the return value comes
            // from this object, so a result is returned even when no handler is attached.
            PasteObjectEventArgs te = new PasteObjectEventArgs(projectItemData, selectedObject);
            if (this.PasteRequest != null)
            {
                this.PasteRequest(this, te);
            }
            // Read only after every handler has returned, so whatever a handler leaves in
            // PastedObjects is what the caller gets; with no handler it is the value the args hold
            // from construction.
            return te.PastedObjects;
        }
        /// <summary>
        /// 対象プロジェクトフォルダから削除を要求することを、イベント発行する
        /// </summary>
        /// <param name="deleteObjects"></param>
        protected void OnDeleteRequest(IList<object> deleteObjects)
        {
            if (this.DeleteRequest != null)
            {
                this.DeleteRequest(this, new DeleteObjectEventArgs(deleteObjects));
            }
        }
        /// <summary>
        /// 対象プロジェクトフォルダから削除を要求することを、イベント発行する
        /// </summary>
        /// <param name="folderType"></param>
        protected void OnDeleteRequest(ProjectViewFolderTypes folderType)
        {
            if (this.DeleteRequest != null)
            {
                // This overload asks to delete by folder type instead of by listed objects; both
                // overloads raise the same DeleteRequest event.
                this.DeleteRequest(this, new DeleteObjectEventArgs(folderType));
            }
        }
        /// <summary>
        /// Raises CopyPathRequest for the given objects, following the same null-check-then-invoke
        /// pattern as the other requests.
        /// </summary>
        protected void OnCopyPathRequest(IList<object> copyPathObjects)
        {
            if (this.CopyPathRequest != null)
            {
                this.CopyPathRequest(this, new CopyPathObjectEventArgs(copyPathObjects));
            }
        }

        /// <summary>
        /// プロジェクトの【編集設定】を操作要求することを、イベント発行する
        /// </summary>
        protected void OnOpenProjectSettingsRequest()
        {
            if (this.OpenProjectSettingsRequest != null)
            {
                // Sends plain EventArgs because project settings apply to the whole current
                // project, not to one selected item.
                this.OpenProjectSettingsRequest(this, new System.EventArgs());
            }
        }
        /// <summary>
        /// レイアウトの【初期設定】を操作要求することを、イベント発行する
        /// </summary>
        protected void OnOpenLayoutDefaultSettingsRequest()
        {
            if (this.OpenLayoutDefaultSettingsRequest != null)
            {
                this.OpenLayoutDefaultSettingsRequest(this, new System.EventArgs());
            }
        }

        /// <summary>
        /// レイアウトの【編集設定】を操作要求することを、イベント発行する
        /// </summary>
        protected void OnOpenLayoutSettingsRequest(ProjectLayout projectLayout)
        {
            if (this.OpenLayoutSettingsRequest != null)
            {
                // The layout whose settings should open goes to subscribers in
                // OpenLayoutSettingsEventArgs.
                this.OpenLayoutSettingsRequest(this, new OpenLayoutSettingsEventArgs(projectLayout));
            }
        }
        /// <summary>
        /// オブジェクトを編集するウィンドウを開くことを、イベント発行する
        /// </summary>
        /// <param name="objectToOpen"></param>
        protected void OnOpenObjectRequest(object objectToOpen)
        {
            if (this.OpenObjectRequest != null)
            {
                this.OpenObjectRequest(this, new OpenObjectEventArgs(objectToOpen));
            }
        }
        /// <summary>
        /// プリセットのテーブル定義を編集を操作要求することを、イベント発行する
        /// </summary>
        /// <param name="presetTable"></param>
        protected void OnOpenPresetTableDefinitionRequest(ProjectPresetTable presetTable)
        {
            if (this.OpenPresetTableDefinitionRequest != null)
            {
                this.OpenPresetTableDefinitionRequest(this, new OpenPresetTableEventArgs(presetTable));
            }
        }
        /// <summary>
        /// ユーザ側のテーブル定義を編集を操作要求することを、イベント発行する
        /// </summary>
        /// <param name="userTable"></param>
        protected void OnOpenUserTableDefinitionRequest(ProjectTable userTable)
        {
            if (this.OpenUserTableDefinitionRequest != null)
            {
                this.OpenUserTableDefinitionRequest(this, new OpenUserTableEventArgs(userTable));
            }
        }
        /// <summary>
        /// 対象プロジェクトテンプレートの差込データ（テンプレートデータ）を操作要求することを、イベント発行する
        /// </summary>
        /// <param name="template"></param>
        protected void OnOpenTemplateSettingsDataRequest(ProjectTemplate template)
        {
            if (this.OpenDefineExternalDataRequest != null)
            {
                // Raises OpenDefineExternalDataRequest. The three template methods share
                // OpenTemplateSettingsEventArgs and differ only in which event they invoke.
                this.OpenDefineExternalDataRequest(this, new OpenTemplateSettingsEventArgs(template));
            }
        }
        /// <summary>
        /// 対象プロジェクトテンプレートの差込データ（外部情報取込）を操作要求することを、イベント発行する
        /// </summary>
        /// <param name="template"></param>
        protected void OnOpenImportExternalDataRequest(ProjectTemplate template)
        {
            if (this.OpenImportExternalDataRequest != null)
            {
                // Same args type as the other template requests; subscribers tell the actions
                // apart only by which event fired.
                this.OpenImportExternalDataRequest(this, new OpenTemplateSettingsEventArgs(template));
            }
        }
        /// <summary>
        /// 対象プロジェクトテンプレートの差込データ（データセット順序定義）を操作要求することを、イベント発行する
        /// </summary>
        /// <param name="template"></param>
        protected void OnOpenDefineDatasetOrderRequest(ProjectTemplate template)
        {
            if (this.OpenDefineDatasetOrderRequest != null)
            {
                // The dataset-order request reuses the template args, so handlers receive the
                // template and nothing else.
                this.OpenDefineDatasetOrderRequest(this, new OpenTemplateSettingsEventArgs(template));
            }
        }

        /// <summary>
        /// 対象プロジェクトレイアウトに関する右クリックメニューの【貼り付け】を操作要求することを、イベント発行する
        /// </summary>
        /// <param name="projectLayout"></param>
        protected void OnLayoutContextMenuClickPasteRequest(ProjectLayout projectLayout)
        {
            if (this.LayoutContextMenuClickPasteRequest != null)
            {
                // This paste targets a whole layout, unlike the item-level paste requests further
                // down.
                this.LayoutContextMenuClickPasteRequest(this, new LayoutContextMenuClickPasteEventArgs(projectLayout));
            }
        }

        /// <summary>
        /// プロジェクトレイアウトの対象レイアウトアイテムに関する右クリックメニューのすべてのメニューの表示状態を設定を要求することを、イベント発行する
        /// </summary>
        /// <param name="layoutItem"></param>
        /// <param name="ce"></param>
        protected void OnSetLayoutItemContextMenuRequest(LayoutItem layoutItem, CancelEventArgs ce)
        {
            if (this.SetLayoutMenuItemContextMenuRequest != null)
            {
                // Hands subscribers the window's own contextMenuStripLayoutItem so they can set
                // its items' visibility. The caller's CancelEventArgs is passed along so the
                // caller can check it after raising.
                this.SetLayoutMenuItemContextMenuRequest(this, new SetLayoutMenuItemContextMenuEventArgs(layoutItem, contextMenuStripLayoutItem, ce));
            }
        }
        /// <summary>
        /// プロジェクトレイアウトの対象レイアウトアイテムに関する右クリックメニューのすべてのメニューの表示状態を設定を要求したことを、イベント発行する
        /// </summary>
        /// <param name="layoutGroup"></param>
        /// <param name="ce"></param>
        protected void OnSetLayoutItemContextMenuRequest(LayoutGroup layoutGroup, CancelEventArgs ce)
        {
            if (this.SetLayoutMenuItemContextMenuRequest != null)
            {
                // The group overload passes the same context menu strip and cancel args, so one
                // handler can set up the menu for both items and groups.
                this.SetLayoutMenuItemContextMenuRequest(this, new SetLayoutMenuItemContextMenuEventArgs(layoutGroup, contextMenuStripLayoutItem, ce));
            }
        }
        /// <summary>
        /// プロジェクトレイアウトビュー内で、複数アイテムを選択したことを、イベント発行する
        /// </summary>
        /// <param name="layoutItem"></param>
        /// <param name="isSelect"></param>
        protected void OnSetMultiSelectLayoutItemRequest(LayoutItem layoutItem, bool isSelect)
        {
            if (this.SetMultiSelectLayoutItemRequest != null)
            {
                // isSelect tells subscribers whether the item joins the multi-selection or leaves
                // it.
                this.SetMultiSelectLayoutItemRequest(this, new SetMultiSelectLayoutItemEventArgs(layoutItem, isSelect));
            }
        }
        /// <summary>
        /// プロジェクトレイアウトビュー内で、複数アイテムを選択したことを、イベント発行する
        /// </summary>
        /// <param name="layoutGroup"></param>
        /// <param name="isSelect"></param>
        protected void OnSetMultiSelectLayoutGroupRequest(LayoutGroup layoutGroup, bool isSelect)
        {
            if (this.SetMultiSelectLayoutItemRequest != null)
            {
                // Groups raise the same SetMultiSelectLayoutItemRequest event as items; only the
                // args constructor differs.
                this.SetMultiSelectLayoutItemRequest(this, new SetMultiSelectLayoutItemEventArgs(layoutGroup, isSelect));
            }
        }
        /// <summary>
        /// プロジェクトレイアウトの対象レイアウトアイテムに関する右クリックメニューの【切り取り】を操作要求したことを、イベント発行する
        /// </summary>
        /// <param name="layoutItem"></param>
        protected void OnLayoutItemContextMenuClickCutRequest(LayoutItem layoutItem)
        {
            if (this.LayoutItemContextMenuClickCutRequest != null)
            {
                // Every cut, copy, paste, delete, grouping and z-order request has a LayoutItem
                // and a LayoutGroup overload that raise the same event; the chosen overload only
                // changes which args constructor runs.
                this.LayoutItemContextMenuClickCutRequest(this, new LayoutItemContextMenuClickCutEventArgs(layoutItem));
            }
        }
        /// <summary>
        /// プロジェクトレイアウトの対象レイアウトアイテムに関する右クリックメニューの【切り取り】を操作要求したことを、イベント発行する
        /// </summary>
        /// <param name="layoutGroup"></param>
        protected void OnLayoutItemContextMenuClickCutRequest(LayoutGroup layoutGroup)
        {
            if (this.LayoutItemContextMenuClickCutRequest != null)
            {
                // The group variant of cut raises the same event, so its handlers must accept
                // either an item or a group in the args.
                this.LayoutItemContextMenuClickCutRequest(this, new LayoutItemContextMenuClickCutEventArgs(layoutGroup));
            }
        }
        /// <summary>
        /// プロジェクトレイアウトの対象レイアウトアイテムに関する右クリックメニューの【コピー】を操作要求したことを、イベント発行する
        /// </summary>
        /// <param name="layoutItem"></param>
        protected void OnLayoutItemContextMenuClickCopyRequest(LayoutItem layoutItem)
        {
            if (this.LayoutItemContextMenuClickCopyRequest != null)
            {
                this.LayoutItemContextMenuClickCopyRequest(this, new LayoutItemContextMenuClickCopyEventArgs(layoutItem));
            }
        }
        /// <summary>
        /// プロジェクトレイアウトの対象レイアウトアイテムに関する右クリックメニューの【コピー】を操作要求したことを、イベント発行する
        /// </summary>
        /// <param name="layoutGroup"></param>
        protected void OnLayoutItemContextMenuClickCopyRequest(LayoutGroup layoutGroup)
        {
            if (this.LayoutItemContextMenuClickCopyRequest != null)
            {
                this.LayoutItemContextMenuClickCopyRequest(this, new LayoutItemContextMenuClickCopyEventArgs(layoutGroup));
            }
        }
        /// <summary>
        /// プロジェクトレイアウトの対象レイアウトアイテムに関する右クリックメニューの【貼り付け】を操作要求したことを、イベント発行する
        /// </summary>
        /// <param name="layoutItem"></param>
        protected void OnLayoutItemContextMenuClickPasteRequest(LayoutItem layoutItem)
        {
            if (this.LayoutItemContextMenuClickPasteRequest != null)
            {
                // Item-level paste uses its own event, separate from
                // LayoutContextMenuClickPasteRequest, which targets a whole layout.
                this.LayoutItemContextMenuClickPasteRequest(this, new LayoutItemContextMenuClickPasteEventArgs(layoutItem));
            }
        }
        /// <summary>
        /// プロジェクトレイアウトの対象レイアウトアイテムに関する右クリックメニューの【貼り付け】を操作要求したことを、イベント発行する
        /// </summary>
        /// <param name="layoutGroup"></param>
        protected void OnLayoutItemContextMenuClickPasteRequest(LayoutGroup layoutGroup)
        {
            if (this.LayoutItemContextMenuClickPasteRequest != null)
            {
                this.LayoutItemContextMenuClickPasteRequest(this, new LayoutItemContextMenuClickPasteEventArgs(layoutGroup));
            }
        }
        /// <summary>
        /// プロジェクトレイアウトの対象レイアウトアイテムに関する右クリックメニューの【削除】を操作要求したことを、イベント発行する
        /// </summary>
        /// <param name="layoutItem"></param>
        protected void OnLayoutItemContextMenuClickDeleteRequest(LayoutItem layoutItem)
        {
            if (this.LayoutItemContextMenuClickDeleteRequest != null)
            {
                this.LayoutItemContextMenuClickDeleteRequest(this, new LayoutItemContextMenuClickDeleteEventArgs(layoutItem));
            }
        }
        /// <summary>
        /// プロジェクトレイアウトの対象レイアウトアイテムに関する右クリックメニューの【削除】を操作要求したことを、イベント発行する
        /// </summary>
        /// <param name="layoutGroup"></param>
        protected void OnLayoutItemContextMenuClickDeleteRequest(LayoutGroup layoutGroup)
        {
            if (this.LayoutItemContextMenuClickDeleteRequest != null)
            {
                this.LayoutItemContextMenuClickDeleteRequest(this, new LayoutItemContextMenuClickDeleteEventArgs(layoutGroup));
            }
        }
        /// <summary>
        /// プロジェクトレイアウトの対象レイアウトアイテムに関する右クリックメニューの【セルを結合する】を操作要求したことを、イベント発行する
        /// </summary>
        /// <param name="layoutItem"></param>
        protected void OnLayoutItemContextMenuClickCombineCellRequest(LayoutItem layoutItem)
        {
            if (this.LayoutItemContextMenuClickCombineCellRequest != null)
            {
                // Cell combining and splitting have only a LayoutItem overload; no group form is
                // raised from here.
                this.LayoutItemContextMenuClickCombineCellRequest(this, new LayoutItemContextMenuClickCombineCellEventArgs(layoutItem));
            }
        }
        /// <summary>
        /// プロジェクトレイアウトの対象レイアウトアイテムに関する右クリックメニューの【セルを分割する】を操作要求したことを、イベント発行する
        /// </summary>
        /// <param name="layoutItem"></param>
        protected void OnLayoutItemContextMenuClickSplitCellRequest(LayoutItem layoutItem)
        {
            if (this.LayoutItemContextMenuClickSplitCellRequest != null)
            {
                this.LayoutItemContextMenuClickSplitCellRequest(this, new LayoutItemContextMenuClickSplitCellEventArgs(layoutItem));
            }
        }

        /// <summary>
        /// プロジェクトレイアウトの対象レイアウトアイテムに関する右クリックメニューの【選択行の高さをそろえる】を操作要求したことを、イベント発行する
        /// </summary>
        /// <param name="layoutItem"></param>
        protected void OnLayoutItemContextMenuClickEqualizeRowHeightRequest(LayoutItem layoutItem)
        {
            if (this.LayoutItemContextMenuClickEqualizeRowHeightRequest != null)
            {
                // Row-height and column-width equalizing, like the cell requests, are raised for a
                // single LayoutItem only.
                this.LayoutItemContextMenuClickEqualizeRowHeightRequest(this, new LayoutItemContextMenuClickEqualizeRowHeightEventArgs(layoutItem));
            }
        }
        /// <summary>
        /// プロジェクトレイアウトの対象レイアウトアイテムに関する右クリックメニューの【選択列の幅をそろえる】を操作要求したことを、イベント発行する
        /// </summary>
        /// <param name="layoutItem"></param>
        protected void OnLayoutItemContextMenuClickEqualizeColumnWidthRequest(LayoutItem layoutItem)
        {
            if (this.LayoutItemContextMenuClickEqualizeColumnWidthRequest != null)
            {
                this.LayoutItemContextMenuClickEqualizeColumnWidthRequest(this, new LayoutItemContextMenuClickEqualizeColumnWidthEventArgs(layoutItem));
            }
        }

        /// <summary>
        /// プロジェクトレイアウトの対象レイアウトアイテムに関する右クリックメニューの【グループ化】を操作要求したことを、イベント発行する
        /// </summary>
        /// <param name="layoutItem"></param>
        protected void OnLayoutItemContextMenuClickGroupingRequest(LayoutItem layoutItem)
        {
            if (this.LayoutItemContextMenuClickGroupingRequest != null)
            {
                // Grouping, ungrouping and regrouping each come in item and group forms that share
                // one event per action.
                this.LayoutItemContextMenuClickGroupingRequest(this, new LayoutItemContextMenuClickGroupingEventArgs(layoutItem));
            }
        }
        /// <summary>
        /// プロジェクトレイアウトの対象レイアウトアイテムに関する右クリックメニューの【グループ化】を操作要求したことを、イベント発行する
        /// </summary>
        /// <param name="layoutGroup"></param>
        protected void OnLayoutItemContextMenuClickGroupingRequest(LayoutGroup layoutGroup)
        {
            if (this.LayoutItemContextMenuClickGroupingRequest != null)
            {
                this.LayoutItemContextMenuClickGroupingRequest(this, new LayoutItemContextMenuClickGroupingEventArgs(layoutGroup));
            }
        }
        /// <summary>
        /// プロジェクトレイアウトの対象レイアウトアイテムに関する右クリックメニューの【グループ解除】を操作要求したことを、イベント発行する
        /// </summary>
        /// <param name="layoutItem"></param>
        protected void OnLayoutItemContextMenuClickUnGroupingRequest(LayoutItem layoutItem)
        {
            if (this.LayoutItemContextMenuClickUnGroupingRequest != null)
            {
                this.LayoutItemContextMenuClickUnGroupingRequest(this, new LayoutItemContextMenuClickUnGroupingEventArgs(layoutItem));
            }
        }
        /// <summary>
        /// プロジェクトレイアウトの対象レイアウトアイテムに関する右クリックメニューの【グループ解除】を操作要求したことを、イベント発行する
        /// </summary>
        /// <param name="layoutGroup"></param>
        protected void OnLayoutItemContextMenuClickUnGroupingRequest(LayoutGroup layoutGroup)
        {
            if (this.LayoutItemContextMenuClickUnGroupingRequest != null)
            {
                this.LayoutItemContextMenuClickUnGroupingRequest(this, new LayoutItemContextMenuClickUnGroupingEventArgs(layoutGroup));
            }
        }
        /// <summary>
        /// プロジェクトレイアウトの対象レイアウトアイテムに関する右クリックメニューの【再グループ化】を操作要求したことを、イベント発行する
        /// </summary>
        /// <param name="layoutItem"></param>
        protected void OnLayoutItemContextMenuClickReGroupingRequestt(LayoutItem layoutItem)
        {
            if (this.LayoutItemContextMenuClickReGroupingRequest != null)
            {
                // The method name and its event name differ in spelling; callers must use the
                // method name exactly as written.
                this.LayoutItemContextMenuClickReGroupingRequest(this, new LayoutItemContextMenuClickReGroupingEventArgs(layoutItem));
            }
        }
        /// <summary>
        /// プロジェクトレイアウトの対象レイアウトアイテムに関する右クリックメニューの【再グループ化】を操作要求したことを、イベント発行する
        /// </summary>
        /// <param name="layoutGroup"></param>
        protected void OnLayoutItemContextMenuClickReGroupingRequestt(LayoutGroup layoutGroup)
        {
            if (this.LayoutItemContextMenuClickReGroupingRequest != null)
            {
                this.LayoutItemContextMenuClickReGroupingRequest(this, new LayoutItemContextMenuClickReGroupingEventArgs(layoutGroup));
            }
        }

        /// <summary>
        /// プロジェクトレイアウトの対象レイアウトアイテムに関する右クリックメニューの【最前面へ移動】を操作要求したことを、イベント発行する
        /// </summary>
        /// <param name="layoutItem"></param>
        /// <param name="zOrderType"></param>
        protected void OnLayoutItemContextMenuClickZorderRequest(LayoutItem layoutItem, LayoutDesignWindow.ZOrderChangeType zOrderType)
        {
            if (this.LayoutItemContextMenuClickZorderRequest != null)
            {
                // zOrderType is passed through unchanged, so one event covers every z-order move
                // and the handler reads the kind of move from the args.
                this.LayoutItemContextMenuClickZorderRequest(this, new LayoutItemContextMenuClickZorderEventArgs(layoutItem, zOrderType));
            }
        }
        /// <summary>
        /// プロジェクトレイアウトの対象レイアウトアイテムに関する右クリックメニューの【最前面へ移動】を操作要求したことを、イベント発行する
        /// </summary>
        /// <param name="layoutGroup"></param>
        /// <param name="zOrderType"></param>
        protected void OnLayoutItemContextMenuClickZorderRequest(LayoutGroup layoutGroup, LayoutDesignWindow.ZOrderChangeType zOrderType)
        {
            if (this.LayoutItemContextMenuClickZorderRequest != null)
            {
                this.LayoutItemContextMenuClickZorderRequest(this, new LayoutItemContextMenuClickZorderEventArgs(layoutGroup, zOrderType));
            }
        }

        /// <summary>
        /// プロジェクトレイアウトの対象レイアウトアイテムに関する右クリックメニューの【オブジェクト種別変更】を操作要求したことを、イベント発行する
        /// </summary>
        /// <param name="layoutItem"></param>
        protected void OnLayoutItemContextMenuClickChangeObjectTypeRequest(LayoutItem layoutItem)
        {
            if (this.LayoutItemContextMenuClickChangeObjectTypeRequest != null)
            {
                // Only a LayoutItem form exists for changing the object type.
                this.LayoutItemContextMenuClickChangeObjectTypeRequest(this, new LayoutItemContextMenuClickChangeObjectTypeEventArgs(layoutItem));
            }
        }

        /// <summary>
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージ リソースを破棄する場合は true を指定し、その他の場合は false を指定します。</param>
        protected override void Dispose(bool disposing)
        {
            // Managed components are released only on an explicit dispose, not when called with
            // disposing false.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // The base class is disposed on every path, whatever the value of disposing.
            base.Dispose(disposing);
        }
    }
}
