/*
 * Represents one printer font size, either a height or a width, and turns it into a number for
 * display or comparison. SizePt looks the font number up in the printer info: a raster font gets
 * its dot size times the zoom converted to points, and a non-raster or unknown font falls back to
 * the stored outline size. SizePtTimes chooses between the zoom factor and SizePt by font family
 * type, and ToString picks one of the two by the configured tool type. Compare orders instances by
 * SizePt alone.
 */
using System;
using System.Collections.Generic;

using DalleTro.Language;
using DalleTro.PrinterInfos;

namespace DalleTro.Elements
{
    /// <summary>
    /// プリンタのフォントサイズを扱うクラス。
    /// </summary>
    public class PrinterFontSize : IComparer<PrinterFontSize>
    {
        #region フォントサイズタイプ列挙型
        
        /// <summary>
        /// フォントサイズのタイプ
        /// </summary>
        public enum FontSizeTypes
        {
            /// <summary>高さのサイズ</summary>
            Height = 0,
            /// <summary>幅のサイズ</summary>
            Width = 1,
        };
        
        #endregion

        #region フィールド
        /// <summary>フォントサイズ種類</summary>
        private FontSizeTypes mFontType;

        /// <summary>プリンタ情報</summary>
        private PrinterInfo mPrinterInfo;

        /// <summary>エレメントNo</summary>
        private int mFontNo;

        /// <summary>拡大率</summary>
        private int mZoom;

        /// <summary>アウトライン時のサイズ</summary>
        private decimal mOutlineSize;

        #endregion

        #region コンストラクタ

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="type">サイズの種類</param>
        /// <param name="printerInfo">プリンタ情報</param>
        /// <param name="fontNo">フォントNo</param>
        /// <param name="zoom">拡大率</param>
        /// <param name="outlineSize">アウトライン時のサイズ</param>
        public PrinterFontSize(FontSizeTypes type, PrinterInfo printerInfo, int fontNo, int zoom, decimal outlineSize)
        {
            // Values are stored as given with no range check; the printer info is queried again on
            // every size read, so a change in its font table changes later results.
            mFontType = type;
            mPrinterInfo = printerInfo;
            mFontNo = fontNo;
            mZoom = zoom;
            mOutlineSize = outlineSize;
        }
        #endregion

        #region IComparer<PrinterFontSize> メンバ

        /// <summary>
        /// フォントサイズの比較
        /// </summary>
        /// <param name="x">比較値</param>
        /// <param name="y">比較値</param>
        public int Compare(PrinterFontSize x, PrinterFontSize y)
        {
            // Only SizePt is compared, so a height and a width of equal point size compare as 0,
            // and both arguments must be non-null because SizePt is read from each.
            int res;
            decimal xV = x.SizePt;
            decimal yV = y.SizePt;

            if (xV < yV)
            {
                res = -1;
            }
            else if (xV == yV)
            {
                res = 0;
            }
            else
            {
                res = 1;
            }
            return res;
        }

        #endregion

        #region プロパティ

        /// <summary>
        /// フォントの種類プロパティ
        /// </summary>
        public FontSizeTypes FontType
        {
            get { return mFontType; }
        }

        /// <summary>
        /// フォントのディレクトリ内番号プロパティ
        /// </summary>
        public int FontNo
        {
            get { return mFontNo; }
        }

        /// <summary>
        /// 拡大率プロパティ
        /// </summary>
        public int Zoom
        {
            get { return mZoom; }
        }

        /// <summary>
        /// アウトライン時のサイズプロパティ
        /// </summary>
        public decimal OutlineSize
        {
            get { return mOutlineSize; }
        }

        /// <summary>
        /// フォントサイズ
        /// </summary>
        /// <remarks>ドットではなく、Ptを使って現す状態。</remarks>
        public decimal SizePt
        {
            get
            {
                //FontNoから実際のフォント情報を取り出す。
                PrinterFontFamilyInfo fontFamilyInfo = mPrinterInfo.GetFont(mFontNo) != null ? mPrinterInfo.GetFont(mFontNo).FontFamily : null;
                decimal size;
                // A font number the printer info does not know yields a null family, which sends
                // the getter to the outline size below.
                if (fontFamilyInfo != null)
                {
                    PrinterBasicInfo basicInfo = mPrinterInfo.BasicInfo;
                    //Rasterか
                    if (fontFamilyInfo.IsRasterFont)
                    {
                        // The default label shares the Height case, so any FontSizeTypes value
                        // other than Width is treated as a height.
                        switch (mFontType)
                        {
                            case FontSizeTypes.Height:
                            default:
                                // The dot count is multiplied by the zoom before conversion, so a
                                // 24-dot-high font at zoom 2 is converted as 48 dots.
                                size = (decimal)basicInfo.DotToPt(mPrinterInfo.GetFont(mFontNo).Height * mZoom);
                                break;
                            case FontSizeTypes.Width:
                                size = (decimal)basicInfo.DotToPt(mPrinterInfo.GetFont(mFontNo).Width * mZoom);
                                break;
                        }
                        // Rounds to one decimal with halves going away from zero, so a converted
                        // 10.25 becomes 10.3 rather than the banker's 10.2.
                        size = Math.Round(size, 1, MidpointRounding.AwayFromZero);
                    }
                    //rasterじゃない
                    else
                    {
                        //アウトラインのやつはそのまま返す
                        size = mOutlineSize;
                    }
                }
                else
                {
                    // With no font found, the stored outline size is used, the same as for a
                    // non-raster font.
                    size = mOutlineSize;
                }
                return size;
            }

        }

