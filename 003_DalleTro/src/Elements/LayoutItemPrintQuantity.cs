/*
 * Models the layout field that carries the print quantity: a numeric special field with a fixed
 * name, whose stored settings live in the LayoutFileItemPrintQuantity held in mLayoutFileItem.
 * Much of its behaviour depends on the format's EnablePrintQuantityEditMenu flag. When that flag
 * is off, the data type is forced to Input, the field cannot be set from the device, range
 * checking is disabled and the printer's PrintSheetMax sets the ceiling. MinValue and MaxValue
 * fall back to a referenced print-quantity field or to fixed bounds, and the CheckRange and
 * InputLimit properties combine those values with Text and the digit count from Length. Setters
 * write stored values between StartTransaction and CommitTransaction, and editing and error
 * drawing are handed to EditPrintQuantity.
 */
using System;
using System.Globalization;
using System.ComponentModel;
using System.Collections.Generic;

using DalleTro.Files;
using DalleTro.Edit;
using DalleTro.Finder;
using DalleTro.Language;
using DalleTro.Undo;
using DalleTro.PrinterInfos;
using DalleTro.PropertyDisplay;

namespace DalleTro.Elements
{
	/// <summary>
	/// レイアウトアイテム設定（印刷部数取得項目）
	/// </summary>
	[Serializable]
	public class LayoutItemPrintQuantity : LayoutItemSpecialField
	{
		#region  変数定義                                                  

        //
        //--- 定数
        //    

        /// <summary>
        /// NameGuid
        /// </summary>
        public const string NameGuid = "{F594D2A4-0F0A-4e8e-9A98-1436C8A0810C}";

        /// <summary>
        /// 印刷部数分離のデフォルト表示名称
        /// </summary>
        public static string DisplayNamePrintQuantity = DisplayString.DisplayNameSpecialFieldNamePrintQuantity;

        #endregion
        //**********************************************************************
        #region  メソッド定義                                                 

        //
        //--- コンストラクタ
        //    
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="layoutFinder"></param>
        public LayoutItemPrintQuantity(LayoutItemFinder layoutFinder) : base(layoutFinder) { }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="fileItemQuantity"></param>
        /// <param name="layoutFinder"></param>
        public LayoutItemPrintQuantity(LayoutFileItemPrintQuantity fileItemQuantity,
                               LayoutItemFinder layoutFinder) : base(fileItemQuantity,
                                                                     layoutFinder) { }


        /// <summary>
        /// CreateLayoutFileItem
        /// </summary>
        /// <returns></returns>
        protected override LayoutFileItem CreateLayoutFileItem()
        {
            // Every cast of mLayoutFileItem to LayoutFileItemPrintQuantity in this class relies on
            // the file item having this type, whether it is made here or passed to the second
            // constructor.
            return new LayoutFileItemPrintQuantity();
        }
        
        /// <summary>
        /// 指定された項目が参照フィールドとして有効かどうか
        /// </summary>
        /// <param name="referenceField"></param>
        /// <param name="fieldReferenceType"></param>
        /// <param name="allFields"></param>
        /// <returns></returns>
        public override ReferenceFieldAllowedTypes IsAllowedReferenceField(LayoutItemField referenceField,
                                                                            FieldReferenceTypes fieldReferenceType,
                                                                            IList<LayoutItemField> allFields)
        {
            // 基本クラス判定
            ReferenceFieldAllowedTypes allowed = base.IsAllowedReferenceField(referenceField, fieldReferenceType, allFields);
            // Only a verdict the base class already allows is narrowed further; any other base
            // verdict passes through unchanged.
            if (allowed == ReferenceFieldAllowedTypes.Allowed)
            {
                // For Join and Reference, a text item may be referenced, and a table input only
                // when its parent is a text item, otherwise RequiredItemAlone; every other
                // reference type is refused.
                switch (fieldReferenceType)
                { 
                    case FieldReferenceTypes.Join:
                    case FieldReferenceTypes.Reference:
                        if (referenceField is LayoutItemText)
                        {
                            allowed = ReferenceFieldAllowedTypes.Allowed;
                        }
                        else if (referenceField is LayoutItemTableInput)
                        {
                            LayoutItemTableInput item = referenceField as LayoutItemTableInput;
                            // Example: a table input nested under a text item is Allowed, while
                            // one with any other parent yields RequiredItemAlone.
                            allowed = (item.Parent is LayoutItemText) ? ReferenceFieldAllowedTypes.Allowed : 
                                                                        ReferenceFieldAllowedTypes.RequiredItemAlone;
                        }
                        else
						{
                            // その他は参照不可
                            allowed = ReferenceFieldAllowedTypes.NotAllowed;
                        }
                        break;

                    default:
						allowed = ReferenceFieldAllowedTypes.NotAllowed;
						break;
				}
            }

            // Runs after the switch so a binary data field is refused even when the checks above
            // allowed it.
            if ((allowed == ReferenceFieldAllowedTypes.Allowed) && (referenceField is LayoutItemBinaryData))
            {
                // バイナリデータの場合は許可しない
                allowed = ReferenceFieldAllowedTypes.NotAllowed;
            }

            return allowed;
        }
        #endregion
        //**********************************************************************
        #region  プロパティ定義                                                

