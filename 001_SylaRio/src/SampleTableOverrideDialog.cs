/*
 * Asks whether one project table should be overridden and lets the user pick a target from the
 * supplied tables. The constructor stores the project, the table to override, the candidates and
 * the canAdd flag, then fills the message and combo box. When Yes is clicked, every preset layout,
 * template and layout in the project is scanned for fields that convert through the chosen table.
 * If any are found, a TableReferenceLayoutDialog receives them, and any result but OK keeps this
 * dialog open.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using DalleTro;
using DalleTro.Projects;
using DalleTro.Elements;
using System.Globalization;

namespace SylaRio
{
    public partial class SampleTableOverrideDialog : Form
    {
        private Project mProject;
        private ProjectTable mOverrideTable;
        private IList<ProjectTable> mTargetTables;
        /// <summary>
        /// When true, the item loaded from resources stays first in the combo box, ahead of the
        /// tables.
        /// </summary>
        private bool mCanAdd;


        public SampleTableOverrideDialog(Project project, ProjectTable overrideTable, IList<ProjectTable> targetTables, bool canAdd)
        {
            InitializeComponent();
            
            mProject = project;
            mOverrideTable = overrideTable;
            mTargetTables = targetTables;
            mCanAdd = canAdd;

            InitializeTableList();
        }

        /// <summary>
        /// Null when nothing or the resource item is selected.
        /// </summary>
        public ProjectTable SelectedTable
        {
            get
            {
                return comboBoxTable.SelectedItem as ProjectTable;
            }
        }

        /// <summary>
        /// The button's Yes result is applied to the form before this handler runs, so setting
        /// DialogResult to None here keeps the dialog open.
        /// </summary>
        private void buttonYes_Click(object sender, EventArgs e)
        {
            try
            {
                List<ProjectLayout> existsTableReferenceLayout = new List<ProjectLayout>();

                ProjectTable selectedTable = SelectedTable;

                if (selectedTable != null)
                {
                    int targetTableId = selectedTable.No;

                    // Sorted copies leave the project collections unchanged; presets, then
                    // templates, then layouts is the order passed to the follow-up dialog.
                    List<ProjectPresetLayout> projectPresetLayoutList = new List<ProjectPresetLayout>(mProject.PresetLayouts);
                    projectPresetLayoutList.Sort();
                    List<ProjectTemplate> layoutTemplateList = new List<ProjectTemplate>(mProject.Templates);
                    layoutTemplateList.Sort();
                    List<ProjectLayout> layoutList = new List<ProjectLayout>(mProject.Layouts);
                    layoutList.Sort();

                    List<ProjectLayout> allLayout = new List<ProjectLayout>();
                    foreach (ProjectLayout projectLayoutTemp in projectPresetLayoutList)
                    {
                        allLayout.Add(projectLayoutTemp);
                    }
                    foreach (ProjectLayout projectLayoutTemp in layoutTemplateList)
                    {
                        allLayout.Add(projectLayoutTemp);
                    }
                    allLayout.AddRange(layoutList);

                    foreach (ProjectLayout projectLayoutTemp in allLayout)
                    {
                        // Remembered so that a reference that was null before the scan is set back
                        // to null afterwards.
                        Layout tempLayout = projectLayoutTemp.LayoutReference;
                        try
                        {
                            Layout layoutTemp = projectLayoutTemp.GetLayout();
                            if (layoutTemp != null)
                            {
                                foreach (LayoutItem itemTemp in layoutTemp.UserItems)
                                {
                                    LayoutItemField fieldTemp = itemTemp as LayoutItemField;
                                    // A layout is recorded once, at its first field that has
                                    // TableConversion set and a TableNo equal to the chosen
                                    // table's No.
                                    if (fieldTemp != null && fieldTemp.TableConversion && fieldTemp.TableNo == targetTableId)
                                    {
                                        existsTableReferenceLayout.Add(projectLayoutTemp);
                                        break;
                                    }
                                }
                            }
                        }
                        finally
                        {
                            if(tempLayout == null)
                            {
                                projectLayoutTemp.LayoutReference = null;
                            }
                        }
                    }
                }

                // Also false when no table is selected, so the dialog then closes with Yes without
                // a scan.
                if (existsTableReferenceLayout.Count > 0)
                {
                    using (TableReferenceLayoutDialog trld = new TableReferenceLayoutDialog(selectedTable, existsTableReferenceLayout))
                    {
                        if (trld.ShowDialog() != DialogResult.OK)
                        {
                            this.DialogResult = DialogResult.None;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void InitializeTableList()
        {
            // The designer label text serves as a format string whose placeholder receives the
            // override table name.
            labelMessage.Text = string.Format(CultureInfo.InvariantCulture, labelMessage.Text, mOverrideTable.Name);

            ComboBox.ObjectCollection items = comboBoxTable.Items;
            // Without canAdd the resource item is removed, so the first sorted table becomes the
            // default; with it, that item stays at index 0 and is selected, making SelectedTable
            // null.
            if (!mCanAdd)
            {
                items.Clear();
            }
            List<ProjectTable> targetTableList = new List<ProjectTable>(mTargetTables);
            targetTableList.Sort();
            foreach (ProjectTable tableTemp in targetTableList)
            {
                items.Add(tableTemp);
            }
            if (items.Count > 0)
            {
                comboBoxTable.SelectedIndex = 0;
            }
        }


    }
}
