/*
 * Builds the list of tables that can still be added to a project and lets the user pick one or
 * more of them. The constructor loads the candidates through ShowUnusedUserTables and throws if
 * none are found. A candidate comes from the input device's user and graphic table info and is
 * kept only if its number is not already used in the project. A kanji table may be appended under
 * extra conditions. The caller reads the chosen tables from AdditionalTables after the dialog
 * closes with OK.
 */
using System;
using System.Globalization;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Windows.Forms;

using DalleTro.Elements;
using DalleTro.Finder;
using DalleTro.PrinterInfos;
using DalleTro.Projects;
using DalleTro.Help;
using SylaRio.Language;
using SylaRio.Properties;


namespace SylaRio
{
    /// <summary>
    /// テーブル追加ダイアログです。
    /// </summary>
    public class TableAdditionDialog : Form
    {
        #region コンストラクタ

        /// <overloads>初期化を行います。</overloads>

        /// <summary>
        /// 新しい TableAdditionDialog を初期化します。
        /// </summary>
        /// <param name="project">更新前のプロジェクト情報。</param>
        /// <exception cref="System.InvalidOperationException">
        /// 追加可能なテーブルがありません。
        /// </exception>
        public TableAdditionDialog(Project project)
        {
            // The controls must exist before ShowUnusedUserTables fills the list box.
            this.InitializeComponent();

            this.mProject = project;

            // Needs mProject, so it must run after the field is set.
            this.ShowUnusedUserTables();

            // An empty list also covers a null project or a null InputDeviceInfo, because
            // ShowUnusedUserTables returns early in both cases and leaves the list cleared.
            if (this.listBoxAdditionalTable.Items.Count <= 0)
            {
                throw new InvalidOperationException(ErrorMessage.NoAdditionalTables);
            }
        }

        #endregion コンストラクタ


        #region プロパティ

        /// <summary>
        /// 追加対象のユーザテーブルを取得します。
        /// </summary>
        /// <value>
        /// 追加対象のユーザテーブルのリスト。
        /// </value>
        public IList<ProjectTable> AdditionalTables
        {
            get
            {
                // A new list is built on each read, so the caller may change it freely; with no
                // selection it is empty.
                List<ProjectTable> tables = new List<ProjectTable>();

                // Items come back in the list box's selection order, which can differ from the
                // sorted display order.
                foreach (Object obj in this.listBoxAdditionalTable.SelectedItems)
                {
                    // Items that are not ProjectTable are skipped rather than cast, so no
                    // exception escapes the getter.
                    ProjectTable userTable = obj as ProjectTable;
                    if (userTable != null)
                    {
                        tables.Add(userTable);
                    }
                }

                return tables;
            }
        }

        #endregion プロパティ


        #region protected メソッド