        /// <summary>
        /// 項目名
        /// </summary>
        public override string DefaultName
        {
            get
            {
                // The ?. lets a missing ProjectFinder fall through to the localized default, as
                // does a null or empty project name.
                string name = ProjectFinder?.PrintQuantityName;
                if (string.IsNullOrEmpty(name))
                {
                    name = DisplayNamePrintQuantity;
                }

                return name;
            }
        }

        /// <summary>
        /// 項目名
        /// </summary>
        public override string SpecialName
        {
            get
            {
                return NameGuid;
            }
        }

        /// <summary>
        /// 印刷部数分離専用フィールド名 ※binding用
        /// </summary>
        [Browsable(false)]
        public override string Name
        {
            get
            {
                // The setter discards any value, so the name always follows DefaultName, prefixed
                // by one space; GetPrintQuantityReferenceField compares names against Name
                // exactly.
                return " " + DefaultName;
            }
            set
            {
            }
        }

        /// <summary>
        /// フィールド長可変フラグ（shown in field list dialog box）
        /// </summary>
        [Browsable(false)]
        public override bool VariableLength
        {
            // Always reports a fixed length, so CheckRangeMinValueMax and CheckRangeMaxValueMin
            // take their Length-based branches for this class.
            get
            {
                return false;
            }
            set
            {
                // nop
            }
        }

        /// <summary>
        /// フィールド長（shown in field list dialog box）
        /// </summary>
        [Browsable(false)]
        public override int Length
        {
            get
            {
                // The length is the digit count of the largest allowed quantity. Example: with the
                // edit menu off and PrintSheetMax 999, "999" gives 3; with it on,
                // CheckRangeMaxValueMax is 9999, giving 4; with no printer info it is 0.
                int l;
                PrinterInfo info = PrinterInfo;
                if (info == null)
                {
                    l= 0;
                }
                else if (!ProjectFinder.InputDeviceInfo.FormatInfo.EnablePrintQuantityEditMenu)
                {
                    // InvariantCulture keeps the digit count free of culture-specific formatting.
                    var maxValueString = info.OperationInfo.PrintSheetMax.ToString(CultureInfo.InvariantCulture);
                    l = maxValueString.Length;
                }
                else
                {
                    l = decimal.ToInt32(CheckRangeMaxValueMax).ToString().Length;
                }
                return l;

            }
            set
            {
                // nop
            }
        }

		/// <summary>
		/// フィールドのデータ型
		/// </summary>
		[Browsable(false)]
        public override DalleTro.Files.DataTypes DataType
        {
            get
            {
			    // MiNT6115時点: [設定] - [数量設定] ⇒ [印刷部数取得項目を使用する] ⇒ [部数欄のみを強制的に上書き表示する。] 設定の場合、部数欄は変更不可
                if (!ProjectFinder.InputDeviceInfo.FormatInfo.EnablePrintQuantityEditMenu)
                {
                    return DalleTro.Files.DataTypes.Input;
                }
                else
                {
                    return base.DataType;
                }
            }
            // Writes through to the base even while the getter forces Input, so the stored type is
            // kept and returned again once EnablePrintQuantityEditMenu is on.
            set
            {
                base.DataType = value;
            }
        }

