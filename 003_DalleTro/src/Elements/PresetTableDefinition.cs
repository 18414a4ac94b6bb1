/*
 * Describes one column of a preset table: either a system column identified by
 * PresetTableDefinitionTypes, or a user column (DataSet) backed by a
 * Files.PresetTableFileDefinition. Most properties switch on the definition type. System columns
 * take their name from a fixed GUID constant, their caption from localized strings and their
 * length from input-device limits reached through the parent PresetTable, while DataSet columns
 * read and write the file definition. Setters run PropertyInputCheck validators before storing and
 * set mIsChanged so callers know the project file needs saving. The Validate methods check headers
 * and cell values per type by throwing on bad input, and the Set methods copy definitions into
 * preset-table and import/export files.
 */
using System;
using System.ComponentModel;
using System.Globalization;

namespace DalleTro.Elements
{
    /// <summary>プリセットテーブルヘッダ情報を提供します。</summary>
    public class PresetTableDefinition : MarshalByRefObject, ICloneable
    {
        #region プリセットテーブルヘッダ名

        /// <summary>配送可否プリセットテーブルに記録するかを示す定義フィールドGuidを表します。</summary>
        public const string DeliveryAvailabilityGuid = "{2410591F-6BE4-4E4F-BD15-D6D6C669CA93}";
        /// <summary>プリセットNoの定義フィールドGuidを表します。</summary>
        public const string PresetNoGuid = "{A6005F8C-022A-4826-9E44-7A15C14561AD}";
        /// <summary>プリセット名の定義フィールドGuidを表します。</summary>
        private const string PresetNameGuid = "{53B0A958-D960-4f20-99F7-CFE01A449CBA}";
        /// <summary>前方一致検索名の定義フィールドGuidを表します。</summary>
        private const string SearchNameGuid = "{B0E3CC04-90CD-4682-8EB1-2C9DA69CA367}";
        /// <summary>プリセット分類_大の定義フィールドGuidを表します。</summary>
        public const string CategoryLargeGuid = "{1AF9A465-81F9-4CA9-BFF3-C86AADA3CC5E}";
        /// <summary>プリセット分類_中の定義フィールドGuidを表します。</summary>
        public const string CategoryMiddleGuid = "{8D7D59EC-A068-4955-8E5B-CE2746844AE0}";
        /// <summary>プリセット分類_小の定義フィールドGuidを表します。</summary>
        public const string CategorySmallGuid = "{3E69DEDA-DAFD-46B5-A54B-0C383503999D}";
        /// <summary>レイアウトNoの定義フィールドGuidを表します。</summary>
        public const string LayoutNoGuid = "{05597625-E67D-41bc-B400-D0D4400F6C0F}";
        /// <summary>コンテナマスタの定義フィールドGuidを表します。</summary>
        public const string ContainerMasterGuid = "{E5AEB9E5-99A8-E383-9EE3-82B9E382BF}";

        /// <summary>配送可能時刻（開始）の定義フィールドGuidを表します。</summary>
        public const string DeliveryStartDateGuid = "{BF537481-0CEA-41E4-8797-B8F990E5C5CE}";
        /// <summary>配送可能時刻（終了）の定義フィールドGuidを表します。</summary>
        public const string DeliveryEndDateGuid = "{50A19BA7-C1AC-4378-86DB-A37A007B7E51}";
        /// <summary>配送先の定義フィールドGuidを表します。</summary>
        public const string DeliveryDestinationGuid = "{490C077D-4133-42DA-BE0B-98DF3DFCAB50}";

        #endregion

        /// <summary>
        /// Fixed by the constructors; there is no setter, so a column never changes between system
        /// and user kind.
        /// </summary>
        PresetTableDefinitionTypes mDefinitionType;

        //システム定義テーブルのフィールド長はなく、入力フィールドの長さから算出する
        Files.PresetTableFileDefinition mFileDefinition;

        /// <summary>
        /// Back-reference to the owning table, used for device information, the column position and
        /// project settings. It is excluded from serialization and cleared by Clone, so it must be
        /// set again through Parent.
        /// </summary>
        [NonSerialized]
        PresetTable mParent;
        /// <summary>
        /// Dirty flag that setters raise only when a stored value actually changes. Callers read
        /// and reset it through IsChanged.
        /// </summary>
        [NonSerialized]
        bool mIsChanged;

        #region コンストラクタ

        /// <summary>システム定義テーブルの初期化を行います。</summary>
        public PresetTableDefinition(PresetTable parent, PresetTableDefinitionTypes definitionType)
        {
            mDefinitionType = definitionType;
            mParent = parent;

            // Only DataSet columns get a fresh file definition. Every system type leaves
            // mFileDefinition null, so its name, length and attributes come from the switches in
            // the properties below.
            switch (definitionType)
            {
                case PresetTableDefinitionTypes.DataSet:
                    mFileDefinition = new Files.PresetTableFileDefinition();
                    break;
                default:
                    mFileDefinition = null;
                    break;
            }
        }

