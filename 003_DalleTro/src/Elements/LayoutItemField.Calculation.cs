/*
 * Tokenizes and checks the calculation expression of a layout field, then evaluates a token queue
 * by recursive descent. Analyze scans the text into LayoutFileItemCalculateOperator tokens:
 * bracketed field references, quoted strings, numbers, operators and function names. It validates
 * each referenced field, collects the fields used, and then runs whole-list syntax checks.
 * CreateQueue turns a token list into a queue that Level0 consumes: each LevelN reads an operand
 * from the next level, and LevelN_Prime folds the operators of its own level, while Level6 and
 * Level7 handle prefix and postfix operators. Parse and ToString convert between text and decimal,
 * and the levels thread an input-field flag and the first error through out parameters.
 */
using DalleTro.Elements;
using DalleTro.Files;
using DalleTro.Language;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Globalization;

namespace DalleTro.Elements
{
    public abstract partial class LayoutItemField: LayoutItem
    {
        #region 演算式項目

        #region 解析

        #region -[Analyze]-
        /// <summary>演算式を解析します</summary>
        /// <param name="sLine">演算式</param>
        /// <param name="oItems">演算式で使われる演算子を格納するリスト</param>
        /// <param name="oUsedLayoutItemFields">演算式で使われれる項目を格納する</param>
        /// <param name="sError">演算式の定義が誤っている際に出力するエラーメッセージを取得する</param>
        /// <returns>構文の解析に成功した場合はTrue、失敗した場合はFalse</returns>
        private bool Analyze(string sLine, out List<LayoutFileItemCalculateOperator> oItems, out List<LayoutItemField> oUsedLayoutItemFields, out string sError)
        {
            // bResult starts true and turns false at the first problem. The scanning loop then
            // exits with break, and each later stage runs only while bResult is still true.
            bool bResult = true;
            oItems = new List<LayoutFileItemCalculateOperator>();
            oUsedLayoutItemFields = new List<LayoutItemField>();
            sError = string.Empty;
            // bPrevNGObject is true right after an operand token (a field, string, number or
            // function name) and false after any operator token. An operand that arrives while it
            // is true is rejected, so input such as "1 2" or "[A]\"x\"" fails.
            bool bPrevNGObject = false;

            // nBracket counts "(" and nBracket2 counts ")". Only their totals are compared after
            // scanning, so misplaced pairs such as ")(" are left to the final syntax checks.
            int nBracket = 0;
            int nBracket2 = 0;

            // Null or empty text is an error. A line made only of spaces or tabs is not caught
            // here.
            if (string.IsNullOrEmpty(sLine))
            {
                sError = ErrorMessage.CalculateError_ValidateEmpty;
                bResult = false;
                return bResult;
            }

            // The appended space is consumed by the whitespace branch. Any token that runs to the
            // end of the input therefore stops before the last index, except an unclosed quoted
            // string, which takes the space into its token.
            sLine += " ";
            int nIdx = 0;
            while (nIdx <= sLine.Length - 1)
            {
                // Each pass reads one character, and the branches below pick the token kind from
                // that first character.
                string sCh = sLine.Substring(nIdx, 1);

                if (sCh == "[")
                {
                    // nNextIdx stays -1 unless some "]"-terminated span starting at this "[" is
                    // accepted as a field. oItemField and oOperator hold the most recent accepted
                    // match.
                    int nNextIdx = -1;
                    LayoutItemField oItemField = null;
                    LayoutFileItemCalculateOperator oOperator = null;

                    var oToken = new StringBuilder(sCh);
                    nIdx++;
                    // This loop does not stop at the first "]". It runs to the end of the line and
                    // re-tests the growing token at every "]", so nNextIdx ends after the longest
                    // span IsItemField accepts, and nIdx is later rewound to it. Example
                    // "[A]+[B]": "[A]" is accepted with nNextIdx 3, then "[A]+[B]" is tested at
                    // its closing "]". If that longer span is not accepted, scanning resumes at
                    // index 3 with "+".
                    while (nIdx <= sLine.Length - 1)
                    {
                        if (sLine.Substring(nIdx, 1) == "]")
                        {
                            oToken.Append(sLine.Substring(nIdx, 1));
                            nIdx++;

                            // IsItemField also yields a copy start, a copy length and whether the
                            // length was given explicitly. These are stored on the token below and
                            // range-checked against the field length after the loop.
                            if (IsItemField(oToken.ToString(), out LayoutItemField oLayoutItemField, out int nFieldCopyStart, out int nFieldCopyLength, out bool isDesignatedCopyLength))
                            {
                                nNextIdx = nIdx;
                                oItemField = oLayoutItemField;

                                // 自身の項目を参照する場合は循環参照となるためエラーとする
                                if (string.Equals(oLayoutItemField.Name, this.Name))
                                {
                                    // The message shows the name with leading spaces trimmed,
                                    // while the self-reference test above compares the untrimmed
                                    // names. These early returns skip every remaining check,
                                    // including bracket balance, and leave oItems holding only the
                                    // tokens read so far.
                                    string sName = oLayoutItemField.Name.TrimStart(' ');
                                    sError = String.Format(CultureInfo.InvariantCulture, ErrorMessage.EditReferenceCircularError, sName);
                                    bResult = false;
                                    return bResult;
                                }

                                // ジョイン、参照項目の場合
                                ReferenceFieldAllowedTypes isAllowedReferenceField = IsAllowedReferenceField(oLayoutItemField, FieldReferenceTypes.Join);
                                // The field is checked with FieldReferenceTypes.Join, and three
                                // outcomes matter: NotAllowed and CircularReference each return an
                                // error, and any other value lets the field through to the
                                // calculation check.
                                if (ReferenceFieldAllowedTypes.NotAllowed == isAllowedReferenceField)
                                {
                                    // 参照項目の場合は、ジョイン項目のみ使用可能
                                    // その他の要素は参照不可
                                    string sName = oLayoutItemField.Name.TrimStart(' ');
                                    sError = String.Format(CultureInfo.InvariantCulture, ErrorMessage.EditReferenceFieldTypeError, sName);
                                    bResult = false;
                                    return bResult;
                                }

                                if (ReferenceFieldAllowedTypes.CircularReference == isAllowedReferenceField)
                                {
                                    // 循環参照の可能性があるため、参照不可
                                    string sName = oLayoutItemField.Name.TrimStart(' ');
                                    sError = String.Format(CultureInfo.InvariantCulture, ErrorMessage.EditReferenceCircularError, sName);
                                    bResult = false;
                                    return bResult;
                                }

                                // 計算に使用可能かチェック
                                if (!this.IsEnableCaluclatoinReference(oItemField, oItemField.LayoutFinder.AllFields))
                                {
                                    // The calculation check receives the candidate field and every
                                    // field known to its LayoutFinder. It runs at each accepted
                                    // span, so a failure on any candidate span ends Analyze.
                                    string sName = oLayoutItemField.Name.TrimStart(' ');
                                    sError = String.Format(CultureInfo.InvariantCulture, ErrorMessage.EditReferenceDisableCalculateFieldError, sName);
                                    bResult = false;
                                    return bResult;
                                }

                                // Token keeps the bracketed text exactly as written, for example
                                // "[A]". FieldName keeps the resolved field name, and the copy
                                // settings come from IsItemField.
                                oOperator = new LayoutFileItemCalculateOperator
                                {
                                    Token = oToken.ToString(),
                                    TokenClass = TokenClasses.VARIABLE,
                                    FieldName = oLayoutItemField != null ? oLayoutItemField.Name : null,
                                    FieldCopyStart = nFieldCopyStart,
                                    FieldCopyLength = nFieldCopyLength,
                                    IsDesignatedCopyLength = isDesignatedCopyLength
                                };
                            }
                        }
                        else
                        {
                            // Every character other than "]" is appended, including spaces and
                            // operators, so a candidate span can cross several tokens.
                            oToken.Append(sLine.Substring(nIdx, 1));
                            nIdx++;
                        }
                    }

                    // No span was accepted. Because the inner loop consumed the rest of the line,
                    // the message shows everything from "[" to the end, trailing space included.
                    if (nNextIdx == -1)
                    {
                        sError = string.Format(ErrorMessage.CalculateError_InvalidObject, oToken.ToString());
                        bResult = false;
                        break;
                    }

                    // Start range check. With a field length of 5, a start of 6 gives 5 > 5, which
                    // is false and passes; a start of 7 gives 6 > 5 and fails.
                    if (oOperator.FieldCopyStart - 1 > this.GetLength(oItemField))
                    {
                        sError = ErrorMessage.CalculateError_ObjectStartPos;
                        bResult = false;
                        break;
                    }

                    // End range check. With a field length of 5, start 3 and length 4 give 4 + 3 -
                    // 1 = 6 > 5, which is an ObjectLength error, while start 2 and length 4 give 5
                    // and pass.
                    if (oOperator.FieldCopyLength + oOperator.FieldCopyStart - 1 > this.GetLength(oItemField))
                    {
                        sError = ErrorMessage.CalculateError_ObjectLength;
                        bResult = false;
                        break;
                    }

                    // A field directly after another operand, for example "1[A]", is rejected.
                    if (bPrevNGObject)
                    {
                        sError = string.Format(ErrorMessage.CalculateError_NonOperatorObject, oItemField != null ? oItemField.Name : string.Empty);
                        bResult = false;
                        break;
                    }

                    // 直前が ")" による演算子でないかチェック
                    if (oItems.Count > 0)
                    {
                        // This check is needed because ")" goes through the operator branch, which
                        // clears bPrevNGObject. Without it "(1)[A]" would pass the operand-order
                        // test.
                        if (oItems[oItems.Count - 1].TokenClass == TokenClasses.OPERATOR &&
                           oItems[oItems.Count - 1].Token == ")")
                        {
                            sError = string.Format(ErrorMessage.CalculateError_NonOperatorObject, oItemField != null ? oItemField.Name : string.Empty);
                            bResult = false;
                            break;
                        }
                    }

                    // The field is marked as an operand. nIdx is rewound to just after the
                    // accepted "]", so the characters the inner loop read past that point are
                    // scanned again as new tokens.
                    bPrevNGObject = true;
                    nIdx = nNextIdx;
                    oItems.Add(oOperator);

                    // Each field is recorded once, in the order it first appears. Repeated
                    // references add tokens but do not add duplicate entries.
                    if (!oUsedLayoutItemFields.Contains(oItemField))
                    {
                        oUsedLayoutItemFields.Add(oItemField);
                    }
                }
                else if (sCh == "\"")
                {
                    // The string token keeps both quote characters. The next quote always ends it,
                    // so a quote cannot appear inside a string, and an unclosed string runs to the
                    // end of the line.
                    var oToken = new StringBuilder(sCh);
                    nIdx++;
                    while (nIdx <= sLine.Length - 1)
                    {
                        if (sLine.Substring(nIdx, 1) == "\"")
                        {
                            oToken.Append(sLine.Substring(nIdx, 1));
                            nIdx++;
                            break;
                        }

                        oToken.Append(sLine.Substring(nIdx, 1));
                        nIdx++;
                    }

                    // A string right after another operand, for example "1\"a\"", is an error.
                    if (bPrevNGObject)
                    {
                        sError = string.Format(ErrorMessage.CalculateError_NonOperatorString, oToken.ToString());
                        bResult = false;
                        break;
                    }

                    bPrevNGObject = true;
                    oItems.Add(new LayoutFileItemCalculateOperator
                    {
                        Token = oToken.ToString(),
                        TokenClass = TokenClasses.STRING
                    });
                }
                else if (sCh == "\x09" || sCh == " ")
                {
                    // Tabs and spaces only separate tokens and never enter oItems.
                    nIdx++;
                    continue;
                }
                else if (sCh == "(" || sCh == ")" || sCh == "," ||
                        sCh == "+" || sCh == "-" || sCh == "*" || sCh == "/" || sCh == "\\")
                {
                    // Only "(" and ")" change the counters. Commas and arithmetic operators are
                    // recorded the same way, as OPERATOR tokens.
                    if (sCh == "(")
                    {
                        nBracket++;
                    }
                    else if (sCh == ")")
                    {
                        nBracket2++;
                    }

                    nIdx++;
                    // Every operator token clears bPrevNGObject, ")" and "," included, so an
                    // operand may follow any of them as far as this flag is concerned. The field
                    // and function branches reject an operand right after ")" themselves.
                    bPrevNGObject = false;
                    oItems.Add(new LayoutFileItemCalculateOperator
                    {
                        Token = sCh,
                        TokenClass = TokenClasses.OPERATOR
                    });
                }
                else if (IsDigit(sCh, false))
                {
                    // The first character passed IsDigit. The loop continues over further IsDigit
                    // characters and ".", so "1.2.3" becomes a single NUMBER token.
                    var oToken = new StringBuilder(sCh);
                    string ch;
                    nIdx++;
                    while (nIdx <= sLine.Length - 1)
                    {
                        ch = sLine.Substring(nIdx, 1);
                        if (!IsDigit(ch, false) && ch != ".")
                        {
                            break;
                        }

                        oToken.Append(sLine.Substring(nIdx, 1));
                        nIdx++;
                    }

                    // A number right after another operand, for example "[A]5", is an error.
                    if (bPrevNGObject)
                    {
                        sError = string.Format(ErrorMessage.CalculateError_NonOperatorNumeric, oToken.ToString());
                        bResult = false;
                        break;
                    }

                    bPrevNGObject = true;
                    LayoutFileItemCalculateOperator lfico = new LayoutFileItemCalculateOperator
                    {
                        Token = oToken.ToString(),
                        TokenClass = TokenClasses.NUMBER
                    };
                    // The literal is marked as signed when the "-" before it is preceded by a
                    // token other than ")", "]" or a NUMBER, and more than two tokens already
                    // exist. For "2*-3", oItems is [2, *, -] with Count 3, and items[1] is "*", so
                    // IsMinus is set. For "5-3", Count is 2, the inner test fails, and "-" stays
                    // binary. The "-" token itself remains in oItems.
                    if (oItems.Count > 1 && oItems[oItems.Count-1].Token == "-")
                    {
                        if (oItems.Count > 2 &&
                            !(oItems[oItems.Count-2].Token == ")") &&
                            !(oItems[oItems.Count-2].Token == "]") &&
                            !(oItems[oItems.Count-2].Token == "]") &&
                            oItems[oItems.Count-2].TokenClass != TokenClasses.NUMBER)
                        {
                            lfico.IsMinus = true;
                        }
                    }
                    else if (oItems.Count == 1 && oItems[0].Token == "-")
                    {
                        // A "-" as the only token so far, as in "-3", marks the literal as
                        // negative.
                        lfico.IsMinus = true;
                    }
                    else if (oItems.Count > 1 && oItems[oItems.Count - 1].Token == "+")
                    {
                        // This applies the same rule as for "-" to "+", setting IsPlus; for
                        // example "2*+3" gives oItems [2, *, +] and marks 3.
                        if (oItems.Count > 2 &&
                            !(oItems[oItems.Count - 2].Token == ")") &&
                            !(oItems[oItems.Count - 2].Token == "]") &&
                            !(oItems[oItems.Count - 2].Token == "]") &&
                            oItems[oItems.Count - 2].TokenClass != TokenClasses.NUMBER)
                        {
                            lfico.IsPlus = true;
                        }
                    }
                    else if (oItems.Count == 1 && oItems[0].Token == "+")
                    {
                        // A leading "+", as in "+3", marks the literal with IsPlus.
                        lfico.IsPlus = true;
                    }
                    // The number is added only after its sign flags are decided, so the check
                    // above looks at the tokens that come before it.
                    oItems.Add(lfico);
                }
                else if (char.IsUpper(sCh, 0) || char.IsLower(sCh, 0))
                {
                    // A function name is a run of characters that char.IsUpper or char.IsLower
                    // accepts. Digits, underscores and letters without case end the run.
                    var sb = new StringBuilder(sCh);
                    nIdx++;
                    while (nIdx <= sLine.Length - 1)
                    {
                        if (!char.IsUpper(sLine, nIdx) && !char.IsLower(sLine, nIdx))
                        {
                            break;
                        }

                        sb.Append(sLine.Substring(nIdx, 1));
                        nIdx++;
                    }

                    // The letters must name a function that IsFunction knows. This test comes
                    // before the operand-order checks, so an unknown name reports InvalidString
                    // even when it directly follows an operand.
                    if (!IsFunction(sb.ToString()))
                    {
                        sError = string.Format(ErrorMessage.CalculateError_InvalidString, sb.ToString());
                        bResult = false;
                        break;
                    }

                    if (bPrevNGObject)
                    {
                        sError = string.Format(ErrorMessage.CalculateError_NonOperatorFunction, sb.ToString());
                        bResult = false;
                        break;
                    }

                    // 直前が ")" による演算子でないかチェック
                    if (oItems.Count > 0)
                    {
                        // A function name directly after ")" is rejected for the same reason as a
                        // field, since ")" clears bPrevNGObject.
                        if (oItems[oItems.Count - 1].TokenClass == TokenClasses.OPERATOR &&
                           oItems[oItems.Count - 1].Token == ")")
                        {
                            sError = string.Format(ErrorMessage.CalculateError_NonOperatorFunction, sb.ToString());
                            bResult = false;
                            break;
                        }
                    }

                    // Only the name is stored here. Its parentheses and argument count are checked
                    // after scanning, in the first final check.
                    bPrevNGObject = true;
                    oItems.Add(new LayoutFileItemCalculateOperator
                    {
                        Token = sb.ToString(),
                        TokenClass = TokenClasses.KEYWORD
                    });
                }
                else
                {
                    // Any other character ends the scan with UnknownChar and shows that character.
                    sError = string.Format(ErrorMessage.CalculateError_UnknownChar, sCh);
                    bResult = false;
                    break;
                }
            }

            // Balance is checked only by total counts, and only if scanning succeeded.
            if (bResult && nBracket != nBracket2)
            {
                sError = ErrorMessage.CalculateError_BracketMisMatch;
                bResult = false;
            }

            #region 最終的な構文チェック

            if (bResult)
            {
                // 関数の引数の数が正しいかをチェック
                for (int i = 0; i < oItems.Count; i++)
                {
                    // Each function name is checked on its own by scanning the tokens that follow
                    // it up to its matching ")".
                    if (oItems[i].TokenClass == TokenClasses.KEYWORD)
                    {
                        bool isDetectOpenBracket = false;
                        bool isDetectCloseBracket = false;
                        int nCommaCount = 0;
                        // A level of -1 means the function's own "(" has not been seen yet. That
                        // "(" brings the level to 0, and only commas at level 0 separate this
                        // function's arguments. Deeper commas belong to nested parentheses or
                        // calls.
                        int innerBracketLevel = -1;
                        // Non-operator tokens are skipped by this scan. Only "(", ")", "," and
                        // other operators affect the result.
                        for (int j = i + 1; j < oItems.Count; j++)
                        {
                            if (oItems[j].TokenClass == TokenClasses.OPERATOR)
                            {
                                if (oItems[j].Token == "(")
                                {
                                    isDetectOpenBracket = true;
                                    innerBracketLevel++;
                                }
                                else if (oItems[j].Token == ")")
                                {
                                    // A ")" before the function's own "(" is an error, as in
                                    // "(F)", where F is directly followed by ")".
                                    if (!isDetectOpenBracket)
                                    {
                                        sError = ErrorMessage.CalculateError_ArgumentMisMatch;
                                        bResult = false;
                                        break;
                                    }

                                    isDetectCloseBracket = true;
                                    innerBracketLevel--;
                                    // Returning to -1 means the function's own ")" has matched, so
                                    // the scan stops there.
                                    if (innerBracketLevel == -1)
                                    {
                                        break;
                                    }
                                }
                                else if (oItems[j].Token == ",")
                                {
                                    // A comma before the function's "(" is an error, as in
                                    // "F,(1)".
                                    if (!isDetectOpenBracket)
                                    {
                                        sError = ErrorMessage.CalculateError_ArgumentMisMatch;
                                        bResult = false;
                                        break;
                                    }

                                    if (innerBracketLevel == 0)
                                    {
                                        // Example "ROUND(1,(2+3))": the first "(" gives level 0
                                        // and the comma there counts, the inner "(" gives level 1,
                                        // and the two ")" bring the level back to -1. That is one
                                        // comma, so two arguments.
                                        nCommaCount++;
                                    }
                                }
                                else if (oItems[j].Token != "\x09"&& oItems[j].Token != " "&& !isDetectOpenBracket)
                                {
                                    // After the function's "(" other operators are allowed, but
                                    // any operator before it, such as the "+" in "F+(1)", is an
                                    // error.
                                    sError = ErrorMessage.CalculateError_ArgumentMisMatch;
                                    bResult = false;
                                    break;
                                }
                            }

                            if (!bResult)
                            {
                                break;
                            }
                        }

                        if (bResult)
                        {
                            // The call needs both its parentheses and commas + 1 arguments within
                            // the range from GetFunctionArgumentCountMin to
                            // GetFunctionArgumentCountMax. "F()" counts as one argument here and
                            // is rejected later as empty parentheses.
                            if (!isDetectOpenBracket ||
                                !isDetectCloseBracket ||
                                GetFunctionArgumentCountMin(oItems[i].Token) > nCommaCount + 1 ||
                                GetFunctionArgumentCountMax(oItems[i].Token) < nCommaCount + 1)
                            {
                                sError = string.Format(ErrorMessage.CalculateError_ArgumentMisMatch, oItems[i].Token);
                                bResult = false;
                            }
                        }
                    }
                }
            }

            if (bResult)
            {
                // nBracketCount counts consecutive operator tokens. "(" starts a run of one, while
                // ")" and every operand reset the run to zero.
                int nBracketCount = 0;
                for (int i = 0; i < oItems.Count; i++)
                {
                    if (oItems[i].TokenClass == TokenClasses.OPERATOR)
                    {
                        if (oItems[i].Token == "(")
                        {
                            // １つ前が閉じかっこだった場合はエラー
                            if (i > 0 && oItems[i - 1].TokenClass == TokenClasses.OPERATOR && oItems[i - 1].Token == ")")
                            {
                                bResult = false;
                                sError = ErrorMessage.CalculateError_BracketError;
                                break;
                            }
                            // Because "(" counts as one, an operator right after it is the second
                            // in its run. "(*2" therefore fails, while "(-2" is allowed when a
                            // number follows.
                            nBracketCount = 1;
                            continue;
                        }

                        if (oItems[i].Token == ")")
                        {
                            // １つ前が開きかっこだった場合はエラー
                            if (i > 0 && oItems[i-1].TokenClass == TokenClasses.OPERATOR && oItems[i - 1].Token == "(")
                            {
                                bResult = false;
                                sError = ErrorMessage.CalculateError_BracketError;
                                break;
                            }

                            // The run is reset after ")" so "(1)*2" passes. The check above
                            // rejects "()", including an empty call "F()".
                            nBracketCount = 0;
                            continue;
                        }

                        // Every operator other than a parenthesis extends the run; commas count as
                        // well.
                        nBracketCount++;
                        if (oItems[i].Token == "+" || oItems[i].Token == "-")
                        {
                            // A third operator in a row is always an error when it is a sign, for
                            // example the second "-" in "2*--3".
                            if (nBracketCount > 2)
                            {
                                bResult = false;
                                sError = string.Format(ErrorMessage.CalculateError_OperatorError, oItems[i].Token);
                                break;
                            }

                            // A sign as the second operator in a row must be followed by a NUMBER
                            // token, which is the literal marked IsMinus or IsPlus during
                            // scanning. "2*-3" passes; "2*-[A]", "2*-(3)" and a trailing "2*-"
                            // fail.
                            if (nBracketCount == 2)
                            {
                                if (i >= oItems.Count - 1)
                                {
                                    bResult = false;
                                    sError = string.Format(ErrorMessage.CalculateError_OperatorError, oItems[i].Token);
                                    break;
                                }

                                if (oItems[i + 1].TokenClass != TokenClasses.NUMBER)
                                {
                                    bResult = false;
                                    sError = string.Format(ErrorMessage.CalculateError_OperatorError, oItems[i].Token);
                                    break;
                                }
                            }
                            continue;
                        }

                        if (nBracketCount >= 2)
                        {
                            if (oItems[i].Token == "(" || oItems[i].Token == ")")
                            {
                                bResult = false;
                                sError = ErrorMessage.CalculateError_BracketError;
                                break;
                            }

                            // Any other operator as the second in a row is an error, for example
                            // "2**3", "F(1,,2)" or the "," in "(,1)".
                            bResult = false;
                            sError = string.Format(ErrorMessage.CalculateError_OperatorError, oItems[i].Token);
                            break;
                        }
                    }
                    else
                    {
                        // Any operand (field, string, number or function name) ends the operator
                        // run.
                        nBracketCount = 0;
                    }
                }
            }

            // The first and last tokens are checked last. If no tokens were produced, as with
            // whitespace-only input, these checks are skipped and the result stays true.
            if (bResult && oItems.Count > 0)
            {
                var item = oItems[0];
                // A leading operator may only be "(" or a sign directly followed by a number.
                // "-3*2" passes, while "-[A]", "*2" and a lone "+" fail.
                if (item.TokenClass == TokenClasses.OPERATOR)
                {
                    if (item.Token != "(")
                    {
                        if (item.Token == ")")
                        {
                            bResult = false;
                            sError = ErrorMessage.CalculateError_BracketError;
                        }
                        else if (item.Token != "+" && item.Token != "-")
                        {
                            bResult = false;
                            sError = string.Format(ErrorMessage.CalculateError_OperatorError, item.Token);
                        }
                        else
                        {
                            if (oItems.Count > 1)
                            {
                                item = oItems[1];
                                if (item.TokenClass != TokenClasses.NUMBER)
                                {
                                    bResult = false;
                                    sError = string.Format(ErrorMessage.CalculateError_OperatorError, oItems[0].Token);
                                }
                            }
                            else
                            {
                                bResult = false;
                                sError = string.Format(ErrorMessage.CalculateError_OperatorError, item.Token);
                            }
                        }
                    }
                }

                if (bResult)
                {
                    // A trailing operator may only be ")". "1+" gives OperatorError and a final
                    // "(" gives BracketError.
                    item = oItems[oItems.Count - 1];
                    if (item.TokenClass == TokenClasses.OPERATOR)
                    {
                        if (item.Token != ")")
                        {
                            if (item.Token == "(")
                            {
                                bResult = false;
                                sError = ErrorMessage.CalculateError_BracketError;
                            }
                            else
                            {
                                bResult = false;
                                sError = string.Format(ErrorMessage.CalculateError_OperatorError, item.Token);
                            }
                        }
                    }
                }
            }

            #endregion
            // On false, oItems and oUsedLayoutItemFields still hold whatever was gathered before
            // the failure, and sError explains it.
            return bResult;
        }
        #endregion

