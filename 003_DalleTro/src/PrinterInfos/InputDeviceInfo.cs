/*
 * Builds a static registry of input-device versions from XML and gives each version its settings,
 * capability sections and command tables, loading the sections and tables only when first needed.
 * ReadInputDevice consumes one InputDevice element and passes each InputDeviceVersion child to
 * ReadInputDeviceVersion, together with the device-level values read so far. It appends each
 * result to a shared static list, then records a default per type when exactly one enabled version
 * matches the declared default subtype and version. CurrentInputDeviceInfos,
 * GetInputDeviceVersions and GetDefaultInputDeviceVersion read that shared list and dictionary.
 * Each instance keeps a directory and file names from its version element. The first read of a
 * section property parses the info file through LoadInputDeviceInfo, and the first read of a
 * command property loads the same file with its schema into a DataSet and wraps the table named
 * after an InputDeviceCommandType member.
 */
using System;
using System.IO;
using System.Xml;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
#pragma warning disable 1591

namespace DalleTro.PrinterInfos
{
    /// <summary>
    /// One object per InputDeviceVersion element. Its identity fields are set only by
    /// ReadInputDeviceVersion and never change afterwards, while its section and command fields are
    /// caches that fill in on first access.
    /// </summary>
    public class InputDeviceInfo
    {
        /// <summary>
        /// Public because callers position or check a reader on this element before calling
        /// ReadInputDevice. ReadInputDevice requires its reader to reach an element with this name,
        /// and its loop stops at the matching end tag.
        /// </summary>
        public const string TAG_InputDevice = "InputDevice";
        private const string TAG_InputDevice_Type = "Type";
        private const string TAG_InputDevice_Name = "Name";
        /// <summary>
        /// The device-level Enabled flag, ANDed into each version's Enabled. Only versions read
        /// after this element see its value.
        /// </summary>
        private const string TAG_InputDevice_Enabled = "Enabled";
        private const string TAG_InputDevice_FirmwareDirectory = "FirmwareDirectory";
        private const string TAG_InputDevice_FirmwareMainFile = "FirmwareMainFile";
        private const string TAG_InputDevice_Version = "InputDeviceVersion";
        private const string TAG_InputDevice_Version_Subtype = "Subtype";
        private const string TAG_InputDevice_Version_SubtypeName = "SubtypeName";
        private const string TAG_InputDevice_Version_DeviceVersion = "DeviceVersion";
        /// <summary>
        /// Has the same text as the device-level Enabled tag. The two never clash, because the
        /// device loop and the version loop each handle only their own level of elements.
        /// </summary>
        private const string TAG_InputDevice_Version_Enabled = "Enabled";
        private const string TAG_InputDevice_Version_SKPLVersion = "SKPLVersion";
        private const string TAG_InputDevice_Version_InfoFileName = "InfoFileName";
        private const string TAG_InputDevice_Version_InfoSchemaFileName = "InfoSchemaFileName";
        private const string TAG_InputDevice_Version_CommandFileListInfoPath = "CommandFileListInfoPath";
        private const string TAG_InputDevice_Version_FirmwareFileListInfoPath = "FirmwareFileListInfoPath";
        private const string TAG_InputDevice_Version_CommandMetaInfoPath = "CommandMetaInfoPath";
        private const string TAG_InputDevice_Version_CommandXmlIndexPath = "CommandXmlIndexPath";
        private const string TAG_InputDevice_Version_CommandDataDirectory = "CommandDataDirectory";
        /// <summary>
        /// May appear several times inside one version element, and each occurrence adds one
        /// integer to AvailablePrinterNos.
        /// </summary>
        private const string TAG_InputDevice_Version_AvailablePrinterNo = "AvailablePrinterNo";
        private const string TAG_InputDevice_Version_Comment = "Comment";
        /// <summary>
        /// DefaultSubtype and DefaultDeviceVersion together pick the default version for a type.
        /// They are compared only after the whole device element has been read, so their position
        /// among the children does not matter.
        /// </summary>
        private const string TAG_InputDevice_DefaultSubtype = "DefaultSubtype";
        private const string TAG_InputDevice_DefaultDeviceVersion = "DefaultDeviceVersion";
        /// <summary>
        /// Same text as TAG_InputDevice, but used to find the root element inside the separate info
        /// file that LoadInputDeviceInfo opens.
        /// </summary>
        private const string TAG_InputDeviceFile_Root = "InputDevice";
        /// <summary>
        /// Wrapper element in the info file whose children are the capability sections that
        /// ReadInputDeviceInfo dispatches on.
        /// </summary>
        private const string TAG_InputDeviceInfo = "InputDeviceInfo";


        // ========
        // 静的メンバ
        // ========

        static List<InputDeviceInfo> mInputDeviceInfoList = new List<InputDeviceInfo>();
        /// <summary>
        /// Maps a type string to its default version. The static list above it holds every version
        /// object in the order read and is never cleared here, so repeated calls to ReadInputDevice
        /// keep appending, including duplicates of the same type, subtype and device version.
        /// </summary>
        static Dictionary<string, InputDeviceInfo> mDefaultInputDeviceInfoDictionary = new Dictionary<string, InputDeviceInfo>();

        //---------
        // プロパティ
        //---------

        public static IList<InputDeviceInfo> CurrentInputDeviceInfos
        {
            // Builds a fresh list with one entry per distinct type string, ordered by where each
            // type first appears, holding the last version read for that type. For example, a list
            // [A v1, B v1, A v2] gives keys [A, B] and results [A v2, B v1]. The Enabled flag is
            // not consulted.
            get
            {
                // Maps each type to the most recent entry seen. Later entries overwrite earlier
                // ones.
                Dictionary<string, InputDeviceInfo> _dictionary = new Dictionary<string, InputDeviceInfo>();
                // Records the order in which types first occur, because the dictionary alone does
                // not define a stable order.
                List<string> _keyList = new List<string>();

                string _key;

                foreach (var _printerInfo in mInputDeviceInfoList)
                {
                    _key = _printerInfo.DeviceTypeString;

                    // The indexer assignment overwrites without throwing, which is what makes the
                    // last-read version win.
                    _dictionary[_key] = _printerInfo;

                    // The Contains check keeps each type once, at its first position.
                    if (!_keyList.Contains(_key))
                    {
                        _keyList.Add(_key);
                    }
                }

                {
                    List<InputDeviceInfo> _printerInfoList = new List<InputDeviceInfo>();

                    foreach (string _key2 in _keyList)
                    {
                        _printerInfoList.Add(_dictionary[_key2]);
                    }

                    // Wraps the new list as read-only so callers cannot add or remove entries.
                    // Each read of the property builds a new list.
                    return _printerInfoList.AsReadOnly();
                }
            }
        }


        //--------
        // メソッド
        //--------

        public static IList<InputDeviceInfo> GetInputDeviceVersions(string inputDeviceType)
        {
            // Collects every version whose type string equals the argument, in read order,
            // including disabled ones. Returns an empty read-only list when nothing matches.
            List<InputDeviceInfo> _list = new List<InputDeviceInfo>();

            foreach (InputDeviceInfo _inputDeviceInfo in mInputDeviceInfoList)
            {
                // Ordinal, case-sensitive equality, so "keypad" does not match "Keypad".
                if (_inputDeviceInfo.DeviceTypeString == inputDeviceType)
                {
                    _list.Add(_inputDeviceInfo);
                }
            }

            return _list.AsReadOnly();
        }

        /// <summary>
        /// Returns the version recorded by ReadInputDevice for this type, or null when none was
        /// recorded, either because the type has not been read or because the default match was not
        /// unique.
        /// </summary>
        public static InputDeviceInfo GetDefaultInputDeviceVersion(string inputDeviceType)
        {
            InputDeviceInfo _info;

            // A null type makes Dictionary.ContainsKey throw ArgumentNullException, so callers
            // must pass a non-null string.
            if (mDefaultInputDeviceInfoDictionary.ContainsKey(inputDeviceType))
            {
                _info = mDefaultInputDeviceInfoDictionary[inputDeviceType];
            }
            else
            {
                _info = null;
            }

            return _info;
        }

