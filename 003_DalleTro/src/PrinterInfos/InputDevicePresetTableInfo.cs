/*
 * Reads the PresetTable element from an XmlReader. It first reads an attribute named after the
 * given edition, which decides whether the table is enabled for that edition. It then reads the
 * table's limits (item count, record count, preset number, name length, data length, total size)
 * and a set of feature flags from child elements. IsAvailablePresetTable and IsEditableOnConsole
 * combine those values for callers. Every value is read-only once Read returns.
 */
using System;
using System.Xml;

namespace DalleTro.PrinterInfos
{
    /// <summary>
    /// 予め登録された項目情報を表現するためのクラスです。
    /// </summary>
    public class InputDevicePresetTableInfo
    {
        #region フィールド・プロパティ・タグ

        /// <summary>
        /// エディションでテーブルが使用可能かどうかを示す値。
        /// </summary>
        private bool mEnabledForEdition;

        /// <summary>
        /// テーブルのフィールド数の最大値を表します。
        /// </summary>
        private int mItemCountMax;

        /// <summary>
        /// テーブルのレコード数の最大値を表します。
        /// </summary>
        private int mRecordCountMax;

        /// <summary>
        /// プリセットNoの上限値を表します。
        /// </summary>
        private int mPresetNoMax;

        /// <summary>
        /// テーブル名の長さの最大値を表します。
        /// </summary>
        private int mItemNameLengthMax;

        /// <summary>
        /// テーブルデータの長さの最大値を表します。
        /// </summary>
        private int mDataLengthMax;

        /// <summary>
        /// テーブルデータ容量の最大値を表します。
        /// </summary>
        private int mTotalDataSizeMax;

        /// <summary>
        /// コンソール上でテーブルを編集できるかどうかをSDカードの場合に対して取得または設定するフィールドです。
        /// </summary>
        private bool mIsEditableOnConsoleThroughSDCard;

        /// <summary>
        /// コンソール上でテーブルを編集できるかどうかをUSBの場合に対して取得または設定するフィールドです。
        /// </summary>
        private bool mIsEditableOnConsoleThroughUsb;

        /// <summary>
        /// コンソール上でテーブルを編集できるかどうかをFTPの場合に対して取得または設定するフィールドです。
        /// </summary>
        private bool mIsEditableOnConsoleThroughFtp;

        /// <summary>
        /// マルチレイアウトを使用するかを表します
        /// </summary>
        private bool mIsSelectableMultipleLayout;

        /// <summary>
        /// 在庫有無を取得または設定する
        /// </summary>
        private bool mIsEnableDeliveryAvailability;

        /// <summary>
        /// 出荷日を取得または設定する
        /// </summary>
        private bool mIsEnableDeliveryDate;

        /// <summary>
        /// 出荷先を取得または設定する
        /// </summary>
        private bool mIsEnableDeliveryDestination;

        /// <summary>
        /// バーコード検索キー詳細設定を取得または設定する
        /// </summary>
        private bool mIsEnableBarcodeSearchKeyDetailSettings;

        /// <summary>
        /// 予め登録された項目情報を表すXMLのタグ名
        /// </summary>
        public const string TAG_PresetTable = @"PresetTable";

        /// <summary>
        /// テーブルのフィールド数の最大値を表すXMLタグ名
        /// </summary>
        private const string TAG_ItemCountMax = @"ItemCountMax";

        /// <summary>
        /// テーブルのレコード数の最大値を表すXMLタグ名
        /// </summary>
        private const string TAG_RecordCountMax = @"RecordCountMax";

        /// <summary>
        /// プリセットNoの上限値を表すXMLタグ名
        /// </summary>
        private const string TAG_PresetNoMax = @"PresetNoMax";

        /// <summary>
        /// テーブル名の長さの最大値を表すXMLタグ名
        /// </summary>
        private const string TAG_ItemNameLengthMax = @"ItemNameLengthMax";

