/*
 * Lets the user pick one project layout from a list. The constructor adds each layout object as a
 * list item and selects the first. The OK button closes with DialogResult.OK, which the designer
 * sets, and is enabled only while an item is selected. The caller reads SelectedLayout after the
 * dialog closes.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using DalleTro.Projects;
using LorveVelEmu.Properties;

namespace LorveVelEmu
{
    /// <summary>
    /// レイアウト選択ダイアログ
    /// プロジェクトのレイアウトを一覧表示し、1つを選択させます。OKボタンはレイアウトが選択されている間だけ
    /// 有効です。レイアウトのダブルクリックでも選択できます。
    /// </summary>
    public partial class LayoutSelectionDialog : Form
    {
        #region コンストラクタ
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="layouts">選択できるレイアウト</param>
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
            // With an empty layout list nothing is selected, so OK starts disabled.
            buttonOK.Enabled = listBoxLayouts.SelectedIndex >= 0;
        }
        #endregion

        #region プロパティ
        /// <summary>
        /// 選択されたレイアウト（選択されていないときはnull）
        /// </summary>
        public ProjectLayout SelectedLayout
        {
            // The items are the ProjectLayout objects themselves, so the selection casts straight
            // back; with no selection this is null.
            get { return listBoxLayouts.SelectedItem as ProjectLayout; }
        }
        #endregion

        #region リストボックスイベント
        /// <summary>
        /// 選択変更時
        /// </summary>
        private void listBoxLayouts_SelectedIndexChanged(object sender, EventArgs e)
        {
            buttonOK.Enabled = listBoxLayouts.SelectedIndex >= 0;
        }

        /// <summary>
        /// ダブルクリック時
        /// </summary>
        private void listBoxLayouts_DoubleClick(object sender, EventArgs e)
        {
            // With no selection a double-click does nothing; otherwise setting DialogResult closes
            // the modal dialog just as OK would.
            if (listBoxLayouts.SelectedIndex >= 0)
            {
                DialogResult = DialogResult.OK;
            }
        }
        #endregion
    }
}
