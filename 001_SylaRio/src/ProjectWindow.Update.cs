/*
 * Sets the Enabled and Visible state of the project window's context-menu items and refreshes its
 * views, tool strips and status label from the current project and selection. Each context-menu
 * method reads the same state: mCurrentProject, with null treated as read-only; the project's
 * ReadOnly and IsBelongingToOtherApp flags; and CurrentObject or SelectedObjects for the node
 * under the menu. Write actions such as add, cut and delete need a project that is neither
 * read-only nor owned by another app, while copy is left enabled. The folder-menu variants also
 * apply a per-kind Can* visibility rule and return whether any item is shown.
 * UpdateProjectTreeView and UpdateView push mCurrentProject into each visible view, rebuild the
 * count label and end by calling UpdateViewList.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Drawing.Printing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using DalleTro;
using DalleTro.Finder;
using DalleTro.Projects;
using SylaRio.Language;
using WeifenLuo.WinFormsUI.Docking;

namespace SylaRio {
    public partial class ProjectWindow : DockContent {
        #region Context Menu

        /// <summary>
        /// Enables the category folder's add and paste items. With no project loaded, readOnly is
        /// forced true, so Add New is disabled while Paste still follows
        /// IsEnabledCategoryFolderPaste alone.
        /// </summary>
        private void UpdateCategoryFolderContextMenu() {
            bool readOnly, belongingToOtherApp;
            if (mCurrentProject == null) {
                readOnly = true;
                belongingToOtherApp = false;
            } else {
                readOnly = mCurrentProject.ReadOnly;
                belongingToOtherApp = mCurrentProject.IsBelongingToOtherApp;
            }

            bool availableAddNew = !readOnly && !belongingToOtherApp;
            bool availablePaste = IsEnabledCategoryFolderPaste;

            toolStripMenuItemCategoryAddNew.Enabled = availableAddNew;
            toolStripMenuItemCategoryPaste.Enabled = availablePaste;
        }

        /// <summary>
        /// onlyEmptyCategories ends true only when every selected item is a category with no
        /// layouts (or preset rows in a preset-table project). Cut and Delete are enabled only in
        /// that case, so only empty categories can be cut or deleted.
        /// </summary>
        private void UpdateCategoryContextMenu() {
            // Starts false, so an empty selection skips the loop and leaves Cut and Delete
            // disabled.
            bool onlyEmptyCategories = false;
            foreach (object objSelected in SelectedObjects) {
                ProjectCategory category = objSelected as ProjectCategory;
                if (category == null) {
                    // A selected object that is not a category fails the test at once, and the
                    // check below ends the loop on it.
                    onlyEmptyCategories = false;
                } else {
                    ProjectItemFinder projectFinder = category.ProjectFinder;
                    // Preset-table projects hold their content as preset rows rather than layouts,
                    // so emptiness is judged on PresetRows there; a missing ProjectFinder falls
                    // through to the Layouts check.
                    if (projectFinder != null && projectFinder.IsPresetTableProject) {
                        IList<DataRow> rows = category.PresetRows;
                        // A null list is read as no content, the same as a list with zero entries.
                        if (rows == null) {
                            onlyEmptyCategories = true;
                        } else {
                            onlyEmptyCategories = rows.Count <= 0;
                        }
                    } else {
                        IList<ProjectLayout> layouts = category.Layouts;
                        if (layouts == null) {
                            onlyEmptyCategories = true;
                        } else {
                            onlyEmptyCategories = layouts.Count <= 0;
                        }
                    }
                }
                if (!onlyEmptyCategories) {
                    //1つでも条件を満たさなければfalseになるため。
                    break;
                }
            }

            bool availableCut = onlyEmptyCategories;
            // Copy needs neither write access nor an empty category, so it stays enabled whatever
            // the selection is.
            bool availableCopy = true;
            bool availableDelete = onlyEmptyCategories;

            toolStripMenuItemCategoryCut.Enabled = availableCut;
            toolStripMenuItemCategoryCopy.Enabled = availableCopy;
            toolStripMenuItemCategoryDelete.Enabled = availableDelete;
        }

        /// <summary>
        /// Works out the preset-layout folder menu. Enabled comes from write access and the paste
        /// check, and Visible from CanAddPresetLayout. The returned flag is true only when those
        /// items are meant to be shown.
        /// </summary>
        private bool UpdatePresetLayoutFolderContextMenu() {
            bool readOnly, belongingToOtherApp;
            if (mCurrentProject == null) {
                readOnly = true;
                belongingToOtherApp = false;
            } else {
                readOnly = mCurrentProject.ReadOnly;
                belongingToOtherApp = mCurrentProject.IsBelongingToOtherApp;
            }

            bool availableAddNew = !readOnly && !belongingToOtherApp;
            bool availablePaste = IsEnabledPresetLayoutFolderPaste;

            bool availableAddNewView = CanAddPresetLayout;
            // Paste is shown exactly when Add New is shown, so both items appear or hide together.
            bool availablePasteView = availableAddNewView;

            // When the view rule hides both items the menu items are not touched at all, so they
            // keep whatever Enabled and Visible values they had before.
            if (availableAddNewView || availablePasteView) {
                toolStripMenuItemPresetLayoutFolderAddNew.Enabled = availableAddNew;
                toolStripMenuItemPresetLayoutFolderAddNew.Visible = availableAddNewView;
                toolStripMenuItemPresetLayoutFolderPaste.Enabled = availablePaste;
                toolStripMenuItemPresetLayoutFolderPaste.Visible = availablePasteView;
            }
            return availableAddNewView || availablePasteView;
        }

        /// <summary>
        /// Builds the menu for a preset layout node. Open and Settings need CurrentObject to be a
        /// ProjectPresetLayout, Cut and Delete need write access, and Paste follows the general
        /// layout-paste check also used by the layout and template menus.
        /// </summary>
        public void UpdatePresetLayoutContextMenu() {
            bool readOnly, belongingToOtherApp;
            if (mCurrentProject == null) {
                readOnly = true;
                belongingToOtherApp = false;
            } else {
                readOnly = mCurrentProject.ReadOnly;
                belongingToOtherApp = mCurrentProject.IsBelongingToOtherApp;
            }

            // The as cast yields null for any other node type or for no selection, which disables
            // Open and Settings.
            ProjectPresetLayout layout = CurrentObject as ProjectPresetLayout;

            bool availableOpen = layout != null;
            bool availableCut = !readOnly && !belongingToOtherApp;
            bool availableCopy = true;
            bool availablePaste = IsEnabledLayoutPaste;
            bool availableDelete = !readOnly && !belongingToOtherApp;
            bool availableSettings = (layout != null);

            toolStripMenuItemPresetLayoutOpen.Enabled = availableOpen;
            toolStripMenuItemPresetLayoutCut.Enabled = availableCut;
            toolStripMenuItemPresetLayoutCopy.Enabled = availableCopy;
            toolStripMenuItemPresetLayoutPaste.Enabled = availablePaste;
            toolStripMenuItemPresetLayoutDelete.Enabled = availableDelete;
            toolStripMenuItemPresetLayoutSettings.Enabled = availableSettings;
        }

        /// <summary>
        /// Same pattern as the preset-layout folder: write access enables Add New,
        /// IsEnabledTemplateFolderPaste enables Paste, and CanAddTemplate decides whether both are
        /// shown. The return value reports that visibility.
        /// </summary>
        private bool UpdateTemplateFolderContextMenu() {
            bool readOnly, belongingToOtherApp;
            if (mCurrentProject == null) {
                readOnly = true;
                belongingToOtherApp = false;
            } else {
                readOnly = mCurrentProject.ReadOnly;
                belongingToOtherApp = mCurrentProject.IsBelongingToOtherApp;
            }

            bool availableAddNew = !readOnly && !belongingToOtherApp;
            bool availablePaste = IsEnabledTemplateFolderPaste;

            bool availableAddNewView = CanAddTemplate;
            bool availablePasteView = availableAddNewView;

            // Skipped entirely when CanAddTemplate is false, leaving the items in their earlier
            // state.
            if (availableAddNewView || availablePasteView) {
                toolStripMenuItemTemplateFolderAddNew.Enabled = availableAddNew;
                toolStripMenuItemTemplateFolderAddNew.Visible = availableAddNewView;
                toolStripMenuItemTemplateFolderPaste.Enabled = availablePaste;
                toolStripMenuItemTemplateFolderPaste.Visible = availablePasteView;
            }
            return availableAddNewView || availablePasteView;
        }

        /// <summary>
        /// Builds the template node menu. Items that only read a template (Open, data source
        /// definition, dataset order, Settings) need a selected ProjectTemplate; items that change
        /// it (import, new preset data) need write access as well.
        /// </summary>
        private void UpdateTemplateContextMenu() {
            bool readOnly, belongingToOtherApp;
            if (mCurrentProject == null) {
                readOnly = true;
                belongingToOtherApp = false;
            } else {
                readOnly = mCurrentProject.ReadOnly;
                belongingToOtherApp = mCurrentProject.IsBelongingToOtherApp;
            }

            ProjectTemplate template = CurrentObject as ProjectTemplate;

            // This application setting controls whether the external-data items exist in the menu
            // at all; it changes Visible, not Enabled.
            bool availableDefineExternalData = Properties.Settings.Default.AvailableExternalDataImport;
            bool availableOpen = template != null;
            bool availableDefineDetaSource = template != null;
            // Importing writes into the template, so it needs a template plus a project that is
            // not read-only or owned by another app.
            bool availableImportDetaSource = (template != null) && !readOnly && !belongingToOtherApp;
            bool availableAddNewPresetData = (template != null) && !readOnly && !belongingToOtherApp;
            bool availableDefineDatasetOrder = (template != null);
            bool availableCut = !readOnly && !belongingToOtherApp;
            bool availableCopy = true;
            // Template paste uses the same IsEnabledLayoutPaste check as the layout and
            // preset-layout menus.
            bool availablePaste = IsEnabledLayoutPaste;
            bool availableDelete = !readOnly && !belongingToOtherApp;
            bool availableSettings = (template != null);

            toolStripMenuItemTemplateDefineExternalData.Visible = availableDefineExternalData;
            toolStripMenuItemTemplateImportExternalData.Visible = availableDefineExternalData;
            // The separator is hidden together with the two external-data items it separates, so
            // no stray divider is left when the feature is off.
            toolStripSeparatorTemplate2.Visible = availableDefineExternalData;

            toolStripMenuItemTemplateOpen.Enabled = availableOpen;
            toolStripMenuItemTemplateDefineExternalData.Enabled = availableDefineDetaSource;
            toolStripMenuItemTemplateImportExternalData.Enabled = availableImportDetaSource;
            toolStripMenuItemTemplateAddNewPresetData.Enabled = availableAddNewPresetData;
            toolStripMenuItemTemplateDefineDatasetOrder.Enabled = availableDefineDatasetOrder;
            toolStripMenuItemTemplateCut.Enabled = availableCut;
            toolStripMenuItemTemplateCopy.Enabled = availableCopy;
            toolStripMenuItemTemplatePaste.Enabled = availablePaste;
            toolStripMenuItemTemplateDelete.Enabled = availableDelete;
            toolStripMenuItemTemplateSettings.Enabled = availableSettings;
        }

        /// <summary>
        /// Builds the preset folder menu, which only has Add New. The returned flag is
        /// CanAddPresetData, and the item is updated only when that is true.
        /// </summary>
        private bool UpdatePresetFolderContextMenu() {
            bool readOnly, belongingToOtherApp;
            if (mCurrentProject == null) {
                readOnly = true;
                belongingToOtherApp = false;
            } else {
                readOnly = mCurrentProject.ReadOnly;
                belongingToOtherApp = mCurrentProject.IsBelongingToOtherApp;
            }

            // A preset needs a template to be based on, so Add New stays disabled until the
            // project has at least one template; a null project counts as having none.
            bool templateExists = (mCurrentProject == null) ? false : (mCurrentProject.Templates.Count > 0);
            bool availableAddNew = templateExists && !readOnly && !belongingToOtherApp;

            bool availableAddNewView = CanAddPresetData;

            if (availableAddNewView) {
                toolStripMenuItemPresetFolderAddNew.Enabled = availableAddNew;
                toolStripMenuItemPresetFolderAddNew.Visible = availableAddNewView;
            }
            return availableAddNewView;
        }

        /// <summary>
        /// Builds the preset node menu. Open needs CurrentObject to be a ProjectPreset, and Delete
        /// needs write access only, so it can be enabled even when the current object is of another
        /// type.
        /// </summary>
        private void UpdatePresetContextMenu() {
            bool readOnly, belongingToOtherApp;
            if (mCurrentProject == null) {
                readOnly = true;
                belongingToOtherApp = false;
            } else {
                readOnly = mCurrentProject.ReadOnly;
                belongingToOtherApp = mCurrentProject.IsBelongingToOtherApp;
            }

            ProjectPreset preset = CurrentObject as ProjectPreset;

            bool availableOpen = preset != null;
            bool availableDelete = !readOnly && !belongingToOtherApp;

            toolStripMenuItemPresetOpen.Enabled = availableOpen;
            toolStripMenuItemPresetDelete.Enabled = availableDelete;
        }

        /// <summary>
        /// Builds the group folder menu. Both Add New items share one enabled flag, and the
        /// project's category support picks which of the two is visible.
        /// </summary>
        private void UpdateGroupFolderContextMenu() {
            bool readOnly, belongingToOtherApp, isCategorySupported;
            if (mCurrentProject == null) {
                readOnly = true;
                belongingToOtherApp = false;
                // With no project, category support counts as false, so the Add New Group item is
                // shown but disabled.
                isCategorySupported = false;
            } else {
                readOnly = mCurrentProject.ReadOnly;
                belongingToOtherApp = mCurrentProject.IsBelongingToOtherApp;
                isCategorySupported = mCurrentProject.IsCategorySupported;
            }

            bool available = !readOnly && !belongingToOtherApp;

            bool availablePaste = IsEnabledGroupFolderPaste;

            toolStripMenuItemGroupFolderAddNewGroup.Enabled = available;

            toolStripMenuItemGroupFolderAddNewFolder.Enabled = available;

            // Exactly one of the two Add New items is visible: groups when categories are not
            // supported, folders when they are.
            toolStripMenuItemGroupFolderAddNewGroup.Visible = !isCategorySupported;
            toolStripMenuItemGroupFolderAddNewFolder.Visible = isCategorySupported;

            toolStripMenuItemGroupFolderPaste.Enabled = availablePaste;
        }

        /// <summary>
        /// A template layout group offers only Copy here, and copying never needs write access, so
        /// it is always enabled.
        /// </summary>
        public void UpdateTemplateLayoutGroupContextMenu() {

            bool availableCopy = true;

            toolStripMenuItemTemplateGroupCopy.Enabled = availableCopy;
        }

        /// <summary>
        /// Builds the layout group menu. Add New, Cut and Delete need write access; Paste follows
        /// IsEnabledLayoutGroupPaste; Copy is always enabled.
        /// </summary>
        public void UpdateLayoutGroupContextMenu() {
            bool readOnly, belongingToOtherApp;
            if (mCurrentProject == null) {
                readOnly = true;
                belongingToOtherApp = false;
            } else {
                readOnly = mCurrentProject.ReadOnly;
                belongingToOtherApp = mCurrentProject.IsBelongingToOtherApp;
            }

            bool availableAddNew = !readOnly && !belongingToOtherApp;
            bool availableCut = !readOnly && !belongingToOtherApp;
            bool availableCopy = true;
            bool availablePaste = IsEnabledLayoutGroupPaste;
            bool availableDelete = !readOnly && !belongingToOtherApp;

            toolStripMenuItemLayoutGroupAddNew.Enabled = availableAddNew;
            toolStripMenuItemLayoutGroupCut.Enabled = availableCut;
            toolStripMenuItemLayoutGroupCopy.Enabled = availableCopy;
            toolStripMenuItemLayoutGroupPaste.Enabled = availablePaste;
            toolStripMenuItemLayoutGroupDelete.Enabled = availableDelete;
        }

        /// <summary>
        /// Builds the layout folder menu. Add New needs write access, and Paste depends only on
        /// IsEnabledLayoutFolderPaste, so it is not gated by the read-only checks here.
        /// </summary>
        private void UpdateLayoutFolderContextMenu() {
            bool readOnly, belongingToOtherApp;
            if (mCurrentProject == null) {
                readOnly = true;
                belongingToOtherApp = false;
            } else {
                readOnly = mCurrentProject.ReadOnly;
                belongingToOtherApp = mCurrentProject.IsBelongingToOtherApp;
            }

            bool available = !readOnly && !belongingToOtherApp;
            bool availablePaste = IsEnabledLayoutFolderPaste;

            toolStripMenuItemLayoutFolderAddNew.Enabled = available;
            toolStripMenuItemLayoutFolderPaste.Enabled = availablePaste;
        }

        /// <summary>
        /// Builds the menu for a plain layout node. Open and Settings need a selected
        /// ProjectLayout; Cut and Delete need write access; Copy is always enabled.
        /// </summary>
        public void UpdateLayoutContextMenu() {
            bool readOnly, belongingToOtherApp;
            if (mCurrentProject == null) {
                readOnly = true;
                belongingToOtherApp = false;
            } else {
                readOnly = mCurrentProject.ReadOnly;
                belongingToOtherApp = mCurrentProject.IsBelongingToOtherApp;
            }

            ProjectLayout layout = CurrentObject as ProjectLayout;
            // Templates and preset layouts are also matched by the ProjectLayout cast, but they
            // are excluded so that Open and Settings here stay disabled for them; their own menus
            // are built by UpdateTemplateContextMenu and UpdatePresetLayoutContextMenu.
            if (layout is ProjectTemplate || layout is ProjectPresetLayout) {
                layout = null;
            }
            bool availableOpen = layout != null;
            bool availableCut = !readOnly && !belongingToOtherApp;
            bool availablePaste = IsEnabledLayoutPaste;
            bool availableCopy = true;
            bool availableDelete = !readOnly && !belongingToOtherApp;
            bool availableSettings = (layout != null);

            toolStripMenuItemLayoutOpen.Enabled = availableOpen;
            toolStripMenuItemLayoutCut.Enabled = availableCut;
            toolStripMenuItemLayoutPaste.Enabled = availablePaste;
            toolStripMenuItemLayoutCopy.Enabled = availableCopy;
            toolStripMenuItemLayoutDelete.Enabled = availableDelete;
            toolStripMenuItemLayoutSettings.Enabled = availableSettings;
        }

        /// <summary>
        /// Builds the table folder menu with two kinds of Add New (plain and graphic tables) and
        /// Paste. Each Add New item's visibility comes from its own Can* property.
        /// </summary>
        public bool UpdateTableFolderContextMenu() {
            bool readOnly, belongingToOtherApp;
            if (mCurrentProject == null) {
                readOnly = true;
                belongingToOtherApp = false;
            } else {
                readOnly = mCurrentProject.ReadOnly;
                belongingToOtherApp = mCurrentProject.IsBelongingToOtherApp;
            }

            bool availableAddNewTable = !readOnly && !belongingToOtherApp;

            bool availableAddNewGraphicTable = !readOnly && !belongingToOtherApp;

            bool availablePaste = IsEnabledTableFolderPaste;

            bool availableAddNewTableView = CanAddTable;
            bool availableAddNewGraphicTableView = CanAddGraphicTable;
            // Paste is shown if either kind of table can be added; for example CanAddTable false
            // and CanAddGraphicTable true still shows Paste.
            bool availablePasteView = availableAddNewTableView || availableAddNewGraphicTableView;

            // When neither kind can be added the items are left as they were, and the method
            // returns false.
            if (availableAddNewTableView || availableAddNewGraphicTableView) {
                toolStripMenuItemTableFolderAddNewTable.Enabled = availableAddNewTable;
                toolStripMenuItemTableFolderAddNewTable.Visible = availableAddNewTableView;
                toolStripMenuItemTableFolderAddNewGraphicTable.Enabled = availableAddNewGraphicTable;
                toolStripMenuItemTableFolderAddNewGraphicTable.Visible = availableAddNewGraphicTableView;
                toolStripMenuItemTableFolderPaste.Enabled = availablePaste;
                toolStripMenuItemTableFolderPaste.Visible = availablePasteView;
            }
            return availableAddNewTableView || availableAddNewGraphicTableView || availablePasteView;
        }

        /// <summary>
        /// Builds the table node menu. Cut and Delete are shown only when tables can be added, and
        /// enabled only with write access; the Table Definition item has its own visibility and
        /// enable rules below.
        /// </summary>
        public void UpdateTableContextMenu() {
            bool readOnly, belongingToOtherApp;
            if (mCurrentProject == null) {
                readOnly = true;
                belongingToOtherApp = false;
            } else {
                readOnly = mCurrentProject.ReadOnly;
                belongingToOtherApp = mCurrentProject.IsBelongingToOtherApp;
            }

            ProjectTable table = CurrentObject as ProjectTable;

            bool availableOpen = (table != null);
            bool availableCut = !readOnly && !belongingToOtherApp;
            bool availableCopy = true;
            bool availableDelete = !readOnly && !belongingToOtherApp;

            bool availableAddNewTableView = CanAddTable;
            bool availableCutView = availableAddNewTableView;
            bool availableDeleteView = availableAddNewTableView;
            bool tableDefViewVisibility = false;
            // Starts enabled and is only narrowed when the table has input device information to
            // ask; with no table selected the item is hidden anyway.
            bool tableDefEnabled = true;
            if (table != null) {
                // The Table Definition item is shown only for the table whose number equals this
                // constant; for every other table number it is hidden.
                const int USER_TABLENO = 90;
                if (table.InputDeviceInfo != null) {
                    // The device's table information decides, per table number, whether the user
                    // definition may be edited; tables without InputDeviceInfo keep the enabled
                    // default.
                    tableDefEnabled = table.InputDeviceInfo.TableInfo.IsEnableUserTableDefinition(table.No);
                }
                tableDefViewVisibility = (table.No == USER_TABLENO);
            }

            toolStripMenuItemTableDefinition.Visible = tableDefViewVisibility;
            toolStripMenuItemTableDefinition.Enabled = tableDefEnabled;

            toolStripMenuItemTableOpen.Enabled = availableOpen;
            toolStripMenuItemTableCut.Visible = availableCutView;
            toolStripMenuItemTableCut.Enabled = availableCut;
            toolStripMenuItemTableCopy.Enabled = availableCopy;
            toolStripMenuItemTableDelete.Visible = availableDeleteView;
            toolStripMenuItemTableDelete.Enabled = availableDelete;
        }

        /// <summary>
        /// Builds the graphic folder menu. Add New needs write access, Paste follows
        /// IsEnabledGraphicFolderPaste, and CanAddGraphic decides whether both are shown and what
        /// is returned.
        /// </summary>
        public bool UpdateGraphicFolderContextMenu() {
            bool readOnly, belongingToOtherApp;
            if (mCurrentProject == null) {
                readOnly = true;
                belongingToOtherApp = false;
            } else {
                readOnly = mCurrentProject.ReadOnly;
                belongingToOtherApp = mCurrentProject.IsBelongingToOtherApp;
            }

            bool availableAddNew = !readOnly && !belongingToOtherApp;

            bool availablePaste = IsEnabledGraphicFolderPaste;

            bool availableAddNewView = CanAddGraphic;
            bool availablePasteView = availableAddNewView;

            if (availableAddNewView || availablePasteView) {
                toolStripMenuItemGraphicFolderAddNew.Enabled = availableAddNew;
                toolStripMenuItemGraphicFolderAddNew.Visible = availableAddNewView;
                toolStripMenuItemGraphicFolderPaste.Enabled = availablePaste;
                toolStripMenuItemGraphicFolderPaste.Visible = availablePasteView;
            }
            return availableAddNewView || availablePasteView;
        }

        /// <summary>
        /// Builds the graphic node menu. Open needs CurrentObject to be a ProjectGraphic; Cut and
        /// Delete need write access; Copy is always enabled.
        /// </summary>
        public void UpdateGraphicContextMenu() {
            bool readOnly, belongingToOtherApp;
            if (mCurrentProject == null) {
                readOnly = true;
                belongingToOtherApp = false;
            } else {
                readOnly = mCurrentProject.ReadOnly;
                belongingToOtherApp = mCurrentProject.IsBelongingToOtherApp;
            }

            ProjectGraphic graphic = CurrentObject as ProjectGraphic;

            bool availableOpen = graphic != null;
            bool availableCut = !readOnly && !belongingToOtherApp;
            bool availableCopy = true;
            bool availableDelete = !readOnly && !belongingToOtherApp;

            toolStripMenuItemGraphicOpen.Enabled = availableOpen;
            toolStripMenuItemGraphicCut.Enabled = availableCut;
            toolStripMenuItemGraphicCopy.Enabled = availableCopy;
            toolStripMenuItemGraphicDelete.Enabled = availableDelete;
        }

        /// <summary>
        /// Builds the external-character folder menu in the same way as the graphic folder, using
        /// CanAddExChar for visibility and IsEnabledExCharFolderPaste for Paste.
        /// </summary>
        public bool UpdateExCharFolderContextMenu() {
            bool readOnly, belongingToOtherApp;
            if (mCurrentProject == null) {
                readOnly = true;
                belongingToOtherApp = false;
            } else {
                readOnly = mCurrentProject.ReadOnly;
                belongingToOtherApp = mCurrentProject.IsBelongingToOtherApp;
            }

            bool availableAddNew = !readOnly && !belongingToOtherApp;

            bool availablePaste = IsEnabledExCharFolderPaste;

            bool availableAddNewView = CanAddExChar;
            bool availablePasteView = availableAddNewView;

            if (availableAddNewView || availablePasteView) {
                toolStripMenuItemExCharFolderAddNew.Visible = availableAddNewView;
                toolStripMenuItemExCharFolderAddNew.Enabled = availableAddNew;
                toolStripMenuItemExCharFolderPaste.Visible = availablePasteView;
                toolStripMenuItemExCharFolderPaste.Enabled = availablePaste;
            }
            return availableAddNewView || availablePasteView;
        }

        /// <summary>
        /// Builds the external-character node menu. Open needs a selected ProjectExChar, and Cut
        /// and Delete need write access.
        /// </summary>
        public void UpdateExCharContextMenu() {
            bool readOnly, belongingToOtherApp;
            if (mCurrentProject == null) {
                readOnly = true;
                belongingToOtherApp = false;
            } else {
                readOnly = mCurrentProject.ReadOnly;
                belongingToOtherApp = mCurrentProject.IsBelongingToOtherApp;
            }

            ProjectExChar excharId = CurrentObject as ProjectExChar;

            bool availableOpen = excharId != null;
            bool availableCut = !readOnly && !belongingToOtherApp;
            bool availableCopy = true;
            bool availableDelete = !readOnly && !belongingToOtherApp;

            toolStripMenuItemExCharOpen.Enabled = availableOpen;
            toolStripMenuItemExCharCut.Enabled = availableCut;
            toolStripMenuItemExCharCopy.Enabled = availableCopy;
            toolStripMenuItemExCharDelete.Enabled = availableDelete;
        }

        /// <summary>
        /// Builds the internal-data folder menu. Unlike the other folder menus, Paste here needs
        /// write access as well as IsEnabledInternalPaste, and a Delete item is added whose
        /// visibility follows the tree view.
        /// </summary>
        public bool UpdateInternalFolderContextMenu() {
            bool readOnly, belongingToOtherApp;
            if (mCurrentProject == null) {
                readOnly = true;
                belongingToOtherApp = false;
            } else {
                readOnly = mCurrentProject.ReadOnly;
                belongingToOtherApp = mCurrentProject.IsBelongingToOtherApp;
            }

            bool availableAddNewFolder = !readOnly && !belongingToOtherApp;
            bool availableAddFile = !readOnly && !belongingToOtherApp;

            bool availablePaste = !readOnly && !belongingToOtherApp && IsEnabledInternalPaste;
            bool availableDelete = !readOnly && !belongingToOtherApp;

            bool availableAddNewView = CanAddInternal;
            bool availablePasteView = availableAddNewView;
            // Delete is shown whenever the project tree is visible, so it can appear even when
            // CanAddInternal hides the add and paste items.
            bool availableDeleteView = projectTreeView.Visible;

            // Items are updated when either add or delete is to be shown; if both are false, the
            // earlier states remain and the method returns false.
            if (availableAddNewView || availableDeleteView) {
                toolStripMenuItemInternalFolderAddNewFolder.Visible = availableAddNewView;
                toolStripMenuItemInternalFolderAddNewFolder.Enabled = availableAddNewFolder;
                toolStripMenuItemInternalFolderAddFile.Visible = availableAddNewView;
                toolStripMenuItemInternalFolderAddFile.Enabled = availableAddFile;

                toolStripMenuItemInternalFolderPaste.Visible = availablePasteView;
                toolStripMenuItemInternalFolderPaste.Enabled = availablePaste;

                toolStripMenuItemInternalFolderDelete.Visible = availableDeleteView;
                toolStripMenuItemInternalFolderDelete.Enabled = availableDelete;
            }
            return availableAddNewView || availablePasteView || availableDeleteView;
        }

        /// <summary>
        /// Builds the internal-data node menu. It starts from the write-access flags and then
        /// narrows them by the type of the selected entries: files cannot receive new children or
        /// pasted items, and folders cannot be opened.
        /// </summary>
        public void UpdateInternalContextMenu() {
            bool readOnly, belongingToOtherApp;
            if (mCurrentProject == null) {
                readOnly = true;
                belongingToOtherApp = false;
            } else {
                readOnly = mCurrentProject.ReadOnly;
                belongingToOtherApp = mCurrentProject.IsBelongingToOtherApp;
            }

            ProjectInternal internalId = CurrentObject as ProjectInternal;

            bool availableOpen = internalId != null;
            bool availableAddNewFolder = !readOnly && !belongingToOtherApp;
            bool availableAddFile = !readOnly && !belongingToOtherApp;
            bool availableCut = !readOnly && !belongingToOtherApp;
            bool availableCopy = true;
            bool availablePaste = !readOnly && !belongingToOtherApp && IsEnabledInternalPaste;
            bool availableDelete = !readOnly && !belongingToOtherApp;

            // A single current ProjectInternal is checked directly; otherwise every selected
            // object is scanned, and any one file or folder in the selection is enough to disable
            // the matching items.
            if (internalId != null) {
                //対象のタイプがファイルのときには、一部の操作を無効にする
                if (internalId.IsTypeFile) {
                    availableAddNewFolder = false;
                    availableAddFile = false;
                    availablePaste = false;
                }
                //対象のタイプがフォルダのときには、一部の操作を無効にする
                if (internalId.IsTypeFolder) {
                    availableOpen = false;
                }
            } else {
                //複数選択のときにも、各アイテムの情報から、最善の有効/無効情報を編集する。
                foreach (object selectedItem in SelectedObjects) {
                    // Non-internal objects in a mixed selection are ignored and do not change any
                    // flag.
                    if (selectedItem is ProjectInternal) {
                        //対象のタイプがファイルのときには、一部の操作を無効にする
                        if (((ProjectInternal)selectedItem).IsTypeFile) {
                            availableAddNewFolder = false;
                            availableAddFile = false;
                            availablePaste = false;
                        }
                        //対象のタイプがフォルダのときには、一部の操作を無効にする
                        if (((ProjectInternal)selectedItem).IsTypeFolder) {
                            availableOpen = false;
                        }
                    }
                }
            }

            toolStripMenuItemInternalOpen.Enabled = availableOpen;
            toolStripMenuItemInternalAddNewFolder.Enabled = availableAddNewFolder;
            toolStripMenuItemInternalAddFile.Enabled = availableAddFile;
            toolStripMenuItemInternalCut.Enabled = availableCut;
            toolStripMenuItemInternalCopy.Enabled = availableCopy;
            toolStripMenuItemInternalPaste.Enabled = availablePaste;
            toolStripMenuItemInternalDelete.Enabled = availableDelete;
        }
        #endregion

        /// <summary>
        /// Refreshes after a change to one target. Only the tree nodes for target are updated,
        /// while each visible list view gets the whole current project again. The count label and
        /// move buttons are then rebuilt, and the wait cursor is restored in finally even on error.
        /// </summary>
        public void UpdateProjectTreeView(object target) {
            Cursor currentCursor = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;
            try {
                //ビジー状態ならば、離散的にリフレッシュを実行しない(スループットの向上)
                if (VisibleProjectView == null) {
                    // With no visible project view, mVisibleUpdateView is set to true; the rest of
                    // the refresh below still runs.
                    mVisibleUpdateView = true;
                }
                if (projectTreeView.Visible) {
                    // Only the nodes tied to target are refreshed, rather than reassigning the
                    // whole project to the tree as UpdateView does.
                    projectTreeView.UpdateTargetTreeNodes(target);
                }
                //選択した項目の一覧情報を更新する
                if (categoryListView.Visible) {
                    // Assigning Project refreshes each list view; hidden views are skipped and are
                    // not updated by this call.
                    categoryListView.Project = mCurrentProject;
                }
                if (presetLayoutListView.Visible) {
                    presetLayoutListView.Project = mCurrentProject;
                }
                if (templateListView.Visible) {
                    templateListView.Project = mCurrentProject;
                }
                if (presetDataListView.Visible) {
                    presetDataListView.Project = mCurrentProject;
                }
                if (layoutListView.Visible) {
                    layoutListView.Project = mCurrentProject;
                }
                if (tableListView.Visible) {
                    tableListView.Project = mCurrentProject;
                }
                if (graphicListView.Visible) {
                    graphicListView.Project = mCurrentProject;
                }
                if (exCharListView.Visible) {
                    exCharListView.Project = mCurrentProject;
                }
                if (internalListView.Visible) {
                    internalListView.Project = mCurrentProject;
                }

                //合計ラベルを更新
                if (mCurrentProject == null) {
                    // With no project the count label is cleared and both move buttons are
                    // disabled, since there is nothing to count or reorder.
                    toolStripLabelLayoutCount.Image = null;
                    toolStripLabelLayoutCount.Text = string.Empty;

                    toolStripButtonMoveUp.Enabled = false;
                    toolStripButtonMoveDown.Enabled = false;
                } else {
                    UpdateCategoryMoveButtonEnabled();

                    int layoutCountMax;
                    int layoutCount;
                    // Preset-table projects count preset layouts against the preset format limit;
                    // other projects count layouts against the print format limit.
                    if (mCurrentProject.IsPresetTableProject) {
                        layoutCountMax = mCurrentProject.InputDeviceInfo.FormatInfo.PresetFormatEntryMax;
                        layoutCount = mCurrentProject.PresetLayouts.Count;
                    } else {
                        layoutCountMax = mCurrentProject.InputDeviceInfo.FormatInfo.PrintFormatEntryMax;
                        layoutCount = mCurrentProject.Layouts.Count;
                    }
                    // Invariant culture keeps the number formatting independent of the user's
                    // locale; the status text gets the current count and then the maximum.
                    toolStripLabelLayoutCount.Text = string.Format(CultureInfo.InvariantCulture, Strings.LayoutCountStatus, layoutCount, layoutCountMax);

                    //エラー発生時には、アイコンを変更して警告する
                    Image countErrorImage;
                    // Exceeding the device limit switches the label to a warning icon; for example
                    // 12 layouts against a maximum of 10 shows it, while 10 of 10 does not.
                    if (layoutCount > layoutCountMax) {
                        countErrorImage = SystemIcons.Exclamation.ToBitmap();
                    } else {
                        countErrorImage = null;
                    }
                    // The references are compared, so a label already without an image is not
                    // reassigned null, while a freshly made bitmap never matches the old image and
                    // is always assigned.
                    if (toolStripLabelLayoutCount.Image != countErrorImage) {
                        toolStripLabelLayoutCount.Image = countErrorImage;
                    }
                }
                //操作項目を更新する
                UpdateViewList();
            } catch (Exception ex) {
                // On failure the count label is blanked so no partial status remains before the
                // exception propagates to the caller.
                toolStripLabelLayoutCount.Image = null;
                toolStripLabelLayoutCount.Text = string.Empty;
                throw ex;
            } finally {
                Cursor.Current = currentCursor;
            }
        }

        /// <summary>
        /// Full refresh of the window: every visible view gets the current project, both breadcrumb
        /// tool strips are rebuilt, and the category filter button and layout count label are
        /// updated before UpdateViewList runs. The wait cursor is shown meanwhile and restored in
        /// finally, including on the early return.
        /// </summary>
        public void UpdateView() {
            Cursor currentCursor = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;
            try {
                //ビジー状態ならば、離散的にリフレッシュを実行しない(スループットの向上)
                if (VisibleProjectView == null) {
                    // Same flag handling as UpdateProjectTreeView when no project view is visible;
                    // the refresh still continues.
                    mVisibleUpdateView = true;
                }

                // A negative CategoryRecursiveCount is handled as the project not using
                // categories, so a visible category list is left: its selection is cleared, the
                // view type switches back to the project view, and the rest of this refresh is
                // skipped.
                if (mCurrentProject != null && categoryListView.Visible && mCurrentProject.CategoryRecursiveCount < 0) {
                    categoryListView.SelectedCategory = null;
                    ViewType = ProjectViewTypes.Project;
                    return;
                }

                //選択した項目の一覧情報を更新する
                if (projectTreeView.Visible) {
                    // Unlike UpdateProjectTreeView, the whole project is assigned to the tree
                    // here, not just the nodes of one target.
                    projectTreeView.Project = mCurrentProject;
                }

                if (categoryListView.Visible) {
                    categoryListView.Project = mCurrentProject;
                }

                if (presetLayoutListView.Visible) {
                    presetLayoutListView.Project = mCurrentProject;
                }
                if (templateListView.Visible) {
                    templateListView.Project = mCurrentProject;
                }

                if (presetDataListView.Visible) {
                    presetDataListView.Project = mCurrentProject;
                }

                if (layoutListView.Visible) {
                    layoutListView.Project = mCurrentProject;
                }

                if (tableListView.Visible) {
                    tableListView.Project = mCurrentProject;
                }

                if (graphicListView.Visible) {
                    graphicListView.Project = mCurrentProject;
                }

                if (exCharListView.Visible) {
                    exCharListView.Project = mCurrentProject;
                }

                if (internalListView.Visible) {
                    internalListView.Project = mCurrentProject;
                }

                //パンくずツールバー更新
                if (toolStripCategory.Visible) {
                    if (categoryListView.Visible) {
                        // The list holds the selected category's ancestors followed by the
                        // category itself, so index 0 is the top-level category and index 1 is the
                        // next level down.
                        List<ProjectCategory> breadcrumbCategories = new List<ProjectCategory>();

                        ProjectCategory category = categoryListView.SelectedCategory;
                        if (category != null) {
                            IList<ProjectCategory> ancestors = category.Ancestors;
                            breadcrumbCategories.AddRange(ancestors);
                            breadcrumbCategories.Add(category);
                        }

                        // The large button always shows; it gets ": name" of the top-level
                        // category when there is one.
                        string largebreadcrub = mBreadcrumbLargeText;
                        if (breadcrumbCategories.Count > 0) {
                            largebreadcrub += ": " + breadcrumbCategories[0].Name;
                        }
                        toolStripButtonBreadcrumbLarge.Text = largebreadcrub;
                        toolStripButtonBreadcrumbLarge.Visible = true;
                        // Example: ancestors [A] with B selected gives [A, B], so the large button
                        // reads large text ": A", the middle reads middle text ": B", and the
                        // small button shows plain small text; with only [A] the middle button
                        // shows without a suffix and the small one is hidden.
                        if (breadcrumbCategories.Count > 0) {
                            string middlebreadcrub = mBreadcrumbMiddleText;
                            if (breadcrumbCategories.Count > 1) {
                                middlebreadcrub += ": " + breadcrumbCategories[1].Name;
                            }
                            toolStripLabelBreadcrumbSeparator1.Visible = true;
                            toolStripButtonBreadcrumbMiddle.Text = middlebreadcrub;
                            toolStripButtonBreadcrumbMiddle.Visible = true;
                        } else {
                            toolStripLabelBreadcrumbSeparator1.Visible = false;
                            toolStripButtonBreadcrumbMiddle.Visible = false;
                        }
                        // The small level and its separator appear only when at least two levels
                        // exist, and the small button never gets a name suffix.
                        if (breadcrumbCategories.Count > 1) {
                            string smallbreadcrub = mBreadcrumbSmallText;
                            toolStripLabelBreadcrumbSeparator2.Visible = true;
                            toolStripButtonBreadcrumbSmall.Text = smallbreadcrub;
                            toolStripButtonBreadcrumbSmall.Visible = true;
                        } else {
                            toolStripLabelBreadcrumbSeparator2.Visible = false;
                            toolStripButtonBreadcrumbSmall.Visible = false;
                        }
                    }
                }

                if (toolStripInternal.Visible) {
                    if (internalListView.Visible) {
                        //パンくずツールバー更新
                        toolStripInternal.Items.Clear();

                        // Clearing and rebuilding on each refresh keeps the internal breadcrumb in
                        // step with the selected entry.
                        ProjectInternal internalData = internalListView.SelectedInternal;

                        //フォルダ階層
                        internalData = internalListView.SelectedInternal;
                        // Walks from the selected entry up through Parent and inserts each button
                        // at index 0, so the strip ends up root-first; for C inside B inside A the
                        // order is A, B, C.
                        while (internalData != null) {
                            ToolStripButton button = new ToolStripButton(
                                internalData.FileName + " >",
                                null,
                                new EventHandler(toolStripButtonInternalRootPath_Click));
                            // The Tag carries the entry the button stands for, which the shared
                            // click handler can read back.
                            button.Tag = internalData;
                            toolStripInternal.Items.Insert(0, button);
                            internalData = internalData.Parent;
                        }

                        //ルート
                        ToolStripButton buttonRoot = new ToolStripButton(
                            toolStripMenuItemInternalView.Text + " >",
                            null,
                            new EventHandler(toolStripButtonInternalRootPath_Click));
                        // A null Tag marks the root button, which is inserted last at index 0 so
                        // it sits leftmost before every folder button.
                        buttonRoot.Tag = null;
                        toolStripInternal.Items.Insert(0, buttonRoot);
                    }
                }

                //カテゴリ利用時には、フィルターも利用可能とする。
                bool availableCategoryFilter;
                if (layoutListView.Visible) {
                    // The category filter is offered only with the layout list visible and a
                    // project that uses categories, meaning a non-negative recursive count.
                    availableCategoryFilter = mCurrentProject != null && mCurrentProject.CategoryRecursiveCount >= 0;
                } else {
                    availableCategoryFilter = false;
                }
                toolStripButtonCategoryFilter.Visible = availableCategoryFilter;
                if (availableCategoryFilter) {
                    // A filter counts as on only when it exists and holds at least one entry; the
                    // checked state and on/off image both follow that one flag.
                    bool filterEnabled = layoutListView.CategoryFilter != null && layoutListView.CategoryFilter.Count > 0;
                    toolStripButtonCategoryFilter.Checked = filterEnabled;
                    if (filterEnabled) {
                        toolStripButtonCategoryFilter.Image = Properties.Resources.FilterOn;
                    } else {
                        toolStripButtonCategoryFilter.Image = Properties.Resources.FilterOff;
                    }
                }

                //合計ラベルを更新
                if (mCurrentProject == null) {
                    // The count label and move buttons are handled here exactly as in
                    // UpdateProjectTreeView.
                    toolStripLabelLayoutCount.Image = null;
                    toolStripLabelLayoutCount.Text = string.Empty;

                    toolStripButtonMoveUp.Enabled = false;
                    toolStripButtonMoveDown.Enabled = false;
                } else {
                    UpdateCategoryMoveButtonEnabled();

                    int layoutCountMax;
                    int layoutCount;
                    // Same choice of count and limit as in UpdateProjectTreeView: preset layouts
                    // against the preset limit, otherwise layouts against the print limit.
                    if (mCurrentProject.IsPresetTableProject) {
                        layoutCountMax = mCurrentProject.InputDeviceInfo.FormatInfo.PresetFormatEntryMax;
                        layoutCount = mCurrentProject.PresetLayouts.Count;
                    } else {
                        layoutCountMax = mCurrentProject.InputDeviceInfo.FormatInfo.PrintFormatEntryMax;
                        layoutCount = mCurrentProject.Layouts.Count;
                    }
                    toolStripLabelLayoutCount.Text = string.Format(CultureInfo.InvariantCulture, Strings.LayoutCountStatus, layoutCount, layoutCountMax);

                    //エラー発生時には、アイコンを変更して警告する
                    Image countErrorImage;
                    // Over the limit, for example 11 of 10, the label gets the exclamation icon as
                    // a warning; at or under the limit the image is removed.
                    if (layoutCount > layoutCountMax) {
                        countErrorImage = SystemIcons.Exclamation.ToBitmap();
                    } else {
                        countErrorImage = null;
                    }
                    if (toolStripLabelLayoutCount.Image != countErrorImage) {
                        toolStripLabelLayoutCount.Image = countErrorImage;
                    }
                }
                //操作項目を更新する
                UpdateViewList();
            } catch (Exception ex) {
                // Blanks the count label on failure before the exception propagates; the finally
                // block still restores the cursor.
                toolStripLabelLayoutCount.Image = null;
                toolStripLabelLayoutCount.Text = string.Empty;
                throw ex;
            } finally {
                Cursor.Current = currentCursor;
            }
        }
    }
}
