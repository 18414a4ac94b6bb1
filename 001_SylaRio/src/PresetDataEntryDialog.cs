/*
 * Hosts a dialog for entering and editing the data rows of a project preset, bound to a chosen
 * template, shown either as a grid list or as one record per page. The constructors all call
 * Initialize, which fills the template list, builds an empty DataSet and loads the preset data;
 * the Load handler then shows read-only, other-application, version and error-correction warnings
 * before pushing the data into the grid. The first table in that DataSet is the shared state:
 * CurrentView, RecordCount and the closing checks all read it, and the PresetDataTable setter
 * swaps it while keeping its RowDeleting handler, cached view and per-row heights in step. Closing
 * runs a fixed sequence: finish any cell edit, save display status, then decide between saving,
 * discarding and cancelling. FormClosed then drops the table and any cached layout references.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Collections.Generic;
using System.Data;
using SylaRio.Language;
using DalleTro;
using DalleTro.Elements;
using DalleTro.Finder;
using System.Globalization;
using DalleTro.Projects;
using SylaRio.Events;
using DalleTro.PrinterInfos;

using System.IO.IsolatedStorage;

namespace SylaRio
{
    public partial class PresetDataEntryDialog : Form, ISearchReplace
    {
        /// <summary>
        /// Default width in pixels for the layout name column, the base that later column setup can
        /// fall back to; ScaleControl multiplies this and the four widths below by the horizontal
        /// scale factor, so at 1.25 scaling each 120 becomes 150.
        /// </summary>
        private int mDefaultLayoutNameColumnWidth = 120;

        private int mDefaultSearchNameColumnWidth = 120;

        private int mDefaultCategoryLargeColumnWidth = 120;

        private int mDefaultCategoryMiddleColumnWidth = 120;

        private int mDefaultCategorySmallColumnWidth = 120;

        /// <summary>
        /// Forwards subscriptions to a private handler field rather than using a field-like event,
        /// so the dialog decides itself when and how the close-layout request is raised.
        /// </summary>
        public event EventHandler<CloseLayoutFormEventArgs> CloseLayoutFormRequest
        {
            add { this.mCloseLayoutFormRequestHandler += value; }
            remove { this.mCloseLayoutFormRequestHandler -= value; }
        }

        /// <summary>
        /// Opens the dialog with no template and no preset, so Initialize leaves the template combo
        /// box enabled for the user to choose one.
        /// </summary>
        public PresetDataEntryDialog(DalleTro.Projects.Project project, IProgress progress)
        {
            this.Initialize(project, null, null);
            this.mProgress = progress;
            this.mImeMode = System.Windows.Forms.ImeMode.Off;
            this.mGridSortOrder = System.Windows.Forms.SortOrder.None;
            // Initialize runs before this dictionary exists, which is why the PresetDataTable
            // setter checks mUserRowHeights for null before clearing it.
            this.mUserRowHeights = new Dictionary<DataRow, int>();
        }

        /// <summary>
        /// Opens the dialog for a given template; Initialize then locks the template combo box on
        /// that template and enables the search button.
        /// </summary>
        public PresetDataEntryDialog(DalleTro.Projects.Project project, DalleTro.Projects.ProjectTemplate template, IProgress progress)
        {
            this.Initialize(project, template, null);
            this.mProgress = progress;
            this.mImeMode = System.Windows.Forms.ImeMode.Off;
            this.mGridSortOrder = System.Windows.Forms.SortOrder.None;
            this.mUserRowHeights = new Dictionary<DataRow, int>();
        }

        /// <summary>
        /// Opens the dialog for a given template and preset; the preset supplies the layout preset
        /// that RecordCountMax, ContainerMasterStrings and the closing logic depend on.
        /// </summary>
        public PresetDataEntryDialog(DalleTro.Projects.Project project, DalleTro.Projects.ProjectTemplate template, DalleTro.Projects.ProjectPreset preset, IProgress progress)
        {
            this.Initialize(project, template, preset);
            this.mProgress = progress;
            this.mImeMode = System.Windows.Forms.ImeMode.Off;
            this.mGridSortOrder = System.Windows.Forms.SortOrder.None;
            this.mUserRowHeights = new Dictionary<DataRow, int>();
        }

        /// <summary>
        /// Exposes the caption of the output check box so callers can set its text without reaching
        /// into the control.
        /// </summary>
        public String DataOutputTitle
        {
            get { return this.checkBoxCommandOutput.Text; }
            set { this.checkBoxCommandOutput.Text = value; }
        }

        /// <summary>
        /// Builds the layout view lazily on first read and caches it; it stays null while there is
        /// no preset table, and the PresetDataTable setter resets it so the next read rebuilds it
        /// for the new table.
        /// </summary>
        protected DataView CurrentView
        {
            get
            {
                if (this.mCurrentView == null)
                {
                    DataTable dt = this.PresetDataTable;
                    if (dt != null)
                    {
                        this.mCurrentView = this.GetLayoutView(dt);
                    }
                }
                return this.mCurrentView;
            }
        }

        /// <summary>
        /// Reads the mode from the two toolbar toggle buttons; the setter keeps the pair mutually
        /// exclusive, stores the choice in user settings and enables searching only in List mode.
        /// </summary>
        public PresetInputModes InputMode
        {
            get
            {
                PresetInputModes value;
                if (this.toolStripButtonList.Checked)
                {
                    value = PresetInputModes.List;
                }
                else if (this.toolStripButtonPage.Checked)
                {
                    value = PresetInputModes.Page;
                }
                else
                {
                    // Neither button is checked yet, so the getter falls back to the saved setting
                    // and checks the matching button; this read therefore changes UI state, and
                    // any value other than Page is treated as List.
                    value = Properties.Settings.Default.PresetInputMode;
                    switch (value)
                    {
                        case PresetInputModes.Page:
                            this.toolStripButtonPage.Checked = true;
                            break;
                        case PresetInputModes.List:
                        default:
                            this.toolStripButtonList.Checked = true;
                            break;
                    }
                }
                return value;
            }
            set
            {
                switch (value)
                {
                    case PresetInputModes.Page:
                        this.toolStripButtonList.Checked = false;
                        this.toolStripButtonPage.Checked = true;
                        break;
                    case PresetInputModes.List:
                    default:
                        this.toolStripButtonList.Checked = true;
                        this.toolStripButtonPage.Checked = false;
                        break;
                }
                // Persisting here means the next dialog opens in the same mode through the
                // fallback branch of the getter.
                Properties.Settings.Default.PresetInputMode = value;

                if (this.mSearchWindow != null)
                {
                    // Search and replace works on the grid, so it is switched off while a single
                    // record is shown in Page mode.
                    this.mSearchWindow.SearchEnabled = (value == PresetInputModes.List);
                }
            }
        }

        /// <summary>
        /// The preset data always lives in the first table of mDataSetPreset; the getter returns
        /// null when the data set or that table is absent.
        /// </summary>
        protected DataTable PresetDataTable
        {
            get
            {
                if (this.mDataSetPreset == null)
                {
                    return null;
                }
                if (this.mDataSetPreset.Tables.Count > 0)
                {
                    return this.mDataSetPreset.Tables[0];
                }
                return null;
            }
            set
            {
                // The setter assumes mDataSetPreset exists, which Initialize guarantees before
                // InitializePresetData can assign a table.
                DataTableCollection tables = this.mDataSetPreset.Tables;
                foreach (DataTable dtr in tables)
                {
                    // Unhooks RowDeleting from every old table before clearing, so a discarded
                    // table can no longer call back into this dialog.
                    dtr.RowDeleting -= new DataRowChangeEventHandler(this.PresetDataTable_RowDeleting);
                }
                tables.Clear();
                if (value != null)
                {
                    tables.Add(value);
                    value.RowDeleting += new DataRowChangeEventHandler(this.PresetDataTable_RowDeleting);
                }
                // The cached view and the user row heights are keyed to the old table's rows, so
                // both are invalidated whenever the table is replaced, including when it is set to
                // null on close.
                this.mCurrentView = null;
                if (this.mUserRowHeights != null)
                {
                    this.mUserRowHeights.Clear();
                }
            }
        }

        /// <summary>
        /// Counts the live rows of the preset table, ignoring deleted rows and any filter, then
        /// adds rows that the view bound to the current mode holds beyond a fresh layout view.
        /// </summary>
        protected int RecordCount
        {
            get
            {
                DataTable dt = this.PresetDataTable;
                if (dt == null)
                {
                    return 0;
                }
                DataView dv = new DataView(dt);
                dv.RowStateFilter = DataViewRowState.CurrentRows;
                dv.RowFilter = String.Empty;
                int count = dv.Count;
                DataView dc = null;
                // Picks the view that is actually bound: the grid's data source in List mode, the
                // binding source in Page mode; if neither is a DataView the plain row count is
                // returned.
                switch (this.InputMode)
                {
                    case PresetInputModes.List:
                        dc = dataGridViewPresetData.DataSource as DataView;
                        break;
                    case PresetInputModes.Page:
                        dc = this.bindingSource.DataSource as DataView;
                        break;
                }
                if (dc == null)
                {
                    return count;
                }
                // A fresh layout view is built here for comparison, not the cached CurrentView.
                // With 10 live rows, a bound view of 11 and a fresh view of 10, the result is 10 +
                // 1 = 11; a negative difference is ignored, so the count never drops below the
                // live rows.
                DataView d = this.GetLayoutView(dt);
                int filterCount = dc.Count - d.Count;
                if (filterCount > 0)
                {
                    count += filterCount;
                }
                return count;
            }
        }

        /// <summary>
        /// Returns the maximum number of entries the print format allows, or -1 when there is no
        /// layout preset, finder or input device to ask.
        /// </summary>
        protected int RecordCountMax
        {
            get
            {
                ProjectItemFinder finder = (this.mLayoutPreset == null ? null : this.mLayoutPreset.ProjectFinder);
                InputDeviceInfo inputDevice = (finder == null ? null : finder.InputDeviceInfo);
                int entryMaxCount = (inputDevice == null ? -1 : inputDevice.FormatInfo.PrintFormatEntryMax);
                return entryMaxCount;
            }
        }

        /// <summary>
        /// Lazily builds a cache that maps registration numbers to display strings from the string
        /// container table of the layout preset's finder.
        /// </summary>
        protected Dictionary<int, String> ContainerMasterStrings
        {
            get
            {
                if (this.mContainerMasterStrings == null)
                {
                    // The dictionary is created before the lookups, so when there is no layout
                    // preset, finder or table, the result is an empty cache rather than null, and
                    // it is not rebuilt on later reads.
                    this.mContainerMasterStrings = new Dictionary<int, string>();
                    ProjectItemFinder finder = (this.mLayoutPreset == null ? null : this.mLayoutPreset.ProjectFinder);
                    Table table = (finder == null ? null : finder.GetTable((int)TableSummaryTables.StringContainer));
                    if (table != null)
                    {
                        StringTable sTable = table as StringTable;

                        Dictionary<int, DalleTro.Elements.StringTableRecord> records = sTable.GetRecords();
                        foreach (int id in records.Keys)
                        {
                            // Skips null records, records without data and records with
                            // registration number 0, so only registered, non-empty strings appear.
                            if (records[id] != null
                                && records[id].Data != null
                                && records[id].Data.Length > 0
                                && records[id].RegistrationNo != 0)
                            {
                                // When two records share a registration number, the first one
                                // enumerated is kept and later ones are ignored instead of making
                                // Add throw.
                                if (!mContainerMasterStrings.ContainsKey(records[id].RegistrationNo))
                                {
                                    mContainerMasterStrings.Add(records[id].RegistrationNo, records[id].RegistrationNoAndDataString(0));
                                }
                            }
                        }
                    }
                }
                return this.mContainerMasterStrings;
            }
        }

        /// <summary>
        /// Extends the framework scaling so that grid widths, which are not scaled automatically,
        /// follow the form's DPI or font scale; the step runs only when child scaling is on and the
        /// width is part of the scaled bounds.
        /// </summary>
        protected override void ScaleControl(SizeF factor, BoundsSpecified specified)
        {
            base.ScaleControl(factor, specified);
            if (this.ScaleChildren && (specified & BoundsSpecified.Width) == BoundsSpecified.Width)
            {
                // Each width is cast to int after multiplying, so fractions are truncated: 120 at
                // a factor of 1.3 gives 156, and 75 at 1.5 gives 112.
                dataGridViewPresetData.RowHeadersWidth = (int)(dataGridViewPresetData.RowHeadersWidth * factor.Width);
                this.mDefaultLayoutNameColumnWidth = (int)(this.mDefaultLayoutNameColumnWidth * factor.Width);
                this.mDefaultSearchNameColumnWidth = (int)(this.mDefaultSearchNameColumnWidth * factor.Width);
                this.mDefaultCategoryLargeColumnWidth = (int)(this.mDefaultCategoryLargeColumnWidth * factor.Width);
                this.mDefaultCategoryMiddleColumnWidth = (int)(this.mDefaultCategoryMiddleColumnWidth * factor.Width);
                this.mDefaultCategorySmallColumnWidth = (int)(this.mDefaultCategorySmallColumnWidth * factor.Width);
                foreach (DataGridViewColumn column in dataGridViewPresetData.Columns)
                {
                    // Only fixed-width columns are scaled: those with mode None, or NotSet while
                    // the grid itself does not auto-size; auto-sized columns get their width from
                    // their content and would fight a manual change.
                    if (column.AutoSizeMode == DataGridViewAutoSizeColumnMode.None
                        || (column.AutoSizeMode == DataGridViewAutoSizeColumnMode.NotSet
                            && dataGridViewPresetData.AutoSizeColumnsMode == DataGridViewAutoSizeColumnsMode.None))
                    {
                        column.Width = (int)(column.Width * factor.Width);
                    }
                }
            }
        }

        /// <summary>
        /// Makes sure a template's layout is saved before its preset data is edited; returns true
        /// when editing may go on and false when the user cancels, the template cannot be written
        /// or saving fails.
        /// </summary>
        public static bool SaveTemplate(DalleTro.Projects.Project project, DalleTro.Projects.ProjectTemplate template, DalleTro.IProgress progress)
        {
                DalleTro.Elements.Layout layout = template.LayoutReference;
                if (layout == null)
                {
                    // No loaded layout and an unchanged layout in an already saved project both
                    // mean there is nothing to save, so the method returns true without asking.
                    return true;
                }
                if (!layout.IsChanged && project.IsSaved)
                {
                    return true;
                }
                DialogResult dr = MessageBox.Show(MessageString.SaveTemplateToEditPresetData, Properties.Settings.Default.ApplicationTitle,
                        MessageBoxButtons.OKCancel, MessageBoxIcon.Question);
                if (dr == DialogResult.OK)
                {
                                          // A template owned by another application or marked
                                          // read-only cannot be saved here; the user is warned and
                                          // false is returned.
                                          if (template.IsBelongingToOtherApp)
                        {
                            PathUtils pathUtils = PathUtils.GetInstanceForProject(template.ProjectFinder.Project);
                            String other = Properties.Settings.GetApplicationTitle(pathUtils.ToolType, pathUtils.Edition, Properties.Settings.Default.InstalledForJapan);
                            String message = String.Format(CultureInfo.InvariantCulture, MessageString.ProjectBelongingToOtherAppWarning, other);
                            MessageBox.Show(message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK,
                                MessageBoxIcon.Warning);
                            return false;
                        }
                        if (template.ReadOnly)
                        {
                            MessageBox.Show(MessageString.FileReadOnlyWarning, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK,
                                MessageBoxIcon.Warning);
                            return false;
                        }
                    // A saved project only needs the layout written; an unsaved project must be
                    // saved as a whole first, after a second confirmation.
                    if (project.IsSaved)
                    {
                        project.SaveLayout(template, true);
                    }
                    else
                    {
                        DialogResult dr2 = MessageBox.Show(MessageString.SaveProjectForLayoutFile, Properties.Settings.Default.ApplicationTitle,
                                MessageBoxButtons.OKCancel, MessageBoxIcon.Question);
                        if (dr2 == DialogResult.OK)
                        {
                            // Any nonzero result from SaveAll is treated as failure, and false
                            // stops the caller from opening the data entry.
                            int result = SavingProjectHelper.SaveAll(project, Project.SaveProjectType.Normal, progress);
                            if (result != 0)
                            {
                                return false;
                            }
                        }
                        else
                        {
                            return false;
                        }
                    }
                }
                else
                {
                    return false;
                }
            return true;
        }

        /// <summary>
        /// Shared setup for all constructors. InitializeComponent must come first so the combo box
        /// and buttons exist, and InitializePresetData must come last because it relies on the data
        /// set, project and preset set up here.
        /// </summary>
        private void Initialize(DalleTro.Projects.Project project, DalleTro.Projects.ProjectTemplate template, ProjectPreset preset)
        {
            this.InitializeComponent();
            this.InitializeWindowPosition();

            this.mProject = project;
            if (preset == null)
            {
                this.mLayoutPreset = null;
            }
            else
            {
                // The layout preset is taken from the project preset once and kept; without a
                // preset the dialog has no layout preset, and closing then returns No without
                // saving.
                this.mLayoutPreset = preset.GetLayoutPreset();
            }
            this.mProjectPreset = preset;

            this.mDataSetPreset = new DataSet();
            // The invariant locale keeps sorting, filtering and formatting of the preset data
            // independent of the user's regional settings.
            this.mDataSetPreset.Locale = CultureInfo.InvariantCulture;
            this.comboBoxTemplate.Items.Clear();
            foreach (DalleTro.Projects.ProjectTemplate pt in project.Templates)
            {
                this.comboBoxTemplate.Items.Add(pt);
            }
            // A null template leaves nothing selected; the combo box is then enabled so the user
            // can pick one, and it is locked once a template was passed in.
            this.comboBoxTemplate.SelectedItem = template;
            this.comboBoxTemplate.Enabled = (template == null);

            this.buttonTemplate.Enabled = false;

            // Searching needs a template to define the columns, so the search button starts
            // disabled when none was given.
            this.buttonSearch.Enabled = (template == null ? false : true);
            this.InitializePresetData(template);
        }

        /// <summary>
        /// The template is whatever the combo box currently holds, so this reflects a user's later
        /// choice as well as the one passed in.
        /// </summary>
        public DalleTro.Projects.ProjectTemplate CurrentTemplate
        {
            get
            {
                return this.comboBoxTemplate.SelectedItem as ProjectTemplate;
            }
        }

        /// <summary>
        /// Prefix for the window caption; with a preset named Shelf the Load handler turns a
        /// caption of Data into Shelf - Data, and without a preset the caption is unchanged.
        /// </summary>
        public string PresetTitle
        {
            get
            {
                if (this.mProjectPreset == null)
                {
                    return String.Empty;
                }
                else
                {
                    return this.mProjectPreset.Name + " - ";
                }
            }
        }

        /// <summary>
        /// Editing commands need both a template and at least one selected grid row.
        /// </summary>
        private bool IsEnabledEdit
        {
            get
            {
                return (this.CurrentTemplate == null ? false : this.dataGridViewPresetData.SelectedRowsCount > 0);
            }
        }

        /// <summary>
        /// Cut is offered only in List mode, where whole rows can be selected; Page mode always
        /// returns false, and Delete reuses this rule.
        /// </summary>
        private bool IsEnabledCut
        {
            get
            {
                switch (this.InputMode)
                {
                    case PresetInputModes.List:
                        return this.IsEnabledEdit;
                    case PresetInputModes.Page:
                    default:
                        return false;
                }
            }
        }

        /// <summary>
        /// Unlike Cut, Copy also works in Page mode, where it only needs a template because the
        /// current record is the implied selection.
        /// </summary>
        private bool IsEnabledCopy
        {
            get
            {
                switch (this.InputMode)
                {
                    case PresetInputModes.List:
                        return this.IsEnabledEdit;
                    case PresetInputModes.Page:
                        return (this.CurrentTemplate == null ? false : true);
                    default:
                        return false;
                }
            }
        }

        /// <summary>
        /// Reads the clipboard each time it is evaluated, so paste is enabled only while the
        /// clipboard holds at least one record in the grid's format.
        /// </summary>
        private bool IsEnabledPaste
        {
            get
            {
                if (this.CurrentTemplate == null)
                {
                    return false;
                }
                List<string[]> records = DataGridViewPreset.GetClipboard();
                return records.Count > 0;
            }
        }

        private bool IsEnabledDelete
        {
            get
            {
                return this.IsEnabledCut;
            }
        }

        /// <summary>
        /// Collects the distinct columns that contain selected cells, in display index order.
        /// </summary>
        private IList<System.Windows.Forms.DataGridViewColumn> SelectedColumns
        {
            get
            {
                Dictionary<int, int> indexMap = new Dictionary<int, int>();
                foreach (DataGridViewCell cell in this.dataGridViewPresetData.SelectedCells)
                {
                    // The dictionary only removes duplicate indices; cells in columns 3, 1 and 3
                    // give the keys 3 and 1.
                    indexMap[cell.ColumnIndex] = cell.ColumnIndex;
                }
                {
                    List<DataGridViewColumn> result = new List<DataGridViewColumn>();
                    foreach (int key in indexMap.Keys)
                    {
                        result.Add(this.dataGridViewPresetData.Columns[key]);
                    }
                    // Dictionary order is not defined, so the list is sorted by column index; the
                    // example above yields columns 1 then 3.
                    result.Sort(delegate(DataGridViewColumn x, DataGridViewColumn y)
                    {
                        return (x.Index - y.Index);
                    });
                    return result;
                }
            }
        }

        /// <summary>
        /// Runs once when the form loads: prepares tooltips, caption and help icon, shows any
        /// warnings about the preset and layout, then fills the grid; an exception is shown in a
        /// message box and the dialog still opens.
        /// </summary>
        private void PresetDataEntryDialog_Load(Object sender, EventArgs e)
        {
            try
            {
                this.mAlternativeToolTips = AlternativeToolTipOnToolStrip.CreateFromControl(this);

                //タイトルの変更を行います。
                this.Text = this.PresetTitle + this.Text;

                Bitmap helpImage = this.buttonHelp.Image as Bitmap;
                if (helpImage != null)
                {
                    // Magenta is the colour key of the help button image and is made transparent.
                    helpImage.MakeTransparent(Color.Magenta);
                }

                // A cell that is cleared writes an empty string back to the data source instead of
                // DBNull.
                this.dataGridViewPresetData.DefaultCellStyle.DataSourceNullValue = String.Empty;

                if (this.mProjectPreset != null)
                {
                    // An other-application or read-only preset is reported here but still opened;
                    // the FormClosing handler refuses to save it later.
                    if (this.mProjectPreset.IsBelongingToOtherApp)
                    {
                        PathUtils pathUtils = PathUtils.GetInstanceForProject(this.mProjectPreset.ProjectFinder.Project);
                        String other = Properties.Settings.GetApplicationTitle(pathUtils.ToolType, pathUtils.Edition, Properties.Settings.Default.InstalledForJapan);
                        String message = String.Format(CultureInfo.InvariantCulture, MessageString.ProjectBelongingToOtherAppWarning, other);
                        MessageBox.Show(message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK,
                            MessageBoxIcon.Warning);
                    }
                    else if (this.mProjectPreset.ReadOnly)
                    {
                        MessageBox.Show(MessageString.FileReadOnlyWarning, Properties.Settings.Default.ApplicationTitle,
                            MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                }

                ProjectTemplate template = this.CurrentTemplate;
                if (template != null)
                {
                    DalleTro.Elements.Layout layout = template.GetLayout();

                    // A positive result means the layout file was created by a newer version of
                    // the product, so the user is warned that it may not be fully supported.
                    int fileVersionResult = layout.CompareFileVersion(false);
                    if (fileVersionResult > 0)
                    {
                        String errorString = String.Format(CultureInfo.InvariantCulture, MessageString.FileNewVersionWarningToCreateLayout,
                            layout.CreatorProductVersion);
                        MessageBox.Show(errorString, Properties.Settings.Default.ApplicationTitle,
                                MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                    
                    // Reports that the layout had errors corrected on load, so the user knows the
                    // data may not match the file exactly.
                    bool isErrorReady = layout.GetErrorCorrected(false);
                    if (isErrorReady)
                    {
                        MessageBox.Show(MessageString.FileErrorCorrectedWarning, Properties.Settings.Default.ApplicationTitle,
                            MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                }

                // The grid is filled only after the warnings, so the user sees them before the
                // data appears.
                this.SetDataToGrid();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle,
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Re-evaluates paste availability each time the dialog regains focus, since another window
        /// may have changed the clipboard in the meantime.
        /// </summary>
        private void PresetDataEntryDialog_Activated(Object sender, EventArgs e)
        {
            try
            {
                this.UpdateMenuPaste();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Keyboard shortcuts for cut, copy, paste and delete; each acts only when no cell editor
        /// is open, so keys typed while editing a cell go to the editor instead.
        /// </summary>
        private void PresetDataEntryDialog_KeyDown(Object sender, KeyEventArgs e)
        {
            try
            {
                if (e.Control)
                {
                    switch (e.KeyCode)
                    {
                        case Keys.W:
                            break;
                        case Keys.X:
                            {
                                if ((this.dataGridViewPresetData.EditingControl == null) && (this.IsEnabledCut))
                                {
                                    this.CutPreset();
                                    // After a cut or copy the clipboard has new content, so the
                                    // paste command is refreshed at once.
                                    this.UpdateMenuPaste();
                                }
                            }
                            break;
                        case Keys.C:
                            {
                                if ((this.dataGridViewPresetData.EditingControl == null) && (this.IsEnabledCopy))
                                {
                                    this.CopyPreset();
                                    this.UpdateMenuPaste();
                                }
                            }
                            break;
                        case Keys.V:
                            {
                                if ((this.dataGridViewPresetData.EditingControl == null) && (this.IsEnabledPaste))
                                {
                                    this.PastePreset();
                                }
                            }
                            break;
                        default:
                            break;
                    }
                }
                // Delete is checked outside the Control test, so it removes rows with or without
                // Ctrl held, provided deletion is allowed in the current mode.
                switch (e.KeyCode)
                {
                    case Keys.Delete:
                        {
                            if ((this.dataGridViewPresetData.EditingControl == null) && (this.IsEnabledDelete))
                            {
                                this.RemovePreset();
                            }
                        }
                        break;
                    default:
                        break;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Stores the window state, and the size only while the window is Normal, so a maximized
        /// size never replaces the size restored next time.
        /// </summary>
        private void PresetDataEntryDialog_Resize(Object sender, EventArgs e)
        {
            try
            {
                // ウィンドウ表示中に最大化、最小化を行った時に処理する
                if (this.Visible)
                {
                    // The Visible check keeps sizing during construction and initial layout,
                    // before the form is shown, out of the saved settings.
                    FormWindowState windowState = this.WindowState;
                    Properties.Settings.Default.PresetDataWindowState = windowState;
                    if (windowState == FormWindowState.Normal)
                    {
                        Properties.Settings.Default.PresetDataWindowSize = this.Size;
                    }

                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// The position is saved only while visible and Normal, since a maximized or minimized
        /// window reports a location that should not be restored.
        /// </summary>
        private void PresetDataEntryDialog_Move(Object sender, EventArgs e)
        {
            try
            {
                // ウィンドウ表示中に移動処理する ( 最大化時に移動しない )
                if ((this.Visible) && (WindowState == FormWindowState.Normal))
                {
                    Properties.Settings.Default.PresetDataWindowLocation = this.Location;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Decides whether the dialog may close and with which result: Yes after a successful save,
        /// No when the data is discarded or unchanged, or a cancelled close that keeps the dialog
        /// open.
        /// </summary>
        private void PresetDataEntryDialog_FormClosing(Object sender, FormClosingEventArgs e)
        {
            try
            {
                // Another handler has already cancelled the close, so no prompts are shown.
                if (e.Cancel)
                {
                    return;
                }

                if (this.dataGridViewPresetData.EditingControl != null)
                {
                    // A pending cell edit is committed with validation first; if validation fails,
                    // the close is cancelled so the value is neither lost nor saved half-entered.
                    bool isEnd = this.dataGridViewPresetData.EndEditWithValidating();
                    if (!isEnd)
                    {
                        e.Cancel = true;
                        return;
                    }
                }

                // Display status is saved before any prompt, so it is kept even when the user
                // later cancels the close.
                this.SaveDisplayStatus();

                ProjectTemplate template = this.CurrentTemplate;
                // Without a template or layout preset there is nothing to save, and an unchanged
                // preset needs no prompt; both close with No.
                if (template == null || this.mLayoutPreset == null)
                {
                    this.DialogResult = DialogResult.No;
                }
                else if (!IsChanged)
                {
                    this.DialogResult = DialogResult.No;
                }
                else
                {
                    if (this.mProjectPreset != null)
                    {
                        bool isReadOnly = this.mProjectPreset.ReadOnly;
                        bool isOtherApp = this.mProjectPreset.IsBelongingToOtherApp;
                        // Changes to a read-only or other-application preset cannot be saved; OK
                        // discards them with No, and Cancel, the default button, keeps the dialog
                        // open.
                        if (isReadOnly || isOtherApp)
                        {
                            String message;
                            if (isOtherApp)
                            {
                                PathUtils pathUtils = PathUtils.GetInstanceForProject(this.mProjectPreset.ProjectFinder.Project);
                                String other = Properties.Settings.GetApplicationTitle(pathUtils.ToolType, pathUtils.Edition, Properties.Settings.Default.InstalledForJapan);
                                message = String.Format(CultureInfo.InvariantCulture, MessageString.ProjectBelongingToOtherAppResult, other);
                            }
                            else
                            {
                                message = MessageString.FileReadOnlyResult;
                            }
                            DialogResult dr = MessageBox.Show(message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OKCancel,
                                MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2);
                            if (dr == DialogResult.OK)
                            {
                                this.DialogResult = DialogResult.No;
                            }
                            else
                            {
                                e.Cancel = true;
                            }
                            return;
                        }
                    }
                    
                    switch (e.CloseReason)
                    {
                        // On shutdown, answering Yes cancels this close so the user can save; No
                        // discards the changes and lets Windows go on.
                        case CloseReason.WindowsShutDown:
                            {
                                String message = MessageString.SaveChangeToPresetData + "\n\n" + MessageString.MessageWindowsShutDown;
                                DialogResult dr = MessageBox.Show(message, Properties.Settings.Default.ApplicationTitle,
                                        MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                                if (dr == DialogResult.Yes)
                                {
                                    e.Cancel = true;
                                }
                                else
                                {
                                    this.DialogResult = DialogResult.No;
                                }
                            }
                            break;
                        // When the owner window is closing, changes are discarded with No and no
                        // prompt.
                        case CloseReason.FormOwnerClosing:
                            this.DialogResult = DialogResult.No;
                            break;
                        default:
                            {
                                DialogResult dr;
                                // With data set changes, a warning comes first and any answer but
                                // Yes becomes Cancel; without them the result is No, so changes
                                // that IsChanged sees but the data set does not report close
                                // without a prompt.
                                bool hasChanges = this.mDataSetPreset.HasChanges();
                                if (hasChanges)
                                {
                                    dr = MessageBox.Show(MessageString.SaveChangeToPresetDataWithoutCreatingLayout, Properties.Settings.Default.ApplicationTitle,
                                                    MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
                                    if (dr != DialogResult.Yes)
                                    {
                                        dr = DialogResult.Cancel;
                                    }
                                }
                                else
                                {
                                    dr = DialogResult.No;
                                }
                                if (dr == DialogResult.Yes)
                                {
                                    // Only after the warning is accepted is the usual Yes, No or
                                    // Cancel save question asked; its answer drives the switch
                                    // below.
                                    dr = MessageBox.Show(MessageString.SaveChangeToPresetData, Properties.Settings.Default.ApplicationTitle,
                                                    MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
                                }
                                switch (dr)
                                {
                                    case DialogResult.Yes:
                                        {
                                            // A failed save keeps the dialog open so the entered
                                            // data is not lost.
                                            bool isSuccess = this.Save();
                                            if (isSuccess)
                                            {
                                                this.DialogResult = DialogResult.Yes;
                                            }
                                            else
                                            {
                                                e.Cancel = true;
                                            }
                                        }
                                        break;
                                    case DialogResult.No:
                                        this.DialogResult = DialogResult.No;
                                        break;
                                    default:
                                        e.Cancel = true;
                                        break;
                                }
                            }
                            break;
                    }
                }
            }
            catch (UnauthorizedAccessException te)
            {
                MessageBox.Show(te.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                e.Cancel = true;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Releases resources after closing: setting PresetDataTable to null unhooks RowDeleting,
        /// clears the table and empties the row height cache.
        /// </summary>
        private void PresetDataEntryDialog_FormClosed(Object sender, FormClosedEventArgs e)
        {
            try
            {
                this.PresetDataTable = null;
                if (this.mProjectPreset != null)
                {
                    // The preset's cached layout preset is dropped only when the preset is saved,
                    // so an unsaved one keeps its in-memory data.
                    if (this.mProjectPreset.IsSaved)
                    {
                        this.mProjectPreset.LayoutPresetReference = null;
                    }
                }

                ProjectTemplate template = this.CurrentTemplate;
                if (template != null)
                {
                    DalleTro.Elements.Layout layout = template.LayoutReference;
                    if (layout != null)
                    {
                        // The template's cached layout is dropped only when it is saved and not
                        // being edited elsewhere, so no open editor or unsaved layout loses its
                        // object.
                        if (layout.IsSaved && !layout.IsOnEditMode)
                        {
                            template.LayoutReference = null;
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Repaints change markers when system colours change: rows whose state is not Unchanged
        /// turn pink, others get the window colour, and in high contrast mode every row uses the
        /// window colour so the system scheme is kept.
        /// </summary>
        private void PresetDataEntryDialog_SystemColorsChanged(object sender, EventArgs e)
        {
            try
            {
                switch (this.InputMode)
                {
                    case PresetInputModes.List:
                        {
                            int rowCount = this.dataGridViewPresetData.RowCount;
                            // Rows without a bound DataRowView are skipped, so only rows backed by
                            // the table are recoloured.
                            foreach (DataGridViewRow row in this.dataGridViewPresetData.Rows)
                            {
                                DataRowView drv = (row.DataBoundItem as DataRowView);
                                if (drv != null)
                                {
                                    if ((drv.Row.RowState != DataRowState.Unchanged) && !SystemInformation.HighContrast)
                                    {
                                        row.DefaultCellStyle.BackColor = Color.Pink;
                                    }
                                    else
                                    {
                                        row.DefaultCellStyle.BackColor = SystemColors.Window;
                                    }
                                }
                            }
                        }
                        break;
                    case PresetInputModes.Page:
                        {
                            // A position of -1 means the binding source has no current record, so
                            // there is nothing to recolour in Page mode.
                            if (this.bindingSource.Position >= 0)
                            {
                                DataRowView drv = this.bindingSource[this.bindingSource.Position] as DataRowView;
                                DataRow row = drv.Row;
                                {
                                    DataRowState rowState = row.RowState;
                                    if ((rowState != DataRowState.Unchanged) && !SystemInformation.HighContrast)
                                    {
                                        // In Page mode only the single record shown is checked,
                                        // and SetChangeCellColor applies the colour to its input
                                        // cells rather than to grid rows.
                                        SetChangeCellColor(Color.Pink);
                                    }
                                    else
                                    {
                                        SetChangeCellColor(SystemColors.Window);
                                    }
                                }
                            }
                        }
                        break;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

    }
}
