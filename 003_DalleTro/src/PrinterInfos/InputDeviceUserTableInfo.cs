/*
 * Holds the settings of one input-device user table, read once from the printer information XML
 * and then exposed through read-only properties. Read puts the reader on a UserTable element and
 * decides, from an attribute named after the edition, whether the table is enabled for that
 * edition. It then walks the child elements, storing each recognized value and handing TableColumn
 * elements to the column reader. On return the reader is past the UserTable end tag. Values whose
 * elements are absent keep the constructor's defaults.
 */
using System.Collections.Generic;
using System.Xml;
namespace DalleTro.PrinterInfos
{
    /// <summary>
    /// 入力機のユーザーテーブルの情報を提供するクラス。
    /// </summary>
    public class InputDeviceUserTableInfo
    {
        /// <summary>
        /// ユーザーテーブルを表すルート要素の名前。
        /// </summary>
        public const string TAG_UserTable = "UserTable";
        /// <summary>
        /// Child element names matched in Read; the edition attribute has no constant because its
        /// name comes from the edition value.
        /// </summary>
        private const string TAG_Name = "Name";
        private const string TAG_RecordNoMin = "RecordNoMin";
        private const string TAG_RecordCount = "RecordCount";
        private const string TAG_OutputFixedLengthFileName = "OutputFixedLengthFileName";
        private const string TAG_OutputTabDelimitedFileName = "OutputTabDelimitedFileName";
        private const string TAG_OutputXmlFileName = "OutputXmlFileName";
        private const string TAG_IsAvailableConsoleData = "IsAvailableConsoleData";
        private const string TAG_InitialUse = "InitialUse";
        private const string TAG_IsEnableDefinition = "IsEnableDefinition";
        private const string TAG_RecordNoDigitMin = "RecordNoDigitMin";
        private const string TAG_RecordNoDigitMax = "RecordNoDigitMax";

        /// <summary>
        /// Set only from the edition attribute in Read; with no setter, an instance made by the
        /// constructor alone reports false.
        /// </summary>
        private bool mEnabledForEdition;
        private string mName;
        private int mRecordNoMin;
        private int mRecordCount;
        private string mOutputFixedLengthFileName;
        private string mOutputTabDelimitedFileName;
        private string mOutputXmlFileName;
        private bool mIsAvailableConsoleData;
        private bool mInitialUse;
        private bool mIsEnableDefinition;
        private int mRecordNoDigitMin;
        private int mRecordNoDigitMax;
        /// <summary>
        /// Filled in document order from TableColumn elements and exposed only through a read-only
        /// wrapper.
        /// </summary>
        private List<InputDeviceTableColumnInfo> mTableColumns;

        /// <summary>
        /// 入力機のユーザーテーブルの情報を提供するクラスの新しいインスタンスを初期化します。
        /// </summary>
        public InputDeviceUserTableInfo()
        {
            // Strings start empty rather than null, so a table read from XML lacking these
            // elements still has usable values; ints stay 0 and bools false.
            mName = string.Empty;
            mOutputFixedLengthFileName = string.Empty;
            mOutputTabDelimitedFileName = string.Empty;
            mOutputXmlFileName = string.Empty;
            mTableColumns = new List<InputDeviceTableColumnInfo>();
        }

        /// <summary>
        /// 編集可能かどうかを返す。
        /// </summary>
        public bool EnabledForEdition
        {
            get
            {
                return mEnabledForEdition;
            }
        }

        /// <summary>
        /// ユーザー名称を返す。
        /// </summary>
        public string Name
        {
            get
            {
                return this.mName;
            }
        }

        /// <summary>
        /// レコード番号の最小値を返す。
        /// </summary>
        public int RecordNoMin
        {
            get
            {
                return this.mRecordNoMin;
            }
        }

        /// <summary>
        /// レコード数を返す。
        /// </summary>
        public int RecordCount
        {
            get
            {
                return this.mRecordCount;
            }
        }

        /// <summary>
        /// 固定長ファイル名(拡張子付き)を返す。
        /// </summary>
        public string OutputFixedLengthFileName
        {
            get
            {
                return this.mOutputFixedLengthFileName;
            }
        }

        /// <summary>
        /// タブ区切りファイル名(拡張子付き)を返す。
        /// </summary>
        public string OutputTabDelimitedFileName
        {
            get
            {
                return this.mOutputTabDelimitedFileName;
            }
        }

        /// <summary>
        /// XMLファイル名(拡張子付き)を返す。
        /// </summary>
        public string OutputXmlFileName
        {
            get
            {
                return this.mOutputXmlFileName;
            }
        }

        /// <summary>
        /// コンソールデータの作成を許可するか否かを返す。
        /// </summary>
        public bool IsAvailableConsoleData
        {
            get
            {
                return this.mIsAvailableConsoleData;
            }
        }

        /// <summary>
        /// 現在プリンタ上で使用可能か否かを返す。
        /// </summary>
        public bool InitialUse
        {
            get
            {
                return this.mInitialUse;
            }
        }

        /// <summary>
        /// 新規ユーザーテーブルの定義を許可するか否かを返す。
        /// </summary>
        public bool IsEnableDefinition
        {
            get
            {
                return this.mIsEnableDefinition;
            }
        }

