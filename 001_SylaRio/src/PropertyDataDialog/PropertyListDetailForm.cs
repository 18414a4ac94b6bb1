/*
 * A base class for detail dialogs that show only a chosen list of one object's properties in a
 * PropertyGrid. Subclasses pass the property names to the protected constructor, and the grid
 * shows them through PropertySubset. Each edit takes effect at once, sends a change notification
 * and refreshes the grid. The close button is both the accept and the cancel button and returns
 * OK, so Esc also closes with OK.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace SylaRio.PropertyDataDialog {
    /// <summary>
    /// 編集対象の決められたプロパティだけをプロパティグリッドで編集する詳細画面の基底クラス
    /// </summary>
    public class PropertyListDetailForm : DetailForm {
        /// <summary>プロパティグリッド</summary>
        private PropertyGrid propertyGrid;
        /// <summary>閉じるボタン</summary>
        private Button buttonClose;
        /// <summary>編集するプロパティの名前</summary>
        private string[] mPropertyNames;

        /// <summary>
        /// フォームディザイナ用
        /// </summary>
        public PropertyListDetailForm() {
            InitializeComponent();
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="currentObject">プロパティを編集するオブジェクト</param>
        /// <param name="notify">変更通知を受けるフォーム</param>
        /// <param name="propertyNames">編集するプロパティの名前 (対象にないものは表示しない)</param>
        protected PropertyListDetailForm(object currentObject, INotifyPropertyValueChanged notify, params string[] propertyNames)
            : base(currentObject, notify) {
            // The names must be stored before LoadProperty reads them.
            mPropertyNames = propertyNames;
            InitializeComponent();
            // The title becomes the runtime type name, for example "LineDetailDialog".
            this.Text = this.GetType().Name;
            LoadProperty();
        }

        private void InitializeComponent() {
            this.propertyGrid = new PropertyGrid();
            this.buttonClose = new Button();
            this.SuspendLayout();
            // 
            // propertyGrid
            // 
            this.propertyGrid.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.propertyGrid.Location = new Point(8, 8);
            this.propertyGrid.Name = "propertyGrid";
            this.propertyGrid.Size = new Size(376, 250);
            this.propertyGrid.ToolbarVisible = false;
            this.propertyGrid.TabIndex = 0;
            this.propertyGrid.PropertyValueChanged += new PropertyValueChangedEventHandler(this.propertyGrid_PropertyValueChanged);
            // 
            // buttonClose
            // 
            this.buttonClose.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.buttonClose.DialogResult = DialogResult.OK;
            this.buttonClose.Location = new Point(309, 266);
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.Size = new Size(75, 23);
            this.buttonClose.TabIndex = 1;
            this.buttonClose.Text = "buttonClose";
            this.buttonClose.UseVisualStyleBackColor = true;
            // 
            // $this
            // 
            this.AcceptButton = this.buttonClose;
            this.CancelButton = this.buttonClose;
            this.ClientSize = new Size(392, 297);
            this.Controls.Add(this.propertyGrid);
            this.Controls.Add(this.buttonClose);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.ResumeLayout(false);
        }

        /// <summary>
        /// プロパティ編集するデータからプロパティ情報を読み込む
        /// </summary>
        public override void LoadProperty() {
            // The method returns early if it is called before InitializeComponent has created the
            // grid.
            if (this.propertyGrid == null) {
                return;
            }
            object currentObject = this.CurrentObject;
            // A null object clears the grid.
            this.propertyGrid.SelectedObject = (currentObject == null) ? null : new PropertySubset(currentObject, mPropertyNames);
        }

        private void propertyGrid_PropertyValueChanged(object s, PropertyValueChangedEventArgs e) {
            try {
                // By now the grid has already applied the new value. If the notification throws,
                // the message box shows the error and the refresh is skipped.
                OnPropertyValueChanged();
                // 他のプロパティの有効状態や値が変わることがあるため読み直す
                this.propertyGrid.Refresh();
            }
            catch (Exception ex) {
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }
    }
}