		/// <summary>
		/// 入力デバイスで設定できる場合はTrue
		/// ※リストビュー DataSet用
		/// </summary>
		[Browsable(false)]
        public override bool DataSet
        {
            get
            {
			    // MiNT6115時点: [設定] - [数量設定] ⇒ [印刷部数取得項目を使用する] ⇒ [部数欄のみを強制的に上書き表示する。] 設定の場合、部数欄は変更不可
                if (!ProjectFinder.InputDeviceInfo.FormatInfo.EnablePrintQuantityEditMenu)
                {
                    return false;
                }
                else
                {
                    return base.DataSet;
                }
            }
            // As with DataType, the stored flag survives while the getter reports false and takes
            // effect again once the edit menu flag is on.
            set
            {
                base.DataSet = value;
            }
        }

		/// <summary>
		/// IsInputFieldItem
		/// </summary>
		public override bool IsInputFieldItem
		{
			get
			{
                // Checked in this order: being referred to by another field, then a device command
                // that needs the print quantity, then the layout's input items; the first match
                // returns true.
                if (IsReferredTo)
                    return true;

                var be = InputDeviceInfo;
                if (be != null && (be.ExtendedCommandInfo.IsNecessaryPrintQuantity || be.ExtendedCommandInfo.IsNecessaryPrintQuantityValueCommand))
                {
                    return true;
                }

                if (IsInputItem)
                {
                    // A missing LayoutFinder or input item list yields an empty list, so the scan
                    // finds nothing.
                    IList<object> list = LayoutFinder?.InputItems ?? new List<object>();
                    for (int i = 0; i < list.Count - 1; ++i)
                    {
                        object n = list[i];
                        if (n is LayoutInputItem && ((LayoutInputItem)n).IsInputField(this))
                        {
                            return true;
                        }
                    }
                }

                return false;
			}
		}

		/// <summary>
		/// IsAllowDisplay
		/// </summary>
		public override bool IsAllowDisplay
		{
			get
			{
				return true;
			}
		}

		/// <summary>
		/// IsAllowPrintHistory
		/// </summary>
		public override bool IsAllowPrintHistory
		{
			get
			{
				return false;
			}
		}

		/// <summary>
		/// IsAllowConditionTable
		/// </summary>
		public override bool IsAllowConditionTable
		{
			get
			{
				return true;
			}
		}

		/// <summary>
		/// フィールドタイプを取得する
		/// </summary>
        public override FieldTypes FieldType
		{
			get
			{
				// The field reports Quantity only while IsInputFieldItem finds something using it
				// as input.
				return (IsInputFieldItem ? FieldTypes.Quantity : FieldTypes.None);
			}
		}

		/// <summary>
		/// IsValidDumpInputDefaultValue
		/// </summary>
        public override bool IsValidDumpInputDefaultValue
        {
            get
            {
                return false;
            }
        }

		/// <summary>
		/// InputCharCheckType
		/// </summary>
        [Browsable(false)]
        public override InputCharCheckTypes InputCharCheckType
        {
            get
            {
                // The setter is a no-op, so the check type cannot leave Numeric.
                return InputCharCheckTypes.Numeric;
            }
            set
            {
                // nop
            }
        }

		/// <summary>
		/// 印刷部数入力ON/OFF
		/// </summary>
        public bool InputPrintQuantity
        {
            get
            {
                return true;
            }
        }

		/// <summary>
		/// 説明（常時）／データ最大長
		/// </summary>
		[Browsable(false)]
		public override string Text
		{
			get
			{
                // The getter can write. If the stored text is empty and the edit menu is off, "1"
                // is set directly on the file item, outside any transaction, so reading Text can
                // change stored state.
                var param = (LayoutFileItemPrintQuantity)mLayoutFileItem;
                if (param.Text.Equals("") && !ProjectFinder.InputDeviceInfo.FormatInfo.EnablePrintQuantityEditMenu)
                {
                    param.Text = "1";
                }

				return param.Text;
			}
            set
            {
                var param = (LayoutFileItemPrintQuantity)mLayoutFileItem;
                var trans = StartTransaction();
                try
                {
                    // Only text that int.TryParse accepts is stored; anything else clears it.
                    // Example: "12" is kept, while "abc", "1.5" or a number beyond int range
                    // becomes an empty string.
                    int iValue = 0;
                    if (int.TryParse(value, out iValue))
                    {
                        SetFieldValue(trans, param, "Text", value.ToString());
                    }
                    else
                    {
                        SetFieldValue(trans, param, "Text", String.Empty);
                    }
                }
                finally
                {
                    // The commit in finally closes the transaction even when SetFieldValue throws.
                    CommitTransaction(trans);
                }
            }
		}

