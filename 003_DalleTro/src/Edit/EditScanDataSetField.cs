/*
 * Produces the text and result kind for a scan-data-set field through two static factories, each
 * of which builds an instance and runs one step. Pre-edit returns the field's configured text as
 * Input; in the dump modes it first requires a valid dump input default value and otherwise yields
 * empty text with DumpDefaultInputValue. Edit in Command mode returns field-length blanks as
 * Input, and in other modes it reuses a fresh pre-edit. Exceptions are caught and stored in Result
 * and ErrorMessage, not thrown to the caller.
 */
using System;
using DalleTro.Elements;
using DalleTro.PrinterInfos;

namespace DalleTro.Edit
{
    /// <summary>スキャンデータセット項目の編集を行います。値はスキャンしたデータで装置が入力します。</summary>
    public class EditScanDataSetField : EditField
    {
        /// <summary>
        /// Protected, so instances come only from the two static methods, each running one edit
        /// step.
        /// </summary>
        protected EditScanDataSetField(LayoutItemScanDataSetField field, LayoutItem.EditMode mode)
            : base(field, mode)
        {
        }

        /// <summary>事前編集結果を取得します。</summary>
        /// <param name="field">スキャンデータセット項目</param>
        /// <param name="mode">編集モード</param>
        public static EditScanDataSetField GetPreEditResult(LayoutItemScanDataSetField field, LayoutItem.EditMode mode)
        {
            EditScanDataSetField result = new EditScanDataSetField(field, mode);
            result.PerformPreEdit();
            return result;
        }

        /// <summary>編集結果を取得します。</summary>
        /// <param name="field">スキャンデータセット項目</param>
        /// <param name="mode">編集モード</param>
        public static EditScanDataSetField GetEditResult(LayoutItemScanDataSetField field, LayoutItem.EditMode mode)
        {
            EditScanDataSetField result = new EditScanDataSetField(field, mode);
            result.PerformEdit();
            return result;
        }

        /// <summary>事前編集を行います。ダンプでは入力の既定値がないため既定値入力の結果になります。</summary>
        protected void PerformPreEdit()
        {
            try
            {
                LayoutItemScanDataSetField field = (LayoutItemScanDataSetField)Field;
                // Only the dump modes need a valid dump input default value; every other mode goes
                // straight to the field's text.
                switch (Mode)
                {
                    case LayoutItem.EditMode.DumpPreview:
                    case LayoutItem.EditMode.DumpPrint:
                        if (!field.IsValidDumpInputDefaultValue)
                        {
                            throw new DumpInputDefaultValueRequiredException();
                        }
                        break;
                }
                Text = field.Text;
                // A successful pre-edit always reports Input, never Normal.
                Result = EditResultType.Input;
            }
            catch (DumpInputDefaultValueRequiredException)
            {
                // A dump mode without a usable default yields empty text, and PerformEdit passes
                // this text and result on unchanged.
                Text = string.Empty;
                Result = EditResultType.DumpDefaultInputValue;
            }
            catch (Exception ex)
            {
                Result = EditResultType.Error;
                ErrorMessage = ex.Message;
            }
        }

        /// <summary>編集を行います。コマンドでは項目長の全空白を入力待ちの値とします。</summary>
        protected void PerformEdit()
        {
            LayoutItemScanDataSetField field = (LayoutItemScanDataSetField)Field;
            try
            {
                if (Mode == LayoutItem.EditMode.Command)
                {
                    Text = EditFilling(string.Empty, FillingTypes.AlignLeftWithSpace, field.FieldLength, field.Encoding);
                    Result = EditResultType.Input;
                }
                else
                {
                    // Non-command modes rerun the pre-edit with the same mode instead of reading
                    // the field a second time.
                    EditScanDataSetField preEdit = GetPreEditResult(field, Mode);
                    Text = preEdit.Text;
                    Result = preEdit.Result;
                    if (Result == EditResultType.Error)
                    {
                        // Raised so that the catch below replaces the text with blanks while
                        // keeping the pre-edit's message.
                        throw new InvalidOperationException(preEdit.ErrorMessage);
                    }
                }
            }
            catch (Exception ex)
            {
                // A pre-edit error leaves Text untouched, but an edit error always leaves the
                // blank value of field length.
                Text = EditFilling(string.Empty, FillingTypes.AlignLeftWithSpace, field.FieldLength, field.Encoding);
                Result = EditResultType.Error;
                ErrorMessage = ex.Message;
            }
            if (string.IsNullOrEmpty(Text) && Result == EditResultType.Normal)
            {
                Result = EditResultType.NoData;
            }
        }
    }
}
