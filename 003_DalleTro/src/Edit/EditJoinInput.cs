/*
 * Produces edited text for a join input item. The pre-edit pass copies the item's own Text and
 * marks it Input. The full edit depends on the mode. Command mode emits a blank field of
 * FieldLength. Other modes take over a fresh pre-edit result and pad it with the item's filling to
 * Length, except in ExCommand mode. An error from either path becomes an Error result with blank
 * text, and CheckLength runs on the item once the result is settled.
 */
using System;
using System.Text;
using DalleTro.Elements;
using DalleTro.PrinterInfos;

namespace DalleTro.Edit
{
    /// <summary>編集項目一つの連結入力の編集を行います。</summary>
    public class EditJoinInput
        : EditField
    {
        #region Constructor

        protected EditJoinInput(LayoutItemJoinInput joinInput, LayoutItem.EditMode mode)
            :base(joinInput, mode)
        {
        }

        #endregion

        #region Static constructor

        /// <summary>プリセット配置図での項目の編集結果スタブを取得します。</summary>
        /// <param name="joinInput">バーコード1項目の候補テーブルを連結する入力項目への参照</param>
        /// <param name="mode">編集モード</param>
        /// <param name="joinIndex">連結入力の項目番号</param>
        /// <returns>プリセット配置図での項目の編集結果スタブ</returns>
        public static EditJoinInput GetPreEditResult(LayoutItemJoinInput joinInput, LayoutItem.EditMode mode, int joinIndex)
        {
            EditJoinInput result = new EditJoinInput(joinInput, mode);
            result.PerformPreEdit(joinIndex);
            return result;
        }

        /// <summary>項目の編集結果を取得します。</summary>
        /// <param name="joinInput">バーコード1項目の候補テーブルを連結する入力項目への参照</param>
        /// <param name="mode">編集モード</param>
        /// <param name="joinIndex">連結入力の項目番号</param>
        /// <returns>項目の文字列</returns>
        public static EditJoinInput GetEditResult(LayoutItemJoinInput joinInput, LayoutItem.EditMode mode, int joinIndex)
        {
            EditJoinInput result = new EditJoinInput(joinInput, mode);
            result.PerformEdit(joinIndex);
            return result;
        }

        #endregion

        #region Protected methods

        /// <summary>プリセット配置図での編集を行います。</summary>
        /// <param name="joinIndex">連結入力の項目番号</param>
        protected void PerformPreEdit(int joinIndex)
        {
            // On failure only Result and ErrorMessage change; Text keeps whatever value it had.
            try
            {
                LayoutItemJoinInput joinInput = (LayoutItemJoinInput)Field;
                Text = joinInput.Text;
                Result = EditResultType.Input;
            }
            catch (Exception ex)
            {
                Result = EditResultType.Error;
                ErrorMessage = ex.Message;
            }
        }

        /// <summary>編集を行います。</summary>
        /// <param name="joinIndex">連結入力の項目番号</param>
        protected void PerformEdit(int joinIndex)
        {
            LayoutItemJoinInput joinInput = (LayoutItemJoinInput)Field;
            Encoding inputEncoding = joinInput.Encoding;
            try
            {
                // Command mode skips the item text and emits a placeholder of FieldLength spaces
                // marked Input.
                if (Mode == LayoutItem.EditMode.Command)
                {
                    Text = EditFilling(string.Empty, FillingTypes.AlignLeftWithSpace, joinInput.FieldLength, inputEncoding);
                    Result = EditResultType.Input;
                }
                else
                {
                    // A separate pre-edit instance is built, and only its Text and Result are
                    // copied over.
                    EditField preEdit = GetPreEditResult(joinInput, Mode, joinIndex);
                    Text = preEdit.Text;
                    Result = preEdit.Result;
                    if (Result == EditResultType.Error)
                    {
                        // Rethrowing routes a pre-edit error to the catch below, which blanks the
                        // text but keeps the original message.
                        throw new InvalidOperationException(preEdit.ErrorMessage);
                    }
                    // ExCommand keeps the raw text; other modes pad it to Length, not FieldLength.
                    if (Mode != LayoutItem.EditMode.ExCommand)
                    {
                        Text = EditFilling(Text, joinInput.Filling, joinInput.Length, inputEncoding);
                    }
                }
            }
            catch (Exception ex)
            {
                Text = EditFilling(string.Empty, FillingTypes.AlignLeftWithSpace, joinInput.FieldLength, inputEncoding);
                Result = EditResultType.Error;
                ErrorMessage = ex.Message;
            }
            if (string.IsNullOrEmpty(Text) && Result == EditResultType.Normal)
            {
                Result = EditResultType.NoData;
            }
            // Runs on every path, errors included, after Text and Result are final.
            CheckLength(joinInput);
        }

        #endregion
    }
}