        /// <summary>
        /// Reads one InputDevice element from the current reader position through its end tag. Each
        /// version found is appended to the static list, and the default dictionary may be updated.
        /// XML errors from the reader propagate, and versions already appended stay in the list.
        /// </summary>
        public static void ReadInputDevice(XmlReader reader, string directoryPath, Editions edition)
        {
            // If the reader is not already on an InputDevice start tag, it moves to the first such
            // descendant of the current node.
            if (!reader.IsStartElement(InputDeviceInfo.TAG_InputDevice))
            {
                reader.ReadToDescendant(InputDeviceInfo.TAG_InputDevice);
            }

            // Throws XmlException if the reader still is not on an InputDevice start tag, for
            // example when no descendant was found. It then moves inside the element.
            reader.ReadStartElement(InputDeviceInfo.TAG_InputDevice);

            // ---------
            // ファイル情報の取得
            // ---------
            {
                // Defaults for values the element may omit. Versions read before an element
                // appears see these defaults, not the later value.
                string _type = string.Empty;
                string _name = string.Empty;
                bool _enabled = false;
                string _defaultSubtype = string.Empty;
                string _defaultDeviceVersion = string.Empty;
                string _firmwareDirectory = string.Empty;
                string _firmwareMainFile = string.Empty;

                // Loops until the closing InputDevice tag or end of file. The EOF check stops the
                // loop on truncated input, where Read can no longer move the reader.
                while ((reader.NodeType != XmlNodeType.EndElement || reader.Name != InputDeviceInfo.TAG_InputDevice) && !reader.EOF)
                {
                    // IsStartElement skips to content, so whitespace and comments are not mistaken
                    // for elements.
                    if (reader.IsStartElement())
                    {
                        switch (reader.Name)
                        {
                            case InputDeviceInfo.TAG_InputDevice_Type:
                                // ReadElementContentAsString reads the text and moves past the end
                                // tag, so these branches need no further Read.
                                _type = reader.ReadElementContentAsString();
                                break;

                            case InputDeviceInfo.TAG_InputDevice_Name:
                                // The display name is read through
                                // PrinterInfo.ReadElementContentAsLanguage rather than as plain
                                // text.
                                _name = PrinterInfo.ReadElementContentAsLanguage(reader);
                                break;

                            case InputDeviceInfo.TAG_InputDevice_Enabled:
                                // Uses XML Schema boolean parsing: "true", "false", "1" and "0"
                                // are accepted, and any other text throws.
                                _enabled = reader.ReadElementContentAsBoolean();
                                break;

                            case InputDeviceInfo.TAG_InputDevice_FirmwareDirectory:
                                _firmwareDirectory = reader.ReadElementContentAsString();
                                break;

                            case InputDeviceInfo.TAG_InputDevice_FirmwareMainFile:
                                _firmwareMainFile = reader.ReadElementContentAsString();
                                break;

                            // The version is built from the type, name, enabled flag and firmware
                            // values read so far. For example, if Enabled follows the
                            // InputDeviceVersion element, that version still receives false. Child
                            // order in the XML therefore matters.
                            case InputDeviceInfo.TAG_InputDevice_Version:
                                InputDeviceInfo _inputDeviceInfo = ReadInputDeviceVersion(reader, directoryPath, edition, _type, _name, _enabled, _firmwareDirectory, _firmwareMainFile);
                                // Appended immediately, before the end of the device element is
                                // reached, so the version counts even if a later element fails to
                                // parse.
                                mInputDeviceInfoList.Add(_inputDeviceInfo);
                                break;

                            case InputDeviceInfo.TAG_InputDevice_DefaultSubtype:
                                _defaultSubtype = reader.ReadElementContentAsString();
                                break;

                            case InputDeviceInfo.TAG_InputDevice_DefaultDeviceVersion:
                                _defaultDeviceVersion = reader.ReadElementContentAsString();
                                break;

                            // Unknown elements are stepped into, not skipped, so their children
                            // are examined by this same switch on later iterations.
                            default:
                                reader.Read();
                                break;
                        }
                    }
                    else
                    {
                        // Text, end tags of nested elements and other non-start nodes are passed
                        // over one at a time.
                        reader.Read();
                    }
                }

                // Consumes the closing InputDevice tag and leaves the reader on the next node, so
                // the caller can continue with a sibling element.
                reader.ReadEndElement();

                // No default is recorded for a device without a Type value, since the dictionary
                // is keyed by type.
                if (!string.IsNullOrEmpty(_type))
                {
                    List<InputDeviceInfo> _inputDeviceInfoWork = new List<InputDeviceInfo>();

                    // Scans the whole static list, so versions from earlier calls with the same
                    // type can take part in the match.
                    foreach (InputDeviceInfo _inputDeviceInfo in mInputDeviceInfoList)
                    {
                        bool _same = true;

                        // All three comparisons are ordinal. An empty DefaultSubtype matches
                        // versions whose Subtype was omitted, because the constructor sets it to
                        // an empty string.
                        _same = _same && _inputDeviceInfo.DeviceTypeString == _type;
                        _same = _same && _inputDeviceInfo.Subtype == _defaultSubtype;
                        _same = _same && _inputDeviceInfo.DeviceVersion == _defaultDeviceVersion;

                        // Disabled versions are excluded from the match, so a default is always an
                        // enabled version.
                        if (_same && _inputDeviceInfo.Enabled)
                        {
                            _inputDeviceInfoWork.Add(_inputDeviceInfo);
                        }
                    }

                    // A default is recorded only when the match is unique. For example, two
                    // enabled versions both with Subtype "S" and DeviceVersion "2" give a count of
                    // 2, so nothing is recorded. Zero or several matches leave any earlier default
                    // for the type untouched.
                    if (_inputDeviceInfoWork.Count == 1)
                    {
                        // Replaces a default stored for this type by an earlier call.
                        mDefaultInputDeviceInfoDictionary[_type] = _inputDeviceInfoWork[0];
                    }
                }
            }
        }

        /// <summary>
        /// Builds one version object from an InputDeviceVersion element plus the device-level
        /// values passed in. The caller is responsible for adding it to the static list. The
        /// directory path is stored so the version's info and schema files can be resolved later.
        /// </summary>
        public static InputDeviceInfo ReadInputDeviceVersion(XmlReader reader, string directoryPath, Editions edition, string type, string name, bool enabled, string firmwareDirectory, string firmwareMainFile)
        {
            var _inputDeviceInfo = new InputDeviceInfo();

            // The directory path and edition are kept for later use: the path by the file-loading
            // methods, the edition by the edition-dependent section readers.
            _inputDeviceInfo.mPath = directoryPath;
            _inputDeviceInfo.mEdition = edition;

            _inputDeviceInfo.mType = type;
            _inputDeviceInfo.mName = name;
            _inputDeviceInfo.mFirmwareDirectory = firmwareDirectory;
            _inputDeviceInfo.mFirmwareMainFile = firmwareMainFile;

            //edition属性が付けられていれば、優先させてvalueとする。
            if (!reader.IsStartElement(InputDeviceInfo.TAG_InputDevice_Version))
            {
                // Moves to the first InputDeviceVersion descendant when the reader is not already
                // on one. ReadStartElement below throws if none is found.
                reader.ReadToDescendant(InputDeviceInfo.TAG_InputDevice_Version);
            }

            // The attribute name is the edition's enum name, so Editions.Standard looks for an
            // attribute called "Standard".
            string _editionString = edition.ToString();
            // The attribute must be read here, before ReadStartElement, because attributes are
            // available only while the reader sits on the start tag.
            string _availableString = reader.GetAttribute(_editionString);

            // A missing attribute means the version is not offered for this edition.
            if (_availableString == null)
            {
                _availableString = bool.FalseString;
            }

            // Comparison against "True" ignores case, so "true" and "TRUE" both count.
            int _compareTo = string.Compare(_availableString, bool.TrueString, System.StringComparison.OrdinalIgnoreCase);
            // Besides any casing of "true", only the exact text "1" is accepted. For example,
            // "yes", "0" or " 1" with a space give false.
            bool _availableEdition = (_compareTo == 0) || (_availableString == "1");

            // ---------
            // ファイル情報の取得
            // ---------
            reader.ReadStartElement(InputDeviceInfo.TAG_InputDevice_Version);

            // Loops until the closing InputDeviceVersion tag or end of file, in the same way as
            // the device-level loop.
            while ((reader.NodeType != XmlNodeType.EndElement || reader.Name != InputDeviceInfo.TAG_InputDevice_Version) && !reader.EOF)
            {
                if (reader.IsStartElement())
                {
                    switch (reader.Name)
                    {
                        case InputDeviceInfo.TAG_InputDevice_Version_Subtype:
                            _inputDeviceInfo.mSubtype = reader.ReadElementContentAsString();
                            break;

                        case InputDeviceInfo.TAG_InputDevice_Version_SubtypeName:
                            // The subtype's display name goes through the same PrinterInfo
                            // language reader as the device name.
                            _inputDeviceInfo.mSubtypeName = PrinterInfo.ReadElementContentAsLanguage(reader);
                            break;

                        case InputDeviceInfo.TAG_InputDevice_Version_DeviceVersion:
                            _inputDeviceInfo.mDeviceVersion = reader.ReadElementContentAsString();
                            break;

                        // mEnabled stays false unless this element is present. When present, all
                        // three flags must hold. For example, device true, version true and
                        // edition attribute "1" give true, while a missing edition attribute gives
                        // false.
                        case InputDeviceInfo.TAG_InputDevice_Version_Enabled:
                            bool _enabled = reader.ReadElementContentAsBoolean();
                            _inputDeviceInfo.mEnabled = enabled && _enabled && _availableEdition;
                            break;

                        case InputDeviceInfo.TAG_InputDevice_Version_SKPLVersion:
                            _inputDeviceInfo.mSkplVersion = reader.ReadElementContentAsString();
                            break;

                        case InputDeviceInfo.TAG_InputDevice_Version_InfoFileName:
                            _inputDeviceInfo.mInfoFileName = reader.ReadElementContentAsString();
                            break;

                        case InputDeviceInfo.TAG_InputDevice_Version_InfoSchemaFileName:
                            _inputDeviceInfo.mInfoSchemaFileName = reader.ReadElementContentAsString();
                            break;

                        case InputDeviceInfo.TAG_InputDevice_Version_CommandFileListInfoPath:
                            _inputDeviceInfo.mCommandFileListInfoPath = reader.ReadElementContentAsString();
                            break;

                        case InputDeviceInfo.TAG_InputDevice_Version_FirmwareFileListInfoPath:
                            _inputDeviceInfo.mFirmwareFileListInfoPath = reader.ReadElementContentAsString();
                            break;

                        case InputDeviceInfo.TAG_InputDevice_Version_CommandMetaInfoPath:
                            _inputDeviceInfo.mCommandMetaInfoPath = reader.ReadElementContentAsString();
                            break;

                        case InputDeviceInfo.TAG_InputDevice_Version_CommandXmlIndexPath:
                            _inputDeviceInfo.mCommandXmlIndexPath = reader.ReadElementContentAsString();
                            break;

                        case InputDeviceInfo.TAG_InputDevice_Version_CommandDataDirectory:
                            _inputDeviceInfo.mCommandDataDirectory = reader.ReadElementContentAsString();
                            break;

                        case InputDeviceInfo.TAG_InputDevice_Version_AvailablePrinterNo:
                            // ReadElementContentAsInt throws on non-integer text. Duplicate
                            // numbers are kept, since the list is appended to without any check.
                            int _printerNo = reader.ReadElementContentAsInt();
                            _inputDeviceInfo.mAvailablePrinterNos.Add(_printerNo);
                            break;

                        case InputDeviceInfo.TAG_InputDevice_Version_Comment:
                            // The comment text is chosen through PrinterInfo using the edition,
                            // and null or empty results are dropped, so Comments holds only
                            // non-empty strings.
                            string _comment = PrinterInfo.ReadElementContentAsEditionDependentLanguage(reader, edition);

                            if (!string.IsNullOrEmpty(_comment))
                            {
                                _inputDeviceInfo.mComments.Add(_comment);
                            }

                            break;

                        // Unknown version children are stepped into, not skipped, as in the device
                        // loop.
                        default:
                            reader.Read();
                            break;
                    }
                }
                else
                {
                    reader.Read();
                }
            }

            // Consumes the closing InputDeviceVersion tag. The device loop then continues from the
            // next sibling.
            reader.ReadEndElement();

            return _inputDeviceInfo;
        }


