/*
 * Produces edited text for the printer number item. The pre-edit pass copies the item's Text as
 * Input. In the two dump modes it first requires a valid dump default value; without one it
 * returns empty text with a DumpDefaultInputValue result. The full edit first rejects the item
 * when the input device reports printer numbers unavailable. It then either emits a blank field in
 * Command mode or takes over a fresh pre-edit result. A pre-edit error is rethrown, so the catch
 * blanks the text and keeps the message.
 */
using System;
using System.Text;
using DalleTro.Elements;
using DalleTro.PrinterInfos;
using DalleTro.Language;

namespace DalleTro.Edit
{
    /// <summary>プリンターNoの編集を行います。</summary>
    public class EditPrinterNo
        : EditField
    {
        /// <summary>
        /// Protected; callers go through GetPreEditResult or GetEditResult, which construct an
        /// instance and run one edit pass.
        /// </summary>
        protected EditPrinterNo(LayoutItemPrinterNo printerNo, LayoutItem.EditMode mode)
            : base(printerNo, mode)
        {
        }

        #region Static constructor

        /// <summary>プリセット配置図編集結果スタブを取得します。</summary>
        /// <param name="printerNo">LayoutItemPrinterNo参照</param>
        /// <param name="mode">編集モード</param>
        /// <returns>プリセット配置図編集結果スタブ</returns>
        public static EditPrinterNo GetPreEditResult(LayoutItemPrinterNo printerNo, LayoutItem.EditMode mode)
        {
            EditPrinterNo result = new EditPrinterNo(printerNo, mode);
            result.PerformPreEdit();
            return result;
        }

        /// <summary>プリンターNoの編集結果を取得します。</summary>
        /// <param name="printerNo">LayoutItemPrinterNo参照</param>
        /// <param name="mode">編集モード</param>
        /// <returns>プリンターNo</returns>
        public static EditPrinterNo GetEditResult(LayoutItemPrinterNo printerNo, LayoutItem.EditMode mode)
        {
            EditPrinterNo result = new EditPrinterNo(printerNo, mode);
            result.PerformEdit();
            return result;
        }

        #endregion

        #region Protected methods

        /// <summary>プリセット配置図編集を行います。</summary>
        protected void PerformPreEdit()
        {
            try
            {
                LayoutItemPrinterNo printerNo = (LayoutItemPrinterNo)Field;
                LayoutItem.EditMode mode = Mode;
                // Only DumpPreview and DumpPrint are checked; every other mode goes straight to
                // copying the item text.
                switch (mode)
                {
                    case LayoutItem.EditMode.DumpPreview:
                    case LayoutItem.EditMode.DumpPrint:
                        if (!printerNo.IsValidDumpInputDefaultValue)
                        {
                            throw new DumpInputDefaultValueRequiredException();
                        }
                        break;
                }
                Text = printerNo.Text;
                Result = EditResultType.Input;
            }
            catch (DumpInputDefaultValueRequiredException)
            {
                Text = string.Empty;
                Result = EditResultType.DumpDefaultInputValue;
            }
            catch (Exception ex)
            {
                Result = EditResultType.Error;
                ErrorMessage = ex.Message;
            }
        }

        /// <summary>プリンターNo編集を行います。</summary>
        protected void PerformEdit()
        {
            LayoutItemPrinterNo printerNo = (LayoutItemPrinterNo)Field;
            try
            {
                InputDeviceInfo inputDeviceInfo = printerNo.InputDeviceInfo;
                // With no input device info the availability check is skipped and editing goes on.
                if (inputDeviceInfo != null && !inputDeviceInfo.IsAvailablePrinterNo)
                {
                    throw new InvalidOperationException(DalleTro.Language.ErrorMessage.PresetNoIsDisabled);
                }
                if (Mode == LayoutItem.EditMode.Command)
                {
                    Text = EditFilling(string.Empty, FillingTypes.AlignLeftWithSpace, printerNo.FieldLength, printerNo.Encoding);
                    Result = EditResultType.Input;
                }
                else
                {
                    // No padding is applied here, so a DumpDefaultInputValue result passes through
                    // with its empty text.
                    EditPrinterNo preEdit = GetPreEditResult(printerNo, Mode);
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
                // The error text is an empty string aligned left with spaces to FieldLength bytes
                // in the item's encoding.
                Text = EditFilling(string.Empty, FillingTypes.AlignLeftWithSpace, printerNo.FieldLength, printerNo.Encoding);
                Result = EditResultType.Error;
                ErrorMessage = ex.Message;
            }
            if (string.IsNullOrEmpty(Text) && Result == EditResultType.Normal)
            {
                Result = EditResultType.NoData;
            }
        }
        #endregion
    }
}
