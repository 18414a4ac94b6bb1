/*
 * Builds the edited text and result status for a table input field in two stages. GetPreEditResult
 * runs a pre-edit that copies the field's text and classifies it by data type. GetEditResult runs
 * the full edit: outside command mode it checks the dump input default, reuses a fresh pre-edit
 * result, and turns any failure into an error status with blank padded text. Each static method
 * builds a new instance, and callers read Text, Result and ErrorMessage from it.
 */
using System;
using System.Text;
using DalleTro.Elements;
using DalleTro.Files;
namespace DalleTro.Edit
{
    /// <summary>
    /// テーブル入力フィールド編集
    /// </summary>
    public class EditTableInput : EditField
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="tableInput">テーブル入力フィールド</param>
        /// <param name="mode">編集モード</param>
        protected EditTableInput(LayoutItemTableInput tableInput, LayoutItem.EditMode mode)
            : base(tableInput, mode)
        {
        }


        /// <summary>
        /// プレ編集結果を取得する
        /// </summary>
        /// <param name="tableInput">テーブル入力フィールド</param>
        /// <param name="mode">編集モード</param>
        /// <returns>編集結果</returns>
        public static EditTableInput GetPreEditResult(LayoutItemTableInput tableInput, LayoutItem.EditMode mode)
        {
            EditTableInput editField = new EditTableInput(tableInput, mode);
            editField.PerformPreEdit();
            return editField;
        }

        /// <summary>
        /// 編集結果を取得する
        /// </summary>
        /// <param name="tableInput">テーブル入力フィールド</param>
        /// <param name="mode">編集モード</param>
        /// <returns>編集結果</returns>
        public static EditTableInput GetEditResult(LayoutItemTableInput tableInput, LayoutItem.EditMode mode)
        {
            EditTableInput editField = new EditTableInput(tableInput, mode);
            editField.PerformEdit();
            return editField;
        }


        /// <summary>
        /// プレ編集処理
        /// </summary>
        protected void PerformPreEdit()
        {
            try
            {
                // Any exception in this block, such as a failing cast, becomes an Error result
                // carrying its message instead of reaching the caller.
                LayoutItemTableInput tableInput = (LayoutItemTableInput)Field;

                // 初期化
                this.Text = tableInput.Text;

                // データタイプフィルター
                DataTypes dataType = tableInput.DataType;
                // Only the Text data type gets the Normal status; every other data type gets
                // Input, and its text is still copied.
                if (dataType == DataTypes.Text)
                {
                    this.Result = EditResultType.Normal;
                }
                else
                {
                    this.Result = EditResultType.Input;
                }
            }
            catch (Exception ex)
            {
                this.Result = EditResultType.Error;
                this.ErrorMessage = ex.Message;
            }
        }


        /// <summary>
        /// 編集処理
        /// </summary>
        protected void PerformEdit()
        {
            // The cast and the encoding read sit outside the try block, so a failure here
            // propagates to the caller instead of becoming an Error result.
            LayoutItemTableInput tableInput = (LayoutItemTableInput)Field;
            Encoding encoding = tableInput.Encoding;

            try
            {
                if (Mode == LayoutItem.EditMode.Command)
                {
                    // In command mode the field's content is not edited: an empty string is
                    // filled, left-aligned with spaces, to the field length in the field's
                    // encoding, and the result counts as Normal.
                    this.Text = EditField.EditFilling(string.Empty, PrinterInfos.FillingTypes.AlignLeftWithSpace, tableInput.FieldLength, encoding);
                    this.Result = EditResultType.Normal;
                }
                else
                {
                    // ダンプモード
                    if (tableInput.DataType == DataTypes.Input)
                    {
                        // Only the two dump modes require a valid dump input default for
                        // Input-type fields; other modes skip this check.
                        switch (this.Mode)
                        {
                            case LayoutItem.EditMode.DumpPreview:
                            case LayoutItem.EditMode.DumpPrint:
                                // ダンプデータ入力フィールドでは、ダンプ入力初期値が必須
                                if (!tableInput.IsValidDumpInputDefaultValue)
                                {
                                    // Caught below, giving empty text and the
                                    // DumpDefaultInputValue status instead of an error message.
                                    throw new DumpInputDefaultValueRequiredException();
                                }
                                break;
                        }
                    }

                    // The pre-edit runs on a new instance, and its Text and Result, for example
                    // Input for a non-text type, are copied as they are.
                    EditField preEditResult = GetPreEditResult(tableInput, this.Mode);
                    this.Text = preEditResult.Text;
                    this.Result = preEditResult.Result;
                    // 入力されるデータの編集
                    if (this.Result == EditResultType.Error)
                    {
                        // Rethrowing with the pre-edit's message lets the general handler below
                        // pad the text and record that same message as this result's ErrorMessage.
                        throw new InvalidOperationException(preEditResult.ErrorMessage);
                    }
                }
            }
            catch (DumpInputDefaultValueRequiredException)
            {
                this.Text = string.Empty;
                this.Result = EditResultType.DumpDefaultInputValue;
            }
            catch (Exception ex)
            {
                this.Text = EditFilling(string.Empty, PrinterInfos.FillingTypes.AlignLeftWithSpace, tableInput.FieldLength, tableInput.Encoding);
                this.Result = EditResultType.Error;
                this.ErrorMessage = ex.Message;
            }
            // Only a Normal result is downgraded: empty Normal text becomes NoData, while Input,
            // Error and DumpDefaultInputValue keep their status even with empty text.
            if (string.IsNullOrEmpty(this.Text) && this.Result == EditResultType.Normal)
            {
                this.Result = EditResultType.NoData;
            }
        }



    }
}