        // ========
        // 動的メンバ
        // ========

        private string mPath;
        /// <summary>
        /// Passed to the PresetTable, Table, Category and Function section readers. It defaults to
        /// Standard when an instance is created without ReadInputDeviceVersion.
        /// </summary>
        private Editions mEdition;
        private string mType;
        private string mName;
        /// <summary>
        /// The combined device, version and edition flag computed in ReadInputDeviceVersion.
        /// </summary>
        private bool mEnabled;
        private string mFirmwareDirectory;
        private string mFirmwareMainFile;
        private string mSubtype;
        private string mSubtypeName;
        private string mDeviceVersion;
        private string mSkplVersion;
        /// <summary>
        /// Together with mPath, this names the info file. LoadInputDeviceInfo parses it as XML, and
        /// LoadInputDeviceInfoDataSet loads it into a DataSet using mInfoSchemaFileName.
        /// </summary>
        private string mInfoFileName;
        private string mInfoSchemaFileName;
        private string mCommandFileListInfoPath;
        private string mFirmwareFileListInfoPath;
        private string mCommandMetaInfoPath;
        private string mCommandXmlIndexPath;
        private string mCommandDataDirectory;
        /// <summary>
        /// Filled in document order. It stays empty when the version lists no AvailablePrinterNo
        /// element.
        /// </summary>
        private List<int> mAvailablePrinterNos;
        private List<string> mComments;

        /// <summary>
        /// Capability sections are null until the info file is parsed. A getter replaces a section
        /// still missing after parsing with a default-constructed instance.
        /// </summary>
        private InputDeviceFormatInfo mFormatInfo;
        private InputDeviceExtendedCommandInfo mExtendedCommandInfo;
        private InputDeviceTextItemInfo mTextItemInfo;
        private InputDeviceBarcodeItemInfo mBarcodeItemInfo;
        private InputDevicePriceItemInfo mPriceItemInfo;
        private InputDeviceDateTimeItemInfo mDateTimeItemInfo;
        private InputDeviceSequenceItemInfo mSequenceItemInfo;
        private InputDeviceGraphicFieldItemInfo mGraphicFieldItemInfo;
        private InputDeviceCommandFieldItemInfo mCommandFieldItemInfo;
        private InputDeviceLcdInfo mLcdInfo;
        private InputDevicePresetTableInfo mPresetTableInfo;
        private InputDeviceTableInfo mTableInfo;
        private InputDeviceCategoryInfo mCategoryInfo;
        private InputDeviceFunctionInfo mFunctionInfo;
        private InputDeviceFtpOutputFormatInfo mFtpOutputFormatInfo;

        /// <summary>
        /// Cache for the info file loaded with its schema. It stays null when loading failed, so
        /// the next access tries again.
        /// </summary>
        private DataSet mInputDeviceInfoDataSet;

        /// <summary>
        /// Command wrappers, each built on first access from the DataTable named after an
        /// InputDeviceCommandType member. Each stays null while no such table can be obtained.
        /// </summary>
        private DalleTro.PrinterCommands.InputDeviceCommandHeader mCommandMainHeader;
        private DalleTro.PrinterCommands.InputDeviceCommandHeader mCommandSubHeader;
        private DalleTro.PrinterCommands.InputDeviceCommandFooter mCommandSubFooter;
        private DalleTro.PrinterCommands.InputDeviceCommandFooter mCommandMainFooter;
        private DalleTro.PrinterCommands.InputDeviceCommandSpeedSettings mCommandSpeedSettings;
        private DalleTro.PrinterCommands.InputDeviceCommandSpeed mCommandSpeed;
        private DalleTro.PrinterCommands.InputDeviceCommandDepthSettings mCommandDepthSettings;
        private DalleTro.PrinterCommands.InputDeviceCommandDepth mCommandDepth;
        private DalleTro.PrinterCommands.InputDeviceCommandVariableSheetSize mCommandVariableSheetSize;
        private DalleTro.PrinterCommands.InputDeviceCommandPositionCorrectionSettings mCommandPositionCorrectionSettings;
        private DalleTro.PrinterCommands.InputDeviceCommandSheetCutSettings mCommandSheetCutSettings;
        private DalleTro.PrinterCommands.InputDeviceCommandEjectionCutSettings mCommandEjectionCutSettings;
        private DalleTro.PrinterCommands.InputDeviceCommandVariableVerticalPosition mCommandVariableVerticalPosition;
        private DalleTro.PrinterCommands.InputDeviceCommandVariableSheetRelativeField mCommandVariableSheetRelativeField;
        private DalleTro.PrinterCommands.InputDeviceCommandWidthReductionField mCommandWidthReductionField;
        private DalleTro.PrinterCommands.InputDeviceCommandStandard mCommandStandard;
        private DalleTro.PrinterCommands.InputDeviceCommandBarcode mCommandBarcode;
        private DalleTro.PrinterCommands.InputDeviceCommandPrice mCommandPrice;
        private DalleTro.PrinterCommands.InputDeviceCommandDateTime mCommandDateTime;
        private DalleTro.PrinterCommands.InputDeviceCommandSequence mCommandSequence;
        private DalleTro.PrinterCommands.InputDeviceCommandTable mCommandTable;
        private DalleTro.PrinterCommands.InputDeviceCommandPreset mCommandPreset;
        private DalleTro.PrinterCommands.InputDeviceCommandQuantity mCommandQuantity;
        private DalleTro.PrinterCommands.InputDeviceCommandQuantity mCommandExpansionQuantity;
        private DalleTro.PrinterCommands.InputDeviceCommandScanDataSetField mCommandScanDataSetField;
        private DalleTro.PrinterCommands.InputDeviceCommandGraphic mCommandGraphic;
        private DalleTro.PrinterCommands.InputDeviceCommandBinary mCommandBinary;
        private DalleTro.PrinterCommands.InputDeviceCommandDisplay mCommandDisplay;
        private DalleTro.PrinterCommands.InputDeviceCommandHistories mCommandHistories;
        private DalleTro.PrinterCommands.InputDeviceCommandHistoryField mCommandHistoryField;
        private DalleTro.PrinterCommands.InputDeviceCommandConditionTable mCommandConditionTable;
        private DalleTro.PrinterCommands.InputDeviceCommandConditionTableField mCommandConditionTableField;
        private DalleTro.PrinterCommands.InputDeviceCommandConditionTableActionField mCommandConditionTableActionField;
        private DalleTro.PrinterCommands.InputDeviceCommandCopyFieldCompareData mCommandCopyFieldCompareData;
        private DalleTro.PrinterCommands.InputDeviceCommandCalculate mCommandCalculate;
        private DalleTro.PrinterCommands.InputDeviceCommandLayoutGroups mCommandLayoutGroups;
        private DalleTro.PrinterCommands.InputDeviceCommandLayoutGroupFields mCommandLayoutGroupFields;
        private DalleTro.PrinterCommands.InputDeviceCommandLayoutGroupField mCommandLayoutGroupField;
        private DalleTro.PrinterCommands.InputDeviceCommandField mCommandField;
        private DalleTro.PrinterCommands.UsbCommandTable mUsbCommandTable;

