/*
 * Evaluates a field's calculation expression by recursive descent over a queue of tokens, and at
 * the same time records each operand and operator it meets into the output lists with a
 * calculation order and a section number. Level8 reads one operand: a bracketed group goes back to
 * Level0, a keyword goes to CalcFunction and then Arguments, a number or quoted string is returned
 * as text, and a field reference goes to GetValue. CalcOperator applies "+", "-", "*", "/" and
 * "\\" to the decimal values of two operand strings. The methods share mOrderStack, keyed by
 * section number, and the counters mOrder, mReferencedSectionNo and mMaxReferencedSectionNo.
 * Alongside each value they pass an input-waiting flag, and that flag decides whether a failed
 * step yields "0" or throws.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Text;

namespace DalleTro.Elements
{
    /// <summary>
    /// 編集対象となるフィールド
    /// </summary>
    public abstract partial class LayoutItemField : LayoutItem
    {
        /// <summary>
        /// 6．变量
        /// </summary>
        /// <param name="oTokens">トークン</param>
        /// <param name="bIsNumeric">計算結果が数値かどうか</param>
        /// <param name="mode">EditMode</param>
        /// <param name="page">処理中ページ番号</param>
        /// <param name="exception">例外</param>
        /// <returns>結果</returns>
        private string Level8(Queue<DalleTro.Files.LayoutFileItemCalculateOperator> oTokens,
                                bool bIsNumeric,
                                LayoutItem.EditMode mode,
                                int page,
                                out bool isInputFieldItem,
                                out Exception exception)
        {
            // Defaults to false. Only the bracket, keyword and field-reference branches overwrite
            // it, through the out parameter of the method they call.
            isInputFieldItem = false;
            DalleTro.Files.LayoutFileItemCalculateOperator oToken;
            // An empty queue here means the expression ended where an operand was expected, as in
            // "1+" with nothing after the plus sign.
            if (oTokens.Count <= 0)
            {
                throw new Exception(DalleTro.Language.ErrorMessage.CalculateError_InvalidExpression);
            }
            // The token is only peeked at this point. Each supported branch dequeues it itself, so
            // a token that falls to the default case is still at the head of the queue when the
            // exception is thrown.
            oToken = oTokens.Peek();
            // A bracketed group restarts at Level0, the lowest level, so in "(1+2)*3" the sum is
            // complete before control returns to the caller that applies "*".
            if (oToken.Token == "(")
            {
                oTokens.Dequeue();
                string sResult = Level0(oTokens, bIsNumeric, mode, page, out isInputFieldItem, out exception);
                // Level0 has to stop at the closing bracket, and this line consumes it. If the
                // queue is already empty, Queue.Dequeue throws InvalidOperationException instead
                // of the bracket mismatch message.
                oToken = oTokens.Dequeue();
                if (oToken.Token != ")")
                {
                    throw new Exception(DalleTro.Language.ErrorMessage.CalculateError_BracketMisMatch);
                }
                // The bracket tokens never reach mOrderStack. Only the operand tokens inside the
                // group are pushed, by the nested Level8 calls.
                return sResult;
            }

            // Each non-bracket operand token is pushed onto the stack of the current section
            // before it is evaluated. CalcOperator later pops it as the left or right operand and
            // gives it its calculation order. The push happens even for a token that the switch
            // below rejects.
            if (mOrderStack.ContainsKey(mReferencedSectionNo))
            {
                mOrderStack[mReferencedSectionNo].Push(oToken);
            }
            else
            {
                // The first operand seen in a section creates that section's stack. Arguments
                // moves mReferencedSectionNo to a new number for each function argument, so every
                // argument gets its own stack.
                mOrderStack.Add(mReferencedSectionNo, new Stack<DalleTro.Files.LayoutFileItemCalculateOperator>());
                mOrderStack[mReferencedSectionNo].Push(oToken);
            }

            // The branch is chosen by the TokenClass already stored on the token, not by its text.
            switch (oToken.TokenClass)
            {
                case Files.TokenClasses.KEYWORD:
                    oTokens.Dequeue();
                    // The keyword is the function name. CalcFunction reads the argument list from
                    // the same queue, so when it returns, the queue starts after the function's
                    // closing bracket.
                    return CalcFunction(oToken, oTokens, mode, page, out isInputFieldItem, out exception);
                case Files.TokenClasses.NUMBER:
                    oTokens.Dequeue();
                    exception = null;
                    // A number is returned as its token text unchanged. Conversion to decimal
                    // happens later, through Parse in CalcOperator.
                    return oToken.Token;
                case Files.TokenClasses.STRING:
                    oTokens.Dequeue();
                    exception = null;
                    // Drops the first and last character, the quotes. A token "\"AB\"" of length 4
                    // gives Substring(1, 2) = "AB", and a token of length 2 gives an empty string.
                    return oToken.Token.Substring(1, oToken.Token.Length - 2);
                case Files.TokenClasses.VARIABLE:
                    oTokens.Dequeue();
                    // The copy start, the copy length and whether a length was given come from the
                    // token itself. GetValue resolves the field name and cuts the value down to
                    // that span.
                    return GetValue(oToken.FieldName,
                                    oToken.FieldCopyStart,
                                    oToken.FieldCopyLength,
                                    oToken.IsDesignatedCopyLength,
                                    bIsNumeric,
                                    mode,
                                    page,
                                    out isInputFieldItem,
                                    out exception);
                default:
                    // Reached for any other token class. The token has already been pushed onto
                    // the section stack at this point.
                    throw new Exception(DalleTro.Language.ErrorMessage.CalculateError_NotSupportExpression);
            }
        }

        /// <summary>
        /// フィールド、またはオブジェクトを計算中のアイテムが参照する場合の、値を取得する。
        /// </summary>
        /// <param name="fieldName">値を取得するフィールドまたはオブジェクトのフィールド名</param>
        /// <param name="copyStart">抜き出し開始桁</param>
        /// <param name="copyLength">抜き出し文字長</param>
        /// <param name="isDesignatedCopyLength">抜き出し文字長が指定されているフィールドかどうか</param>
        /// <param name="bIsNumeric">計算結果が数値かどうか</param>
        /// <param name="mode">LayoutMode</param>
        /// <param name="page">処理中ページ番号</param>
        /// <returns>抜き出し文字長で指定した長さの文字列</returns>
        private string GetValue(object fieldName, 
                                int copyStart, 
                                int copyLength, 
                                bool isDesignatedCopyLength, 
                                bool bIsNumeric,
                                LayoutItem.EditMode mode,
                                int page,
                                out bool isInputFieldItem,
                                out Exception exception)
        {
            // The empty string is the result when the name resolves to no field.
            string sResult = string.Empty;
            exception = null;
            // Captured once, so every lookup in this call goes through the same finder.
            DalleTro.Finder.LayoutItemFinder oLayoutFinder = LayoutFinder;

            // The object name is looked up by its ToString text. A missing item, or an item that
            // is not a LayoutItemField, becomes null through "as".
            LayoutItemField oItemField = oLayoutFinder.GetLayoutItem(fieldName.ToString()) as LayoutItemField;
            // An unknown name gives an empty value rather than an error, and it is never treated
            // as awaiting input.
            if (oItemField == null)
            {
                sResult = string.Empty;
                isInputFieldItem = false;
            }
            else if (mode == LayoutItem.EditMode.CalculateTest)
            {
                // In CalculateTest mode the field's test input value is read directly. No edit
                // field is built, and the result is never flagged as awaiting input.
                sResult = oItemField.InputValueCaluclationTest;
                isInputFieldItem = false;
            }
            else
            {
                try
                {
                    DalleTro.Edit.EditField oEditField;
                    // Price and price-calculation-result fields run GetEditField with the caller's
                    // mode, even in Command modes. The value is then taken from the field's own
                    // Text rather than from the edit field's Text.
                    if (oItemField is LayoutItemPrice || oItemField is LayoutItemPriceCalcResult)
                    {
                        oEditField = oItemField.GetEditField(mode, page);
                        if (oEditField.Result == DalleTro.Edit.EditField.EditResultType.Error)
                        {
                            // An edit error in the referenced field becomes an
                            // InvalidOperationException that carries its message. The catch below
                            // wraps it again in the same exception type.
                            throw new System.InvalidOperationException(oEditField.ErrorMessage);
                        }
                        sResult = oItemField.Text;
                        //　入力待ちの変更可フィールドは計算結果も入力待ちとする
                        isInputFieldItem = oEditField.Result == DalleTro.Edit.EditField.EditResultType.Input || oItemField.DataSet;
                        if (!isInputFieldItem)
                        {
                            //! 参照先、参照元のチェックもおこなう
                            IList<LayoutItemField> dataSourceFields = oItemField.GetDataSourceFields();
                            foreach (LayoutItemField f in dataSourceFields)
                            {
                                if (f.DataSet)
                                {
                                    isInputFieldItem = true;
                                    break;
                                }
                            }
                        }
                    }
                    else
                    {
                        // Text fields are read through GetEditFieldReference, and all other fields
                        // through GetEditField.
                        if (oItemField is LayoutItemText)
                        {
                            // Command and ExCommand modes build the referenced value as Design
                            // mode would. Any other mode is passed through unchanged.
                            if (mode == LayoutItem.EditMode.Command || mode == LayoutItem.EditMode.ExCommand)
                            {
                                oEditField = ((LayoutItemText)oItemField).GetEditFieldReference(LayoutItem.EditMode.Design, page);
                            }
                            else
                            {
                                oEditField = ((LayoutItemText)oItemField).GetEditFieldReference(mode, page);
                            }
                        }
                        else
                        {
                            // The same mode mapping as for text fields: Command and ExCommand are
                            // read as Design.
                            if (mode == LayoutItem.EditMode.Command || mode == LayoutItem.EditMode.ExCommand)
                            {
                                oEditField = oItemField.GetEditField(LayoutItem.EditMode.Design, page);
                            }
                            else
                            {
                                oEditField = oItemField.GetEditField(mode, page);
                            }
                        }
                        if (oEditField.Result == DalleTro.Edit.EditField.EditResultType.Error)
                        {
                            throw new System.InvalidOperationException(oEditField.ErrorMessage);
                        }
                        // For these field kinds the value is the edit field's Text, unlike the
                        // price branch, which reads the item's Text.
                        sResult = oEditField.Text;
                        //　入力待ちの変更可フィールドは計算結果も入力待ちとする
                        isInputFieldItem = oEditField.Result == DalleTro.Edit.EditField.EditResultType.Input
                                            || oItemField is LayoutItemScanDataSetField
                                            || oItemField.DataSet;
                        if (!isInputFieldItem)
                        {
                            //! 参照先、参照元のチェックもおこなう
                            IList<LayoutItemField> dataSourceFields = oItemField.GetDataSourceFields();
                            foreach (LayoutItemField f in dataSourceFields)
                            {
                                if (f.DataSet)
                                {
                                    isInputFieldItem = true;
                                    break;
                                }
                            }
                        }
                    }
                }
                catch(Exception ex)
                {
                    // Any failure while reading the field resets the flag and is rethrown as
                    // InvalidOperationException. Only the original Message is kept, not the
                    // original type or stack trace.
                    isInputFieldItem = false;
                    throw new System.InvalidOperationException(ex.Message);
                }
            }

            // 自動計算で数値変換する際の前後の半角スペースを取り除く
            if (bIsNumeric && !string.IsNullOrEmpty(sResult))
            {
                sResult = sResult.Trim();
            }

            // The result of LenB is the length that copyStart is checked against. copyStart counts
            // from 1, and IsItemField sets it to 1 when no start is written.
            int textLength = LenB(sResult);

            // A start beyond the end gives an empty value. For example, a 5-long value with
            // copyStart 6 gives "".
            if (copyStart > textLength)
            {
                sResult = string.Empty;
            }
            else
            {
                // Without an explicit length, the length is set to the whole text length. The
                // requested span is then never shorter than the text that remains from copyStart.
                if (!isDesignatedCopyLength)
                {
                    copyLength = textLength;
                }
                // The referenced field's Encoding is passed along with the start and the length,
                // so the cut is made against that field's encoding.
                sResult = Substring(sResult, oItemField.Encoding, copyStart, copyLength);
            }

            // In numeric context the cut text must pass Parse. The parsed number is discarded, and
            // the method still returns the string, but Parse may set the out exception.
            if (bIsNumeric)
            {
                try
                {
                    Parse(sResult, mode, isInputFieldItem, out exception);
                }
                catch(Exception e)
                {
                    // If parsing throws, a table conversion of the field's full Text is tried.
                    // Only its success flag is used here, the converted value is not, and any
                    // exception from the conversion is swallowed.
                    bool bConvertResult = false;
                    if (oItemField.TableConversion)
                    {
                        try
                        {
                            DalleTro.Edit.EditField.EditTable(oItemField.TableNo,
                                                                oItemField.Text,
                                                                this.ProjectFinder,
                                                                false,
                                                                out bConvertResult);

                        }
                        catch(Exception)
                        {
                        }
                    }
                    // Without a successful table conversion, which includes fields with
                    // TableConversion off, the parse failure becomes an error.
                    if (!bConvertResult)
                    {
                        string sErrorMessage = string.Format(System.Globalization.CultureInfo.InvariantCulture, DalleTro.Language.ErrorMessage.EditReferenceFieldDoubleParseError, fieldName);
                        // Date and time fields get their own message. They are never turned into
                        // CalculateExceptionForInputField, even when the field is awaiting input.
                        if (oItemField is LayoutItemDateTime || oItemField is LayoutItemDateTimePart)
                        {
                            sErrorMessage = string.Format(System.Globalization.CultureInfo.InvariantCulture, DalleTro.Language.ErrorMessage.EditReferenceDateTimeFieldParseError, fieldName);
                            if (e is System.OverflowException)
                            {
                                // An OverflowException from Parse is rethrown as is, so callers
                                // can tell an out-of-range value from text that is not a number.
                                throw e;
                            }
                            throw new System.FormatException(sErrorMessage);
                        }
                        if (isInputFieldItem)
                        {
                            // For other fields awaiting input, this exception type is what
                            // CalcFunction catches to show "0" instead of failing.
                            throw new CalculateExceptionForInputField(sErrorMessage);
                        }
                        if (e is System.OverflowException)
                        {
                            throw e;
                        }
                        // A referenced field that is not awaiting input and holds non-numeric text
                        // ends the calculation with a FormatException that names the field.
                        throw new System.FormatException(sErrorMessage);
                    }
                }
            }
            // The returned value is the trimmed and cut text, not the parsed number.
            return sResult;
        }

        /// <summary>
        /// 空文字列の場合、0、または空文字列を返す。
        /// </summary>
        /// <param name="sValue">値</param>
        /// <param name="bZero">0を返すか</param>
        /// <returns>0または空文字列</returns>
        private string ConvertEmptyOrZero(string sValue, bool bZero = false)
        {
            // null and "" are handled alike. A string of blanks is not empty and is returned
            // unchanged. ("", true) gives "0", and (null, false) gives "".
            string sResult;
            if (!string.IsNullOrEmpty(sValue))
            {
                sResult = sValue;
            }
            else
            {
                if (bZero)
                {
                    sResult = "0";
                }
                else
                {
                    sResult = string.Empty;
                }
            }
            return sResult;
        }

        /// <summary>
        /// 13．参数表 
        /// </summary>
        /// <param name="oFunction">関数</param>
        /// <param name="oTokens">トークンリスト</param>
        /// <param name="sFunction">関数名</param>
        /// <param name="mode">モード</param>
        /// <param name="page">処理中ページ番号</param>
        /// <param name="isInputFieldItemForArguments">引数が入力待ち対象の項目かどうか</param>
        /// <param name="exception">例外</param>
        /// <returns>引数</returns>
        private List<string> Arguments(DalleTro.Files.LayoutFileItemCalculateOperator oFunction, 
                                        Queue<DalleTro.Files.LayoutFileItemCalculateOperator> oTokens, 
                                        string sFunction, 
                                        LayoutItem.EditMode mode,
                                        int page,
                                        out List<bool> isInputFieldItemForArguments,
                                        out Exception exception)
        {
            // This list runs parallel to listArguments: the flag at index i belongs to argument i.
            isInputFieldItemForArguments = new List<bool>();
            bool bIsNumeric = true;
            // LEN is compared case-sensitively. It is the only function whose arguments are read
            // as text, untrimmed and unparsed. All other functions get numeric evaluation.
            if (sFunction == "LEN")
            {
                bIsNumeric = false;
            }
            List<string> listArguments = new List<string>();
            DalleTro.Files.LayoutFileItemCalculateOperator oToken;
            exception = null;

            // If the queue is empty, or the next token is not "(", control falls through to the
            // NonArgument exception at the end.
            if (oTokens.Count > 0)
            {
                oToken = oTokens.Peek();
                if (oToken.Token == "(")
                {
                    oTokens.Dequeue();
                    // The token after "(" is only peeked. If "(" was the last token, Queue.Peek
                    // throws InvalidOperationException.
                    oToken = oTokens.Peek();
                    // The caller's order and section are saved here, so they can be restored
                    // however many arguments follow.
                    int order = mOrder;
                    int refNo = mReferencedSectionNo;
                    if (oToken.Token == ")")
                    {
                        // "F()" consumes both brackets and returns an empty list. No section
                        // number is used up for it.
                        oTokens.Dequeue();
                    }
                    else
                    {
                        // Each argument takes a new section number from the shared maximum, and
                        // its order restarts at 1. If the maximum was 2, the first argument
                        // becomes section 3 and a second one becomes section 4.
                        mMaxReferencedSectionNo++;
                        mReferencedSectionNo = mMaxReferencedSectionNo;
                        mOrder = 1;

                        bool isInputFieldItemTemp;
                        // The first argument's exception becomes this method's exception. Later
                        // arguments only fill it in while it is still null.
                        string sTemp = Level0(oTokens, bIsNumeric, mode, page, out isInputFieldItemTemp, out exception);
                        isInputFieldItemForArguments.Add(isInputFieldItemTemp);
                        listArguments.Add(sTemp);

                        // If exactly one entry is left on the argument's stack and it is a real
                        // token, not the DUMMY placeholder that CalcOperator pushes for a result,
                        // the argument was a single operand such as a lone field. No operator
                        // emitted it, so it is output here with order 1. For "A+B" only a DUMMY
                        // remains and nothing is added.
                        if(mOrderStack[mReferencedSectionNo].Count == 1)
                        {
                            DalleTro.Files.LayoutFileItemCalculateOperator oT = mOrderStack[mReferencedSectionNo].Peek();
                            if (oT.TokenClass != Files.TokenClasses.DUMMY)
                            {
                                oT = mOrderStack[mReferencedSectionNo].Pop();
                                oT.ReferencedSectionNo = mReferencedSectionNo;
                                oT.CalculateOrder = 1;
                                mOutputLayoutFileItemCalculateOperators.Add(oT);
                            }
                        }
                        
                        // The function token records its first argument's section, which ties the
                        // function in the output to that argument's entries.
                        oFunction.FirstArgumentReferenceNo = mReferencedSectionNo;
                        // After an argument, the next token must be "," or ")". An empty queue
                        // makes Dequeue throw InvalidOperationException.
                        oToken = oTokens.Dequeue();
                        // The count starts at 2 for the argument after the first comma. Only the
                        // second and third arguments have their section stored on the function
                        // token. A fourth or later argument is evaluated, but its section is not
                        // recorded.
                        int iArgumentNo = 2;
                        while (oToken.Token != ")")
                        {
                            if (oToken.Token == ",")
                            {
                                mMaxReferencedSectionNo++;
                                mReferencedSectionNo = mMaxReferencedSectionNo;
                                mOrder = 1;
                                isInputFieldItemTemp = false;
                                Exception argumentException;
                                // Each further argument gets its own fresh section, and its
                                // exception is kept only if no earlier argument reported one.
                                sTemp = Level0(oTokens, bIsNumeric, mode, page, out isInputFieldItemTemp, out argumentException);
                                if (exception == null)
                                {
                                    exception = argumentException;
                                }
                                isInputFieldItemForArguments.Add(isInputFieldItemTemp);
                                listArguments.Add(sTemp);
                                if (iArgumentNo == 2)
                                {
                                    oFunction.SecondArgumentReferenceNo = mReferencedSectionNo;
                                }
                                else if (iArgumentNo == 3)
                                {
                                    oFunction.ThirdArgumentReferenceNo = mReferencedSectionNo;
                                }
                                iArgumentNo++;
                                // The same single-operand rule as for the first argument: a lone
                                // real token left on this section's stack is output with order 1.
                                if (mOrderStack[mReferencedSectionNo].Count == 1)
                                {
                                    DalleTro.Files.LayoutFileItemCalculateOperator oT = mOrderStack[mReferencedSectionNo].Peek();
                                    if (oT.TokenClass != Files.TokenClasses.DUMMY)
                                    {
                                        oT = mOrderStack[mReferencedSectionNo].Pop();
                                        oT.ReferencedSectionNo = mReferencedSectionNo;
                                        oT.CalculateOrder = 1;
                                        mOutputLayoutFileItemCalculateOperators.Add(oT);
                                    }
                                }
                            }
                            else
                            {
                                // Any token other than "," or ")" between arguments is rejected,
                                // as in "F(1 2)".
                                throw new Exception(DalleTro.Language.ErrorMessage.CalculateError_ArgumentMisMatch);
                            }
                            oToken = oTokens.Dequeue();
                        }
                    }
                    // The caller's section and order are restored, so the operator that encloses
                    // the function call continues its own numbering.
                    mReferencedSectionNo = refNo;
                    mOrder = order;
                    return listArguments;
                }
            }
            // Reached when no "(" follows the function name.
            throw new Exception(DalleTro.Language.ErrorMessage.CalculateError_NonArgument);
        }

        /// <summary>
        /// 演算子に対し２項を計算
        /// </summary>
        /// <param name="oOperator">演算子</param>
        /// <param name="sOperand1">左辺</param>
        /// <param name="isInputFieldItemForOperand1">左辺が入力待ち対象の項目かどうか</param>
        /// <param name="sOperand2">右辺</param>
        /// <param name="isInputFieldItemForOperand2">右辺が入力待ち対象の項目かどうか</param>
        /// <param name="mode">モード</param>
        /// <param name="e">例外</param>
        /// <param name="isInputFieldItem">計算結果（割り算でゼロの場合を含む）が入力待ち対象の項目かどうか</param>
        /// <param name="exception">例外</param>
        /// <returns>左辺と右辺を計算した結果</returns>
        private string CalcOperator(DalleTro.Files.LayoutFileItemCalculateOperator oOperator, 
                                    string sOperand1,
                                    bool isInputFieldItemForOperand1,
                                    string sOperand2, 
                                    bool isInputFieldItemForOperand2, 
                                    LayoutItem.EditMode mode,
                                    Exception e,
                                    out bool isInputFieldItem,
                                    out Exception exception)
        {
            decimal dOperand1, dOperand2;
            DalleTro.Files.LayoutFileItemCalculateOperator opR;
            DalleTro.Files.LayoutFileItemCalculateOperator opL;
            // The operator that is written to the output lists is the object returned by Clone,
            // not oOperator. The instance created on this line is replaced at once.
            DalleTro.Files.LayoutFileItemCalculateOperator sTemp = new DalleTro.Files.LayoutFileItemCalculateOperator();
            sTemp = (DalleTro.Files.LayoutFileItemCalculateOperator)oOperator.Clone();
            // This is the result for any error path that neither sets a value nor throws.
            string sResult = "0";
            // exception starts as the caller's e. The Parse calls below overwrite it, and each
            // time a Parse call leaves it null it is put back to e.
            exception = e;

            // The token is lowercased with the invariant culture before the switch. The symbol
            // operators are unaffected by this.
            switch (oOperator.Token.ToLower(System.Globalization.CultureInfo.InvariantCulture))
            {
                case "+":
                    // "+" is binary at LEVEL3 and a unary sign at LEVEL6. The tokenizer decides
                    // which through PrecedenceLevel.
                    switch (oOperator.PrecedenceLevel)
                    {
                        case DalleTro.Files.PrecedenceLevels.LEVEL3:
                            // The right operand is popped first because it was pushed last. An
                            // operand that is DUMMY is the result of an earlier operation that has
                            // already been output, so only real tokens are output here, each
                            // taking the next order.
                            opR = mOrderStack[mReferencedSectionNo].Pop();
                            opL = mOrderStack[mReferencedSectionNo].Pop();
                            if (opL.TokenClass != Files.TokenClasses.DUMMY)
                            {
                                opL.CalculateOrder = mOrder;
                                opL.ReferencedSectionNo = mReferencedSectionNo;
                                mOutputLayoutFileItemCalculateOperators.Add(opL);
                                mOrder++;
                            }
                            if (opR.TokenClass != Files.TokenClasses.DUMMY)
                            {
                                opR.CalculateOrder = mOrder;
                                opR.ReferencedSectionNo = mReferencedSectionNo;
                                mOutputLayoutFileItemCalculateOperators.Add(opR);
                                mOrder++;
                            }
                            // The operator takes the order after its operands. If B*C has been
                            // reduced before the plus in "A+B*C", then B=1, C=2, *=3, and this
                            // gets A=4, +=5.
                            sTemp.CalculateOrder = mOrder;
                            sTemp.ReferencedSectionNo = mReferencedSectionNo;
                            // mOutputOperators collects only operators.
                            // mOutputLayoutFileItemCalculateOperators collects operands and
                            // operators together.
                            mOutputOperators.Add(sTemp);
                            mOutputLayoutFileItemCalculateOperators.Add(sTemp);
                            mOrder++;
                            opR = new DalleTro.Files.LayoutFileItemCalculateOperator();
                            opR.TokenClass = Files.TokenClasses.DUMMY;
                            // A DUMMY is pushed to stand for this result, so an enclosing operator
                            // sees an already-output operand.
                            mOrderStack[mReferencedSectionNo].Push(opR);
                            dOperand1 = Parse(sOperand1, mode, isInputFieldItemForOperand1, out exception);
                            if (exception == null)
                            {
                                exception = e;
                            }
                            dOperand2 = Parse(sOperand2, mode, isInputFieldItemForOperand2, out exception);
                            if (exception == null)
                            {
                                exception = e;
                            }
                            // The result is awaiting input if either operand is.
                            isInputFieldItem = isInputFieldItemForOperand1 ? true : isInputFieldItemForOperand2;
                            try
                            {
                                // Decimal addition throws OverflowException beyond the decimal
                                // range, and that is handled below.
                                sResult = ToString((dOperand2 + dOperand1));
                            }
                            catch (Exception ex)
                            {
                                // In Command and ExCommand modes the error is never raised. Either
                                // way the result is zero, written as ToString(0) when an operand
                                // is awaiting input and as the initial "0" otherwise.
                                if (mode == LayoutItem.EditMode.Command || mode == LayoutItem.EditMode.ExCommand)
                                {
                                    if (isInputFieldItem)
                                    {
                                        sResult = ToString((decimal)0);
                                    }
                                }
                                else
                                {
                                    // In other modes a failure with an operand awaiting input
                                    // yields "0" and records a CalculateExceptionForInputField
                                    // when no exception is set yet. Any other failure is rethrown.
                                    if (isInputFieldItem)
                                    {
                                        if (exception == null)
                                        {
                                            exception = new CalculateExceptionForInputField(ex.Message);
                                        }
                                        sResult = "0";
                                    }
                                    else
                                    {
                                        throw ex;
                                    }
                                }
                            }
                            break;
                        case DalleTro.Files.PrecedenceLevels.LEVEL6:
                            // The unary plus uses only sOperand1 and leaves the section stack
                            // unchanged. The result is the operand passed through Parse and
                            // ToString.
                            isInputFieldItem = isInputFieldItemForOperand1 ? true : isInputFieldItemForOperand2;
                            opL = mOrderStack[mReferencedSectionNo].Peek();
                            dOperand2 = Parse(sOperand1, mode, isInputFieldItemForOperand1, out exception);
                            if (exception == null)
                            {
                                exception = e;
                            }
                            sResult = ToString(dOperand2);
                            break;
                        default:
                            throw new Exception(DalleTro.Language.ErrorMessage.CalculateError_UnknownOperator);
                    }
                    break;
                case "-":
                    switch (oOperator.PrecedenceLevel)
                    {
                        case DalleTro.Files.PrecedenceLevels.LEVEL3:
                            opR = mOrderStack[mReferencedSectionNo].Pop();
                            opL = mOrderStack[mReferencedSectionNo].Pop();
                            // If the left operand is a real token but the right one is DUMMY, the
                            // right side was computed first, as in "A-(B*C)". Every entry already
                            // output for this section with an order above 0 moves up by one, and A
                            // takes order 1. From B=1, C=2, *=3 (mOrder 4) this gives A=1, B=2,
                            // C=3, *=4, and "-" then gets 5.
                            if (opL.TokenClass != Files.TokenClasses.DUMMY)
                            {
                                if (opR.TokenClass == Files.TokenClasses.DUMMY)
                                {
                                    foreach (DalleTro.Files.LayoutFileItemCalculateOperator Temp in mOutputLayoutFileItemCalculateOperators)
                                    {
                                        if (Temp.CalculateOrder > 0 && Temp.ReferencedSectionNo == mReferencedSectionNo)
                                        {
                                            Temp.CalculateOrder = Temp.CalculateOrder + 1;
                                        }
                                    }
                                    opL.CalculateOrder = 1;
                                    opL.ReferencedSectionNo = mReferencedSectionNo;
                                    mOutputLayoutFileItemCalculateOperators.Add(opL);
                                    mOrder++;
                                }
                                else
                                {
                                    // Both operands are real tokens or only the right one is: the
                                    // left operand takes the next order, as it does for "+".
                                    opL.CalculateOrder = mOrder;
                                    opL.ReferencedSectionNo = mReferencedSectionNo;
                                    mOutputLayoutFileItemCalculateOperators.Add(opL);
                                    mOrder++;
                                }
                            }
                            if (opR.TokenClass != Files.TokenClasses.DUMMY)
                            {
                                opR.CalculateOrder = mOrder;
                                opR.ReferencedSectionNo = mReferencedSectionNo;
                                mOutputLayoutFileItemCalculateOperators.Add(opR);
                                mOrder++;
                            }
                            sTemp.CalculateOrder = mOrder;
                            sTemp.ReferencedSectionNo = mReferencedSectionNo;
                            mOutputOperators.Add(sTemp);
                            mOutputLayoutFileItemCalculateOperators.Add(sTemp);
                            mOrder++;
                            opR = new DalleTro.Files.LayoutFileItemCalculateOperator();
                            opR.TokenClass = Files.TokenClasses.DUMMY;
                            mOrderStack[mReferencedSectionNo].Push(opR);
                            dOperand1 = Parse(sOperand1, mode, isInputFieldItemForOperand1, out exception);
                            if (exception == null)
                            {
                                exception = e;
                            }
                            dOperand2 = Parse(sOperand2, mode, isInputFieldItemForOperand2, out exception);
                            if (exception == null)
                            {
                                exception = e;
                            }
                            isInputFieldItem = isInputFieldItemForOperand1 ? true : isInputFieldItemForOperand2;
                            try
                            {
                                // The operand order matters here: operand 1 minus operand 2.
                                sResult = ToString((dOperand1 - dOperand2));
                            }
                            catch (Exception ex)
                            {
                                if (mode == LayoutItem.EditMode.Command || mode == LayoutItem.EditMode.ExCommand)
                                {
                                    if (isInputFieldItem)
                                    {
                                        sResult = ToString((decimal)0);
                                    }
                                }
                                else
                                {
                                    if (isInputFieldItem)
                                    {
                                        if (exception == null)
                                        {
                                            exception = new CalculateExceptionForInputField(ex.Message);
                                        }
                                        sResult = "0";
                                    }
                                    else
                                    {
                                        throw ex;
                                    }
                                }
                            }
                            break;
                        case DalleTro.Files.PrecedenceLevels.LEVEL6:
                            // The unary minus also leaves the section stack unchanged and
                            // multiplies by -1. "-3" gives -3, and a nested "-(-2)" gives 2.
                            isInputFieldItem = isInputFieldItemForOperand1 ? true : isInputFieldItemForOperand2;
                            dOperand1 = Parse(sOperand1, mode, isInputFieldItemForOperand1, out exception);
                            if (exception == null)
                            {
                                exception = e;
                            }
                            sResult = ToString((((decimal)-1) * (dOperand1)));
                            break;
                        default:
                            throw new Exception(DalleTro.Language.ErrorMessage.CalculateError_UnknownOperator);
                    }
                    break;
                case "*":
                    // "*" outputs its operands, itself and a DUMMY result in the same way as the
                    // binary "+".
                    opR = mOrderStack[mReferencedSectionNo].Pop();
                    opL = mOrderStack[mReferencedSectionNo].Pop();
                    if (opL.TokenClass != Files.TokenClasses.DUMMY)
                    {
                        opL.CalculateOrder = mOrder;
                        opL.ReferencedSectionNo = mReferencedSectionNo;
                        mOutputLayoutFileItemCalculateOperators.Add(opL);
                        mOrder++;
                    }
                    if (opR.TokenClass != Files.TokenClasses.DUMMY)
                    {
                        opR.CalculateOrder = mOrder;
                        opR.ReferencedSectionNo = mReferencedSectionNo;
                        mOutputLayoutFileItemCalculateOperators.Add(opR);
                        mOrder++;
                    }
                    sTemp.CalculateOrder = mOrder;
                    sTemp.ReferencedSectionNo = mReferencedSectionNo;
                    mOutputOperators.Add(sTemp);
                    mOutputLayoutFileItemCalculateOperators.Add(sTemp);
                    mOrder++;
                    opR = new DalleTro.Files.LayoutFileItemCalculateOperator();
                    opR.TokenClass = Files.TokenClasses.DUMMY;
                    mOrderStack[mReferencedSectionNo].Push(opR);
                    dOperand1 = Parse(sOperand1, mode, isInputFieldItemForOperand1, out exception);
                    if (exception == null)
                    {
                        exception = e;
                    }
                    dOperand2 = Parse(sOperand2, mode, isInputFieldItemForOperand2, out exception);
                    if (exception == null)
                    {
                        exception = e;
                    }
                    isInputFieldItem = isInputFieldItemForOperand1 ? true : isInputFieldItemForOperand2;
                    try
                    {
                        // Decimal multiplication may overflow. The catch handles that as it does
                        // for addition.
                        sResult = ToString((dOperand2 * dOperand1));
                    }
                    catch (Exception ex)
                    {
                        if (mode == LayoutItem.EditMode.Command || mode == LayoutItem.EditMode.ExCommand)
                        {
                            if (isInputFieldItem)
                            {
                                sResult = ToString((decimal)0);
                            }
                        }
                        else
                        {
                            if (isInputFieldItem)
                            {
                                if (exception == null)
                                {
                                    exception = new CalculateExceptionForInputField(ex.Message);
                                }
                                sResult = "0";
                            }
                            else
                            {
                                throw ex;
                            }
                        }
                    }
                    break;
                case "/":
                    // "/" uses the same order shift as "-" when only its right side is an
                    // already-computed result.
                    opR = mOrderStack[mReferencedSectionNo].Pop();
                    opL = mOrderStack[mReferencedSectionNo].Pop();
                    if (opL.TokenClass != Files.TokenClasses.DUMMY)
                    {
                        if (opR.TokenClass == Files.TokenClasses.DUMMY)
                        {
                            foreach (DalleTro.Files.LayoutFileItemCalculateOperator Temp in mOutputLayoutFileItemCalculateOperators)
                            {
                                if (Temp.CalculateOrder > 0 && Temp.ReferencedSectionNo == mReferencedSectionNo)
                                {
                                    Temp.CalculateOrder = Temp.CalculateOrder + 1;
                                }
                            }
                            opL.CalculateOrder = 1;
                            opL.ReferencedSectionNo = mReferencedSectionNo;
                            mOutputLayoutFileItemCalculateOperators.Add(opL);
                            mOrder++;
                        }
                        else
                        {
                            opL.CalculateOrder = mOrder;
                            opL.ReferencedSectionNo = mReferencedSectionNo;
                            mOutputLayoutFileItemCalculateOperators.Add(opL);
                            mOrder++;
                        }
                    }
                    if (opR.TokenClass != Files.TokenClasses.DUMMY)
                    {
                        opR.CalculateOrder = mOrder;
                        opR.ReferencedSectionNo = mReferencedSectionNo;
                        mOutputLayoutFileItemCalculateOperators.Add(opR);
                        mOrder++;
                    }
                    sTemp.CalculateOrder = mOrder;
                    sTemp.ReferencedSectionNo = mReferencedSectionNo;
                    mOutputOperators.Add(sTemp);
                    mOutputLayoutFileItemCalculateOperators.Add(sTemp);
                    mOrder++;
                    opR = new DalleTro.Files.LayoutFileItemCalculateOperator();
                    opR.TokenClass = Files.TokenClasses.DUMMY;
                    mOrderStack[mReferencedSectionNo].Push(opR);
                    // The flag is set before parsing here. It combines both operands, but division
                    // by zero only looks at the divisor's own flag.
                    isInputFieldItem = isInputFieldItemForOperand1 ? true : isInputFieldItemForOperand2;
                    dOperand1 = Parse(sOperand1, mode, isInputFieldItemForOperand1, out exception);
                    if (exception == null)
                    {
                        exception = e;
                    }
                    dOperand2 = Parse(sOperand2, mode, isInputFieldItemForOperand2, out exception);
                    if (exception == null)
                    {
                        exception = e;
                    }
                    try
                    {
                        // A decimal division by zero throws DivideByZeroException.
                        sResult = ToString((dOperand1 / dOperand2));
                    }
                    catch (Exception ex)
                    {
                        if (mode == LayoutItem.EditMode.Command || mode == LayoutItem.EditMode.ExCommand)
                        {
                            // In Command modes, ToString(0) is used when the divisor is zero and
                            // awaiting input, or when another error occurs with any operand
                            // awaiting input. In every other case sResult keeps its initial "0"
                            // and nothing is thrown.
                            if (ex is System.DivideByZeroException && isInputFieldItemForOperand2 || !(ex is System.DivideByZeroException) && isInputFieldItem)
                            {
                                sResult = ToString((decimal)0);
                            }
                        }
                        else
                        {
                            // In other modes a zero divisor is tolerated only when the divisor
                            // itself is awaiting input. With "A/B", where only A waits for input
                            // and B is 0, the DivideByZeroException propagates.
                            if (ex is System.DivideByZeroException)
                            {
                                if (isInputFieldItemForOperand2)
                                {
                                    if (exception == null)
                                    {
                                        exception = new CalculateExceptionForInputField(ex.Message);
                                    }
                                    sResult = "0";
                                }
                                else
                                {
                                    throw ex;
                                }
                            }
                            else
                            {
                                // Errors other than division by zero, such as overflow, follow the
                                // same rule as addition: "0" plus a recorded exception when either
                                // operand awaits input, and a rethrow otherwise.
                                if (isInputFieldItem)
                                {
                                    if (exception == null)
                                    {
                                        exception = new CalculateExceptionForInputField(ex.Message);
                                    }
                                    sResult = "0";
                                }
                                else
                                {
                                    throw ex;
                                }
                            }
                        }
                    }
                    break;
                case "\\":
                    // "\\" is integer division. It outputs its operands and applies the order
                    // shift exactly as "/" does.
                    opR = mOrderStack[mReferencedSectionNo].Pop();
                    opL = mOrderStack[mReferencedSectionNo].Pop();
                    if (opL.TokenClass != Files.TokenClasses.DUMMY)
                    {
                        if (opR.TokenClass == Files.TokenClasses.DUMMY)
                        {
                            foreach (DalleTro.Files.LayoutFileItemCalculateOperator Temp in mOutputLayoutFileItemCalculateOperators)
                            {
                                if (Temp.CalculateOrder > 0 && Temp.ReferencedSectionNo == mReferencedSectionNo)
                                {
                                    Temp.CalculateOrder = Temp.CalculateOrder + 1;
                                }
                            }
                            opL.CalculateOrder = 1;
                            opL.ReferencedSectionNo = mReferencedSectionNo;
                            mOutputLayoutFileItemCalculateOperators.Add(opL);
                            mOrder++;
                        }
                        else
                        {
                            opL.CalculateOrder = mOrder;
                            opL.ReferencedSectionNo = mReferencedSectionNo;
                            mOutputLayoutFileItemCalculateOperators.Add(opL);
                            mOrder++;
                        }
                    }
                    if (opR.TokenClass != Files.TokenClasses.DUMMY)
                    {
                        opR.CalculateOrder = mOrder;
                        opR.ReferencedSectionNo = mReferencedSectionNo;
                        mOutputLayoutFileItemCalculateOperators.Add(opR);
                        mOrder++;
                    }
                    sTemp.CalculateOrder = mOrder;
                    sTemp.ReferencedSectionNo = mReferencedSectionNo;
                    mOutputOperators.Add(sTemp);
                    mOutputLayoutFileItemCalculateOperators.Add(sTemp);
                    mOrder++;
                    opR = new DalleTro.Files.LayoutFileItemCalculateOperator();
                    opR.TokenClass = Files.TokenClasses.DUMMY;
                    mOrderStack[mReferencedSectionNo].Push(opR);
                    isInputFieldItem = isInputFieldItemForOperand1 ? true : isInputFieldItemForOperand2;
                    dOperand1 = Parse(sOperand1, mode, isInputFieldItemForOperand1, out exception);
                    if (exception == null)
                    {
                        exception = e;
                    }
                    dOperand2 = Parse(sOperand2, mode, isInputFieldItemForOperand2, out exception);
                    if (exception == null)
                    {
                        exception = e;
                    }
                    try
                    {
                        decimal dValue1;
                        decimal dValue2;
                        // Each operand is truncated toward zero: Floor when positive, Ceiling
                        // otherwise. 7.9 becomes 7 and -7.9 becomes -7.
                        if (dOperand1 > 0)
                        {
                            dValue1 = System.Math.Floor(dOperand1);
                        }
                        else
                        {
                            dValue1 = System.Math.Ceiling(dOperand1);
                        }
                        if (dOperand2 > 0)
                        {
                            dValue2 = System.Math.Floor(dOperand2);
                        }
                        else
                        {
                            dValue2 = System.Math.Ceiling(dOperand2);
                        }
                        // A divisor between -1 and 1, such as 0.5, truncates to 0, and this
                        // division then throws DivideByZeroException.
                        decimal dResult = dValue1 / dValue2;
                        // The quotient is truncated toward zero. 7.9 \ 2.5 becomes 7 / 2 = 3.5,
                        // giving 3, and -7 \ 2 becomes -3.5, giving -3.
                        if (dResult > 0)
                        {
                            sResult = ToString(System.Math.Floor(dResult));
                        }
                        else
                        {
                            sResult = ToString(System.Math.Ceiling(dResult));
                        }
                    }
                    catch (Exception ex)
                    {
                        // The error handling is the same as for "/". Only the divisor's flag
                        // matters for a zero divisor.
                        if (mode == LayoutItem.EditMode.Command || mode == LayoutItem.EditMode.ExCommand)
                        {
                            if (ex is System.DivideByZeroException && isInputFieldItemForOperand2 || !(ex is System.DivideByZeroException) && isInputFieldItem)
                            {
                                sResult = ToString((decimal)0);
                            }
                        }
                        else
                        {
                            if (ex is System.DivideByZeroException)
                            {
                                if (isInputFieldItemForOperand2)
                                {
                                    if (exception == null)
                                    {
                                        exception = new CalculateExceptionForInputField(ex.Message);
                                    }
                                    sResult = "0";
                                }
                                else
                                {
                                    throw ex;
                                }
                            }
                            else
                            {
                                if (isInputFieldItem)
                                {
                                    if (exception == null)
                                    {
                                        exception = new CalculateExceptionForInputField(ex.Message);
                                    }
                                    sResult = "0";
                                }
                                else
                                {
                                    throw ex;
                                }
                            }
                        }
                    }
                    break;
                default:
                    // Any operator text other than the five handled above is rejected.
                    throw new Exception(DalleTro.Language.ErrorMessage.CalculateError_UnknownOperator);
            }
            return sResult;
        }

        /// <summary>
        /// ファンクションに対し計算
        /// </summary>
        /// <param name="oFunction">ファンクション</param>
        /// <param name="oTokens">トークンリスト</param>
        /// <param name="mode">LayoutMode</param>
        /// <param name="page">処理中ページ番号</param>
        /// <param name="isInputFieldItem">計算結果が入力待ち対象の項目かどうか</param>
        /// <param name="exception">例外</param>
        /// <returns>計算結果</returns>
        private string CalcFunction(DalleTro.Files.LayoutFileItemCalculateOperator oFunction, 
                                    Queue<DalleTro.Files.LayoutFileItemCalculateOperator> oTokens, 
                                    LayoutItem.EditMode mode,
                                    int page,
                                    out bool isInputFieldItem,
                                    out Exception exception)
        {
            string sFunction = oFunction.Token;
            // GetFunction maps the token text to a function value. null means the name is not
            // known.
            DalleTro.Files.CalculateFunctions? eFunction = GetFunction(sFunction);
            if (!eFunction.HasValue)
            {
                throw new Exception(DalleTro.Language.ErrorMessage.CalculateError_UnknownFunction);
            }

            List<bool> isInputFieldItemForArguments = new List<bool>();
            // Arguments consumes the whole bracketed list from the queue. Its out exception
            // becomes the starting exception of this method.
            List<string> arguments = Arguments(oFunction, oTokens, sFunction, mode, page, out isInputFieldItemForArguments, out exception);
            string result;
            try
            {
                // Run receives the argument strings with their parallel input-waiting flags, and
                // it decides the result's flag.
                result = DalleTro.CalculateFunction.Run(eFunction.Value, arguments, isInputFieldItemForArguments, out isInputFieldItem);
            }
            catch(Exception ex)
            {
                // 計算の中で入力待ちのフィールド値を参照している場合に、参照先が入力対象の場合はエディタ上は値を表示しない
                if (ex is CalculateExceptionForInputField)
                {
                    // Only CalculateExceptionForInputField is absorbed, with result 0 and the flag
                    // set. Outside Command modes the exception is kept when none was set before.
                    // Anything else is rethrown with "throw;".
                    isInputFieldItem = true;
                    result = ToString((System.Decimal)0);
                    if (mode != LayoutItem.EditMode.Command && mode != LayoutItem.EditMode.ExCommand && exception == null)
                    {
                        exception = ex;
                    }
                }
                else
                {
                    throw;
                }
            }
            return result;
        }

        /// <summary>
        /// 値がフィールドかを返す
        /// </summary>
        /// <param name="sToken">［1］ </param>
        /// <param name="itemField">値がフィールドの場合は、指定された文字列に合致する名前を持つアイテムを返す</param>
        /// <param name="fieldCopyStart">抜き出し開始桁</param>
        /// <param name="fieldCopyLength">抜き出し文字長</param>
        /// <param name="isDesignatedCopyLength">抜き出し文字長が指定されているフィールドかどうか</param>
        /// <returns>値がフィールドかを返す</returns>
        private bool IsItemField(string sToken, 
                                    out LayoutItemField itemField, 
                                    out int fieldCopyStart,
                                    out int fieldCopyLength,
                                    out bool isDesignatedCopyLength)
        {
            // The out values start at these defaults. itemField can already hold the found field
            // when a later check returns false.
            itemField = null;
            fieldCopyStart = 0;
            fieldCopyLength = 0;
            isDesignatedCopyLength = false;
            string itemFieldName = sToken;

            // The shortest accepted token is three characters long, a bracket pair around one
            // character such as "[A]".
            if (itemFieldName.Length < 3)
            {
                return false;
            }
            if (itemFieldName.Substring(0, 1) != "[")
            {
                return false;
            }
            else
            {
                // Both brackets are stripped, so "[AMOUNT,2,3]" becomes "AMOUNT,2,3".
                itemFieldName = itemFieldName.Substring(1);
            }
            if(itemFieldName.Substring(itemFieldName.Length - 1, 1) != "]")
            {
                return false;
            }
            else
            {
                itemFieldName = itemFieldName.Substring(0, itemFieldName.Length -1);
            }
            // The text is split on commas. With more than one part, the last two parts are taken
            // as the copy start and the copy length.
            string[] itemFieldNames = itemFieldName.Split(',');
            if (itemFieldNames.Length < 1)
            {
                return false;
            }

            StringBuilder items = new StringBuilder();
            if (itemFieldNames.Length == 1)
            {
                items.Append(itemFieldNames[0]);
            }
            else
            {
                // The parts before the last two are joined again with commas, so a name that
                // contains commas is rebuilt. "[A,B,2,3]" gives the name "A,B", start "2" and
                // length "3".
                for(int i = 0; i < itemFieldNames.Length - 2; i++)
                {
                    if(i != 0)
                    {
                        items.Append(",");
                    }
                    items.Append(itemFieldNames[i]);
                }
            }

            DalleTro.Finder.LayoutItemFinder finder = this.LayoutFinder;
            if (finder != null)
            {
                IList<LayoutItemField> fields = finder.AllFields;
            }

            // The lookup uses the rebuilt name. An item that is not a LayoutItemField gives null
            // and the method returns false.
            itemField = finder.GetLayoutItem(items.ToString()) as LayoutItemField;
            if (itemField == null)
            {
                return false;
            }

            if (itemFieldNames.Length == 1)
            {
                // When no start is written, the copy starts at position 1.
                fieldCopyStart = 1;
            }
            else
            {
                // A written start must pass IsDigit and convert to a positive integer. ToInt falls
                // back to -1, and the check that follows rejects that.
                if (!IsDigit(itemFieldNames[itemFieldNames.Length - 2], false))
                {
                    return false;
                }
                fieldCopyStart = ToInt(itemFieldNames[itemFieldNames.Length - 2], -1);
                if (fieldCopyStart <= 0)
                {
                    return false;
                }
            }
            if (itemFieldNames.Length == 1)
            {
                // When no length is written, the referenced field's own length is used through
                // GetLength, and isDesignatedCopyLength stays false. GetValue later widens such a
                // length to the full text length.
                fieldCopyLength = GetLength(itemField);
            }
            else
            {
                if (!IsDigit(itemFieldNames[itemFieldNames.Length - 1], false))
                {
                    return false;
                }
                // A written length must also be a positive integer. Only then is the length marked
                // as explicitly given.
                fieldCopyLength = ToInt(itemFieldNames[itemFieldNames.Length - 1], -1);
                if (fieldCopyLength <= 0)
                {
                    return false;
                }
                else
                {
                    isDesignatedCopyLength = true;
                }
            }
            return true;
        }

        /// <summary>
        /// 計算対象の参照先になるかを返す
        /// </summary>
        /// <param name="field">対象のフィールド</param>
        /// <param name="allFields">すべてのフィールド</param>
        /// <returns>計算対象の参照先になるならばtrue</returns>
        public bool IsEnableCaluclatoinReference(LayoutItemField field, IList<LayoutItemField> allFields)
        {
            // Only the listed field kinds can be referenced. A table input field qualifies only
            // when its Parent is a text or barcode field, and every other kind returns false.
            bool enableReference = false;
            if (field is LayoutItemText)
            {
                enableReference = true;
            }
            else if (field is LayoutItemBarcode)
            {
                enableReference = true;
            }
            else if (field is LayoutItemDateTime)
            {
                enableReference = true;
            }
            else if (field is LayoutItemDateTimeAdditionalValue)
            {
                enableReference = true;
            }
            else if (field is LayoutItemDateTimePart)
            {
                enableReference = true;
            }
            else if (field is LayoutItemPrice)
            {
                enableReference = true;
            }
            else if (field is LayoutItemPriceCalcResult)
            {
                enableReference = true;
            }
            else if (field is LayoutItemScanDataSetField)
            {
                enableReference = true;
            }
            else if (field is LayoutItemTableInput)
            {
                LayoutItemTableInput oLItem = field as LayoutItemTableInput;
                if (oLItem.Parent is LayoutItemText)
                {
                    enableReference = true;
                }
                if (oLItem.Parent is LayoutItemBarcode)
                {
                    enableReference = true;
                }
            }
            else if (field is LayoutItemJoinInput)
            {
                enableReference = true;
            }
            else
            {
                enableReference = false;
            }
            if (enableReference)
            {
                // A field qualifies only if all its data sources qualify too, checked recursively
                // and combined with &=. A text field with any data source of an unlisted kind
                // therefore returns false.
                IList<LayoutItemField> dataSources = field.GetDataSourceFields(allFields);
                foreach (LayoutItemField f in dataSources)
                {
                    enableReference &= IsEnableCaluclatoinReference(f, allFields);
                }
                return enableReference;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// 作成対象のフィールド長を返す
        /// </summary>
        /// <param name="oVariableItem">作成対象のフィールド</param>
        /// <returns>作成対象のフィールド長</returns>
        private int GetLength(LayoutItemField oVariableItem)
        {
            // A null field gives 1. Otherwise the field's ReferenceFieldLength is returned.
            int iLength = 1;
            if (oVariableItem != null)
            {
                iLength = oVariableItem.ReferenceFieldLength;
            }
            return iLength;
        }
    }
}
