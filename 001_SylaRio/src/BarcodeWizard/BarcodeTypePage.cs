/*
 * Wizard page that shows only the BarcodeType property of the barcode in the PropertyPage grid,
 * under its own localized title and description, with the base class's navigation unchanged.
 */
using DalleTro.Elements;

namespace SylaRio.BarcodeWizard
{
    /// <summary>
    /// バーコードの種類を設定するページです。
    /// </summary>
    public class BarcodeTypePage : PropertyPage
    {
        /// <summary>
        /// 新しいインスタンスを初期化します。
        /// </summary>
        /// <param name="barcode">編集対象のバーコード</param>
        public BarcodeTypePage(LayoutItemBarcode barcode)
            : base(barcode, "BarcodeType")
        {
        }

        /// <summary>
        /// ページタイトル
        /// </summary>
        public override string Title
        {
            get { return Language.Strings.BarcodeTypePageTitle; }
        }

        /// <summary>
        /// ページ説明
        /// </summary>
        public override string Description
        {
            get { return Language.Strings.BarcodeTypePageDescription; }
        }
    }
}
