namespace SylaRio
{
	partial class CategoryFilterSettingsDialog
	{
		/// <summary>
		/// 必要なデザイナ変数です。
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// 使用中のリソースをすべてクリーンアップします。
		/// </summary>
		/// <param name="disposing">マネージ リソースが破棄される場合 true、破棄されない場合は false です。</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows フォーム デザイナで生成されたコード

		/// <summary>
		/// デザイナ サポートに必要なメソッドです。このメソッドの内容を
		/// コード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CategoryFilterSettingsDialog));
			this.groupBoxCategory = new System.Windows.Forms.GroupBox();
			this.comboBoxCategorySmall = new System.Windows.Forms.ComboBox();
			this.comboBoxCategoryMiddle = new System.Windows.Forms.ComboBox();
			this.comboBoxCategoryLarge = new System.Windows.Forms.ComboBox();
			this.labelCategorySmall = new System.Windows.Forms.Label();
			this.labelCategoryMiddle = new System.Windows.Forms.Label();
			this.labelCategoryLarge = new System.Windows.Forms.Label();
			this.buttonClearCondition = new System.Windows.Forms.Button();
			this.buttonOK = new System.Windows.Forms.Button();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.groupBoxCategory.SuspendLayout();
			this.SuspendLayout();
			// 
			// groupBoxCategory
			// 
			resources.ApplyResources(this.groupBoxCategory, "groupBoxCategory");
			this.groupBoxCategory.Controls.Add(this.comboBoxCategorySmall);
			this.groupBoxCategory.Controls.Add(this.comboBoxCategoryMiddle);
			this.groupBoxCategory.Controls.Add(this.comboBoxCategoryLarge);
			this.groupBoxCategory.Controls.Add(this.labelCategorySmall);
			this.groupBoxCategory.Controls.Add(this.labelCategoryMiddle);
			this.groupBoxCategory.Controls.Add(this.labelCategoryLarge);
			this.groupBoxCategory.Name = "groupBoxCategory";
			this.groupBoxCategory.TabStop = false;
			// 
			// comboBoxCategorySmall
			// 
			resources.ApplyResources(this.comboBoxCategorySmall, "comboBoxCategorySmall");
			this.comboBoxCategorySmall.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxCategorySmall.FormattingEnabled = true;
			this.comboBoxCategorySmall.Name = "comboBoxCategorySmall";
			this.comboBoxCategorySmall.SelectionChangeCommitted += new System.EventHandler(this.comboBoxCategorySmall_SelectionChangeCommitted);
			// 
			// comboBoxCategoryMiddle
			// 
			resources.ApplyResources(this.comboBoxCategoryMiddle, "comboBoxCategoryMiddle");
			this.comboBoxCategoryMiddle.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxCategoryMiddle.FormattingEnabled = true;
			this.comboBoxCategoryMiddle.Name = "comboBoxCategoryMiddle";
			this.comboBoxCategoryMiddle.SelectionChangeCommitted += new System.EventHandler(this.comboBoxCategoryMiddle_SelectionChangeCommitted);
			// 
			// comboBoxCategoryLarge
			// 
			resources.ApplyResources(this.comboBoxCategoryLarge, "comboBoxCategoryLarge");
			this.comboBoxCategoryLarge.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxCategoryLarge.FormattingEnabled = true;
			this.comboBoxCategoryLarge.Name = "comboBoxCategoryLarge";
			this.comboBoxCategoryLarge.SelectionChangeCommitted += new System.EventHandler(this.comboBoxCategoryLarge_SelectionChangeCommitted);
			// 
			// labelCategorySmall
			// 
			resources.ApplyResources(this.labelCategorySmall, "labelCategorySmall");
			this.labelCategorySmall.ImageKey = global::SylaRio.Language.Strings.EmptyString;
			this.labelCategorySmall.Name = "labelCategorySmall";
			// 
			// labelCategoryMiddle
			// 
			resources.ApplyResources(this.labelCategoryMiddle, "labelCategoryMiddle");
			this.labelCategoryMiddle.ImageKey = global::SylaRio.Language.Strings.EmptyString;
			this.labelCategoryMiddle.Name = "labelCategoryMiddle";
			// 
			// labelCategoryLarge
			// 
			resources.ApplyResources(this.labelCategoryLarge, "labelCategoryLarge");
			this.labelCategoryLarge.ImageKey = global::SylaRio.Language.Strings.EmptyString;
			this.labelCategoryLarge.Name = "labelCategoryLarge";
			// 
			// buttonClearCondition
			// 
			resources.ApplyResources(this.buttonClearCondition, "buttonClearCondition");
			this.buttonClearCondition.ImageKey = global::SylaRio.Language.Strings.EmptyString;
			this.buttonClearCondition.Name = "buttonClearCondition";
			this.buttonClearCondition.UseVisualStyleBackColor = true;
			this.buttonClearCondition.Click += new System.EventHandler(this.buttonClearCondition_Click);
			// 
			// buttonOK
			// 
			resources.ApplyResources(this.buttonOK, "buttonOK");
			this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buttonOK.ImageKey = global::SylaRio.Language.Strings.EmptyString;
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.UseVisualStyleBackColor = true;
			// 
			// buttonCancel
			// 
			resources.ApplyResources(this.buttonCancel, "buttonCancel");
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.ImageKey = global::SylaRio.Language.Strings.EmptyString;
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.UseVisualStyleBackColor = true;
			// 
			// CategoryFilterSettingsDialog
			// 
			this.AcceptButton = this.buttonOK;
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.buttonCancel;
			this.Controls.Add(this.buttonCancel);
			this.Controls.Add(this.buttonOK);
			this.Controls.Add(this.buttonClearCondition);
			this.Controls.Add(this.groupBoxCategory);
			this.HelpButton = true;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "CategoryFilterSettingsDialog";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.HelpButtonClicked += new System.ComponentModel.CancelEventHandler(this.CategoryFilterSettingsDialog_HelpButtonClicked);
			this.Load += new System.EventHandler(this.CategoryFilterSettingsDialog_Load);
			this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.CategoryFilterSettingsDialog_HelpRequested);
			this.groupBoxCategory.ResumeLayout(false);
			this.groupBoxCategory.PerformLayout();
			this.ResumeLayout(false);
		}
		
		#endregion

		private System.Windows.Forms.GroupBox groupBoxCategory;
		private System.Windows.Forms.ComboBox comboBoxCategorySmall;
		private System.Windows.Forms.ComboBox comboBoxCategoryMiddle;
		private System.Windows.Forms.ComboBox comboBoxCategoryLarge;
		private System.Windows.Forms.Label labelCategorySmall;
		private System.Windows.Forms.Label labelCategoryMiddle;
		private System.Windows.Forms.Label labelCategoryLarge;
		private System.Windows.Forms.Button buttonClearCondition;
		private System.Windows.Forms.Button buttonOK;
		private System.Windows.Forms.Button buttonCancel;
	}
}
