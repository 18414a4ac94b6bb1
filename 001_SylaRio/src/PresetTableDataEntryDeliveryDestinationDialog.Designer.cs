using System.Windows.Forms;
namespace SylaRio
{
	partial class PresetTableDataEntryDeliveryDestinationDialog
	{
		/// <summary>
		/// 必要なデザイナー変数です。
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// 使用中のリソースをすべてクリーンアップします。
		/// </summary>
		/// <param name="disposing">マネージ リソースを破棄する場合は true を指定し、その他の場合は false を指定します。</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows フォーム デザイナーで生成されたコード

		/// <summary>
		/// デザイナー サポートに必要なメソッドです。このメソッドの内容を
		/// コード エディターで変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PresetTableDataEntryDeliveryDestinationDialog));
			this.buttonOk = new System.Windows.Forms.Button();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.labelSelectEnableStoreTables = new System.Windows.Forms.Label();
			this.labelSelectStoreTables = new System.Windows.Forms.Label();
			this.listViewSelectEnableStoreTables = new System.Windows.Forms.ListView();
			this.columnHeaderSelectEnableStoreTables = new System.Windows.Forms.ColumnHeader();
			this.listViewSelectStoreTables = new System.Windows.Forms.ListView();
			this.columnHeaderSelectStoreTables = new System.Windows.Forms.ColumnHeader();
			this.buttonAddStoreTable = new System.Windows.Forms.Button();
			this.buttonLeaveStoreTable = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// buttonOk
			// 
			this.buttonOk.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buttonOk.ForeColor = System.Drawing.Color.Black;
			resources.ApplyResources(this.buttonOk, "buttonOk");
			this.buttonOk.Name = "buttonOk";
			this.buttonOk.UseVisualStyleBackColor = true;
			// 
			// buttonCancel
			// 
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			resources.ApplyResources(this.buttonCancel, "buttonCancel");
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.UseVisualStyleBackColor = true;
			// 
			// labelSelectEnableStoreTables
			// 
			resources.ApplyResources(this.labelSelectEnableStoreTables, "labelSelectEnableStoreTables");
			this.labelSelectEnableStoreTables.Name = "labelSelectEnableStoreTables";
			// 
			// labelSelectStoreTables
			// 
			resources.ApplyResources(this.labelSelectStoreTables, "labelSelectStoreTables");
			this.labelSelectStoreTables.Name = "labelSelectStoreTables";
			// 
			// listViewSelectEnableStoreTables
			// 
			this.listViewSelectEnableStoreTables.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeaderSelectEnableStoreTables});
			this.listViewSelectEnableStoreTables.FullRowSelect = true;
			this.listViewSelectEnableStoreTables.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
			resources.ApplyResources(this.listViewSelectEnableStoreTables, "listViewSelectEnableStoreTables");
			this.listViewSelectEnableStoreTables.Name = "listViewSelectEnableStoreTables";
			this.listViewSelectEnableStoreTables.UseCompatibleStateImageBehavior = false;
			this.listViewSelectEnableStoreTables.View = System.Windows.Forms.View.Details;
			this.listViewSelectEnableStoreTables.DoubleClick += new System.EventHandler(this.listViewSelectEnableStoreTable_DoubleClick);
			this.listViewSelectEnableStoreTables.KeyDown += new System.Windows.Forms.KeyEventHandler(this.listViewSelectEnableStoreTables_KeyDown);
			// 
			// listViewSelectStoreTables
			// 
			this.listViewSelectStoreTables.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeaderSelectStoreTables});
			this.listViewSelectStoreTables.FullRowSelect = true;
			this.listViewSelectStoreTables.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
			resources.ApplyResources(this.listViewSelectStoreTables, "listViewSelectStoreTables");
			this.listViewSelectStoreTables.Name = "listViewSelectStoreTables";
			this.listViewSelectStoreTables.UseCompatibleStateImageBehavior = false;
			this.listViewSelectStoreTables.View = System.Windows.Forms.View.Details;
			this.listViewSelectStoreTables.DoubleClick += new System.EventHandler(this.listViewSelectStoreTable_DoubleClick);
			this.listViewSelectStoreTables.KeyDown += new System.Windows.Forms.KeyEventHandler(this.listViewSelectStoreTables_KeyDown);
			// 
			// buttonAddStoreTable
			// 
			resources.ApplyResources(this.buttonAddStoreTable, "buttonAddStoreTable");
			this.buttonAddStoreTable.Name = "buttonAddStoreTable";
			this.buttonAddStoreTable.UseVisualStyleBackColor = true;
			this.buttonAddStoreTable.Click += new System.EventHandler(this.buttonAddSelectStoreTable_Click);
			// 
			// buttonLeaveStoreTable
			// 
			resources.ApplyResources(this.buttonLeaveStoreTable, "buttonLeaveStoreTable");
			this.buttonLeaveStoreTable.Name = "buttonLeaveStoreTable";
			this.buttonLeaveStoreTable.UseVisualStyleBackColor = true;
			this.buttonLeaveStoreTable.Click += new System.EventHandler(this.buttonLeaveSelectStoreTable_Click);
			// 
			// PresetTableDataEntryDeliveryDestinationDialog
			// 
			this.AcceptButton = this.buttonOk;
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.buttonCancel;
			this.Controls.Add(this.buttonLeaveStoreTable);
			this.Controls.Add(this.buttonAddStoreTable);
			this.Controls.Add(this.listViewSelectStoreTables);
			this.Controls.Add(this.listViewSelectEnableStoreTables);
			this.Controls.Add(this.labelSelectStoreTables);
			this.Controls.Add(this.labelSelectEnableStoreTables);
			this.Controls.Add(this.buttonCancel);
			this.Controls.Add(this.buttonOk);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.HelpButton = true;
			this.KeyPreview = true;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "PresetTableDataEntryDeliveryDestinationDialog";
			this.ShowIcon = false;
			this.HelpButtonClicked += new System.ComponentModel.CancelEventHandler(this.PresetTableDataEntryDeliveryDestinationDialog_HelpButtonClicked);
			this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.PresetTableDataEntryDeliveryDestinationDialog_HelpRequested);
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion

		private System.Windows.Forms.Button buttonOk;
		private System.Windows.Forms.Button buttonCancel;
		private System.Windows.Forms.Label labelSelectEnableStoreTables;
		private System.Windows.Forms.Label labelSelectStoreTables;
		private System.Windows.Forms.ListView listViewSelectEnableStoreTables;
		private System.Windows.Forms.ListView listViewSelectStoreTables;
		private System.Windows.Forms.Button buttonAddStoreTable;
		private System.Windows.Forms.Button buttonLeaveStoreTable;
		private System.Windows.Forms.ColumnHeader columnHeaderSelectEnableStoreTables;
		private System.Windows.Forms.ColumnHeader columnHeaderSelectStoreTables;
	}
}
