using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using DalleTro.Edit;
using DalleTro.PropertyDisplay;
using DalleTro.Finder;
using DalleTro.Files;
using System.Windows.Forms;
using DalleTro.Undo;
using DalleTro.PrinterInfos;

namespace DalleTro.Elements
{
    /// <summary>Define a LayoutItem with field values.</summary>
    public abstract partial class LayoutItemField : LayoutItem
    {
        protected static decimal PROPORTIONAL_WIDTH_RATE = 0.55M;
        public static int CALC_DEFUALT_LENGTH = 10;
        /// <summary>Define how the items referenced by the calculation are evaluated ( details ).</summary>
        public enum ReferenceFieldAllowedTypes
        {
            /// <summary>Allowed.</summary>
            Allowed,
            /// <summary>Not allowed.</summary>
            NotAllowed,
            /// <summary>Circular.</summary>
            CircularReference,
            /// <summary>Required item alone.</summary>
            RequiredItemAlone,
        }

        #region
        /// <summary>Gets or sets the column number of the Joined column.</summary>
        [LocalizedDisplayName("DisplayNameFieldJoin27FieldCopyColumnNumber")]
        [Browsable(false)]
        public int Join27FieldCopyColumnNumber
        {
            // The Join27 to Join30 properties map to zero-based join indexes 26 to 29. The join
            // array must be at least that long.
            get { return this.JoinFieldCopyColumnNumber[26]; }
            set { this.SetJoinFieldCopyColumnNumber(26, value); }
        }

        /// <summary>Gets or sets the column number of the Joined column.</summary>
        [Browsable(false)]
        [LocalizedDisplayName("DisplayNameFieldJoin28FieldCopyColumnNumber")]
        public int Join28FieldCopyColumnNumber
        {
            get { return this.JoinFieldCopyColumnNumber[27]; }
            set { this.SetJoinFieldCopyColumnNumber(27, value); }
        }

        /// <summary>Gets or sets the column number of the Joined column.</summary>
        [LocalizedDisplayName("DisplayNameFieldJoin29FieldCopyColumnNumber")]
        [Browsable(false)]
        public int Join29FieldCopyColumnNumber
        {
            get { return this.JoinFieldCopyColumnNumber[28]; }
            set { this.SetJoinFieldCopyColumnNumber(28, value); }
        }

        /// <summary>Gets or sets the column number of the Joined column.</summary>
        [LocalizedDisplayName("DisplayNameFieldJoin30FieldCopyColumnNumber")]
        [Browsable(false)]
        public int Join30FieldCopyColumnNumber
        {
            get { return this.JoinFieldCopyColumnNumber[29]; }
            set { this.SetJoinFieldCopyColumnNumber(29, value); }
        }

        /// <summary>Gets or sets the column number of the Joined column.</summary>
        [Browsable(false)]
        [LocalizedDisplayName("DisplayJoinFieldCopyColumnNumber")]
        public int[] JoinFieldCopyColumnNumber
        {
            get
            {
                // Each call builds a new array from the current joins. The index getters therefore
                // copy every join's value just to read one.
                LayoutFileItemJoin[] joins = this.Join;
                int count1 = joins.Length;
                int[] values = new int[count1];
                for (int i = 0; i < count1; i++)
                {
                    int value;
                    LayoutFileItemJoin join = joins[i];
                    value = join.FieldCopyColumnNumber;
                    values[i] = value;
                }
                return values;
            }
        }

        /// <summary>Gets the column number of the Joined column.</summary>
        /// <param name="index">The index of the join.</param>
        /// <returns>The returned foe the joined column number of value.</returns>
        public int GetJoinFieldCopyColumnNumber(int index)
        {
            return this.JoinFieldCopyColumnNumber[index];
        }

        /// <summary>Sets the column number of the Joined column.</summary>
        /// <param name="index">The index of the join.</param>
        /// <param name="value">The column number of the join.</param>
        public void SetJoinFieldCopyColumnNumber(int index, int value)
        {
            LayoutFileItemJoin join = this.Join[index];
            int old = join.FieldCopyColumnNumber;
            // A transaction is opened only when the value actually changes, so setting the same
            // value adds no undo step.
            if (old != value)
            {
                LayoutUndoTransaction transaction = this.StartTransaction();
                try
                {
                    this.SetFieldValue(transaction, join, "FieldCopyColumnNumber", value);
                    // Size is recalculated inside the same transaction, so one undo reverts both
                    // the value and the resulting layout.
                    this.SetSize();
                }
                finally
                {
                    // The commit sits in a finally block, so the transaction is always closed even
                    // when setting the value or resizing throws.
                    this.CommitTransaction(transaction);
                }
            }
        }
        
