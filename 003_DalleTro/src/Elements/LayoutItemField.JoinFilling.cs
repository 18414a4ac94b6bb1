/*
 * Builds per-slot padding ("filling") settings for a layout field's join (calculation-condition)
 * entries and evaluates calculation expressions for the field. Join9Filling through Join30Filling
 * each read one slot of JoinFilling and write through SetJoinFilling. JoinFilling rebuilds the
 * whole array from Join, JoinType and JoinField on every read. It replaces the stored Filling with
 * fixed rules per join type, except for a barcode in wizard mode. Analyze turns an expression into
 * operators and referenced fields, and RunExpression evaluates it. RunExpression first resets the
 * instance evaluation state (mOutputOperators, mOrderStack, mOrder and the section counters), so
 * that state is shared with Level0 and is valid only for the call in progress.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Threading;

using DalleTro.PrinterInfos;
using DalleTro.PropertyDisplay;
using DalleTro.Files;
using DalleTro.Edit;
using DalleTro.Language;

namespace DalleTro.Elements
{
    #region Layoutとして使うアイテムの基底クラス

    public abstract partial class LayoutItemField : LayoutItem
    {
        /// <summary>
        /// 置き換え項目：演算条件のフィリング情報
        /// </summary>
        [LocalizedDisplayName("DisplayNameFieldJoin9Filling")]
        [Browsable(false)]
        [TypeConverter(typeof(FillingTypesJoinConverter))]
        public FillingTypes Join9Filling
        {
            // Property number N maps to zero-based index N-1, so Join9Filling reads slot 8. The
            // array has the same length as Join, so an item with fewer than nine joins gets an
            // IndexOutOfRangeException here.
            get { return JoinFilling[8]; }
            // Writes go through SetJoinFilling rather than into the array. JoinFilling allocates a
            // new array on each read, so an element assigned in it would be discarded.
            set { SetJoinFilling(8, value); }
        }
        /// <summary>
        /// 置き換え項目：演算条件のフィリング情報
        /// </summary>
        [LocalizedDisplayName("DisplayNameFieldJoin10Filling")]
        [Browsable(false)]
        [TypeConverter(typeof(FillingTypesJoinConverter))]
        public FillingTypes Join10Filling
        {
            // Same pattern as Join9Filling: slot 9 of the recomputed array. Each single-slot read
            // still rebuilds every slot.
            get { return JoinFilling[9]; }
            set { SetJoinFilling(9, value); }
        }
        /// <summary>
        /// 置き換え項目：演算条件のフィリング情報
        /// </summary>
        [LocalizedDisplayName("DisplayNameFieldJoin11Filling")]
        [Browsable(false)]
        [TypeConverter(typeof(FillingTypesJoinConverter))]
        public FillingTypes Join11Filling
        {
            get { return JoinFilling[10]; }
            set { SetJoinFilling(10, value); }
        }
        /// <summary>
        /// 置き換え項目：演算条件のフィリング情報
        /// </summary>
        [LocalizedDisplayName("DisplayNameFieldJoin12Filling")]
        [Browsable(false)]
        [TypeConverter(typeof(FillingTypesJoinConverter))]
        public FillingTypes Join12Filling
        {
            get { return JoinFilling[11]; }
            set { SetJoinFilling(11, value); }
        }
        /// <summary>
        /// 置き換え項目：演算条件のフィリング情報
        /// </summary>
        [LocalizedDisplayName("DisplayNameFieldJoin13Filling")]
        [Browsable(false)]
        [TypeConverter(typeof(FillingTypesJoinConverter))]
        public FillingTypes Join13Filling
        {
            get { return JoinFilling[12]; }
            set { SetJoinFilling(12, value); }
        }
        /// <summary>
        /// 置き換え項目：演算条件のフィリング情報
        /// </summary>
        [LocalizedDisplayName("DisplayNameFieldJoin14Filling")]
        [Browsable(false)]
        [TypeConverter(typeof(FillingTypesJoinConverter))]
        public FillingTypes Join14Filling
        {
            get { return JoinFilling[13]; }
            set { SetJoinFilling(13, value); }
        }
        /// <summary>
        /// 置き換え項目：演算条件のフィリング情報
        /// </summary>
        [LocalizedDisplayName("DisplayNameFieldJoin15Filling")]
        [Browsable(false)]
        [TypeConverter(typeof(FillingTypesJoinConverter))]
        public FillingTypes Join15Filling
        {
            get { return JoinFilling[14]; }
            set { SetJoinFilling(14, value); }
        }
        /// <summary>
        /// 置き換え項目：演算条件のフィリング情報
        /// </summary>
        [LocalizedDisplayName("DisplayNameFieldJoin16Filling")]
        [Browsable(false)]
        [TypeConverter(typeof(FillingTypesJoinConverter))]
        public FillingTypes Join16Filling
        {
            // Join16Filling reads index 15. The getter and setter indices must stay equal, or the
            // value shown would differ from the slot written.
            get { return JoinFilling[15]; }
            set { SetJoinFilling(15, value); }
        }
        /// <summary>
        /// 置き換え項目：演算条件のフィリング情報
        /// </summary>
        [LocalizedDisplayName("DisplayNameFieldJoin17Filling")]
        [Browsable(false)]
        [TypeConverter(typeof(FillingTypesJoinConverter))]
        public FillingTypes Join17Filling
        {
            get { return JoinFilling[16]; }
            set { SetJoinFilling(16, value); }
        }
        /// <summary>
        /// 置き換え項目：演算条件のフィリング情報
        /// </summary>
        [LocalizedDisplayName("DisplayNameFieldJoin18Filling")]
        [Browsable(false)]
        [TypeConverter(typeof(FillingTypesJoinConverter))]
        public FillingTypes Join18Filling
        {
            get { return JoinFilling[17]; }
            set { SetJoinFilling(17, value); }
        }
        /// <summary>
        /// 置き換え項目：演算条件のフィリング情報
        /// </summary>
        [LocalizedDisplayName("DisplayNameFieldJoin19Filling")]
        [Browsable(false)]
        [TypeConverter(typeof(FillingTypesJoinConverter))]
        public FillingTypes Join19Filling
        {
            get { return JoinFilling[18]; }
            set { SetJoinFilling(18, value); }
        }
        /// <summary>
        /// 置き換え項目：演算条件のフィリング情報
        /// </summary>
        [LocalizedDisplayName("DisplayNameFieldJoin20Filling")]
        [Browsable(false)]
        [TypeConverter(typeof(FillingTypesJoinConverter))]
        public FillingTypes Join20Filling
        {
            get { return JoinFilling[19]; }
            set { SetJoinFilling(19, value); }
        }
        /// <summary>
        /// 置き換え項目：演算条件のフィリング情報
        /// </summary>
        [LocalizedDisplayName("DisplayNameFieldJoin21Filling")]
        [Browsable(false)]
        [TypeConverter(typeof(FillingTypesJoinConverter))]
        public FillingTypes Join21Filling
        {
            get { return JoinFilling[20]; }
            set { SetJoinFilling(20, value); }
        }
        /// <summary>
        /// 置き換え項目：演算条件のフィリング情報
        /// </summary>
        [LocalizedDisplayName("DisplayNameFieldJoin22Filling")]
        [Browsable(false)]
        [TypeConverter(typeof(FillingTypesJoinConverter))]
        public FillingTypes Join22Filling
        {
            get { return JoinFilling[21]; }
            set { SetJoinFilling(21, value); }
        }
        /// <summary>
        /// 置き換え項目：演算条件のフィリング情報
        /// </summary>
        [LocalizedDisplayName("DisplayNameFieldJoin23Filling")]
        [Browsable(false)]
        [TypeConverter(typeof(FillingTypesJoinConverter))]
        public FillingTypes Join23Filling
        {
            get { return JoinFilling[22]; }
            set { SetJoinFilling(22, value); }
        }
        /// <summary>
        /// 置き換え項目：演算条件のフィリング情報
        /// </summary>
        [LocalizedDisplayName("DisplayNameFieldJoin24Filling")]
        [Browsable(false)]
        [TypeConverter(typeof(FillingTypesJoinConverter))]
        public FillingTypes Join24Filling
        {
            get { return JoinFilling[23]; }
            set { SetJoinFilling(23, value); }
        }
        /// <summary>
        /// 置き換え項目：演算条件のフィリング情報
        /// </summary>
        [LocalizedDisplayName("DisplayNameFieldJoin25Filling")]
        [Browsable(false)]
        [TypeConverter(typeof(FillingTypesJoinConverter))]
        public FillingTypes Join25Filling
        {
            get { return JoinFilling[24]; }
            set { SetJoinFilling(24, value); }
        }
        /// <summary>
        /// 置き換え項目：演算条件のフィリング情報
        /// </summary>
        [LocalizedDisplayName("DisplayNameFieldJoin26Filling")]
        [Browsable(false)]
        [TypeConverter(typeof(FillingTypesJoinConverter))]
        public FillingTypes Join26Filling
        {
            get { return JoinFilling[25]; }
            set { SetJoinFilling(25, value); }
        }
        /// <summary>
        /// 置き換え項目：演算条件のフィリング情報
        /// </summary>
        [LocalizedDisplayName("DisplayNameFieldJoin27Filling")]
        [Browsable(false)]
        [TypeConverter(typeof(FillingTypesJoinConverter))]
        public FillingTypes Join27Filling
        {
            get { return JoinFilling[26]; }
            set { SetJoinFilling(26, value); }
        }
        /// <summary>
        /// 置き換え項目：演算条件のフィリング情報
        /// </summary>
        [LocalizedDisplayName("DisplayNameFieldJoin28Filling")]
        [Browsable(false)]
        [TypeConverter(typeof(FillingTypesJoinConverter))]
        public FillingTypes Join28Filling
        {
            get { return JoinFilling[27]; }
            set { SetJoinFilling(27, value); }
        }
        /// <summary>
        /// 置き換え項目：演算条件のフィリング情報
        /// </summary>
        [LocalizedDisplayName("DisplayNameFieldJoin29Filling")]
        [Browsable(false)]
        [TypeConverter(typeof(FillingTypesJoinConverter))]
        public FillingTypes Join29Filling
        {
            get { return JoinFilling[28]; }
            set { SetJoinFilling(28, value); }
        }
        /// <summary>
        /// 置き換え項目：演算条件のフィリング情報
        /// </summary>
        [LocalizedDisplayName("DisplayNameFieldJoin30Filling")]
        [Browsable(false)]
        [TypeConverter(typeof(FillingTypesJoinConverter))]
        public FillingTypes Join30Filling
        {
            // Join30Filling is the highest numbered accessor, at index 29. Joins beyond index 29
            // can only be reached through the JoinFilling array.
            get { return JoinFilling[29]; }
            set { SetJoinFilling(29, value); }
        }

        /// <summary>
        /// 演算式フィリング情報
        /// </summary>
        /// <returns></returns>
        [Browsable(false)]
        public FillingTypes[] JoinFilling
        {
            // Computed on every access and never cached. Callers that loop over many slots should
            // read the array once and keep it, rather than calling the per-slot properties
            // repeatedly.
            get
            {
                bool wizard;
                // Wizard mode is possible only for a LayoutItemBarcode. Every other field type
                // always takes the type-based rules below.
                if (this is LayoutItemBarcode)
                {
                    wizard = ((LayoutItemBarcode)this).Wizard;
                }
                else
                {
                    wizard = false;
                }

                // joins, types and joinFields are read as parallel arrays indexed by join
                // position. The length comes from Join alone, so JoinType and JoinField must have
                // at least that many entries.
                LayoutFileItemJoin[] joins = this.Join;
                int len = joins.Length;
                FillingTypes[] joinFilling = new FillingTypes[len];
                JoinTypes[] types = JoinType;
                LayoutItemField[] joinFields = JoinField;

                for (int i = 0; i < len; i++)
                {
                    FillingTypes fill;

                    LayoutFileItemJoin join = joins[i];
                    // In barcode wizard mode, each stored Filling is returned unchanged and the
                    // join type is not consulted.
                    if (wizard)
                    {
                        fill = join.Filling;
                    }
                    else
                    {
                        switch (types[i])
                        {
                            // Text, binary data, ExChar and price check digit joins are never
                            // padded. They yield NotFill whatever value is stored.
                            case JoinTypes.Text:
                            case JoinTypes.BinaryData:
                            case JoinTypes.ExChar:
                            case JoinTypes.PriceCheckDigit:
                                fill = FillingTypes.NotFill;
                                break;
                            // Field-copy joins start from the stored Filling, which the kind of
                            // referenced field may then override.
                            case JoinTypes.FieldCopy:
                            case JoinTypes.FieldCopyUserDefinition:
                                fill = join.Filling;
                                // Example: a FieldCopy join that references a date-time part and
                                // stores NotFill yields AlignRightWithZero. A
                                // FieldCopyUserDefinition join with edit type Calculation keeps
                                // its stored value. The test reads join.JoinType, not types[i].
                                if (joinFields[i] is LayoutItemDateTimePart)
                                {
                                    // 日時項目で計算式以外はゼロフィルしないため強制的にAlignRightWithZeroを設定する
                                    if (!(join.JoinType == JoinTypes.FieldCopyUserDefinition && join.FieldCopyEditType == EditTypes.Calculation))
                                    {
                                        fill = FillingTypes.AlignRightWithZero;
                                    }
                                }
                                else if (joinFields[i] is LayoutItemBinaryData)
                                {
                                    // A copied binary-data field is never padded, even when the
                                    // join stores some other filling.
                                    fill = FillingTypes.NotFill;
                                }
                                break;
                            default:
                                // Every join type not listed above keeps its stored Filling as-is.
                                fill = join.Filling;
                                break;
                        }
                    }
                    joinFilling[i] = fill;
                }
                return joinFilling;
            }
        }

        /// <summary>
        /// Returns true with empty lists when sLine is a plain number, or when the parser accepts
        /// the expression. Returns false with sError set when parsing fails or throws. The
        /// exception message becomes sError.
        /// </summary>
        public bool Analyze(string sLine, out List<LayoutItemField> layoutItemFields, out List<LayoutFileItemCalculateOperator> operators, out string sError)
        {
            sError = string.Empty;
            layoutItemFields = new List<LayoutItemField>();
            operators = new List<LayoutFileItemCalculateOperator>();

            try
            {
                // A numeric literal needs no operators or referenced fields, so both lists stay
                // empty. Null or empty input skips this shortcut and goes to the parser.
                if (this.IsDigit(sLine, false) && !string.IsNullOrEmpty(sLine))
                {
                    return true;
                }

                // This calls the overload that takes operators before fields. The out arguments
                // are swapped relative to this method's own signature, so they land in the correct
                // lists.
                if (!Analyze(sLine, out operators, out layoutItemFields, out sError))
                {
                    // 演算式解析エラー
                    return false;
                }
                return true;
            }
            catch (Exception e)
            {
                sError = e.Message;
            }
            return false;
        }

        /// <summary>
        /// Returns true with sResult set, or false with sError set. The input flag is only ever
        /// ORed to true when a referenced field reports user input in TestPrint mode. If no
        /// re-parse is needed, the caller's cached inOperators and output list are used.
        /// </summary>
        public bool RunExpression(string sLine, string scanedLine, List<LayoutFileItemCalculateOperator> inOperators, List<LayoutFileItemCalculateOperator> layoutFileItemCalculateOperators, EditMode mode, int page, out string sResult, out string sError, ref bool input, out List<LayoutFileItemCalculateOperator> oOperators, out List<LayoutFileItemCalculateOperator> outputLayoutFileItemCalculateOperators)
        {
            sResult = string.Empty;
            sError = string.Empty;
            List<LayoutItemField> joinItemFields = new List<LayoutItemField>();

            // All per-evaluation state is reset here because Level0 and the output step below read
            // it. Order and section numbering restart at 1 on each call.
            mOutputOperators = new List<LayoutFileItemCalculateOperator>();
            sError = string.Empty;
            mOrderStack = new Dictionary<int, Stack<LayoutFileItemCalculateOperator>>();
            mOutputLayoutFileItemCalculateOperators = new List<LayoutFileItemCalculateOperator>();
            this.mOrder = 1;
            this.mReferencedSectionNo = 1;
            this.mMaxReferencedSectionNo = 1;

            // These defaults reuse the caller's earlier parse. They are replaced only when the
            // expression has to be analysed again.
            oOperators = inOperators;
            outputLayoutFileItemCalculateOperators = layoutFileItemCalculateOperators;
            InitOperators();

            try
            {
                bool fCalc = false;
                // Numeric-literal branch. Under a culture that uses comma thousands separators,
                // "1,234.5" parses to 1234.5, which ToString then formats. Text that decimal
                // cannot hold, such as a value beyond its range, falls back to the raw sLine.
                if (this.IsDigit(sLine, false))
                {
                    fCalc = true;
                    // 演算条件が数値の場合は展開情報リストは、ノードが一つの数値状態を作る
                    NumberStyles ns = NumberStyles.AllowLeadingWhite | NumberStyles.AllowTrailingWhite |
                                        NumberStyles.AllowLeadingSign | NumberStyles.AllowDecimalPoint |
                                        NumberStyles.AllowThousands | NumberStyles.AllowExponent;
                    IFormatProvider ifp = Thread.CurrentThread.CurrentCulture;
                    try
                    {
                        decimal dsResult = decimal .Parse(sLine, ns, ifp);
                        sResult = ToString(dsResult);
                    }
                    catch
                    {
                        sResult = sLine;
                    }
                }
                else
                {
                    // The expression is re-parsed only when it differs from scanedLine, the
                    // previously scanned text, or in Command or ExCommand mode. Otherwise the
                    // operators passed in as inOperators are evaluated without parsing.
                    if (!string.Equals(sLine, scanedLine) || mode == EditMode.Command || mode == EditMode.ExCommand)
                    {
                        fCalc = true;
                        oOperators = new List<LayoutFileItemCalculateOperator>();
                        outputLayoutFileItemCalculateOperators = new List<LayoutFileItemCalculateOperator>();
                        if (!Analyze(sLine, out oOperators, out joinItemFields, out sError))
                        {
                            // 演算式解析エラー
                            return false;
                        }
                    }

                    if (oOperators != null)
                    {
                        // mEditValue maps referenced field names to their current text for this
                        // evaluation. It is rebuilt each time, so values from an earlier run are
                        // not reused.
                        mEditValue = new Dictionary<string, string>();
                        foreach (LayoutFileItemCalculateOperator oOperator in oOperators)
                        {
                            // Only VARIABLE tokens refer to other fields. A name that does not
                            // resolve to a LayoutItemField is skipped here without an error.
                            if (oOperator.TokenClass == TokenClasses.VARIABLE)
                            {
                                LayoutItemField field = LayoutFinder.GetLayoutItem(oOperator.FieldName) as LayoutItemField;
                                if (field != null)
                                {
                                    // Direct self-reference is reported as a circular-reference
                                    // error. Leading spaces are trimmed from the name shown in the
                                    // message.
                                    if (string.Equals(field.Name, Name))
                                    {
                                        // 自分資身と参照関係になっているためエラー
                                        string targetName = field.Name.TrimStart(' ');
                                        sError = string.Format(CultureInfo.InvariantCulture, ErrorMessage.EditReferenceCircularError, targetName);
                                        return false;
                                    }

                                    // This check is made with the Join reference kind. NotAllowed
                                    // gives a field-type error, and CircularReference gives the
                                    // same circular error as a self-reference.
                                    LayoutItemField.ReferenceFieldAllowedTypes fieldType = this.IsAllowedReferenceField(field, LayoutItemField.FieldReferenceTypes.Join);
                                    if (fieldType == LayoutItemField.ReferenceFieldAllowedTypes.NotAllowed)
                                    {
                                        // 参照先が不正です
                                        string targetName = field.Name.TrimStart(' ');
                                        sError = string.Format(CultureInfo.InvariantCulture, ErrorMessage.EditReferenceFieldTypeError, targetName);
                                        return false;
                                    }
                                    if (fieldType == LayoutItemField.ReferenceFieldAllowedTypes.CircularReference)
                                    {
                                        // 参照関係になっているためエラー
                                        string targetName = field.Name.TrimStart(' ');
                                        sError = string.Format(CultureInfo.InvariantCulture, ErrorMessage.EditReferenceCircularError, targetName);
                                        return false;
                                    }

                                    // The referenced field is checked against every field in its
                                    // own LayoutFinder. Indirect fields that cannot take part in
                                    // calculations are rejected here.
                                    if (!this.IsEnableCaluclatoinReference(field, field.LayoutFinder.AllFields))
                                    {
                                        // 演算条件で参照できない間接項目を参照しているためエラー
                                        string targetName = field.Name.TrimStart(' ');
                                        sError = string.Format(CultureInfo.InvariantCulture, ErrorMessage.EditReferenceDisableCalculateFieldError, targetName);
                                        return false;
                                    }
                                    // Only TestPrint evaluates referenced fields at this point. An
                                    // edit error is thrown and then turned into sError by the
                                    // catch below, unless it is the input-field exception type.
                                    if (mode == EditMode.TestPrint)
                                    {
                                        EditField fEdit = field.GetEditField(mode);
                                        if (fEdit.Result == EditField.EditResultType.Error)
                                        {
                                            throw new InvalidOperationException(fEdit.ErrorMessage);
                                        }
                                        // A field referenced several times is evaluated for each
                                        // occurrence, but only the first text is stored. The input
                                        // flag is updated only on that first occurrence.
                                        if (!mEditValue.ContainsKey(field.Name))
                                        {
                                            mEditValue.Add(field.Name, fEdit.Text);
                                            input = input || fEdit.Result == EditField.EditResultType.Input;
                                        }
                                    }
                                }
                            }
                        }
                    }

                    // The operator list becomes a queue that Level0 consumes from the front while
                    // it evaluates.
                    Queue<LayoutFileItemCalculateOperator> Q = CreateQueue(oOperators);

                    bool fBinaryDataUse;
                    Exception except;
                    // Level0 and ToString report failures through the out parameter instead of
                    // throwing. Rethrowing here sends them to the single catch, which maps
                    // overflow and other errors to sError.
                    sResult = Level0(Q, true, mode, page, out fBinaryDataUse, out except);
                    if (except != null)
                    {
                        throw except;
                    }

                    // The binary-data flag from evaluation tells ToString how to format the raw
                    // result.
                    sResult = ToString(sResult, mode, fBinaryDataUse, out except);
                    if (except != null)
                    {
                        throw except;
                    }
                }

                //演算式情報の出力
                if (fCalc || mode == EditMode.Command || mode == EditMode.ExCommand)
                {
                    // No operator was recorded on the order stack, for example after the
                    // numeric-literal branch. The output is then a single NUMBER operator that
                    // holds the result, with order 1 and section 1.
                    if (mOrderStack.Count == 0)
                    {
                        LayoutFileItemCalculateOperator sOperator = new LayoutFileItemCalculateOperator();
                        sOperator.CalculateOrder = 1;
                        sOperator.ReferencedSectionNo = 1;
                        sOperator.Token = sResult;
                        sOperator.TokenClass = TokenClasses.NUMBER;
                        mOutputLayoutFileItemCalculateOperators.Add(sOperator);
                    }
                    else if (mOrderStack[1].Count > 0)
                    {
                        // Only the top operator of the order-1 stack is emitted, renumbered to
                        // order 1 and section 1. A DUMMY token adds nothing to the output.
                        LayoutFileItemCalculateOperator operator1 = mOrderStack[1].Pop();
                        if (operator1.TokenClass != TokenClasses.DUMMY)
                        {
                            operator1.CalculateOrder = 1;
                            operator1.ReferencedSectionNo = 1;
                            mOutputLayoutFileItemCalculateOperators.Add(operator1);
                        }
                    }
                    // The output list is replaced only on this path. When no calculation ran and
                    // the mode is not a command mode, the caller's list is returned unchanged.
                    outputLayoutFileItemCalculateOperators = mOutputLayoutFileItemCalculateOperators;
                }
                return true;
            }
            catch (Exception e)
            {
                // In test-print (user input) mode an empty input field is not reported as an error: the result
                // is empty and true is returned, so the later required-field check reports it
                // instead.
                if (mode == EditMode.TestPrint && (e is CalculateExceptionForInputField))
                {
                    //入力演算は空項目だとエラーになるので無視する（ｘであり得るため）。後の必須チェックで必須エラーを表示してくれる。
                    sResult = string.Empty;
                    return true;
                }
                else if (e is OverflowException)
                {
                    // Arithmetic overflow anywhere during evaluation is reported with one fixed
                    // message, not the exception text.
                    sError = string.Format(CultureInfo.InvariantCulture, ErrorMessage.CalculateOverflowException);
                }
                else
                {
                    sError = e.Message;
                }
            }
            // Every other caught exception leaves its message in sError and makes the method
            // return false.
            return false;
        }
    }
    #endregion
}
