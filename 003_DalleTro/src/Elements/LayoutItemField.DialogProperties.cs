/*
 * Holds the logic that the field item's edit dialogs and property grid read and write. It builds a
 * sorted table of calculation operators and classifies expression tokens as operators or named
 * functions. It measures and slices strings by their byte count in the item's Encoding. It also
 * decides when join filling, reference names, the search barcode and line-end trimming
 * (RectangleAdjust) are enabled. Each setter follows the same order: compare with the value stored
 * on the file item, StartTransaction, SetFieldValue into that transaction, SetSize, then
 * CommitTransaction in a finally block. InitOperators must fill m_oOperators before IsOperator can
 * search it.
 */
namespace DalleTro.Elements
{
    using System;
    using System.Collections.Generic;
    using System.Reflection;
    using System.Linq;
    using System.Text;
    using System.Drawing.Drawing2D;
    using System.Windows.Forms;
    using System.ComponentModel;
    using DalleTro.Edit;
    using DalleTro.PrinterInfos;
    using DalleTro.PropertyDisplay;
    using DalleTro.Undo;
    using DalleTro.Files;
    using DalleTro.Projects;
    using DalleTro.Finder;
    
    /// <summary>
    /// 項目フィールド項目を操作するための機能を提供します。
    /// </summary>
    abstract public partial class LayoutItemField : LayoutItem
    {
        #region "Method"

        /// <summary>
        /// 演算をするクラスアイテムを初期化します。
        /// </summary>
        public void InitOperators()
        {
            // The list is recreated on every call, so calling this again discards earlier entries
            // instead of adding duplicates.
            m_oOperators = new List<LayoutFileItemCalculateOperator>();

            // "-" and "+" are each registered twice, first here at LEVEL3 and later at LEVEL6.
            // IsOperator searches with both token and level, so a caller always asks for one token
            // at one specific level.
            LayoutFileItemCalculateOperator oOperator = new LayoutFileItemCalculateOperator();
            oOperator.Token = "-";
            oOperator.TokenClass = TokenClasses.OPERATOR;
            oOperator.PrecedenceLevel = PrecedenceLevels.LEVEL3;
            m_oOperators.Add(oOperator);

            oOperator = new LayoutFileItemCalculateOperator();
            oOperator.Token = "+";
            oOperator.TokenClass = TokenClasses.OPERATOR;
            oOperator.PrecedenceLevel = PrecedenceLevels.LEVEL3;
            m_oOperators.Add(oOperator);

            // "*", "/" and "\" share LEVEL4, which places them between the LEVEL3 and LEVEL6
            // entries for "+" and "-".
            oOperator = new LayoutFileItemCalculateOperator();
            oOperator.Token = "*";
            oOperator.TokenClass = TokenClasses.OPERATOR;
            oOperator.PrecedenceLevel = PrecedenceLevels.LEVEL4;
            m_oOperators.Add(oOperator);

            oOperator = new LayoutFileItemCalculateOperator();
            oOperator.Token = "/";
            oOperator.TokenClass = TokenClasses.OPERATOR;
            oOperator.PrecedenceLevel = PrecedenceLevels.LEVEL4;
            m_oOperators.Add(oOperator);

            oOperator = new LayoutFileItemCalculateOperator();
            oOperator.Token = "\\";
            oOperator.TokenClass = TokenClasses.OPERATOR;
            oOperator.PrecedenceLevel = PrecedenceLevels.LEVEL4;
            m_oOperators.Add(oOperator);

            // This is the second "-" entry, distinguished from the first only by its LEVEL6
            // precedence.
            oOperator = new LayoutFileItemCalculateOperator();
            oOperator.Token = "-";
            oOperator.TokenClass = TokenClasses.OPERATOR;
            oOperator.PrecedenceLevel = PrecedenceLevels.LEVEL6;
            m_oOperators.Add(oOperator);

            oOperator = new LayoutFileItemCalculateOperator();
            oOperator.Token = "+";
            oOperator.TokenClass = TokenClasses.OPERATOR;
            oOperator.PrecedenceLevel = PrecedenceLevels.LEVEL6;
            m_oOperators.Add(oOperator);

            // The opening parenthesis gets the highest level used here (LEVEL7) and the closing
            // one the lowest (LEVEL0). The search key in IsOperator must carry the matching level
            // for either to be found.
            oOperator = new LayoutFileItemCalculateOperator();
            oOperator.Token = "(";
            oOperator.TokenClass = TokenClasses.OPERATOR;
            oOperator.PrecedenceLevel = PrecedenceLevels.LEVEL7;
            m_oOperators.Add(oOperator);

            oOperator = new LayoutFileItemCalculateOperator();
            oOperator.Token = ")";
            oOperator.TokenClass = TokenClasses.OPERATOR;
            oOperator.PrecedenceLevel = PrecedenceLevels.LEVEL0;
            m_oOperators.Add(oOperator);

            // Sorting is required because IsOperator uses List.BinarySearch, which only gives
            // correct results on a list ordered compatibly with the comparer it is given. The
            // Comparison delegate is taken from the last instance created, the ")" entry, and
            // serves only as the comparison function.
            m_oOperators.Sort(new Comparison<LayoutFileItemCalculateOperator>(oOperator.Compare));
        }

        /// <summary>
        /// トークンが演算子かを判定します。
        /// </summary>
        /// <param name="sToken">判定するトークン。</param>
        /// <param name="eLevel">演算子のレベル。</param>
        /// <param name="oOperator">演算子であるなら演算子オブジェクト。</param>
        /// <returns>真、トークンは演算子である。偽、トークンは演算子ではない。</returns>
        private bool IsOperator(string sToken, PrecedenceLevels eLevel, out LayoutFileItemCalculateOperator oOperator)
        {
            // The out value is cleared first, so a caller gets null whenever the method returns
            // false.
            oOperator = null;

            // A throwaway probe carrying only Token and PrecedenceLevel is the search key. The
            // entry actually returned is the one stored in m_oOperators, not this probe.
            LayoutFileItemCalculateOperator oTargetOperator = new LayoutFileItemCalculateOperator();
            oTargetOperator.Token = sToken;
            oTargetOperator.PrecedenceLevel = eLevel;

            // List.BinarySearch returns a non-negative index on a hit and a negative number (the
            // complement of the insertion point) on a miss, so any value above -1 means found. If
            // several entries compare equal, any one of them may be returned.
            int iIndex = m_oOperators.BinarySearch(oTargetOperator, oTargetOperator);
            if (iIndex > -1)
            {
                oOperator = m_oOperators[iIndex];
                return true;
            }

            return false;
        }