        /// <summary>Acquires the description string automatically combined by the set contents.</summary>
        [Browsable(false)]
        public string[] JoinUserDefinition
        {
            get
            {
                LayoutFileItemJoin[] joins = this.Join;
                int count1 = joins.Length;
                string[] userDefines = new string[count1];
                JoinTypes[] types = this.JoinType;
                for (int i = 0; i < count1; i++)
                {
                    string text = "";
                    LayoutFileItemJoin join = joins[i];
                    EditTypesConverter et = new EditTypesConverter(typeof(EditTypesConverter));
                    string editType = et.ConvertToString(join.FieldCopyEditType);
                    DataCompareTypesConverter dct = new DataCompareTypesConverter(typeof(DataCompareTypesConverter));
                    string compareType = dct.ConvertToString(join.FieldCopyDataCompareType);
                    string refName = ConvertReferenceFieldNameFromFileToDisplay(this.JoinFieldName[i], this.LayoutFinder);
                    List<string> list = join.FieldCopyCompareDataList;
                    // For Maximum and Minimum, an empty comparison list leaves the text empty. One
                    // or two entries are listed in full, for example "[A,B]". Three or more show
                    // only the first two followed by "...", for example "[A,B...]". The edit type
                    // and compare type follow, and a date format is added when comparing dates.
                    if (join.FieldCopyEditType == EditTypes.Maximum
                        || join.FieldCopyEditType == EditTypes.Minimum)
                    {
                        if (list.Count > 0)
                        {
                            //比較文字列
                            if (0 < list.Count && list.Count < 3)
                            {
                                text += "[";
                                for (int j = 0; j < list.Count; j++)
                                {
                                    text += list[j];
                                    if (j < list.Count - 1)
                                    {
                                        text += ",";
                                    }
                                    else
                                    {
                                        text += "]";
                                    }
                                }
                            }
                            else if (2 < list.Count)
                            {
                                text = "[" + list[0] + "," + list[1] + "...]";
                            }
                            text += editType + "(" + compareType + ")";
                            if (join.FieldCopyDataCompareType == DataCompareTypes.Date)
                            {
                                text += "," + join.FieldCopyDateFormat;
                            }
                        }
                    }
                    else if (join.FieldCopyEditType == EditTypes.Calculation)
                    {
                        string expression = join.CalculateSettings.Expression;
                        // Collects the referenced field names once each, in the order they first
                        // appear among the operators. Operators without a field name are skipped.
                        // The result reads like "[F1,F2]Calc(expr)", and the bracket part is
                        // omitted when nothing is referenced.
                        List<string> types2 = new List<string>();
                        foreach (LayoutFileItemCalculateOperator calculateOperator in join.CalculateSettings.CalculateOperators)
                        {
                            if (!string.IsNullOrEmpty(calculateOperator.FieldName)
                                && !types2.Contains(calculateOperator.FieldName))
                            {
                                types2.Add(calculateOperator.FieldName);
                            }
                        }
              
                        string refList = string.Empty;
                        foreach(string type in types2)
                        {
                            if (string.IsNullOrEmpty(refList))
                            {
                                refList = "[" + type;
                            }
                            else
                            {
                                refList += "," + type;
                            }
                        }
                        if (!string.IsNullOrEmpty(refList))
                        {
                            refList += "]";
                        }

                        text = refList + editType + "(" + expression + ")";
                    }
                    //JoinFieldNameが空白ではない場合、他の欄からデータを取得することを意味する
                    else if (!refName.Equals(""))
                    {
                        text = "[" + refName + "]" + editType;
                        // Only CSVToFixedLength shows which column is taken, written as the column number
                        // followed by the 列目 suffix.
                        if (join.FieldCopyEditType == EditTypes.CSVToFixedLength)
                        {
                            text += "," + join.FieldCopyColumnNumber + "列目";
                        }
                    }
                    // Joins that match none of the branches above get an empty string, not null.
                    userDefines[i] = text;
                }
                return userDefines;
            }
        }