        /// <summary>テーブル定義の初期化を行います。</summary>
        /// <param name="fileDefinition">テーブル定義情報。</param>
        public PresetTableDefinition(PresetTable parent, Files.PresetTableFileDefinition fileDefinition)
        {
            // This constructor always makes a user column and keeps the given file definition by
            // reference. Edits made through this object therefore change that same instance.
            this.mDefinitionType = PresetTableDefinitionTypes.DataSet;
            mParent = parent;
            mFileDefinition = fileDefinition;
        }

        #endregion

        #region ICloneable メンバ

        /// <summary>現在のインスタンスの複製する新しいオブジェクトを作成します。</summary>
        public object Clone()
        {
            //FileDefinitionは元のインスタンスと共有しないよう、個別にクローンする
            PresetTableDefinition cl = (PresetTableDefinition)this.MemberwiseClone(false);
            if (mFileDefinition != null)
            {
                cl.mFileDefinition = (Files.PresetTableFileDefinition)this.mFileDefinition.Clone();
            }

            // This clears the parent reference that MemberwiseClone copied into the clone, and the
            // source instance keeps its own parent.
            cl.mParent = null;

            return cl;
        }

        #endregion

        /// <summary>プロジェクトを取得または設定します。</summary>
        public PresetTable Parent
        {
            get { return mParent; }
            // Used to attach a cloned or loaded definition to its table again. Until that happens,
            // the device-based lengths, No and the parent-based checks fall back to defaults.
            set { mParent = value; }
        }

        /// <summary>出力機器情報を取得します。</summary>
        public PrinterInfos.PrinterInfo PrinterInfo
        {
            get
            {
                if (mParent == null)
                {
                    return null;
                }
                else
                {
                    // Without a parent there is no printer information, and callers receive null.
                    return mParent.PrinterInfo;
                }
            }
        }

        /// <summary>入力機器情報を取得します。</summary>
        public PrinterInfos.InputDeviceInfo InputDeviceInfo
        {
            get
            {
                if (mParent == null)
                {
                    return null;
                }
                else
                {
                    return mParent.InputDeviceInfo;
                }
            }
        }

        #region プロパティ

        /// <summary>定義タイプを取得します。</summary>
        public PresetTableDefinitionTypes DefinitionType
        {
            get { return mDefinitionType; }
        }

        /// <summary>位置を取得します。</summary>
        public int No
        {
            get
            {
                if (mParent == null)
                {
                    return 0;
                }
                // Position is the 1-based index in the parent's UserDefinitions, so the third user
                // column returns 3. A definition that is not in that list gets -1 from IndexOf and
                // returns 0, the same value as a definition with no parent.
                return mParent.UserDefinitions.IndexOf(this) + 1;
            }
        }

        /// <summary>フィールド名を取得または設定します。</summary>
        [PropertyDisplay.LocalizedDisplayName("DisplayNamePresetTableDefinitionName")]
        public string Name
        {
            get
            {
                string guid;
                // System columns return their fixed GUID constant as the name. A DataSet column
                // returns the user-entered name stored in the file definition.
                switch (mDefinitionType)
                {
                    case PresetTableDefinitionTypes.DeliveryAvailability:
                        guid = DeliveryAvailabilityGuid;
                        break;
                    case PresetTableDefinitionTypes.PresetNo:
                        guid = PresetNoGuid;
                        break;
                    case PresetTableDefinitionTypes.PresetName:
                        guid = PresetNameGuid;
                        break;
                    case PresetTableDefinitionTypes.SearchName:
                        guid = SearchNameGuid;
                        break;
                    case PresetTableDefinitionTypes.CategoryLarge:
                        guid = CategoryLargeGuid;
                        break;
                    case PresetTableDefinitionTypes.CategoryMiddle:
                        guid = CategoryMiddleGuid;
                        break;
                    case PresetTableDefinitionTypes.CategorySmall:
                        guid = CategorySmallGuid;
                        break;
                    case PresetTableDefinitionTypes.LayoutNo:
                        guid = LayoutNoGuid;
                        break;
                    case PresetTableDefinitionTypes.ContainerMaster:
                        guid = ContainerMasterGuid;
                        break;
                    case PresetTableDefinitionTypes.DataSet:
                        guid = this.mFileDefinition.Name;
                        break;

                    case PresetTableDefinitionTypes.DeliveryStartDate:
                        guid = DeliveryStartDateGuid;
                        break;
                    case PresetTableDefinitionTypes.DeliveryEndDate:
                        guid = DeliveryEndDateGuid;
                        break;
                    case PresetTableDefinitionTypes.DeliveryDestination:
                        guid = DeliveryDestinationGuid;
                        break;
                    default:
                        guid = string.Empty;
                        break;
                }
                return guid;
            }
            set
            {
                // Only user columns can be renamed; any system type throws NotSupportedException.
                if (mDefinitionType != PresetTableDefinitionTypes.DataSet)
                {
                    throw new NotSupportedException();
                }
                else if (this.mFileDefinition.Name != value)
                {
                    // The validator runs before the store, so if it throws, the old name and
                    // mIsChanged are left as they were. Assigning the current name again does
                    // nothing at all.
                    PropertyDescriptor prop = TypeDescriptorUtility.GetProperty(this, "Name", false);

                    PropertyInputCheck.CheckInputPresetTableDefinitionName(value, this, prop);
                    this.mFileDefinition.Name = value;

                    mIsChanged = true;
                }
            }
        }