        #region -[CreateQueue]-
        /// <summary>演算子情報を変換する</summary>
        /// <param name="oOperators">演算子情報</param>
        /// <returns >変換した演算処理情報</returns>
        public Queue<LayoutFileItemCalculateOperator> CreateQueue(List<LayoutFileItemCalculateOperator> oOperators)
        {
            // Items are enqueued in list order, and the queue holds the same operator instances as
            // the list. The Level methods Peek and Dequeue this queue, so each evaluation consumes
            // it, while the source list stays intact for building another.
            var oResult = new Queue<LayoutFileItemCalculateOperator>();
            foreach (var item in oOperators)
            {
                oResult.Enqueue(item);
            }
            return oResult;
        }
        #endregion

        #region -[Parse]-
        /// <summary>文字列を decimal に変換</summary>
        /// <param name="isInputFieldItemForOperand">入力項目か</param>
        /// <param name="exception">エラー情報</param>
        /// <returns>変換した decimal</returns>
        public static decimal Parse(string sValue, EditMode mode, bool isInputFieldItemForOperand, out Exception exception)
        {
            // On success, and in the command-mode fallback below, the exception stays null.
            exception = null;
            // These styles accept surrounding white space, a leading sign, a decimal point, group
            // separators and an exponent. The symbols themselves come from the current thread
            // culture.
            var styles = System.Globalization.NumberStyles.AllowLeadingWhite
                       | System.Globalization.NumberStyles.AllowTrailingWhite
                       | System.Globalization.NumberStyles.AllowLeadingSign
                       | System.Globalization.NumberStyles.AllowDecimalPoint
                       | System.Globalization.NumberStyles.AllowThousands
                       | System.Globalization.NumberStyles.AllowExponent;

            var provider = System.Threading.Thread.CurrentThread.CurrentCulture;

            try
            {
                // The returned value is fixed here. The code that follows only validates comma
                // grouping and can throw, but never changes the result.
                decimal result = decimal.Parse(sValue, styles, provider);

                // The exponent part is cut off before the comma check, so "1,000E2" has its
                // grouping checked as "1,000".
                int nEPos = sValue.IndexOfAny(new char[] { 'E', 'e' });
                if (nEPos > 0)
                {
                    sValue = sValue.Substring(0, nEPos);
                }

                // カンマ区切りかどうかをチェック
                if (sValue.Contains(","))
                {
                    // 小数点以下を取得する（カンマのチェック対象外ため）
                    int nPos = sValue.IndexOf('.');
                    // Only the part before the first "." is checked, so "1,234.5" is validated as
                    // "1,234".
                    string wkValue;
                    if (nPos != -1)
                    {
                        wkValue = sValue.Substring(0, nPos);
                    }
                    else
                    {
                        wkValue = sValue;
                    }

                    // The integer part is split on commas by CSVParser. If it returns null, the
                    // grouping checks are skipped.
                    var tokens = CSVParser.LoadFromLineString(wkValue, CSVParser.Delimiter.Comma);
                    if (tokens != null)
                    {
                        for (int i = 0; i < tokens.Count; i++)
                        {
                            // An empty group, as between two adjacent commas or after a trailing
                            // comma, throws InvalidCommaPosition.
                            if (string.IsNullOrEmpty(tokens[i]))
                            {
                                throw new Exception(ErrorMessage.DecimalParseError_InvalidCommaPosition);
                            }

                            if (i == 0)
                            {
                                // The first group must not be zero, so "0,123" is rejected even
                                // though decimal.Parse accepted it.
                                var n = decimal.Parse(tokens[i], styles, provider);
                                if (n == 0)
                                {
                                    throw new Exception(ErrorMessage.DecimalParseError_InvalidCommaPosition);
                                }
                            }
                            else
                            {
                                // Later groups must have a length divisible by three. "1,234"
                                // passes, "1,23" fails, and a six-digit group as in "1,234567"
                                // also passes this test.
                                if (tokens[i].Length % 3 != 0)
                                {
                                    throw new Exception(ErrorMessage.DecimalParseError_InvalidCommaPosition);
                                }
                            }
                        }
                    }
                }

                return result;
            }
            catch (Exception ex)
            {
                // CSVコマンドの場合
                if (mode == EditMode.Command || mode == EditMode.ExCommand)
                {
                    // 演算項目しか使用しない関数では、0として処理を継続させる
                    if (isInputFieldItemForOperand)
                    {
                        // This fallback applies only to input-field operands in Command or
                        // ExCommand mode. The value becomes 0 and the exception out parameter
                        // stays null, so the caller sees no error.
                        return 0;
                    }
                }

                if (isInputFieldItemForOperand)
                {
                    // In other modes an input-field operand also yields 0, but the failure is
                    // reported through a CalculateExceptionForInputField. Overflow gets a fixed
                    // message, while other failures, including the comma errors above, keep their
                    // own message. Operands that are not input fields have the exception rethrown
                    // unchanged.
                    string message;
                    if (ex is OverflowException)
                    {
                        message = String.Format(CultureInfo.InvariantCulture, ErrorMessage.CalculateOverflowException);
                    }
                    else
                    {
                        message = ex.Message;
                    }
                    exception = new CalculateExceptionForInputField(message);
                    return 0;
                }
                else
                {
                    // 入力項目以外は、エラーになる場合がある
                    // 例) DateCnv(1,2)
                    throw;
                }
            }
        }
        #endregion