        /// <summary>Gets an array of LayoutFileItemCalculateSettings for the Join column.</summary>
        [Browsable(false)]
        public LayoutFileItemCalculateSettings[] JoinFieldCopyCalculateSettings
        {
            get
            {
                LayoutFileItemJoin[] joins = this.Join;
                int count1 = joins.Length;
                LayoutFileItemCalculateSettings[] settings = new LayoutFileItemCalculateSettings[count1];
                for (int i = 0; i < count1; i++)
                {
                    LayoutFileItemCalculateSettings value;
                    LayoutFileItemJoin join = joins[i];
                    value = join.CalculateSettings;
                    settings[i] = value;
                }
                return settings;
            }
        }

        /// <summary>Check if you are set to expand input all</summary>
        /// <returns>true if the development is allowed otherwise, false.</returns>
        public bool GetIsEnabledJoinAllNotFill()
        {
            // Returns true only when the first join is enabled and every enabled join uses Fill.
            // Disabled joins after the first are ignored. An empty join array returns true.
            LayoutFileItemJoin[] joins = this.Join;
            int count = joins.Length;
            for (int i = 0; i < count; i++)
            {
                LayoutFileItemJoin join = joins[i];
                if (i == 0 && !join.Enabled)
                {
                    return false;
                }
                if (join.Enabled && join.Filling != FillingTypes.Fill)
                {
                    return false;
                }
            }            
            return true;
        }

        /// <summary>指定したインデックスのJoin列がGetLengthかを判定する。</summary>
        /// <param name="index">The index of the join.</param>
        /// <returns><c>True</c> if the join column is GetLength, <c>false</c> otherwise.</returns>
        public bool IsReferenceGetLength(int index)
        {
            JoinTypes type = this.JoinType[index];
            EditTypes textType = this.GetJoinFieldCopyEditType(index);
            // True only when the join is a user definition and its edit type is GetLength.
            return this.JoinType[index] == JoinTypes.FieldCopyUserDefinition
                && this.GetJoinFieldCopyEditType(index) == EditTypes.GetLength;

        }

        /// <summary>Array from the item to be joined to the item that can acquire the other columns for the setting number of the Joined column.</summary>
        /// <param name="mode">編集モード。</param>
        /// <returns><c>True</c> if LayoutItemScanDataSetField, <c>false</c> otherwise.</returns>
        public bool GetIsContainDataSetJoinItem(EditMode mode)
        {
            // Reports whether any enabled join takes data, directly or through nested joined
            // fields, from a data-set field. This is decided recursively.
            bool dataSet = false;
            LayoutFileItemJoin[] joins = this.Join;
            LayoutItemField[] items = this.JoinField;
            EditField editField = this.GetEditField(mode);
            // A field whose edit settings are in error never counts as containing a data set.
            if (editField.Result == EditField.EditResultType.Error)
            {
                return false;
            }
            int count = items.Length;
            DalleTro.Finder.LayoutItemFinder finder = this.LayoutFinder;
            // Without a finder there are no fields to match by name, so calculation variables
            // cannot resolve to a field.
            IList<LayoutItemField> allItems = finder != null ? finder.AllFields : new List<LayoutItemField>();

            for (int i = 0; i < count; i++)
            {
                if (!joins[i].Enabled)
                {
                    continue;
                }
                // 計算式で指定されているアイテムを含むかを判定する。
                if (joins[i].JoinType == JoinTypes.FieldCopyUserDefinition
                    && joins[i].FieldCopyEditType == EditTypes.Calculation)
                {

                    foreach (LayoutFileItemCalculateOperator calculateOperator in joins[i].CalculateSettings.CalculateOperators)
                    {
                        if (calculateOperator.TokenClass == TokenClasses.VARIABLE)
                        {
                            LayoutItemField field = null;
                            string refName = calculateOperator.FieldName;
                            if (!string.IsNullOrEmpty(refName) && finder != null && allItems != null)
                            {
                                refName = ConvertReferenceFieldNameFromFileToDisplay(refName, finder, allItems);
                            }
                            if (!string.IsNullOrEmpty(refName) && allItems != null)
                            {
                                foreach (LayoutItemField f in allItems)
                                {
                                    if (refName == f.Name)
                                    {
                                        field = f;
                                        break;
                                    }
                                }
                            }
                            // A data-set field that cannot be referred to is treated as if no
                            // field had been found.
                            if (field is LayoutItemScanDataSetField
                                && !(field as LayoutItemScanDataSetField).IsAvailableReferre)
                            {
                                // 参照できないデータセット欄は無視する
                                field = null;
                            }

                            if (field != null && field.DataSet)
                            {
                                dataSet = true;
                                break;
                            }
                            // dataSet または連結欄に　dataSet を　含む場合は　dataSet とみなす。
                            else if (field != null
                                && field.DataType == DataTypes.Joined
                                && field.GetIsContainDataSetJoinItem(mode))
                            {
                                dataSet = true;
                                break;
                            }
                        }
                    }
                }
                else
                {
                    // dataSet または連結欄に　dataSet を　含む場合は　dataSet とみなす。
                    var field = items[i];
                    // Outside the calculation case, the check applies only when this field's own
                    // data type is Joined.
                    if (this.DataType == DataTypes.Joined
                        && field != null)
                    {
                        if (field.DataSet)
                        {
                            return true;
                        }
                        else if (field.GetIsContainDataSetJoinItem(mode))
                        {
                            return true;
                        }
                    }
                }
            }

            return dataSet;
        }