        /// <summary>表示用名を取得します。</summary>
        public string DisplayName
        {
            get
            {
                string str;
                // Gives localized captions for system columns and the user-entered name for
                // DataSet. The validators below use it in their error messages, and ToString uses
                // it for system columns.
                switch (mDefinitionType)
                {
                    case PresetTableDefinitionTypes.DeliveryAvailability:
                        str = Language.DisplayString.PresetTableDeliveryAvailability;
                        break;
                    case PresetTableDefinitionTypes.PresetNo:
                        str = Language.DisplayString.PresetTablePresetNo;
                        break;
                    case PresetTableDefinitionTypes.PresetName:
                        str = Language.DisplayString.PresetTablePresetName;
                        break;
                    case PresetTableDefinitionTypes.SearchName:
                        str = Language.DisplayString.PresetTableSearchName;
                        break;
                    case PresetTableDefinitionTypes.CategoryLarge:
                        str = Language.DisplayString.PresetCategoryLarge;
                        break;
                    case PresetTableDefinitionTypes.CategoryMiddle:
                        str = Language.DisplayString.PresetCategoryMiddle;
                        break;
                    case PresetTableDefinitionTypes.CategorySmall:
                        str = Language.DisplayString.PresetCategorySmall;
                        break;
                    case PresetTableDefinitionTypes.LayoutNo:
                        str = Language.DisplayString.PresetTableLayoutNo;
                        break;
                    case PresetTableDefinitionTypes.ContainerMaster:
                        str = Language.DisplayString.PresetTableContainerMaster;
                        break;
                    case PresetTableDefinitionTypes.DeliveryStartDate:
                        str = Language.DisplayString.PresetTableDeliveryStartDate;
                        break;
                    case PresetTableDefinitionTypes.DeliveryEndDate:
                        str = Language.DisplayString.PresetTableDeliveryEndDate;
                        break;
                    case PresetTableDefinitionTypes.DeliveryDestination:
                        str = Language.DisplayString.PresetTableDeliveryDestination;
                        break;
                    case PresetTableDefinitionTypes.DataSet:
                        str = this.mFileDefinition.Name;
                        break;
                    default:
                        str = string.Empty;
                        break;
                }
                return str;
            }
        }