        #region -[ToString]-
        public static string ToString(decimal nValue)
        {
            // Up to 25 fractional digits are shown, trailing zeros are dropped and no group
            // separators are used. So 200.00m gives "200", 0.1250m gives "0.125", 0m gives "0",
            // and longer fractions are rounded at the 25th digit. The decimal separator follows
            // the current culture.
            string s = nValue.ToString("0.#########################") ; // 25 桁の精度
            return s;
        }
        #endregion
        #region -[ToString]-
        /// <summary>decimal を文字列に変換</summary>
        /// <param name="sValue">変換元</param>
        /// <param name="mode">編集モード</param>
        /// <param name="isInputFieldItem">入力項目か</param>
        /// <param name="exception">エラー情報</param>
        /// <returns>変換した String</returns>
        private static string ToString(string sValue, EditMode mode, bool isInputFieldItem, out Exception exception)
        {
            // Parse may throw, or may return 0 with exception set for input-field operands, in
            // which case "0" is returned together with that exception.
            decimal result = Parse(sValue, mode, isInputFieldItem, out exception);
            // Without an exponent the decimal's default text keeps the parsed scale, so "1.50"
            // stays "1.50". With an exponent the trimmed format above is used, so "2e2" gives
            // "200" and "1.5E1" gives "15".
            if (sValue.IndexOfAny(new char[] { 'E', 'e' }) < 0)
            {
                return result.ToString();
            }
            else
            {
                // Eは指数型の指定、例: 2e2→200
                string tmp = ToString(result);
                return tmp;
            }
        }
        #endregion

