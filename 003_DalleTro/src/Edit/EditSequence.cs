/*
 * Computes the printed value of a sequence field through static factories that build an instance
 * and run either pre-edit or edit. Pre-edit picks a start value by data type. Edit first checks
 * the input device's sequence support and field limit, then gets a base text from fixed text,
 * input, a join or a referenced field. When numbering applies, it offsets that text by page
 * number, either wrapping on the digit count or using the additional-function rules with repeat
 * counts and a min-max range. Failures become an Error result with blank text; a missing dump
 * default yields the field's own text with DumpDefaultInputValue.
 */
using System;
using System.Globalization;
using System.Text;
using DalleTro.Elements;
using DalleTro.Files;
using DalleTro.PrinterInfos;

namespace DalleTro.Edit
{
    /// <summary>
    /// 通番項目の編集クラス。開始値にページ(ラベル)ごとの増減を加えた番号を編集します。
    /// </summary>
    public class EditSequence : EditField
    {
        /// <summary>
        /// 通番項目と編集モードを指定して初期化します。
        /// </summary>
        /// <param name="sequence">通番項目</param>
        /// <param name="mode">編集モード</param>
        protected EditSequence(LayoutItemSequence sequence, LayoutItem.EditMode mode)
            : base(sequence, mode)
        {
        }

        /// <summary>
        /// 通番項目の事前編集結果を取得します。
        /// </summary>
        /// <param name="sequence">通番項目</param>
        /// <param name="mode">編集モード</param>
        public static EditSequence GetPreEditResult(LayoutItemSequence sequence, LayoutItem.EditMode mode)
        {
            EditSequence edit = new EditSequence(sequence, mode);
            edit.PerformPreEdit();
            return edit;
        }

        /// <summary>
        /// 通番項目の編集結果を取得します。
        /// </summary>
        /// <param name="sequence">通番項目</param>
        /// <param name="mode">編集モード</param>
        /// <param name="page">ページ番号(1～)</param>
        public static EditSequence GetEditResult(LayoutItemSequence sequence, LayoutItem.EditMode mode, int page)
        {
            EditSequence edit = new EditSequence(sequence, mode);
            edit.PerformEdit(page);
            return edit;
        }

        /// <summary>
        /// 事前編集。開始値(入力の場合はプレビュー・テスト印刷の入力値)をそのまま取得します。
        /// </summary>
        protected void PerformPreEdit()
        {
            try
            {
                LayoutItemSequence sequence = (LayoutItemSequence)Field;
                // Pre-edit never applies page numbering; it only yields the start value that
                // PerformEdit later numbers.
                switch (sequence.DataType)
                {
                    case DataTypes.Text:
                        Text = sequence.Text;
                        Result = EditResultType.Normal;
                        break;

                    case DataTypes.Input:
                        switch (Mode)
                        {
                            // Only preview and test print use the separately stored input value;
                            // every other mode takes the configured text.
                            case LayoutItem.EditMode.Preview:
                            case LayoutItem.EditMode.TestPrint:
                                Text = sequence.InputValue;
                                break;
                            default:
                                Text = sequence.Text;
                                break;
                        }
                        Result = EditResultType.Input;
                        break;

                    // Any other data type yields empty text here, and Joined and Reference values
                    // are resolved only in PerformEdit.
                    default:
                        Text = string.Empty;
                        Result = EditResultType.Normal;
                        break;
                }
            }
            catch (Exception ex)
            {
                Result = EditResultType.Error;
                ErrorMessage = ex.Message;
            }
        }