        /// <summary>
        /// コンポーネントが使用しているすべてのリソースのクリーンアップを行います。
        /// </summary>
        /// <param name="disposing">
        /// マネージ リソースも破棄する場合は true。破棄しない場合は false。
        /// </param>
        protected override void Dispose(bool disposing)
        {
            // Only managed components are released here; the base class disposes the controls.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion protected メソッド


        #region フォーム イベント メソッド

        private void UserTableAdditionDialog_Load(object sender, System.EventArgs e)
        {
            try
            {
                // Nothing is selected when the form loads, so OK starts disabled.
                this.UpdateOKButtonEnabled();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        #endregion フォーム イベント メソッド


        #region listBoxAdditionalTable_SelectedIndexChanged メソッド

        private void listBoxUserTable_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // Re-evaluated on every selection change, so OK stays enabled exactly while at
                // least one item is selected.
                this.UpdateOKButtonEnabled();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        #endregion listBoxAdditionalTable_SelectedIndexChanged メソッド


        #region listBoxAdditionalTable_DoubleClick メソッド

        private void listBoxUserTable_DoubleClick(object sender, System.EventArgs e)
        {
            try
            {
                // A double-click on empty space with no selection leaves the dialog open.
                if (this.listBoxAdditionalTable.SelectedItems.Count > 0)
                {
                    // Setting DialogResult closes a modal dialog and returns OK to the ShowDialog
                    // caller.
                    this.DialogResult = DialogResult.OK;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        #endregion listBoxAdditionalTable_DoubleClick メソッド


        #region buttonOK_Click イベント メソッド

        private void buttonOK_Click(object sender, System.EventArgs e)
        {
            try
            {
                // buttonOK has no DialogResult set in the designer, so this guard decides alone
                // whether the dialog closes; pressing Enter reaches it through AcceptButton.
                if (this.listBoxAdditionalTable.SelectedItems.Count > 0)
                {
                    this.DialogResult = DialogResult.OK;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        #endregion buttonOK_Click イベント メソッド


        #region ヘルプ イベント メソッド

        private void UserTableAdditionDialog_HelpButtonClicked(object sender, CancelEventArgs e)
        {
            try
            {
                // Cancelling the event stops the default context-help mode, so the help page opens
                // at once.
                e.Cancel = true;

                ShowHelp();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void UserTableAdditionDialog_HelpRequested(object sender, HelpEventArgs hlpevent)
        {
            try
            {
                // Marking it handled keeps the F1 request from bubbling up to parent controls.
                hlpevent.Handled = true;

                ShowHelp();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        #endregion


        #region private メソッド

        /// <summary>
        /// 画面を初期化します。
        /// </summary>
        private void ShowUnusedUserTables()
        {
            // Cleared first so that an early return below leaves an empty list, which makes the
            // constructor throw.
            this.listBoxAdditionalTable.Items.Clear();

            InputDeviceInfo inputDeviceInfo = (this.mProject == null) ? null : this.mProject.InputDeviceInfo;

            if (this.mProject == null || inputDeviceInfo == null)
            {
                return;
            }

            // プロジェクト内にあるテーブル一覧
            Dictionary<int, ProjectTable> projectTables = new Dictionary<int, ProjectTable>();

            // 利用可能なテーブル一覧
            Dictionary<int, ProjectTable> availableTables = new Dictionary<int, ProjectTable>();

            // Both dictionaries are seeded with every table the project already has.
            // Dictionary.Add throws on a repeated No, so user and graphic table numbers must be
            // distinct.
            foreach (ProjectTable projectTable in this.mProject.UserTables)
            {
                projectTables.Add(projectTable.No, projectTable);
                availableTables.Add(projectTable.No, projectTable);
            }

            // projectTables keeps only the project's own tables, while availableTables also
            // collects new candidates and is used later to find a free kanji table number.
            foreach (ProjectTable projectTable in this.mProject.GraphicTables)
            {
                projectTables.Add(projectTable.No, projectTable);
                availableTables.Add(projectTable.No, projectTable);
            }

            // テーブル情報
            InputDeviceTableInfo tableInfo = inputDeviceInfo.TableInfo;

            // 使用可能ユーザテーブルリスト
            List<ProjectTable> userTables = new List<ProjectTable>();

            //// Util-ST v1.3 >>>>
            int ContainerMstNo = 94;    // ContainerMaster -> 94
            //// Util-ST v1.3 <<<<

            foreach (InputDeviceUserTableInfo userTableInfo in tableInfo.UserTables)
            {
                // Tables with no records or no columns are never offered.
                if (userTableInfo.RecordCount > 0 && userTableInfo.TableColumns.Count > 0)
                {
                    // The table number is taken from the first column, which the check above
                    // guarantees exists.
                    int tableNo = userTableInfo.TableColumns[0].No;

                    // A table whose number is already in the project is not offered again.
                    if (!projectTables.ContainsKey(tableNo))
                    {
                        //// Util-ST v1.3 >>>>

                        ProjectItemFinder finder = new ProjectItemFinder(this.mProject);
                        // Each candidate gets its own finder built on the current project.
                        ProjectTable userTable = new ProjectTable(userTableInfo, finder);

                        // ContainerMaster は ControllerType = LV6 で
                        // 対象プリンタがLV3の場合(PrinterInfo.OperationInfo の
                        // ContainerMasters プロパティが設定されていない場合は
                        // 追加候補の対象外とする

                        if (tableNo == ContainerMstNo && userTable.ProjectFinder.PrinterInfo.OperationInfo.ContainerMasters == null)
                        {
                            // Per the comment above, the container master candidate is dropped
                            // when the target printer's operation info has no ContainerMasters.
                            continue;
                        }

                        //// Util-ST v1.3 <<<<

                        userTables.Add(userTable);
                        availableTables.Add(userTable.No, userTable);
                    }
                }
            }

            // 図文テーブルリスト
            foreach (InputDeviceGraphicTableInfo graphicTableInfo in tableInfo.GraphicTables)
            {
                // Graphic tables need only records; their number comes straight from the info, not
                // from a column.
                if (graphicTableInfo.RecordCount > 0)
                {
                    if (projectTables.ContainsKey(graphicTableInfo.No) == false)
                    {
                        ProjectItemFinder finder = new ProjectItemFinder(this.mProject);
                        ProjectTable graphicTable = new ProjectTable(graphicTableInfo, finder);

                        userTables.Add(graphicTable);
                        availableTables.Add(graphicTable.No, graphicTable);
                    }
                }
            }

            ProjectTable kanjiTable = null;

            // 漢字コードを1次元配列に格納するための漢字テーブルを作成しておく
            bool createKanjiTable = false;

            // #文字を使用しているかチェック
            if (userTables.Count > 0)
            {
                // A kanji table is considered only when there is at least one other candidate and
                // none of them is a single-column StringTable.
                createKanjiTable = true;

                foreach (ProjectTable table in userTables)
                {
                    // #文字は StringTable かつ UnicodeTable が対象
                    if (table.GetTable() is StringTable && table.Columns.Count == 1)
                    {
                        createKanjiTable = false;
                        break;
                    }
                }
            }

            if (createKanjiTable)
            {
                // 漢字テーブルが取得可能か(出力フォーマットから)
                if (tableInfo.EntryMax > 0 && Settings.Default.ToolType == ToolTypes.ELabeDesigner && tableInfo.EntryMax > mProject.KanjiTables.Count)
                {
                    // The search starts at the project's first unused number and steps past any
                    // number in availableTables. For example, a start of 10 with 10 and 11 taken
                    // yields 12. Once the count passes 199 it stops at 199 without checking
                    // further.
                    int tableNo = this.mProject.GetNotInUseTableNo();
                    int cnt = 199;
                    while (availableTables.ContainsKey(tableNo)) { ++tableNo; if (tableNo > cnt) { tableNo = cnt; break; } }
                    ProjectItemFinder finder = new ProjectItemFinder(this.mProject);
                    String tableNoStr = tableNo.ToString(CultureInfo.InvariantCulture);
                    // The table name is the fixed prefix followed by the number in invariant
                    // culture, for example the prefix plus "12".
                    kanjiTable = new ProjectTable(tableNo, "漢字テーブル" + tableNoStr, finder);
                    userTables.Add(kanjiTable);
                }
            }

            // Ordering comes from ProjectTable's default comparer, so the kanji table takes its
            // sorted place rather than always appearing last.
            userTables.Sort();

            ListBox.ObjectCollection items = this.listBoxAdditionalTable.Items;

            foreach (ProjectTable userTable in userTables)
            {
                // Each item is the ProjectTable itself, so AdditionalTables can read it back from
                // SelectedItems.
                items.Add(userTable);
            }
        }

        /// <summary>
        /// [OK] ボタンの状態を設定します。
        /// </summary>
        private void UpdateOKButtonEnabled()
        {
            // Called from Load and from SelectionChanged, and nowhere else.
            this.buttonOK.Enabled = (this.listBoxAdditionalTable.SelectedItems.Count > 0);
        }

        /// <summary>
        /// ヘルプを表示します。
        /// </summary>
        private static void ShowHelp()
        {
            // The help topic key matches the form's Name set in InitializeComponent.
            HelpInfo.ShowHelp("TableAdditionDialog");
        }

        #endregion private メソッド


        #region private フィールド

        /// <summary>
        /// コンポーネント デザイナで使用します。
        /// </summary>
        private IContainer components = null;

        /// <summary>
        /// Shows candidate ProjectTable objects; MultiExtended lets the user select several with
        /// Shift and Ctrl.
        /// </summary>
        private ListBox listBoxAdditionalTable;
        private Button buttonOK;
        private Button buttonCancel;

        /// <summary>
        /// プロジェクト情報。
        /// </summary>
        private Project mProject = null;

        #endregion


        #region Windows フォーム デザイナ作成コード

        /// <summary>
        /// デザイナ サポートに必要なメソッドです。
        /// このメソッドの内容をコード エディタで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TableAdditionDialog));
            this.listBoxAdditionalTable = new System.Windows.Forms.ListBox();
            this.buttonOK = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // listBoxAdditionalTable
            // 
            resources.ApplyResources(this.listBoxAdditionalTable, "listBoxAdditionalTable");
            this.listBoxAdditionalTable.FormattingEnabled = true;
            this.listBoxAdditionalTable.Name = "listBoxAdditionalTable";
            this.listBoxAdditionalTable.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
            this.listBoxAdditionalTable.SelectedIndexChanged += new System.EventHandler(this.listBoxUserTable_SelectedIndexChanged);
            this.listBoxAdditionalTable.DoubleClick += new System.EventHandler(this.listBoxUserTable_DoubleClick);
            // 
            // buttonOK
            // 
            resources.ApplyResources(this.buttonOK, "buttonOK");
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // buttonCancel
            // 
            resources.ApplyResources(this.buttonCancel, "buttonCancel");
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            // 
            // UserTableAdditionDialog
            // 
            this.AcceptButton = this.buttonOK;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.listBoxAdditionalTable);
            this.HelpButton = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "TableAdditionDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.UserTableAdditionDialog_Load);
            this.HelpButtonClicked += new System.ComponentModel.CancelEventHandler(this.UserTableAdditionDialog_HelpButtonClicked);
            this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.UserTableAdditionDialog_HelpRequested);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