        #endregion
        #region レベルN解析

        #region [Level0] この下から演算処理

        #region -[Level0]-
        /// <summary>レベル最上位の文法解析を行う</summary>
        /// <param name="oTokens">演算処理情報</param>
        /// <param name="bIsNumeric">項目属性に数値が設定されているか</param>
        /// <param name="mode">編集モード</param>
        /// <param name="page">ページ番号</param>
        /// <param name="isInputFieldItem">入力項目を参照して演算処理したか</param>
        /// <param name="exception">情報</param>
        /// <returns>演算結果</returns>
        public string Level0(Queue<LayoutFileItemCalculateOperator> oTokens, bool bIsNumeric, EditMode mode, int page, out bool isInputFieldItem, out Exception exception)
        {
            // This is the entry point of the descent. Level1 binds loosest, and each deeper level
            // is parsed as an operand of the one above, so it binds tighter. IsOperator decides
            // which tokens belong to each level. bIsNumeric and page are handed down unchanged
            // through these levels.
            return Level1(oTokens, bIsNumeric, mode, page, out isInputFieldItem, out exception);
        }
        #endregion

        #region -[Level1_Prime]-
        /// <summary>演算を行う</summary>
        /// <param name="oTokens">演算処理情報</param>
        /// <param name="bIsNumeric">項目属性に数値が設定されているか</param>
        /// <param name="sResult">演算結果</param>
        /// <param name="isInputFieldItemForOperand1">演算１を入力項目から取得してるか</param>
        /// <param name="mode">編集モード</param>
        /// <param name="page">ページ番号</param>
        /// <param name="isInputFieldItem">入力項目を参照して演算処理したか</param>
        /// <param name="e">情報</param>
        /// <param name="exception">エラー情報</param>
        /// <returns>演算結果</returns>
        private string Level1_Prime(Queue<LayoutFileItemCalculateOperator> oTokens, bool bIsNumeric, string sResult, bool isInputFieldItemForOperand1, EditMode mode, int page, Exception e, out bool isInputFieldItem, out Exception exception)
        {
            LayoutFileItemCalculateOperator oToken;
            LayoutFileItemCalculateOperator oLFIC = null;
            isInputFieldItem = isInputFieldItemForOperand1;
            // The incoming e is the error from the left operand. It becomes the output, so it is
            // returned even when no operator follows.
            exception = e;

            if (oTokens.Count > 0)
            {
                oToken = oTokens.Peek();
            }
            else
            {
                // An empty queue means the expression is finished, so the value accumulated so far
                // is returned.
                return sResult;
            }

            // Only a token that IsOperator places at LEVEL1 is consumed. Any other token, such as
            // ")" or ",", is left in the queue for an outer caller.
            if (IsOperator(oToken.Token, PrecedenceLevels.LEVEL1, out oLFIC))
            {
                oTokens.Dequeue();
                bool b;
                // The right operand is parsed by Level2, so operators of tighter levels inside it
                // are evaluated before this operator is applied.
                string s = Level2(oTokens, bIsNumeric, mode, page, out b, out e);
                // The first error wins: the right operand's error is taken only when the left side
                // produced none.
                if (exception == null)
                {
                    exception = e;
                }

                // CalcOperator receives both operands, their input-field flags and the error so
                // far, and returns the combined flag and error through its out parameters.
                sResult = CalcOperator(oLFIC, sResult, isInputFieldItemForOperand1, s, b, mode, exception, out isInputFieldItem, out exception);
                // Recursing with the new value folds a chain from left to right. For "8 op 3 op 2"
                // the first call computes 8 op 3 and this call then applies op 2 to that result.
                // Each operator adds one level of recursion.
                sResult = Level1_Prime(oTokens, bIsNumeric, sResult, isInputFieldItem, mode, page, exception, out isInputFieldItem, out exception);
            }
            return sResult;
        }
        #endregion