        //---------
        // コンストラクタ
        //---------

        public InputDeviceInfo()
        {
            // Every string starts empty and both lists start empty. Properties therefore return
            // empty strings and empty lists rather than null when the XML omits an element.
            mPath = string.Empty;
            mEdition = Editions.Standard;

            mType = string.Empty;
            mName = string.Empty;
            mFirmwareDirectory = string.Empty;
            mFirmwareMainFile = string.Empty;

            mSubtype = string.Empty;
            mSubtypeName = string.Empty;
            mDeviceVersion = string.Empty;
            mSkplVersion = string.Empty;

            mInfoFileName = string.Empty;
            mInfoSchemaFileName = string.Empty;
            mCommandFileListInfoPath = string.Empty;
            mFirmwareFileListInfoPath = string.Empty;
            mCommandMetaInfoPath = string.Empty;
            mCommandXmlIndexPath = string.Empty;

            mCommandDataDirectory = string.Empty;

            mAvailablePrinterNos = new List<int>();
            mComments = new List<string>();
        }

        //---------
        // プロパティ
        //---------

        public override string ToString()
        {
            // Returns the display name, which is empty when the device element had no Name before
            // the version element.
            return this.Name;
        }

        /// <summary>
        /// The raw Type text exactly as read. It is the key used by the static queries and the
        /// default dictionary.
        /// </summary>
        public string DeviceTypeString
        {
            get { return mType; }
        }

        public InputDeviceTypes DeviceType
        {
            // Maps the raw type text to the enum by exact, case-sensitive match. "Barlabe TEMPO"
            // with its space maps to BarlabeTempo, and any other text gives Unknown. This getter
            // never yields the enum members after TitanOne.
            get
            {
                InputDeviceTypes _deviceType;

                switch (mType)
                {
                    case "LorveVel":
                        _deviceType = InputDeviceTypes.LorveVel;
                        break;
                    case "Keypad":
                        _deviceType = InputDeviceTypes.Keypad;
                        break;
                    case "FI212T":
                        _deviceType = InputDeviceTypes.FI212T;
                        break;
                    case "Barlabe TEMPO":
                        _deviceType = InputDeviceTypes.BarlabeTempo;
                        break;
                    case "SmaPri":
                        _deviceType = InputDeviceTypes.SmaPri;
                        break;
                    case "FX3":
                        _deviceType = InputDeviceTypes.FX3;
                        break;
                    case "TitanOne":
                        _deviceType = InputDeviceTypes.TitanOne;
                        break;
                    default:
                        _deviceType = InputDeviceTypes.Unknown;
                        break;
                }

                return _deviceType;
            }
        }

        public string Name
        {
            get { return mName; }
        }

        /// <summary>
        /// True only when the device, the version and the current edition all allowed it, as
        /// combined in ReadInputDeviceVersion.
        /// </summary>
        public bool Enabled
        {
            get { return mEnabled; }
        }

        public string FirmwareDirectory
        {
            get { return mFirmwareDirectory; }
        }

        public string FirmwareMainFile
        {
            get { return mFirmwareMainFile; }
        }

        public string Subtype
        {
            get { return mSubtype; }
        }

        public string SubtypeName
        {
            get { return mSubtypeName; }
        }

        public string DeviceVersion
        {
            get { return mDeviceVersion; }
        }

        public string SkplVersion
        {
            get { return mSkplVersion; }
        }

        public string InfoFileName
        {
            get { return mInfoFileName; }
        }

        public string InfoSchemaFileName
        {
            get { return mInfoSchemaFileName; }
        }

        public string CommandFileListInfoPath
        {
            get { return mCommandFileListInfoPath; }
        }

        public string FirmwareFileListInfoPath
        {
            get { return mFirmwareFileListInfoPath; }
        }

        public string CommandMetaInfoPath
        {
            get { return mCommandMetaInfoPath; }
        }

        public string CommandXmlIndexPath
        {
            get { return mCommandXmlIndexPath; }
        }

        public string CommandDataDirectory
        {
            get { return mCommandDataDirectory; }
        }

        /// <summary>
        /// A read-only view over the internal list. Callers can read but not change the printer
        /// numbers.
        /// </summary>
        public IList<int> AvailablePrinterNos
        {
            get { return mAvailablePrinterNos.AsReadOnly(); }
        }

        public IList<string> Comments
        {
            get { return mComments.AsReadOnly(); }
        }

        /// <summary>
        /// On first access, parses the whole info file, which fills every section present in it. If
        /// this section is absent, a default instance is cached so later reads do not parse again.
        /// Errors opening or parsing the file propagate to whoever reads the property.
        /// </summary>
        public InputDeviceFormatInfo FormatInfo
        {
            get
            {
                if (mFormatInfo == null)
                {
                    // Each call to LoadInputDeviceInfo first resets every section to null. A later
                    // load triggered by another absent section therefore discards defaults and
                    // objects cached earlier, and a later read can return a different instance
                    // than before.
                    LoadInputDeviceInfo();
                }

                if (mFormatInfo == null)
                {
                    mFormatInfo = new InputDeviceFormatInfo();
                }

                return mFormatInfo;
            }
        }

        /// <summary>
        /// Same lazy pattern as FormatInfo. IsAvailablePrinterNo reads PrinterNoMax from this
        /// section.
        /// </summary>
        public InputDeviceExtendedCommandInfo ExtendedCommandInfo
        {
            get
            {
                if (mExtendedCommandInfo == null)
                {
                    LoadInputDeviceInfo();
                }

                if (mExtendedCommandInfo == null)
                {
                    mExtendedCommandInfo = new InputDeviceExtendedCommandInfo();
                }

                return mExtendedCommandInfo;
            }
        }

        /// <summary>
        /// Same lazy pattern. IsAvailablePriceCalculation reads IsAvailableDataTypeJoined from this
        /// section.
        /// </summary>
        public InputDeviceTextItemInfo TextItemInfo
        {
            get
            {
                if (mTextItemInfo == null)
                {
                    LoadInputDeviceInfo();
                }

                if (mTextItemInfo == null)
                {
                    mTextItemInfo = new InputDeviceTextItemInfo();
                }

                return mTextItemInfo;
            }
        }

        /// <summary>
        /// Same lazy pattern. IsAvailablePriceCalculation also reads this section's
        /// IsAvailableDataTypeJoined.
        /// </summary>
        public InputDeviceBarcodeItemInfo BarcodeItemInfo
        {
            get
            {
                if (mBarcodeItemInfo == null)
                {
                    LoadInputDeviceInfo();
                }

                if (mBarcodeItemInfo == null)
                {
                    mBarcodeItemInfo = new InputDeviceBarcodeItemInfo();
                }

                return mBarcodeItemInfo;
            }
        }

        /// <summary>
        /// Same lazy pattern. IsAvailablePriceCalculation reads both its calculation flag and its
        /// reference flag from this section.
        /// </summary>
        public InputDevicePriceItemInfo PriceItemInfo
        {
            get
            {
                if (mPriceItemInfo == null)
                {
                    LoadInputDeviceInfo();
                }

                if (mPriceItemInfo == null)
                {
                    mPriceItemInfo = new InputDevicePriceItemInfo();
                }

                return mPriceItemInfo;
            }
        }

        /// <summary>
        /// Same lazy pattern. FieldLengthMax and RealTimeFieldCountMax from this section decide
        /// IsAvailableDateTime and IsAvailableRealTimePrinting.
        /// </summary>
        public InputDeviceDateTimeItemInfo DateTimeItemInfo
        {
            get
            {
                if (mDateTimeItemInfo == null)
                {
                    LoadInputDeviceInfo();
                }

                if (mDateTimeItemInfo == null)
                {
                    mDateTimeItemInfo = new InputDeviceDateTimeItemInfo();
                }

                return mDateTimeItemInfo;
            }
        }

        /// <summary>
        /// Same lazy pattern. IsAvailableSequence needs both of this section's maxima to be
        /// positive.
        /// </summary>
        public InputDeviceSequenceItemInfo SequenceItemInfo
        {
            get
            {
                if (mSequenceItemInfo == null)
                {
                    LoadInputDeviceInfo();
                }

                if (mSequenceItemInfo == null)
                {
                    mSequenceItemInfo = new InputDeviceSequenceItemInfo();
                }

                return mSequenceItemInfo;
            }
        }

        /// <summary>
        /// Same lazy pattern as the other sections.
        /// </summary>
        public InputDeviceGraphicFieldItemInfo GraphicFieldItemInfo
        {
            get
            {
                if (mGraphicFieldItemInfo == null)
                {
                    LoadInputDeviceInfo();
                }

                if (mGraphicFieldItemInfo == null)
                {
                    mGraphicFieldItemInfo = new InputDeviceGraphicFieldItemInfo();
                }

                return mGraphicFieldItemInfo;
            }
        }

        /// <summary>
        /// Same lazy pattern. IsAvailableCommandField tests this section's FieldCountMax.
        /// </summary>
        public InputDeviceCommandFieldItemInfo CommandFieldItemInfo
        {
            get
            {
                if (mCommandFieldItemInfo == null)
                {
                    LoadInputDeviceInfo();
                }

                if (mCommandFieldItemInfo == null)
                {
                    mCommandFieldItemInfo = new InputDeviceCommandFieldItemInfo();
                }

                return mCommandFieldItemInfo;
            }
        }