        /// <summary>
        /// テーブルデータの長さの最大値を表すXMLタグ名
        /// </summary>
        private const string TAG_DataLengthMax = @"DataLengthMax";

        /// <summary>
        /// テーブルデータ容量の最大値を表すXMLタグ名
        /// </summary>
        private const string TAG_TotalDataSizeMax = @"TotalDataSizeMax";

        /// <summary>
        /// コンソール上でテーブルを編集できるかどうかをSDカードの場合に対して取得または設定する
        /// </summary>
        private const string TAG_IsEditableOnConsoleThroughSDCard = @"IsEditableOnConsoleThroughSDCard";

        /// <summary>
        /// コンソール上でテーブルを編集できるかどうかをUSBの場合に対して取得または設定する
        /// </summary>
        private const string TAG_IsEditableOnConsoleThroughUsb = @"IsEditableOnConsoleThroughUsb";

        /// <summary>
        /// コンソール上でテーブルを編集できるかどうかをFTPの場合に対して取得または設定する
        /// </summary>
        private const string TAG_IsEditableOnConsoleThroughFtp = @"IsEditableOnConsoleThroughFtp";

        /// <summary>
        /// マルチレイアウトを使用するかを表すXMLタグ名
        /// </summary>
        private const string TAG_IsSelectableMultipleLayout = @"IsSelectableMultipleLayout";

        /// <summary>
        /// 在庫有無を取得または設定する
        /// </summary>
        private const string TAG_IsEnableDeliveryAvailability = @"IsEnableDeliveryAvailability";

        /// <summary>
        /// 出荷日を取得または設定する
        /// </summary>
        private const string TAG_IsEnableDeliveryDate = @"IsEnableDeliveryDate";

        /// <summary>
        /// 出荷先を取得または設定する
        /// </summary>
        private const string TAG_IsEnableDeliveryDestination = @"IsEnableDeliveryDestination";

        /// <summary>
        /// バーコード検索キー詳細設定を取得または設定する
        /// </summary>
        private const string TAG_IsEnableBarcodeSearchKeyDetailSettings = @"IsEnableBarcodeSearchKeyDetailSettings";

        /// <summary>
        /// テーブルが編集可能かどうかをフラグで示す。
        /// </summary>
        public bool EnabledForEdition { get { return this.mEnabledForEdition; } }

        /// <summary>
        /// テーブルのフィールド数の最大値を表す読み込み専用プロパティ。
        /// </summary>
        public int ItemCountMax { get { return this.mItemCountMax; } }

        /// <summary>
        /// テーブルのレコード数の最大値を表す読み込み専用プロパティ。
        /// </summary>
        public int RecordCountMax { get { return this.mRecordCountMax; } }

        /// <summary>
        /// プリセットNoの上限値を表す
        /// </summary>
        public int PresetNoMax { get { return this.mPresetNoMax; } }

        /// <summary>
        /// テーブル名の長さの最大値を表す
        /// </summary>
        public int ItemNameLengthMax { get { return this.mItemNameLengthMax; } }

        /// <summary>
        /// テーブルデータの長さの最大値を表す
        /// </summary>
        public int DataLengthMax { get { return this.mDataLengthMax; } }

        /// <summary>
        /// テーブルデータ容量の最大値を表す
        /// </summary>
        public int TotalDataSizeMax { get { return this.mTotalDataSizeMax; } }

        /// <summary>
        /// コンソール上でテーブルを編集できるかどうかをSDカードの場合に対して取得したプロパティです。
        /// </summary>
        public bool IsEditableOnConsoleThroughSDCard { get { return this.mIsEditableOnConsoleThroughSDCard; } }

        /// <summary>
        /// コンソール上でテーブルを編集できるかどうかをUSBの場合に対して取得したプロパティです。
        /// </summary>
        public bool IsEditableOnConsoleThroughUsb { get { return this.mIsEditableOnConsoleThroughUsb; } }

