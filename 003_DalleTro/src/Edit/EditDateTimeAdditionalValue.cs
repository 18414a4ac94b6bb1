/*
 * Produces the text of the item that holds the amount added to a parent date-time item. The
 * pre-edit copies the item's text, marking it Normal for text data and Input otherwise. The full
 * edit asks EditDateTime for the value on the given page, checks it against the parent, and
 * zero-pads it to the item length. Device-entered values are blanked in command mode; dumps
 * lacking an input default fall back to the parent's minimum; other failures give a blank Error
 * result.
 */
using System;
using System.Globalization;
using DalleTro.Elements;
using DalleTro.PrinterInfos;

namespace DalleTro.Edit
{
    /// <summary>日時の付加値項目(日時に加算する値)の編集を行います。</summary>
    public class EditDateTimeAdditionalValue : EditField
    {
        protected EditDateTimeAdditionalValue(LayoutItemDateTimeAdditionalValue additionalValue, LayoutItem.EditMode mode)
            : base(additionalValue, mode)
        {
        }

        /// <summary>事前編集結果を取得します。</summary>
        /// <param name="additionalValue">日時の付加値項目</param>
        /// <param name="mode">編集モード</param>
        public static EditDateTimeAdditionalValue GetPreEditResult(LayoutItemDateTimeAdditionalValue additionalValue, LayoutItem.EditMode mode)
        {
            EditDateTimeAdditionalValue result = new EditDateTimeAdditionalValue(additionalValue, mode);
            result.PerformPreEdit();
            return result;
        }

        /// <summary>編集結果を取得します。</summary>
        /// <param name="additionalValue">日時の付加値項目</param>
        /// <param name="mode">編集モード</param>
        /// <param name="page">印刷ページ数</param>
        public static EditDateTimeAdditionalValue GetEditResult(LayoutItemDateTimeAdditionalValue additionalValue, LayoutItem.EditMode mode, int page)
        {
            EditDateTimeAdditionalValue result = new EditDateTimeAdditionalValue(additionalValue, mode);
            result.PerformEdit(page);
            return result;
        }

        /// <summary>事前編集を行います。親の日時項目の付加値をそのまま使います。</summary>
        protected void PerformPreEdit()
        {
            try
            {
                LayoutItemDateTimeAdditionalValue additionalValue = (LayoutItemDateTimeAdditionalValue)Field;
                Text = additionalValue.Text;
                // Any data type other than Text is treated as a value entered at print time.
                Result = additionalValue.DataType == DalleTro.Files.DataTypes.Text ?
                    EditResultType.Normal : EditResultType.Input;
            }
            catch (Exception ex)
            {
                Result = EditResultType.Error;
                ErrorMessage = ex.Message;
            }
        }

        /// <summary>編集を行います。付加値は日時項目と同じ規則で求め、範囲を確認して右詰めゼロ埋めします。</summary>
        /// <param name="page">印刷ページ数</param>
        protected void PerformEdit(int page)
        {
            LayoutItemDateTimeAdditionalValue item = (LayoutItemDateTimeAdditionalValue)Field;
            try
            {
                LayoutItemDateTime dateTime = item.Parent;
                // Without a parent the value cannot be derived, so this is reported through the
                // general catch as an error.
                if (dateTime == null)
                {
                    throw new InvalidOperationException(Language.ErrorMessage.EditReferenceFieldNotSetError);
                }
                bool input;
                // The out flag decides both the result kind and, in command mode, whether the
                // computed value is sent or left blank.
                int addValue = EditDateTime.EditDateTimeAdditionalValue(dateTime, Mode, page, out input);
                // Runs before any text is set, so if it throws, the general catch leaves a blank
                // Error field.
                EditDateTime.CheckAdditionalValue(addValue, dateTime);
                if (input && Mode == LayoutItem.EditMode.Command)
                {
                    // 入力する付加値は装置で入力するので、全空白とする
                    Text = EditFilling(string.Empty, FillingTypes.AlignLeftWithSpace, item.FieldLength, item.Encoding);
                }
                else
                {
                    // Padded to item.Length, while blanks use item.FieldLength; for example a
                    // value of 3 with a length of 2 becomes "03".
                    Text = EditFilling(addValue.ToString(CultureInfo.InvariantCulture),
                        FillingTypes.AlignRightWithZero, item.Length, item.Encoding);
                }
                Result = input ? EditResultType.Input : EditResultType.Normal;
            }
            catch (DumpInputDefaultValueRequiredException)
            {
                // ダンプでは付加値の入力既定値がないため、最小値とする
                LayoutItemDateTime dateTime = item.Parent;
                // The parent's minimum, padded like a normal value, stands in for the missing
                // default; this catch must stay above the general one, as C# rejects a derived
                // catch after its base.
                Text = EditFilling(dateTime.AddValueMin.ToString(CultureInfo.InvariantCulture),
                    FillingTypes.AlignRightWithZero, item.Length, item.Encoding);
                Result = EditResultType.DumpDefaultInputValue;
            }
            catch (Exception ex)
            {
                Text = EditFilling(string.Empty, FillingTypes.AlignLeftWithSpace, item.FieldLength, item.Encoding);
                Result = EditResultType.Error;
                ErrorMessage = ex.Message;
            }
            // Only a Normal result with empty text becomes NoData; Input and DumpDefaultInputValue
            // results are left as they are.
            if (string.IsNullOrEmpty(Text) && Result == EditResultType.Normal)
            {
                Result = EditResultType.NoData;
            }
        }
    }
}
