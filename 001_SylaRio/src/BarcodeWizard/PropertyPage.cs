/*
 * Base class for wizard pages that edit a chosen subset of barcode properties in a PropertyGrid. A
 * derived class passes the barcode and the property names to the constructor and overrides Title,
 * Description and, if needed, the navigation methods, whose defaults all return true. Each time
 * the page becomes visible, the grid gets a new PropertySubset over the barcode, so values changed
 * on other pages appear. OnFinished lets derived classes raise Finished.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using DalleTro.Elements;
using SylaRio.PropertyDataDialog;

namespace SylaRio.BarcodeWizard
{
    /// <summary>
    /// バーコードの決められたプロパティをプロパティグリッドで編集するウィザードページの基底クラスです。
    /// </summary>
    public class PropertyPage : UserControl, IWizardPage
    {
        private PropertyGrid propertyGrid;

        /// <summary>
        /// 編集対象のバーコード
        /// </summary>
        private LayoutItemBarcode mBarcode;

        /// <summary>
        /// 編集するプロパティの名前
        /// </summary>
        private string[] mPropertyNames;

        /// <summary>
        /// 終了イベント
        /// </summary>
        public event EventHandler Finished;

        /// <summary>
        /// 新しいインスタンスを初期化します。
        /// </summary>
        /// <param name="barcode">編集対象のバーコード</param>
        /// <param name="propertyNames">編集するプロパティの名前</param>
        protected PropertyPage(LayoutItemBarcode barcode, params string[] propertyNames)
        {
            mBarcode = barcode;
            // The names are kept as given for each later PropertySubset; because of params, a
            // caller may pass none.
            mPropertyNames = propertyNames;
            this.propertyGrid = new PropertyGrid();
            this.SuspendLayout();
            this.propertyGrid.Dock = DockStyle.Fill;
            this.propertyGrid.Name = "propertyGrid";
            // Hides the toolbar, so the user cannot switch the grid's sort or view mode.
            this.propertyGrid.ToolbarVisible = false;
            this.propertyGrid.TabIndex = 0;
            this.Controls.Add(this.propertyGrid);
            this.Size = new Size(484, 260);
            this.VisibleChanged += new EventHandler(this.PropertyPage_VisibleChanged);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// 編集対象のバーコード
        /// </summary>
        protected LayoutItemBarcode Barcode
        {
            get { return mBarcode; }
        }

        /// <summary>
        /// ページタイトル
        /// </summary>
        public virtual string Title
        {
            get { return string.Empty; }
        }

        /// <summary>
        /// ページ説明
        /// </summary>
        public virtual string Description
        {
            get { return string.Empty; }
        }

        /// <summary>
        /// ページ[戻る]ボタンクリック
        /// </summary>
        public virtual bool OnWizardPageBack()
        {
            return true;
        }

        /// <summary>
        /// ページ[次へ]ボタンクリック。値はプロパティグリッドで直接設定済みです。
        /// </summary>
        public virtual bool OnWizardPageNext(bool finish)
        {
            // Returning true lets the wizard move on; derived pages such as ItemNamePage override
            // this to block an invalid value.
            return true;
        }

        /// <summary>
        /// ページ[キャンセル]ボタンクリック
        /// </summary>
        public virtual bool OnWizardPageCancel()
        {
            return true;
        }

        /// <summary>
        /// Finished イベントを発生させます。
        /// </summary>
        protected void OnFinished()
        {
            // Copying the delegate to a local first keeps a handler removed between the null check
            // and the call from causing a null invocation.
            EventHandler handler = Finished;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Runs both when the page is shown and when it is hidden; only showing rebuilds the grid's
        /// object.
        /// </summary>
        private void PropertyPage_VisibleChanged(object sender, EventArgs e)
        {
            // 前のページで変わった値を表示するため、表示のたびに読み直す
            if (this.Visible)
            {
                this.propertyGrid.SelectedObject = new PropertySubset(mBarcode, mPropertyNames);
            }
        }
    }
}