        /// <summary>
        /// コンソール上でテーブルを編集できるかどうかをFTPの場合に対して取得したプロパティです。
        /// </summary>
        public bool IsEditableOnConsoleThroughFtp { get { return this.mIsEditableOnConsoleThroughFtp; } }

        ///<summary>
        /// コンソール上でテーブルを編集できるかどうかを取得したプロパティです。
        ///</summary>
        public bool IsEditableOnConsole
        {
            get
            {
                // True if any one of the SD card, USB and FTP flags is set; for example, USB alone
                // is enough.
                return this.IsEditableOnConsoleThroughSDCard || this.IsEditableOnConsoleThroughUsb || this.IsEditableOnConsoleThroughFtp;
            }
        }

        /// <summary>
        /// マルチレイアウトを使用するかを取得します
        /// </summary>
        public bool IsSelectableMultipleLayout { get { return this.mIsSelectableMultipleLayout; } }

        /// <summary>
        /// 在庫有無を取得します
        /// </summary>
        public bool IsEnableDeliveryAvailability { get { return this.mIsEnableDeliveryAvailability; } }

        /// <summary>
        /// 出荷日を取得します
        /// </summary>
        public bool IsEnableDeliveryDate { get { return this.mIsEnableDeliveryDate; } }

        /// <summary>
        /// 出荷先を取得します
        /// </summary>
        public bool IsEnableDeliveryDestination { get { return this.mIsEnableDeliveryDestination; } }

        /// <summary>
        /// バーコード検索キー詳細設定を取得します
        /// </summary>
        public bool IsEnableBarcodeSearchKeyDetailSettings { get { return this.mIsEnableBarcodeSearchKeyDetailSettings; } }

        /// <summary>
        /// 使用可能な予め登録された項目かどうかを取得します。
        /// </summary>
        public bool IsAvailablePresetTable
        {
            get
            {
                //LorveVel3.5.0
                Boolean lCheckFlag = true;
                // All three conditions must hold: the edition attribute enables the table, and
                // both ItemCountMax and RecordCountMax are above zero. For example, an enabled
                // table whose XML has no ItemCountMax keeps the value 0, so it is reported as not
                // available.
                lCheckFlag = lCheckFlag && this.mEnabledForEdition;
                lCheckFlag = lCheckFlag && this.mItemCountMax > 0;
                lCheckFlag = lCheckFlag && this.mRecordCountMax > 0;
                return lCheckFlag;
            }
        }
        #endregion

        #region コンストラクタ・メソッド