        #region -[Level1]-
        /// <summary>演算を行う</summary>
        /// <param name="oTokens">演算処理情報</param>
        /// <param name="bIsNumeric">項目属性に数値が設定されているか</param>
        /// <param name="mode">編集モード</param>
        /// <param name="page">ページ番号</param>
        /// <param name="isInputFieldItem">入力項目を参照して演算処理したか</param>
        /// <param name="exception">エラー情報</param>
        /// <returns>演算結果</returns>
        private string Level1(Queue<LayoutFileItemCalculateOperator> oTokens, bool bIsNumeric, EditMode mode, int page, out bool isInputFieldItem, out Exception exception)
        {
            bool isInputFieldItemForOperand1 = false;
            // The left operand comes first from Level2. Level1_Prime then folds any following
            // LEVEL1 operators into it.
            string sResult = Level2(oTokens, bIsNumeric, mode, page, out isInputFieldItemForOperand1, out exception);
            return Level1_Prime(oTokens, bIsNumeric, sResult, isInputFieldItemForOperand1, mode, page, exception, out isInputFieldItem, out exception);
        }
        #endregion

        #region -[Level2_Prime]-
        /// <summary>演算を行う</summary>
        /// <param name="oTokens">演算処理情報</param>
        /// <param name="bIsNumeric">項目属性に数値が設定されているか</param>
        /// <param name="sResult">演算結果</param>
        /// <param name="isInputFieldItemForOperand1">演算１を入力項目から取得してるか</param>
        /// <param name="mode">編集モード</param>
        /// <param name="page">ページ番号</param>
        /// <param name="isInputFieldItem">入力項目を参照して演算処理したか</param>
        /// <param name="e">エラー情報</param>
        /// <param name="exception">エラー情報</param>
        /// <returns>演算結果</returns>
        private string Level2_Prime(Queue<LayoutFileItemCalculateOperator> oTokens, bool bIsNumeric, string sResult, bool isInputFieldItemForOperand1, EditMode mode, int page, Exception e, out bool isInputFieldItem, out Exception exception)
        {
            LayoutFileItemCalculateOperator oToken;
            LayoutFileItemCalculateOperator oLFIC = null;
            isInputFieldItem = isInputFieldItemForOperand1;
            // This works like Level1_Prime at LEVEL2. The left operand's error and flag pass
            // through when no LEVEL2 operator follows.
            exception = e;

            if (oTokens.Count > 0)
            {
                oToken = oTokens.Peek();
            }
            else
            {
                return sResult;
            }

            if (IsOperator(oToken.Token, PrecedenceLevels.LEVEL2, out oLFIC))
            {
                oTokens.Dequeue();
                bool b;
                // The right operand of a LEVEL2 operator is read from Level3, which binds tighter.
                string s = Level3(oTokens, bIsNumeric, mode, page, out b, out e);
                if (exception == null)
                {
                    // A right-operand error is kept only if no earlier error exists.
                    exception = e;
                }

                sResult = CalcOperator(oLFIC, sResult, isInputFieldItemForOperand1, s, b, mode, exception, out isInputFieldItem, out exception);
                // Tail recursion continues folding LEVEL2 operators from left to right.
                sResult = Level2_Prime(oTokens, bIsNumeric, sResult, isInputFieldItem, mode, page, exception,out isInputFieldItem, out exception);
            }
            return sResult;
        }
        #endregion