        /// <summary>
        /// フォントサイズ
        /// </summary>
        /// <remarks>現状の倍数にして、Ptを使わないみたいなやつ</remarks>
        public decimal SizePtTimes
        {
            get
            {
                //FontNoから実際のフォント情報を取り出す。
                PrinterFontFamilyInfo fontFamilyInfo = mPrinterInfo.GetFont(mFontNo) != null ? mPrinterInfo.GetFont(mFontNo).FontFamily : null;
                decimal size;
                if (fontFamilyInfo != null)
                {
                    //フォントの種類によって使い分ける
                    switch (fontFamilyInfo.Type)
                    {
                        // ANK and Kanji families report the zoom factor itself, for example 2 for
                        // a double-size font, not a point value.
                        case PrinterFontType.ANK:           //XGとTGで使うこれらはドットで常にいくので変えれない。
                        case PrinterFontType.Kanji:
                            size = mZoom;
                            break;
                        // Outline, outline kanji and scalable families report SizePt, which for a
                        // non-raster family is the stored outline size.
                        case PrinterFontType.Outline:
                        case PrinterFontType.Outline_Kanji:
                        case PrinterFontType.Scalable:
                            size = SizePt;
                            break;
                        default:
                            // Any other family type is treated like ANK and Kanji and reports the
                            // zoom factor.
                            size = mZoom;
                            break;
                    }

                }
                else
                {
                    // Without a known font this equals SizePt, which in turn returns the outline
                    // size.
                    size = SizePt;
                }
                return size;
            }
        }
        
        /// <summary>
        /// 現在このオブジェクトが保持しているValueValueの値を文字列化して返す。
        /// </summary>
        public override string ToString()
        {
            decimal retValue;

            // 帳票ツールにおけるフォントサイズは倍数で保持しているため、倍数で取得する
            switch (LibraryConfiguration.Default.ToolType)
            {
                // FITool and BarlabeTempoTool always get the SizePtTimes value, whatever the
                // printer's UsePt setting.
                case ToolTypes.FITool:
                case ToolTypes.BarlabeTempoTool:
                    retValue = SizePtTimes;
                    break;
                // ELabeDesigner shows points only when the printer info asks for them; with no
                // printer info, UsePt is false and the multiplier form is used.
                case ToolTypes.ELabeDesigner:
                    //ELabeはPtで使って欲しいとのことなのでPtFontだったらsizePtの値を返却
                    if (UsePt)
                    {
                        retValue = SizePt;
                    }
                    else
                    {
                        retValue = SizePtTimes;
                    }
                    break;
                case ToolTypes.SylaRio:
                default:
                    // SylaRio and any other tool type show the point value.
                    retValue = SizePt;
                    break;
            }
            // Invariant culture keeps the decimal separator a dot whatever the user's locale, so
            // 10.5 is written as "10.5" and not "10,5".
            return retValue.ToString(System.Globalization.CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Answers false instead of reading through a missing printer info.
        /// </summary>
        private bool UsePt
        {
            get
            {
                bool retBool = false;
                if (mPrinterInfo != null)
                {
                    retBool = mPrinterInfo.UsePt;
                }
                return retBool;
            }
        }
        #endregion

        #region 関数

        /// <summary>
        /// フォントサイズの単位文字列
        /// </summary>
        /// <remarks>Pt</remarks>
        public static string GetSizeUnitPt()
        {
            //"Pt"
            return DisplayString.FontSizeUnitPt;
        }

        /// <summary>
        /// フォントサイズの単位文字列
        /// </summary>
        /// <remarks>現在の倍数</remarks>
        public static string GetSizeUnitPtTimes(PrinterFontFamilyInfo fontFamilyInfo)
        {
            string unitString;
            if (fontFamilyInfo == null)
            {
                unitString = DisplayString.FontSizeUnitPt;
            }
            else if (fontFamilyInfo.IsRasterFont)
            {
                // A raster family with exactly one member gets the multiplier unit; a raster
                // family with none or several members, a non-raster family and a missing family
                // all get the point unit.
                if (fontFamilyInfo.FontMembers.Count == 1)
                {
                    unitString = DisplayString.FontSizeUnitTimes;
                }
                else
                {
                    unitString = DisplayString.FontSizeUnitPt;
                }
            }
            else
            {
                unitString = DisplayString.FontSizeUnitPt;
            }
            return unitString;
        }

        #endregion
    }
}