        /// <summary>
        /// 指定した XmlReader から予め登録された項目情報を作成します。
        /// </summary>
        /// <param name="reader">読み込む XmlReader</param>
        /// <param name="edition">エディション</param>
        /// <returns>指定した XmlReader から作成した予め登録された項目情報</returns>
        public static InputDevicePresetTableInfo Read(XmlReader reader, Editions edition)
        {
            // Every limit starts at 0 and every flag at false, and each keeps that value when its
            // child element is absent.
            InputDevicePresetTableInfo lTableInfo = new InputDevicePresetTableInfo();
            if ( !reader.IsStartElement( TAG_PresetTable ) )
            {
                // If the reader is not already on a PresetTable start tag, it moves down to the
                // first one. If there is none, ReadStartElement later throws an XmlException.
                reader.ReadToDescendant( TAG_PresetTable );
            }
            // The edition's ToString() text is used as the attribute name. Attributes can only be
            // read while the reader sits on the start tag, so this has to happen before
            // ReadStartElement.
            String lAttributeKey = edition.ToString();
            String lAttributeValue = reader.GetAttribute( lAttributeKey );
            if ( lAttributeValue == null )
            {
                // A missing attribute is treated as the text "False", so the edition is disabled
                // by default.
                lAttributeValue = Boolean.FalseString;
            }
            // The attribute accepts "true" in any letter case, or "1". For example, "TRUE" and "1"
            // enable the table, while "0", "yes" and an empty value do not. This is looser than
            // the child flags below, which follow the XML Schema boolean forms.
            int lCompareValue = String.Compare(lAttributeValue, Boolean.TrueString, StringComparison.OrdinalIgnoreCase);
            lTableInfo.mEnabledForEdition = (lCompareValue == 0) || lAttributeValue == "1";
            // This check must come before ReadStartElement moves the reader off the tag. A
            // self-closing PresetTable can still carry the edition attribute, which has already
            // been read at this point.
            bool lIsEmptyElement = reader.IsEmptyElement;
            reader.ReadStartElement( TAG_PresetTable );
            if ( lIsEmptyElement )
            {
                // An empty element has no children and no closing tag to consume.
                return lTableInfo;
            }
            // Walks the children until the closing PresetTable tag or the end of input.
            while ( ( reader.NodeType != XmlNodeType.EndElement || reader.Name != TAG_PresetTable ) && !reader.EOF)
            {
                if ( reader.IsStartElement() )
                {
                    switch (reader.Name)
                    {
                        case TAG_ItemCountMax:
                            // The numeric limits are parsed as integers. Each call consumes the
                            // child element through its end tag and throws if the text is not an
                            // integer.
                            lTableInfo.mItemCountMax = reader.ReadElementContentAsInt();
                            break;
                        case TAG_RecordCountMax:
                            lTableInfo.mRecordCountMax = reader.ReadElementContentAsInt();
                            break;
                        case TAG_PresetNoMax:
                            lTableInfo.mPresetNoMax = reader.ReadElementContentAsInt();
                            break;
                        case TAG_ItemNameLengthMax:
                            lTableInfo.mItemNameLengthMax = reader.ReadElementContentAsInt();
                            break;
                        case TAG_DataLengthMax:
                            lTableInfo.mDataLengthMax = reader.ReadElementContentAsInt();
                            break;
                        case TAG_TotalDataSizeMax:
                            lTableInfo.mTotalDataSizeMax = reader.ReadElementContentAsInt();
                            break;
                        case TAG_IsEditableOnConsoleThroughSDCard:
                            // The boolean children accept "true", "false", "1" and "0". Other
                            // text, including "True", makes the read throw.
                            lTableInfo.mIsEditableOnConsoleThroughSDCard = reader.ReadElementContentAsBoolean();
                            break;
                        case TAG_IsEditableOnConsoleThroughUsb:
                            lTableInfo.mIsEditableOnConsoleThroughUsb = reader.ReadElementContentAsBoolean();
                            break;
                        case TAG_IsEditableOnConsoleThroughFtp:
                            lTableInfo.mIsEditableOnConsoleThroughFtp = reader.ReadElementContentAsBoolean();
                            break;
                        case TAG_IsSelectableMultipleLayout:
                            lTableInfo.mIsSelectableMultipleLayout = reader.ReadElementContentAsBoolean();
                            break;
                        case TAG_IsEnableDeliveryAvailability:
                            lTableInfo.mIsEnableDeliveryAvailability = reader.ReadElementContentAsBoolean();
                            break;
                        case TAG_IsEnableDeliveryDate:
                            lTableInfo.mIsEnableDeliveryDate = reader.ReadElementContentAsBoolean();
                            break;
                        case TAG_IsEnableDeliveryDestination:
                            lTableInfo.mIsEnableDeliveryDestination = reader.ReadElementContentAsBoolean();
                            break;
                        case TAG_IsEnableBarcodeSearchKeyDetailSettings:
                            lTableInfo.mIsEnableBarcodeSearchKeyDetailSettings = reader.ReadElementContentAsBoolean();
                            break;
                        default:
                            // Unknown elements are entered rather than skipped, so their nested
                            // children are still tested against these tag names on later passes.
                            reader.Read();
                            break;
                    }
                }
                else
                {
                    // Moves past text, whitespace and end tags of entered elements.
                    reader.Read();
                }
            }
            // Consumes the closing PresetTable tag, leaving the reader on the node after it.
            reader.ReadEndElement();
            return lTableInfo;
        }
        #endregion
    }
}