		/// <summary>
		/// 印刷部数分離モード Page 固定
		/// </summary>
        public PrintModes PrintMode
		{
			get
			{
                return PrintModes.Page;
            }
        }

		/// <summary>
		/// 指定したmodeによる印刷用項目編集かどうか
		/// </summary>
		/// <param name="mode"></param>
		/// <returns></returns>
		public override bool IsPrintableItem(EditMode mode)
		{
            return true;
		}

		/// <summary>
		/// GetPreEditField
		/// </summary>
		/// <param name="mode"></param>
		/// <returns></returns>
		public override EditField GetPreEditField(EditMode mode)
		{
			var editor = EditPrintQuantity.GetPreEditResult(this, mode);

			return editor;
		}

		/// <summary>
		/// 編集フィールドを取得する
		/// </summary>
		/// <param name="mode"></param>
		/// <returns></returns>
		public override EditField GetEditField(EditMode mode)
		{
			var editor = EditPrintQuantity.GetEditResult(this, mode);

			return editor;
		}

		/// <summary>
		/// 編集フィールドを取得する
		/// </summary>
		/// <param name="mode"></param>
		/// <returns></returns>
        public override EditField GetEditField(EditMode mode, int page)
        {
			// The page argument is not used; both overloads delegate to
			// EditPrintQuantity.GetEditResult with the same item and mode.
			var editor = EditPrintQuantity.GetEditResult(this, mode);

			return editor;
        }

        /// <summary>
        /// 数量範囲を有効とする
        /// </summary>
        [LocalizedCategory("DisplayNamePrintQuantityCategoryQuantity")]
        [LocalizedDisplayName("DisplayNameQuantityIsCheckRangeValue")]
        [DefaultValue(false)]
        public bool IsCheckRangeValue
        {
            get
            {
                // Reports false whenever IsEnabledCheckRangeValue is false, whatever the stored
                // flag holds, and that in turn switches off IsEnabledMinValue and
                // IsEnabledMaxValue.
                var filePrintQuantity = (LayoutFileItemPrintQuantity)mLayoutFileItem;
                bool val = false;
                if (IsEnabledCheckRangeValue)
                {
                    val = filePrintQuantity.IsCheckRangeValue;
                }
                return val;
            }
            set
            {
                var filePrintQuantity = (LayoutFileItemPrintQuantity)mLayoutFileItem;
                // The setter compares against the stored flag rather than the effective value, so
                // a change is still recorded while range checking is disabled; SetSize runs inside
                // the same transaction.
                bool orgVal = filePrintQuantity.IsCheckRangeValue;
                if (orgVal != value)
                {
                    LayoutUndoTransaction trans = StartTransaction();
                    try
                    {
                        SetFieldValue(trans, mLayoutFileItem, "IsCheckRangeValue", value);
                        SetSize();
                    }
                    finally
                    {
                        CommitTransaction(trans);
                    }
                }
            }
        }

        /// <summary>
        /// Range checking is available only with the edit menu on and a data type other than Text
        /// or Joined; Input and any other type allow it.
        /// </summary>
        [Browsable(false)]
        public bool IsEnabledCheckRangeValue
        {
            get
            {
                // MiNT6115時点: [設定] - [数量設定] ⇒ [印刷部数取得項目を使用する] ⇒ [部数欄のみを強制的に上書き表示する。] 設定の場合、部数欄は変更不可
                if (!ProjectFinder.InputDeviceInfo.FormatInfo.EnablePrintQuantityEditMenu)
                {
                    return false;
                }

                switch (DataType)
                {
                    case DataTypes.Input:
                        return true;

                    case DataTypes.Text:
                        return false;

                    case DataTypes.Joined:
                        return false;

                    default:
                        return true;
                }
            }
        }