        /// <summary>
        /// Same lazy pattern as the other sections.
        /// </summary>
        public InputDeviceLcdInfo LcdInfo
        {
            get
            {
                if (mLcdInfo == null)
                {
                    LoadInputDeviceInfo();
                }

                if (mLcdInfo == null)
                {
                    mLcdInfo = new InputDeviceLcdInfo();
                }

                return mLcdInfo;
            }
        }

        /// <summary>
        /// Same lazy pattern. This section is read with the stored edition, so its content can vary
        /// by edition.
        /// </summary>
        public InputDevicePresetTableInfo PresetTableInfo
        {
            get
            {
                if (mPresetTableInfo == null)
                {
                    LoadInputDeviceInfo();
                }

                if (mPresetTableInfo == null)
                {
                    mPresetTableInfo = new InputDevicePresetTableInfo();
                }

                return mPresetTableInfo;
            }
        }

        /// <summary>
        /// Same lazy pattern, read with the edition. IsAvailableGraphicField scans its
        /// GraphicTables.
        /// </summary>
        public InputDeviceTableInfo TableInfo
        {
            get
            {
                if (mTableInfo == null)
                {
                    LoadInputDeviceInfo();
                }

                if (mTableInfo == null)
                {
                    mTableInfo = new InputDeviceTableInfo();
                }

                return mTableInfo;
            }
        }

        /// <summary>
        /// Same lazy pattern, read with the edition.
        /// </summary>
        public InputDeviceCategoryInfo CategoryInfo
        {
            get
            {
                if (mCategoryInfo == null)
                {
                    LoadInputDeviceInfo();
                }

                if (mCategoryInfo == null)
                {
                    mCategoryInfo = new InputDeviceCategoryInfo();
                }

                return mCategoryInfo;
            }
        }

        /// <summary>
        /// Same lazy pattern, read with the edition. IsAvailableTemplate and IsAvailableGraphic
        /// both read from it.
        /// </summary>
        public InputDeviceFunctionInfo FunctionInfo
        {
            get
            {
                if (mFunctionInfo == null)
                {
                    LoadInputDeviceInfo();
                }

                if (mFunctionInfo == null)
                {
                    mFunctionInfo = new InputDeviceFunctionInfo();
                }

                return mFunctionInfo;
            }
        }

        /// <summary>
        /// Same lazy pattern as the other sections.
        /// </summary>
        public InputDeviceFtpOutputFormatInfo FtpOutputFormatInfo
        {
            get
            {
                if (mFtpOutputFormatInfo == null)
                {
                    LoadInputDeviceInfo();
                }

                if (mFtpOutputFormatInfo == null)
                {
                    mFtpOutputFormatInfo = new InputDeviceFtpOutputFormatInfo();
                }

                return mFtpOutputFormatInfo;
            }
        }

        /// <summary>
        /// Only tests that a main firmware file name was configured. It does not look at the file
        /// system.
        /// </summary>
        public bool IsAvailableFirmware
        {
            get
            {
                bool _available = !string.IsNullOrEmpty(this.FirmwareMainFile);
                return _available;
            }
        }

        // テンプレートが有効か
        public bool IsAvailableTemplate
        {
            get
            {
                return this.FunctionInfo.IsAvailableTemplate;
            }
        }

        /// <summary>
        /// True when the function section allows at least one graphic entry. A missing section
        /// gives a default instance, whose value decides the result.
        /// </summary>
        public bool IsAvailableGraphic
        {
            get
            {
                bool _available = this.FunctionInfo.GraphicEntryMax > 0;
                return _available;
            }
        }

        // 金額計算指令が有効か
        public bool IsAvailablePriceCalculation
        {
            get
            {
                // True when calculation is allowed and at least one of the three data types is
                // available. For example, calculation true with only the barcode joined type true
                // gives true, while calculation false gives false whatever the other flags are.
                bool _isAvailableCalculation = this.PriceItemInfo.IsAvailableCalculation;
                bool _isAvailableDataTypeJoined = this.TextItemInfo.IsAvailableDataTypeJoined;
                bool _isAvailableDataTypeJoined2 = this.BarcodeItemInfo.IsAvailableDataTypeJoined;
                bool _isAvailableDataTypeReference = this.PriceItemInfo.IsAvailableDataTypeReference;
                bool _available = _isAvailableCalculation && (_isAvailableDataTypeJoined || _isAvailableDataTypeJoined2 || _isAvailableDataTypeReference);
                return _available;
            }
        }

        // 日時指令が有効か
        public bool IsAvailableDateTime
        {
            get
            {
                // A positive maximum field length enables the date-time command. This may trigger
                // loading of the info file.
                bool _available = this.DateTimeItemInfo.FieldLengthMax > 0;
                return _available;
            }
        }

        // リアルタイムプリンティング指令が有効か
        public bool IsAvailableRealTimePrinting
        {
            get
            {
                // Requires the date-time command itself plus room for at least one real-time
                // field. For example, FieldLengthMax 8 with RealTimeFieldCountMax 0 gives false.
                bool _available = this.IsAvailableDateTime && this.DateTimeItemInfo.RealTimeFieldCountMax > 0;
                return _available;
            }
        }

        // 連続番号指令が有効か
        public bool IsAvailableSequence
        {
            get
            {
                // Starts true and ANDs each condition. For example, a length of 6 with a count of
                // 0 gives false.
                bool _available = true;

                InputDeviceSequenceItemInfo _info = this.SequenceItemInfo;

                _available = _available && (_info.FieldLengthMax > 0);
                _available = _available && (_info.FieldCountMax > 0);

                return _available;
            }
        }

        // 記憶データ図形指令が有効か
        public bool IsAvailableGraphicField
        {
            get
            {
                bool _available = false;

                // True as soon as any graphic table holds at least one record. An empty table list
                // gives false.
                foreach (InputDeviceGraphicTableInfo _tableInfo in this.TableInfo.GraphicTables)
                {
                    if (_tableInfo.RecordCount > 0)
                    {
                        _available = true;
                        break;
                    }
                }

                return _available;
            }
        }

        // 指令指令が有効か
        public bool IsAvailableCommandField
        {
            get
            {
                // A positive maximum field count enables the command field feature.
                InputDeviceCommandFieldItemInfo _info = this.CommandFieldItemInfo;

                bool _available = _info.FieldCountMax > 0;

                return _available;
            }
        }

        // プリンターNoの有効性
        public bool IsAvailablePrinterNo
        {
            get
            {
                // A positive maximum printer number means printer numbers can be used.
                InputDeviceExtendedCommandInfo _info = this.ExtendedCommandInfo;

                bool _available = _info.PrinterNoMax > 0;

                return _available;
            }
        }


        // ------
        // input info
        // ------

        private DataSet PrinterInfoDataSet
        {
            // Loads on first access. It returns null when the schema or data could not be read,
            // and in that case retries on every access.
            get
            {
                if (mInputDeviceInfoDataSet == null)
                {
                    this.LoadInputDeviceInfoDataSet();
                }

                return mInputDeviceInfoDataSet;
            }
        }

        /// <summary>
        /// Every command property follows this pattern. It looks up the table named after its enum
        /// member and wraps it once found. When no table is available it returns null and does not
        /// cache, so the next access looks again.
        /// </summary>
        public DalleTro.PrinterCommands.InputDeviceCommandHeader CommandMainHeader
        {
            get
            {
                if (mCommandMainHeader == null)
                {
                    var _table = GetCommandInfo(InputDeviceCommandType.CommandMainHeader);

                    if (_table != null)
                    {
                        mCommandMainHeader = new DalleTro.PrinterCommands.InputDeviceCommandHeader(_table);
                    }
                }

                return mCommandMainHeader;
            }
        }

        /// <summary>
        /// Uses the same header wrapper type as CommandMainHeader, but over the CommandSubHeader
        /// table.
        /// </summary>
        public DalleTro.PrinterCommands.InputDeviceCommandHeader CommandSubHeader
        {
            get
            {
                if (mCommandSubHeader == null)
                {
                    var _table = GetCommandInfo(InputDeviceCommandType.CommandSubHeader);

                    if (_table != null)
                    {
                        mCommandSubHeader = new DalleTro.PrinterCommands.InputDeviceCommandHeader(_table);
                    }
                }

                return mCommandSubHeader;
            }
        }

        /// <summary>
        /// Uses the same footer wrapper type as CommandMainFooter, but over its own table.
        /// </summary>
        public DalleTro.PrinterCommands.InputDeviceCommandFooter CommandSubFooter
        {
            get
            {
                if (mCommandSubFooter == null)
                {
                    var _table = GetCommandInfo(InputDeviceCommandType.CommandSubFooter);

                    if (_table != null)
                    {
                        mCommandSubFooter = new DalleTro.PrinterCommands.InputDeviceCommandFooter(_table);
                    }
                }

                return mCommandSubFooter;
            }
        }

        public DalleTro.PrinterCommands.InputDeviceCommandFooter CommandMainFooter
        {
            get
            {
                if (mCommandMainFooter == null)
                {
                    var _table = GetCommandInfo(InputDeviceCommandType.CommandMainFooter);

                    if (_table != null)
                    {
                        mCommandMainFooter = new DalleTro.PrinterCommands.InputDeviceCommandFooter(_table);
                    }
                }

                return mCommandMainFooter;
            }
        }