        /// <summary>Array from the item to be joined to the item that can acquire the other columns for the setting number of the Joined column.</summary>
        /// <param name="mode">編集モード。</param>
        /// <returns><c>True</c> if LayoutItemInputField, <c>false</c> otherwise.</returns>
        public bool GetIsContainInputJoinItem(EditMode mode)
        {
            LayoutItemField[] items = this.JoinField;
            EditField editField = this.GetEditField(mode);
            // An edit error means false, and a direct Input result means true. Both of these take
            // precedence over inspecting the joins.
            if (editField.Result == EditField.EditResultType.Error)
            {
                return false;
            }
            if (editField.Result == EditField.EditResultType.Input)
            {
                return true;
            }
            int count = items.Length;
            bool input = false;
            for (int i = 0; i < count; i++)
            {
                var field = items[i];

                // Joined fields are searched recursively. Any joined field of type Input makes the
                // result true.
                if (this.DataType == DataTypes.Joined
                    && field != null)
                {
                    if (field.DataType == DataTypes.Input)
                    {
                        return true;
                    }
                    else
                    {
                        input = input || field.GetIsContainInputJoinItem(mode);
                    }
                }
            }
            return input;
        }

        /// <summary>Gets an array of filled enabled status strings for the Join column .</summary>
        [LocalizedDisplayName("DisplayJoinFieldCopyDataCompareType")]
        [Browsable(false)]
        public DataCompareTypes[] JoinFieldCopyDataCompareType
        {
            get
            {
                LayoutFileItemJoin[] joins = this.Join;
                int count1 = joins.Length;
                DataCompareTypes[] values = new DataCompareTypes[count1];
                for (int i = 0; i < count1; i++)
                {
                    DataCompareTypes value;
                    LayoutFileItemJoin join = joins[i];
                    value = join.FieldCopyDataCompareType;
                    values[i] = value;
                }
                return values;
            }
        }
        /// <summary>Acquires the enabled/disabled status of the column number filling of the Joined column.</summary>
        /// <param name="index">The index of the join.</param>
        /// <returns>The returned foe the joined column number filling of enabled status.</returns>
        public DataCompareTypes GetJoinFieldCopyDataCompareType(int index)
        {
            return this.JoinFieldCopyDataCompareType[index];
        }
        /// <summary>Sets the enabled/disabled status of the column number filling of the Joined column.</summary>
        /// <param name="index">The index of the join.</param>
        /// <param name="value">The column number filling of enabled status of the join.</param>
        public void SetJoinFieldCopyDataCompareType(int index, DataCompareTypes value)
        {
            LayoutFileItemJoin join = this.Join[index];
            DataCompareTypes old = join.FieldCopyDataCompareType;
            if (old != value)
            {
                LayoutUndoTransaction transaction = this.StartTransaction();
                try
                {
                    this.SetFieldValue(transaction, join, "FieldCopyDataCompareType", value);
                    this.SetSize();
                }
                finally
                {
                    this.CommitTransaction(transaction);
                }
            }
        }