        /// <summary>
        /// レコード番号の最小桁数を返す。
        /// </summary>
        public int RecordNoDigitMin
        {
            get
            {
                return this.mRecordNoDigitMin;
            }
        }

        /// <summary>
        /// レコード番号の最大桁数を返す。
        /// </summary>
        public int RecordNoDigitMax
        {
            get
            {
                return this.mRecordNoDigitMax;
            }
        }

        /// <summary>
        /// 入力機のユーザーテーブルのカラムの情報を返す。
        /// </summary>
        public IList<InputDeviceTableColumnInfo> TableColumns
        {
            get
            {
                // AsReadOnly wraps the same list, so callers cannot add or remove columns but
                // always see its current contents.
                return this.mTableColumns.AsReadOnly();
            }
        }

        /// <summary>
        /// プリンター情報ファイルからユーザーテーブルの情報を読み込む。
        /// </summary>
        /// <param name="reader"> プリンター情報ファイルをXMLで読み込む XmlReader。</param>
        /// <param name="edition"> エディション。</param>
        /// <returns> ユーザーテーブルの情報。</returns>
        public static InputDeviceUserTableInfo Read(XmlReader reader, Editions edition)
        {
            InputDeviceUserTableInfo info = new InputDeviceUserTableInfo();

            // When the reader is not already on a UserTable start tag it moves to the first such
            // descendant; if there is none, ReadStartElement below throws.
            if (!reader.IsStartElement(TAG_UserTable))
            {
                reader.ReadToDescendant(TAG_UserTable);
            }
            // The attribute name is the edition's enum name; a missing attribute counts as false.
            string strEdition = edition.ToString();
            string strValue = reader.GetAttribute(strEdition);
            if (strValue == null)
            {
                strValue = bool.FalseString;
            }
            // Enabled when the value is "true" in any letter case or exactly "1": "TRUE" and "1"
            // enable, while "yes" or "0" do not.
            int canCompare = string.Compare(strValue, bool.TrueString, System.StringComparison.OrdinalIgnoreCase);
            info.mEnabledForEdition = (canCompare == 0) || (strValue == "1");

            // Consumes the start tag so the loop begins at the first child; the edition attribute
            // has to be read before this, while the reader is still on the element.
            reader.ReadStartElement(TAG_UserTable);
            // Stops at the matching UserTable end tag or at the end of input.
            while ((reader.NodeType != System.Xml.XmlNodeType.EndElement || reader.Name != TAG_UserTable) && !reader.EOF)
            {
                if (reader.IsStartElement())
                {
                    // Each ReadElementContentAs call consumes the whole element and moves past it,
                    // so its case continues without another Read.
                    switch (reader.Name)
                    {
                        case TAG_Name:
                            // This helper must also move the reader past the element, or the loop
                            // would meet the same node again.
                            info.mName = PrinterInfo.ReadElementContentAsLanguage(reader);
                            continue;
                        case TAG_RecordNoMin:
                            // Content that is not an integer makes this throw, which ends Read
                            // with that exception.
                            info.mRecordNoMin = reader.ReadElementContentAsInt();
                            continue;
                        case TAG_RecordCount:
                            info.mRecordCount = reader.ReadElementContentAsInt();
                            continue;
                        case TAG_OutputFixedLengthFileName:
                            info.mOutputFixedLengthFileName = reader.ReadElementContentAsString();
                            continue;
                        case TAG_OutputTabDelimitedFileName:
                            info.mOutputTabDelimitedFileName = reader.ReadElementContentAsString();
                            continue;
                        case TAG_OutputXmlFileName:
                            info.mOutputXmlFileName = reader.ReadElementContentAsString();
                            continue;
                        case TAG_IsAvailableConsoleData:
                            // Boolean elements accept the XML Schema forms true, false, 1 and 0.
                            info.mIsAvailableConsoleData = reader.ReadElementContentAsBoolean();
                            continue;
                        case TAG_InitialUse:
                            info.mInitialUse = reader.ReadElementContentAsBoolean();
                            continue;
                        case TAG_IsEnableDefinition:
                            info.mIsEnableDefinition = reader.ReadElementContentAsBoolean();
                            continue;
                        case TAG_RecordNoDigitMin:
                            info.mRecordNoDigitMin = reader.ReadElementContentAsInt();
                            continue;
                        case TAG_RecordNoDigitMax:
                            info.mRecordNoDigitMax = reader.ReadElementContentAsInt();
                            continue;
                        // Column parsing is handed off; the column reader must leave the reader
                        // past its element, otherwise this loop would see the same node again.
                        case "TableColumn":
                            info.mTableColumns.Add(InputDeviceTableColumnInfo.Read(reader));
                            continue;
                        // An unknown start tag is stepped over by a single Read, which enters the
                        // element, so its children are checked by this same switch.
                        default:
                            reader.Read();
                            continue;
                    }
                }
                else
                {
                    // Text, whitespace, comments and child end tags are skipped one node at a
                    // time.
                    reader.Read();
                }
            }
            // Consumes the UserTable end tag so the caller continues after this element.
            reader.ReadEndElement();
            return info;
        }
    }
}