        /// <summary>
        /// Returns the stored minimum directly, without the fallbacks MinValue applies when range
        /// checking is off.
        /// </summary>
        [Browsable(false)]
        public decimal MinValueForGui
        {
            get
            {
                var filePrintQuantity = (LayoutFileItemPrintQuantity)mLayoutFileItem;
                decimal val = filePrintQuantity.MinValue;
                return val;
            }
        }

        /// <summary>
		/// 下限値
		/// </summary>
		[LocalizedCategory("DisplayNamePrintQuantityCategoryQuantity")]
		[DefaultValue(typeof(decimal), "1")]
		[LocalizedDisplayName("DisplayNameQuantityMinValue")]
		public decimal MinValue
		{
            get
            {
                decimal val;
                var filePrintQuantity = (LayoutFileItemPrintQuantity)mLayoutFileItem;
                // When the stored minimum is not in effect, a referenced print-quantity field
                // lends its own MinValue, which can recurse along a chain of such references;
                // without one, CheckRangeMinValueMin, 1, is used.
                if (IsEnabledMinValue)
                {
                    val = filePrintQuantity.MinValue;
                }
                else
                {
                    LayoutItemPrintQuantity layoutDpendenceField = null;
                    LayoutItemField field = ReferenceField;
                    if (field is LayoutItemPrintQuantity)
                    {
                        layoutDpendenceField = (LayoutItemPrintQuantity)field;
                    }

                    if (layoutDpendenceField == null)
                    {
                        val = CheckRangeMinValueMin;
                    }
                    else
                    {
                        val = layoutDpendenceField.MinValue;
                    }
                }
                return val;
            }
            set
            {
                var filePrintQuantity = (LayoutFileItemPrintQuantity)mLayoutFileItem;
                decimal orgVal = filePrintQuantity.MinValue;
                // The change test uses the incoming value before clamping, so setting 0 over a
                // stored 1 still opens a transaction and writes 1.
                if (orgVal != value)
                {
                    LayoutUndoTransaction trans = StartTransaction();
                    try
                    {
                        PropertyDescriptor propVal = TypeDescriptorUtility.GetProperty(this, "MinValue", false);
                        // Values of zero or below are raised to 1. Example: -5 is stored as 1.
                        if (value <= 0)
                            value = 1;
                        SetFieldValue(trans, mLayoutFileItem, "MinValue", value);
                        SetSize();
                    }
                    finally
                    {
                        CommitTransaction(trans);
                    }
                }
            }
		}

        /// <summary>
        /// Same data type rule as IsEnabledCheckRangeValue, gated on the effective
        /// IsCheckRangeValue, which already covers the edit menu flag.
        /// </summary>
        [Browsable(false)]
        public bool IsEnabledMinValue
        {
            get
            {
                if (!IsCheckRangeValue)
                {
                    return false;
                }

                switch (DataType)
                {
                    case DataTypes.Input:
                        return true;

                    case DataTypes.Text:
                        return false;

                    case DataTypes.Joined:
                        return false;

                    default:
                        return true;
                }
            }
        }

        [Browsable(false)]
        public decimal CheckRangeMinValueMax
        {
            get
            {
                decimal maxValue, maxMaxValue;
				var dataType = DataType;
                // For Text or Input the parsed Text caps the minimum's upper bound; int.Parse
                // throws on empty or non-integer text, and the catch substitutes
                // CheckRangeMaxValueMax.
                if (dataType == DataTypes.Text || dataType == DataTypes.Input)
                {
                    try
                    {
                        maxValue = int.Parse(Text);
                    }
                    catch
                    {
                        maxValue = CheckRangeMaxValueMax;
                    }

                    if (VariableLength)
                    {
                        maxMaxValue = decimal.MaxValue;
                    }
                    else
                    {
                        // A run of Length nines is the largest number that fits. Example: Length 4
                        // gives 9999.
                        string strNumbers = new string('9', Length);
                        maxMaxValue = decimal.Parse(strNumbers, CultureInfo.InvariantCulture);
                    }
                }
                else
                {
                    maxValue = CheckRangeMaxValueMax;
                    maxMaxValue = decimal.MaxValue;
                }

                // Example: Text "50", MaxValue 9999, Length 4: floor(min(9999, 50)) = 50, then
                // min(50, 9999) = 50. MaxValue itself may come from a referenced field or
                // CheckRangeMaxValueMax.
                decimal calculatedMaxValue = Math.Floor(Math.Min(MaxValue, maxValue));
                calculatedMaxValue = Math.Min(calculatedMaxValue, maxMaxValue);
                return calculatedMaxValue;
            }
        }