        /// <summary>Gets an array of datetime format strings for the joined column .</summary>
        [LocalizedDisplayName("DisplayJoinFieldCopyDateFormat")]
        [Browsable(false)]
        public string[] JoinFieldCopyDateFormat
        {
            get
            {
                LayoutFileItemJoin[] joins = this.Join;
                int count1 = joins.Length;
                string[] values = new string[count1];
                for (int i = 0; i < count1; i++)
                {
                    string value;
                    LayoutFileItemJoin join = joins[i];
                    value = join.FieldCopyDateFormat;
                    values[i] = value;
                }
                return values;
            }
        }
        /// <summary>Acquires the date and time string set in Join column.</summary>
        /// <param name="index">The index of the join.</param>
        /// <returns>The returns join the joined column number filling of enabled.</returns>
        public string GetJoinFieldCopyDateFormat(int index)
        {
            return this.JoinFieldCopyDateFormat[index];
        }
        /// <summary>Sets the date and time string set in Join column.</summary>
        /// <param name="index">The index of the join.</param>
        /// <param name="value">The column number filling of filled date format of the join.</param>
        public void SetJoinFieldCopyDateFormat(int index, string value)
        {
            LayoutFileItemJoin join = this.Join[index];
            string old = join.FieldCopyDateFormat;
            if (old != value)
            {
                LayoutUndoTransaction transaction = this.StartTransaction();
                try
                {
                    this.SetFieldValue(transaction, join, "FieldCopyDateFormat", value);
                    this.SetSize();
                }
                finally
                {
                    this.CommitTransaction(transaction);
                }
            }
        }


        /// <summary>Gets the two dimensional array of comparison strings of the Join column.</summary>
        [Browsable(false)]
        [LocalizedDisplayName("DisplayJoinFieldCopyDateFormat")]
        public List<string>[] JoinFieldCopyCompareDataList
        {
            get
            {
                LayoutFileItemJoin[] joins = this.Join;
                int count1 = joins.Length;
                List<string>[] values = new List<string>[count1];
                for (int i = 0; i < count1; i++)
                {
                    List<string> value;
                    LayoutFileItemJoin join = joins[i];
                    value = join.FieldCopyCompareDataList;
                    values[i] = value;
                }
                return values;
            }
        }
        /// <summary>Acquires the comparison string of the Join column.</summary>
        /// <param name="index">The index of the join.</param>
        /// <returns>The returns join the Join comparison strings.</returns>
        public List<string> GetJoinFieldCopyCompareDataList(int index)
        {
            return this.JoinFieldCopyCompareDataList[index];
        }
        /// <summary>Sets the comparison strings of the Join column.</summary>
        /// <param name="index">The index of the join.</param>
        /// <param name="value">The column number of the join to enabled filling the date format. </param>
        public void SetJoinFieldCopyCompareDataList(int index, List<string> value)
        {
            LayoutFileItemJoin join = this.Join[index];
            List<string> old = join.FieldCopyCompareDataList;
            // Lists are compared by reference. Passing back the same list instance after editing
            // it records no change.
            if (old != value)
            {
                LayoutUndoTransaction transaction = this.StartTransaction();
                try
                {
                    this.SetFieldValue(transaction, join, "FieldCopyCompareDataList", value);
                    this.SetSize();
                }
                finally
                {
                    this.CommitTransaction(transaction);
                }
            }
        }

        /// <summary>Join column LayoutFileItemCalculateSettings array to get the .</summary>
        [LocalizedDisplayName("DisplayJoinFieldCalculateSettings")]
        [Browsable(false)]
        public LayoutFileItemCalculateSettings[] JoinFieldCalculateSettings
        {
            get
            {
                LayoutFileItemJoin[] joins = this.Join;
                int count1 = joins.Length;
                LayoutFileItemCalculateSettings[] values = new LayoutFileItemCalculateSettings[count1];
                for (int i = 0; i < count1; i++)
                {
                    LayoutFileItemCalculateSettings value;
                    LayoutFileItemJoin join = joins[i];
                    value = join.CalculateSettings;
                    values[i] = value;
                }
                return values;
            }
        }

        /// <summary>Gets the LayoutFileItemCalculateSettings of the Join column.</summary>
        /// <param name="index">The index of the join.</param>
        /// <returns>The LayoutFileItemCalculateSettings of the Join column.</returns>
        public LayoutFileItemCalculateSettings GetJoinFieldCalculateSettings(int index)
        {
            return this.JoinFieldCalculateSettings[index];
        }