        /// <summary>
        /// 編集。データ種別ごとに開始値を求め、ページに応じた番号にして右詰めゼロ埋めします。
        /// </summary>
        /// <param name="page">ページ番号(1～)</param>
        protected void PerformEdit(int page)
        {
            // The encoding is read outside the try so that both catch blocks can use it when
            // filling the text.
            LayoutItemSequence sequence = (LayoutItemSequence)Field;
            Encoding encoding = sequence.Encoding;

            try
            {
                // 通番が使用できる入力装置か
                InputDeviceInfo inputDeviceInfo = sequence.InputDeviceInfo;
                // Without input device info no sequence limit is checked.
                if (inputDeviceInfo != null)
                {
                    if (!inputDeviceInfo.IsAvailableSequence)
                    {
                        throw new InvalidOperationException(Language.ErrorMessage.SequenceIsDisabled);
                    }
                    int sequenceCount = 0;
                    // Counts every sequence field in the layout, including this one; with a
                    // maximum of 2 and three sequence fields, each of them fails with the same
                    // error.
                    foreach (LayoutItemField field in sequence.LayoutFinder.AllFields)
                    {
                        if (field is LayoutItemSequence)
                        {
                            sequenceCount++;
                        }
                    }
                    if (sequenceCount > inputDeviceInfo.SequenceItemInfo.FieldCountMax)
                    {
                        throw new InvalidOperationException(Language.ErrorMessage.EditSequenceFieldMaxError);
                    }
                }

                // True only after the Text path, the non-command Input path, or a join without
                // input error; the Command blank paths and Reference leave numbering off.
                bool numbering;
                switch (sequence.DataType)
                {
                    case DataTypes.Text:
                        sequence.CheckEnabledDataTypeText();
                        numbering = EditPreEditValue(sequence);
                        break;

                    case DataTypes.Input:
                        sequence.CheckEnabledDataTypeInput();
                        if (Mode == LayoutItem.EditMode.Command)
                        {
                            // 入力値は装置で入力するので、全空白とする
                            Text = EditFilling(string.Empty, FillingTypes.AlignLeftWithSpace, sequence.FieldLength, encoding);
                            Result = EditResultType.Input;
                            numbering = false;
                        }
                        else
                        {
                            switch (Mode)
                            {
                                case LayoutItem.EditMode.DumpPreview:
                                case LayoutItem.EditMode.DumpPrint:
                                    // In dump modes a missing default jumps to the catch that
                                    // fills this field's own text instead of the pre-edit value.
                                    if (!sequence.IsValidDumpInputDefaultValue)
                                    {
                                        throw new DumpInputDefaultValueRequiredException();
                                    }
                                    break;
                            }
                            numbering = EditPreEditValue(sequence);
                        }
                        break;

                    case DataTypes.Joined:
                        sequence.CheckEnabledDataTypeJoined();
                        CheckJoinItem(sequence);
                        // Unlike the Input case, ExCommand also takes the blank branch here, and
                        // the result is Normal rather than Input.
                        if ((Mode == LayoutItem.EditMode.Command) || (Mode == LayoutItem.EditMode.ExCommand))
                        {
                            // 結合値は装置で作成するので、全空白とする
                            Text = EditFilling(string.Empty, FillingTypes.AlignLeftWithSpace, sequence.FieldLength, encoding);
                            Result = EditResultType.Normal;
                            numbering = false;
                        }
                        else
                        {
                            bool inputError;
                            // The join is built for the current page; if an input error is
                            // reported, the text is kept as Input and is not numbered.
                            EncodedString joined = EditJoin(sequence, sequence.LayoutFinder, Mode, page, null, out inputError);
                            Text = joined.ToString();
                            Result = inputError ? EditResultType.Input : EditResultType.Normal;
                            numbering = !inputError;
                        }
                        break;

                    case DataTypes.Reference:
                        {
                            sequence.CheckEnabledDataTypeReference();
                            CheckReferenceField(sequence);
                            LayoutItemField referenceField = sequence.ReferenceField;
                            if (referenceField == null)
                            {
                                throw new InvalidOperationException(Language.ErrorMessage.EditReferenceFieldNotSetError);
                            }
                            // 参照先の編集結果(番号付け済み)をそのまま使う
                            EditField editField = referenceField.GetEditField(Mode, page);
                            // A referenced field still awaiting a dump default makes this field
                            // take the same path, filled with its own text.
                            if (editField.Result == EditResultType.DumpDefaultInputValue)
                            {
                                throw new DumpInputDefaultValueRequiredException();
                            }
                            Text = editField.Text;
                            // The referenced edit is already numbered for this page, so its
                            // sequence info is copied and numbering stays off.
                            SequenceInfo = editField.SequenceInfo;
                            Result = editField.Result;
                            if (Result == EditResultType.Error)
                            {
                                // Leading spaces are trimmed from the name so that the message
                                // shows it without padding.
                                string fieldName = sequence.ReferenceFieldName.TrimStart(' ');
                                string message = string.Format(CultureInfo.InvariantCulture, Language.ErrorMessage.EditReferenceFieldDataError, fieldName, editField.ErrorMessage);
                                throw new InvalidOperationException(message);
                            }
                            numbering = false;
                        }
                        break;

                    default:
                        throw new InvalidOperationException(Language.ErrorMessage.EditDataTypeError);
                }

                // Empty text skips numbering, so an empty start value is never formatted into
                // zeros.
                if (numbering && !string.IsNullOrEmpty(Text))
                {
                    if (sequence.IsAditionalFunctionSequenceNumber)
                    {
                        Text = EditAditionalFunctionSequenceNumber(Text, sequence.Length,
                            sequence.MinimumSequenceValue, sequence.MaximumSequenceValue,
                            sequence.NumberOfPrints, sequence.AddAndSubSequenceValue,
                            page, sequence.TailLabelItem);
                    }
                    else
                    {
                        Text = EditSequenceNumber(Text, sequence.Length, sequence.Direction, page);
                    }
                }
            }
            catch (DumpInputDefaultValueRequiredException)
            {
                // The dump fallback pads this field's own text to Length using its Filling, not to
                // FieldLength.
                Text = EditFilling(sequence.Text, sequence.Filling, sequence.Length, encoding);
                Result = EditResultType.DumpDefaultInputValue;
            }
            catch (Exception ex)
            {
                // Any other failure, including a non-numeric start value, leaves blanks of
                // FieldLength.
                Text = EditFilling(string.Empty, FillingTypes.AlignLeftWithSpace, sequence.FieldLength, encoding);
                Result = EditResultType.Error;
                ErrorMessage = ex.Message;
            }

            // 空データならば、データなしとして扱う
            if (string.IsNullOrEmpty(Text) && (Result == EditResultType.Normal))
            {
                Result = EditResultType.NoData;
            }

            // These checks run on every path, including after an error or a NoData result.
            CheckFieldName(sequence);
            CheckLength(sequence);
            CheckFont(sequence, Mode);
            CheckDataSet(sequence);
        }