        /// <summary>入力機器に応じたフィールド長を取得します。</summary>
        [PropertyDisplay.LocalizedDisplayName("DisplayNamePresetTableDefinitionLength")]
        public int Length
        {
            get
            {
                int length;
                // Each system type takes its length from a device limit. With no input device
                // info, which includes having no parent, each of these types reports 0.
                PrinterInfos.InputDeviceInfo inputDeviceInfo = InputDeviceInfo;
                switch (mDefinitionType)
                {
                    case PresetTableDefinitionTypes.PresetNo:
                        if (inputDeviceInfo == null)
                        {
                            length = 0;
                        }
                        else
                        {
                            // PresetNo length is the digit count of PresetNoMax, so a maximum of
                            // 9999 gives a length of 4.
                            var presetNoMax = inputDeviceInfo.PresetTableInfo.PresetNoMax;
                            var presetNoMaxAsString = presetNoMax.ToString(CultureInfo.InvariantCulture);
                            length = presetNoMaxAsString.Length;
                        }
                        break;
                    case PresetTableDefinitionTypes.PresetName:
                        if (inputDeviceInfo == null)
                        {
                            length = 0;
                        }
                        else
                        {
                            // The preset name length comes from the format-name limit of the input
                            // device.
                            length = inputDeviceInfo.FormatInfo.FormatNameLengthMax;
                        }
                        break;
                    case PresetTableDefinitionTypes.SearchName:
                        if (inputDeviceInfo == null)
                        {
                            length = 0;
                        }
                        else
                        {
                            // The search name length comes from the device's function limits.
                            length = inputDeviceInfo.FunctionInfo.SearchNameLengthMax;
                        }
                        break;
                    case PresetTableDefinitionTypes.CategoryLarge:
                    case PresetTableDefinitionTypes.CategoryMiddle:
                    case PresetTableDefinitionTypes.CategorySmall:
                        if (inputDeviceInfo == null)
                        {
                            length = 0;
                        }
                        else
                        {
                            // The three category levels share one limit, the device's item-name
                            // maximum.
                            length = inputDeviceInfo.PresetTableInfo.ItemNameLengthMax;
                        }
                        break;
                    case PresetTableDefinitionTypes.DeliveryAvailability:
                    case PresetTableDefinitionTypes.DeliveryStartDate:
                    case PresetTableDefinitionTypes.DeliveryEndDate:
                    case PresetTableDefinitionTypes.DeliveryDestination:
                        // Delivery columns carry no fixed length.
                        length = 0;
                        break;
                    case PresetTableDefinitionTypes.LayoutNo:
                        length = 0;
                        if (inputDeviceInfo != null)
                        {
                            // A layout number has a length only when the project does not allow
                            // several layouts per preset. In that case it is the digit count of
                            // PrintFormatNoMax, so 99 gives 2. In multiple-layout mode the value
                            // is free text in the "first|rest" form and the length stays 0.
                            var selectMultipleLayoutValue = Parent.ProjectFinder.SelectMultipleLayoutValue;
                            if (selectMultipleLayoutValue == false)
                            {
                                var printFormatNoMax = inputDeviceInfo.FormatInfo.PrintFormatNoMax;
                                var printFormatNoMaxAsString = printFormatNoMax.ToString(CultureInfo.InvariantCulture);
                                length = printFormatNoMaxAsString.Length;
                            }
                        }
                        break;
                    default:
                        // DataSet columns, and any type not listed, use the stored file length, or
                        // 0 when no file definition exists.
                        length = (this.mFileDefinition == null) ? 0 : this.mFileDefinition.Length;
                        break;
                }

                return length;
            }
            set
            {
                // Validates the new length against this column before writing it into the file
                // definition. An equal value is skipped and does not raise the dirty flag.
                if (mFileDefinition.Length != value)
                {
                    PropertyDescriptor prop = TypeDescriptorUtility.GetProperty(this, "Length", false);
                    PropertyInputCheck.CheckInputPresetTableDefinitionLength(value, this, prop);
                    mFileDefinition.Length = value;

                    mIsChanged = true;
                }
            }
        }

        /// <summary>フィールド長の設定最小値を取得します。</summary>
        public int LengthMin
        {
            get
            {
                // The lower bound is always 1.
                return 1;
            }
        }

        /// <summary>フィールド長の設定最大値を取得します。</summary>
        public int LengthMax
        {
            get
            {
                // The upper bound is the device's DataLengthMax. Without a parent or a device it
                // falls back to LengthMin, so the allowed range becomes 1 to 1.
                PrinterInfos.InputDeviceInfo inputDeviceInfo = (this.mParent == null) ?
                    null : this.mParent.InputDeviceInfo;
                int value = (inputDeviceInfo == null) ?
                    this.LengthMin : inputDeviceInfo.PresetTableInfo.DataLengthMax;

                return value;
            }
        }

        /// <summary>入力桁チェックタイプを取得または設定します。</summary>
        [PropertyDisplay.LocalizedDisplayName("DisplayNamePresetTableDefinitionInputLengthCheck")]
        public Files.InputLengthCheckTypes InputLengthCheck
        {
            // Reads and writes straight through the file definition with no validation. The dirty
            // flag is raised only on a real change.
            get { return mFileDefinition.InputLengthCheck; }
            set
            {
                if (mFileDefinition.InputLengthCheck != value)
                {
                    mFileDefinition.InputLengthCheck = value;
                    mIsChanged = true;
                }
            }
        }
        /// <summary>入力文字チェックタイプを取得または設定します。</summary>
        [PropertyDisplay.LocalizedDisplayName("DisplayNamePresetTableDefinitionInputCharCheck")]
        public Files.InputCharCheckTypes InputCharCheck
        {
            // Like InputLengthCheck, this passes through to the file definition and flags only
            // actual changes.
            get { return mFileDefinition.InputCharCheck; }
            set
            {
                if (mFileDefinition.InputCharCheck != value)
                {
                    mFileDefinition.InputCharCheck = value;
                    mIsChanged = true;
                }
            }
        }