        /// <summary>Sets LayoutFileItemCalculateSettings Join column.</summary>
        /// <param name="index">The index of the join.</param>
        /// <param name="value">The LayoutFileItemCalculateSettings the column number to set up Join.</param>
        public void SetJoinFieldCalculateSettings(int index, LayoutFileItemCalculateSettings value)
        {
            LayoutFileItemJoin join = this.Join[index];
            LayoutFileItemCalculateSettings old = join.CalculateSettings;
            if (old != value)
            {
                // The whole update runs only when the expression text differs from the current
                // one. If only other members of the settings differ, nothing is recorded.
                bool exp = string.Equals(old.Expression, value.Expression);
                if (!exp)
                {
                    string scand = value.Expression;
                    string reference = value.ScandExpression;
                    string err = string.Empty;
                    List<LayoutItemField> refFields;
                    List<LayoutFileItemCalculateOperator> list;
                    // The formula is analyzed before any transaction starts. A bad formula then
                    // throws InvalidOperationException with the analyzer's message and leaves no
                    // undo step behind.
                    this.Analyze(scand, out refFields, out list, out err);
                    // エラーなし
                    if (string.IsNullOrEmpty(err))
                    {
                        // A successful analysis that yields no operator list is stored as an empty
                        // list, so CalculateOperators is never null after this point. This writes
                        // to the caller's value object.
                        if (list != null)
                        {
                            value.CalculateOperators = list;
                        }
                        else
                        {
                            value.CalculateOperators = new List<LayoutFileItemCalculateOperator>();
                        }
                    }
                    // エラーあり
                    else
                    {
                        throw new InvalidOperationException(err);
                    }

                    LayoutUndoTransaction transaction = this.StartTransaction();
                    try
                    {
                        // The stored values come from a clone. Later changes to the caller's
                        // object therefore do not reach the join through shared references.
                        LayoutFileItemCalculateSettings newSettings = (LayoutFileItemCalculateSettings)value.Clone();
                        // 関連するほかのフィールドをあらかじめリセットしておく。
                        this.SetFieldValue(transaction, join, "FieldName", string.Empty);
                        this.SetFieldValue(transaction, join, "FieldCopyStart", 1);
                        // 値を変更する。
                        this.SetFieldValue(transaction, join.CalculateSettings, "Expression", newSettings.Expression);
                        this.SetFieldValue(transaction, join.CalculateSettings, "ScandExpression", newSettings.Expression);
                        this.SetFieldValue(transaction, join.CalculateSettings, "CalculateOperators", newSettings.CalculateOperators);
                        try
                        {
                            // A WarningException is only shown to the user, and the new formula
                            // stays in place. Any other exception rolls back the transaction and
                            // is rethrown to the caller.
                            this.UpdateSearchBarcode(false);
                        }
                        catch (WarningException ex)
                        {
                            MessageBox.Show(ex.Message, LibraryConfiguration.Default.ApplicationTitle,
                                MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        }
                        catch
                        {
                            this.RollbackTransaction(transaction);
                            throw;
                        }
                        this.SetSize();
                    }
                    finally
                    {
                        this.CommitTransaction(transaction);
                    }
                }
            }
        }
       
        /// <summary>Kinds of reference from a field to other fields.</summary>
        public enum FieldReferenceTypes
        {
            /// <summary>Join</summary>
            Join,
            /// <summary>Reference</summary>
            Reference
        }
        #endregion
        /// <summary>Convert From dots to outline dots.</summary>
        /// <param name="dot">The dot.</param>
        /// <returns>The returned outline dots.</returns>
        public static int DotToOutlineDot(int dot)
        {
            // Scales a dot count by 140/256 (about 0.547) and rounds to the nearest whole number.
            // Adding 128, half of 256, before the integer division is what rounds it. For example,
            // dot = 100 gives (14000 + 128) / 256 = 55, where 14000 / 256 is 54.69. Without the
            // 128 the division would truncate to 54. The product 140 * dot is int arithmetic, so
            // dot must stay below about 15.3 million or it overflows.
            int result = (140 * dot + 128) / 256;
            return result;
        }
    }
}