        /// <summary>
        /// トークンが関数かを判定します。
        /// </summary>
        /// <param name="sToken">判定するトークン。</param>
        /// <returns>真、トークンは関数である。偽、トークンは関数ではない。</returns>
        private bool IsFunction(string sToken)
        {
            // A token counts as a function only when GetFunction yields a CalculateFunctions
            // value. Integers, unknown names and null all give false.
            return GetFunction(sToken) != null;
        }

        /// <summary>
        /// トークンが関数ならば引数の下限値を取得します。
        /// </summary>
        /// <param name="sToken">判定するトークン。</param>
        /// <returns>下限値。</returns>
        private int GetFunctionArgumentCountMin(string sToken)
        {
            // The minimum is derived from the maximum, so a token that is not a function, or a
            // function without a maximum, gives -1 here as well.
            int iArgCountMax = GetFunctionArgumentCountMax(sToken);
            if (iArgCountMax == -1)
            {
                return -1;
            }

            CalculateFunctions? function = GetFunction(sToken);
            if (function == null)
            {
                return -1;
            }

            // The cast from the nullable value is safe because null was handled just above.
            CalculateFunctions eFunc = (CalculateFunctions)function;

            // The number of optional arguments defaults to zero, so for functions other than the
            // rounding ones the minimum equals the maximum. For example, MOD gives 2 - 0 = 2.
            int iArgCountMin = 0;
            switch (eFunc)
            {
                // The rounding functions have one optional argument. ROUND therefore gives 3 - 1 =
                // 2, meaning two or three arguments are accepted.
                case CalculateFunctions.ROUNDUP:
                case CalculateFunctions.ROUNDDOWN:
                case CalculateFunctions.ROUND:
                    iArgCountMin = 1;
                    break;
            }

            return iArgCountMax - iArgCountMin;
        }

        /// <summary>
        /// トークンが関数ならば引数の上限値を取得します。
        /// </summary>
        /// <param name="sToken">判定するトークン。</param>
        /// <returns>上限値。</returns>
        private int GetFunctionArgumentCountMax(string sToken)
        {
            CalculateFunctions? function = GetFunction(sToken);
            if (function == null)
            {
                return -1;
            }

            CalculateFunctions eFunc = (CalculateFunctions)function;

            // Only these five functions have an argument limit. Any other CalculateFunctions
            // member falls through to -1, so IsFunction can be true while both counts are -1.
            switch (eFunc)
            {
                case CalculateFunctions.ROUNDUP: return 3;
                case CalculateFunctions.ROUNDDOWN: return 3;
                case CalculateFunctions.ROUND: return 3;
                case CalculateFunctions.LEN: return 1;
                case CalculateFunctions.MOD: return 2;
            }

            return -1;
        }

        /// <summary>
        /// トークンを関数に変換します。
        /// </summary>
        /// <param name="sToken">判定するトークン。</param>
        /// <returns>関数。</returns>
        private CalculateFunctions? GetFunction(string sToken)
        {
            // null is the "not a function" result for every path out of this method.
            CalculateFunctions? eFunc = null;

            try
            {
                int iValue;
                // Pure integer tokens are rejected up front because Enum.Parse also accepts
                // numeric strings. Without this check, "5" would convert to an enum value whether
                // or not that member exists.
                if (int.TryParse(sToken, out iValue))
                {
                    return eFunc;
                }

                // Enum.Parse is called without ignoreCase, so the match is case-sensitive: "ROUND"
                // is found but "round" throws and yields null.
                eFunc = (CalculateFunctions)Enum.Parse(typeof(CalculateFunctions), sToken);
            }
            catch (ArgumentException)
            {
                // Unknown or empty names throw ArgumentException. A null token throws
                // ArgumentNullException, which derives from it, so both end up as null.
                return eFunc;
            }

            return eFunc;
        }