        /// <summary>権限属性を取得または設定します。</summary>
        [PropertyDisplay.LocalizedDisplayName("DisplayNamePresetTableDefinitionGrantAttribute")]
        public Files.GrantAttributeTypes GrantAttribute
        {
            get
            {
                // System columns always report no grant attribute; only DataSet columns read the
                // stored one.
                switch (mDefinitionType)
                {
                    case PresetTableDefinitionTypes.DataSet:
                        return mFileDefinition.GrantAttribute;

                    default:
                        return Files.GrantAttributeTypes.None;
                }
            }
            set
            {
                if (mFileDefinition.GrantAttribute != value)
                {
                    // The validator compares the new attribute against the other definitions for
                    // duplicates. If it throws, nothing is stored.
                    PropertyInputCheck.CheckDuplicationPresetTableDefinitionGrantAttribute(value, this);

                    mFileDefinition.GrantAttribute = value;
                    mIsChanged = true;
                }
            }
        }


        /// <summary>権限属性詳細設定情報を取得または設定します。</summary>
        [PropertyDisplay.LocalizedDisplayName("DisplayNamePresetTableDefinitionGrantAttributeDetail")]
        public PresetTableGrantAttributeDetailSettings PresetTableGrantAttributeDetailSettings
        {
            get
            {
                switch (mDefinitionType)
                {
                    case PresetTableDefinitionTypes.DataSet:
                        // Detail settings live on the parent table, not on the column, so every
                        // DataSet column returns the same object and system columns get null.
                        return this.mParent.PresetTableGrantAttributeDetailSettings;

                    default:
                        return null;
                }
            }
            set
            {
                //プロジェクト設定と同じプロパティを変更する
                if (this.mParent.PresetTableGrantAttributeDetailSettings != value)
                {
                    // Writing here replaces the table-wide settings, which affects every column
                    // that reads them.
                    this.mParent.PresetTableGrantAttributeDetailSettings = value;
                    this.mIsChanged = true;
                }
            }
        }

        /// <summary>上書き禁止かを表す値を取得または設定します。</summary>
        [PropertyDisplay.LocalizedDisplayName("DisplayNamePresetTableDefinitionIsNotWriteble")]
        public bool IsNotWriteble
        {
            get
            {
                switch (mDefinitionType)
                {
                    case PresetTableDefinitionTypes.DataSet:
                        // System columns always report that they are writable.
                        return this.mFileDefinition.IsNotWriteble;

                    default:
                        return false;
                }
            }
            set
            {
                if (mFileDefinition.IsNotWriteble != value)
                {
                    this.mFileDefinition.IsNotWriteble = value;
                    this.mIsChanged = true;
                }
            }
        }

        /// <summary>有効かどうかを取得します。</summary>
        public bool IsAvailable
        {
            get
            {
                bool ret = false;

                // True exactly when the file definition has a non-empty name, so a user column
                // with an empty name counts as unavailable.
                if (!ret && !string.IsNullOrEmpty(this.mFileDefinition.Name))
                {
                    ret = true;
                }

                return ret;
            }
        }

        /// <summary>プロジェクト情報ファイルの更新要否を取得または設定します。</summary>
        public bool IsChanged
        {
            get { return mIsChanged; }
            set { mIsChanged = value; }
        }

        #endregion

        /// <summary>文字列表現を取得します。</summary>
        public override string ToString()
        {
            string definitionTypeName;
            if (this.DefinitionType == PresetTableDefinitionTypes.DataSet)
            {
                // User columns show their position, such as "[2]" for the second user column.
                definitionTypeName = "[" + this.No + "]";
            }
            else
            {
                // System columns show their localized caption in brackets.
                definitionTypeName = "[" + this.DisplayName + "]";
            }

            string str = Language.ObjectStrings.PresetTableDefinition + " " + definitionTypeName;
            return str;
        }

        #region 入力値チェック

        /// <summary>ヘッダ名の入力チェックを行います。</summary>
        public void ValidateName()
        {
            PropertyDescriptor prop = TypeDescriptorUtility.GetProperty(this, "Name", false);
            // Re-runs the check used by the Name setter against the current value, which lets a
            // stored definition be validated without assigning it.
            PropertyInputCheck.CheckInputPresetTableDefinitionName(this.Name, this, prop);
        }

        /// <summary>桁数の入力チェックを行います。</summary>
        public void ValidateLength()
        {
            PropertyDescriptor prop = TypeDescriptorUtility.GetProperty(this, "Length", false);
            // Checks the computed Length, so system columns are checked against their
            // device-derived length.
            PropertyInputCheck.CheckInputPresetTableDefinitionLength(this.Length, this, prop);
        }