        #region -[Level2]-
        /// <summary>演算を行う</summary>
        /// <param name="oTokens">演算処理情報</param>
        /// <param name="bIsNumeric">項目属性に数値が設定されているか</param>
        /// <param name="mode">編集モード</param>
        /// <param name="page">ページ番号</param>
        /// <param name="isInputFieldItem">入力項目を参照して演算処理したか</param>
        /// <param name="exception">エラー情報</param>
        /// <returns>演算結果</returns>
        private string Level2(Queue<LayoutFileItemCalculateOperator> oTokens, bool bIsNumeric, EditMode mode, int page, out bool isInputFieldItem, out Exception exception)
        {
            bool isInputFieldItemForOperand1 = false;
            // The operand comes from Level3 before any LEVEL2 operator is considered.
            string sResult = Level3(oTokens, bIsNumeric, mode, page, out isInputFieldItemForOperand1, out exception);
            return Level2_Prime(oTokens, bIsNumeric, sResult, isInputFieldItemForOperand1, mode, page, exception, out isInputFieldItem, out exception);
        }
        #endregion

        #region -[Level3_Prime]-
        /// <summary>演算を行う</summary>
        /// <param name="oTokens">演算処理情報</param>
        /// <param name="bIsNumeric">項目属性に数値が設定されているか</param>
        /// <param name="sResult">演算結果</param>
        /// <param name="isInputFieldItemForOperand1">演算１を入力項目から取得してるか</param>
        /// <param name="mode">編集モード</param>
        /// <param name="page">ページ番号</param>
        /// <param name="isInputFieldItem">入力項目を参照して演算処理したか</param>
        /// <param name="e">エラー情報</param>
        /// <param name="exception">エラー情報</param>
        /// <returns>演算結果</returns>
        private string Level3_Prime(Queue<LayoutFileItemCalculateOperator> oTokens, bool bIsNumeric, string sResult, bool isInputFieldItemForOperand1, EditMode mode, int page, Exception e, out bool isInputFieldItem, out Exception exception)
        {
            LayoutFileItemCalculateOperator oToken;
            LayoutFileItemCalculateOperator oLFIC = null;
            isInputFieldItem = isInputFieldItemForOperand1;
            // This works like the levels above at LEVEL3, and the incoming error is returned
            // unchanged if nothing is folded.
            exception = e;

            if (oTokens.Count > 0)
            {
                oToken = oTokens.Peek();
            }
            else
            {
                return sResult;
            }

            if (IsOperator(oToken.Token, PrecedenceLevels.LEVEL3, out oLFIC))
            {
                oTokens.Dequeue();
                bool b;
                // The right operand of a LEVEL3 operator comes from Level4.
                string s = Level4(oTokens, bIsNumeric, mode, page, out b, out e);
                if (exception == null)
                {
                    // The first error seen in the chain is kept.
                    exception = e;
                }

                sResult = CalcOperator(oLFIC, sResult, isInputFieldItemForOperand1, s, b, mode, exception, out isInputFieldItem, out exception);
                // LEVEL3 operators are folded left to right through recursion.
                sResult = Level3_Prime(oTokens, bIsNumeric, sResult, isInputFieldItem, mode, page, exception, out isInputFieldItem, out exception);
            }
            return sResult;
        }
        #endregion

