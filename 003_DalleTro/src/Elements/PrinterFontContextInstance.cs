using DalleTro.PrinterInfos;

namespace DalleTro.Elements
{
    /// <summary>
    /// プリンタフォントの印字用フォント番号 設定用コンボボックスの表示内容を文脈依存で出すためのコンテキストインスタンス
    /// </summary>
    public class PrinterFontContextInstance
    {
        /// <summary>
        /// 印字用フォントのプリンタ情報
        /// </summary>
        private PrinterInfo mPrinterInfo;

        /// <summary>
        /// 印字用フォントのプリンタ情報
        /// </summary>
        public PrinterInfo PrinterInfo => mPrinterInfo;

        /// <summary>
        /// 印字用フォントのフォント情報
        /// </summary>
        private PrinterFontFamilyInfo mFontFamilyInfo;

        /// <summary>
        /// 印字用フォントのフォント情報
        /// </summary>
        public PrinterFontFamilyInfo FontFamilyInfo => mFontFamilyInfo;

        /// <summary>
        /// パラメータ付きコンストラクタ
        /// </summary>
        /// <param name="printerInfo">印字用フォントのプリンタ情報</param>
        /// <param name="fontFamilyInfo">印字用フォントのフォント情報</param>
        public PrinterFontContextInstance(PrinterInfos.PrinterInfo printerInfo, PrinterFontFamilyInfo fontFamilyInfo)
        {
            // Holds the printer and the font family that the grid's font-number drop-down is
            // evaluated against, when no LayoutItemField exists to supply them.
            mPrinterInfo = printerInfo;
            mFontFamilyInfo = fontFamilyInfo;
        }
    }
}