        /// <summary>データ取得元の入力チェックを行います。</summary>
        public void ValidateDataSetField(LayoutItemField field)
        {
            switch (mDefinitionType)
            {
                case PresetTableDefinitionTypes.DataSet:
                    //テーブル取得が指定されている場合、入力文字チェックを「数字のみ」であること
                    if (field.TableConversion && this.InputCharCheck != Files.InputCharCheckTypes.Numeric)
                    {
                        Layout layout = (field.LayoutFinder == null) ? null : field.LayoutFinder.Layout;
                        Projects.ProjectPresetLayout presetLayout = (field.ProjectFinder == null || layout == null) ?
                            null : field.ProjectFinder.GetProjectPresetLayout(layout);
                        string presetLayoutString = (presetLayout == null) ? string.Empty : presetLayout.ToString();

                        //入力文字チェックのタイプを取得
                        Type enumType = typeof(Files.InputCharCheckTypes);
                        TypeConverter converter = TypeDescriptor.GetConverter(enumType);
                        string charCheckTypeString = converter.ConvertToString(Files.InputCharCheckTypes.Numeric);

                        string message = string.Format(Language.ErrorMessage.PresetTableDefinitionInputCharCheckForTableConversionError,
                            presetLayoutString, charCheckTypeString);
                        throw new InvalidOperationException(message);
                    }
                    break;

                // System columns accept any field.
                default:
                    //システム定義の場合は未処理のこと
                    break;
            }
        }

        /// <summary>入力値のチェックを行います。</summary>
        public void ValidateInputValue(string value)
        {
            PrinterInfos.PrinterInfo printerInfo = this.PrinterInfo;

            switch (mDefinitionType)
            {
                case PresetTableDefinitionTypes.DeliveryAvailability:
                    PropertyInputCheck.CheckInputPresetTableDeliveryAvailability(value,
                        this.InputDeviceInfo, this.DisplayName);
                    break;

                case PresetTableDefinitionTypes.PresetNo:
                    int presetNoValue;
                    try
                    {
                        // Text that cannot be parsed, including null or out-of-range numbers,
                        // becomes 0. The range check then reports it with its usual message
                        // instead of a parse exception escaping.
                        presetNoValue = int.Parse(value, CultureInfo.InvariantCulture);
                    }
                    catch
                    {
                        presetNoValue = 0;
                    }
                    PropertyInputCheck.CheckInputPresetTableDataNo(presetNoValue, this.InputDeviceInfo, this.DisplayName);
                    break;

                case PresetTableDefinitionTypes.PresetName:
                    PropertyInputCheck.CheckInputPresetName(value, this.PrinterInfo, this.InputDeviceInfo, this.DisplayName);
                    break;

                case PresetTableDefinitionTypes.SearchName:
                    PropertyInputCheck.CheckInputSearchName(value, this.PrinterInfo, this.InputDeviceInfo, this.DisplayName);
                    break;

                case PresetTableDefinitionTypes.CategoryLarge:
                case PresetTableDefinitionTypes.CategoryMiddle:
                case PresetTableDefinitionTypes.CategorySmall:
                    PropertyInputCheck.CheckInputCategoryName(value, this.PrinterInfo, this.InputDeviceInfo, this.DisplayName);
                    break;

                case PresetTableDefinitionTypes.DeliveryDestination:
                    this.CheckInputPresetDeliveryDestinationStringFormat(value, this.InputDeviceInfo, this.DisplayName);
                    break;
                case PresetTableDefinitionTypes.LayoutNo:
                    // If the parent, its project finder or its project is missing, the column is
                    // treated as single-layout and the value must parse as a layout number.
                    var selectMultpleLayoutValue = false;
                    if (this.mParent != null &&
                        this.mParent.ProjectFinder != null &&
                        this.mParent.ProjectFinder.Project != null)
                    {
                        selectMultpleLayoutValue = this.mParent.ProjectFinder.Project.SelectMultipleLayoutValue;
                    }

                    if (selectMultpleLayoutValue)
                    {
                        // In multiple-layout mode the value is a "first|rest" string, checked by
                        // CheckInputPresetMultiLayoutStringFormat.
                        this.CheckInputPresetMultiLayoutStringFormat(value);
                    }
                    else
                    {
                        int layoutNoValue;
                        try
                        {
                            layoutNoValue = int.Parse(value, CultureInfo.InvariantCulture);
                        }
                        catch
                        {
                            layoutNoValue = 0;
                        }
                        PropertyInputCheck.CheckInputPresetLayoutNo(layoutNoValue, this.InputDeviceInfo, this.DisplayName);
                    }
                    break;
                case PresetTableDefinitionTypes.ContainerMaster:
                    int containerMasterRegNo;
                    try
                    {
                        // As with the other numeric fields, unparsable text falls back to 0 before
                        // the registration-number check runs.
                        containerMasterRegNo = int.Parse(value, CultureInfo.InvariantCulture);
                    }
                    catch
                    {
                        containerMasterRegNo = 0;
                    }
                    PropertyInputCheck.CheckContainMasterRegNo(containerMasterRegNo, this.InputDeviceInfo, this.DisplayName);
                    break;
                case PresetTableDefinitionTypes.DataSet:
                    // Passes this column itself, so the validator can apply the column's own
                    // length and character checks.
                    PropertyInputCheck.CheckInputPresetTableDataSet(value, this);
                    break;


                case PresetTableDefinitionTypes.DeliveryStartDate:
                case PresetTableDefinitionTypes.DeliveryEndDate:
                // Start and end dates are not checked here because they need the other end's
                // value. Use ValidateDateInputValue for them.
                default:
                    //未設定
                    break;
            }
        }

