/*
 * Lets the user pick a barcode format entry for the barcode being edited and applies it to that
 * barcode. The list is rebuilt from the barcode's printer info followed by the user settings each
 * time the page becomes visible, keeping only entries whose category group matches the barcode's.
 * Next or a double-click calls PrepareToGoToNextPage, which calls SetWizard only when the selected
 * index differs from mSelectIndex, then records it. New, Delete and Back reset mSelectIndex to -1,
 * so the next accepted selection is always applied again.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Globalization;

namespace SylaRio.BarcodeWizard {
    /// <summary>
    /// バーコードの詳細設定画面で表示される、フォーマット情報の選択ページを表すクラスです。
    /// </summary>
    public class FormatSelectionPage : System.Windows.Forms.UserControl, IWizardPage {

        /// <summary>
        /// 編集対象のバーコードオブジェクトを表すフィールドです。
        /// </summary>
        private DalleTro.Elements.LayoutItemBarcode mBarcode;

        /// <summary>
        /// 選択index番号を表すフィールドです。
        /// </summary>
        private int mSelectIndex;

        /// <summary>
        /// Finishedイベントを表すフィールドです。
        /// </summary>
        private global::System.EventHandler FinishedEvent;

        private System.Windows.Forms.Label labelDescription;
        private System.Windows.Forms.Button buttonNew;
        private System.Windows.Forms.Button buttonDelete;
        private System.Windows.Forms.ListBox listBoxFormat;

        private System.ComponentModel.IContainer components;

        #region イベント

        /// <summary>
        /// Finishedイベントを表します。
        /// </summary>
        public event System.EventHandler Finished {
            // Adds a handler without a lock: it combines onto a snapshot of FinishedEvent and
            // publishes with CompareExchange, which only succeeds if the field still equals the
            // snapshot; if another thread changed it meanwhile, the loop retries on the newer
            // value so neither subscription is lost.
            add {
                System.EventHandler handler = FinishedEvent;
                System.EventHandler handler2;
                do {
                    handler2 = handler;
                    System.EventHandler value2 = (System.EventHandler)System.Delegate.Combine(handler2, value);
                    handler = System.Threading.Interlocked.CompareExchange<System.EventHandler>(ref FinishedEvent, value2, handler2);
                }
                while ((object)handler != (object)handler2);
            }
            // Removes the same way, retrying until no other change slipped in between the snapshot
            // and the exchange; removing a handler that isn't subscribed leaves the list as it
            // was.
            remove {
                System.EventHandler handler = FinishedEvent;
                System.EventHandler handler2;
                do {
                    handler2 = handler;
                    System.EventHandler value2 = (System.EventHandler)System.Delegate.Remove(handler2, value);
                    handler = System.Threading.Interlocked.CompareExchange<System.EventHandler>(ref FinishedEvent, value2, handler2);
                }
                while ((object)handler != (object)handler2);
            }
        }

        #endregion イベント

        /// <summary>
        /// 新しいインスタンスを初期化します。
        /// </summary>
        /// <param name="barcode">編集対象のバーコードオブジェクト</param>
        public FormatSelectionPage(DalleTro.Elements.LayoutItemBarcode barcode) {
            // InitializeComponent also hooks VisibleChanged, which is what loads the list, so the
            // controls exist before any handler runs.
            InitializeComponent();
            this.mBarcode = barcode;
            // -1 means no format has yet been applied from this page, so the first accepted
            // selection always reaches SetWizard and VisibleChanged has no index to restore.
            this.mSelectIndex = -1;
        }

        #region 実装したインターフェイスの動作

        /// <summary>
        /// 指定したページを表示したときに表示するタイトルを取得します。
        /// </summary>
        public string Title {
            get {
                return SylaRio.Language.Strings.FormatSelectionPageTitle;
            }
        }

        /// <summary>
        /// 指定したページを表示したときに表示する説明文を取得します。
        /// </summary>
        public string Description {
            get {
                return SylaRio.Language.Strings.FormatSelectionPageDescription;
            }
        }

        /// <summary>
        /// ユーザが[戻る]ボタンをクリックしたときに実行する処理を実装します。
        /// </summary>
        /// <returns>[戻る]ボタン𠮟クリックされて画面が切り替わったときはtrue、そうでない時はfalse</returns>
        public bool OnWizardPageBack() {
            // Forgetting the index means that on return the list shows no restored selection, and
            // whatever is chosen next is applied again even if it is the same row.
            this.mSelectIndex = -1;
            return true;
        }

        /// <summary>
        /// ユーザが[次へ]ボタンをクリックしたときに実行する処理を実装します。
        /// </summary>
        /// <param name="finish">[次へ]ボタンのクリックが完了ボタンのクリックだったときはtrue、そうでないときはfalse</param>
        /// <returns>入力が正しかったばあいはtrue、そうでない場合はfalse</returns>
        public bool OnWizardPageNext(bool finish) {
            try {
                // A missing selection throws here; its message is shown and false is returned so
                // the caller can treat the input as not valid.
                this.PrepareToGoToNextPage();
                return true;
            }
            catch (Exception ex) {
                MessageBox.Show(ex.Message, SylaRio.Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return false;
            }
        }

        /// <summary>
        /// ユーザが[キャンセル]ボタンをクリックしたときに実行する処理を実装します。
        /// </summary>
        /// <returns>入力が正しかったばあいはtrue、そうでない場合はfalse</returns>
        public bool OnWizardPageCancel() {
            return true;
        }

        #endregion 実装したインターフェイスの動作

        #region イベント·ハンドラ

        /// <summary>
        /// バーコード表示パネルの表示状態が変わったときに実行するイベント·ハンドラです。
        /// </summary>
        /// <param name="sender">イベントの発生元</param>
        /// <param name="e">イベントの引数</param>
        private void FormatSelectionPage_VisibleChanged(object sender, EventArgs e) {
            try {
                // VisibleChanged also fires when the page is hidden; only the change to visible
                // rebuilds the list.
                if (this.Visible) {
                    this.InitislizeDisplay();
                    if (this.mSelectIndex != -1) {
                        // The stored index is a position in the freshly rebuilt list, so it picks
                        // the same entry only if the sources kept their order; an index beyond the
                        // new count makes the setter throw, and the catch shows the message.
                        this.listBoxFormat.SelectedIndex = this.mSelectIndex;
                    }
                }
            }
            catch (Exception ex) {
                MessageBox.Show(ex.Message, SylaRio.Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// 当該オブジェクトを含む枠領域内にフォーカスが移ったときに実行するイベント·ハンドラです。
        /// </summary>
        /// <param name="sender">イベントの発生元</param>
        /// <param name="e">イベントの引数</param>
        private void FormatSelectionPage_Enter(object sender, EventArgs e) {
            try {
                this.listBoxFormat.Select();
            }
            catch (Exception ex) {
                MessageBox.Show(ex.Message, SylaRio.Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void listBoxFormat_MeasureItem(object sender, MeasureItemEventArgs e) {
            try {
                // With DrawMode OwnerDrawVariable this runs once per item; every row is one line
                // of the list font tall.
                e.ItemHeight = listBoxFormat.Font.Height;
            }
            catch (Exception ex) {
                MessageBox.Show(ex.Message, SylaRio.Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void listBoxFormat_DrawItem(object sender, DrawItemEventArgs e) {
            try {
                // Index is -1 when the control draws with no items; there is nothing to paint
                // then.
                if (e.Index < 0) return;

                // The text is the entry's own string form, the same one InitislizeDisplay measures
                // for the scroll width.
                string item = Convert.ToString(listBoxFormat.Items[e.Index], CultureInfo.InvariantCulture);

                // A selected row uses the system highlight colors whatever its entry type, so the
                // blue marking below only shows on rows that aren't selected.
                if ((e.State & DrawItemState.Selected) == DrawItemState.Selected) {
                    e.Graphics.FillRectangle(SystemBrushes.Highlight, e.Bounds);
                    e.Graphics.DrawString(item, this.Font, SystemBrushes.HighlightText, e.Bounds.X, e.Bounds.Y);
                }
                else {
                    var entry = listBoxFormat.Items[e.Index] as DalleTro.PrinterInfos.PrinterBarcodeFormatInfo;
                    // A row counts as user-added only if it is a PrinterBarcodeFormatInfo whose
                    // EntryType is User; anything else is painted in the list's fore color.
                    bool isUserAddedEntry = (entry != null && entry.EntryType == DalleTro.PrinterInfos.EntryTypes.User);

                    // 背景を塗りつぶす
                    using (var backgroundBrush = new SolidBrush(listBoxFormat.BackColor)) {
                        e.Graphics.FillRectangle(backgroundBrush, e.Bounds);
                    }

                    if (isUserAddedEntry) {
                        // Brushes.Blue is a shared stock brush and is not disposed, unlike the
                        // brushes built from the control's colors.
                        e.Graphics.DrawString(item, this.Font, Brushes.Blue, e.Bounds.X, e.Bounds.Y);
                    }
                    else {
                        using (var foreBrush = new SolidBrush(listBoxFormat.ForeColor)) {
                            e.Graphics.DrawString(item, this.Font, foreBrush, e.Bounds.X, e.Bounds.Y);
                        }
                    }
                }

                if ((e.State & DrawItemState.Focus) == DrawItemState.Focus) {
                    e.DrawFocusRectangle();
                }
            }
            catch (Exception ex) {
                MessageBox.Show(ex.Message, SylaRio.Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void listBoxFormat_SelectedIndexChanged(object sender, EventArgs e) {
            try {
                var selectedObject = this.listBoxFormat.SelectedItem as DalleTro.PrinterInfos.PrinterBarcodeFormatInfo;
                // Only user-added entries can be deleted, because buttonDelete_Click removes from
                // the user-settings list; printer-provided entries and an empty selection leave
                // the button disabled.
                this.buttonDelete.Enabled = (selectedObject != null &&
                                             selectedObject.EntryType == DalleTro.PrinterInfos.EntryTypes.User);
            }
            catch (Exception ex) {
                MessageBox.Show(ex.Message, SylaRio.Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void listBoxFormat_DoubleClick(object sender, EventArgs e) {
            try {
                // Acts as Next followed by finishing: with no valid selection
                // PrepareToGoToNextPage throws, the empty catch drops it without a message, and
                // Finished is not raised.
                PrepareToGoToNextPage();
                this.OnFinished();
            }
            catch {
            }
        }

        private void buttonNew_Click(object sender, EventArgs e) {
            try {
                using (var dialog = new FormatRegistrationDialog(this.mBarcode)) {
                    var result = dialog.ShowDialog();
                    // The list is rebuilt on any dialog result so a newly registered entry shows
                    // up; the index is reset because rebuilding shifts positions and the new
                    // selection must reach SetWizard on Next.
                    this.InitislizeDisplay();
                    this.mSelectIndex = -1;
                    if (result == DialogResult.OK) {
                        // Selecting by object finds the registered entry in the rebuilt list; when
                        // found, the selection change also runs
                        // listBoxFormat_SelectedIndexChanged, which enables Delete for a user
                        // entry.
                        this.listBoxFormat.SelectedItem = dialog.RegisteredFormat;
                    }
                }
            }
            catch (Exception ex) {
                MessageBox.Show(ex.Message, SylaRio.Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void buttonDelete_Click(object sender, EventArgs e) {
            try {
                var userSetting = SylaRio.Properties.Settings.Default.BarcodeWizardInfo;
                var targetFormat = this.listBoxFormat.SelectedItem as DalleTro.PrinterInfos.PrinterBarcodeFormatInfo;
                userSetting.FormatList.Remove(targetFormat);
                // The changed object is assigned back through the settings property setter rather
                // than only changed in place.
                SylaRio.Properties.Settings.Default.BarcodeWizardInfo = userSetting;
                // Rebuilding drops the deleted row and disables Delete; resetting the index keeps
                // a stale position from being restored or compared later.
                this.InitislizeDisplay();
                this.mSelectIndex = -1;
            }
            catch (Exception ex) {
                MessageBox.Show(ex.Message, SylaRio.Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        #endregion イベント·ハンドラ

        private void InitislizeDisplay() {
            try {
                // Clearing first keeps entries from piling up, since every VisibleChanged, New and
                // Delete calls this.
                this.listBoxFormat.Items.Clear();
                var items = this.listBoxFormat.Items;
                LoadPrinterInfo(items);
                // After a rebuild nothing is selected, so Delete starts disabled until a user
                // entry is chosen.
                this.buttonDelete.Enabled = false;

                int width = 0;
                int maxWidth = 0;
                using (var graphics = this.listBoxFormat.CreateGraphics()) {
                    for (int i=0;i<this.listBoxFormat.Items.Count;++i) {
                        var item = Convert.ToString(this.listBoxFormat.Items[i], CultureInfo.InvariantCulture);
                        // Widths are truncated by the cast, not rounded: entries measuring 120.7
                        // and 95.2 pixels give 120 and 95, so maxWidth ends as 120.
                        width = (int)graphics.MeasureString(item, this.listBoxFormat.Font).Width;
                        if (width > maxWidth) {
                            maxWidth = width;
                        }
                    }
                }
                // Setting HorizontalExtent to the widest text lets a horizontal scroll bar, when
                // enabled, reach the end of the longest entry; an empty list gives 0.
                this.listBoxFormat.HorizontalExtent = maxWidth;
            }
            catch (Exception ex) {
                MessageBox.Show(ex.Message, SylaRio.Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// バーコードの種類が属する分類 (NormalBarcode / TwoDimentionBarcode / CompositeBarcode) を返します。
        /// 合成シンボルは RSS の EAN/UPC と RSS 128、二次元は LayoutItemBarcode.Is2DimensionSymbol の種類です。
        /// </summary>
        private static DalleTro.PrinterInfos.BarcodeTypes GetBarcodeCategory(DalleTro.PrinterInfos.BarcodeTypes type) {
            switch (type) {
                case DalleTro.PrinterInfos.BarcodeTypes.RSS_UPCA:
                case DalleTro.PrinterInfos.BarcodeTypes.RSS_UPCE:
                case DalleTro.PrinterInfos.BarcodeTypes.RSS_EAN13:
                case DalleTro.PrinterInfos.BarcodeTypes.RSS_EAN8:
                case DalleTro.PrinterInfos.BarcodeTypes.RSS_128_CCAB:
                case DalleTro.PrinterInfos.BarcodeTypes.RSS_128_CCC:
                    return DalleTro.PrinterInfos.BarcodeTypes.CompositeBarcode;
                default:
                    // Anything not in the composite cases is split by Is2DimensionSymbol; the
                    // result is one of three group values of the same enum, so callers compare
                    // groups, not concrete types.
                    return DalleTro.Elements.LayoutItemBarcode.Is2DimensionSymbol(type) ? DalleTro.PrinterInfos.BarcodeTypes.TwoDimentionBarcode : DalleTro.PrinterInfos.BarcodeTypes.NormalBarcode;
            }
        }

        /// <summary>
        /// Printer-info entries are added before user-setting entries, so they appear above them;
        /// no de-duplication is done, so an entry present in both sources is listed twice.
        /// </summary>
        private void LoadPrinterInfo(ListBox.ObjectCollection listObject) {
            var entries = new List<DalleTro.PrinterInfos.PrinterBarcodeFormatInfo>();
            // A barcode without PrinterInfo, or whose PrinterInfo has no BarcodeWizardInfo, just
            // contributes no entries.
            var printerInfoFormatInformation = mBarcode.PrinterInfo?.BarcodeWizardInfo;
            if (printerInfoFormatInformation != null) {
                entries.AddRange(printerInfoFormatInformation.FormatList);
            }
            var userSettingFormatInformation = SylaRio.Properties.Settings.Default.BarcodeWizardInfo;
            if (userSettingFormatInformation != null) {
                entries.AddRange(userSettingFormatInformation.FormatList);
            }
            var barcodeType = GetBarcodeCategory(mBarcode.BarcodeType);
            foreach (var entry in entries) {
                var type = GetBarcodeCategory(entry.BarcodeType);
                // Normal and two-dimensional entries form one group offered to either kind of
                // barcode, while composite entries go only to composite barcodes: for a barcode of
                // type RSS_EAN8 the group is composite, so a normal entry is skipped and an
                // RSS_128_CCC entry is added.
                if (type == DalleTro.PrinterInfos.BarcodeTypes.NormalBarcode || type == DalleTro.PrinterInfos.BarcodeTypes.TwoDimentionBarcode) {
                    if (barcodeType == DalleTro.PrinterInfos.BarcodeTypes.NormalBarcode ||
                        barcodeType == DalleTro.PrinterInfos.BarcodeTypes.TwoDimentionBarcode) {
                        listObject.Add(entry);
                    }
                }
                else if (type == DalleTro.PrinterInfos.BarcodeTypes.CompositeBarcode) {
                    if (barcodeType == DalleTro.PrinterInfos.BarcodeTypes.CompositeBarcode) {
                        listObject.Add(entry);
                    }
                }
            }
        }

        /// <summary>
        /// [次へ]ボタン押下時の処理として実行する処理です。
        /// </summary>
        public void PrepareToGoToNextPage() {
            //ListBoxの中から選択項目を取得
            var selectFormatInfo = this.listBoxFormat.SelectedItem as DalleTro.PrinterInfos.PrinterBarcodeFormatInfo;
            // SelectedItem is null with no selection, and the cast gives null for anything that
            // isn't a format entry; both stop here with a localized message.
            if (selectFormatInfo == null) {
                throw new InvalidOperationException(SylaRio.Language.ErrorMessage.BarcodeWizardFormatNotSelected);
            }
            //画面上でフォーマット一覧から新たに別のものを選択された場合のみ
            if (this.mSelectIndex != this.listBoxFormat.SelectedIndex) {
                this.mBarcode.SetWizard(selectFormatInfo);
            }
            // Recorded even when unchanged, so VisibleChanged can restore this row the next time
            // the page is shown.
            this.mSelectIndex = this.listBoxFormat.SelectedIndex;
        }

        /// <summary>
        /// Finishedイベントを発生させます。
        /// </summary>
        protected void OnFinished() {
            // Copying to a local first means a handler removed on another thread between the null
            // check and the call can't leave a null to invoke.
            System.EventHandler handler = FinishedEvent;
            if (handler != null) {
                handler(this, new System.EventArgs());
            }
        }

        #region Windows フォーム デザイナで生成されたコード

        protected override void Dispose(bool disposing) {
            if (disposing && components != null) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// Texts, positions and sizes come from the resource file, and OwnerDrawVariable makes the
        /// list call MeasureItem per item and DrawItem for painting.
        /// </summary>
        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormatSelectionPage));
            this.labelDescription = new System.Windows.Forms.Label();
            this.buttonNew = new System.Windows.Forms.Button();
            this.buttonDelete = new System.Windows.Forms.Button();
            this.listBoxFormat = new System.Windows.Forms.ListBox();
            this.SuspendLayout();
            // 
            // labelDescription
            // 
            resources.ApplyResources(this.labelDescription, "labelDescription");
            this.labelDescription.Name = "labelDescription";
            // 
            // buttonNew
            // 
            resources.ApplyResources(this.buttonNew, "buttonNew");
            this.buttonNew.Name = "buttonNew";
            this.buttonNew.UseVisualStyleBackColor = true;
            this.buttonNew.Click += new System.EventHandler(this.buttonNew_Click);
            // 
            // buttonDelete
            // 
            resources.ApplyResources(this.buttonDelete, "buttonDelete");
            this.buttonDelete.Name = "buttonDelete";
            this.buttonDelete.UseVisualStyleBackColor = true;
            this.buttonDelete.Click += new System.EventHandler(this.buttonDelete_Click);
            // 
            // listBoxFormat
            // 
            resources.ApplyResources(this.listBoxFormat, "listBoxFormat");
            this.listBoxFormat.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.listBoxFormat.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
            this.listBoxFormat.FormattingEnabled = true;
            this.listBoxFormat.Name = "listBoxFormat";
            this.listBoxFormat.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.listBoxFormat_DrawItem);
            this.listBoxFormat.MeasureItem += new System.Windows.Forms.MeasureItemEventHandler(this.listBoxFormat_MeasureItem);
            this.listBoxFormat.SelectedIndexChanged += new System.EventHandler(this.listBoxFormat_SelectedIndexChanged);
            this.listBoxFormat.DoubleClick += new System.EventHandler(this.listBoxFormat_DoubleClick);
            // 
            // FormatSelectionPage
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.listBoxFormat);
            this.Controls.Add(this.buttonDelete);
            this.Controls.Add(this.buttonNew);
            this.Controls.Add(this.labelDescription);
            this.Name = "FormatSelectionPage";
            this.VisibleChanged += new System.EventHandler(this.FormatSelectionPage_VisibleChanged);
            this.Enter += new System.EventHandler(this.FormatSelectionPage_Enter);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion Windows フォーム デザイナで生成されたコード
    }

}