        /// <summary>
        /// Fixed lower bound of 1, used as the MinValue fallback and matching the value the
        /// MinValue setter raises zero or less to.
        /// </summary>
        [Browsable(false)]
        public decimal CheckRangeMinValueMin
        {
            get
            {
                return 1;
            }
        }

        /// <summary>
		/// 上限値
		/// </summary>
		[LocalizedCategory("DisplayNamePrintQuantityCategoryQuantity")]
		[DefaultValue(typeof(decimal), "9999")]
		[LocalizedDisplayName("DisplayNameQuantityMaxValue")]
        public decimal MaxValue
		{
            get
            {
                decimal val;
                var filePrintQuantity = (LayoutFileItemPrintQuantity)mLayoutFileItem;
                // When the stored maximum is not in effect, a referenced print-quantity field's
                // MaxValue is used, otherwise CheckRangeMaxValueMax.
                if (IsEnabledMaxValue)
                {
                    val = filePrintQuantity.MaxValue;
                }
                else
                {
                    LayoutItemPrintQuantity layoutDpendenceField = null;
                    LayoutItemField field = ReferenceField;
                    if (field is LayoutItemPrintQuantity)
                    {
                        layoutDpendenceField = (LayoutItemPrintQuantity)field;
                    }

                    if (layoutDpendenceField == null)
                    {
                        val = CheckRangeMaxValueMax;
                    }
                    else
                    {
                        val = layoutDpendenceField.MaxValue;
                    }
                }
                return val;
            }
            set
            {
                var filePrintQuantity = (LayoutFileItemPrintQuantity)mLayoutFileItem;
                decimal orgVal = filePrintQuantity.MaxValue;
                if (orgVal != value)
                {
                    LayoutUndoTransaction trans = StartTransaction();
                    try
                    {
                        PropertyDescriptor propVal = TypeDescriptorUtility.GetProperty(this, "MaxValue", false);
                        // Unlike MinValue, any value is stored without clamping, and SetSize runs
                        // inside the same transaction.
                        SetFieldValue(trans, mLayoutFileItem, "MaxValue", value);
                        SetSize();
                    }
                    finally
                    {
                        CommitTransaction(trans);
                    }
                }
            }
		}

        /// <summary>
        /// Returns the stored maximum directly, without the fallbacks MaxValue applies.
        /// </summary>
        [Browsable(false)]
        public decimal MaxValueForGui
        {
            get
            {
                var filePrintQuantity = (LayoutFileItemPrintQuantity)mLayoutFileItem;
                decimal val = filePrintQuantity.MaxValue;
                return val;
            }
        }

        [Browsable(false)]
        public bool IsEnabledMaxValue
        {
            get
            {
                if (!IsCheckRangeValue)
                {
                    return false;
                }

                switch (DataType)
                {
                    case DataTypes.Input:
                        return true;

                    case DataTypes.Text:
                        return false;

                    case DataTypes.Joined:
                        return false;

                    default:
                        return true;
                }
            }
        }

        [Browsable(false)]
        public decimal CheckRangeMaxValueMax
        {
            get
            {
                // 9999 applies with no printer info or with the edit menu on; only with the menu
                // off does the printer's PrintSheetMax set the ceiling, the same choice Length
                // makes for its digit count.
                int val;
                PrinterInfo info = PrinterInfo;
                if (info == null)
                {
                    val = 9999;
                }
                else if (!ProjectFinder.InputDeviceInfo.FormatInfo.EnablePrintQuantityEditMenu)
                {
                    val = info.OperationInfo.PrintSheetMax;
                }
                else
                {
                    val = 9999;
                }
                return val;
            }
        }

