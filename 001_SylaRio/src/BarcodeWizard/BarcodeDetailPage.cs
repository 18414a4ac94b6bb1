/*
 * Wizard page that shows only the bar size, ratio, OCR, check-digit and QR properties of the
 * barcode, from BarWidth to QR_ErrorCollection, in the PropertyPage grid. It supplies its own
 * localized title and description and keeps the base navigation.
 */
using DalleTro.Elements;

namespace SylaRio.BarcodeWizard
{
    /// <summary>
    /// バーコードの詳細を設定するページです。
    /// </summary>
    public class BarcodeDetailPage : PropertyPage
    {
        /// <summary>
        /// 新しいインスタンスを初期化します。
        /// </summary>
        /// <param name="barcode">編集対象のバーコード</param>
        public BarcodeDetailPage(LayoutItemBarcode barcode)
            : base(barcode, "BarWidth", "BarHeight", "BarRatio", "OCR", "CheckDigitBehavior", "QR_CellSize", "QR_ErrorCollection")
        {
        }

        /// <summary>
        /// ページタイトル
        /// </summary>
        public override string Title
        {
            get { return Language.Strings.BarcodeDetailPageTitle; }
        }

        /// <summary>
        /// ページ説明
        /// </summary>
        public override string Description
        {
            get { return Language.Strings.BarcodeDetailPageDescription; }
        }
    }
}