        public DalleTro.PrinterCommands.InputDeviceCommandSpeedSettings CommandSpeedSettings
        {
            get
            {
                if (mCommandSpeedSettings == null)
                {
                    var _table = GetCommandInfo(InputDeviceCommandType.CommandSpeedSettings);

                    if (_table != null)
                    {
                        mCommandSpeedSettings = new DalleTro.PrinterCommands.InputDeviceCommandSpeedSettings(_table);
                    }
                }

                return mCommandSpeedSettings;
            }
        }

        public DalleTro.PrinterCommands.InputDeviceCommandSpeed CommandSpeed
        {
            get
            {
                if (mCommandSpeed == null)
                {
                    var _table = GetCommandInfo(InputDeviceCommandType.CommandSpeed);

                    if (_table != null)
                    {
                        mCommandSpeed = new DalleTro.PrinterCommands.InputDeviceCommandSpeed(_table);
                    }
                }

                return mCommandSpeed;
            }
        }

        public DalleTro.PrinterCommands.InputDeviceCommandDepthSettings CommandDepthSettings
        {
            get
            {
                if (mCommandDepthSettings == null)
                {
                    var _table = GetCommandInfo(InputDeviceCommandType.CommandDepthSettings);

                    if (_table != null)
                    {
                        mCommandDepthSettings = new DalleTro.PrinterCommands.InputDeviceCommandDepthSettings(_table);
                    }
                }

                return mCommandDepthSettings;
            }
        }

        public DalleTro.PrinterCommands.InputDeviceCommandDepth CommandDepth
        {
            get
            {
                if (mCommandDepth == null)
                {
                    var _table = GetCommandInfo(InputDeviceCommandType.CommandDepth);

                    if (_table != null)
                    {
                        mCommandDepth = new DalleTro.PrinterCommands.InputDeviceCommandDepth(_table);
                    }
                }

                return mCommandDepth;
            }
        }

        public DalleTro.PrinterCommands.InputDeviceCommandVariableSheetSize CommandVariableSheetSize
        {
            get
            {
                if (mCommandVariableSheetSize == null)
                {
                    var _table = GetCommandInfo(InputDeviceCommandType.CommandVariableSheetSize);

                    if (_table != null)
                    {
                        mCommandVariableSheetSize = new DalleTro.PrinterCommands.InputDeviceCommandVariableSheetSize(_table);
                    }
                }

                return mCommandVariableSheetSize;
            }
        }

        public DalleTro.PrinterCommands.InputDeviceCommandPositionCorrectionSettings CommandPositionCorrectionSettings
        {
            get
            {
                if (mCommandPositionCorrectionSettings == null)
                {
                    var _table = GetCommandInfo(InputDeviceCommandType.CommandPositionCorrectionSettings);

                    if (_table != null)
                    {
                        mCommandPositionCorrectionSettings = new DalleTro.PrinterCommands.InputDeviceCommandPositionCorrectionSettings(_table);
                    }
                }

                return mCommandPositionCorrectionSettings;
            }
        }

        public DalleTro.PrinterCommands.InputDeviceCommandSheetCutSettings CommandSheetCutSettings
        {
            get
            {
                if (mCommandSheetCutSettings == null)
                {
                    var _table = GetCommandInfo(InputDeviceCommandType.CommandSheetCutSettings);

                    if (_table != null)
                    {
                        mCommandSheetCutSettings = new DalleTro.PrinterCommands.InputDeviceCommandSheetCutSettings(_table);
                    }
                }

                return mCommandSheetCutSettings;
            }
        }

        public DalleTro.PrinterCommands.InputDeviceCommandEjectionCutSettings CommandEjectionCutSettings
        {
            get
            {
                if (mCommandEjectionCutSettings == null)
                {
                    var _table = GetCommandInfo(InputDeviceCommandType.CommandEjectionCutSettings);

                    if (_table != null)
                    {
                        mCommandEjectionCutSettings = new DalleTro.PrinterCommands.InputDeviceCommandEjectionCutSettings(_table);
                    }
                }

                return mCommandEjectionCutSettings;
            }
        }

        public DalleTro.PrinterCommands.InputDeviceCommandVariableVerticalPosition CommandVariableVerticalPosition
        {
            get
            {
                if (mCommandVariableVerticalPosition == null)
                {
                    var _table = GetCommandInfo(InputDeviceCommandType.CommandVariableVerticalPosition);

                    if (_table != null)
                    {
                        mCommandVariableVerticalPosition = new DalleTro.PrinterCommands.InputDeviceCommandVariableVerticalPosition(_table);
                    }
                }

                return mCommandVariableVerticalPosition;
            }
        }

        public DalleTro.PrinterCommands.InputDeviceCommandVariableSheetRelativeField CommandVariableSheetRelativeField
        {
            get
            {
                if (mCommandVariableSheetRelativeField == null)
                {
                    var _table = GetCommandInfo(InputDeviceCommandType.CommandVariableSheetRelativeField);

                    if (_table != null)
                    {
                        mCommandVariableSheetRelativeField = new DalleTro.PrinterCommands.InputDeviceCommandVariableSheetRelativeField(_table);
                    }
                }

                return mCommandVariableSheetRelativeField;
            }
        }


        /// <summary>
        /// The property name differs from the field and table name, which is
        /// CommandWidthReductionField. Callers use the property name as written.
        /// </summary>
        public DalleTro.PrinterCommands.InputDeviceCommandWidthReductionField CommanddWidthReductionField
        {
            get
            {
                if (mCommandWidthReductionField == null)
                {
                    var _table = GetCommandInfo(InputDeviceCommandType.CommandWidthReductionField);

                    if (_table != null)
                    {
                        mCommandWidthReductionField = new DalleTro.PrinterCommands.InputDeviceCommandWidthReductionField(_table);
                    }
                }

                return mCommandWidthReductionField;
            }
        }

        public DalleTro.PrinterCommands.InputDeviceCommandStandard CommandStandard
        {
            get
            {
                if (mCommandStandard == null)
                {
                    var _table = GetCommandInfo(InputDeviceCommandType.CommandStandard);

                    if (_table != null)
                    {
                        mCommandStandard = new DalleTro.PrinterCommands.InputDeviceCommandStandard(_table);
                    }
                }

                return mCommandStandard;
            }
        }

        public DalleTro.PrinterCommands.InputDeviceCommandBarcode CommandBarcode
        {
            get
            {
                if (mCommandBarcode == null)
                {
                    var _table = GetCommandInfo(InputDeviceCommandType.CommandBarcode);

                    if (_table != null)
                    {
                        mCommandBarcode = new DalleTro.PrinterCommands.InputDeviceCommandBarcode(_table);
                    }
                }

                return mCommandBarcode;
            }
        }

        public DalleTro.PrinterCommands.InputDeviceCommandPrice CommandPrice
        {
            get
            {
                if (mCommandPrice == null)
                {
                    var _table = GetCommandInfo(InputDeviceCommandType.CommandPrice);

                    if (_table != null)
                    {
                        mCommandPrice = new DalleTro.PrinterCommands.InputDeviceCommandPrice(_table);
                    }
                }

                return mCommandPrice;
            }
        }

        public DalleTro.PrinterCommands.InputDeviceCommandDateTime CommandDateTime
        {
            get
            {
                if (mCommandDateTime == null)
                {
                    var _table = GetCommandInfo(InputDeviceCommandType.CommandDateTime);

                    if (_table != null)
                    {
                        mCommandDateTime = new DalleTro.PrinterCommands.InputDeviceCommandDateTime(_table);
                    }
                }

                return mCommandDateTime;
            }
        }

        public DalleTro.PrinterCommands.InputDeviceCommandSequence CommandSequence
        {
            get
            {
                if (mCommandSequence == null)
                {
                    var _table = GetCommandInfo(InputDeviceCommandType.CommandSequence);

                    if (_table != null)
                    {
                        mCommandSequence = new DalleTro.PrinterCommands.InputDeviceCommandSequence(_table);
                    }
                }

                return mCommandSequence;
            }
        }

        public DalleTro.PrinterCommands.InputDeviceCommandTable CommandTable
        {
            get
            {
                if (mCommandTable == null)
                {
                    var _table = GetCommandInfo(InputDeviceCommandType.CommandTable);

                    if (_table != null)
                    {
                        mCommandTable = new DalleTro.PrinterCommands.InputDeviceCommandTable(_table);
                    }
                }

                return mCommandTable;
            }
        }

        public DalleTro.PrinterCommands.InputDeviceCommandPreset CommandPreset
        {
            get
            {
                if (mCommandPreset == null)
                {
                    var _table = GetCommandInfo(InputDeviceCommandType.CommandPreset);

                    if (_table != null)
                    {
                        mCommandPreset = new DalleTro.PrinterCommands.InputDeviceCommandPreset(_table);
                    }
                }

                return mCommandPreset;
            }
        }