        [Browsable(false)]
        public decimal CheckRangeMaxValueMin
        {
            get
            {
                decimal minValue, minMinValue;
                var dataType = DataType;

                // Mirrors CheckRangeMinValueMax for the lower bound a maximum may take; unparsable
                // Text falls back to CheckRangeMinValueMin.
                if (dataType == DataTypes.Text || dataType == DataTypes.Input)
                {
                    try
                    {
                        minValue = int.Parse(Text);
                    }
                    catch
                    {
                        minValue = CheckRangeMinValueMin;
                    }
                    if (VariableLength)
                    {
                        minMinValue = decimal.MinValue;
                    }
                    else
                    {
                        int nLength = Length;
                        string strNumbers;
                        // A one-digit field has no room for a minus sign, so its outer limit is
                        // "0", that is 0; longer fields keep one place for the sign, e.g. Length 3
                        // gives "-99".
                        if (nLength <= 1)
                        {
                            strNumbers = new string('0', nLength);
                        }
                        else
                        {
                            strNumbers = "-" + new string('9', nLength - 1);
                        }

                        minMinValue = decimal.Parse(strNumbers, CultureInfo.InvariantCulture);
                    }
                }
                else
                {
                    minValue = CheckRangeMinValueMin;
                    minMinValue = decimal.MinValue;
                }

                // Example: Text "5", MinValue 1, Length 4: the outer limit is -999, ceiling(max(1,
                // 5)) = 5, and max(5, -999) = 5.
                decimal calculatedMinValue = Math.Ceiling(Math.Max(MinValue, minValue));
                calculatedMinValue = Math.Max(calculatedMinValue, minMinValue);
                return calculatedMinValue;
            }
        }

        /// <summary>
		/// 入力可能な下限値
		/// </summary>
		[Browsable(false)]
        public decimal InputLimitMin
        {
            get
            {
                decimal val;
                // Same digit rule as CheckRangeMaxValueMin, then raised to the stored minimum
                // rather than the MinValue fallbacks. Example: Length 3 gives -99, and a stored
                // MinValue of 1 yields 1.
                int nFlag = Length;
                if (nFlag <= 1)
                {
                    val = 0;
                }
                else
                {
                    string str = "-" + new string('9', nFlag - 1);
                    val = decimal.Parse(str, CultureInfo.InvariantCulture);
                }

                var filePrintQuantity = (LayoutFileItemPrintQuantity)mLayoutFileItem;
                val = Math.Max(val, filePrintQuantity.MinValue);

                return val;
            }
        }

        /// <summary>
		/// 入力可能な上限値を、デバイスの仕様情報と合わせて取得します。
		/// </summary>
		[Browsable(false)]
		public decimal InputLimitMax
        {
            get
            {
                decimal val;
                // Length nines capped by the stored maximum. Example: Length 3 gives 999, and a
                // stored MaxValue of 9999 leaves 999; a Length of 0 or less gives 0.
                int nFlag = Length;
                if (nFlag <= 0)
                {
                    val = 0;
                }
                else
                {
                    string str = new string('9', nFlag);
                    val = decimal.Parse(str, CultureInfo.InvariantCulture);
                }

                var filePrintQuantity = (LayoutFileItemPrintQuantity)mLayoutFileItem;
                val = Math.Min(val, filePrintQuantity.MaxValue);

                return val;
            }
        }

        /// <summary>
		/// 結合による複写欄を利用できるかどうか
		/// </summary>
		public override bool IsAvailableJoinNotFill
		{
			get
			{
                // Without input device info the join copy is unavailable; otherwise the device
                // must allow at least one command field and support the Joined data type.
                var info = InputDeviceInfo;
                return info == null ? false :
                    info.CommandFieldItemInfo.FieldCountMax > 0 && info.CommandFieldItemInfo.IsAvailableDataTypeJoined;
			}
		}

		/// <summary>
		/// 印刷部数フィールドの結合開始位置
		/// </summary>
		[LocalizedCategory("DisplayNamePrintQuantityCategoryPrintQuantity")]
		[LocalizedDisplayName("DisplayNamePrintQuantityReferenceStart")]
		[DefaultValue(1)]
		public decimal PrintQuantityReferenceStart
		{
			get
			{
				// Index 0 selects the join slot this field uses; the setter's (int) cast
				// truncates, e.g. 2.7 becomes 2.
				return GetJoinFieldCopyStartForCommand(0);
			}
			set
			{
                // 基本クラス側に処理を移動
                SetJoinFieldCopyStart(0, (int)value);
			}
		}