        // 事前編集の結果を取り込む。番号付けを続けるかどうかを返す
        private bool EditPreEditValue(LayoutItemSequence sequence)
        {
            // The pre-edit is recomputed with the same mode; returns true whenever it does not
            // throw, and a pre-edit Error is rethrown so that the caller's catch blanks the text.
            EditSequence editField = GetPreEditResult(sequence, Mode);
            Text = editField.Text;
            Result = editField.Result;
            if (Result == EditResultType.Error)
            {
                throw new InvalidOperationException(editField.ErrorMessage);
            }
            return true;
        }

        /// <summary>
        /// 開始値からページ番号分だけ増減した通番を返します。桁あふれは循環します(999+1→000)。
        /// </summary>
        /// <param name="value">開始値(数字のみ)</param>
        /// <param name="length">桁数。0以下のときは開始値の桁数</param>
        /// <param name="direction">増減方向</param>
        /// <param name="page">ページ番号(1のとき開始値)</param>
        /// <returns>右詰めゼロ埋めした通番</returns>
        /// <exception cref="InvalidOperationException">開始値が数字でない場合</exception>
        public static string EditSequenceNumber(string value, int length, SequenceDirectionTypes direction, int page)
        {
            // Example: value 998 with length 0 gives 3 digits and modulus 1000; page 3 with
            // addition adds 2, so 1000 % 1000 = 0 and the result is 000.
            int digits = (length > 0) ? length : value.Length;
            decimal number = ParseStartValue(value, digits);
            decimal modulus = Pow10(digits);
            // Page 1, and any page below 1, keeps the start value unchanged.
            decimal step = Math.Max(page - 1, 0);
            if (direction == SequenceDirectionTypes.Subtraction)
            {
                step = -step;
            }
            // decimal % keeps the sign of the dividend: subtracting 2 from 001 gives -1 % 1000 =
            // -1, which the next step turns into 999.
            decimal result = (number + step) % modulus;
            if (result < 0)
            {
                result += modulus;
            }
            // A custom format of digits zeros pads on the left, so 7 with 3 digits becomes 007.
            return result.ToString(new string('0', digits), CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// 付加機能の通番を返します。同じ番号を印刷枚数分ずつ印刷し、増減値ずつ変えて、最小値～最大値の範囲で循環します。
        /// </summary>
        /// <param name="value">開始値(数字のみ)</param>
        /// <param name="length">桁数。0以下のときは開始値の桁数</param>
        /// <param name="min">最小値</param>
        /// <param name="max">最大値</param>
        /// <param name="numberOfPrints">同じ番号を印刷する枚数</param>
        /// <param name="addAndSub">増減値(負のときは減算)</param>
        /// <param name="page">ページ番号(1のとき開始値)</param>
        /// <param name="tailLabelItem">後ラベルの項目かどうか。後ラベルは開始値のまま</param>
        /// <returns>右詰めゼロ埋めした通番</returns>
        /// <exception cref="InvalidOperationException">開始値が数字でない場合</exception>
        public static string EditAditionalFunctionSequenceNumber(string value, int length, int min, int max,
            int numberOfPrints, int addAndSub, int page, bool tailLabelItem)
        {
            int digits = (length > 0) ? length : value.Length;
            decimal number = ParseStartValue(value, digits);
            // A tail label keeps the start value but is still wrapped into the min-max range
            // below.
            if (!tailLabelItem)
            {
                // Integer division happens before widening: with 2 prints per number and step 5
                // from 10, pages 1-2 give 10, pages 3-4 give 15 and pages 5-6 give 20.
                decimal count = Math.Max(page - 1, 0) / Math.Max(numberOfPrints, 1);
                number += count * addAndSub;
            }
            // Example with min 10 and max 20: the range is 11, so 25 gives offset 15 % 11 = 4 and
            // becomes 14, and 0 gives offset -10 + 11 = 1 and becomes 11. When min exceeds max, no
            // wrapping is done.
            if (min <= max)
            {
                decimal range = (decimal)max - min + 1;
                decimal offset = (number - min) % range;
                if (offset < 0)
                {
                    offset += range;
                }
                number = min + offset;
            }
            // There is no digit-count modulus here, so a number wider than digits prints at full
            // width; for example, 1234 with format 000 stays 1234.
            return number.ToString(new string('0', digits), CultureInfo.InvariantCulture);
        }

        // 開始値を数値にする
        private static decimal ParseStartValue(string value, int digits)
        {
            // A null or blank start value counts as 0.
            string trimmed = (value ?? string.Empty).Trim();
            if (trimmed.Length == 0)
            {
                return 0;
            }
            // Only ASCII digits pass, so signs, decimal points and inner spaces are rejected.
            foreach (char c in trimmed)
            {
                if (c < '0' || '9' < c)
                {
                    throw new InvalidOperationException(Language.ErrorMessage.EditSequenceStartValueError);
                }
            }
            // More than 28 digits could exceed decimal's range; a start value longer than digits
            // is also rejected, so 1234 with length 3 fails.
            if (trimmed.Length > 28 || trimmed.Length > Math.Max(digits, 1))
            {
                throw new InvalidOperationException(Language.ErrorMessage.EditSequenceStartValueError);
            }
            return decimal.Parse(trimmed, NumberStyles.None, CultureInfo.InvariantCulture);
        }

        // 10のdigits乗
        private static decimal Pow10(int digits)
        {
            decimal result = 1;
            // Capped at 28 because 10^28 still fits in decimal and 10^29 does not.
            for (int i = 0; i < Math.Min(digits, 28); i++)
            {
                result *= 10;
            }
            return result;
        }
    }
}