        /// <summary>入力値のチェックを行います。</summary>
        public void ValidateDateInputValue(string targetvalue, string compreValue)
        {
            // Only the two delivery date types are checked. compreValue carries the other end of
            // the range for comparison, and every other type returns without a check.
            switch (mDefinitionType)
            {
                case PresetTableDefinitionTypes.DeliveryStartDate:
                    PropertyInputCheck.CheckInputPresetTableDeliveryStartDate(targetvalue, compreValue, this.InputDeviceInfo, this.DisplayName);
                    break;
                case PresetTableDefinitionTypes.DeliveryEndDate:
                    PropertyInputCheck.CheckInputPresetTableDeliveryEndDate(targetvalue, compreValue, this.InputDeviceInfo, this.DisplayName);
                    break;
            }
        }


        /// <summary>
        /// Examples: "3|1,2" passes, "-|x" passes because a first part of "-" ends the check, and
        /// "3|*" passes. "3", "1|2|3", "a|1" and "3|1,,2" all throw through throwFormatError.
        /// </summary>
        private void CheckInputPresetMultiLayoutStringFormat(String test)
        {
            //書式は「前半|後半」
            //前半が「-」ならチェック無し、それ以外は数値であること
            //後半が「*」ならチェック無し、それ以外は,区切りの数値であること

            var testArray = test.Split('|');
            if (2 != testArray.Length)
            {
                throwFormatError(DisplayName);
                return;
            }

            if (string.Equals(testArray[0], "-"))
            {
                //何もチェック無し
                return;
            }

            //前半は、数字変換可能であること
            try { Int32.Parse(testArray[0], CultureInfo.InvariantCulture); }
            catch { throwFormatError(DisplayName); }

            if (string.Equals(testArray[1], "*"))
            {
                //何もチェック無し
                return;
            }

            //後半は、,で区切られて、数字変換可能であること
            var testArray2 = testArray[1].Split(',');
            foreach (var item in testArray2)
            {
                try { Int32.Parse(item, CultureInfo.InvariantCulture); }
                catch { throwFormatError(DisplayName); }
            }
        }

        /// <summary>
        /// Strips leading spaces from the display name before formatting it into the message, then
        /// throws ArgumentException. Callers' control flow therefore ends at the first failing
        /// part.
        /// </summary>
        private void throwFormatError(string parameterName)
        {
            var paramName = parameterName.TrimStart(' ');

            var message = string.Format(CultureInfo.InvariantCulture, Language.ErrorMessage.InputOtherThanSpecifiedValueError, paramName);
            throw new ArgumentException(message);
        }

        private void CheckInputPresetDeliveryDestinationStringFormat(String deliveryDestinationString,
            DalleTro.PrinterInfos.InputDeviceInfo inputDeviceInfo, string parameterName)
        {
            // Null or empty input is accepted without any check.
            if (!String.IsNullOrEmpty(deliveryDestinationString))
            {
                //カンマ区切りで分割する
                var deliveryPresetNoList = deliveryDestinationString.Split(',');
                int presetNo;

                // inputDeviceInfo must be non-null at this point, because TableInfo is read first.
                // The digit count starts from the device table and is replaced by the
                // RecordNoDigit of the StringTable that GetTable returns for the constant code,
                // when there is one.
                var recordNoDigit = inputDeviceInfo.TableInfo.RecordNoDigit;
                const int logicalDeviceCodeStringTable = 90;
                if (Parent != null && Parent.ProjectFinder != null)
                {
                    var logicalDeviceCodeStringTableData = Parent.ProjectFinder.GetTable(logicalDeviceCodeStringTable);
                    var stringTable = logicalDeviceCodeStringTableData as Elements.StringTable;
                    if (stringTable != null)
                    {
                        recordNoDigit = stringTable.RecordNoDigit;
                    }
                }

                //複数の配送先が入力されている
                if (1 < deliveryPresetNoList.Length)
                {
                    // Each comma-separated entry goes through ParseSquareBracketSplit. An entry
                    // that fails to parse becomes 0, so the validator reports it.
                    foreach (var presetNoString in deliveryPresetNoList)
                    {
                        //数字変換出来ない場合は便宜上0で比較する
                        try { presetNo = PresetTableDataEntryHelper.ParseSquareBracketSplit(presetNoString); }
                        catch { presetNo = 0; }

                        //配送先の登録フォーマットが正しいか
                        PropertyInputCheck.CheckInputPresetTableDeliveryDistination(presetNo, inputDeviceInfo, parameterName, recordNoDigit);
                    }
                    return;
                }

                //数字変換出来ない場合は便宜上0で比較する
                var deliveryDestinationValue = deliveryPresetNoList[0];
                // A single entry takes the same parse-or-0 path as one loop item.
                try { presetNo = PresetTableDataEntryHelper.ParseSquareBracketSplit(deliveryDestinationValue); }
                catch { presetNo = 0; }

                PropertyInputCheck.CheckInputPresetTableDeliveryDistination(presetNo, inputDeviceInfo, parameterName, recordNoDigit);
            }
        }


