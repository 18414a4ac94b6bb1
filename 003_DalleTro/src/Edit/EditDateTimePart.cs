/*
 * Produces the edited text for one part of a date-time layout item. Outside callers create
 * instances through the static factories, each of which constructs an instance and runs one edit
 * pass. The pre-edit pass does nothing. The full edit shifts the current time by the parent item's
 * additional value and interval, formats it with this part's settings, and records a result kind.
 * Any failure turns into an Error result, with blank text of the field length and the exception's
 * message.
 */
using System;
using System.Text;
using DalleTro.Elements;
using DalleTro.Language;
using DalleTro.PrinterInfos;

namespace DalleTro.Edit
{
    /// <summary>日時の要素を編集します。</summary>
    public class EditDateTimePart
        : EditField
    {
        #region Constructor

        /// <summary>
        /// Protected; callers go through GetPreEditResult or GetEditResult.
        /// </summary>
        protected EditDateTimePart(LayoutItemDateTimePart dateTimePart, LayoutItem.EditMode mode)
            :base(dateTimePart, mode)
        {
        }

        #endregion

        #region Static constructor

        /// <summary>プリセット配置図編集結果スタブを取得します。</summary>
        /// <param name="dateTimePart">日時詳細情報</param>
        /// <param name="mode">編集モード</param>
        /// <returns>プリセット配置図編集結果スタブ</returns>
        public static EditDateTimePart GetPreEditResult(LayoutItemDateTimePart dateTimePart, LayoutItem.EditMode mode)
        {
            EditDateTimePart result = new EditDateTimePart(dateTimePart, mode);
            // PerformPreEdit has an empty body, so the returned object holds only what the base
            // constructor set.
            result.PerformPreEdit();
            return result;
        }

        /// <summary>日時の編集結果を取得します。</summary>
        /// <param name="dateTimePart">日時詳細情報</param>
        /// <param name="mode">編集モード</param>
        /// <param name="page">印刷ページ数</param>
        /// <returns>日時の文字列</returns>
        public static EditDateTimePart GetEditResult(LayoutItemDateTimePart dateTimePart,
                    LayoutItem.EditMode mode, int page)
        {
            EditDateTimePart result = new EditDateTimePart(dateTimePart, mode);
            result.PerformEdit(page);
            return result;
        }

        #endregion

        #region Protected methods

        /// <summary>プリセット配置図編集を行います。</summary>
        protected void PerformPreEdit()
        {
        }

        /// <summary>編集を行います。</summary>
        /// <param name="page">印刷ページ数</param>
        protected void PerformEdit(int page)
        {
            LayoutItemDateTimePart part = (LayoutItemDateTimePart)Field;
            Encoding inputEncoding = part.Encoding;
            try
            {
                LayoutItemDateTime dateTime = part.Parent;
                // The real-time field count check comes first; if it throws, the catch below marks
                // the whole part as an error.
                if (dateTime.RealTimeData)
                {
                    EditDateTime.CheckRealTimeFieldCount(part.LayoutFinder, part.InputDeviceInfo);
                }
                int additionalValue;
                bool countOver;
                try
                {
                    additionalValue = EditDateTime.EditDateTimeAdditionalValue(
                    dateTime, Mode, page, out countOver);
                }
                catch (DumpInputDefaultValueRequiredException)
                {
                    // ダンプでの日時の追加値の入力指定が未実装のため最小値で仮編集
                    additionalValue = dateTime.AddValueMin;
                }
                // DateTime.Now is read at edit time, so two edits of the same part can yield
                // different text.
                DateTime dateTimeValue = EditDateTime.EditDateTimeAddition(DateTime.Now,
                    dateTime.AddInterval, additionalValue);
                // Without input device info, day of week in number form is treated as unavailable.
                bool enabledDayOfWeekInNumber = part.InputDeviceInfo == null ? false :
                    part.InputDeviceInfo.DateTimeItemInfo.IsAvailableDayOfWeekInNumber;
                Text = EditDateTime.EditDateTimeText(dateTimeValue, part.Format, enabledDayOfWeekInNumber,
                    part.EraAdditionalValue, part.Filling, part.HourFilling, part.MinuteFilling, inputEncoding);
                // A Text data type gives Normal; any other data type gives Input.
                Result = part.DataType == DalleTro.Files.DataTypes.Text ?
                    EditResultType.Normal : EditResultType.Input;
                // This check runs after Text and Result are set, so if it throws, the catch
                // overwrites both with a blank error result.
                EditDateTime.CheckAdditionalValue(additionalValue, dateTime);
            }
            catch (Exception ex)
            {
                // The error text is an empty string aligned left with spaces to FieldLength bytes
                // in the part's encoding.
                Text = EditFilling(string.Empty, FillingTypes.AlignLeftWithSpace,
                    part.FieldLength, inputEncoding);
                Result = EditResultType.Error;
                ErrorMessage = ex.Message;
            }
            // Only empty Normal text becomes NoData; Input and Error results keep their kind even
            // when the text is empty.
            if (string.IsNullOrEmpty(Text) && Result == EditResultType.Normal)
            {
                Result = EditResultType.NoData;
            }
        }
        #endregion
    }
}
