/*
 * Produces the text of a base-date layout item in two stages. The pre-edit copies the item's own
 * text. The full edit either blanks the field for printer commands or reuses a fresh pre-edit
 * result. Each factory builds a new instance and runs one stage. Failures are caught and recorded
 * as an Error result with the exception message rather than thrown.
 */
using System;
using DalleTro.Elements;
using DalleTro.PrinterInfos;

namespace DalleTro.Edit
{
    /// <summary>基準日項目の編集を行います。</summary>
    public class EditBaseDate : EditField
    {
        /// <summary>
        /// Protected so that instances come only from the static factories, which run an edit
        /// before returning.
        /// </summary>
        protected EditBaseDate(LayoutItemBaseDate baseDate, LayoutItem.EditMode mode)
            : base(baseDate, mode)
        {
        }

        /// <summary>事前編集結果を取得します。</summary>
        /// <param name="baseDate">基準日項目</param>
        /// <param name="mode">編集モード</param>
        public static EditBaseDate GetPreEditResult(LayoutItemBaseDate baseDate, LayoutItem.EditMode mode)
        {
            EditBaseDate result = new EditBaseDate(baseDate, mode);
            result.PerformPreEdit();
            return result;
        }

        /// <summary>編集結果を取得します。日付はページによらず同じです。</summary>
        /// <param name="baseDate">基準日項目</param>
        /// <param name="mode">編集モード</param>
        public static EditBaseDate GetEditResult(LayoutItemBaseDate baseDate, LayoutItem.EditMode mode)
        {
            EditBaseDate result = new EditBaseDate(baseDate, mode);
            result.PerformEdit();
            return result;
        }

        /// <summary>事前編集を行います。項目の日付文字列をそのまま使います。</summary>
        protected void PerformPreEdit()
        {
            try
            {
                Text = Field.Text;
                Result = EditResultType.Normal;
            }
            catch (Exception ex)
            {
                Result = EditResultType.Error;
                ErrorMessage = ex.Message;
            }
        }

        /// <summary>編集を行います。コマンドでは基準日を装置が持つため、項目長の全空白とします。</summary>
        protected void PerformEdit()
        {
            LayoutItemBaseDate baseDate = (LayoutItemBaseDate)Field;
            try
            {
                if (Mode == LayoutItem.EditMode.Command)
                {
                    Text = EditFilling(string.Empty, FillingTypes.AlignLeftWithSpace, baseDate.FieldLength, baseDate.Encoding);
                    Result = EditResultType.Normal;
                }
                else
                {
                    // A separate pre-edit instance supplies the text; its error is rethrown so the
                    // catch below applies the blank fill and keeps the message.
                    EditBaseDate preEdit = GetPreEditResult(baseDate, Mode);
                    Text = preEdit.Text;
                    Result = preEdit.Result;
                    if (Result == EditResultType.Error)
                    {
                        throw new InvalidOperationException(preEdit.ErrorMessage);
                    }
                }
            }
            catch (Exception ex)
            {
                // Even on failure the field gets a space-filled value of full field length, so the
                // layout keeps its width.
                Text = EditFilling(string.Empty, FillingTypes.AlignLeftWithSpace, baseDate.FieldLength, baseDate.Encoding);
                Result = EditResultType.Error;
                ErrorMessage = ex.Message;
            }
            // Only a Normal result with empty text becomes NoData; for example an item whose Text
            // is empty, edited outside command mode.
            if (string.IsNullOrEmpty(Text) && Result == EditResultType.Normal)
            {
                Result = EditResultType.NoData;
            }
        }
    }
}