        #region -[Level3]-
        /// <summary>演算を行う</summary>
        /// <param name="oTokens">演算処理情報</param>
        /// <param name="bIsNumeric">項目属性に数値が設定されているか</param>
        /// <param name="mode">編集モード</param>
        /// <param name="page">ページ番号</param>
        /// <param name="isInputFieldItem">入力項目を参照して演算処理したか</param>
        /// <param name="exception">エラー情報</param>
        /// <returns>演算結果</returns>
        private string Level3(Queue<LayoutFileItemCalculateOperator> oTokens, bool bIsNumeric, EditMode mode, int page, out bool isInputFieldItem, out Exception exception)
        {
            bool isInputFieldItemForOperand1 = false;
            // The operand comes from Level4 and is then passed to the LEVEL3 fold.
            string sResult = Level4(oTokens, bIsNumeric, mode, page, out isInputFieldItemForOperand1, out exception);
            return Level3_Prime(oTokens, bIsNumeric, sResult, isInputFieldItemForOperand1, mode, page, exception, out isInputFieldItem, out exception);
        }
        #endregion

        #region -[Level4_Prime]-
        /// <summary>演算を行う</summary>
        /// <param name="oTokens">演算処理情報</param>
        /// <param name="bIsNumeric">項目属性に数値が設定されているか</param>
        /// <param name="sResult">演算結果</param>
        /// <param name="isInputFieldItemForOperand1">演算１を入力項目から取得してるか</param>
        /// <param name="mode">編集モード</param>
        /// <param name="page">ページ番号</param>
        /// <param name="isInputFieldItem">入力項目を参照して演算処理したか</param>
        /// <param name="e">エラー情報</param>
        /// <param name="exception">エラー情報</param>
        /// <returns>演算結果</returns>
        private string Level4_Prime(Queue<LayoutFileItemCalculateOperator> oTokens, bool bIsNumeric, string sResult, bool isInputFieldItemForOperand1, EditMode mode, int page, Exception e, out bool isInputFieldItem, out Exception exception)
        {
            LayoutFileItemCalculateOperator oToken;
            LayoutFileItemCalculateOperator oLFIC = null;
            isInputFieldItem = isInputFieldItemForOperand1;
            // This is the same fold at LEVEL4, with right operands from Level5.
            exception = e;

            if (oTokens.Count > 0)
            {
                oToken = oTokens.Peek();
            }
            else
            {
                return sResult;
            }

            if (IsOperator(oToken.Token, PrecedenceLevels.LEVEL4, out oLFIC))
            {
                oTokens.Dequeue();
                bool b;
                string s = Level5(oTokens, bIsNumeric, mode, page, out b, out e);
                if (exception == null)
                {
                    // An error from the right operand is taken only when none came before.
                    exception = e;
                }

                sResult = CalcOperator(oLFIC, sResult, isInputFieldItemForOperand1, s, b, mode, exception, out isInputFieldItem, out exception);
                // Recursion continues while the next token is a LEVEL4 operator.
                sResult = Level4_Prime(oTokens, bIsNumeric, sResult, isInputFieldItem, mode, page, exception, out isInputFieldItem, out exception);
            }
            return sResult;
        }
        #endregion

        #region -[Level4]-
        /// <summary>演算を行う</summary>
        /// <param name="oTokens">演算処理情報</param>
        /// <param name="bIsNumeric">項目属性に数値が設定されているか</param>
        /// <param name="mode">編集モード</param>
        /// <param name="page">ページ番号</param>
        /// <param name="isInputFieldItem">入力項目を参照して演算処理したか</param>
        /// <param name="exception">エラー情報</param>
        /// <returns>演算結果</returns>
        private string Level4(Queue<LayoutFileItemCalculateOperator> oTokens, bool bIsNumeric, EditMode mode, int page, out bool isInputFieldItem, out Exception exception)
        {
            bool isInputFieldItemForOperand1 = false;
            Exception e;
            // The operand's error is held in a local and handed to Level4_Prime, which returns it
            // as the final exception when no operator follows.
            string sResult = Level5(oTokens, bIsNumeric, mode, page, out isInputFieldItemForOperand1, out e);
            return Level4_Prime(oTokens, bIsNumeric, sResult, isInputFieldItemForOperand1, mode, page, e, out isInputFieldItem, out exception);
        }
        #endregion

        #region -[Level5_Prime]-
        /// <summary>演算を行う</summary>
        /// <param name="oTokens">演算処理情報</param>
        /// <param name="bIsNumeric">項目属性に数値が設定されているか</param>
        /// <param name="sResult">演算結果</param>
        /// <param name="isInputFieldItemForOperand1">演算１を入力項目から取得してるか</param>
        /// <param name="mode">編集モード</param>
        /// <param name="page">ページ番号</param>
        /// <param name="isInputFieldItem">入力項目を参照して演算処理したか</param>
        /// <param name="e">エラー情報</param>
        /// <param name="exception">エラー情報</param>
        /// <returns>演算結果</returns>
        private string Level5_Prime(Queue<LayoutFileItemCalculateOperator> oTokens, bool bIsNumeric, string sResult, bool isInputFieldItemForOperand1, EditMode mode, int page, Exception e, out bool isInputFieldItem, out Exception exception)
        {
            LayoutFileItemCalculateOperator oToken;
            LayoutFileItemCalculateOperator oLFIC = null;
            isInputFieldItem = isInputFieldItemForOperand1;
            // This is the fold at LEVEL5, the tightest binary level in this chain, with right
            // operands from Level6.
            exception = e;

            if (oTokens.Count > 0)
            {
                oToken = oTokens.Peek();
            }
            else
            {
                return sResult;
            }

            if (IsOperator(oToken.Token, PrecedenceLevels.LEVEL5, out oLFIC))
            {
                oTokens.Dequeue();
                bool b;
                string s = Level6(oTokens, bIsNumeric, mode, page, out b, out e);
                if (exception == null)
                {
                    // The right operand's error fills in only a missing earlier error.
                    exception = e;
                }

                sResult = CalcOperator(oLFIC, sResult, isInputFieldItemForOperand1, s, b, mode, exception, out isInputFieldItem, out exception);
                // Recursion folds further LEVEL5 operators from left to right.
                sResult = Level5_Prime(oTokens, bIsNumeric, sResult, isInputFieldItem, mode, page, exception, out isInputFieldItem, out exception);
            }
            return sResult;
        }
        #endregion

