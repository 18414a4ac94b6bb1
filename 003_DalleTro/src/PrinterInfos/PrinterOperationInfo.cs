/*
 * Reads the printer operation section of the printer information XML: selectable speeds and depths
 * with their defaults, position-correction and cut-position ranges, sort-mark and ejection-cut
 * switches, sheet limits and optional container master data. Read fills a new instance element by
 * element, handing Speed, Depth and container master elements to their own Read methods, and
 * afterwards the data is reachable only through getters. Several getters derive values instead of
 * returning a field: the default speed and depth are turned into list indexes, and the
 * position-correction and sheet-cut switches come from their numeric limits.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;

namespace DalleTro.PrinterInfos
{
    #region PrinterOperationInfo

    /// <summary>
    /// プリンター操作情報
    /// </summary>
    public class PrinterOperationInfo
    {
        #region フィールド

        #region Tagフィールド

        /// <summary>
        /// プリンター操作情報
        /// </summary>
        public const string TAG_Operation = "Operation";

        /// <summary>
        /// スピード初期値
        /// </summary>
        private const string TAG_SpeedDefaultValue = "SpeedDefaultValue";

        /// <summary>
        /// 深度初期値
        /// </summary>
        private const string TAG_DepthDefaultValue = "DepthDefaultValue";

        /// <summary>
        /// 位置補正X軸最小値
        /// </summary>
        private const string TAG_HorizontalPositionCorrectionMin = "HorizontalPositionCorrectionMin";

        /// <summary>
        /// 位置補正X軸最大値
        /// </summary>
        private const string TAG_HorizontalPositionCorrectionMax = "HorizontalPositionCorrectionMax";

        /// <summary>
        /// 位置補正Y軸最小値
        /// </summary>
        private const string TAG_VerticalPositionCorrectionMin = "VerticalPositionCorrectionMin";

        /// <summary>
        /// 位置補正Y軸最大値
        /// </summary>
        private const string TAG_VerticalPositionCorrectionMax = "VerticalPositionCorrectionMax";

        /// <summary>
        /// 仕訳用印機能の使用を可能にする
        /// </summary>
        private const string TAG_IsAvailableSortMark = "IsAvailableSortMark";

        /// <summary>
        /// 連続シート印刷機能使用時のシートの最大枚数
        /// </summary>
        private const string TAG_SheetCutMax = "SheetCutMax";

        /// <summary>
        /// カット排出機能の使用を可能にする
        /// </summary>
        private const string TAG_IsAvailableEjectionCut = "IsAvailableEjectionCut";

        /// <summary>
        /// カット排出機能を自動化する
        /// </summary>
        private const string TAG_AutoEjectionCut = "AutoEjectionCut";

        /// <summary>
        /// カット排出機能自動化設定の初期値
        /// </summary>
        private const string TAG_EjectionCutDefaultValue = "EjectionCutDefaultValue";

        /// <summary>
        /// カット位置の最小値
        /// </summary>
        private const string TAG_CutPositionMin = "CutPositionMin";

        /// <summary>
        /// カット位置の最大値
        /// </summary>
        private const string TAG_CutPositionMax = "CutPositionMax";

        /// <summary>
        /// シート印刷時のシートの最大枚数
        /// </summary>
        private const string TAG_PrintSheetMax = "PrintSheetMax";

        #endregion
        #region 値用フィールド

        /// <summary>
        /// 印刷スピードのリスト
        /// </summary>
        private List<PrinterSpeedInfo> mSpeeds;

        /// <summary>
        /// スピードの初期値
        /// </summary>
        private decimal mSpeedDefaultValue;

        /// <summary>
        /// 印刷深度のリスト
        /// </summary>
        private List<PrinterDepthInfo> mDepths;

        /// <summary>
        /// 深度の初期値
        /// </summary>
        private decimal mDepthDefaultValue;

        /// <summary>
        /// 横軸の位置補正の最小値
        /// </summary>
        private int mHorizontalPositionCorrectionMin;

        /// <summary>
        /// 横軸の位置補正の最大値
        /// </summary>
        private int mHorizontalPositionCorrectionMax;

        /// <summary>
        /// 縦軸の位置補正の最小値
        /// </summary>
        private int mVerticalPositionCorrectionMin;

        /// <summary>
        /// 縦軸の位置補正の最大値
        /// </summary>
        private int mVerticalPositionCorrectionMax;

        /// <summary>
        /// 仕訳用印を使うかどうか
        /// </summary>
        private bool mIsAvailableSortMark;

        /// <summary>
        /// 連続シート印刷機能使用時のシートの最大枚数
        /// </summary>
        private int mSheetCutMax;

        /// <summary>
        /// カット排出機能が使用できるかどうか
        /// </summary>
        private bool mIsAvailableEjectionCut;

        /// <summary>
        /// ユーザーの操作なく排出できるか
        /// </summary>
        private bool mAutoEjectionCut;

        /// <summary>
        /// 排出機能のON/OFF
        /// </summary>
        private bool mEjectionCutDefaultValue;

        /// <summary>
        /// カット位置の最小値
        /// </summary>
        private int mCutPositionMin;

        /// <summary>
        /// カット位置の最大値
        /// </summary>
        private int mCutPositionMax;

        /// <summary>
        /// シート印刷時のシートの最大枚数
        /// </summary>
        private int mPrintSheetMax;

        /// <summary>
        /// 容器マスタ印刷情報
        /// </summary>
        private PrinterOperationContainerMasterInfo mContainerMaster;

        #endregion

        #endregion
        #region コンストラクタ

        /// <summary>
        /// プリンター操作情報を作成する
        /// </summary>
        public PrinterOperationInfo()
        {
            // Both lists exist from the start so Read can append and the getters can wrap them
            // even when no Speed or Depth element appears.
            mSpeeds = new List<PrinterSpeedInfo>();
            mDepths = new List<PrinterDepthInfo>();
            // PrintSheetMax defaults to 1 rather than 0 when the XML omits it; every other numeric
            // value defaults to 0 and every switch to false.
            mPrintSheetMax = 1;
            // Stays null unless Read meets a container master element whose Read result is not
            // null.
            mContainerMaster = null;
        }

        #endregion
        #region プロパティ

        /// <summary>
        /// 印刷スピードのリスト
        /// </summary>
        public IList<PrinterSpeedInfo> Speeds
        {
            get
            {
                // A read-only wrapper over the internal list, so callers cannot add or remove
                // speeds; entries keep document order.
                return mSpeeds.AsReadOnly();
            }
        }

        /// <summary>
        /// スピードの初期値
        /// </summary>
        public decimal SpeedDefault
        {
            get
            {
                // The raw default value from the XML, which need not match any entry in Speeds;
                // SpeedDefaultIndex handles that case.
                return mSpeedDefaultValue;
            }
        }

        /// <summary>
        /// ユーザーに指定させる印刷スピードの初期値を指定するリストのインデックス
        /// </summary>
        public int SpeedDefaultIndex
        {
            get
            {
                // 0 is returned both when the first entry matches and when nothing matches, an
                // empty list included.
                int returnValue = 0;
                IList<PrinterSpeedInfo> targetInfo = this.Speeds;
                decimal targetValue = this.SpeedDefault;

                // Linear search for the first entry whose Value equals the default, compared as
                // decimals so 2.0 and 2.00 match. Example: speeds 1, 2, 3 with default 2 give
                // index 1; a default of 2.5 gives 0.
                foreach (PrinterSpeedInfo printerSpeedInfo in targetInfo)
                {
                    if (printerSpeedInfo.Value == targetValue)
                    {
                        // IndexOf looks the entry up again in the same list to turn the foreach
                        // match into a position.
                        returnValue = targetInfo.IndexOf(printerSpeedInfo);
                        break;
                    }
                }

                return returnValue;
            }
        }

        /// <summary>
        /// 印刷深度のリスト
        /// </summary>
        public IList<PrinterDepthInfo> Depths
        {
            get
            {
                return mDepths.AsReadOnly();
            }
        }

        /// <summary>
        /// 深度の初期値
        /// </summary>
        public decimal DepthDefault
        {
            get
            {
                return mDepthDefaultValue;
            }
        }

        /// <summary>
        /// ユーザーに指定させる印刷深度の初期値を指定するリストのインデックス
        /// </summary>
        public int DepthDefaultIndex
        {
            get
            {
                // Same search as SpeedDefaultIndex, over Depths and DepthDefault, with the same
                // fallback to 0.
                int returnValue = 0;
                IList<PrinterDepthInfo> targetInfo = this.Depths;
                decimal targetValue = this.DepthDefault;

                foreach (PrinterDepthInfo printerDepthInfo in targetInfo)
                {
                    if (printerDepthInfo.Value == targetValue)
                    {
                        returnValue = targetInfo.IndexOf(printerDepthInfo);
                        break;
                    }
                }

                return returnValue;
            }
        }

        /// <summary>
        /// 横軸の位置補正の最小値
        /// </summary>
        public int HorizontalPositionCorrectionMin
        {
            get
            {
                return mHorizontalPositionCorrectionMin;
            }
        }

        /// <summary>
        /// 横軸の位置補正の最大値
        /// </summary>
        public int HorizontalPositionCorrectionMax
        {
            get
            {
                return mHorizontalPositionCorrectionMax;
            }
        }

        /// <summary>
        /// 縦軸の位置補正の最小値
        /// </summary>
        public int VerticalPositionCorrectionMin
        {
            get
            {
                return mVerticalPositionCorrectionMin;
            }
        }

        /// <summary>
        /// 縦軸の位置補正の最大値
        /// </summary>
        public int VerticalPositionCorrectionMax
        {
            get
            {
                return mVerticalPositionCorrectionMax;
            }
        }

        /// <summary>
        /// 位置補正を使用できるかどうか
        /// </summary>
        public bool IsAvailablePositionCorrection
        {
            get
            {
                // True when at least one axis has a non-empty range. Example: horizontal -5 to 5
                // with vertical 0 to 0 gives true; both ranges left at 0 to 0, as when the
                // elements are missing, give false, and so does a minimum equal to or above its
                // maximum.
                bool returnValue = false;

                returnValue = returnValue || (this.mHorizontalPositionCorrectionMin < this.mHorizontalPositionCorrectionMax);
                returnValue = returnValue || (this.mVerticalPositionCorrectionMin < this.mVerticalPositionCorrectionMax);

                return returnValue;
            }
        }

        /// <summary>
        /// 仕訳用印を使うかどうか
        /// </summary>
        public bool IsAvailableSortMark
        {
            get
            {
                return mIsAvailableSortMark;
            }
        }

        /// <summary>
        /// シートカット排出機能を使用できるかどうか
        /// </summary>
        public bool IsAvailableSheetCut
        {
            get
            {
                // Sheet cut counts as available only for a positive maximum; a missing SheetCutMax
                // element leaves 0 and so false.
                bool returnValue = mSheetCutMax > 0;
                return returnValue;
            }
        }

        /// <summary>
        /// 連続シート印刷機能使用時のシートの最大枚数
        /// </summary>
        public int SheetCutMax
        {
            get
            {
                // Returned as read; only IsAvailableSheetCut interprets it.
                return mSheetCutMax;
            }
        }
        /// <summary>
        /// カット排出機能が使用できるかどうか
        /// </summary>
        public bool IsAvailableEjectionCut
        {
            get
            {
                return mIsAvailableEjectionCut;
            }
        }

        /// <summary>
        /// ユーザーの操作なく排出できるか
        /// </summary>
        public bool AutoEjectionCut
        {
            get
            {
                return mAutoEjectionCut;
            }
        }

        /// <summary>
        /// 排出機能のON/OFFの初期値
        /// </summary>
        public bool EjectionCutDefaultValue
        {
            get
            {
                return mEjectionCutDefaultValue;
            }
        }

        /// <summary>
        /// カット位置の最小値
        /// </summary>
        public int CutPositionMin
        {
            get
            {
                return mCutPositionMin;
            }
        }

        /// <summary>
        /// カット位置の最大値
        /// </summary>
        public int CutPositionMax
        {
            get
            {
                return mCutPositionMax;
            }
        }

        /// <summary>
        /// シート印刷機能使用時のシートの最大枚数
        /// </summary>
        public int PrintSheetMax
        {
            get
            {
                // 1 unless the XML supplies another value.
                return mPrintSheetMax;
            }
        }

        /// <summary>
        /// 容器マスタ情報
        /// </summary>
        public PrinterOperationContainerMasterInfo ContainerMasters
        {
            get
            {
                // Null when the XML had no container master element.
                return mContainerMaster;
            }
        }

        #endregion
        #region メソッド

        /// <summary>
        /// ArgusReader で出力したXMLのプリンター操作情報タグ部分を読み取ります
        /// </summary>
        /// <param name="reader">ArgusReader で出力したXMLを読み込むためのXmlReader</param>
        /// <returns>読み取ったプリンター操作情報</returns>
        public static PrinterOperationInfo Read(XmlReader reader)
        {
            // Starts from the constructor defaults, so absent elements keep them.
            PrinterOperationInfo returnValue = new PrinterOperationInfo();
            PrinterSpeedInfo tmpSpeedInfo = null;
            PrinterDepthInfo tmpDepthInfo = null;
            PrinterOperationContainerMasterInfo tmpContainerMaster = null;

            // リーダーがプリンター操作情報タグ部分に位置していなかったらプリンター操作情報タグ部分位置までリーダーを移動する
            if (!reader.IsStartElement(TAG_Operation))
            {
                // ReadToDescendant moves to the first Operation start tag below the current node;
                // if there is none, the check below is false and ReadStartElement throws an
                // XmlException.
                reader.ReadToDescendant(TAG_Operation);
            }

            // A self-closing Operation tag has no end tag for the loop or ReadEndElement to find,
            // so it is consumed with one Read and the defaults are returned.
            if (reader.IsStartElement(TAG_Operation) && reader.IsEmptyElement)
            {
                reader.Read();
                return returnValue;
            }

            reader.ReadStartElement(TAG_Operation);

            // Runs until the closing Operation tag; end tags of other elements do not stop it
            // because the name is checked too.
            while (reader.NodeType != XmlNodeType.EndElement || reader.Name != TAG_Operation)
            {
                // Ends the loop on a truncated document; ReadEndElement then throws because no
                // closing tag was reached.
                if (reader.EOF)
                {
                    break;
                }

                // IsStartElement first skips whitespace, comments and processing instructions, so
                // the switch sees only element start tags; other nodes go to the else branch.
                if (reader.IsStartElement())
                {
                    // タグ名で処理を振り分け
                    switch (reader.Name)
                    {

                        case PrinterSpeedInfo.TAG_Speed:
                            // PrinterSpeedInfo.Read gets the reader on the Speed start tag; a null
                            // result is dropped and each non-null result is appended, so the list
                            // keeps document order.
                            tmpSpeedInfo = PrinterSpeedInfo.Read(reader);

                            if (tmpSpeedInfo != null)
                            {
                                returnValue.mSpeeds.Add(tmpSpeedInfo);
                            }
                            break;
                        case TAG_SpeedDefaultValue:
                            // Decimal content such as 1.5 is parsed with the culture-independent
                            // XML rules; text that is not a decimal throws.
                            returnValue.mSpeedDefaultValue = reader.ReadElementContentAsDecimal();
                            break;
                        case PrinterDepthInfo.TAG_Depth:
                            tmpDepthInfo = PrinterDepthInfo.Read(reader);

                            if (tmpDepthInfo != null)
                            {
                                returnValue.mDepths.Add(tmpDepthInfo);
                            }
                            break;
                        case TAG_DepthDefaultValue:
                            // Parsed the same way; it need not equal any Depth entry's Value, in
                            // which case DepthDefaultIndex gives 0.
                            returnValue.mDepthDefaultValue = reader.ReadElementContentAsDecimal();
                            break;
                        case TAG_HorizontalPositionCorrectionMin:
                            // A repeated element overwrites the earlier value, here and in every
                            // simple case below.
                            returnValue.mHorizontalPositionCorrectionMin = reader.ReadElementContentAsInt();
                            break;
                        case TAG_HorizontalPositionCorrectionMax:
                            returnValue.mHorizontalPositionCorrectionMax = reader.ReadElementContentAsInt();
                            break;
                        case TAG_VerticalPositionCorrectionMin:
                            returnValue.mVerticalPositionCorrectionMin = reader.ReadElementContentAsInt();
                            break;
                        case TAG_VerticalPositionCorrectionMax:
                            returnValue.mVerticalPositionCorrectionMax = reader.ReadElementContentAsInt();
                            break;
                        case TAG_IsAvailableSortMark:
                            returnValue.mIsAvailableSortMark = reader.ReadElementContentAsBoolean();
                            break;
                        case TAG_SheetCutMax:
                            // 0 or a negative value makes IsAvailableSheetCut false.
                            returnValue.mSheetCutMax = reader.ReadElementContentAsInt();
                            break;
                        case TAG_IsAvailableEjectionCut:
                            returnValue.mIsAvailableEjectionCut = reader.ReadElementContentAsBoolean();
                            break;
                        case TAG_AutoEjectionCut:
                            returnValue.mAutoEjectionCut = reader.ReadElementContentAsBoolean();
                            break;
                        case TAG_EjectionCutDefaultValue:
                            returnValue.mEjectionCutDefaultValue = reader.ReadElementContentAsBoolean();
                            break;
                        case TAG_CutPositionMin:
                            returnValue.mCutPositionMin = reader.ReadElementContentAsInt();
                            break;
                        case TAG_CutPositionMax:
                            returnValue.mCutPositionMax = reader.ReadElementContentAsInt();
                            break;
                        case TAG_PrintSheetMax:
                            // Overrides the constructor default of 1, also with 0 or a negative
                            // value, which Read does not check.
                            returnValue.mPrintSheetMax = reader.ReadElementContentAsInt();
                            break;
                        case PrinterOperationContainerMasterInfo.TAG_PasteMethodInfo:
                            // Matched by PrinterOperationContainerMasterInfo.TAG_PasteMethodInfo;
                            // a later non-null result replaces an earlier one, and a null result
                            // keeps whatever was stored before.
                            tmpContainerMaster = PrinterOperationContainerMasterInfo.Read(reader);

                            if (tmpContainerMaster != null)
                            {
                                returnValue.mContainerMaster = tmpContainerMaster;
                            }
                            break;
                        default:
                            // An unknown element is entered rather than skipped, so its children
                            // are then dispatched by this switch as well.
                            reader.Read();
                            break;
                    }
                }
                else
                {
                    // Covers text, CDATA and end tags, including the end tags of unknown elements
                    // that were stepped into.
                    reader.Read();
                }
            }
            // Consumes the closing Operation tag, leaving the reader on the node after this
            // section.
            reader.ReadEndElement();

            return returnValue;
        }

        #endregion
    }

    #endregion
}
