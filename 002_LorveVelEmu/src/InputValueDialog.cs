/*
 * Lets the user enter values for the input items of a print layout in a grid, and then preview or
 * test-print that layout. There are two ways to start it. One takes a project file name and a
 * layout number, and Load opens the project itself. The other takes layouts (passed in, or added
 * through AddSelectableLayout), which are cloned. OnSelectedLayout collects the input items of the
 * chosen layout, and SetGrid turns them into rows whose Tag holds the LayoutItem. Cell edits, the
 * file picker and clipboard actions all go through SetInputValue, which writes into that item with
 * checks. Before output, IsRunable writes every row again and validates the whole layout.
 * Test-print errors are collected as CommandOutputException objects and shown by
 * ShowCommandErrorDialog.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Drawing.Printing;
using System.Globalization;
using System.IO;
using System.Windows.Forms;

using DalleTro;
using DalleTro.CommandBuilder;
using DalleTro.Edit;
using DalleTro.Elements;
using DalleTro.Finder;
using DalleTro.Files;
using DalleTro.Help;
using DalleTro.Projects;

using LorveVelEmu.Language;

using GridTextCombo;

namespace LorveVelEmu
{
	/// <summary>
	/// 入力ダイアログ
	/// </summary>
	public partial class InputValueDialog : Form
	{
		#region メンバ変数
		/// <summary>
		/// Holds designer-created components such as the context menu; Dispose releases them when
		/// the form is disposed.
		/// </summary>
		private IContainer components;
		private System.Windows.Forms.DataGridView dataGridViewInput;
		private System.Windows.Forms.Button buttonClose;
		private System.Windows.Forms.Button buttonTestPrint;
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanel;
		private System.Windows.Forms.ComboBox comboBoxPrinters;
		private System.Windows.Forms.Label labelPrinter;
		private System.Windows.Forms.Button buttonPreview;
		private System.Windows.Forms.Button buttonDetail;
		private System.Windows.Forms.ContextMenuStrip contextMenuStripGraphic;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemCut;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemCopy;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemPaste;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemDelete;

		private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
		private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn2;
		private DataGridViewTextComboImageColumn dataGridViewTextComboImageColumn1;
		private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumnName;
		private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumnType;
		/// <summary>
		/// Input value column; depending on the row, its cells hold a string, a Bitmap or a
		/// SeparatelyPrintingTypes value, and its Index is how every handler recognizes the
		/// editable cell.
		/// </summary>
		private DataGridViewTextComboImageColumn dataGridViewTextComboImageColumnInputValue;
		private System.Windows.Forms.Label labelLayout;
		private System.Windows.Forms.ComboBox comboBoxLayout;

		/// <summary>
		/// Used only by the file-name constructor: Load opens this path and looks for the layout
		/// whose No equals mLayoutNo.
		/// </summary>
		private string mProjectFileName;
		private int mLayoutNo;
		/// <summary>
		/// Read by SetPrinters to preselect a printer, and overwritten after each test-print
		/// attempt so the caller can read it back.
		/// </summary>
		private string mLastOutputPrinterName;
		private string mGraphicInitialDirectory;
		/// <summary>
		/// Set only when Load opened the project itself; InputValueDialog_FormClosed closes it.
		/// </summary>
		private Project mProject;
		private ProjectLayout mProjectLayout;				// 利用するレイアウト

		/// <summary>
		/// Stays null after the file-name constructor; Load takes that null as the signal to open
		/// the project and build a one-element list.
		/// </summary>
		private List<ProjectLayout> mSelectableLayouts;		// 選択できるレイアウトリスト
		private List<LayoutInputItem> mInputItems;			// 入力項目リスト(None箇所を除く)
		private LayoutItemPrintQuantity mNoneInputQuantity;	// None入力の印字枚数データ(nullの時はなし)
		/// <summary>
		/// Index shared by mSelectableLayouts and comboBoxLayout; both lists are filled in the same
		/// order, so one index serves both.
		/// </summary>
		private int mSelectedLayoutIndex;					// 選択されているレイアウトのインデックス
		#endregion

		#region Dispose
		/// <summary>
		/// Disposes components only when called with disposing true, then lets the base Form
		/// release the rest.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if( components != null )
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#endregion

		#region デザイナ
		/// <summary>
		/// Builds the controls. buttonClose has CausesValidation false and DialogResult Cancel, so
		/// an invalid cell does not block closing. KeyPreview lets the form's KeyDown see
		/// Ctrl+X/C/V and Delete before the grid.
		/// </summary>
		private void InitializeComponent()
		{
			components = new Container();
			ComponentResourceManager resources = new ComponentResourceManager(typeof(InputValueDialog));
			this.dataGridViewInput = new System.Windows.Forms.DataGridView();
			this.dataGridViewTextBoxColumnName = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.dataGridViewTextBoxColumnType = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.dataGridViewTextComboImageColumnInputValue = new GridTextCombo.DataGridViewTextComboImageColumn();
			this.contextMenuStripGraphic = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.toolStripMenuItemCut = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItemCopy = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItemPaste = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItemDelete = new System.Windows.Forms.ToolStripMenuItem();
			this.buttonClose = new System.Windows.Forms.Button();
			this.buttonTestPrint = new System.Windows.Forms.Button();
			this.tableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
			this.labelPrinter = new System.Windows.Forms.Label();
			this.labelLayout = new System.Windows.Forms.Label();
			this.comboBoxLayout = new System.Windows.Forms.ComboBox();
			this.comboBoxPrinters = new System.Windows.Forms.ComboBox();
			this.buttonPreview = new System.Windows.Forms.Button();
			this.buttonDetail = new System.Windows.Forms.Button();
			this.dataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.dataGridViewTextBoxColumn2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.dataGridViewTextComboImageColumn1 = new GridTextCombo.DataGridViewTextComboImageColumn();
			((System.ComponentModel.ISupportInitialize)(this.dataGridViewInput)).BeginInit();
			this.contextMenuStripGraphic.SuspendLayout();
			this.tableLayoutPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// dataGridViewInput
			// 
			this.dataGridViewInput.AllowUserToAddRows = false;
			this.dataGridViewInput.AllowUserToDeleteRows = false;
			resources.ApplyResources(this.dataGridViewInput, "dataGridViewInput");
			this.dataGridViewInput.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.dataGridViewInput.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.dataGridViewTextBoxColumnName,
            this.dataGridViewTextBoxColumnType,
            this.dataGridViewTextComboImageColumnInputValue});
			this.tableLayoutPanel.SetColumnSpan(this.dataGridViewInput, 2);
			this.dataGridViewInput.ContextMenuStrip = this.contextMenuStripGraphic;
			this.dataGridViewInput.MultiSelect = false;
			this.dataGridViewInput.Name = "dataGridViewInput";
			this.dataGridViewInput.RowTemplate.Height = 21;
			this.dataGridViewInput.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridViewInput_CellContentClick);
			this.dataGridViewInput.CellParsing += new System.Windows.Forms.DataGridViewCellParsingEventHandler(this.dataGridViewInput_CellParsing);
			this.dataGridViewInput.CellValidated += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridViewInput_CellValidated);
			this.dataGridViewInput.CellValidating += new System.Windows.Forms.DataGridViewCellValidatingEventHandler(this.dataGridViewInput_CellValidating);
			this.dataGridViewInput.EditingControlShowing += new System.Windows.Forms.DataGridViewEditingControlShowingEventHandler(this.dataGridViewInput_EditingControlShowing);
			this.dataGridViewInput.KeyDown += new System.Windows.Forms.KeyEventHandler(this.dataGridViewInput_KeyDown);
			// 
			// dataGridViewTextBoxColumnName
			// 
			resources.ApplyResources(this.dataGridViewTextBoxColumnName, "dataGridViewTextBoxColumnName");
			this.dataGridViewTextBoxColumnName.Name = "dataGridViewTextBoxColumnName";
			this.dataGridViewTextBoxColumnName.ReadOnly = true;
			this.dataGridViewTextBoxColumnName.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
			// 
			// dataGridViewTextBoxColumnType
			// 
			resources.ApplyResources(this.dataGridViewTextBoxColumnType, "dataGridViewTextBoxColumnType");
			this.dataGridViewTextBoxColumnType.Name = "dataGridViewTextBoxColumnType";
			this.dataGridViewTextBoxColumnType.ReadOnly = true;
			this.dataGridViewTextBoxColumnType.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
			// 
			// dataGridViewTextComboImageColumnInputValue
			// 
			resources.ApplyResources(this.dataGridViewTextComboImageColumnInputValue, "dataGridViewTextComboImageColumnInputValue");
			this.dataGridViewTextComboImageColumnInputValue.Name = "dataGridViewTextComboImageColumnInputValue";
			this.dataGridViewTextComboImageColumnInputValue.Resizable = System.Windows.Forms.DataGridViewTriState.True;
			// 
			// contextMenuStripGraphic
			// 
			this.contextMenuStripGraphic.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItemCut,
            this.toolStripMenuItemCopy,
            this.toolStripMenuItemPaste,
            this.toolStripMenuItemDelete});
			this.contextMenuStripGraphic.Name = "contextMenuStripGraphic";
			resources.ApplyResources(this.contextMenuStripGraphic, "contextMenuStripGraphic");
			this.contextMenuStripGraphic.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStripGraphic_Opening);
			// 
			// toolStripMenuItemCut
			// 
			this.toolStripMenuItemCut.Image = global::LorveVelEmu.Properties.Resources.MenuCut;
			resources.ApplyResources(this.toolStripMenuItemCut, "toolStripMenuItemCut");
			this.toolStripMenuItemCut.Name = "toolStripMenuItemCut";
			this.toolStripMenuItemCut.Click += new System.EventHandler(this.toolStripMenuItemCut_Click);
			// 
			// toolStripMenuItemCopy
			// 
			this.toolStripMenuItemCopy.Image = global::LorveVelEmu.Properties.Resources.MenuCopy;
			resources.ApplyResources(this.toolStripMenuItemCopy, "toolStripMenuItemCopy");
			this.toolStripMenuItemCopy.Name = "toolStripMenuItemCopy";
			this.toolStripMenuItemCopy.Click += new System.EventHandler(this.toolStripMenuItemCopy_Click);
			// 
			// toolStripMenuItemPaste
			// 
			this.toolStripMenuItemPaste.Image = global::LorveVelEmu.Properties.Resources.MenuPaste;
			resources.ApplyResources(this.toolStripMenuItemPaste, "toolStripMenuItemPaste");
			this.toolStripMenuItemPaste.Name = "toolStripMenuItemPaste";
			this.toolStripMenuItemPaste.Click += new System.EventHandler(this.toolStripMenuItemPaste_Click);
			// 
			// toolStripMenuItemDelete
			// 
			this.toolStripMenuItemDelete.Image = global::LorveVelEmu.Properties.Resources.MenuDelete;
			resources.ApplyResources(this.toolStripMenuItemDelete, "toolStripMenuItemDelete");
			this.toolStripMenuItemDelete.Name = "toolStripMenuItemDelete";
			this.toolStripMenuItemDelete.Click += new System.EventHandler(this.toolStripMenuItemDelete_Click);
			// 
			// buttonClose
			// 
			resources.ApplyResources(this.buttonClose, "buttonClose");
			this.buttonClose.CausesValidation = false;
			this.buttonClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonClose.Name = "buttonClose";
			this.buttonClose.UseVisualStyleBackColor = true;
			// 
			// buttonTestPrint
			// 
			resources.ApplyResources(this.buttonTestPrint, "buttonTestPrint");
			this.buttonTestPrint.Name = "buttonTestPrint";
			this.buttonTestPrint.UseVisualStyleBackColor = true;
			this.buttonTestPrint.Click += new System.EventHandler(this.buttonTestPrint_Click);
			// 
			// tableLayoutPanel
			// 
			resources.ApplyResources(this.tableLayoutPanel, "tableLayoutPanel");
			this.tableLayoutPanel.Controls.Add(this.dataGridViewInput, 0, 1);
			this.tableLayoutPanel.Controls.Add(this.labelPrinter, 0, 2);
			this.tableLayoutPanel.Controls.Add(this.labelLayout, 0, 0);
			this.tableLayoutPanel.Controls.Add(this.comboBoxLayout, 1, 0);
			this.tableLayoutPanel.Controls.Add(this.comboBoxPrinters, 1, 2);
			this.tableLayoutPanel.Name = "tableLayoutPanel";
			// 
			// labelPrinter
			// 
			resources.ApplyResources(this.labelPrinter, "labelPrinter");
			this.labelPrinter.Name = "labelPrinter";
			// 
			// labelLayout
			// 
			resources.ApplyResources(this.labelLayout, "labelLayout");
			this.labelLayout.Name = "labelLayout";
			// 
			// comboBoxLayout
			// 
			resources.ApplyResources(this.comboBoxLayout, "comboBoxLayout");
			this.comboBoxLayout.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxLayout.FormattingEnabled = true;
			this.comboBoxLayout.Name = "comboBoxLayout";
			this.comboBoxLayout.SelectedIndexChanged += new System.EventHandler(this.comboBoxLayout_SelectedIndexChanged);
			// 
			// comboBoxPrinters
			// 
			resources.ApplyResources(this.comboBoxPrinters, "comboBoxPrinters");
			this.comboBoxPrinters.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxPrinters.FormattingEnabled = true;
			this.comboBoxPrinters.Name = "comboBoxPrinters";
			this.comboBoxPrinters.SelectionChangeCommitted += new System.EventHandler(this.comboBoxPrinters_SelectionChangeCommitted);
			// 
			// buttonPreview
			// 
			resources.ApplyResources(this.buttonPreview, "buttonPreview");
			this.buttonPreview.Name = "buttonPreview";
			this.buttonPreview.UseVisualStyleBackColor = true;
			this.buttonPreview.Click += new System.EventHandler(this.buttonPreview_Click);
			// 
			// buttonDetail
			// 
			resources.ApplyResources(this.buttonDetail, "buttonDetail");
			this.buttonDetail.Name = "buttonDetail";
			this.buttonDetail.UseVisualStyleBackColor = true;
			this.buttonDetail.Click += new System.EventHandler(this.buttonDetail_Click);
			// 
			// dataGridViewTextBoxColumn1
			// 
			resources.ApplyResources(this.dataGridViewTextBoxColumn1, "dataGridViewTextBoxColumn1");
			this.dataGridViewTextBoxColumn1.Name = "dataGridViewTextBoxColumn1";
			this.dataGridViewTextBoxColumn1.ReadOnly = true;
			this.dataGridViewTextBoxColumn1.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
			// 
			// dataGridViewTextBoxColumn2
			// 
			resources.ApplyResources(this.dataGridViewTextBoxColumn2, "dataGridViewTextBoxColumn2");
			this.dataGridViewTextBoxColumn2.Name = "dataGridViewTextBoxColumn2";
			this.dataGridViewTextBoxColumn2.ReadOnly = true;
			this.dataGridViewTextBoxColumn2.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
			// 
			// dataGridViewTextComboImageColumn1
			// 
			resources.ApplyResources(this.dataGridViewTextComboImageColumn1, "dataGridViewTextComboImageColumn1");
			this.dataGridViewTextComboImageColumn1.Name = "dataGridViewTextComboImageColumn1";
			this.dataGridViewTextComboImageColumn1.Resizable = System.Windows.Forms.DataGridViewTriState.True;
			// 
			// InputValueDialog
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.buttonPreview);
			this.Controls.Add(this.buttonDetail);
			this.Controls.Add(this.buttonClose);
			this.Controls.Add(this.tableLayoutPanel);
			this.Controls.Add(this.buttonTestPrint);
			this.HelpButton = true;
			this.KeyPreview = true;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "InputValueDialog";
			this.ShowIcon = false;
			this.HelpButtonClicked += new System.ComponentModel.CancelEventHandler(this.InputValueDialog_HelpButtonClicked);
			this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.InputValueDialog_FormClosed);
			this.Load += new System.EventHandler(this.InputValueDialog_Load);
			this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.InputValueDialog_HelpRequested);
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.InputValueDialog_KeyDown);
			((System.ComponentModel.ISupportInitialize)(this.dataGridViewInput)).EndInit();
			this.contextMenuStripGraphic.ResumeLayout(false);
			this.tableLayoutPanel.ResumeLayout(false);
			this.tableLayoutPanel.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		#region コンストラクタ
		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="projectFileName">プロジェクトファイル名</param>
		/// <param name="layoutNo">レイアウト番号</param>
		public InputValueDialog(string projectFileName, int layoutNo)
		{
			// Controls must exist before MinimumSize reads Size, so the form cannot shrink below
			// its designed size.
			InitializeComponent();
			this.MinimumSize = Size;
			mProjectFileName = projectFileName;
			mLayoutNo = layoutNo;
			// mSelectableLayouts stays null here, which makes Load open the project and pick the
			// layout.
			mInputItems = new List<LayoutInputItem>();
			mNoneInputQuantity = null;
			mSelectedLayoutIndex = 0;
		}

		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="selectableLayouts"></param>
		/// <param name="selectedIndex"></param>
		public InputValueDialog(IEnumerable<ProjectLayout> selectableLayouts, int selectedIndex)
		{
			InitializeComponent();
			this.MinimumSize = Size;
			// Each passed layout is cloned, and all input is written to the clones rather than to
			// the caller's objects.
			mSelectableLayouts = new List<ProjectLayout>();
			foreach (ProjectLayout layout in selectableLayouts)
			{
				mSelectableLayouts.Add(layout.Clone() as ProjectLayout);
			}
			// selectedIndex must lie within the passed sequence, or the list indexer throws
			// ArgumentOutOfRangeException.
			mProjectLayout = mSelectableLayouts[selectedIndex];
			mSelectedLayoutIndex = selectedIndex;
			mInputItems = new List<LayoutInputItem>();
			mNoneInputQuantity = null;
		}

		/// <summary>
		/// コンストラクタ (レイアウトは AddSelectableLayout で追加する)
		/// </summary>
		protected InputValueDialog()
		{
			// For derived dialogs that call AddSelectableLayout before the form loads; the
			// selected index starts at 0.
			InitializeComponent();
			this.MinimumSize = Size;
			mSelectableLayouts = new List<ProjectLayout>();
			mInputItems = new List<LayoutInputItem>();
			mNoneInputQuantity = null;
			mSelectedLayoutIndex = 0;
		}

		/// <summary>
		/// 選択できるレイアウトを追加します。入力は追加したレイアウトのコピーに対して行います。
		/// </summary>
		/// <param name="layout">レイアウト</param>
		protected void AddSelectableLayout( ProjectLayout layout )
		{
			// The first call sets mProjectLayout through mSelectedLayoutIndex, which is 0 after
			// the protected constructor, so the first added layout becomes current; later calls
			// only extend the list.
			mSelectableLayouts.Add( layout.Clone() as ProjectLayout );
			// 最初に追加したレイアウトを選択されたレイアウトにする
			if ( mProjectLayout == null )
			{
				mProjectLayout = mSelectableLayouts[mSelectedLayoutIndex];
			}
		}
		#endregion

		#region プロパティ
		/// <summary>
		/// 最後に出力したプリンタ名
		/// </summary>
		public string LastOutputPrinterName
		{
			get { return mLastOutputPrinterName; }
			set { mLastOutputPrinterName = value; }
		}

		/// <summary>
		/// 画像ファイルの初期ディレクトリ
		/// </summary>
		public string GraphicInitialDirectory
		{
			get { return mGraphicInitialDirectory; }
			set { mGraphicInitialDirectory = value; }
		}

		/// <summary>
		/// プレビューボタンが有効か
		/// </summary>
		private bool IsEnabledPreview
		{
			get
			{
				// False when there is no layout or no input device info; FunctionInfo itself is
				// dereferenced without a null check.
				return mProjectLayout?.InputDeviceInfo?.FunctionInfo.IsAvailablePreview ?? false;
			}
		}

		/// <summary>
		/// 試験印刷ボタンが有効か
		/// </summary>
		private bool IsEnabledTestPrint
		{
			get
			{
				// A missing layout or device info counts as 0, so for example a max of 0 disables
				// both the printer combo and the test-print button.
				return (mProjectLayout?.InputDeviceInfo?.FunctionInfo.TestPrintSheetCountMax ?? 0) > 0;
			}
		}
		#endregion

		#region フォームイベント
		/// <summary>
		/// ロード時
		/// </summary>
		private void InputValueDialog_Load( object sender, EventArgs e )
		{
			try
			{
				// Row headers show the item number, so the corner cell is labelled to match.
				dataGridViewInput.TopLeftHeaderCell.Value = "No";

				// Only the file-name constructor reaches this branch; the other constructors have
				// already filled mSelectableLayouts.
				if (mSelectableLayouts == null)
				{
					// プロジェクトのオープン
					mProject = OpenProject( mProjectFileName );
					if ( mProject == null )
					{
						// Either the user cancelled the open dialog or no project could be opened,
						// so the dialog closes without showing any input.
						Close();
						return;
					}

					// レイアウト選択 (番号のレイアウトがなければ選択ダイアログ)
					mProjectLayout = SelectLayout( mProject, mLayoutNo );
					if ( mProjectLayout == null )
					{
						Close();
						return;
					}
					// Wraps the single chosen layout in a list, so SetLayouts and OnSelectedLayout
					// work the same for both constructors.
					mSelectableLayouts = new List<ProjectLayout>();
					mSelectableLayouts.Add( mProjectLayout );
				}

				// Setting the combo's SelectedIndex in SetLayouts can already raise
				// SelectedIndexChanged, which runs OnSelectedLayout and SetGrid. The explicit
				// calls below rebuild the same state, because SetGrid clears the rows first.
				SetLayouts();

				// ヘルプ対象プロジェクトを設定
				ProjectItemFinder projectFinder = mProjectLayout.ProjectFinder;
				// Sets the help target only if no project is active yet, so an already active
				// project stays the help context.
				if ( ( HelpInfo.ActiveProject == null ) && ( mProjectLayout != null ) && ( projectFinder != null ) )
				{
					HelpInfo.ActiveProject = projectFinder.Project;
				}

				// レイアウト設定
				OnSelectedLayout();

				// グリッドビュー設定
				SetGrid();

				// Focuses the grid and puts the current cell on the input column of the first row
				// whose Tag holds an item.
				dataGridViewInput.Select();
				DataGridViewRowCollection rows = dataGridViewInput.Rows;
				int rowCount = rows.Count;
				for ( int i = 0; i < rowCount; i++ )
				{
					if ( rows[i].Tag != null )
					{
						dataGridViewInput.CurrentCell = dataGridViewInput[dataGridViewTextComboImageColumnInputValue.Index, i];
						break;
					}
				}

				// プリンタ設定
				Cursor oldCursor = Cursor.Current;
				try
				{
					Cursor.Current = Cursors.WaitCursor;
					SetPrinters();
				}
				catch ( Exception ex )
				{
					MessageBox.Show( ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error );
				}
				finally
				{
					Cursor.Current = oldCursor;
				}

				// ボタン状態更新
				UpdatePreviewTestPrintButton();
			}
			catch ( Exception ex )
			{
				MessageBox.Show( ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error );
			}
		}

		/// <summary>
		/// 閉じられた時
		/// </summary>
		private void InputValueDialog_FormClosed( object sender, FormClosedEventArgs e )
		{
			// Closes only a project this dialog opened. It then saves settings, including a
			// PrinterNo changed in the detail dialog.
			try
			{
				// ドキュメントのクローズ
				if ( mProject != null )
				{
					mProject.Close();
				}

				// 設定を保存
				Properties.Settings.Default.Save();
			}
			catch ( Exception ex )
			{
				MessageBox.Show( ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error );
			}
		}

		/// <summary>
		/// キー入力
		/// </summary>
		private void InputValueDialog_KeyDown( object sender, KeyEventArgs e )
		{
			try
			{
				// Each action returns false when the selection is not a suitable graphic cell, so
				// the key is left unhandled and reaches the grid or editor.
				switch ( e.KeyCode )
				{
					case Keys.X:
						if ( e.Control == true )
						{
							bool handled = Cut();
							if ( handled == true )
							{
								e.Handled = true;
							}
						}
						break;

					case Keys.C:
						if ( e.Control == true )
						{
							bool handled = Copy();
							if ( handled == true )
							{
								e.Handled = true;
							}
						}
						break;

					case Keys.V:
						if ( e.Control == true )
						{
							bool handled = Paste();
							if ( handled == true )
							{
								e.Handled = true;
							}
						}
						break;

					case Keys.Delete:
						{
							bool handled = Delete();
							if ( handled == true )
							{
								e.Handled = true;
							}
						}
						break;

					case Keys.W:
						break;
				}
			}
			catch ( Exception ex )
			{
				MessageBox.Show( ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error );
			}
		}

		/// <summary>
		/// ヘルプボタンクリック時
		/// </summary>
		private void InputValueDialog_HelpButtonClicked( object sender, CancelEventArgs e )
		{
			try
			{
				// Cancelling stops the default help-cursor mode; help is opened directly instead.
				e.Cancel = true;
				ShowHelp();
			}
			catch ( Exception ex )
			{
				MessageBox.Show( ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error );
			}
		}

		/// <summary>
		/// ヘルプ表示要求
		/// </summary>
		private void InputValueDialog_HelpRequested( object sender, HelpEventArgs hlpevent )
		{
			try
			{
				// Marks the request handled so it does not bubble up to a parent control.
				hlpevent.Handled = true;
				ShowHelp();
			}
			catch ( Exception ex )
			{
				MessageBox.Show( ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error );
			}
		}
		#endregion

		#region グリッドビューイベント

		/// <summary>
		/// キー入力時
		/// </summary>
		private void dataGridViewInput_KeyDown( object sender, KeyEventArgs e )
		{
			try
			{
				// This handler is also attached to the editing control (see
				// EditingControl_PreviewKeyDown), so Tab and Enter inside an editor are routed
				// through here.
				Keys keyCode = e.KeyCode;
				switch ( keyCode )
				{
					case Keys.Tab:
					case Keys.Enter:
						DataGridViewCell currentCell = dataGridViewInput.CurrentCell;
						// Only the input column gets custom navigation: the target is the nearest
						// row above or below whose Tag is not null.
						if ( currentCell.ColumnIndex == dataGridViewTextComboImageColumnInputValue.Index )
						{
							DataGridViewRowCollection rows = dataGridViewInput.Rows;
							if ( e.Shift )
							{
								// 逆移動
								for ( int i = currentCell.RowIndex - 1; i >= 0 && !e.Handled; i-- )
								{
									if ( rows[i].Tag != null )
									{
										dataGridViewInput.CurrentCell = dataGridViewInput[currentCell.ColumnIndex, i];
										e.Handled = true;	// 移動するとバグり、元のセルに戻る
									}
								}

								// No earlier row exists. Shift+Tab then walks controls backwards
								// until it finds a visible tab stop, or until the walk comes back
								// to the grid; Shift+Enter is simply consumed.
								if ( e.Handled == false )
								{
									switch ( e.KeyCode )
									{
										case Keys.Tab:
											for ( Control ctrl = GetNextControl( dataGridViewInput, false ); ctrl != dataGridViewInput; ctrl = GetNextControl( ctrl, false ) )
											{
												if ( ctrl != null && ctrl.TabStop && ctrl.Visible )
												{
													ctrl.Select();
													break;
												}
											}
											e.Handled = true;
											break;

										case Keys.Enter:
											e.Handled = true;
											break;
									}
								}
							}
							else
							{
								// 順移動
								int rowCount = rows.Count;
								// Forward search; when the current row is the last one, e.Handled
								// stays false and the grid's default key handling applies.
								for ( int i = currentCell.RowIndex + 1; i < rowCount && !e.Handled; i++ )
								{
									if ( rows[i].Tag != null )
									{
										dataGridViewInput.CurrentCell = dataGridViewInput[currentCell.ColumnIndex, i];
										e.Handled = true;	// 移動するとバグり、元のセルに戻る
									}
								}
							}
						}
						break;
				}
			}
			catch ( Exception ex )
			{
				MessageBox.Show( ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error );
			}
		}

		/// <summary>
		/// エディタ表示時
		/// </summary>
		private void dataGridViewInput_EditingControlShowing( object sender, DataGridViewEditingControlShowingEventArgs e )
		{
			try
			{
				// The grid reuses its editing control for each edit and raises this event each
				// time, so removing first keeps the handler from being attached several times.
				e.Control.KeyDown -= new KeyEventHandler( dataGridViewInput_KeyDown );
				e.Control.KeyDown += new KeyEventHandler( dataGridViewInput_KeyDown );

				e.Control.PreviewKeyDown -= new PreviewKeyDownEventHandler( EditingControl_PreviewKeyDown );
				e.Control.PreviewKeyDown += new PreviewKeyDownEventHandler( EditingControl_PreviewKeyDown );
			}
			catch ( Exception ex )
			{
				MessageBox.Show( ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error );
			}
		}

		/// <summary>
		/// EditingControl_PreviewKeyDown
		/// </summary>
		private void EditingControl_PreviewKeyDown( object sender, PreviewKeyDownEventArgs e )
		{
			// Tab inside an editor is checked by hand: the typed text is written into the item
			// first, and the edit is ended only if that write succeeds.
			Keys keyCode = e.KeyCode;
			switch ( keyCode )
			{
				case Keys.Tab:
					bool cancel = false;
					try
					{
						// 値が不正な場合、ここで例外が発生。
						// 通常は、セルバリデートイベントに移行するが、
						// 入力ダイアログを別できるために、手動でチェック
						SetInputValue( dataGridViewInput.CurrentCell.RowIndex, dataGridViewInput.EditingControl.Text );
					}
					catch
					{
						cancel = true;
					}

					if ( cancel == false )
					{
						// 問題ない時のみ編集終了(次セルに移動)
						dataGridViewInput.EndEdit();
					}
					break;
			}
		}

		/// <summary>
		/// セルクリック時
		/// </summary>
		private void dataGridViewInput_CellContentClick( object sender, DataGridViewCellEventArgs e )
		{
			try
			{
				// Clicking the content of a graphic row's input cell opens a bitmap picker;
				// RowIndex -1 (the header) is excluded.
				if ( e.ColumnIndex == dataGridViewTextComboImageColumnInputValue.Index && e.RowIndex >= 0 )
				{
					LayoutItemGraphic graphic = dataGridViewInput.Rows[e.RowIndex].Tag as LayoutItemGraphic;
					if ( graphic != null )
					{
						using ( OpenFileDialog dialog = new OpenFileDialog() )
						{
							dialog.Title = Strings.TitleSelectBitmap;
							dialog.AddExtension = true;
							dialog.CheckFileExists = true;
							dialog.CheckPathExists = true;
							dialog.Multiselect = false;
							dialog.Filter = Strings.FilterImageFile;
							// The remembered directory is used first, and the user's Pictures
							// folder when nothing is remembered yet.
							if ( string.IsNullOrEmpty( mGraphicInitialDirectory ) )
							{
								dialog.InitialDirectory = Environment.GetFolderPath( Environment.SpecialFolder.MyPictures );
							}
							else
							{
								dialog.InitialDirectory = mGraphicInitialDirectory;
							}
							dialog.RestoreDirectory = true;

							Bitmap bitmap;
							DialogResult dialogResult = dialog.ShowDialog( this );
							if ( dialogResult == DialogResult.OK )
							{
								try
								{
									// new Bitmap throws ArgumentException for files that are not
									// images; it is rethrown with a localized message that the
									// outer catch shows.
									bitmap = new Bitmap( dialog.FileName );
								}
								catch ( ArgumentException ex )
								{
									throw new ArgumentException( MessageString.InvalidGraphicFile, ex );
								}
							}
							else
							{
								bitmap = null;
							}
							if ( bitmap != null )
							{
								// The grid cell and the layout item are both updated. The file's
								// directory is remembered for the next pick.
								dataGridViewInput[e.ColumnIndex, e.RowIndex].Value = bitmap;
								SetInputValue( e.RowIndex, bitmap );
								GraphicInitialDirectory = Path.GetDirectoryName( dialog.FileName );
							}
						}
					}
				}
			}
			catch ( Exception ex )
			{
				MessageBox.Show( ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error );
			}
		}

		/// <summary>
		/// セルバリデート時
		/// </summary>
		private void dataGridViewInput_CellValidating( object sender, DataGridViewCellValidatingEventArgs e )
		{
			try
			{
				DataGridViewCell cell = dataGridViewInput[e.ColumnIndex, e.RowIndex];
				// Only cells that were actually edited are written back; just leaving a cell
				// writes nothing.
				if ( cell.IsInEditMode == false )
				{
					return;
				}

				object oldValue = cell.Value;
				object newValue;
				// Strings are parsed through the cell's own ParseFormattedValue; non-string
				// formatted values such as images or enum choices pass through unchanged.
				if ( e.FormattedValue is string )
				{
					newValue = cell.ParseFormattedValue( e.FormattedValue, cell.Style, null, null );
				}
				else
				{
					newValue = e.FormattedValue;
				}

				// For non-graphic rows an empty cell becomes string.Empty so the item receives
				// text; for graphic rows null stays and means "no image".
				if ( newValue == null )
				{
					if ( dataGridViewInput.Rows[e.RowIndex].Tag is LayoutItemGraphic == false )
					{
						newValue = string.Empty;
					}
				}

				// This is a reference comparison, so a freshly parsed string normally counts as
				// changed and is written again.
				if ( oldValue != newValue )
				{
					SetInputValue( e.RowIndex, newValue );
				}
			}
			catch ( Exception ex )
			{
				// OK keeps the typed text for correction. Cancel calls RefreshEdit to restore the
				// stored cell value. Either way e.Cancel keeps focus in the cell.
				DialogResult result = MessageBox.Show( ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OKCancel, MessageBoxIcon.Warning );
				if ( result == DialogResult.Cancel )
				{
					dataGridViewInput.RefreshEdit();
				}
				e.Cancel = true;
			}
		}

		/// <summary>
		/// セルバリデータ後
		/// </summary>
		private void dataGridViewInput_CellValidated( object sender, DataGridViewCellEventArgs e )
		{
			// The read-only print-quantity row may depend on other inputs, so after each validated
			// cell its text is recalculated in Preview mode.
			if ( mNoneInputQuantity != null )
			{
				if ( mNoneInputQuantity.DataType != DataTypes.None )
				{
					EditPrintQuantity edit = EditPrintQuantity.GetEditResult( mNoneInputQuantity, LayoutItem.EditMode.Preview );
					foreach ( DataGridViewRow row in dataGridViewInput.Rows )
					{
						// Rows are matched by comparing ToString of their Tag with the quantity
						// item's ToString; this assumes every row has a Tag, which SetGrid always
						// sets.
						if ( string.Equals( mNoneInputQuantity.ToString(), row.Tag.ToString() ) )
						{
							string layoutItemTypeName = GetLayoutItemTypeName( mNoneInputQuantity );
							string layoutItemDisplayName = mNoneInputQuantity.DisplayName;
							row.SetValues( new object[] { layoutItemDisplayName, layoutItemTypeName, edit.Text } );
						}
					}
				}
			}
		}

		/// <summary>
		/// セルパース時
		/// </summary>
		private void dataGridViewInput_CellParsing( object sender, DataGridViewCellParsingEventArgs e )
		{
			try
			{
				// Parses only when the grid has not already parsed the value, and marks the result
				// applied so the grid keeps it.
				if ( e.ParsingApplied == false )
				{
					object newValue;
					DataGridViewCell cell = dataGridViewInput[e.ColumnIndex, e.RowIndex];
					if ( e.Value is string )
					{
						newValue = cell.ParseFormattedValue( e.Value, cell.Style, null, null );
					}
					else
					{
						newValue = e.Value;
					}
					if ( e.Value != newValue )
					{
						e.Value = newValue;
						e.ParsingApplied = true;
					}
				}
				// Same rule as in CellValidating: a null value becomes an empty string except in
				// graphic rows, so text items never store null.
				if ( e.Value == null )
				{
					if ( dataGridViewInput.Rows[e.RowIndex].Tag is LayoutItemGraphic == false )
					{
						e.Value = string.Empty;
						e.ParsingApplied = true;
					}
				}
			}
			catch ( Exception ex )
			{
				MessageBox.Show( ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error );
			}
		}
		#endregion

		#region イメージイベント
		/// <summary>
		/// 右クリックメニュー表示時
		/// </summary>
		private void contextMenuStripGraphic_Opening( object sender, CancelEventArgs e )
		{
			try
			{
				// The menu opens only for exactly one selected cell that is the input cell of a
				// graphic row. Cut, Copy and Delete need a Bitmap in that cell; Paste needs an
				// image on the clipboard.
				DataGridViewCell cell;
				DataGridViewSelectedCellCollection cells = dataGridViewInput.SelectedCells;
				if ( cells.Count == 1 )
				{
					cell = cells[0];
				}
				else
				{
					cell = null;
				}
				DataGridViewCell graphicCell;
				if ( cell == null )
				{
					graphicCell = null;
				}
				else
				{
					LayoutItemGraphic graphic = dataGridViewInput.Rows[cell.RowIndex].Tag as LayoutItemGraphic;
					if ( cell.ColumnIndex == dataGridViewTextComboImageColumnInputValue.Index && graphic != null )
					{
						graphicCell = cell;
					}
					else
					{
						graphicCell = null;
					}
				}
				if ( graphicCell == null )
				{
					e.Cancel = true;
				}
				else
				{
					Bitmap bitmap = graphicCell.Value as Bitmap;

					toolStripMenuItemCut.Enabled = bitmap != null;
					toolStripMenuItemCopy.Enabled = bitmap != null;
					toolStripMenuItemDelete.Enabled = bitmap != null;
					toolStripMenuItemPaste.Enabled = (Clipboard.ContainsImage() == true);
				}
			}
			catch ( Exception ex )
			{
				MessageBox.Show( ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error );
			}
		}

		/// <summary>
		/// 右クリック切り取り クリック時
		/// </summary>
		private void toolStripMenuItemCut_Click( object sender, EventArgs e )
		{
			try
			{
				// The returned flag only matters for keyboard handling, so it is ignored here.
				Cut();
			}
			catch ( Exception ex )
			{
				MessageBox.Show( ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error );
			}
		}

		/// <summary>
		/// 右クリックコピー クリック時
		/// </summary>
		private void toolStripMenuItemCopy_Click( object sender, EventArgs e )
		{
			try
			{
				Copy();
			}
			catch ( Exception ex )
			{
				MessageBox.Show( ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error );
			}
		}

		/// <summary>
		/// 右クリック貼り付け クリック時
		/// </summary>
		private void toolStripMenuItemPaste_Click( object sender, EventArgs e )
		{
			try
			{
				Paste();
			}
			catch ( Exception ex )
			{
				MessageBox.Show( ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error );
			}
		}

		/// <summary>
		/// 右クリック削除 クリック時
		/// </summary>
		private void toolStripMenuItemDelete_Click( object sender, EventArgs e )
		{
			try
			{
				Delete();
			}
			catch ( Exception ex )
			{
				MessageBox.Show( ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error );
			}
		}

		#endregion

		#region プリンタコンボボックスイベント
		/// <summary>
		/// プリンタ選択変更が確定された時
		/// </summary>
		private void comboBoxPrinters_SelectionChangeCommitted( object sender, EventArgs e )
		{
			try
			{
				UpdatePreviewTestPrintButton();
			}
			catch ( Exception ex )
			{
				MessageBox.Show( ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error );
			}
		}
		#endregion

		#region 詳細ボタンイベント
		private void buttonDetail_Click( object sender, EventArgs e )
		{
			try
			{
				// The detail dialog starts from the saved PrinterNo; the new value is stored only
				// on OK and written to disk when the form closes.
				Properties.Settings settings = Properties.Settings.Default;

				InputValueDetailDialog dialog = new InputValueDetailDialog( settings.PrinterNo, mProjectLayout.InputDeviceInfo );

				DialogResult result = dialog.ShowDialog();
				if ( result == DialogResult.OK )
				{
					settings.PrinterNo = dialog.PrinterNo;
				}
			}
			catch ( Exception ex )
			{
				MessageBox.Show( ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error );
			}
		}
		#endregion

		#region プレビューボタンイベント
		private void buttonPreview_Click( object sender, EventArgs e )
		{
			try
			{
				// 入力チェック
				if ( IsRunable( false ) == false )
				{
					return;
				}

				// プレビュー設定
				int printerNo = Properties.Settings.Default.PrinterNo;
				List<ProjectLayout> projectLayouts = new List<ProjectLayout>();

				Layout layout = mProjectLayout.LayoutObjectForPreview;
				// The printer number goes into the layout as invariant text, for example 3 becomes
				// "3".
				layout.ItemPrinterNo.Text = printerNo.ToString( CultureInfo.InvariantCulture );

				// The preview gets a one-element layout list, so index 0 always refers to
				// mProjectLayout.
				int selectedLayoutIndex = 0;
				projectLayouts.Add( mProjectLayout );

				PreviewLayout previewLayout = new PreviewLayout( selectedLayoutIndex, projectLayouts );
				List<PreviewLayout> previewLayouts = new List<PreviewLayout>();
				previewLayouts.Add( previewLayout );

				using ( PreviewWindow dialog = new PreviewWindow( previewLayouts, LayoutItem.EditMode.Preview, projectLayouts[selectedLayoutIndex].ProjectFinder.SelectMultipleLayoutValue ) )
				{
					dialog.ShowInTaskbar = false;
					dialog.MinimizeBox = false;
					dialog.StartPosition = FormStartPosition.CenterParent;

					dialog.ShowDialog();
				}
			}
			catch ( Exception ex )
			{
				MessageBox.Show( ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error );
			}
		}
		#endregion

		#region 試験印刷ボタンイベント
		private void buttonTestPrint_Click( object sender, EventArgs e )
		{
			try
			{
				List<CommandOutputException> commandOutputExceptions = new List<CommandOutputException>();

				// 可変印字を更新
				ProjectLayout projectLayout = mProjectLayout.Clone() as ProjectLayout;
				Layout layout = projectLayout.LayoutReference;
				layout.JudgmentPrintable(mProjectLayout.LayoutReference, LayoutItem.EditMode.TestPrint);
				// For variable labels, user items that are not in the relative-item list count as
				// fixed. Every user item is then resized for one sheet in TestPrint mode before
				// the sheet height is recalculated.
				if (layout.Settings != null && layout.Settings.IsEnabledVariableLabel)
				{
					IList<LayoutItem> userItems = layout.UserItems;
					IList<LayoutItem> userRelativeItems = layout.UserRelativeItems;
					List<LayoutItem> immutableItems = new List<LayoutItem>();
					foreach (LayoutItem userItem in userItems)
					{
						if (userRelativeItems.Contains(userItem) == false)
						{
							immutableItems.Add(userItem);
						}
					}
					immutableItems.AsReadOnly();

					foreach (LayoutItem userItem in userItems)
					{
						userItem.SetSize(LayoutItem.EditMode.TestPrint, 1, immutableItems, false, userRelativeItems, true);
					}
					layout.VarilableSheetHeightChange(LayoutItem.EditMode.TestPrint);
				}
				layout.VarilableSheetHeightChange(LayoutItem.EditMode.TestPrint);
				projectLayout.LayoutReference = layout;

				// 入力チェック
				if ( IsRunable( true ) == false )
				{
					return;
				}

				// プリンタ種類
				string printerName = comboBoxPrinters.Text;
				// With no printer chosen the method returns silently; the button is normally
				// disabled in that case anyway.
				if ( string.IsNullOrEmpty( printerName ) )
				{
					return;
				}

				Cursor oldCursor = Cursor.Current;
				try
				{
					Cursor.Current = Cursors.WaitCursor;

					int printerNo = Properties.Settings.Default.PrinterNo;

					// プレビュー用レイアウト
					layout = projectLayout.LayoutObjectForPreview;

					// 印字枚数
					if ( mNoneInputQuantity != null )
					{
						if ( mNoneInputQuantity.DataType != DataTypes.None )
						{
							layout.ItemPrintQuantity.Text = mNoneInputQuantity.Text;
						}
					}

					// 機器番号
					layout.ItemPrinterNo.Text = printerNo.ToString( CultureInfo.InvariantCulture );

					// ダイアログはキャンセル可能設定・印刷タイミング外部設定の時のみ表示
					TestPrintingDialog printingDialog = null;
					// Layouts with IsSetPrint print through TestPrintingDialog, which collects its
					// own errors; all others build and send the command stream directly.
					if ( layout.Settings.IsSetPrint == true )
					{
						printingDialog = new TestPrintingDialog( projectLayout, printerName );
					}
					if ( printingDialog != null )
					{
						using ( printingDialog )
						{
							DialogResult result = printingDialog.ShowDialog();
							if ( result == DialogResult.Cancel )
							{
								MessageBox.Show( MessageString.TestPrintingCanceled, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning );
							}
							else
							{
								List<CommandOutputException> exceptions = printingDialog.CommandOutputExceptions;
								if ( exceptions.Count > 0 )
								{
									commandOutputExceptions.AddRange( exceptions );
								}
							}
							// The printer is remembered even when printing was cancelled.
							mLastOutputPrinterName = printerName;
						}
					}
					else
					{
						// コマンド出力
						PrinterCommandBuilder builder = new PrinterCommandBuilder( projectLayout, null );
						// On a failed build, each BuildStatus becomes an inner
						// CommandOutputException carrying the layout name, code, item and
						// description. The outer one is thrown and caught just below into
						// commandOutputExceptions.
						bool build = builder.BuildTestPrintCommand();
						if ( build == false )
						{
							string layoutName = builder.ProjectLayout.ToString();
							CommandOutputException exception = new CommandOutputException();
							foreach ( BuildStatus status in builder.Status )
							{
								string code = status.No.ToString( CultureInfo.InvariantCulture );
								CommandOutputException ex = new CommandOutputException( layoutName, code, status.ItemName, status.Description );
								exception.Add( ex );
							}
							throw exception;
						}
						try
						{
							// Command bytes are buffered in memory first and then sent to the
							// named printer in one call.
							using ( MemoryStream stream = new MemoryStream() )
							{
								builder.Save( stream );

								// プリンタに出力
								PrinterDriver driver = new PrinterDriver( printerName );
								driver.SendBytes( Application.ProductName, stream );
							}
							mLastOutputPrinterName = printerName;
						}
						catch ( Exception ex )
						{
							// Any send failure becomes an IOException. It is not a
							// CommandOutputException, so it skips the error grid and reaches the
							// outer message box.
							throw new IOException( ErrorMessage.CommandOutputError, ex );
						}
					}
				}
				catch ( CommandOutputException exception )
				{
					// プリンタステータス類のエラー
					commandOutputExceptions.Add( exception );
				}
				finally
				{
					Cursor.Current = oldCursor;
				}

				// プリンタステータス類のエラー
				if ( commandOutputExceptions.Count > 0 )
				{
					// Build errors and errors returned by the printing dialog are shown together
					// in one grid dialog after the cursor is restored.
					ShowCommandErrorDialog( commandOutputExceptions );
				}
			}
			catch ( Exception ex )
			{
				MessageBox.Show( ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error );
			}
		}
		#endregion

		#region コントロールイベント
		/// <summary>
		/// コントロールのスケーリング
		/// </summary>
		protected override void ScaleControl( SizeF factor, BoundsSpecified specified )
		{
			// The grid's row-header width and fixed column widths are not scaled automatically, so
			// they are multiplied here; for example factor 1.5 turns width 100 into 150.
			// Auto-sized columns are skipped.
			base.ScaleControl( factor, specified );
			if ( this.ScaleChildren )
			{
				if ( ( specified & BoundsSpecified.Width ) == BoundsSpecified.Width )
				{
					// DataGridViewの行ヘッダ幅
					dataGridViewInput.RowHeadersWidth = (int)( dataGridViewInput.RowHeadersWidth * factor.Width );

					// DataGridViewの列幅
					foreach ( DataGridViewColumn column in dataGridViewInput.Columns )
					{
						if ( ( column.AutoSizeMode == DataGridViewAutoSizeColumnMode.None ) ||
							( column.AutoSizeMode == DataGridViewAutoSizeColumnMode.NotSet && dataGridViewInput.AutoSizeColumnsMode == DataGridViewAutoSizeColumnsMode.None ) )
						{
							column.Width = (int)( column.Width * factor.Width );
						}
					}
				}
			}
		}
		#endregion

		#region 初期化処理メソッド
		/// <summary>
		/// プロジェクトを開く
		/// </summary>
		/// <param name="projectPath">プロジェクトファイル名</param>
		/// <returns>プロジェクトクラス</returns>
		protected static Project OpenProject( string projectPath )
		{
			// Loops until a project opens or the user cancels. A failed open shows a warning and
			// clears the path, so the next pass asks through the file dialog.
			Project result = null;
			bool cancel = false;
			while ( result == null && cancel == false )
			{
				if ( string.IsNullOrEmpty( projectPath ) )
				{
					// プロジェクトオープンダイアログ
					using ( OpenFileDialog dialog = new OpenFileDialog() )
					{
						string[] archiveExtensions = PathUtils.Default.ReadableProjectArchiveExtensions;
						string[] projectExtensions = PathUtils.Default.ReadableProjectExtensions;

						string filter;
						// A filter is built only when there are as many archive extensions as
						// project extensions and that count is 1 to 3. The format takes all
						// archive extensions first, then the project extensions; any other case
						// uses an empty filter.
						if ( archiveExtensions.Length == projectExtensions.Length )
						{
							int length = archiveExtensions.Length;
							switch ( length )
							{
								case 1:
									filter = string.Format( CultureInfo.InvariantCulture, Strings.FilterProjectFile, archiveExtensions[0], projectExtensions[0] );
									break;

								case 2:
									filter = string.Format( CultureInfo.InvariantCulture, Strings.FilterProjectFile2, archiveExtensions[0], archiveExtensions[1], projectExtensions[0], projectExtensions[1] );
									break;

								case 3:
									filter = string.Format( CultureInfo.InvariantCulture, Strings.FilterProjectFile3, archiveExtensions[0], archiveExtensions[1], archiveExtensions[2], projectExtensions[0], projectExtensions[1], projectExtensions[2] );
									break;

								default:
									filter = string.Empty;
									break;
							}
						}
						else
						{
							filter = string.Empty;
						}

						dialog.AddExtension = true;
						dialog.CheckFileExists = true;
						dialog.Filter = filter;
						dialog.Multiselect = false;
						dialog.Title = Strings.TitleOpenProjectFile;
						dialog.RestoreDirectory = true;

						DialogResult dialogResult = dialog.ShowDialog();
						if ( dialogResult == DialogResult.OK )
						{
							projectPath = dialog.FileName;
						}
						else
						{
							cancel = true;
						}
					}
				}
				if ( cancel == false )
				{
					try
					{
						// The project is opened with Windows fonts, the printer number always
						// readable, and an empty era name with additional value 0.
						Project.UserConfigurations config = new Project.UserConfigurations();
						config.IsUsingWindowsFont = true;				// Windowsのフォントを利用
						config.IsAllowToReferPrinterNo = true;			// 機器番号をいつでも参照
						config.EraName = string.Empty;
						config.EraAdditionalValue = 0;

						// プロジェクトを開く
						result = Project.Open( projectPath, config, null );
					}
					catch ( Exception ex )
					{
						MessageBox.Show( ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning );
					}
				}
				// Cleared after every pass so that a retry never opens the same path again without
				// asking.
				projectPath = string.Empty;
			}
			return result;
		}

		/// <summary>
		/// レイアウト選択
		/// </summary>
		/// <param name="project">プロジェクト</param>
		/// <param name="layoutNo">レイアウト番号</param>
		/// <returns>レイアウトビュー</returns>
		private static ProjectLayout SelectLayout( Project project, int layoutNo )
		{
			// Returns the layout whose No matches. Otherwise the user picks one in
			// LayoutSelectionDialog, and null comes back on cancel, which makes Load close.
			ProjectLayout result = null;
			IList<ProjectLayout> projectLayouts = project.Layouts;
			foreach ( ProjectLayout projectLayout in projectLayouts )
			{
				if ( projectLayout.No == layoutNo )
				{
					result = projectLayout;
					break;
				}
			}
			if ( result == null )
			{
				using ( LayoutSelectionDialog dialog = new LayoutSelectionDialog( projectLayouts ) )
				{
					DialogResult dialogResult = dialog.ShowDialog();
					if ( dialogResult == DialogResult.OK )
					{
						result = dialog.SelectedLayout;
					}
				}
			}

			return result;
		}

		/// <summary>
		/// レイアウト設定
		/// </summary>
		private void SetLayouts()
		{
			// Layouts are added as objects, so the combo shows each one's ToString text.
			ComboBox.ObjectCollection items = comboBoxLayout.Items;

			foreach (ProjectLayout layout in mSelectableLayouts)
			{
				items.Add(layout);
			}

			int index = items.IndexOf(mProjectLayout);
			if (index < 0)
			{
				index = 0;
			}
			// Selection follows mSelectedLayoutIndex, and setting it raises SelectedIndexChanged.
			comboBoxLayout.SelectedIndex = mSelectedLayoutIndex;

			// レイアウトが1つしかない場合は非表示
			if (items.Count <= 1)
			{
				comboBoxLayout.Visible = false;
				labelLayout.Visible = false;
			}
		}

		/// <summary>
		/// レイアウト選択変更時
		/// </summary>
		private void comboBoxLayout_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Switching layout rebuilds the item lists and the grid. Values already written by
			// SetInputValue stay in the previous layout's object.
			OnSelectedLayout();
			SetGrid();
		}

		/// <summary>
		/// 選択されたレイアウトと、その入力項目を設定
		/// </summary>
		private void OnSelectedLayout()
		{
			// Relies on the combo items and mSelectableLayouts being in the same order, as
			// SetLayouts adds them.
			mSelectedLayoutIndex = comboBoxLayout.SelectedIndex;
			mProjectLayout = mSelectableLayouts[mSelectedLayoutIndex];

			// 入力項目 (印字枚数が入力項目でない時は、None入力の印字枚数として最後に表示)
			mInputItems.Clear();
			mNoneInputQuantity = null;
			Layout layout = mProjectLayout.LayoutObjectForPreview;
			LayoutItemPrintQuantity quantity = layout.ItemPrintQuantity;
			bool isQuantityInput = false;
			// Keeps only LayoutInputItem entries whose Item is an input item, and notes by
			// reference whether the print-quantity item is one of them.
			foreach ( object item in layout.GetInput().GetAllInputDisplayItems( false ) )
			{
				LayoutInputItem inputItem = item as LayoutInputItem;
				if ( inputItem != null && inputItem.Item != null && inputItem.Item.IsInputItem )
				{
					mInputItems.Add( inputItem );
					isQuantityInput |= ( inputItem.Item == quantity );
				}
			}
			// A quantity that is not an input item is kept separately and shown as the last,
			// read-only row.
			if ( isQuantityInput == false )
			{
				mNoneInputQuantity = quantity;
			}
		}

		/// <summary>
		/// グリッドビュー設定
		/// </summary>
		private void SetGrid()
		{
			// Header numbers come from i + 1 over mInputItems, so they follow input order. They
			// can skip a number when an item yields no row, for example a date-time item with
			// neither option.
			dataGridViewInput.Rows.Clear();
			for ( int i = 0; i < mInputItems.Count; i++ )
			{
				LayoutItem layoutItem = mInputItems[i].Item;
				if ( layoutItem != null )
				{
					if ( layoutItem is LayoutItemGraphic )
					{
						string layoutItemTypeName = GetLayoutItemTypeName( layoutItem );
						DataGridViewRowCollection rows = dataGridViewInput.Rows;
						string layoutItemDisplayName = layoutItem.DisplayName;
						// Graphic rows show the item's DirectGraphic image and get double height
						// so the picture is visible.
						int index = rows.Add( new object[] { layoutItemDisplayName, layoutItemTypeName, ((LayoutItemGraphic)layoutItem).DirectGraphic } );
						DataGridViewRow row = rows[index];
						row.HeaderCell.Value = ( i + 1 ).ToString( CultureInfo.InvariantCulture );
						row.Height *= 2;
						row.Tag = layoutItem;
					}
					else if ( layoutItem is LayoutItemDateTime )
					{
						// A date-time item can produce two rows tagged with the same item: the
						// add-value text row and the separate-printing choice row. SetInputValue
						// tells them apart by the value's type.
						LayoutItemDateTime editerDateTime = (LayoutItemDateTime)layoutItem;

						// 加算値は常にあるので、必ず出力
						if ( editerDateTime.InputAddValue == true )
						{
							string layoutItemTypeName = GetLayoutItemTypeName( editerDateTime );
							DataGridViewRowCollection rows = dataGridViewInput.Rows;
							int addValue;
							try
							{
								bool fixedValue;
								if ( editerDateTime.DataSet == true )
								{
									addValue = EditDateTime.EditDateTimeAdditionalValue( editerDateTime, LayoutItem.EditMode.Preview, 1, out fixedValue );
								}
								else
								{
									addValue = EditDateTime.EditDateTimeAdditionalValue( editerDateTime, LayoutItem.EditMode.Preview, 1, out fixedValue );
								}
							}
							catch
							{
								// If the current add value cannot be computed, the row shows the
								// item's AddValueMin.
								addValue = editerDateTime.AddValueMin;
							}
							string addValueText = addValue.ToString( CultureInfo.InvariantCulture );
							int index = rows.Add( new object[] { layoutItem.DisplayName, layoutItemTypeName, addValueText } );
							DataGridViewRow row = rows[index];
							row.HeaderCell.Value = ( i + 1 ).ToString( CultureInfo.InvariantCulture );
							row.Tag = editerDateTime;
						}

						if ( editerDateTime.AllowSeparatelyPrinting == true )
						{
							string layoutItemDisplayName;
							string layoutItemTypeName;
							if ( editerDateTime.InputAddValue == true )
							{
								// When the add-value row precedes it, this row gets a blank name,
								// type and header, so the two rows read as one item.
								layoutItemDisplayName = string.Empty;
								layoutItemTypeName = string.Empty;
							}
							else
							{
								layoutItemDisplayName = editerDateTime.DisplayName;
								layoutItemTypeName = GetLayoutItemTypeName( editerDateTime );
							}
							DataGridViewRowCollection rows = dataGridViewInput.Rows;
							int index = rows.Add( new object[] { layoutItemDisplayName, layoutItemTypeName, editerDateTime.SeparatelyPrinting } );
							DataGridViewRow row = rows[index];
							if ( editerDateTime.InputAddValue == false )
							{
								row.HeaderCell.Value = ( i + 1 ).ToString( CultureInfo.InvariantCulture );
							}
							row.Tag = editerDateTime;
						}
					}
					else
					{
						string layoutItemTypeName = GetLayoutItemTypeName( layoutItem );
						DataGridViewRowCollection rows = dataGridViewInput.Rows;
						string layoutItemDisplayName = layoutItem.DisplayName;
						LayoutItemField field = layoutItem as LayoutItemField;
						if ( field != null )
						{
							if ( field.DataType == DataTypes.Text && field.TextUseage == TextUseageTypes.Input )
							{
								// Text fields whose usage is Input get their fixed text appended
								// to the display name through the TextUseageFixed format.
								layoutItemDisplayName += string.Format( CultureInfo.InvariantCulture, Strings.TextUseageFixed, field.Text );
							}
						}
						int index = rows.Add( new object[] { layoutItemDisplayName, layoutItemTypeName, layoutItem.InputValue } );
						DataGridViewRow row = rows[index];
						row.HeaderCell.Value = ( i + 1 ).ToString( CultureInfo.InvariantCulture );
						row.Tag = layoutItem;
					}
				}
			}

			if ( mNoneInputQuantity != null )
			{
				string layoutItemTypeName = GetLayoutItemTypeName( mNoneInputQuantity );
				DataGridViewRowCollection rows = dataGridViewInput.Rows;
				string layoutItemDisplayName = mNoneInputQuantity.DisplayName;
				EditPrintQuantity edit = EditPrintQuantity.GetEditResult( mNoneInputQuantity, LayoutItem.EditMode.Preview );
				int index = rows.Add( new object[] { layoutItemDisplayName, layoutItemTypeName, edit.Text } );
				rows[index].ReadOnly = true;

				// ReadOnly=Trueのとき、デフォルトのセルスタイルの背景色は灰色ではないので変更する
				// (セルスタイルForeColor変更してもコントロール自体が無効なため、色は変わらず文字だけ薄黒くなる)
				rows[index].DefaultCellStyle.BackColor = Color.LightGray;

				DataGridViewRow row = rows[index];
				// The header is the row count after adding, which is this row's 1-based position;
				// for example after 4 rows it shows "5".
				row.HeaderCell.Value = rows.Count.ToString( CultureInfo.InvariantCulture );
				row.Tag = mNoneInputQuantity;
			}
		}

		/// <summary>
		/// レイアウトアイテム型名文字列取得
		/// </summary>
		/// <param name="layoutItem">レイアウトアイテム</param>
		/// <returns>レイアウトアイテム型名</returns>
		public static string GetLayoutItemTypeName( LayoutItem layoutItem )
		{
			// Checks run in the order written and the first matching type wins. A join-input item
			// takes its Parent's name recursively, and unmatched types give an empty string.
			string result;

			if ( layoutItem is LayoutItemText )
			{
				result = Strings.LayoutItemText;
			}
			else if ( layoutItem is LayoutItemBarcode )
			{
				result = Strings.LayoutItemBarcode;
			}
			else if ( layoutItem is LayoutItemPrice )
			{
				result = Strings.LayoutItemPrice;
			}
			else if ( layoutItem is LayoutItemDateTime )
			{
				result = Strings.LayoutItemDateTime;
			}
			else if ( layoutItem is LayoutItemSequence )
			{
				result = Strings.LayoutItemSequence;
			}
			else if ( layoutItem is LayoutItemGraphicField )
			{
				result = Strings.LayoutItemGraphicField;
			}
			else if ( layoutItem is LayoutItemGraphic )
			{
				result = Strings.LayoutItemGraphic;
			}
			else if ( layoutItem is LayoutItemJoinInput )
			{
				result = GetLayoutItemTypeName( ( (LayoutItemJoinInput)layoutItem ).Parent );
			}
			else
			{
				result = string.Empty;
			}

			return result;
		}

		/// <summary>
		/// 行
		/// </summary>
		private void SetInputValue( int index, object value )
		{
			// Writes a grid value into the row's item with test-print mode off. It throws on
			// invalid input, which EditingControl_PreviewKeyDown and CellValidating rely on to
			// keep the editor open.
			LayoutItem layoutItem = dataGridViewInput.Rows[index].Tag as LayoutItem;
			if ( layoutItem is LayoutItemGraphic )
			{
				// Any value that is not a Bitmap, including null, is passed as null and clears the
				// graphic.
				Bitmap bitmap = value as Bitmap;
				( layoutItem as LayoutItemGraphic ).SetInputGraphicWithCheck( bitmap, false );
			}
			else if ( layoutItem is LayoutItemDateTime )
			{
				LayoutItemDateTime editLayoutDateTime = ( layoutItem as LayoutItemDateTime );
				// A string sets the add value; a SeparatelyPrintingTypes value sets the
				// separate-printing option; other types change nothing.
				if ( value is string )
				{
					editLayoutDateTime.SetInputValueWithCheck( (string)value, false );
				}
				else if ( value is SeparatelyPrintingTypes )
				{
					editLayoutDateTime.SeparatelyPrinting = (SeparatelyPrintingTypes)value;
				}
			}
			else
			{
				// Other items accept only strings; a non-string value is ignored.
				string text = value as string;
				if ( text != null )
				{
					layoutItem?.SetInputValueWithCheck( text, false );
				}
			}
		}

		/// <summary>
		/// レイアウト出力可能か
		/// </summary>
		/// <param name="testPrint">試験印刷か</param>
		/// <returns>true;出力可能,false:不可</returns>
		private bool IsRunable( bool testPrint )
		{
			// Runs in two phases. First every tagged row's cell is written into its item again,
			// stopping at the first failure with that cell selected. Then the whole layout is
			// checked. Returns true only if both phases pass.
			bool cancel = false;
			LayoutItem layoutItem;

			string textValue;
			Bitmap bitmapValue;

			// 表示されているセルの入力値を反映させる
			foreach ( DataGridViewRow row in dataGridViewInput.Rows )
			{
				try
				{
					layoutItem = row.Tag as LayoutItem;
					if ( layoutItem != null )
					{
						// 値を取得
						DataGridViewCell cell = row.Cells[dataGridViewTextComboImageColumnInputValue.Name];
						object value = cell.Value;
						// Null counts as empty text. A string is used as text, a Bitmap as a
						// graphic, and any other value, such as a date-time separate-printing
						// choice, writes nothing.
						if ( value == null )
						{
							textValue = string.Empty;
							bitmapValue = null;
						}
						else
						{
							if ( value is string )
							{
								textValue = (string)value;
							}
							else
							{
								textValue = null;
							}

							if ( value is Bitmap )
							{
								bitmapValue = (Bitmap)value;
							}
							else
							{
								bitmapValue = null;
							}
						}

						// 入力チェック
						if ( testPrint == false && string.IsNullOrEmpty( textValue ) && layoutItem is LayoutItemPrintQuantity )
						{
							LayoutItemPrintQuantity quantityItem = layoutItem as LayoutItemPrintQuantity;
							if ( quantityItem.DataType == DataTypes.Text )
							{
								textValue = "1";				// 印字枚数が空の時に1を入力
							}
						}
						if ( textValue != null )
						{
							layoutItem.SetInputValueWithCheck( textValue, testPrint );
						}
						else if ( layoutItem is LayoutItemGraphic )
						{
							( layoutItem as LayoutItemGraphic ).SetInputGraphicWithCheck( bitmapValue, testPrint );
						}
					}
				}
				catch ( Exception ex )
				{
					cancel = true;
					dataGridViewInput.ClearSelection();
					dataGridViewInput.CurrentCell = row.Cells[dataGridViewTextComboImageColumnInputValue.Name];
					dataGridViewInput.CurrentCell.Selected = true;
					dataGridViewInput.Select();
					MessageBox.Show( ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning );
				}
				if ( cancel == true )
				{
					break;
				}
			}

			// すべて入力されてない場合の入力チェック
			if ( cancel == false )
			{
				try
				{
					// Collects every shown item together with its Name; both lists go to the
					// layout-wide check below.
					List<LayoutItem> itemList = new List<LayoutItem>();
					List<string> maskPropertyNames = new List<string>();

					foreach ( DataGridViewRow row in dataGridViewInput.Rows )
					{
						layoutItem = row.Tag as LayoutItem;
						if ( layoutItem != null )
						{
							itemList.Add( layoutItem );
							maskPropertyNames.Add( layoutItem.Name );
						}
					}

					LayoutItemFinder finder = new LayoutItemFinder( mProjectLayout.LayoutObjectForPreview, mProjectLayout );

					// 所属しているオブジェクト全体をチェック。
					// (紐づけられたデータ等、必要かつ入力ダイアログで入力されないデータもチェックしたいので
					// LayoutObjectForPreviewを渡している。)
					PropertyInputCheck.CheckInputEmulator( itemList, finder, maskPropertyNames );
				}
				catch ( Exception ex )
				{
					cancel = true;
					dataGridViewInput.Select();
					MessageBox.Show( ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning );
				}
			}
			return cancel == false;
		}
		#endregion

		#region プリンタ設定メソッド
		/// <summary>
		/// プリンタ設定
		/// </summary>
		private void SetPrinters()
		{
			// Printers are listed only when test printing is available. The last used printer is
			// preselected if it is installed, otherwise the first one. With none installed the
			// index stays -1, and UpdatePreviewTestPrintButton then disables test print.
			if ( IsEnabledTestPrint )
			{
				// 有効
				comboBoxPrinters.Enabled = true;

				// プリンタ一覧
				ComboBox.ObjectCollection items = comboBoxPrinters.Items;
				StringCollection printers = PrinterDriver.GetInstalledTelriviaPrinters();
				foreach ( string printer in printers )
				{
					items.Add( printer );
				}
				if ( string.IsNullOrEmpty( mLastOutputPrinterName ) == false && comboBoxPrinters.Items.Contains( mLastOutputPrinterName ) )
				{
					comboBoxPrinters.SelectedItem = mLastOutputPrinterName;
				}
				if ( comboBoxPrinters.SelectedIndex < 0 && items.Count > 0 )
				{
					comboBoxPrinters.SelectedIndex = 0;
				}
			}
			else
			{
				// 無効
				comboBoxPrinters.Enabled = false;
			}
		}
		#endregion

		#region Help
		#region コンテキストメニューによる編集処理
		/// <summary>
		/// 切り取り
		/// </summary>
		/// <returns>操作したかどうか</returns>
		private bool Cut()
		{
			// Returns Delete's result, so Ctrl+X counts as handled on any graphic input cell, even
			// one without an image.
			Copy();
			return Delete();
		}

		/// <summary>
		/// コピー
		/// </summary>
		/// <returns>操作したかどうか</returns>
		private bool Copy()
		{
			// Works on any single selected cell that holds a Bitmap. It returns false otherwise,
			// so Ctrl+C on text reaches the editor or grid.
			DataGridViewCell cell;
			DataGridViewSelectedCellCollection cells = dataGridViewInput.SelectedCells;
			if ( cells.Count == 1 )
			{
				cell = cells[0];
			}
			else
			{
				cell = null;
			}
			Bitmap bitmap;
			if ( cell == null )
			{
				bitmap = null;
			}
			else
			{
				bitmap = cell.Value as Bitmap;
			}
			bool result;
			if ( bitmap == null )
			{
				result = false;
			}
			else
			{
				Clipboard.SetImage( bitmap );
				result = true;
			}
			return result;
		}

		/// <summary>
		/// 貼り付け
		/// </summary>
		/// <returns>操作したかどうか</returns>
		private bool Paste()
		{
			// Returns true for any graphic input cell, even when the clipboard holds no Bitmap, in
			// which case nothing changes.
			DataGridViewCell cell;
			DataGridViewSelectedCellCollection cells = dataGridViewInput.SelectedCells;
			if ( cells.Count == 1 )
			{
				cell = cells[0];
			}
			else
			{
				cell = null;
			}
			DataGridViewCell graphicCell;
			if ( cell == null )
			{
				graphicCell = null;
			}
			else
			{
				LayoutItemGraphic graphic = dataGridViewInput.Rows[cell.RowIndex].Tag as LayoutItemGraphic;
				if ( cell.ColumnIndex == dataGridViewTextComboImageColumnInputValue.Index && graphic != null )
				{
					graphicCell = cell;
				}
				else
				{
					graphicCell = null;
				}
			}
			bool result;
			if ( graphicCell == null )
			{
				result = false;
			}
			else
			{
				Bitmap bitmap = Clipboard.GetImage() as Bitmap;
				if ( bitmap != null )
				{
					graphicCell.Value = bitmap;
					SetInputValue( graphicCell.RowIndex, bitmap );
				}
				result = true;
			}
			return result;
		}

		/// <summary>
		/// 削除
		/// </summary>
		/// <returns>操作したかどうか</returns>
		private bool Delete()
		{
			// Clears both the cell and the item's graphic; returns false outside a graphic input
			// cell so the Delete key keeps its normal effect.
			DataGridViewCell cell;
			DataGridViewSelectedCellCollection cells = dataGridViewInput.SelectedCells;
			if ( cells.Count == 1 )
			{
				cell = cells[0];
			}
			else
			{
				cell = null;
			}
			DataGridViewCell graphicCell;
			if ( cell == null )
			{
				graphicCell = null;
			}
			else
			{
				LayoutItemGraphic graphic = dataGridViewInput.Rows[cell.RowIndex].Tag as LayoutItemGraphic;
				if ( cell.ColumnIndex == dataGridViewTextComboImageColumnInputValue.Index && graphic != null )
				{
					graphicCell = cell;
				}
				else
				{
					graphicCell = null;
				}
			}
			bool result;
			if ( graphicCell == null )
			{
				result = false;
			}
			else
			{
				graphicCell.Value = null;
				SetInputValue( graphicCell.RowIndex, null );
				result = true;
			}
			return result;
		}
		#endregion

		/// <summary>
		/// プレビュー・試験印刷ボタンの有効状態更新
		/// </summary>
		private void UpdatePreviewTestPrintButton()
		{
			// Test print needs the device feature and a selected printer; preview needs only the
			// feature.
			buttonPreview.Enabled = IsEnabledPreview;
			buttonTestPrint.Enabled = IsEnabledTestPrint && !( comboBoxPrinters.SelectedIndex < 0 );
		}

		/// <summary>
		/// コマンド出力エラーダイアログ表示
		/// </summary>
		/// <param name="exceptions">コマンド出力エラーリスト</param>
		public static void ShowCommandErrorDialog( IList<CommandOutputException> exceptions )
		{
			// DataGirdViewへ設定するデータテーブル作成
			System.Data.DataTable dataTable = new System.Data.DataTable();
			// The table has an image column with an empty caption, followed by layout name, code,
			// item and description. Only inner exceptions become rows, so an outer exception
			// without inner ones adds nothing.
			dataTable.Locale = CultureInfo.InvariantCulture;
			System.Data.DataColumn dataColumn = dataTable.Columns.Add( Strings.CommandOutputErrorCategory, typeof( System.Drawing.Image ) );
			dataColumn.Caption = string.Empty;
			dataTable.Columns.Add( Strings.CommandOutputErrorLayoutName );
			dataTable.Columns.Add( Strings.CommandOutputErrorCode );
			dataTable.Columns.Add( Strings.CommandOutputErrorItem );
			dataTable.Columns.Add( Strings.CommandOutputErrorDescription );

			// エラーアイコン作成
			Size iconSize = new Size( 16, 16 );
			// Warning and error icons are scaled to 16×16 for the first column, and each gets a
			// bracketed localized label in its Tag.
			Bitmap warningIcon = System.Drawing.SystemIcons.Warning.ToBitmap();		// 警告アイコン 
			Bitmap warningBitmap = new Bitmap( warningIcon, iconSize );
			warningIcon.Tag = string.Format( "[{0}]", Strings.Warning );
			warningBitmap.Tag = string.Format( "[{0}]", Strings.Warning );

			Bitmap errorIcon = System.Drawing.SystemIcons.Error.ToBitmap();			// エラーアイコン
			Bitmap errorBitmap = new Bitmap( errorIcon, iconSize );
			errorIcon.Tag = string.Format( "[{0}]", Strings.Error );
			errorBitmap.Tag = string.Format( "[{0}]", Strings.Error );

			// データテーブルの行データ配列のサイズ
			int objectsLength = dataTable.Columns.Count;

			// データテーブルへ行を設定
			foreach ( CommandOutputException ex in exceptions )
			{
				foreach ( CommandOutputException innerException in ex.InnerCommandOutputExceptions )
				{
					// The row array has one slot per column and is filled in column order; a
					// CommandOutputWarningException gets the warning icon, any other inner
					// exception the error icon.
					object[] values = new object[objectsLength];
					int valueIndex = 0;
					if ( innerException is CommandOutputWarningException )
					{
						values[valueIndex] = warningBitmap;
					}
					else
					{
						values[valueIndex] = errorBitmap;
					}
					valueIndex++;
					values[valueIndex] = innerException.LayoutName;
					valueIndex++;
					values[valueIndex] = innerException.ErrorCode;
					valueIndex++;
					values[valueIndex] = innerException.FieldName;
					valueIndex++;
					values[valueIndex] = innerException.Message;
					valueIndex++;

					dataTable.Rows.Add( values );
				}
			}
			// Shown modally, with row headers visible, over the built table.
			using ( MessageGridDialog dialog = new MessageGridDialog() )
			{
				dialog.Text = Strings.CommandOutputTitle;
				dialog.DataSource = dataTable;
				dialog.RowHeadersVisible = true;
				dialog.ShowDialog();
			}
		}

		/// <summary>
		/// ヘルプを表示します
		/// </summary>
		private void ShowHelp()
		{
			// Opens the help topic keyed by this dialog's name.
			HelpInfo.ShowHelp( "InputValueDialog" );
		}
		#endregion
	}
}