		/// <summary>
		/// 印刷部数フィールドの参照フィールド長
		/// </summary>
		[LocalizedCategory("DisplayNamePrintQuantityCategoryPrintQuantity")]
		[LocalizedDisplayName("DisplayNamePrintQuantityPrintQuantityReferenceLength")]
		[DefaultValue(1)]
		public decimal PrintQuantityReferenceLength
		{
			get
			{
				// PrintQuantityReferenceField is null when no reference resolves, so the default
				// length of 1 is returned then.
				return PrintQuantityReferenceField?.ReferenceFieldLength ?? 1;
			}
			// The (int) cast truncates the decimal, as in PrintQuantityReferenceStart.
			set
			{
                // 基本クラス側に処理を移動
                SetJoinFieldCopyLength(0, (int)value);
            }
		}

		/// <summary>
		/// 印刷部数フィールドの参照フィールド
		/// </summary>
		[Browsable(false)]
		public LayoutItemField PrintQuantityReferenceField
		{
            get
            {
            	// A missing LayoutFinder passes a null list, which resolves to no reference field.
            	return GetPrintQuantityReferenceField(LayoutFinder?.AllFields);
            }
        }

		/// <summary>
		/// 印刷部数フィールドの参照フィールド
		/// </summary>
		private LayoutItemField GetPrintQuantityReferenceField(IList<LayoutItemField> allFields)
		{
            LayoutFileItemPrintQuantity file = (LayoutFileItemPrintQuantity)mLayoutFileItem;
			String name = file.ReferenceFieldName;
			var finder = LayoutFinder;
			// The stored name is converted to display form only when the finder and field list
			// both exist; otherwise the raw stored name is compared.
			if (!String.IsNullOrEmpty(name) && finder != null && allFields != null)
			{
				name = ConvertReferenceFieldNameFromFileToDisplay(name, finder, allFields);
			}

			LayoutItemField referenceField = null;
			if (!String.IsNullOrEmpty(name) && allFields != null)
			{
				// The first field whose Name equals the name exactly wins; an empty name, a null
				// list or no match returns null.
				foreach (LayoutItemField field in allFields)
				{
					if (name == field.Name)
					{
						referenceField = field;
						break;
					}
				}
			}

			return referenceField;
		}

		/// <summary>
		/// DrawError
		/// </summary>
		/// <param name="mode"></param>
		/// <param name="page"></param>
		public void DrawError(EditMode mode, int page)
		{
			EditPrintQuantity editor = null;
			try
			{
                // Reading editor.Text inside the try turns a failing cast, a null editor or an
                // exception raised while producing the text into the drawing message, and the
                // early return keeps that message.
                editor = (EditPrintQuantity)GetEditField(mode, page);
				string txt = editor.Text;
			}
			catch (System.Exception exc)
			{
				mLastDrawingMessage = exc.Message;
				return;
			}

			// Otherwise an error result stores the editor's message, and any other result clears
			// an earlier one.
			if (editor.Result == EditField.EditResultType.Error)
			{
				mLastDrawingMessage = editor.ErrorMessage;
			}
			else
			{
				mLastDrawingMessage = null;
			}
		}

		/// <summary>
		/// IsEnabledReferenceFieldName
		/// </summary>
		public override bool IsEnabledReferenceFieldName
		{
			get
			{
                // The reference field name can be edited only while the effective data type is
                // Joined, which never holds while the edit menu is off.
                return (DataType == DataTypes.Joined);
			}
		}

		/// <summary>
		/// InputValue
		/// </summary>
        public override string InputValue
        {
            get
            {
                // A fixed Input field reports mInputValue; every other case returns Text, whose
                // getter may store "1". The setter discards any value.
                if ((DataType == DataTypes.Input) && (TextUseage == TextUseageTypes.Fixed))
                    return mInputValue;
                else
                    return Text;
            }
            set
            {
                // nop
            }
        }
        #endregion
    }
}