        public DalleTro.PrinterCommands.InputDeviceCommandQuantity CommandQuantity
        {
            get
            {
                if (mCommandQuantity == null)
                {
                    var _table = GetCommandInfo(InputDeviceCommandType.CommandQuantity);

                    if (_table != null)
                    {
                        mCommandQuantity = new DalleTro.PrinterCommands.InputDeviceCommandQuantity(_table);
                    }
                }

                return mCommandQuantity;
            }
        }

        public DalleTro.PrinterCommands.InputDeviceCommandScanDataSetField CommandScanDataSetField
        {
            get
            {
                if (mCommandScanDataSetField == null)
                {
                    var _table = GetCommandInfo(InputDeviceCommandType.CommandScanDataSetField);

                    if (_table != null)
                    {
                        mCommandScanDataSetField = new DalleTro.PrinterCommands.InputDeviceCommandScanDataSetField(_table);
                    }
                }

                return mCommandScanDataSetField;
            }
        }

        /// <summary>
        /// Reuses the quantity wrapper type, but reads the CommandExpansionQuantity table, so it is
        /// cached separately from CommandQuantity.
        /// </summary>
        public DalleTro.PrinterCommands.InputDeviceCommandQuantity CommandExpansionQuantity
        {
            get
            {
                if (mCommandExpansionQuantity == null)
                {
                    var _table = GetCommandInfo(InputDeviceCommandType.CommandExpansionQuantity);

                    if (_table != null)
                    {
                        mCommandExpansionQuantity = new DalleTro.PrinterCommands.InputDeviceCommandQuantity(_table);
                    }
                }

                return mCommandExpansionQuantity;
            }
        }

        public DalleTro.PrinterCommands.InputDeviceCommandGraphic CommandGraphic
        {
            get
            {
                if (mCommandGraphic == null)
                {
                    var _table = GetCommandInfo(InputDeviceCommandType.CommandGraphic);

                    if (_table != null)
                    {
                        mCommandGraphic = new DalleTro.PrinterCommands.InputDeviceCommandGraphic(_table);
                    }
                }

                return mCommandGraphic;
            }
        }

        public DalleTro.PrinterCommands.InputDeviceCommandBinary CommandBinary
        {
            get
            {
                if (mCommandBinary == null)
                {
                    var _table = GetCommandInfo(InputDeviceCommandType.CommandBinary);

                    if (_table != null)
                    {
                        mCommandBinary = new DalleTro.PrinterCommands.InputDeviceCommandBinary(_table);
                    }
                }

                return mCommandBinary;
            }
        }

        public DalleTro.PrinterCommands.InputDeviceCommandDisplay CommandDisplay
        {
            get
            {
                if (mCommandDisplay == null)
                {
                    var _table = GetCommandInfo(InputDeviceCommandType.CommandDisplay);

                    if (_table != null)
                    {
                        mCommandDisplay = new DalleTro.PrinterCommands.InputDeviceCommandDisplay(_table);
                    }
                }

                return mCommandDisplay;
            }
        }

        public DalleTro.PrinterCommands.InputDeviceCommandHistories CommandHistories
        {
            get
            {
                if (mCommandHistories == null)
                {
                    var _table = GetCommandInfo(InputDeviceCommandType.CommandHistories);

                    if (_table != null)
                    {
                        mCommandHistories = new DalleTro.PrinterCommands.InputDeviceCommandHistories(_table);
                    }
                }

                return mCommandHistories;
            }
        }


        public DalleTro.PrinterCommands.InputDeviceCommandHistoryField CommandHistoryField
        {
            get
            {
                if (mCommandHistoryField == null)
                {
                    var _table = GetCommandInfo(InputDeviceCommandType.CommandHistoryField);

                    if (_table != null)
                    {
                        mCommandHistoryField = new DalleTro.PrinterCommands.InputDeviceCommandHistoryField(_table);
                    }
                }

                return mCommandHistoryField;
            }
        }

        public DalleTro.PrinterCommands.InputDeviceCommandConditionTable CommandConditionTable
        {
            get
            {
                if (mCommandConditionTable == null)
                {
                    var _table = GetCommandInfo(InputDeviceCommandType.CommandConditionTable);

                    if (_table != null)
                    {
                        mCommandConditionTable = new DalleTro.PrinterCommands.InputDeviceCommandConditionTable(_table);
                    }
                }

                return mCommandConditionTable;
            }
        }

        public DalleTro.PrinterCommands.InputDeviceCommandConditionTableField CommandConditionTableField
        {
            get
            {
                if (mCommandConditionTableField == null)
                {
                    var _table = GetCommandInfo(InputDeviceCommandType.CommandConditionTableField);

                    if (_table != null)
                    {
                        mCommandConditionTableField = new DalleTro.PrinterCommands.InputDeviceCommandConditionTableField(_table);
                    }
                }

                return mCommandConditionTableField;
            }
        }

        public DalleTro.PrinterCommands.InputDeviceCommandConditionTableActionField CommandConditionTableActionField
        {
            get
            {
                if (mCommandConditionTableActionField == null)
                {
                    var _table = GetCommandInfo(InputDeviceCommandType.CommandConditionTableActionField);

                    if (_table != null)
                    {
                        mCommandConditionTableActionField = new DalleTro.PrinterCommands.InputDeviceCommandConditionTableActionField(_table);
                    }
                }

                return mCommandConditionTableActionField;
            }
        }

        public DalleTro.PrinterCommands.InputDeviceCommandCopyFieldCompareData CommandCopyFieldCompareData
        {
            get
            {
                if (mCommandCopyFieldCompareData == null)
                {
                    var _table = GetCommandInfo(InputDeviceCommandType.CommandCopyFieldCompareData);

                    if (_table != null)
                    {
                        mCommandCopyFieldCompareData = new DalleTro.PrinterCommands.InputDeviceCommandCopyFieldCompareData(_table);
                    }
                }

                return mCommandCopyFieldCompareData;
            }
        }

        public DalleTro.PrinterCommands.InputDeviceCommandCalculate CommandCalculate
        {
            get
            {
                if (mCommandCalculate == null)
                {
                    // The table name here is CommandCalculateData, not the property name.
                    var _table = GetCommandInfo(InputDeviceCommandType.CommandCalculateData);

                    if (_table != null)
                    {
                        mCommandCalculate = new DalleTro.PrinterCommands.InputDeviceCommandCalculate(_table);
                    }
                }

                return mCommandCalculate;
            }
        }

        public DalleTro.PrinterCommands.InputDeviceCommandLayoutGroups CommandLayoutGroups
        {
            get
            {
                if (mCommandLayoutGroups == null)
                {
                    var _table = GetCommandInfo(InputDeviceCommandType.CommandLayoutGroups);

                    if (_table != null)
                    {
                        mCommandLayoutGroups = new DalleTro.PrinterCommands.InputDeviceCommandLayoutGroups(_table);
                    }
                }

                return mCommandLayoutGroups;
            }
        }

        public DalleTro.PrinterCommands.InputDeviceCommandLayoutGroupFields CommandLayoutGroupFields
        {
            get
            {
                if (mCommandLayoutGroupFields == null)
                {
                    var _table = GetCommandInfo(InputDeviceCommandType.CommandLayoutGroupFields);

                    if (_table != null)
                    {
                        mCommandLayoutGroupFields = new DalleTro.PrinterCommands.InputDeviceCommandLayoutGroupFields(_table);
                    }
                }

                return mCommandLayoutGroupFields;
            }
        }

        public DalleTro.PrinterCommands.InputDeviceCommandLayoutGroupField CommandLayoutGroupField
        {
            get
            {
                if (mCommandLayoutGroupField == null)
                {
                    var _table = GetCommandInfo(InputDeviceCommandType.CommandLayoutGroupField);

                    if (_table != null)
                    {
                        mCommandLayoutGroupField = new DalleTro.PrinterCommands.InputDeviceCommandLayoutGroupField(_table);
                    }
                }

                return mCommandLayoutGroupField;
            }
        }

        public DalleTro.PrinterCommands.InputDeviceCommandField CommandField
        {
            get
            {
                if (mCommandField == null)
                {
                    var _table = GetCommandInfo(InputDeviceCommandType.CommandField);

                    if (_table != null)
                    {
                        mCommandField = new DalleTro.PrinterCommands.InputDeviceCommandField(_table);
                    }
                }

                return mCommandField;
            }
        }

        /// <summary>
        /// Wraps the table named CommandUsb in a UsbCommandTable.
        /// </summary>
        public DalleTro.PrinterCommands.UsbCommandTable CommandUsbTable
        {
            get
            {
                if (mUsbCommandTable == null)
                {
                    var _table = GetCommandInfo(InputDeviceCommandType.CommandUsb);

                    if (_table != null)
                    {
                        mUsbCommandTable = new DalleTro.PrinterCommands.UsbCommandTable(_table);
                    }
                }

                return mUsbCommandTable;
            }
        }

        //-------
        // メソッド
        //-------