        #endregion

        #region プリセットテーブル定義ファイルとの相互変換

        /// <summary>このインスタンスの定義を、指定されたファイルに追加します。</summary>
        public void SetPresetTableFile(DalleTro.Files.PresetTableFile presetTableFile)
        {
            // Adds the live file definition reference, which is null for system columns built from
            // a type alone. Later edits here therefore also change what the file holds.
            presetTableFile.Definitions.Add(mFileDefinition);
        }

        /// <summary>このインスタンスのシステム定義を、指定されたファイルに追加します。</summary>
        public void SetPresetTableSystemDefinitionImporExportFile
            (DalleTro.Files.PresetTableDefinitionImportExportFile presetTableDefinitionImporExportFile, bool isMultipleLayout)
        {
            // Builds a new snapshot from DisplayName and the computed Length, then sets checks per
            // type. PresetNo, and LayoutNo outside multiple-layout mode, get Numeric with
            // NoZeroInput; categories require input; everything else gets DontCare.
            Files.PresetTableFileDefinition definition = new Files.PresetTableFileDefinition();
            definition.Name = this.DisplayName;
            definition.Length = this.Length;
            switch (mDefinitionType)
            {
                case PresetTableDefinitionTypes.DeliveryAvailability:
                    definition.InputCharCheck = Files.InputCharCheckTypes.DontCare;
                    definition.InputLengthCheck = Files.InputLengthCheckTypes.DontCare;
                    break;
                case PresetTableDefinitionTypes.PresetNo:
                    definition.InputCharCheck = Files.InputCharCheckTypes.Numeric;
                    definition.InputLengthCheck = Files.InputLengthCheckTypes.NoZeroInput;
                    break;
                case PresetTableDefinitionTypes.LayoutNo:
                    if (isMultipleLayout)
                    {
                        definition.InputCharCheck = Files.InputCharCheckTypes.DontCare;
                        definition.InputLengthCheck = Files.InputLengthCheckTypes.DontCare;
                    }
                    else
                    {
                        definition.InputCharCheck = Files.InputCharCheckTypes.Numeric;
                        definition.InputLengthCheck = Files.InputLengthCheckTypes.NoZeroInput;
                    }
                    break;

                case PresetTableDefinitionTypes.CategoryLarge:
                case PresetTableDefinitionTypes.CategoryMiddle:
                case PresetTableDefinitionTypes.CategorySmall:
                    definition.InputCharCheck = Files.InputCharCheckTypes.DontCare;
                    definition.InputLengthCheck = Files.InputLengthCheckTypes.InputRequired;
                    break;

                case PresetTableDefinitionTypes.DeliveryStartDate:
                case PresetTableDefinitionTypes.DeliveryEndDate:
                    definition.InputCharCheck = Files.InputCharCheckTypes.DontCare;
                    definition.InputLengthCheck = Files.InputLengthCheckTypes.DontCare;
                    break;

                default:
                    definition.InputCharCheck = Files.InputCharCheckTypes.DontCare;
                    definition.InputLengthCheck = Files.InputLengthCheckTypes.DontCare;
                    break;
            }
            definition.IsNotWriteble = this.IsNotWriteble; //このタイミングで設定反映しないとfalseのままになります

            presetTableDefinitionImporExportFile.SystemDefinitions.Add(definition);
        }

        /// <summary>このインスタンスのユーザー定義を、指定されたファイルに追加します。</summary>
        public void SetPresetTableUserDefinitionImporExportFile(DalleTro.Files.PresetTableDefinitionImportExportFile presetTableDefinitionImporExportFile)
        {
            // Like SetPresetTableFile, this adds the live reference rather than a copy.
            presetTableDefinitionImporExportFile.UserDefinitions.Add(this.mFileDefinition);
        }

        #endregion
    }
}
