/*
 * Wraps one condition-table row: a LayoutFileConditionTableItem that holds the stored field name,
 * judgment format, condition, value type, two judgment values and actions, plus a
 * LayoutConditionTableAction and the LayoutItemFinder used to resolve field names. A row is built
 * empty, copied from another row, loaded from string columns, or wrapped around an existing file
 * item. The property setters edit the file item and raise mIsChanged, which callers read and reset
 * through IsChanged. Field names are stored in file form and converted to display form through the
 * finder when read or written. Validate checks the field, the format/condition pairing, both
 * values and then the actions, and stops at the first exception.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.ComponentModel;
using System.Drawing.Design;
using DalleTro.Finder;
using DalleTro.Files;
using DalleTro.Undo;
using DalleTro.PrinterInfos;
using DalleTro.PropertyDisplay;
using DalleTro.Language;

namespace DalleTro.Elements
{
    /// <summary>
    /// Only the record number, file item and action are serialized. The parent, finder and changed
    /// flag are NonSerialized, so after deserialization they are null or false and must be set
    /// again through Parent, LayoutFinder and IsChanged.
    /// </summary>
    [Serializable]
    public class LayoutConditionTableItem : MarshalByRefObject , ICloneable
    {
        #region [member]
        private int mRecordNo;
        /// <summary>
        /// Holds all persisted row data; most properties below read and write it directly rather
        /// than keeping their own copies.
        /// </summary>
        private LayoutFileConditionTableItem mLayoutFileConditionTableItem;
        private LayoutConditionTableAction mLayoutConditionTableAction;
        [NonSerialized]
        private LayoutConditionTable mParent;
        [NonSerialized]
        private LayoutItemFinder mLayoutFinder;
        [NonSerialized]
        private bool mIsChanged;
        #endregion

        #region [Constructor]
        /// [Standard constructor of LayoutConditionTableItem class with empty data]
        /// [LayoutConditionTableItem class standard constructor]
        public LayoutConditionTableItem(int recordNo, LayoutConditionTable parent, LayoutItemFinder layoutFinder)
        {

            // A new row starts with an empty file item and an action bound to the same finder, and
            // is marked unchanged.
            this.mRecordNo = recordNo;
            mParent = parent;

            mLayoutFinder = layoutFinder;

            mLayoutFileConditionTableItem = new LayoutFileConditionTableItem();
            mIsChanged = false;

            this.mLayoutConditionTableAction = new LayoutConditionTableAction(layoutFinder);

        }

        /// [Standard constructor of LayoutConditionTableItem class]
        public LayoutConditionTableItem(int recordNo, LayoutConditionTableItem original)
        {
            // The copy gets a new record number but takes the original's finder, file item and
            // action by reference. Edits made through either row therefore change the same data;
            // Clone is the way to get a separate file item.
            this.mRecordNo = recordNo;
            mParent = original.Parent;

            this.mLayoutFinder = original.mLayoutFinder;
            this.mLayoutFileConditionTableItem = original.mLayoutFileConditionTableItem;
            this.mLayoutConditionTableAction = original.mLayoutConditionTableAction;
            this.mIsChanged = original.mIsChanged;
        }

        /// [Other constructors of the LayoutFileConditionTableItem class]
        public LayoutConditionTableItem(int recordNo, LayoutConditionTable parent, LayoutItemFinder layoutFinder,
            string[] conditionTableItemData, List<string[]> conditionTableItemActionList)
        {
            // Loading writes straight into the file item rather than through the property setters,
            // so none of the PropertyInputCheck calls run here.
            this.mRecordNo = recordNo;
            mParent = parent;
            mLayoutFinder = layoutFinder;

            mLayoutFileConditionTableItem = new LayoutFileConditionTableItem();

            this.mLayoutConditionTableAction = new LayoutConditionTableAction(layoutFinder);

            // Columns are read by position in setLayoutFileConditionTableItem; an empty array
            // leaves every field at its default.
            if (conditionTableItemData.Length > 0)
            {
                setLayoutFileConditionTableItem(conditionTableItemData);
            }
            // Action rows are parsed only when the list is non-null and non-empty; otherwise the
            // action stays empty and the file item keeps its own Actions.
            if (conditionTableItemActionList != null && conditionTableItemActionList.Count > 0)
            {
                setConditionTableItemActions(conditionTableItemActionList);
            }
            // The flag is reset last so that a freshly loaded row reads as unchanged.
            mIsChanged = false;

        }

        /// [Other constructors of the LayoutFileConditionTableItem class (other than above)]
        public LayoutConditionTableItem(int recordNo, LayoutConditionTable parent, LayoutItemFinder layoutFinder,
            LayoutFileConditionTableItem fileConditionTableItem)
        {
            this.mRecordNo = recordNo;
            mParent = parent;
            mLayoutFinder = layoutFinder;

            // A null file item is replaced with an empty one, so the property getters can
            // dereference mLayoutFileConditionTableItem without checks. The action starts empty
            // here and is not filled from the file item's Actions.
            this.mLayoutFileConditionTableItem = fileConditionTableItem;
            if (mLayoutFileConditionTableItem == null)
            {
                mLayoutFileConditionTableItem = new LayoutFileConditionTableItem();
            }
            this.mLayoutConditionTableAction = new LayoutConditionTableAction(layoutFinder);
            mIsChanged = false;
        }
        #endregion

        #region [ICloneable member]
        /// <summary>
        /// Create and return a clone of this instance
        /// </summary>
        /// <returns>clone of this instance</returns>
        public object Clone()
        {
            // The copy's file item is replaced with the result of its own Clone. The parent is
            // cleared so the copy belongs to no table until Parent is set.
            LayoutConditionTableItem cli = (LayoutConditionTableItem)this.MemberwiseClone(false);

            if (mLayoutFileConditionTableItem != null)
            {
                cli.mLayoutFileConditionTableItem = (LayoutFileConditionTableItem)mLayoutFileConditionTableItem.Clone();
            }

            cli.mParent = null;

            // Return clone instance
            return cli;
        }
        #endregion

        #region [public property]
        /// [LayoutConditionTableItem parent property]
        public LayoutConditionTable Parent
        {
            get { return this.mParent; }
            set { this.mParent = value; }
        }

        /// [LayoutItemFinder property]
        public LayoutItemFinder LayoutFinder
        {
            get { return this.mLayoutFinder; }
            set { this.mLayoutFinder = value; }
        }
        public PrinterInfo PrinterInfo
        {
            get
            {
                // Both device properties return null when either the finder or its Settings is
                // missing; LengthMax falls back to its default limit on that null.
                LayoutSettings lys = (this.mLayoutFinder != null) ? this.mLayoutFinder.Settings : null;
                return (lys != null) ? lys.PrinterInfo : null;
            }
        }
        public InputDeviceInfo InputDeviceInfo
        {
            get
            {
                LayoutSettings lys = (this.mLayoutFinder != null) ? this.mLayoutFinder.Settings : null;
                return (lys != null) ? lys.InputDeviceInfo : null;
            }
        }

        /// [LayoutConditionTableAction property]
        public LayoutConditionTableAction LayoutConditionTableAction
        {
            get { return this.mLayoutConditionTableAction; }
            set { this.mLayoutConditionTableAction = value; }
        }

        /// [RecordNo property]
        public int RecordNo
        {
            get { return mRecordNo; }
        }

        /// [FieldName property]
        [LocalizedDisplayName("DisplayNameConditionTableFieldName")]
        public String FieldName
        {
            get
            {
                // Reads through Field, so the name is empty whenever the stored name does not
                // resolve to a field allowed in condition tables, even if the file item holds a
                // non-empty name.
                LayoutItemField lif = this.Field;
                return (lif != null) ? lif.Name : string.Empty;
            }
            set
            {
                // oldValue is the display name. The input check runs before the comparison, so it
                // applies even when the value does not change. Only a changed value is converted
                // from display to file form, stored, and flagged.
                String oldValue = this.FieldName;

                //Check input value
                PropertyInputCheck.CheckInputConditionTableFieldName(value, this);

                //Execute Action
                if (oldValue != value)
                {
                    String newValue = LayoutItemField.ConvertReferenceFieldNameFromDisplayToFile(value, this.mLayoutFinder);
                    mLayoutFileConditionTableItem.FieldName = newValue;
                    this.mIsChanged = true;
                }
            }
        }

        /// [Field property]
        public LayoutItemField Field
        {
            get
            {
                if (this.mLayoutFinder == null)
                {
                    return null;
                }

                LayoutItemField field = null;

                // The stored name is in file form and is converted to display form before the
                // finder lookup. An item that is not a LayoutItemField, or whose
                // IsAllowConditionTable is false, is treated as absent, which makes
                // ValidateFieldName fail for it.
                String name = LayoutItemField.ConvertReferenceFieldNameFromFileToDisplay(mLayoutFileConditionTableItem.FieldName, mLayoutFinder);

                LayoutItem li = mLayoutFinder.GetLayoutItem(name);

                field = li as LayoutItemField;

                if (field != null && !field.IsAllowConditionTable)
                    field = null;

                return field;
            }
        }

        /// [FieldValue property]
        [LocalizedDisplayName("DisplayNameConditionTableFieldValue")]
        public String FieldValue
        {
            get
            {
                return mLayoutFileConditionTableItem.FieldValue;
            }
            set
            {
                String oldValue = this.FieldValue;
                // There is no input check for this value; only a real change sets the flag.
                if (oldValue != value)
                {
                    mLayoutFileConditionTableItem.FieldValue = value;
                    this.mIsChanged = true;
                }
            }
        }

        /// [JudgmentFormatType property]
        [LocalizedDisplayName("DisplayNameConditionTableJudgmentFormat")]
        [TypeConverter(typeof(JudgmentFormatTypesConverter))]
        public ConditionTableJudgmentFormatTypes JudgmentFormatType
        {
            get
            {
                return mLayoutFileConditionTableItem.ConditionTableJudgmentFormatType;
            }
            set
            {
                // Setting the same value leaves IsChanged untouched. The pairing with
                // JudgmentCondition is not checked here, only in
                // ValidateJudgmentFormatTypeAndJudgmentCondition.
                ConditionTableJudgmentFormatTypes oldValue = this.JudgmentFormatType;
                if (oldValue != value)
                {
                    mLayoutFileConditionTableItem.ConditionTableJudgmentFormatType = value;
                    this.mIsChanged = true;
                }
            }
        }

        /// [JudgmentCondition property]
        [TypeConverter(typeof(JudgmentConditionTypesConverter))]
        [LocalizedDisplayName("DisplayNameConditionTableJudgmentCondition")]
        public ConditionTableJudgmentConditionTypes JudgmentCondition
        {
            get
            {
                return mLayoutFileConditionTableItem.ConditionTableJudgmentConditionType;
            }
            set
            {
                // A combination that does not fit the current JudgmentFormatType is accepted here
                // and rejected only by Validate.
                ConditionTableJudgmentConditionTypes oldValue = this.JudgmentCondition;
                if (oldValue != value)
                {
                    mLayoutFileConditionTableItem.ConditionTableJudgmentConditionType = value;
                    this.mIsChanged = true;
                }
            }
        }

        /// [JudgmentValueType property]
        [TypeConverter(typeof(JudgmentValueTypesConverter))]
        [LocalizedDisplayName("DisplayNameConditionTableJudgmentValueType")]
        public ConditionTableJudgmentValueTypes JudgmentValueType
        {
            get
            {
                return mLayoutFileConditionTableItem.ConditionTableJudgmentValueType;
            }
            set
            {
                ConditionTableJudgmentValueTypes oldValue = this.JudgmentValueType;
                if (oldValue != value)
                {
                    mLayoutFileConditionTableItem.ConditionTableJudgmentValueType = value;
                    this.mIsChanged = true;
                }
            }
        }

        /// [JudgmentValue1 property]
        [LocalizedDisplayName("DisplayNameConditionTableJudgmentValue1")]
        public String JudgmentValue1
        {
            get
            {
                return mLayoutFileConditionTableItem.JudgmentValue1;
            }
            set
            {
                // The check receives this row as well as the value and runs even when the value is
                // unchanged; ValidateJudgmentValue1 repeats the same check later on the stored
                // value.
                String oldValue = this.JudgmentValue1;

                //Check input value
                PropertyInputCheck.CheckInputConditionTableValue1(value, this);

                //Execute Action
                if (oldValue != value)
                {
                    mLayoutFileConditionTableItem.JudgmentValue1 = value;
                    this.mIsChanged = true;
                }
            }
        }

        /// [JudgmentValue2 property]
        [LocalizedDisplayName("DisplayNameConditionTableJudgmentValue2")]
        public String JudgmentValue2
        {
            get
            {
                return mLayoutFileConditionTableItem.JudgmentValue2;
            }
            set
            {
                // Same pattern as JudgmentValue1, using the Value2 check; whether the value is
                // needed at all depends on IsUseValue2.
                String oldValue = this.JudgmentValue2;

                //Check input value
                PropertyInputCheck.CheckInputConditionTableValue2(value, this);

                //Execute Action
                if (oldValue != value)
                {
                    mLayoutFileConditionTableItem.JudgmentValue2 = value;
                    this.mIsChanged = true;
                }
            }
        }

        /// [Actions property]
        [LocalizedDisplayName("DisplayNameConditionTableJudgmentAction")]
        public List<LayoutFileConditionTableItemAction> Actions
        {
            get
            {
                List<LayoutFileConditionTableItemAction> lfctias = this.mLayoutFileConditionTableItem.Actions;
                return lfctias;
            }
            set
            {
                // Unlike the other setters, this one marks the row changed even when the same list
                // is assigned again. The list is stored as given, not copied.
                List<LayoutFileConditionTableItemAction> oldValue = this.Actions;
                mLayoutFileConditionTableItem.Actions = value;
                this.mIsChanged = true;
            }
        }

        /// [IsAvailable property]
        public bool IsAvailable
        {
            get
            {
                bool isAvailable = false;
                // Looks only at the raw stored name without resolving it through the finder, so a
                // row whose name points to a missing field still counts as available;
                // IsEmptyFieldName differs on exactly this case.
                if (isAvailable == false && !string.IsNullOrEmpty(mLayoutFileConditionTableItem.FieldName))
                {
                    isAvailable = true;
                }
                return isAvailable;
            }
        }

        /// [IsChanged property]
        public bool IsChanged
        {
            get { return mIsChanged; }
            set { this.mIsChanged = value; }
        }
        #endregion


        #region [public member method]
        public void SetLayoutFile(LayoutFileConditionTable layoutFileConditionTable)
        {
            // Adds the file item object itself, so the table and this row refer to the same item
            // afterwards.
            layoutFileConditionTable.Items.Add(mLayoutFileConditionTableItem);
        }

        /// [Determine if it is the answer field]
        public bool IsReferenceField(LayoutItemField field)
        {
            bool result;
            String fieldName = mLayoutFileConditionTableItem.FieldName;
            // Special fields are matched by SpecialName and all others by Name, each against the
            // stored file-form name with no conversion.
            LayoutItemSpecialField lisf = field as LayoutItemSpecialField;
            if (lisf == null)
            {
                result = (field.Name == fieldName);
            }
            else
            {
                result = (lisf.SpecialName == fieldName);
            }
            return result;
        }

        /// [Change printer]
        public void ChangePrinter(DeviceInfo newDeviceInfo)
        {
            //Nothing to do
        }

        /// [Validation]
        public void Validate()
        {
            // Checks run in a fixed order: field, format/condition pair, value 1, value 2, then
            // the actions. The first exception stops the rest.
            ValidateFieldName();

            ValidateJudgmentFormatTypeAndJudgmentCondition();

            ValidateJudgmentValue1();

            ValidateJudgmentValue2();

            mLayoutConditionTableAction.Validate();
        }

        /// [Verification of FieldName]
        public void ValidateFieldName()
        {
            // Field returns null for a missing finder, an unknown name, a non-field item or a
            // field not allowed in condition tables. All four cases produce the same not-selected
            // error, which names the localized FieldName display name.
            if (Field == null)
            {
                PropertyDescriptor pd = TypeDescriptorUtility.GetProperty(this, "FieldName", false);
                string paramName = PropertyInputCheck.GetParameterName(pd);
                string message = string.Format(System.Globalization.CultureInfo.InvariantCulture, ErrorMessage.NotSelectedError, paramName);
                throw new InvalidOperationException(message);
            }
        }

        /// [Verification of JudgmentFormatType and JudgmentCondition]
        public void ValidateJudgmentFormatTypeAndJudgmentCondition()
        {
            // Only CharacterString and Value are restricted; any other format type passes. String
            // formats reject range and ordering conditions, and value formats reject substring
            // conditions. For example, Value with StartWithAValue reaches the throw, while
            // CharacterString with Equals passes.
            bool valid = true;
            switch (JudgmentFormatType)
            {
                case ConditionTableJudgmentFormatTypes.CharacterString:
                    switch (JudgmentCondition)
                    {
                        case ConditionTableJudgmentConditionTypes.BetweenFollowingValues:
                        case ConditionTableJudgmentConditionTypes.ExceptForFollowingValues:

                        case ConditionTableJudgmentConditionTypes.GreaterThan:
                        case ConditionTableJudgmentConditionTypes.LessThan:
                        case ConditionTableJudgmentConditionTypes.GreaterThanOrEqualTo:
                        case ConditionTableJudgmentConditionTypes.LessThanOrEqualTo:
                            valid = false;
                            break;
                    }
                    break;
                case ConditionTableJudgmentFormatTypes.Value:
                    switch (JudgmentCondition)
                    {
                        case ConditionTableJudgmentConditionTypes.ContainsValue:
                        case ConditionTableJudgmentConditionTypes.NotContainsValue:
                        case ConditionTableJudgmentConditionTypes.StartWithAValue:
                        case ConditionTableJudgmentConditionTypes.EndWithAValue:
                            valid = false;
                            break;
                    }
                    break;
            }
            if (!valid)
            {
                sendMakeMessageSetEnableFormatTypeAndCondition();
            }
        }

        // 条件テーブルの処理方法と評価方法の組み合わせを設定失敗時はメッセージ送信
        private void sendMakeMessageSetEnableFormatTypeAndCondition()
        {
            // This method always throws. Each enum value is turned into display text through its
            // property's TypeConverter in the current UI culture. If a descriptor or converter is
            // missing, the text stays null and string.Format inserts it as empty. The condition
            // name and value come before the format name and value in the message arguments.
            PropertyDescriptor pd1 = TypeDescriptorUtility.GetProperty(this, "JudgmentFormatType", false);
            PropertyDescriptor pd2 = TypeDescriptorUtility.GetProperty(this, "JudgmentCondition", false);
            string paramName1 = PropertyInputCheck.GetParameterName(pd1);
            string paramName2 = PropertyInputCheck.GetParameterName(pd2);
            TypeConverter tc = null;

            string pd1Value = null;
            if (pd1 != null)
            {
                tc = pd1.Converter;
            }
            if (tc != null)
            {
                TypeDescriptorContext tdc = new TypeDescriptorContext(null, this, pd1);
                pd1Value = (string)tc.ConvertTo(tdc, System.Globalization.CultureInfo.CurrentUICulture, JudgmentFormatType, typeof(string));
            }

            tc = null;
            string pd2Value = null;
            if (pd2 != null)
            {
                tc = pd2.Converter;
            }
            if (tc != null)
            {
                TypeDescriptorContext tdc = new TypeDescriptorContext(null, this, pd2);
                pd2Value = (string)tc.ConvertTo(tdc, System.Globalization.CultureInfo.CurrentUICulture, JudgmentCondition, typeof(string));
            }

            string message = string.Format(System.Globalization.CultureInfo.InvariantCulture, ErrorMessage.ConditionTableEnableFormatTypeAndCondition,
                paramName2, pd2Value, paramName1, pd1Value);
            throw new InvalidOperationException(message);
        }

        /// [JudgmentValue1の検証]
        public void ValidateJudgmentValue1()
        {
            // Re-runs the setter's check on the stored value, which also covers values loaded from
            // string columns without passing through the setter.
            string value = JudgmentValue1;
            PropertyInputCheck.CheckInputConditionTableValue1(value, this);
        }

        /// [JudgmentValue2の検証]
        public void ValidateJudgmentValue2()
        {
            string value = JudgmentValue2;
            PropertyInputCheck.CheckInputConditionTableValue2(value, this);
        }

        /// [Change the value of the reference field (FieldName) (History and number management included)]
        public void ChangeReferenceFieldName(UndoTransaction transaction, string oldValue, string newValue)
        {
            // Acts only on a row whose stored name equals oldValue, so callers can pass the same
            // rename to every row. With a transaction, the command is executed through it; without
            // one, it runs directly. The row is marked changed only when execution returns true.
            if (mLayoutFileConditionTableItem.FieldName == oldValue &&
                    oldValue != newValue)
            {
                bool ret = false;
                LayoutChangeItemFieldCommand command = new LayoutChangeItemFieldCommand(mLayoutFileConditionTableItem, "FieldName", newValue);
                if (transaction == null)
                    ret = command.Execute();
                else
                    ret = transaction.ExecuteCommand(command);

                if (ret == true)
                {
                    this.mIsChanged = true;
                }
            }
        }

        public bool IsEmptyFieldName
        {
            get
            {
                // Uses the resolved display name, so it is true both for an empty stored name and
                // for a name that no longer resolves to an allowed field.
                bool isEmptyFieldName = true;
                if (isEmptyFieldName && !string.IsNullOrEmpty(FieldName))
                {
                    isEmptyFieldName = false;
                }
                return isEmptyFieldName;
            }
        }

        #endregion

        #region [private member method]

        /// [Set LayoutFileConditionTableItem]
        private void setLayoutFileConditionTableItem(string[] conditionTableItemData)
        {
            // Columns by position: 0 is the field name in file form, 1 the format, 2 the
            // condition, 3 the value type, 4 value 1 and 5 value 2. Extra columns are ignored and
            // missing ones keep their defaults. Empty enum columns are skipped, so the default
            // enum value stays.
            for (int i = 0; i < conditionTableItemData.Length; i++)
            {
                switch (i)
                {
                    case 0: //FieldName
                        mLayoutFileConditionTableItem.FieldName = conditionTableItemData[i];
                        break;
                    case 1: //JudgmentFormatType
                        TypeConverter tc1 =
                            TypeDescriptor.GetConverter(typeof(ConditionTableJudgmentFormatTypes));
                        if (tc1 != null && !string.IsNullOrEmpty(conditionTableItemData[i]))
                        {
                            mLayoutFileConditionTableItem.ConditionTableJudgmentFormatType =
                                (ConditionTableJudgmentFormatTypes)tc1.ConvertFrom(conditionTableItemData[i]);
                        }
                        break;
                    case 2: //JudgmentCondition
                        TypeConverter tc2 =
                            TypeDescriptor.GetConverter(typeof(ConditionTableJudgmentConditionTypes));
                        if (tc2 != null && !string.IsNullOrEmpty(conditionTableItemData[i]))
                        {
                            mLayoutFileConditionTableItem.ConditionTableJudgmentConditionType =
                                (ConditionTableJudgmentConditionTypes)tc2.ConvertFrom(conditionTableItemData[i]);
                        }
                        break;
                    case 3: //JudgmentValueType
                        TypeConverter tc3 =
                            TypeDescriptor.GetConverter(typeof(ConditionTableJudgmentValueTypes));
                        if (tc3 != null && !string.IsNullOrEmpty(conditionTableItemData[i]))
                        {
                            mLayoutFileConditionTableItem.ConditionTableJudgmentValueType =
                                (ConditionTableJudgmentValueTypes)tc3.ConvertFrom(conditionTableItemData[i]);
                        }
                        break;
                    case 4: //JudgmentValue1
                        mLayoutFileConditionTableItem.JudgmentValue1 = conditionTableItemData[i];
                        break;
                    case 5: //JudgmentValue2
                        mLayoutFileConditionTableItem.JudgmentValue2 = conditionTableItemData[i];
                        break;
                }
            }
        }

        /// [Set the ConditionTableAction of LayoutFileConditionTableItem]
        private void setConditionTableItemActions(List<string[]> conditionTableItemActionList)
        {
            foreach (string[] action in conditionTableItemActionList)
            {
                setConditionTableItemAction(action);
            }
            // After every action row is added, the action object builds its file representation.
            // The file item's Actions is then pointed at that same Items list, so the two share
            // one list.
            mLayoutConditionTableAction.SetLayoutFileConditionTableAction();
            mLayoutFileConditionTableItem.Actions = mLayoutConditionTableAction.LayoutFileConditionTableAction.Items;
        }

        /// [Set ConditionTableAction of LayoutFileConditionTableItem]
        private void setConditionTableItemAction(string[] conditionTableItemAction)
        {
            // Rows with any column count other than four are skipped. Column 0 must be handled
            // first: AddNewItem creates and registers the action item that replaces the
            // placeholder, and columns 1 to 3 write into it. Unlike the condition columns, empty
            // strings here are not skipped before conversion.
            if (conditionTableItemAction.Length == 4)
            {
                LayoutConditionTableActionItem lfctacti = new LayoutConditionTableActionItem();
                for (int i = 0; i < conditionTableItemAction.Length; i++)
                {
                    switch (i)
                    {
                        case 0: //FieldName
                            lfctacti = mLayoutConditionTableAction.AddNewItem(conditionTableItemAction[i], this.LayoutFinder);
                            break;
                        case 1: //ActionType
                            TypeConverter tc1 = TypeDescriptor.GetConverter(typeof(ConditionTableActionTypes));
                            if (tc1 != null)
                            {
                                lfctacti.ActionType =
                                    (ConditionTableActionTypes)tc1.ConvertFrom(conditionTableItemAction[i]);
                            }
                            break;
                        case 2: //ActionFixOrReferenceTypes
                            TypeConverter tc2 = TypeDescriptor.GetConverter(typeof(ConditionTableActionFixOrReferenceTypes));
                            if (tc2 != null)
                            {
                                lfctacti.ActionFixOrReferenceTypes =
                                    (ConditionTableActionFixOrReferenceTypes)tc2.ConvertFrom(conditionTableItemAction[i]);
                            }
                            break;
                        case 3: //ActionIsPrintable
                            TypeConverter tc3 = TypeDescriptor.GetConverter(typeof(ConditionTableActionValueTypes));
                            if (tc3 != null)
                            {
                                lfctacti.ActionIsPrintable =
                                    (ConditionTableActionValueTypes)tc3.ConvertFrom(conditionTableItemAction[i]);
                            }
                            break;
                    }
                }
            }
        }
        #endregion


        #region [Private Method]
        /// [Offer the maximum number of characters]
        public int LengthMax
        {
            get
            {
                int maxChars;
                InputDeviceInfo inputDeviceInfo = InputDeviceInfo;
                // Without device info, the limit is the text length of double.MaxValue.ToString()
                // under the current culture. With device info, CharacterString uses the string
                // limit and every other format type falls through to the value limit.
                if (inputDeviceInfo == null)
                {
                    maxChars = double.MaxValue.ToString().Length;
                }
                else
                {
                    InputDeviceFormatInfo inputDeviceFormatInfo = inputDeviceInfo.FormatInfo;   //Cache enhancement (improvement)
                    switch (JudgmentFormatType)
                    {
                        case ConditionTableJudgmentFormatTypes.CharacterString:
                            maxChars = inputDeviceFormatInfo.ConditionTableCharacterStringLengthMax;
                            break;
                        case ConditionTableJudgmentFormatTypes.Value:
                        default:
                            maxChars = inputDeviceFormatInfo.ConditionTableValueLengthMax;
                            break;
                    }
                }
                return maxChars;
            }
        }

        /// [in judegmrnt condition if Value2 is to be used]
        public bool IsUseValue2
        {
            get
            {
                // Single-value conditions (equality, ordering and substring) return false. Any
                // other condition, such as BetweenFollowingValues or ExceptForFollowingValues,
                // returns true.
                bool result = true;
                switch (JudgmentCondition)
                {
                    case ConditionTableJudgmentConditionTypes.Equals:
                    case ConditionTableJudgmentConditionTypes.NotEqual:

                    case ConditionTableJudgmentConditionTypes.GreaterThan:
                    case ConditionTableJudgmentConditionTypes.LessThan:
                    case ConditionTableJudgmentConditionTypes.GreaterThanOrEqualTo:
                    case ConditionTableJudgmentConditionTypes.LessThanOrEqualTo:

                    case ConditionTableJudgmentConditionTypes.ContainsValue:
                    case ConditionTableJudgmentConditionTypes.NotContainsValue:
                    case ConditionTableJudgmentConditionTypes.StartWithAValue:
                    case ConditionTableJudgmentConditionTypes.EndWithAValue:
                        result = false;
                        break;
                }
                return result;
            }
        }

        /// [LayoutFileConditionTableItem.FieldName (without verifying fields)]
        public string GetFieldNameWithoutConfermExistField
        {
            // Returns the raw stored name with no finder lookup or display conversion, so it still
            // answers when the finder is null or the field no longer exists.
            get { return mLayoutFileConditionTableItem.FieldName; }
        }
        #endregion

    }
}
