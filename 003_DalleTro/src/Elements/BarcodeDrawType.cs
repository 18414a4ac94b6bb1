/*
 * Selects which barcode drawing stage a call performs: sizing, skipping, drawing or confirming.
 */
namespace DalleTro.Elements
{
    public enum BarcodeDrawType
    {
        /// <summary>サイズを設定する。</summary>
        SizeSet,
        /// <summary>描画しない。</summary>
        NotDraw,
        /// <summary>描画する。</summary>
        Draw,
        /// <summary>確定する。</summary>
        Confirm,
    }
}
