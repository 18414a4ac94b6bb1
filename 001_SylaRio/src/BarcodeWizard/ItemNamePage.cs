/*
 * Wizard page that edits only the barcode's Name in the PropertyPage grid and will not move on
 * while that name is null or empty.
 */
using System.Windows.Forms;
using DalleTro.Elements;

namespace SylaRio.BarcodeWizard
{
    /// <summary>
    /// 項目名を設定するページです。
    /// </summary>
    public class ItemNamePage : PropertyPage
    {
        /// <summary>
        /// 新しいインスタンスを初期化します。
        /// </summary>
        /// <param name="barcode">編集対象のバーコード</param>
        public ItemNamePage(LayoutItemBarcode barcode)
            : base(barcode, "Name")
        {
        }

        /// <summary>
        /// ページ[次へ]ボタンクリック。項目名が空のときは進みません。
        /// </summary>
        public override bool OnWizardPageNext(bool finish)
        {
            // Reads the name from the barcode itself, not from the grid; the message and false
            // keep the wizard on this page until a name is set.
            if (string.IsNullOrEmpty(Barcode.Name))
            {
                MessageBox.Show(Language.ErrorMessage.BarcodeWizardNoItemName, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return false;
            }
            return true;
        }

        /// <summary>
        /// ページタイトル
        /// </summary>
        public override string Title
        {
            get { return Language.Strings.ItemNamePageTitle; }
        }

        /// <summary>
        /// ページ説明
        /// </summary>
        public override string Description
        {
            get { return Language.Strings.ItemNamePageDescription; }
        }
    }
}
