using System;
using System.Collections.Generic;
using System.Windows.Forms;
using DalleTro.Projects;
using LorveVelEmu.Properties;

namespace LorveVelEmu
{
    /// <summary>
    /// Lists the layouts of a project and lets the user pick one. OK is enabled only while a
    /// layout is selected; a double click on a layout also chooses it.
    /// </summary>
    public partial class LayoutSelectionDialog : Form
    {
        public LayoutSelectionDialog(IList<ProjectLayout> layouts)
        {
            InitializeComponent();

            Text = Settings.Default.ApplicationTitle;
            foreach (ProjectLayout layout in layouts)
            {
                listBoxLayouts.Items.Add(layout);
            }
            if (listBoxLayouts.Items.Count > 0)
            {
                listBoxLayouts.SelectedIndex = 0;
            }
            buttonOK.Enabled = listBoxLayouts.SelectedIndex >= 0;
        }

        /// <summary>
        /// The chosen layout, or null when none is selected.
        /// </summary>
        public ProjectLayout SelectedLayout
        {
            get { return listBoxLayouts.SelectedItem as ProjectLayout; }
        }

        void listBoxLayouts_SelectedIndexChanged(object sender, EventArgs e)
        {
            buttonOK.Enabled = listBoxLayouts.SelectedIndex >= 0;
        }

        void listBoxLayouts_DoubleClick(object sender, EventArgs e)
        {
            if (listBoxLayouts.SelectedIndex >= 0)
            {
                DialogResult = DialogResult.OK;
            }
        }
    }
}