        /// <summary>
        /// 文字列が数値か判定します。
        /// </summary>
        /// <param name="sText">判定する文字列</param>
        /// <param name="bAllowHalfSpace">文字列の末端を半角スペースと見なす場合true</param>
        /// <returns>判定結果。</returns>
        public bool IsDigit(string sText, bool bAllowHalfSpace = false)
        {
            // Comparing the byte count with the character count rejects any character that the
            // Encoding stores in more than one byte. This matters because char.IsDigit accepts
            // digits outside ASCII, such as full-width ones, which would otherwise pass the loop
            // below.
            int iLengthB = LenB(sText);

            if (iLengthB != sText.Length)
            {
                return false;
            }

            // An empty string skips the loop and is reported as digits (true).
            for (int i = 0; i < sText.Length; i++)
            {
                var c = sText[i];
                if (!char.IsDigit(c))
                {
                    // When bAllowHalfSpace is true, a half-width space is accepted at any
                    // position, not only at the end. For example, "1 2" returns true.
                    if (c != ' ' || !bAllowHalfSpace)
                    {
                        return false;
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// 文字列のバイト数を取得します。
        /// </summary>
        /// <param name="sTarget">文字列。</param>
        /// <returns>バイト数。</returns>
        public int LenB(string sTarget)
        {
            // A null string is measured as zero bytes rather than passed to the encoder.
            if (sTarget == null)
                return 0;

            // The count depends on the item's Encoding member, so the same text can give different
            // lengths under different encodings.
            return Encoding.GetByteCount(sTarget);
        }

        /// <summary>
        /// 文字列の指定バイト数を取得します。
        /// </summary>
        /// <param name="sTarget">文字列。</param>
        /// <param name="encoding">文字コード。</param>
        /// <param name="iStart">バイト開始位置。1から始まります。</param>
        /// <param name="iLength">長さ。</param>
        /// <returns></returns>
        public string Substring(string sTarget, Encoding encoding, int iStart, int iLength)
        {
            // iStart is 1-based, and anything below 1 is clamped to the first byte.
            if (iStart < 1) { iStart = 1; }
            // The text is wrapped in an EncodedString so that start and length can be applied in
            // bytes of the given encoding instead of characters.
            var encodedStr = new DalleTro.Edit.EncodedString(encoding);
            encodedStr.Append(sTarget);
            // The start is converted to 0-based. For example, iStart 3 becomes byte offset 2.
            int actualStart = iStart - 1;
            int autalLength = iLength;
            // The length is clipped to the bytes remaining after the start. For a 10-byte string
            // with iStart 8 and iLength 5, actualStart is 7 and the length becomes Math.Min(5, 3)
            // = 3.
            if (actualStart < encodedStr.ByteCount)
            {
                autalLength = Math.Min(autalLength, encodedStr.ByteCount - actualStart);
            }
            else
            {
                // A start at or beyond the last byte yields a zero-length slice, so the result is
                // empty rather than an exception.
                autalLength = 0;
            }
            string s = encodedStr.Substring(actualStart, autalLength).ToString();
            return s;
        }

        /// <summary>
        /// 文字列を整数に変換できる場合は整数値を、できない場合はデフォルト値を返します。
        /// </summary>
        /// <param name="sText">変換する文字列。</param>
        /// <param name="iDefault">変換できない場合に返すデフォルト値。</param>
        /// <returns>整数値。</returns>
        public static int ToInt(string sText, int iDefault)
        {
            try
            {
                int iValue;

                // int.TryParse reports failure instead of throwing. Null, empty, non-numeric text
                // such as "12a", and values outside the Int32 range all return iDefault.
                if (int.TryParse(sText, out iValue))
                {
                    return iValue;
                }
                return iDefault;
            }
            catch
            {
                return iDefault;
            }
        }
        #endregion "Method"

        #region "結合データ定義文字列編集ダイアログ用のプロパティ"

        /// <summary>
        /// 結合データ定義したフィールドの埋字種類を取得または設定します。
        /// </summary>
        /// <param name="index">結合データ定義の番号。</param>
        /// <param name="value">埋字種類。</param>
        public void SetJoinFilling(int index, FillingTypes value)
        {
            // Both indexers are read before any transaction starts, so an invalid index fails
            // without leaving an open undo step.
            LayoutFileItemJoin oField = Join[index];
            FillingTypes eType = JoinFilling[index];

            // An unchanged value returns at once, so selecting the current filling records no
            // empty undo entry.
            if (eType != value)
            {
                LayoutUndoTransaction oUndoTransaction = StartTransaction();
                try
                {
                    // The write goes through the undo transaction, which lets the filling change
                    // be undone as one step.
                    SetFieldValue(oUndoTransaction, oField, "Filling", value);
                    try
                    {
                        //JOIN対象のフィールド項目の検索バーコード指定チェック
                        UpdateSearchBarcode(false);
                    }
                    catch (WarningException ex)
                    {
                        // A WarningException from the search-barcode check is only shown to the
                        // user, and the new filling is kept.
                        MessageBox.Show(ex.Message, LibraryConfiguration.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    }
                    catch
                    {
                        // Any other exception undoes the recorded change and is rethrown to the
                        // caller.
                        RollbackTransaction(oUndoTransaction);
                        throw;
                    }
                    // The size is recalculated only after the search-barcode check has passed or
                    // merely warned, because the filling can change the produced text.
                    SetSize();
                }
                finally
                {
                    CommitTransaction(oUndoTransaction);
                }
            }
        }

        /// <summary>
        /// 結合データ定義したフィールドの埋字が有効かを判定する値を取得します。
        /// </summary>
        /// <param name="index">結合データ定義の番号。</param>
        /// <returns>true:有効 / false:無効</returns>
        public bool IsEnabledJoinFilling(int index)
        {
            // The result is decided by a chain of checks: the join must be enabled, it must be a
            // field-copy join, and then special cases apply before the per-item rules in the
            // virtual overload.
            bool bEnabled;

            // A disabled join definition never allows filling, whatever it refers to.
            if (JoinEnabled[index])
            {
                // 結合データ定義が有効の場合、

                // 結合データ定義の種類
                JoinTypes eType = JoinType[index];

                // 結合データ定義の編集タイプ
                EditTypes eEditType = GetJoinFieldCopyEditType(index);

                // Only joins that copy another field can have filling; text and other join kinds
                // fall to false below.
                if (eType == JoinTypes.FieldCopy
                    || eType == JoinTypes.FieldCopyUserDefinition)
                {
                    // FieldCopyの場合

                    // 結合フィールド
                    LayoutItemField oField = JoinField[index];

                    // 結合フィールドの現在のフィールドの埋め字
                    FillingTypes eFilling = JoinFilling[index];

                    // 結合データ定義の編集が長さ取得の場合、かつ、連番項目の場合
                    if ((oField is LayoutItemSequence)
                        && (eType == JoinTypes.FieldCopyUserDefinition)
                            && (eEditType == EditTypes.GetLength))
                    {
                        // For example, a FieldCopyUserDefinition join over a sequence item whose
                        // edit type is GetLength is always enabled, before the item-type rules are
                        // consulted.
                        bEnabled = true;

                        // 上記以外
                    }
                    else if (eEditType.Equals(EditTypes.Calculation))
                    {
                        // A Calculation edit type enables filling for any referenced field,
                        // including those that the overload would restrict.
                        bEnabled = true;
                    }
                    else
                    {
                        // フィールドの有効性を読み込む
                        bEnabled = IsEnabledJoinFilling(oField, eFilling, eEditType);
                    }
                }
                else
                {
                    // FieldCopyでない場合
                    bEnabled = false;
                }
                // 結合データ定義無効の場合
            }
            else
            {
                bEnabled = false;
            }

            return bEnabled;
        }

        /// <summary>
        /// 結合データ定義したフィールドの埋字が有効かを判定する値を取得します。
        /// </summary>
        /// <param name="referenceItem">参照先。</param>
        /// <param name="currentValue">現在の埋字。</param>
        /// <param name="editType">現在の編集タイプ。</param>
        /// <returns>true:有効 / false:無効</returns>
        public virtual bool IsEnabledJoinFilling(LayoutItem referenceItem, FillingTypes currentValue, EditTypes editType)
        {
            // A null or non-field referenceItem fails the first type test and ends up false, so an
            // unset join field disables filling.
            bool bEnabled;

            // 結合フィールドがフィールド項目の場合
            if (referenceItem is LayoutItemField)
            {
                // 日時追加値項目の場合
                if (referenceItem is LayoutItemDateTimeAdditionalValue)
                {
                    // The type tests run in order and the first one that matches wins. For an
                    // additional date-time value, filling stays enabled unless zero-padded right
                    // alignment is the current choice.
                    bEnabled = currentValue != FillingTypes.AlignRightWithZero;

                    // 日時項目の場合
                }
                else if (referenceItem is LayoutItemDateTimePart)
                {
                    // Date-time part items never allow filling.
                    bEnabled = false;

                    // 連番項目の場合
                }
                else if ((referenceItem is LayoutItemSequence)
                    && (editType != EditTypes.NormalizeNumbers))
                {
                    // 右寄せ0詰めが無効に

                    bEnabled = currentValue != FillingTypes.AlignRightWithZero;

                    // プリセット番号項目の場合
                }
                else if (referenceItem is LayoutItemPresetNo)
                {
                    // 右寄せ0詰めが無効に
                    bEnabled = currentValue != FillingTypes.AlignRightWithZero;

                    // プリンタ番号項目の場合
                }
                else if (referenceItem is LayoutItemPrinterNo)
                {
                    // 右寄せ0詰めが無効に
                    bEnabled = currentValue != FillingTypes.AlignRightWithZero;
                }
                else if (referenceItem is LayoutItemBinaryData)
                {
                    // Binary data is the reverse case: the control is disabled only while NotFill
                    // is the current value. A sequence item with NormalizeNumbers matches none of
                    // the earlier tests and falls through to true.
                    bEnabled = currentValue != FillingTypes.NotFill;
                }
                else
                {
                    // 上記以外
                    bEnabled = true;
                }
                // フィールド項目でない場合
            }
            else
            {
                bEnabled = false;
            }

            return bEnabled;
        }

        /// <summary>
        /// 結合データ定義文字列編集ダイアログで、スペース埋め字の編集欄が有効かどうか
        /// </summary>
        [Browsable(false)]
        virtual public bool IsEnabledJoinSpaceFilling
        {
            // The base class always enables space filling; derived item types can override this.
            get { return true; }
        }

        /// <summary>
        /// 結合データ定義文字列編集ダイアログで、バイナリデータを結合した時の制限をチェック
        /// </summary>
        [Browsable(false)]
        virtual public bool IsAvailableJoinedBinaryData
        {
            // The base answer is false; derived types override it when joined binary data is
            // subject to the limit.
            get { return false; }
        }

        /// <summary>
        /// 結合データ定義文字列編集ダイアログで、未埋があるかをチェック
        /// </summary>
        [Browsable(false)]
        virtual public bool IsAvailableJoinNotFill
        {
            // The base answer is false; derived types override it when an unfilled state is
            // possible.
            get { return false; }
        }

        #endregion "結合データ定義文字列編集ダイアログ用のプロパティ"

        #region 参照元項目の項目名文字列編集ダイアログ用プロパティ

        /// <summary>
        /// 参照元項目の項目名を取得または設定します。
        /// </summary>
        [TypeConverter(typeof(ReferenceFieldNameConverter))]
        [LocalizedDisplayName("DisplayNameFieldReferenceFieldName")]
        [Category("Data")]
        virtual public string ReferenceFieldName
        {
            get
            {
                // This assumes the backing file item is a LayoutFileItemField; the stored name is
                // in the file's ID form.
                var fileItem = (LayoutFileItemField)base.mLayoutFileItem;

                // 参照元項目名を取得
                var name = fileItem.ReferenceFieldName;

                // 項目名IDを表示名に変換する
                var finder = LayoutFinder;
                // Without a finder there is no field list, so the raw stored name is neither
                // converted nor checked below.
                var allField = finder?.AllFields;
                if (!string.IsNullOrEmpty(name) && finder != null && allField != null)
                {
                    // The stored ID form is turned into the display name that the dialog's
                    // converter lists.
                    name = ConvertReferenceFieldNameFromFileToDisplay(name, finder, allField);
                }

                // リストに含まれない場合は空にする
                if (!string.IsNullOrEmpty(name) && allField != null)
                {
                    // A name that matches no current field is shown as empty, so a reference to a
                    // removed or renamed field appears unset.
                    var isNameInList = false;
                    foreach (var f in allField)
                    {
                        if (name == f.Name)
                        {
                            isNameInList = true;
                            break;
                        }
                    }
                    if (!isNameInList)
                    {
                        name = string.Empty;
                    }
                }

                return name;
            }
            set
            {
                var fileItem = (LayoutFileItemField)base.mLayoutFileItem;
                var oldRefName = fileItem.ReferenceFieldName;
                // A value equal to the stored string skips the transaction entirely.
                if (oldRefName != value)
                {
                    var oUndoTransaction = StartTransaction();
                    try
                    {
                        // 項目名表示名を項目名IDに変換する
                        var referenceFieldName = ConvertReferenceFieldNameFromDisplayToFile(value, LayoutFinder);
                        // The display name is converted back to the ID form before storing, the
                        // reverse of the getter's conversion.
                        SetFieldValue(oUndoTransaction, base.mLayoutFileItem, "ReferenceFieldName", referenceFieldName);
                        // The size is recalculated because the item now takes its data from a
                        // different source field.
                        SetSize();
                    }
                    finally
                    {
                        CommitTransaction(oUndoTransaction);
                    }
                }
            }
        }

        /// <summary>
        /// 参照元項目の項目名の変更が有効かを判定する値を取得します。
        /// </summary>
        [Browsable(false)]
        virtual public bool IsEnabledReferenceFieldName
        {
            // The reference name can be edited only while the data type is Reference.
            get { return DataType == DataTypes.Reference; }
        }

        /// <summary>
        /// 参照元項目を取得します。
        /// </summary>
        [Browsable(false)]
        [PropertiesComparerIgnoreProperty("ReferenceItem")]
        public LayoutItemField ReferenceField
        {
            get
            {
                // The finder may be null, in which case a null list is passed on and the result is
                // null.
                if (DataType == DataTypes.Reference)
                {
                    IList<LayoutItemField> allFields = LayoutFinder?.AllFields;
                    return GetReferenceField(allFields);
                }
                return null;
            }
        }

        /// <summary>
        /// Resolves the stored reference name to a field object: it converts the ID form to a
        /// display name, then returns the first field in allFields with that Name, or null. It
        /// rechecks DataType itself because subclasses and callers can call it directly with any
        /// list.
        /// </summary>
        [Browsable(false)]
        protected virtual LayoutItemField GetReferenceField(IList<LayoutItemField> allFields)
        {
            if (DataType == DataTypes.Reference)
            {
                var fileItem = (LayoutFileItemField)base.mLayoutFileItem;
                var refName = fileItem.ReferenceFieldName;

                // 項目名IDを表示名に変換する
                var finder = LayoutFinder;
                if (!string.IsNullOrEmpty(refName) && finder != null && allFields != null)
                {
                    refName = ConvertReferenceFieldNameFromFileToDisplay(refName, finder, allFields);
                }

                if (!string.IsNullOrEmpty(refName) && allFields != null)
                {
                    // If several fields share the name, the first one in list order is returned.
                    foreach (LayoutItemField value in allFields)
                    {
                        if (refName == value.Name)
                        {
                            return value;
                        }
                    }
                }
            }
            // 上記以外。
            return null;
        }

        #endregion 参照元項目の項目名文字列編集ダイアログ用プロパティ

        #region 検索バーコードダイアログ用プロパティ

        /// <summary>
        /// 項目が検索バーコード対象指定かを判定する値を取得します。
        /// </summary>
        [Browsable(false)]
        public bool IsSearchBarcode
        {
            get
            {
                // The search barcode setting lives on the project layout, not on the item, so an
                // item with no reachable parent layout is never the search barcode.
                ProjectLayout oProjectLayout = LayoutFinder?.Parent;
                if (oProjectLayout == null || IsSearchBarcodePresetTableField())
                {
                    return false;
                }
                // The project stores a single field name, so only the field whose Name equals
                // SearchBarcodeFieldName reports true.
                return oProjectLayout.SearchBarcodeFieldName == Name;
            }
        }

        /// <summary>
        /// 検索バーコードの指定が有効かを判定する値を取得します。
        /// </summary>
        [Browsable(false)]
        virtual public bool IsEnabledSearchBarcode
        {
            get
            {
                // The checks run as successive stages, each gated on bEnabled, so the first stage
                // that fails decides the result.
                bool bEnabled = true;
                // Text source fields found through field-copy joins are collected here for the
                // DataSet and TableConversion stages further down.
                System.Collections.Generic.List<LayoutItemField> oDataSourceField = new System.Collections.Generic.List<LayoutItemField>();

                // テキスト、結合データ以外の項目ではかならず無効
                if (bEnabled)
                {
                    // Only Text and Joined items can qualify; every other data type is disabled.
                    switch (DataType)
                    {
                        case DataTypes.Text:
                            break;
                        case DataTypes.Joined:
                            {
                                // JoinEnabled, JoinType and JoinField are indexed in parallel with
                                // Join, so one loop index addresses all three.
                                bool[] bEnables = JoinEnabled;
                                JoinTypes[] oTypes = JoinType;
                                LayoutItemField[] oFields = JoinField;

                                int size = Join.Length;

                                for (int i = 0; i < size; i++)
                                {
                                    if (bEnables[i])
                                    {
                                        switch (oTypes[i])
                                        {
                                            // Literal text segments neither disable the item nor
                                            // add a source.
                                            case JoinTypes.Text:
                                                break;
                                            case JoinTypes.FieldCopy:
                                            case JoinTypes.FieldCopyUserDefinition:
                                                {
                                                    // A field-copy segment with no field set is skipped
                                                    // and does not disable the item.
                                                    if (oFields[i] != null)
                                                    {
                                                        if (oFields[i].DataType == DataTypes.Text)
                                                        {
                                                            // Only these four item classes with Text data type
                                                            // count as sources. Another Text-type field class
                                                            // disables the item even though its data type
                                                            // matches.
                                                            if (oFields[i] is LayoutItemText
                                                                || oFields[i] is LayoutItemBarcode
                                                                || oFields[i] is LayoutItemPrice
                                                                || oFields[i] is LayoutItemPriceCalcResult)
                                                            {
                                                                oDataSourceField.Add(oFields[i]);
                                                            }
                                                            else
                                                            {
                                                                bEnabled = false;
                                                            }
                                                        }
                                                        else
                                                        {
                                                            bEnabled = false;
                                                        }
                                                    }
                                                    break;
                                                }
                                            // Any other enabled join kind, for example an
                                            // external-character segment, disables the search
                                            // barcode.
                                            default:
                                                bEnabled = false;
                                                break;
                                        }
                                    }
                                }
                                break;
                            }
                        default:
                            bEnabled = false;
                            break;
                    }
                }

                if (bEnabled)
                {
                    LayoutItemFinder oLayoutFinder = LayoutFinder;
                    // Without a finder, the layout is treated as neither a preset nor a template,
                    // so this stage is skipped.
                    bool isPreset = oLayoutFinder == null ? false : oLayoutFinder.IsPresetLayout;
                    bool isTemplateFile = oLayoutFinder == null ? false : oLayoutFinder.IsTemplate;
                    //検索バーコードで、プリセットかテンプレートファイルの場合
                    if (isPreset || isTemplateFile)
                    {
                        bool find = false;
                        // In presets and templates, data must be set either on this item or on at
                        // least one collected source. For example, a Joined item with two text
                        // sources, neither having DataSet, is disabled.
                        if (DataSet)
                        {
                            find = true;
                        }
                        else
                        {
                            foreach (LayoutItemField field in oDataSourceField)
                            {
                                if (field.DataSet)
                                {
                                    find = true;
                                    break;
                                }
                            }
                        }
                        if (!find)
                        {
                            bEnabled = false;
                        }
                    }
                }

                if (bEnabled)
                {
                    ProjectItemFinder oFinder = ProjectFinder;
                    // Without a project finder, joined items are allowed by default.
                    bool bUseDataJoinedItemForSearchBarcode = oFinder == null ? true : oFinder.UseDataJoinedItemForSearchBarcode;
                    if (!bUseDataJoinedItemForSearchBarcode && DataType == DataTypes.Joined)
                    {
                        bEnabled = false;
                    }
                }

                // 数表換算の場合
                if (bEnabled)
                {
                    // Table conversion on the item itself, or on any collected source, disables
                    // the search barcode. A plain Text item has no sources, so only its own flag
                    // matters.
                    if (TableConversion)
                    {
                        bEnabled = false;
                    }
                    foreach (LayoutItemField oField in oDataSourceField)
                    {
                        if (oField.TableConversion)
                        {
                            bEnabled = false;
                            break;
                        }
                    }
                }

                return bEnabled;
            }
        }

        /// <summary>
        /// 項目の検索バーコードの指定値を取得します。
        /// </summary>
        /// <value>項目が検索バーコード以外の場合は<see cref="System.String.Empty"/>となります。</value>
        [Browsable(false)]
        public string SearchBarcode
        {
            get
            {
                // Without a project layout there is no value to report, so the result is empty
                // rather than null.
                ProjectLayout oProjectLayout = LayoutFinder?.Parent;

                if (oProjectLayout == null)
                {
                    return string.Empty;
                }
                else if (oProjectLayout.SearchBarcodeFieldName == Name)
                {
                    // The project-wide barcode value is returned only for the one field designated
                    // by name.
                    return oProjectLayout.SearchBarcode;
                }
                else
                {
                    return string.Empty;
                }
            }
        }

        #endregion 検索バーコードダイアログ用プロパティ

        #region 外特文字ビューワ用プロパティ

        /// <summary>
        /// 外特文字の指定がされているかを判定する値を取得します。
        /// </summary>
        [Browsable(false)]
        public bool IsIncludeExChar
        {
            get
            {
                bool bInclude = false;
                switch (DataType)
                {
                    // An item whose own data type is external characters is included immediately.
                    case DataTypes.ExChar:
                        {
                            bInclude = true;
                            break;
                        }
                    case DataTypes.Joined:
                    case DataTypes.Reference:
                        {
                            // Joined and Reference share this block, but only Joined items have
                            // join segments of their own to scan.
                            if (DataType == DataTypes.Joined)
                            {
                                int iCount = Join.Length;
                                bool[] oEnabled = JoinEnabled;
                                JoinTypes[] oTypes = JoinType;
                                for (int i = 0; i < iCount; i++)
                                {
                                    if (oEnabled[i])
                                    {
                                        if (oTypes[i] == JoinTypes.ExChar)
                                        {
                                            bInclude = true;
                                            break;
                                        }
                                    }
                                }
                            }
                            if (!bInclude)
                            {
                                // The direct data sources are checked one level deep: an ExChar
                                // source, or a Joined source with an enabled ExChar segment,
                                // counts. Sources of any other data type are not examined further
                                // here.
                                IList<LayoutItemField> oFields = GetDataSourceFields();
                                foreach (LayoutItemField oField in oFields)
                                {
                                    switch (oField.DataType)
                                    {
                                        case DataTypes.ExChar:
                                            {
                                                bInclude = true;
                                                // This break leaves only the switch; the bInclude
                                                // check below is what ends the foreach.
                                                break;
                                            }
                                        case DataTypes.Joined:
                                            {
                                                int iCount = oField.Join.Length;
                                                bool[] oEnabled = oField.JoinEnabled;
                                                JoinTypes[] oTypes = oField.JoinType;
                                                for (int i = 0; i < iCount; i++)
                                                {
                                                    if (oEnabled[i])
                                                    {
                                                        if (oTypes[i] == JoinTypes.ExChar)
                                                        {
                                                            bInclude = true;
                                                            break;
                                                        }
                                                    }
                                                }
                                                break;
                                            }
                                    }
                                    if (bInclude)
                                    {
                                        break;
                                    }
                                }
                            }
                            break;
                        }
                }
                // Any data type not handled above, such as plain Text, reports false.
                return bInclude;
            }
        }

        #endregion 外特文字ビューワ用プロパティ

        #region リアルタイム項目ビューワ用プロパティ

        /// <summary>
        /// リアルタイム項目が含まれているかを判定する値を取得します。
        /// </summary>
        [Browsable(false)]
        public bool IsIncludeRealTimeItem
        {
            get
            {
                LayoutItemFinder oFinder = LayoutFinder;
                // A missing finder is replaced by an empty list, so the check still runs instead
                // of receiving null.
                IList<LayoutItemField> oFields = oFinder == null ? new List<LayoutItemField>() : oFinder.AllFields;
                bool bInclude = CheckRealTimeItemIncluded(oFields);
                return bInclude;
            }
        }

        public virtual bool CheckRealTimeItemIncluded(IList<LayoutItemField> allFields)
        {
            bool bInclude = false;
            // EditField.EditJoinDateTime supplies the date-time entries for this item; one entry
            // with RealTimeData is enough, and the loop stops there.
            IList<EditDateTimeInfo> oInfos = EditField.EditJoinDateTime(this, allFields);
            foreach(EditDateTimeInfo oInfo in oInfos)
            {
                if (oInfo.DateTimeItem.RealTimeData)
                {
                    bInclude = true;
                    break;
                }
            }
            return bInclude;
        }
        #endregion リアルタイム項目用プロパティ

        #region 連番項目ビューワ用プロパティ

        /// <summary>
        /// 連番項目が含まれているかを判定する値を取得します。
        /// </summary>
        [Browsable(false)]
        public bool IsIncludeSequenceItem
        {
            get
            {
                LayoutItemFinder oFinder = LayoutFinder;
                // As with the real-time check, a missing finder becomes an empty list.
                IList<LayoutItemField> oFields = oFinder == null ? new List<LayoutItemField>() : oFinder.AllFields;
                bool bInclude;
                try
                {
                    bInclude = CheckSequenceItemIncluded(oFields);
                }
                catch
                {
                    // Any exception from the sequence check is reported as "not included", so this
                    // viewer property does not throw from that call.
                    bInclude = false;
                }
                return bInclude;
            }
        }

        public virtual bool CheckSequenceItemIncluded(IList<LayoutItemField> allFields)
        {
            // A non-null result from EditField.EditJoinSequence is the only evidence that a
            // sequence item is involved.
            EditSequenceInfo oInfo = EditField.EditJoinSequence(this, allFields);
            bool bInclude = !(oInfo == null);
            return bInclude;
        }

        #endregion 連番項目ビューワ用プロパティ

        #region 行末余り文字削除用プロパティ

        /// <summary>
        /// 行末余り文字削除を行うかを判定する値を取得または設定します。
        /// </summary>
        /// <value>行末余り文字削除を行う場合は<see langword="true"/>、それ以外は<see langword="false"/>。</value>
        [TypeConverter(typeof(BoolTypeConverter))]
        [DefaultValue(false)]
        [LocalizedCategory("DisplayNameTextCategoryLineFeed")]
        [LocalizedDisplayName("DisplayNameUseRectangleAdjust")]
        virtual public bool UseRectangleAdjust
        {
            get
            {
                var fileItem = (LayoutFileItemField)base.mLayoutFileItem;
                bool b = fileItem.UseRectangleAdjust;
                // A stored true is masked to false while the feature is unavailable, but the
                // stored flag itself is left unchanged and reappears once the conditions allow it.
                if (b && !this.IsEnabledUseRectangleAdjust)
                {
                    b = false;
                }
                return b;
            }
            set
            {
                var fileItem = (LayoutFileItemField)base.mLayoutFileItem;
                var old = fileItem.UseRectangleAdjust;
                // Writes are ignored while the feature is unavailable, so the stored value can
                // only change when the dialog lets the user edit it.
                if (old != value && this.IsEnabledUseRectangleAdjust)
                {
                    var oUndoTransaction = StartTransaction();
                    try
                    {
                        // The flag is true only while the write and SetSize run, and the finally
                        // block clears it even if either throws.
                        IsChangedDetailDialogUseRectangleAdjust = true;
                        SetFieldValue(oUndoTransaction, base.mLayoutFileItem, "UseRectangleAdjust", value);
                        SetSize();
                    }
                    finally
                    {
                        CommitTransaction(oUndoTransaction);
                        IsChangedDetailDialogUseRectangleAdjust = false;
                    }
                }
            }
        }

        /// <summary>
        /// 行末余り文字削除の指定が有効かを判定する値を取得します。
        /// </summary>
        /// <value>行末余り文字削除の指定が有効である場合は<see langword="true"/>、それ以外の場合は<see langword="false"/>。</value>
        [Browsable(false)]
        virtual public bool IsEnabledUseRectangleAdjust
        {
            // プリンタフォントの場合で、横の配置が「左詰め(にあわせる)」以外の場合のみ有効。
            get
            {
                // The KeyBo-compatibility switch (TextEditingForLorveVelCompatibility) also
                // disables line-end trimming, in addition to the font and alignment conditions.
                return FontType == FontTypes.PrinterFont &&
                    !TextEditingForLorveVelCompatibility &&
                    HorizontalAlignment != HorizontalAlignmentTypes.Left;
            }
        }

        /// <summary>
        /// 太字・斜体の調整を行うかを判定する値を取得します。
        /// </summary>
        /// <value>調整を行う場合は<see langword="true"/>、それ以外は<see langword="false"/>。</value>
        [Browsable(false)]
        virtual public bool IsAdjustBoldItalic
        {
            get
            {
                // Bold and italic adjustment is done only when the compatibility switch is off,
                // the exact inverse of that property.
                return !TextEditingForLorveVelCompatibility;
            }
        }


        /// <summary>
        /// 行末余り文字削除文字か助を取得または設定します。
        /// </summary>
        [LocalizedCategory("DisplayNameTextCategoryLineFeed")]
        [LocalizedDisplayName("DisplayNameRectangleAdjust")]
        [DefaultValue(0)]
        [LocalizedDescription("DisplayDescriptionRectangleAdjust"), PropertyOrder(63)]
        [ExternalParameterCondition(EditMode.Design)]
        virtual public decimal RectangleAdjust
        {
            get
            {
                decimal result;
                // IsEnabledRectangleAdjust requires UseRectangleAdjust, whose getter in turn
                // requires IsEnabledUseRectangleAdjust, so every font, alignment and compatibility
                // condition applies here too.
                if (this.IsEnabledRectangleAdjust)
                {
                    // The stored amount is always an integer number of dots; only the displayed
                    // value is converted.
                    int iRectangleAdjust = ((LayoutFileItemField)mLayoutFileItem).RectangleAdjust;
                    // Without printer information, dots are used, because the millimetre and inch
                    // conversions need the printer's BasicInfo.
                    MeasureTypes unit = ProjectFinder.PrinterInfo == null ? MeasureTypes.Dot : LibraryConfiguration.Default.UnitOfLength;
                    // 小数点以下桁数を取得
                    int iPoint = LayoutSettings.GetDecimalPlacesOfRectangleAdjust(unit);

                    switch (unit)
                    {
                        case MeasureTypes.Mm:
                            result = (decimal)ProjectFinder.PrinterInfo.BasicInfo.DotToMm(iRectangleAdjust);
                            break;
                        case MeasureTypes.Dot:
                            result = Convert.ToDecimal(iRectangleAdjust);
                            break;
                        case MeasureTypes.Inch:
                            result = (decimal)ProjectFinder.PrinterInfo.BasicInfo.DotToInch(iRectangleAdjust);
                            break;
                        default:
                            result = Convert.ToDecimal(iRectangleAdjust);
                            break;
                    }

                    // The converted value is rounded to the unit's decimal places, with halves
                    // rounded away from zero. For example, 2.345 with two places becomes 2.35.
                    result = Math.Round(result, iPoint, MidpointRounding.AwayFromZero);
                }
                else
                {
                    // When trimming is not enabled, the dialog shows 0 whatever is stored.
                    result = 0;
                }
                return result;
            }
            set
            {
                var fileItem = (LayoutFileItemField)mLayoutFileItem;
                var old = Convert.ToDecimal(fileItem.RectangleAdjust);
                int iRectangleAdjust = fileItem.RectangleAdjust;

                if (old != value)
                {
                    var oUndoTransaction = StartTransaction();
                    // The change flag is raised before the try block and lowered in finally, so it
                    // is never left set after this setter returns.
                    IsChangedDetailDialogRectangleAdjust = true;
                    try
                    {
                        // The input is validated before any conversion or write. If validation
                        // throws, the finally block still runs, but no field value has been
                        // changed.
                        var prop = TypeDescriptorUtility.GetProperty(this, "RectangleAdjust", false);
                        PropertyInputCheck.CheckInputRectangleAdjust(value, this, prop);
                        int iNew;
                        // The unit is chosen exactly as in the getter, so a value read in one unit
                        // is written back in the same unit.
                        MeasureTypes unit = ProjectFinder.PrinterInfo == null ? MeasureTypes.Dot : LibraryConfiguration.Default.UnitOfLength;
                        switch (unit)
                        {
                            case MeasureTypes.Mm:
                                // Millimetres and inches are converted to dots by the printer's
                                // own conversion, passing the value as float.
                                iNew = ProjectFinder.PrinterInfo.BasicInfo.MmToDot((float)value);
                                break;
                            case MeasureTypes.Dot:
                                // decimal.ToInt32 truncates toward zero, so 3.7 dots is stored as
                                // 3.
                                iNew = decimal.ToInt32(value);
                                break;
                            case MeasureTypes.Inch:
                                iNew = ProjectFinder.PrinterInfo.BasicInfo.InchToDot((float)value);
                                break;
                            default:
                                iNew = decimal.ToInt32(value);
                                break;
                        }

                        //プロパティに余り領域の変更を引数渡したいけど、渡せないので、クラスで渡している。
                        SetFieldValue(oUndoTransaction, mLayoutFileItem, "RectangleAdjust", iNew);
                        // The signed change in dots is kept in a field for SetSize to read. For
                        // example, going from 10 to 16 dots gives 6, and the value is reset to 0
                        // in finally.
                        changedDetailDialogRectangleAdjustDifference = iNew - iRectangleAdjust;
                        SetSize();
                    }
                    finally
                    {
                        CommitTransaction(oUndoTransaction);
                        IsChangedDetailDialogRectangleAdjust = false;
                        changedDetailDialogRectangleAdjustDifference = 0;
                    }
                }
            }
        }

        /// <summary>
        /// 行末余り文字削除文字数を取得します。
        /// </summary>
        [Browsable(false)]
        public int RectangleAdjustDot
        {
            get
            {
                // This returns raw dots for layout calculations and is 0 when trimming is not
                // enabled, matching the getter in display units.
                if (this.IsEnabledRectangleAdjust)
                {
                    return ((LayoutFileItemField)mLayoutFileItem).RectangleAdjust;
                }
                else
                {
                    return 0;
                }
            }
        }

        /// <summary>
        /// 行末余り文字削除の指定が有効かを判定する値を取得します。
        /// </summary>
        /// <value>行末余り文字削除の指定が有効である場合は<see langword="true"/>、それ以外の場合は<see langword="false"/>。</value>
        [Browsable(false)]
        virtual public bool IsEnabledRectangleAdjust
        {
            // プリンタフォントの場合で、横の配置が「左詰め(にあわせる)」以外の場合のみ有効。
            get { return FontType == FontTypes.PrinterFont && !TextEditingForLorveVelCompatibility && HorizontalAlignment != HorizontalAlignmentTypes.Left && UseRectangleAdjust; }
        }

        /// <summary>
        /// 行末余り文字削除可能文字数の最大数を取得します。
        /// </summary>
        [Browsable(false)]
        public decimal RectangleAdjustMax
        {
            get
            {
                // The upper bound is XDotMax, converted to the same unit as RectangleAdjust so
                // that the dialog compares like with like.
                var unit = ProjectFinder.PrinterInfo == null ? MeasureTypes.Dot : LibraryConfiguration.Default.UnitOfLength;
                // 小数点以下桁数を取得
                int iPoint = LayoutSettings.GetDecimalPlacesOfRectangleAdjust(unit);
                switch (unit)
                {
                    case MeasureTypes.Mm:
                        return (decimal)ProjectFinder.PrinterInfo.BasicInfo.DotToMm(XDotMax);
                    case MeasureTypes.Dot:
                        return Convert.ToDecimal(XDotMax);
                    case MeasureTypes.Inch:
                        return (decimal)ProjectFinder.PrinterInfo.BasicInfo.DotToInch(XDotMax);
                    default:
                        return Convert.ToDecimal(XDotMax);
                }
            }
        }

        /// <summary>
        /// 行末余り文字削除可能文字数の最大数を取得します。
        /// </summary>
        [Browsable(false)]
        public int RectangleAdjustMaxDot
        {
            // In dots, the valid range is 0 to XDotMax.
            get { return XDotMax; }
        }

        /// <summary>
        /// 行末余り文字削除文字数の最小数を取得します。
        /// </summary>
        [Browsable(false)]
        public decimal RectangleAdjustMin
        {
            get { return 0; }
        }

        /// <summary>
        /// 行末余り文字削除可能文字数の最小数を取得します。
        /// </summary>
        [Browsable(false)]
        public int RectangleAdjustMinDot
        {
            get { return 0; }
        }

        #endregion 行末余り文字削除用プロパティ

        #region 文字編集タグをKeyBoのテキスト編集で記述するかを判定する用プロパティ

        /// <summary>
        /// 文字編集タグを文字編集用KeyBoコマンドで記述するかを判定する値を取得または設定します。
        /// </summary>
        /// <value>文字編集タグを文字編集用KeyBoコマンドで記述する場合は<see langword="true"/>、それ以外の場合は<see langword="false"/>。</value>
        [LocalizedDisplayName("DisplayNameTextEditingForLorveVelCompatibility")]
        [TypeConverter(typeof(BoolTypeConverter))]
        [DefaultValue(false)]
        [LocalizedCategory("DisplayCategoryTextEditingForLorveVelCompatibility"), LocalizedDescription("DisplayDescriptionTextEditingForLorveVelCompatibility"), PropertyOrder(64)]
        [ExternalParameterCondition(EditMode.Design)]
        virtual public bool TextEditingForLorveVelCompatibility
        {
            get
            {
                var fileItem = (LayoutFileItemField)base.mLayoutFileItem;
                bool b = fileItem.TextEditingForLorveVelCompatibility;
                // A stored true reads as false unless the item allows the switch. Because the base
                // class never allows it, only overrides or the outline-font rule below can make it
                // true.
                if (b && !this.IsEnabledTextEditingForLorveVelCompatibility)
                {
                    b = false;
                }
                // For outline fonts, the computed value replaces the stored one entirely.
                if (IsOutlineFont)
                {
                    LayoutItemText text = this as LayoutItemText;
                    if (text != null)
                    {
                        // A text item is true only when CharsPerLine is 0, AutoLineFeed is off,
                        // LineFeedString is string.Empty, and the printer's compatible setting is
                        // not enabled. A non-text outline-font item is always true.
                        b = text.CharsPerLine == 0 && !text.AutoLineFeed
                            && string.Equals(string.Empty, text.LineFeedString) && !PrinterInfo.EnabledIsSettingsLorveVelCompatiblePrinter;
                    }
                    else
                    {
                        b = true;
                    }
                }
                return b;
            }
            set
            {
                var fileItem = (LayoutFileItemField)base.mLayoutFileItem;
                bool b = fileItem.TextEditingForLorveVelCompatibility;
                // The setter compares and writes the stored flag, not the computed getter value,
                // and does nothing while the switch is not editable.
                if (b != value && this.IsEnabledTextEditingForLorveVelCompatibility)
                {
                    var oUndoTransaction = StartTransaction();
                    try
                    {
                        SetFieldValue(oUndoTransaction, base.mLayoutFileItem, "TextEditingForLorveVelCompatibility", value);
                        SetSize();
                    }
                    finally
                    {
                        CommitTransaction(oUndoTransaction);
                    }
                }
            }
        }

        /// <summary>
        /// 文字編集タグを文字編集用KeyBoコマンドに記述するかのチェックボックスを編集できるかを判定する値を取得します。
        /// </summary>
        /// <value>文字編集タグを文字編集用KeyBoコマンドに記述するかのチェックボックスを編集できる場合は<see langword="true"/>、それ以外の場合は<see langword="false"/>。</value>
        [Browsable(false)]
        virtual public bool IsEnabledTextEditingForLorveVelCompatibility
        {
            // The base class keeps the checkbox disabled; derived item types override this to
            // allow editing.
            get { return false; }
        }

        #endregion 文字編集タグをKeyBoのテキスト編集で記述するかを判定する用プロパティ
    }
}