        #region -[Level5]-
        /// <summary>演算を行う</summary>
        /// <param name="oTokens">演算処理情報</param>
        /// <param name="bIsNumeric">項目属性に数値が設定されているか</param>
        /// <param name="mode">編集モード</param>
        /// <param name="page">ページ番号</param>
        /// <param name="isInputFieldItem">入力項目を参照して演算処理したか</param>
        /// <param name="exception">エラー情報</param>
        /// <returns>演算結果</returns>
        private string Level5(Queue<LayoutFileItemCalculateOperator> oTokens, bool bIsNumeric, EditMode mode, int page, out bool isInputFieldItem, out Exception exception)
        {
            bool isInputFieldItemForOperand1 = false;
            Exception e;
            // The operand comes from Level6, so any prefix operator is applied before LEVEL5
            // operators see it.
            string sResult = Level6(oTokens, bIsNumeric, mode, page, out isInputFieldItemForOperand1, out e);
            return Level5_Prime(oTokens, bIsNumeric, sResult, isInputFieldItemForOperand1, mode, page, e, out isInputFieldItem, out exception);
        }
        #endregion

        #region -[Level6_Prime]-
        /// <summary>演算を行う</summary>
        /// <param name="oTokens">演算処理情報</param>
        /// <param name="bIsNumeric">項目属性に数値が設定されているか</param>
        /// <param name="mode">編集モード</param>
        /// <param name="page">ページ番号</param>
        /// <param name="isInputFieldItem">入力項目を参照して演算処理したか</param>
        /// <param name="exception">エラー情報</param>
        /// <returns>演算結果</returns>
        private string Level6_Prime(Queue<LayoutFileItemCalculateOperator> oTokens, bool bIsNumeric, EditMode mode, int page, out bool isInputFieldItem, out Exception exception)
        {
            LayoutFileItemCalculateOperator oToken;
            LayoutFileItemCalculateOperator oLFIC = null;

            if (oTokens.Count > 0)
            {
                oToken = oTokens.Peek();
            }
            else
            {
                // An operand is required here, so an empty queue is an error rather than a
                // finished expression, for example when the tokens end right after a binary
                // operator.
                throw new Exception(ErrorMessage.CalculateError_InvalidExpression);
            }

            // A LEVEL6 token is a prefix operator. Its operand is read from Level7, not Level6, so
            // at most one such prefix is applied here before the operand.
            if (IsOperator(oToken.Token, PrecedenceLevels.LEVEL6, out oLFIC))
            {
                oTokens.Dequeue();
                bool b;
                Exception e;
                string s = Level7(oTokens, bIsNumeric, mode, page, out b, out e);
                // A prefix operator has one operand, so CalcOperator gets an empty second operand
                // with a false input-field flag.
                return CalcOperator(oLFIC, s, b, string.Empty, false, mode, e, out isInputFieldItem, out exception);
            }

            // Without a prefix operator the token starts an operand, which Level7 reads.
            return Level7(oTokens, bIsNumeric, mode, page, out isInputFieldItem, out exception);
        }
        #endregion

        #region -[Level6]-
        /// <summary>演算を行う</summary>
        /// <param name="oTokens">演算処理情報</param>
        /// <param name="bIsNumeric">項目属性に数値が設定されているか</param>
        /// <param name="mode">編集モード</param>
        /// <param name="page">ページ番号</param>
        /// <param name="isInputFieldItem">入力項目を参照して演算処理したか</param>
        /// <param name="exception">エラー情報</param>
        /// <returns>演算結果</returns>
        private string Level6(Queue<LayoutFileItemCalculateOperator> oTokens, bool bIsNumeric, EditMode mode, int page, out bool isInputFieldItem, out Exception exception)
        {
            // This is a plain pass-through to Level6_Prime, which both consumes an optional prefix
            // operator and parses the operand.
            return Level6_Prime(oTokens, bIsNumeric, mode, page, out isInputFieldItem, out exception);
        }
        #endregion

        #region -[Level7_Prime]-
        /// <summary>演算を行う</summary>
        /// <param name="oTokens">演算処理情報</param>
        /// <param name="sResult">演算結果</param>
        /// <param name="isInputFieldItemForOperand2">演算２を入力項目から取得してるか</param>
        /// <param name="mode">編集モード</param>
        /// <param name="e">エラー情報</param>
        /// <param name="isInputFieldItem">入力項目を参照して演算処理したか</param>
        /// <param name="exception">エラー情報</param>
        /// <returns>演算結果</returns>
        private string Level7_Prime(Queue<LayoutFileItemCalculateOperator> oTokens, string sResult, bool isInputFieldItemForOperand2, EditMode mode, Exception e, out bool isInputFieldItem, out Exception exception)
        {
            LayoutFileItemCalculateOperator oToken;
            LayoutFileItemCalculateOperator oLFIC = null;

            if (oTokens.Count > 0)
            {
                oToken = oTokens.Peek();
            }
            else
            {
                // An empty queue just passes the operand's value, flag and error through.
                exception = e;
                isInputFieldItem = isInputFieldItemForOperand2;
                return sResult;
            }

            // A LEVEL7 token after an operand is a postfix operator. It is applied once, with no
            // recursion, so a second postfix operator is left in the queue for an outer level.
            if (IsOperator(oToken.Token, PrecedenceLevels.LEVEL7, out oLFIC))
            {
                oTokens.Dequeue();
                // The operand is passed as the first argument and the second is empty, mirroring
                // the prefix case in Level6_Prime.
                return CalcOperator(oLFIC, sResult, isInputFieldItemForOperand2, string.Empty, false, mode, e, out isInputFieldItem, out exception);
            }
            isInputFieldItem = isInputFieldItemForOperand2;
            exception = e;
            return sResult;
        }
        #endregion

        #region -[Level7]-
        /// <summary>演算を行う</summary>
        /// <param name="oTokens">演算処理情報</param>
        /// <param name="bIsNumeric">項目属性に数値が設定されているか</param>
        /// <param name="mode">編集モード</param>
        /// <param name="page">ページ番号</param>
        /// <param name="isInputFieldItem">入力項目を参照して演算処理したか</param>
        /// <param name="exception">エラー情報</param>
        /// <returns>演算結果</returns>
        private string Level7(Queue<LayoutFileItemCalculateOperator> oTokens, bool bIsNumeric, EditMode mode, int page, out bool isInputFieldItem, out Exception exception)
        {
            bool isInputFieldItemForOperand2 = false;
            Exception e;
            // The operand is read by Level8 first, and then Level7_Prime checks for a postfix
            // operator after it.
            string sResult = Level8(oTokens, bIsNumeric, mode, page, out isInputFieldItemForOperand2, out e);
            return Level7_Prime(oTokens, sResult, isInputFieldItemForOperand2, mode, e, out isInputFieldItem, out exception);
        }
        #endregion
        #endregion
        #endregion

        #endregion
    }
}
