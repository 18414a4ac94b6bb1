/*
 * Modal read-only grid dialog that shows whatever is assigned to DataSource, with one OK button
 * docked at the bottom that answers both Enter and Escape.
 */
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace DalleTro
{
	/// <summary>
	/// メッセージ一覧ダイアログ。データソースの表を読み取り専用のグリッドで表示します。
	/// Image の列はアイコンとして表示されます。
	/// </summary>
	public class MessageGridDialog : Form
	{
		#region メンバ変数
		private DataGridView dataGridViewMessage;
		private Panel panelButtons;
		private Button buttonOK;
		#endregion

		#region コンストラクタ
		/// <summary>
		/// コンストラクタ
		/// </summary>
		public MessageGridDialog()
		{
			InitializeComponent();
		}
		#endregion

		#region デザイナ
		private void InitializeComponent()
		{
			this.dataGridViewMessage = new System.Windows.Forms.DataGridView();
			this.panelButtons = new System.Windows.Forms.Panel();
			this.buttonOK = new System.Windows.Forms.Button();
			((System.ComponentModel.ISupportInitialize)(this.dataGridViewMessage)).BeginInit();
			this.panelButtons.SuspendLayout();
			this.SuspendLayout();
			// 
			// dataGridViewMessage
			// 
			this.dataGridViewMessage.AllowUserToAddRows = false;
			this.dataGridViewMessage.AllowUserToDeleteRows = false;
			this.dataGridViewMessage.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.DisplayedCells;
			this.dataGridViewMessage.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.DisplayedCells;
			this.dataGridViewMessage.Dock = System.Windows.Forms.DockStyle.Fill;
			this.dataGridViewMessage.Name = "dataGridViewMessage";
			this.dataGridViewMessage.ReadOnly = true;
			this.dataGridViewMessage.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
			this.dataGridViewMessage.TabIndex = 0;
			// 
			// panelButtons
			// 
			this.panelButtons.Controls.Add(this.buttonOK);
			this.panelButtons.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.panelButtons.Name = "panelButtons";
			this.panelButtons.Size = new System.Drawing.Size(484, 40);
			// 
			// buttonOK
			// 
			this.buttonOK.Anchor = System.Windows.Forms.AnchorStyles.Right;
			this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buttonOK.Location = new System.Drawing.Point(397, 8);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.Size = new System.Drawing.Size(75, 23);
			this.buttonOK.TabIndex = 1;
			this.buttonOK.Text = "OK";
			this.buttonOK.UseVisualStyleBackColor = true;
			// 
			// MessageGridDialog
			// 
			this.AcceptButton = this.buttonOK;
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.buttonOK;
			this.ClientSize = new System.Drawing.Size(484, 261);
			this.Controls.Add(this.dataGridViewMessage);
			this.Controls.Add(this.panelButtons);
			this.MinimizeBox = false;
			this.Name = "MessageGridDialog";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			((System.ComponentModel.ISupportInitialize)(this.dataGridViewMessage)).EndInit();
			this.panelButtons.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion

		#region プロパティ
		/// <summary>
		/// 表示する表 (DataTable など)
		/// </summary>
		public object DataSource
		{
			get { return dataGridViewMessage.DataSource; }
			set
			{
				// 表の列は型に合わせて作る (Image の列を自動生成に任せると、Mono では文字列の列になる)
				dataGridViewMessage.Columns.Clear();
				// Columns are cleared first so a second assignment does not stack onto the
				// previous table's columns; only a DataTable gets hand-built columns, and any
				// other source uses automatic generation.
				DataTable table = value as DataTable;
				dataGridViewMessage.AutoGenerateColumns = (table == null);
				if (table != null)
				{
					foreach (DataColumn column in table.Columns)
					{
						// A column typed Image or a subclass such as Bitmap gets an image column;
						// every other type, numbers included, is shown as text.
						DataGridViewColumn gridColumn = typeof(Image).IsAssignableFrom(column.DataType)
							? (DataGridViewColumn)new DataGridViewImageColumn()
							: new DataGridViewTextBoxColumn();
						gridColumn.DataPropertyName = column.ColumnName;
						gridColumn.HeaderText = column.Caption;
						dataGridViewMessage.Columns.Add(gridColumn);
					}
				}
				// Assigned after the columns exist so binding fills them through DataPropertyName.
				dataGridViewMessage.DataSource = value;
			}
		}

		/// <summary>
		/// 行ヘッダを表示するか
		/// </summary>
		public bool RowHeadersVisible
		{
			get { return dataGridViewMessage.RowHeadersVisible; }
			set { dataGridViewMessage.RowHeadersVisible = value; }
		}
		#endregion
	}
}