        private void LoadInputDeviceInfo()
        {
            // Path.Combine returns mInfoFileName unchanged when it is already an absolute path, in
            // which case mPath is ignored.
            string _filePath = System.IO.Path.Combine(mPath, mInfoFileName);

            // Whitespace and comments are ignored so the node-by-node loops in ReadInputDeviceInfo
            // and the section readers see only elements and text. Documents with a DTD are
            // rejected with an XmlException.
            XmlReaderSettings _settings = new XmlReaderSettings();

            _settings.CheckCharacters = true;
            _settings.ConformanceLevel = ConformanceLevel.Document;
            _settings.IgnoreComments = true;
            _settings.IgnoreProcessingInstructions = true;
            _settings.IgnoreWhitespace = true;
            _settings.ProhibitDtd = true;

            // Throws if the file cannot be opened. The exception reaches whichever section
            // property triggered the load.
            XmlReader _reader = XmlReader.Create(_filePath, _settings);

            // From the document start, this finds the first InputDevice element anywhere in the
            // file. If none exists, no section is read and the getters fall back to defaults.
            if (_reader.ReadToDescendant(TAG_InputDeviceFile_Root))
            {
                this.ReadInputDeviceInfo(_reader);
            }

            _reader.Close();
        }

        private void LoadInputDeviceInfoDataSet()
        {
            // Returns early when already loaded, so the file is read at most once per successful
            // load.
            if (mInputDeviceInfoDataSet != null)
            {
                return;
            }

            string _filePath = Path.Combine(mPath, mInfoFileName);
            string _schemaFilePath = Path.Combine(mPath, mInfoSchemaFileName);

            // ---------
            // データセットの取得
            // ---------
            mInputDeviceInfoDataSet = new DataSet();
            // Uses invariant culture so that data read into the tables does not depend on the
            // machine's regional settings.
            mInputDeviceInfoDataSet.Locale = CultureInfo.InvariantCulture;

            try
            {
                // The schema is read first so tables and column types exist before ReadXml fills
                // them from the data file.
                mInputDeviceInfoDataSet.ReadXmlSchema(_schemaFilePath);
                mInputDeviceInfoDataSet.ReadXml(_filePath);
            }
            catch
            {
                // Any failure with the schema or the data leaves the cache null, so command
                // lookups return null and a later access retries.
                mInputDeviceInfoDataSet = null;
            }
        }

        /// <summary>
        /// Looks up the DataTable whose name is the enum member's name, for example
        /// CommandCalculateData. It returns null when the data set is unavailable, because the null
        /// access is caught, or when no table has that name.
        /// </summary>
        private DataTable GetCommandInfo(InputDeviceCommandType type)
        {
            DataTable _table = null;

            try
            {
                DataSet _dataSet = this.PrinterInfoDataSet;
                _table = _dataSet.Tables[type.ToString()];
            }
            catch
            {
                _table = null;
            }

            return _table;
        }

        /// <summary>
        /// Resets every section before reading, so after a load each section reflects only what
        /// this file contains. Sections the file lacks stay null until a getter substitutes a
        /// default.
        /// </summary>
        private void ReadInputDeviceInfo(XmlReader reader)
        {
            // ---------
            // PrinterInfoの読込初期化
            // ---------
            mFormatInfo = null;
            mExtendedCommandInfo = null;
            mTextItemInfo = null;
            mBarcodeItemInfo = null;
            mPriceItemInfo = null;
            mDateTimeItemInfo = null;
            mSequenceItemInfo = null;
            mGraphicFieldItemInfo = null;
            mCommandFieldItemInfo = null;
            mLcdInfo = null;
            mPresetTableInfo = null;
            mTableInfo = null;
            mCategoryInfo = null;
            mFunctionInfo = null;
            mFtpOutputFormatInfo = null;

            // ---------
            // PrinterInfoの読込
            // ---------
            if (!reader.IsStartElement(InputDeviceInfo.TAG_InputDeviceInfo))
            {
                // Moves to the InputDeviceInfo wrapper if the reader is on the root instead.
                // ReadStartElement throws if no such element is found.
                reader.ReadToDescendant(InputDeviceInfo.TAG_InputDeviceInfo);
            }

            reader.ReadStartElement(InputDeviceInfo.TAG_InputDeviceInfo);

            // Loops until the closing InputDeviceInfo tag or end of file. Each section reader is
            // given the reader on its start tag.
            while ((reader.NodeType != XmlNodeType.EndElement || reader.Name != InputDeviceInfo.TAG_InputDeviceInfo) && !reader.EOF)
            {
                if (reader.IsStartElement())
                {
                    switch (reader.Name)
                    {
                        // Case labels are the section classes' own tag constants. A repeated
                        // section element replaces the one read earlier.
                        case InputDeviceFormatInfo.TAG_Format:
                            mFormatInfo = InputDeviceFormatInfo.Read(reader);
                            break;

                        case InputDeviceExtendedCommandInfo.TAG_ExtendedCommand:
                            mExtendedCommandInfo = InputDeviceExtendedCommandInfo.Read(reader);
                            break;

                        case InputDeviceTextItemInfo.TAG_TextItem:
                            mTextItemInfo = InputDeviceTextItemInfo.Read(reader);
                            break;

                        case InputDeviceBarcodeItemInfo.TAG_BarcodeItem:
                            mBarcodeItemInfo = InputDeviceBarcodeItemInfo.Read(reader);
                            break;

                        case InputDevicePriceItemInfo.TAG_PriceItem:
                            mPriceItemInfo = InputDevicePriceItemInfo.Read(reader);
                            break;

                        case InputDeviceDateTimeItemInfo.TAG_DateTimeItem:
                            mDateTimeItemInfo = InputDeviceDateTimeItemInfo.Read(reader);
                            break;

                        case InputDeviceSequenceItemInfo.TAG_SequenceItem:
                            mSequenceItemInfo = InputDeviceSequenceItemInfo.Read(reader);
                            break;

                        case InputDeviceGraphicFieldItemInfo.TAG_GraphicFieldItem:
                            mGraphicFieldItemInfo = InputDeviceGraphicFieldItemInfo.Read(reader);
                            break;

                        case InputDeviceCommandFieldItemInfo.TAG_CommandFieldItem:
                            mCommandFieldItemInfo = InputDeviceCommandFieldItemInfo.Read(reader);
                            break;

                        case InputDeviceLcdInfo.TAG_LCD:
                            mLcdInfo = InputDeviceLcdInfo.Read(reader);
                            break;

                        case InputDevicePresetTableInfo.TAG_PresetTable:
                            // These four section readers also receive the edition, so the edition
                            // stored on the instance affects what they contain.
                            mPresetTableInfo = InputDevicePresetTableInfo.Read(reader, mEdition);
                            break;

                        case InputDeviceTableInfo.TAG_Table:
                            mTableInfo = InputDeviceTableInfo.Read(reader, mEdition);
                            break;

                        case InputDeviceCategoryInfo.TAG_Category:
                            mCategoryInfo = InputDeviceCategoryInfo.Read(reader, mEdition);
                            break;

                        case InputDeviceFunctionInfo.TAG_Function:
                            mFunctionInfo = InputDeviceFunctionInfo.Read(reader, mEdition);
                            break;

                        case InputDeviceFtpOutputFormatInfo.TAG_FtpOutputFormat:
                            mFtpOutputFormatInfo = InputDeviceFtpOutputFormatInfo.Read(reader);
                            break;

                        // Unrecognized elements are stepped into rather than skipped, so nested
                        // children are also checked against the section tags.
                        default:
                            reader.Read();
                            break;
                    }
                }
                else
                {
                    reader.Read();
                }
            }

            // Consumes the wrapper's end tag. LoadInputDeviceInfo then closes the reader.
            reader.ReadEndElement();
        }


        // ========
        // 列挙型
        // ========

        protected enum InputDeviceCommandType
        {
            /// <summary>
            /// Member names are used verbatim as DataTable names by GetCommandInfo, so renaming a
            /// member changes which table is looked up.
            /// </summary>
            CommandMainHeader,
            CommandSubHeader,
            CommandSubFooter,
            CommandMainFooter,
            CommandSpeedSettings,
            CommandSpeed,
            CommandDepthSettings,
            CommandDepth,
            CommandVariableSheetSize,
            CommandPositionCorrectionSettings,
            CommandSheetCutSettings,
            CommandEjectionCutSettings,
            CommandVariableVerticalPosition,
            CommandVariableSheetRelativeField,
            CommandWidthReductionField,
            CommandStandard,
            CommandBarcode,
            CommandPrice,
            CommandDateTime,
            CommandSequence,
            CommandTable,
            CommandPreset,
            CommandQuantity,
            CommandExpansionQuantity,
            CommandGraphic,
            CommandBinary,
            CommandDisplay,
            CommandHistories,
            CommandHistoryField,
            CommandConditionTable,
            CommandConditionTableField,
            CommandConditionTableActionField,
            CommandCopyFieldCompareData,
            CommandCalculateData,
            CommandLayoutGroups,
            CommandLayoutGroupFields,
            CommandLayoutGroupField,
            CommandField,
            CommandUsb,
            CommandScanDataSetField
        }

        /// <summary>
        /// Values exposed by DeviceType. Only Unknown and the seven members mapped there are
        /// produced by that getter.
        /// </summary>
        public enum InputDeviceTypes
        {
            Unknown,
            LorveVel,
            Keypad,
            FI212T,
            BarlabeTempo,
            SmaPri,
            FX3,
            TitanOne,
            PrinterKey,
            DifferentPrinterKey,
            Printer_PC_Emulation,
            eLabeProgram,
            HandyPrinter,
            BuiltInSD
        }

    }
}
#pragma warning restore 1591
