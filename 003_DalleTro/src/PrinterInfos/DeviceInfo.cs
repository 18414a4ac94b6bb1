/*
 * Reads a printer settings XML file and builds a static list of machines, where each machine pairs
 * one printer definition with every firmware version of one input device type. Load stores the
 * all-printer flag and opens the file; ReadPrinterList passes each LanguageFileName, InputDevice
 * and Printer element to its reader, then crosses the loaded printers with each device type's
 * versions to fill mDeviceInfoList. For one machine, the InputDeviceInfo getter picks the version
 * in use through a fallback chain and caches it until the subtype, version or the property itself
 * is set again. The static IsAvailable* and IsExist* properties scan DeviceInfos for a machine
 * with a given feature, so they return false until Load has built the list.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.IO;

namespace DalleTro.PrinterInfos
{
    /// <summary>
    /// ラベル/カードプリンタ情報/入力デバイス一式を定義するクラス
    /// </summary>
    public class DeviceInfo : ICloneable
    {
        #region プリンタ設定ファイル関連

        /// <summary>ラベル/カードプリンタ定義ファイル</summary>
        private PrinterInfo mPrinterInfo;

        /// <summary>編集前入力デバイス定義ファイル</summary>
        private InputDeviceInfo mInputDeviceInfo;

        /// <summary>このプリンタが対応している入力デバイス定義ファイル</summary>
        private IList<InputDeviceInfo> mInputDeviceInfos;

        /// <summary>プリンタ設定ファイルのプリンタリストノード</summary>
        private const string TAG_PrinterList = "PrinterList";

        /// <summary>プリンタ/入力デバイス表示名・標準入力デバイス定義</summary>
        private const string TAG_LanguageFileName = "LanguageFileName";

        /// <summary>入力デバイスの、選択されたサブタイプ</summary>
        private string mInputDeviceSubtype;

        /// <summary>入力デバイスの、編集前のファームバージョン</summary>
        private string mInputDeviceVersion;

        /// <summary>有効になったラベル/カードプリンタメイン定義リスト?</summary>
        private static List<DeviceInfo> mDeviceInfoList = null;

        /// <summary>全プリンタ設定を指定する、という設定フラグ</summary>
        private static bool mIsSettingsAllPrinter;

        #endregion

        #region コンストラクタ

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="printerInfo">ラベル/カードプリンタ定義</param>
        /// <param name="inputDeviceInfos">入力デバイスの一覧</param>
        public DeviceInfo(PrinterInfo printerInfo, IList<InputDeviceInfo> inputDeviceInfos)
        {
            // The list is stored by reference, not copied; in ReadPrinterList every DeviceInfo
            // made for one device type receives the same inputDeviceVersions list object.
            mPrinterInfo = printerInfo;
            // 新規作成時は常に、編集前の入力デバイス定義なし
            mInputDeviceInfo = null;
            mInputDeviceInfos = inputDeviceInfos;

            // 新規作成時は常に、現在選択中のサブタイプはなし
            mInputDeviceSubtype = string.Empty;

            // 新規作成時は常に、編集前のファームバージョンは無し
            mInputDeviceVersion = string.Empty;
        }

        #endregion

        #region ICloneable メンバ

        /// <summary>
        /// クローンメソッド
        /// </summary>
        /// <returns>自信のコピー</returns>
        public virtual object Clone()
        {
            // MemberwiseClone copies every field, including the printer reference, the cached
            // mInputDeviceInfo, the subtype and the version. The list is then rebuilt so the clone
            // owns its own list, but it holds the same InputDeviceInfo objects as the source.
            DeviceInfo ret = (DeviceInfo)this.MemberwiseClone();
            // A null list stays null in the clone, because MemberwiseClone has already copied the
            // null reference.
            if (this.mInputDeviceInfos != null)
            {
                ret.mInputDeviceInfos = new List<InputDeviceInfo>();
                foreach (InputDeviceInfo inputDeviceInfo in mInputDeviceInfos)
                {
                    ret.mInputDeviceInfos.Add(inputDeviceInfo);
                }
            }
            return ret;
        }

        #endregion

        #region プロパティ

        /// <summary>
        /// 読み込まれた機体の一覧
        /// </summary>
        public static IList<DeviceInfo> DeviceInfos
        {
            get
            {
                List<DeviceInfo> list;
                // Before Load has built the list, this returns an empty read-only list. After that
                // it returns a read-only wrapper over the current list object; a later load
                // assigns a new list, so a wrapper obtained earlier keeps showing the old one.
                if (mDeviceInfoList == null)
                {
                    list = new List<DeviceInfo>();
                }
                else
                {
                    list = mDeviceInfoList;
                }
                return list.AsReadOnly();
            }
        }

        /// <summary>
        /// ラベル/カードプリンタ定義
        /// </summary>
        public PrinterInfo PrinterInfo
        {
            get
            {
                return mPrinterInfo;
            }
        }

        /// <summary>
        /// 入力デバイス定義
        /// </summary>
        public InputDeviceInfo InputDeviceInfo
        {
            get
            {
                // First stage: the first entry in list order whose Subtype and DeviceVersion both
                // equal the stored subtype and version. Each later stage runs only if every
                // earlier stage found nothing.
                if (mInputDeviceInfo == null)
                {
                    // 編集前入力デバイスと、編集前ファームが標準タイプの一致を探す
                    foreach (InputDeviceInfo inputDeviceInfo in mInputDeviceInfos)
                    {
                        if (inputDeviceInfo.Subtype == this.mInputDeviceSubtype &&
                            inputDeviceInfo.DeviceVersion == this.mInputDeviceVersion)
                        {
                            mInputDeviceInfo = inputDeviceInfo;
                            break;
                        }
                    }
                }
                // Second stage: an entry that is the same object (by ==) as the default version
                // GetDefaultInputDeviceVersion returns for its own device type, and that is
                // Enabled. When a subtype is stored, the entry's Subtype must also match; when the
                // subtype is empty, any subtype is accepted.
                if (mInputDeviceInfo == null)
                {
                    // 標準設定ファーム、かつ、できれば有効設定、できればサブタイプ指定
                    foreach (InputDeviceInfo inputDeviceInfo in mInputDeviceInfos)
                    {
                        // 標準ファームと一致した
                        InputDeviceInfo defaultVersion = InputDeviceInfo.GetDefaultInputDeviceVersion(inputDeviceInfo.DeviceTypeString);
                        bool isMatch = true;
                        isMatch = isMatch && (inputDeviceInfo == defaultVersion);
                        // 有効であること
                        isMatch = isMatch && inputDeviceInfo.Enabled;
                        if (!string.IsNullOrEmpty(this.mInputDeviceSubtype))
                        {
                            // サブタイプが一致している
                            isMatch = isMatch && (inputDeviceInfo.Subtype == this.mInputDeviceSubtype);
                        }
                        if (isMatch)
                        {
                            mInputDeviceInfo = inputDeviceInfo;
                            break;
                        }
                    }
                }
                // Third stage: the list is walked from last to first, so the last Enabled entry
                // wins (with a matching subtype if one is stored). Example: for [v1 enabled, v2
                // disabled, v3 enabled] with no subtype, v3 is chosen.
                if (mInputDeviceInfo == null)
                {
                    // 上記の中に一個も有効なファームがなかった場合
                    for (int index = mInputDeviceInfos.Count - 1; index >= 0; index--)
                    {
                        InputDeviceInfo inputDeviceInfo = mInputDeviceInfos[index];
                        bool isMatch = true;
                        // 有効であること
                        isMatch = isMatch && inputDeviceInfo.Enabled;
                        if (!string.IsNullOrEmpty(this.mInputDeviceSubtype))
                        {
                            // サブタイプが一致している
                            isMatch = isMatch && (inputDeviceInfo.Subtype == this.mInputDeviceSubtype);
                        }
                        if (isMatch)
                        {
                            mInputDeviceInfo = inputDeviceInfo;
                            break;
                        }
                    }
                }
                // Last stage: Enabled and subtype are ignored and the last entry is taken. Only an
                // empty list leaves the result null. Whatever is found is cached, so later reads
                // skip the search.
                if (mInputDeviceInfo == null)
                {
                    // 上記の中に一個も有効なファームがなかった場合
                    int index = mInputDeviceInfos.Count;
                    if (index > 0)
                    {
                        // 一番新しいファームを選択する
                        mInputDeviceInfo = mInputDeviceInfos[index - 1];
                    }
                }
                return mInputDeviceInfo;
            }
            set
            {
                // Assigning null clears the cache, so the next read runs the whole search again
                // against the current subtype and version.
                mInputDeviceInfo = value;
            }
        }

        /// <summary>
        /// このラベル/カードプリンタの、有効な入力デバイスの、ファームバージョン一覧
        /// </summary>
        public IList<InputDeviceInfo> EnabledInputDeviceVersions
        {
            get
            {
                // The result is a new list on every call. An entry is kept when it is Enabled and,
                // if a printer is set, when its AvailablePrinterNos contains that printer's No.
                // With no printer, only Enabled is checked. List order is preserved.
                List<InputDeviceInfo> ret = new List<InputDeviceInfo>();
                foreach (InputDeviceInfo inputDeviceInfo in mInputDeviceInfos)
                {
                    bool enabled;
                    if (this.mPrinterInfo == null)
                    {
                        enabled = true;
                    }
                    else
                    {
                        enabled = inputDeviceInfo.AvailablePrinterNos.Contains(this.mPrinterInfo.No);
                    }
                    if (inputDeviceInfo.Enabled)
                    {
                        // 有効である
                        if (enabled)
                        {
                            // 一致している
                            ret.Add(inputDeviceInfo);
                        }
                    }
                }
                return ret.AsReadOnly();
            }
        }

        /// <summary>
        /// 入力デバイスの、選択されたサブタイプ
        /// </summary>
        public string InputDeviceSubtype
        {
            get
            {
                return mInputDeviceSubtype;
            }
            set
            {
                // Clearing the cache makes the next InputDeviceInfo read search again with the new
                // subtype. A previously chosen version might no longer match it.
                mInputDeviceSubtype = value;
                mInputDeviceInfo = null;
                // 他の条件が全部同じでこれを設定してない、同じ機体であることが保証できない
            }
        }

        /// <summary>
        /// 入力デバイスの、編集前のファームバージョン
        /// </summary>
        public string InputDeviceVersion
        {
            get
            {
                return mInputDeviceVersion;
            }
            set
            {
                // As with the subtype, the cached version is dropped so that the first search
                // stage runs against the new firmware version.
                mInputDeviceVersion = value;
                mInputDeviceInfo = null;
                // 他の条件が全部同じでこれを設定してない、同じ機体であることが保証できない
            }
        }

        /// <summary>
        /// この機体の入力デバイスの、ファームバージョンの一覧のどれかが有効で、この機体そのものの定義も有効、という場合true
        /// </summary>
        public bool Enabled
        {
            get
            {
                bool enabled;
                // The printer side must pass: its own Enabled flag, or, only when Load was called
                // with isSettingsAllPrinter true, either the all-printer flag or the
                // compatible-printer flag. Example: Enabled false and EnabledIsSettingsAllPrinter
                // true gives false after Load(..., false) and true after Load(..., true). A null
                // printer always fails.
                PrinterInfo printer = this.PrinterInfo;
                if (printer == null)
                {
                    enabled = false;
                }
                else
                {
                    enabled = printer.Enabled;
                    if (mIsSettingsAllPrinter)
                    {
                        // 全プリンタ使用時は、互換プリンタも使用する
                        enabled = enabled
                            || printer.EnabledIsSettingsAllPrinter // 全プリンタ時使用する
                            || printer.EnabledIsSettingsLorveVelCompatiblePrinter; // KeyBo互換プリンタ
                    }
                }


                // The device side passes when any version in the list is Enabled, whether or not
                // that version lists this printer. This means a machine with Enabled true always
                // has a non-empty list, so its InputDeviceInfo getter reaches at least the last
                // fallback stage and never returns null.
                bool flag = false;
                foreach (InputDeviceInfo inputDeviceInfo in mInputDeviceInfos)
                {
                    // どのファームバージョンでも有効であればok
                    if (inputDeviceInfo.Enabled)
                    {
                        flag = true;
                        break;
                    }
                }
                return enabled && flag;
            }
        }

        /// <summary>
        /// この機体が拡張文字入力が可能
        /// </summary>
        public bool IsAvailableExChar
        {
            get
            {
                // The result starts as true, and any failed check sets it to false; no check sets
                // it back. The printer needs EntryMax above 0 and at least one FontNos entry.
                bool isAvailable = true;
                PrinterInfo printer = this.PrinterInfo;
                if (printer == null)
                {
                    isAvailable = false;
                }
                else
                {
                    PrinterExCharInfo exChar = printer.ExCharInfo;
                    if (exChar.EntryMax <= 0)
                    {
                        // 拡張文字エントリ数が0個以下だと使用できない
                        isAvailable = false;
                    }
                    if (exChar.FontNos.Count <= 0)
                    {
                        // 拡張文字フォント番号が1個もないと使用できない
                        isAvailable = false;
                    }
                }

                // Reading InputDeviceInfo here can run the fallback search and cache its result on
                // this instance. The text item must allow either the ExChar data type or the
                // Joined data type.
                InputDeviceInfo inputDevice = this.InputDeviceInfo;
                if (inputDevice == null)
                {
                    isAvailable = false;
                }
                else
                {
                    InputDeviceTextItemInfo textItem = inputDevice.TextItemInfo;
                    if (!textItem.IsAvailableDataTypeExChar)
                    {
                        // 拡張文字フィールドが使用できないと当然拡張文字使用不可
                        if (!textItem.IsAvailableDataTypeJoined)
                        {
                            // テキスト合成も拡張文字みたいなもの、この2つのどちらかを使えればok
                            isAvailable = false;
                        }
                    }
                }

                return isAvailable;
            }
        }

        /// <summary>
        /// この機体がバーコードウイザードが可能
        /// </summary>
        public bool IsAvailableBarcodeWizard
        {
            get
            {
                // Both parts must hold: the printer's barcode wizard info allows the wizard, and
                // the resolved input device's barcode item allows the Joined data type. A null
                // printer or null device gives false.
                bool IsAvailablePrinter;
                PrinterInfo printer = this.PrinterInfo;
                if (printer == null)
                {
                    IsAvailablePrinter = false;
                }
                else
                {
                    IsAvailablePrinter = printer.BarcodeWizardInfo.IsAvailableWizard;
                }

                bool IsAvailableInputDevice;
                InputDeviceInfo inputDevice = this.InputDeviceInfo;
                if (inputDevice == null)
                {
                    IsAvailableInputDevice = false;
                }
                else
                {
                    IsAvailableInputDevice = inputDevice.BarcodeItemInfo.IsAvailableDataTypeJoined;
                }

                bool ret = IsAvailablePrinter
                    && IsAvailableInputDevice;
                return ret;
            }
        }
        #endregion

        #region IsAvailable*プロパティ共通

        /// <summary>
        /// ファームバージョンを使用する機体が一個でも有効か
        /// </summary>
        public static bool IsAvailableFirmwareOfEnabledDevices
        {
            get
            {
                // Each static IsAvailable* property follows the same pattern: skip machines that
                // are not Enabled, ask the resolved input device about the feature, and return
                // true at the first hit. Reading InputDeviceInfo resolves and caches the version
                // on the shared list entries, not on copies. Enabled implies a non-empty version
                // list, so the dereference is never of null.
                bool ret = false;
                foreach (DeviceInfo deviceInfo in DeviceInfos)
                {
                    if (deviceInfo.Enabled)
                    {
                        // 有効になっている機体に
                       if (deviceInfo.InputDeviceInfo.IsAvailableFirmware)
                        {
                            // ファームバージョンを使用できる
                            ret = true;
                            break;
                        }
                    }
                }
                return ret;
            }
        }

        /// <summary>
        /// より多機能プリンタ番号を使用する機体が一個でも有効か
        /// </summary>
        public static bool IsAvailablePrinterNoOfEnabledDevices
        {
            get
            {
                bool ret = false;
                foreach (DeviceInfo deviceInfo in DeviceInfos)
                {
                    if (deviceInfo.Enabled)
                    {
                        // 有効になっている機体に
                        if (deviceInfo.InputDeviceInfo.IsAvailablePrinterNo)
                        {
                            // プリンタ番号を使用できる
                            ret = true;
                            break;
                        }
                    }
                }
                return ret;
            }
        }

        /// <summary>
        /// テンプレートを使用する機体が一個でも有効か
        /// </summary>
        public static bool IsAvailableTemplateOfEnabledDevices
        {
            get
            {
                bool ret = false;
                foreach (DeviceInfo deviceInfo in DeviceInfos)
                {
                    if (deviceInfo.Enabled)
                    {
                        // 有効になっている機体に
                        if (deviceInfo.InputDeviceInfo.IsAvailableTemplate)
                        {
                            // テンプレートを使用できる
                            ret = true;
                            break;
                        }
                    }
                }
                return ret;
            }
        }

        /// <summary>
        /// テーブルデータのエントリ可能領域あり、を使用する機体が一個でも有効か
        /// </summary>
        public static bool IsEntryTableOfEnabledDevices
        {
            get
            {
                bool ret = false;
                foreach (DeviceInfo deviceInfo in DeviceInfos)
                {
                    if (deviceInfo.Enabled)
                    {
                        // 有効になっている機体に
                        if (deviceInfo.InputDeviceInfo.TableInfo.EntryMax > 0)
                        {
                            // テーブルデータエントリーを使用できる
                            ret = true;
                            break;
                        }
                    }
                }
                return ret;
            }
        }

        /// <summary>
        /// 機体標準でないテーブルは編集できる、という機体が一個でも有効か
        /// </summary>
        public static bool IsAdditionalTableOfEnabledDevices
        {
            get
            {
                bool ret = false;
                foreach (DeviceInfo deviceInfo in DeviceInfos)
                {
                    if (deviceInfo.Enabled)
                    {
                        // 有効になっている機体の、テーブル情報に
                        InputDeviceTableInfo tableInfo = deviceInfo.InputDeviceInfo.TableInfo;
                        // A machine qualifies when any user table or any graphic table has
                        // InitialUse false. The graphic table loop still runs after a user table
                        // has matched, which leaves ret true.
                        foreach (InputDeviceUserTableInfo userTableInfo in tableInfo.UserTables)
                        {
                            // ユーザーテーブルのうち一個でも、機体標準値テーブルのリスト上には載っていないもの
                            if (!userTableInfo.InitialUse)
                            {
                                ret = true;
                                break;
                            }
                        }
                        // そのうえさらに、
                        foreach (InputDeviceGraphicTableInfo graphicTableInfo in tableInfo.GraphicTables)
                        {
                            // グラフィクステーブルのうち一個でも載っていないもの
                            if (!graphicTableInfo.InitialUse)
                            {
                                ret = true;
                                break;
                            }
                        }
                    }
                    // The breaks inside the two table loops only leave those loops. This check
                    // ends the loop over machines as soon as one machine has qualified.
                    if (ret)
                    {
                        break;
                    }
                }
                return ret;
            }
        }

        /// <summary>
        /// グラフィックを使用する機体が一個でも有効か
        /// </summary>
        public static bool IsAvailableGraphicOfEnabledDevices
        {
            get
            {
                bool ret = false;
                foreach (DeviceInfo deviceInfo in DeviceInfos)
                {
                    if (deviceInfo.Enabled)
                    {
                        // 有効になっている機体が
                        if (deviceInfo.InputDeviceInfo.IsAvailableGraphic)
                        {
                            // グラフィック使用可能
                            ret = true;
                            break;
                        }
                    }
                }
                return ret;
            }
        }

        /// <summary>
        /// 拡張文字入力を使用する機体が一個でも有効か
        /// </summary>
        public static bool IsAvailableExCharOfEnabledDevices
        {
            get
            {
                bool ret = false;
                foreach (DeviceInfo deviceInfo in DeviceInfos)
                {
                    if (deviceInfo.Enabled)
                    {
                        // 有効になっている機体が
                        if (deviceInfo.IsAvailableExChar)
                        {
                            ret = true;
                            break;
                        }
                    }
                }
                return ret;
            }
        }

        /// <summary>
        /// プレビューつづりを使用する機体が一個でも有効か
        /// </summary>
        public static bool IsAvailablePreviewOfEnabledDevices
        {
            get
            {
                bool ret = false;
                foreach (DeviceInfo deviceInfo in DeviceInfos)
                {
                    if (deviceInfo.Enabled)
                    {
                        // 有効になっている機体が
                        if (deviceInfo.InputDeviceInfo.FunctionInfo.IsAvailablePreview)
                        {
                            // プレビュー機能がある
                            ret = true;
                            break;
                        }
                    }
                }
                return ret;
            }
        }

        /// <summary>
        /// テスト印刷を使用する機体が一個でも有効か
        /// </summary>
        public static bool IsAvailableTestPrintOfEnabledDevices
        {
            get
            {
                bool ret = false;
                foreach (DeviceInfo deviceInfo in DeviceInfos)
                {
                    if (deviceInfo.Enabled)
                    {
                        // 有効になっている機体が
                        if (deviceInfo.InputDeviceInfo.FunctionInfo.TestPrintSheetCountMax > 0)
                        {
                            // テスト印刷機能がある
                            ret = true;
                            break;
                        }
                    }
                }
                return ret;
            }
        }

        /// <summary>
        /// SDカード出力を使用する機体が一個でも有効か
        /// </summary>
        public static bool IsAvailableSDCardOutputOfEnabledDevices
        {
            get
            {
                bool ret = false;
                foreach (DeviceInfo deviceInfo in DeviceInfos)
                {
                    if (deviceInfo.Enabled)
                    {
                        // 有効になっている機体が
                        if (deviceInfo.InputDeviceInfo.FunctionInfo.IsAvailableSDCardOutput)
                        {
                            // SDカード出力機能がある
                            ret = true;
                            break;
                        }
                    }
                }
                return ret;
            }
        }

        /// <summary>
        /// アーカイブ出力を使用する機体が一個でも有効か
        /// </summary>
        public static bool IsAvailableArchiveOutputOfEnabledDevices
        {
            get
            {
                bool ret = false;
                foreach (DeviceInfo deviceInfo in DeviceInfos)
                {
                    if (deviceInfo.Enabled)
                    {
                        // 有効になっている機体が
                        if (deviceInfo.InputDeviceInfo.FunctionInfo.IsAvailableArchiveOutput)
                        {
                            // アーカイブ出力機能がある
                            ret = true;
                        }
                    }
                }
                return ret;
            }
        }

        /// <summary>
        /// USBダウンロードを使用する機体が一個でも有効か
        /// </summary>
        public static bool IsAvailableUsbDownloadOfEnabledDevices
        {
            get
            {
                bool ret = false;
                foreach (DeviceInfo deviceInfo in DeviceInfos)
                {
                    if (deviceInfo.Enabled)
                    {
                        // 有効になっている機体が
                        if (!string.IsNullOrEmpty(deviceInfo.InputDeviceInfo.FunctionInfo.UsbId))
                        {
                            // USBIDチェック機能がつけられている
                            ret = true;
                            break;
                        }
                    }
                }
                return ret;
            }
        }

        /// <summary>
        /// 日時付加機能を使用する機体が一個でも有効か
        /// </summary>
        public static bool IsAvailableDateTimeOfEnabledDevices
        {
            get
            {
                bool ret = false;
                foreach (DeviceInfo deviceInfo in DeviceInfos)
                {
                    if (deviceInfo.Enabled)
                    {
                        // 有効になっている機体が
                        if (deviceInfo.InputDeviceInfo.IsAvailableDateTime)
                        {
                            // 日時付加機能が使える
                            ret = true;
                            break;
                        }
                    }
                }
                return ret;
            }
        }

        /// <summary>
        /// シーケンス番号付加機能を使用する機体が一個でも有効か
        /// </summary>
        public static bool IsAvailableSequenceOfEnabledDevices
        {
            get
            {
                bool ret = false;
                foreach (DeviceInfo deviceInfo in DeviceInfos)
                {
                    if (deviceInfo.Enabled)
                    {
                        // 有効になっている機体が
                        if (deviceInfo.InputDeviceInfo.IsAvailableSequence)
                        {
                            // シーケンス番号付加機能が使える
                            ret = true;
                            break;
                        }
                    }
                }
                return ret;
            }
        }

        /// <summary>
        /// グラフィックフィールドを使用する機体が一個でも有効か
        /// </summary>
        public static bool IsAvailableGraphicFieldOfEnabledDevices
        {
            get
            {
                bool ret = false;
                foreach (DeviceInfo deviceInfo in DeviceInfos)
                {
                    if (deviceInfo.Enabled)
                    {
                        // 有効になっている機体が
                        if (deviceInfo.InputDeviceInfo.IsAvailableGraphicField)
                        {
                            // グラフィックフィールドが使える
                            ret = true;
                            break;
                        }
                    }
                }
                return ret;
            }
        }

        /// <summary>
        /// 半角コマンドフィールドを使用する機体が一個でも有効か
        /// </summary>
        public static bool IsAvailableCommandFieldOfEnabledDevices
        {
            get
            {
                bool ret = false;
                foreach (DeviceInfo deviceInfo in DeviceInfos)
                {
                    if (deviceInfo.Enabled)
                    {
                        // 有効になっている機体が
                        if (deviceInfo.InputDeviceInfo.IsAvailableCommandField)
                        {
                            // コマンドフィールドが使える
                            ret = true;
                            break;
                        }
                    }
                }
                return ret;
            }
        }

        /// <summary>
        /// 自動計算(消費税の加算計算）機能を使用する機体が一個でも有効か
        /// </summary>
        public static bool IsAvailablePriceCalculationOfEnabledDevices
        {
            get
            {
                bool ret = false;
                foreach (DeviceInfo deviceInfo in DeviceInfos)
                {
                    if (deviceInfo.Enabled)
                    {
                        // 有効になっている機体が
                        if (deviceInfo.InputDeviceInfo.IsAvailablePriceCalculation)
                        {
                            // 自動計算機能が使える
                            ret = true;
                            break;
                        }
                    }
                }
                return ret;
            }
        }

        /// <summary>
        /// リアルタイム印字機能を使用する機体が一個でも有効か
        /// </summary>
        public static bool IsAvailableRealTimePrintingOfEnabledDevices
        {
            get
            {
                bool ret = false;
                foreach (DeviceInfo deviceInfo in DeviceInfos)
                {
                    if (deviceInfo.Enabled)
                    {
                        // 有効になっている機体が
                        if (deviceInfo.InputDeviceInfo.IsAvailableRealTimePrinting)
                        {
                            // リアルタイム印字機能が使える
                            ret = true;
                            break;
                        }
                    }
                }
                return ret;
            }
        }

        /// <summary>
        /// バーコードウイザードを使用する機体が一個でも有効か
        /// </summary>
        public static bool IsAvailableBarcodeWizardOfEnabledDevices
        {
            get
            {
                bool ret = false;
                foreach (DeviceInfo deviceInfo in DeviceInfos)
                {
                    // This uses the machine-level IsAvailableBarcodeWizard, so the printer's
                    // wizard support must hold as well as the input device's.
                    if (deviceInfo.Enabled)
                    {
                        // 有効になっている機体が
                        if (deviceInfo.IsAvailableBarcodeWizard)
                        {
                            // バーコードウイザード機能が使える
                            ret = true;
                            break;
                        }
                    }
                }
                return ret;
            }
        }

        /// <summary>
        /// フォント埋め込み機能を使用する機体が一個でも有効か
        /// </summary>
        public static bool IsAvailableFontEmbeddingOfEnabledDevices
        {
            get
            {
                bool ret = false;
                foreach (DeviceInfo deviceInfo in DeviceInfos)
                {
                    if (deviceInfo.Enabled)
                    {
                        // 有効になっている機体が
                        if (deviceInfo.InputDeviceInfo.ExtendedCommandInfo.IsAvailableFontEmbedding)
                        {
                            // フォント埋め込み機能がある
                            ret = true;
                            break;
                        }
                    }
                }
                return ret;
            }
        }

        #endregion

        #region IsExist*プロパティ共通

        /// <summary>
        /// 設定された機体の中に、日本向けプリンタが含まれるか？
        /// </summary>
        public static bool IsExistJapanesePrinter
        {
            get
            {
                bool ret = false;
                foreach (DeviceInfo deviceInfo in DeviceInfos)
                {
                    if (deviceInfo.Enabled)
                    {
                        // Only enabled devices are counted here, unlike IsExistAllPrinter and
                        // IsExistLorveVelCompatiblePrinter below, which look at every loaded device.
                        if (deviceInfo.PrinterInfo.Country == PrinterCountryType.Japan)
                        {
                            ret = true;
                            break;
                        }
                    }
                }
                return ret;
            }
        }

        /// <summary>
        /// 設定された機体の中に、国際仕様プリンタが含まれるか？
        /// </summary>
        public static bool IsExistInternationalPrinter
        {
            get
            {
                bool ret = false;
                foreach (DeviceInfo deviceInfo in DeviceInfos)
                {
                    if (deviceInfo.Enabled)
                    {
                        if (deviceInfo.PrinterInfo.Country == PrinterCountryType.International)
                        {
                            ret = true;
                            break;
                        }
                    }
                }
                return ret;
            }
        }

        /// <summary>
        /// 設定された機体の中に、全てプリンタ使用プリンタが含まれるか？
        /// </summary>
        public static bool IsExistAllPrinter
        {
            get
            {
                bool ret = false;
                // Neither Enabled nor the all-printer flag from Load is checked here. The result
                // is true when any loaded printer has EnabledIsSettingsAllPrinter set, even if no
                // machine is Enabled.
                foreach (DeviceInfo deviceInfo in DeviceInfos)
                {
                    // 使わない設定 はkeyboの仕様にかかわらず今まで通り使わない設定のまま
                    if (deviceInfo.PrinterInfo.EnabledIsSettingsAllPrinter)
                    {
                        ret = true;
                        break;
                    }
                }
                return ret;
            }
        }
        
        /// <summary>
        /// 設定された機体の中に、KeyBo互換プリンタが含まれるか？
        /// </summary>
        public static bool IsExistLorveVelCompatiblePrinter
        {
            get
            {
                bool ret = false;
                foreach (DeviceInfo deviceInfo in DeviceInfos)
                {
                    // 使わない設定 はkeyboの仕様にかかわらず今まで通り使わない設定のまま
                    if (deviceInfo.PrinterInfo.EnabledIsSettingsLorveVelCompatiblePrinter)
                    {
                        ret = true;
                        break;
                    }
                }
                return ret;
            }
        }
        
        #endregion
        
        #region メソッド

        /// <summary>
        /// プリンタ設定XMLを取得する
        /// </summary>
        /// <param name="fileName">プリンタ設定ファイルのパス</param>
        public static void Load(string fileName, Editions edition, bool isSettingsAllPrinter)
        {
            // 今回、全プリンタが対象かどうか、を保存する
            mIsSettingsAllPrinter = isSettingsAllPrinter;

            // Comments, processing instructions and whitespace are skipped, so ReadPrinterList's
            // loop sees only element, text and end nodes. A DTD in the file makes reading fail
            // instead of being processed.
            XmlReaderSettings readerSettings = new XmlReaderSettings();
            readerSettings.CheckCharacters = true;
            readerSettings.ConformanceLevel = ConformanceLevel.Document;
            readerSettings.IgnoreComments = true;
            readerSettings.IgnoreProcessingInstructions = true;
            readerSettings.IgnoreWhitespace = true;
            readerSettings.ProhibitDtd = true;

            // The static flag above is set before reading, so it changes Enabled even when the
            // file has no PrinterList.
            XmlReader reader = XmlReader.Create(fileName, readerSettings);

            // ローカルファイル名で読み込む
            if (reader.ReadToDescendant(TAG_PrinterList))
            {

                // The folder that holds the settings file is passed down to the input device and
                // printer readers. When no PrinterList element is found, mDeviceInfoList keeps its
                // previous value, which is null on the first load.
                string directoryPath = Path.GetDirectoryName(fileName);
                ReadPrinterList(reader, directoryPath, edition);
            }

            // 終了する
            reader.Close();
        }

        /// <summary>
        /// 機種番号(PrinterNo)から対象機種検索
        /// </summary>
        /// <param name="printerNo"></param>
        /// <returns></returns>
        public static DeviceInfo GetDeviceInfo(int printerNo, string inputDeviceType)
        {
            // When inputDeviceType is null or empty, the first machine with the printer number is
            // returned. Otherwise the machine's printer number must match and its resolved input
            // device must have exactly that DeviceTypeString. Resolving here caches the chosen
            // version on the shared list entries. The result is null when nothing has been loaded
            // or nothing matches.
            DeviceInfo ret = null;
            if (mDeviceInfoList != null)
            {
                if (string.IsNullOrEmpty(inputDeviceType))
                {
                    // 入力デバイス指定なし
                    foreach (DeviceInfo deviceInfo in mDeviceInfoList)
                    {
                        PrinterInfo printerInfo = deviceInfo.PrinterInfo;
                        if (printerInfo.No == printerNo)
                        {
                            ret = deviceInfo;
                            break;
                        }
                    }
                }
                else
                {
                    // 入力デバイス指定あり
                    foreach (DeviceInfo deviceInfo in mDeviceInfoList)
                    {
                        PrinterInfo printerInfo = deviceInfo.PrinterInfo;
                        InputDeviceInfo inputDeviceInfo = deviceInfo.InputDeviceInfo;
                        if (printerInfo.No == printerNo)
                        {
                            if (inputDeviceInfo.DeviceTypeString == inputDeviceType)
                            {
                                ret = deviceInfo;
                                break;
                            }
                        }
                    }
                }
            }
            // A match is returned as a clone, so changing the subtype or version on the result
            // does not change the shared entry. The InputDeviceInfo objects themselves are still
            // shared.
            DeviceInfo r;
            if (ret == null)
            {
                r = null;
            }
            else
            {
                r = (DeviceInfo)ret.Clone();
            }
            return r;
        }

        /// <summary>
        /// 全機種検索
        /// </summary>
        /// <param name="inputDeviceType"></param>
        /// <returns></returns>
        public static IList<DeviceInfo> GetDeviceInfo(string inputDeviceType)
        {
            // Unlike the single lookup, this returns the stored entries themselves, not clones, in
            // a new mutable list. The list is empty before load or when no resolved device type
            // matches; comparison is exact and case-sensitive.
            List<DeviceInfo> ret = new List<DeviceInfo>();
            if (mDeviceInfoList != null)
            {
                foreach (DeviceInfo deviceInfo in mDeviceInfoList)
                {
                    InputDeviceInfo inputDeviceInfo = deviceInfo.InputDeviceInfo;
                    if (inputDeviceInfo.DeviceTypeString == inputDeviceType)
                    {
                        ret.Add(deviceInfo);
                    }
                }
            }
            return ret;
        }

        #endregion
        
        #region ReadXml

        /// <summary>
        /// プリンタ設定XMLを読み込む
        /// </summary>
        /// <param name="reader">XMLリーダ</param>
        /// <param name="directoryPath">上位ディレクトリ</param>
        private static void ReadPrinterList(XmlReader reader, string directoryPath, Editions edition)
        {
            // If the reader is not already on PrinterList, it searches forward for it.
            // ReadStartElement then throws if the reader is still not on a PrinterList start tag.
            if (!reader.IsStartElement(TAG_PrinterList))
            {
                reader.ReadToDescendant(TAG_PrinterList);
            }

            reader.ReadStartElement(TAG_PrinterList);

            // The loop runs until the closing PrinterList tag or the end of input. Each branch
            // must move the reader forward; unknown elements and non-element nodes advance one
            // node at a time with Read.
            while ((reader.NodeType != XmlNodeType.EndElement || reader.Name != TAG_PrinterList) && !reader.EOF)
            {
                if (reader.IsStartElement())
                {
                    switch (reader.Name)
                    {
                        case DeviceInfo.TAG_LanguageFileName:
                            {
                                // The element text is read and the reader moves past the end tag.
                                // The file name is passed to PrinterInfoLanguage.Load as written,
                                // without being combined with directoryPath.
                                string languageFileName = reader.ReadElementContentAsString();
                                PrinterInfoLanguage.Load(languageFileName);
                                break;
                            }
                        // 入力デバイスのファーム情報を読み込む
                        case "InputDevice":
                            {
                                InputDeviceInfo.ReadInputDevice(reader, directoryPath, edition);
                                break;
                            }
                        // プリンタ情報を読み込む
                        case "Printer":
                            {
                                PrinterInfo.ReadPrinter(reader, directoryPath, edition);
                                break;
                            }
                        default:
                            {
                                reader.Read();
                                break;
                            }
                    }
                }
                else
                {
                    reader.Read();
                }
            }
            // This consumes the closing PrinterList tag. The machine list is then rebuilt from
            // nothing, replacing any list from an earlier load.
            reader.ReadEndElement();

            // 機種情報を作る
            mDeviceInfoList = new List<DeviceInfo>();

            // すべてのプリンタに対して
            Dictionary<int, PrinterInfo> pdict = new Dictionary<int, PrinterInfo>();
            foreach (PrinterInfo printerInfo in PrinterInfo.PrinterInfos)
            {
                // Printers are indexed by No. When two share a number, the first in
                // PrinterInfo.PrinterInfos is used and the later ones are ignored.
                int key = printerInfo.No;
                // 存在しないならリストに追加する
                if (!pdict.ContainsKey(key))
                {
                    pdict.Add(key, printerInfo);
                }
            }
            // すべての識別子ファームに対して
            foreach (InputDeviceInfo inputDeviceInfo in InputDeviceInfo.CurrentInputDeviceInfos)
            {
                // 対象識別子が持っているファームバージョンを列挙し取得する
                IList<InputDeviceInfo> inputDeviceVersions = InputDeviceInfo.GetInputDeviceVersions(inputDeviceInfo.DeviceTypeString);

                // 対象入力デバイス定義が持っている、使用可能プリンタ一覧を列挙し取得する
                List<int> plist = new List<int>();
                // plist collects, in first-seen order and without duplicates, every printer number
                // that any version of this device type supports and that has a printer definition.
                // Example: v1 supports {1, 2}, v2 supports {2, 5}, and printers 1 and 2 are
                // defined, giving [1, 2]; 5 is dropped.
                foreach (InputDeviceInfo inputDevice in inputDeviceVersions)
                {
                    // 対象ファームがサポートしているプリンタ番号一覧
                    foreach (int printerNo in inputDevice.AvailablePrinterNos)
                    {
                        // 対象プリンタ定義が定義されている
                        if (pdict.ContainsKey(printerNo))
                        {
                            if (!plist.Contains(printerNo))
                            {
                                // 重複するものがなければプリンタリストに追加する
                                plist.Add(printerNo);
                            }
                        }
                    }
                }
                // 対象プリンタ毎に、
                foreach (int printerNo in plist)
                {
                    // 有効なプリンタ設定と、入力デバイスのすべてのファーム設定を、マージして、機体とする
                    DeviceInfo deviceInfo = new DeviceInfo(pdict[printerNo], inputDeviceVersions);

                    // KeyBoの機種情報に追加する。同じものは入れない。
                    if (!mDeviceInfoList.Contains(deviceInfo))
                    {
                        mDeviceInfoList.Add(deviceInfo);
                    }
                }
            }
        }
        #endregion
    }
}
