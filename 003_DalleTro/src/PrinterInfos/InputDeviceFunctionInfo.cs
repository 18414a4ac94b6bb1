/*
 * Reads the Function element of a device description into an object listing which device features
 * are available and their numeric limits. Each known child element sets one field through a typed
 * content read. Absent elements keep the constructor defaults of false, 0 or an empty USB ID, so a
 * description that omits a feature reports it as unavailable. Read consumes the element up to and
 * including its end tag. The fields have no setters, so the object returned by Read does not
 * change afterwards.
 */
using System;
using System.Xml;

namespace DalleTro.PrinterInfos
{
    /// <summary>
    /// 入力装置の機能情報
    /// </summary>
    public class InputDeviceFunctionInfo
    {
        #region // メンバ変数
        /// <summary>
        /// 要素名
        /// </summary>
        public const string TAG_Function = "Function";
        private const string TAG_IsAvailablePreview = "IsAvailablePreview";
        private const string TAG_TestPrintSheetCountMax = "TestPrintSheetCountMax";
        private const string TAG_IsAvailableSDCardOutput = "IsAvailableSDCardOutput";
        private const string TAG_IsAvailableArchiveOutput = "IsAvailableArchiveOutput";
        private const string TAG_UsbId = "UsbId";
        private const string TAG_UsbReceiveWaitTime = "UsbReceiveWaitTime";
        private const string TAG_IsAvailableTemplate = "IsAvailableTemplate";
        private const string TAG_GraphicEntryMax = "GraphicEntryMax";
        private const string TAG_IsAvailableBarcodeSearch = "IsAvailableBarcodeSearch";
        private const string TAG_SearchBarcodeLengthMax = "SearchBarcodeLengthMax";
        private const string TAG_IsAvailableNameSearch = "IsAvailableNameSearch";
        private const string TAG_SearchNameLengthMax = "SearchNameLengthMax";
        private const string TAG_IsAvailableLineFeedInput = "IsAvailableLineFeedInput";
        private bool mIsAvailablePreview;
        private int mTestPrintSheetCountMax;
        private bool mIsAvailableSDCardOutput;
        private bool mIsAvailableArchiveOutput;
        /// <summary>
        /// Starts as an empty string rather than null, and ReadElementContentAsString also yields
        /// an empty string for an empty element, so UsbId never returns null.
        /// </summary>
        private string mUsbId;
        /// <summary>
        /// Stored exactly as read; a zero or negative value from the XML is not adjusted here.
        /// </summary>
        private int mUsbReceiveWaitTime;
        private bool mIsAvailableTemplate;
        private int mGraphicEntryMax;
        private bool mIsAvailableBarcodeSearch;
        private int mSearchBarcodeLengthMax;
        private bool mIsAvailableNameSearch;
        private int mSearchNameLengthMax;
        private bool mIsAvailableLineFeedInput;
        #endregion
        #region // コンストラクタ
        /// <summary>
        /// コンストラクタ（要素がない値の既定値）
        /// </summary>
        public InputDeviceFunctionInfo()
        {
            this.mIsAvailablePreview = false;
            this.mTestPrintSheetCountMax = 0;
            this.mIsAvailableSDCardOutput = false;
            this.mIsAvailableArchiveOutput = false;
            this.mUsbId = string.Empty;
            this.mUsbReceiveWaitTime = 0;
            this.mIsAvailableTemplate = false;
            this.mGraphicEntryMax = 0;
            this.mIsAvailableBarcodeSearch = false;
            this.mSearchBarcodeLengthMax = 0;
            this.mIsAvailableNameSearch = false;
            this.mSearchNameLengthMax = 0;
            this.mIsAvailableLineFeedInput = false;
        }
        #endregion
        #region // プロパティ
        /// <summary>
        /// プレビューが使用可能か
        /// </summary>
        public bool IsAvailablePreview { get { return (this.mIsAvailablePreview); } }
        /// <summary>
        /// 試験印刷の最大枚数（0のときは試験印刷できない）
        /// </summary>
        public int TestPrintSheetCountMax { get { return (this.mTestPrintSheetCountMax); } }
        /// <summary>
        /// SDカードへの出力が使用可能か
        /// </summary>
        public bool IsAvailableSDCardOutput { get { return (this.mIsAvailableSDCardOutput); } }
        /// <summary>
        /// アーカイブファイルへの出力が使用可能か
        /// </summary>
        public bool IsAvailableArchiveOutput { get { return (this.mIsAvailableArchiveOutput); } }
        /// <summary>
        /// USB接続の機器を識別するID（デバイスパスに含まれる文字列）
        /// </summary>
        public string UsbId { get { return (this.mUsbId); } }
        /// <summary>
        /// USB受信前の待ち時間（ミリ秒、0以下は待たない）
        /// </summary>
        public int UsbReceiveWaitTime { get { return (this.mUsbReceiveWaitTime); } }
        /// <summary>
        /// テンプレートが使用可能か
        /// </summary>
        public bool IsAvailableTemplate { get { return (this.mIsAvailableTemplate); } }
        /// <summary>
        /// グラフィックの最大登録数
        /// </summary>
        public int GraphicEntryMax { get { return (this.mGraphicEntryMax); } }
        /// <summary>
        /// バーコード検索が使用可能か
        /// </summary>
        public bool IsAvailableBarcodeSearch { get { return (this.mIsAvailableBarcodeSearch); } }
        /// <summary>
        /// 検索用バーコードの最大バイト数
        /// </summary>
        public int SearchBarcodeLengthMax { get { return (this.mSearchBarcodeLengthMax); } }
        /// <summary>
        /// 名称検索が使用可能か
        /// </summary>
        public bool IsAvailableNameSearch { get { return (this.mIsAvailableNameSearch); } }
        /// <summary>
        /// 検索用名称の最大バイト数
        /// </summary>
        public int SearchNameLengthMax { get { return (this.mSearchNameLengthMax); } }
        /// <summary>
        /// 改行の入力が使用可能か
        /// </summary>
        public bool IsAvailableLineFeedInput { get { return (this.mIsAvailableLineFeedInput); } }
        #endregion
        #region // XML読み込み
        /// <summary>
        /// XML読み込み
        /// </summary>
        /// <param name="reader">読み込み対象</param>
        /// <param name="edition">エディション（この情報はエディションによらない）</param>
        public static InputDeviceFunctionInfo Read(XmlReader reader, Editions edition)
        {
            InputDeviceFunctionInfo info = new InputDeviceFunctionInfo();
            // If the reader is not already on Function, it searches below the current node; when
            // no Function element exists, ReadStartElement then throws XmlException.
            if (!reader.IsStartElement(TAG_Function))
            {
                reader.ReadToDescendant(TAG_Function);
            }
            reader.ReadStartElement(TAG_Function);
            // The scan ends on Function's own end tag or at end of input, and a child that appears
            // twice overwrites the earlier value.
            while (!(reader.NodeType == XmlNodeType.EndElement && reader.Name == TAG_Function))
            {
                if (reader.EOF) break; // ファイルが壊れているので、Loopを終了する
                if (reader.IsStartElement())
                {
                    switch (reader.Name)
                    {
                        // ReadElementContentAsBoolean accepts the XML Schema forms true, false, 1
                        // and 0; any other text throws and stops the whole read.
                        case TAG_IsAvailablePreview: { info.mIsAvailablePreview = reader.ReadElementContentAsBoolean(); } break;
                        // Integer children must hold a valid xs:int. An empty or out-of-range
                        // value throws instead of falling back to 0.
                        case TAG_TestPrintSheetCountMax: { info.mTestPrintSheetCountMax = reader.ReadElementContentAsInt(); } break;
                        case TAG_IsAvailableSDCardOutput: { info.mIsAvailableSDCardOutput = reader.ReadElementContentAsBoolean(); } break;
                        case TAG_IsAvailableArchiveOutput: { info.mIsAvailableArchiveOutput = reader.ReadElementContentAsBoolean(); } break;
                        // The text is taken as written, since nothing here trims it.
                        case TAG_UsbId: { info.mUsbId = reader.ReadElementContentAsString(); } break;
                        case TAG_UsbReceiveWaitTime: { info.mUsbReceiveWaitTime = reader.ReadElementContentAsInt(); } break;
                        case TAG_IsAvailableTemplate: { info.mIsAvailableTemplate = reader.ReadElementContentAsBoolean(); } break;
                        case TAG_GraphicEntryMax: { info.mGraphicEntryMax = reader.ReadElementContentAsInt(); } break;
                        case TAG_IsAvailableBarcodeSearch: { info.mIsAvailableBarcodeSearch = reader.ReadElementContentAsBoolean(); } break;
                        case TAG_SearchBarcodeLengthMax: { info.mSearchBarcodeLengthMax = reader.ReadElementContentAsInt(); } break;
                        case TAG_IsAvailableNameSearch: { info.mIsAvailableNameSearch = reader.ReadElementContentAsBoolean(); } break;
                        case TAG_SearchNameLengthMax: { info.mSearchNameLengthMax = reader.ReadElementContentAsInt(); } break;
                        case TAG_IsAvailableLineFeedInput: { info.mIsAvailableLineFeedInput = reader.ReadElementContentAsBoolean(); } break;
                        // Unknown start tags are only stepped into, so their inner nodes also pass
                        // through this switch.
                        default: { reader.Read(); } break;
                    }
                }
                else
                {
                    reader.Read();
                }
            }
            // Consuming Function's end tag leaves the caller's reader on the next node after the
            // element.
            reader.ReadEndElement();
            return (info);
        }
        #endregion
    }
}
