/*
 * Builds the printed text of a layout-number field through static factories that construct an
 * instance and run one stage on it. The pre-edit stage takes the field's Text as is. The edit
 * stage reuses that stage on a separate instance, except in Command mode, where it outputs only
 * space filling of FieldLength. Errors in either stage are caught and stored in Result and
 * ErrorMessage rather than thrown to the caller.
 */
using DalleTro.Edit;
using DalleTro.Elements;
using DalleTro.PrinterInfos;
using System;
using System.Text;

namespace DalleTro.Edit
{
    public class EditLayoutNo : EditField
    {
        protected EditLayoutNo(LayoutItemLayoutNo layoutNo, LayoutItem.EditMode mode)
            : base(layoutNo, mode)
        {
        }

        public static EditLayoutNo GetPreEditResult(LayoutItemLayoutNo layoutNo, LayoutItem.EditMode mode)
        {
            EditLayoutNo edit = new EditLayoutNo(layoutNo, mode);
            edit.PerformPreEdit();
            return edit;
        }

        public static EditLayoutNo GetEditResult(LayoutItemLayoutNo layoutNo, LayoutItem.EditMode mode)
        {
            EditLayoutNo edit = new EditLayoutNo(layoutNo, mode);
            edit.PerformEdit();
            return edit;
        }

        protected void PerformPreEdit()
        {
            try
            {
                // An exception from reading the field's text ends up in Result and ErrorMessage
                // instead of propagating.
                Text = this.Field.Text;
                Result = EditResultType.Normal;
            }
            catch (Exception ex)
            {
                Result = EditResultType.Error;
                ErrorMessage = ex.Message;
            }
        }

        protected void PerformEdit()
        {
            LayoutItemLayoutNo layoutNo = (LayoutItemLayoutNo)this.Field;
            Encoding encoding = layoutNo.Encoding;

            string printerString;

            try
            {
                if (this.Mode == LayoutItem.EditMode.Command)
                {
                    // In Command mode the output is blank filler, left-aligned and padded with
                    // spaces, whatever the field's text is.
                    printerString = EditFilling(string.Empty, FillingTypes.AlignLeftWithSpace, layoutNo.FieldLength, encoding);
                    Text = printerString;
                    Result = EditResultType.Normal;
                }
                else
                {
                    EditLayoutNo editLayoutNo = GetPreEditResult(layoutNo, Mode);
                    Text = editLayoutNo.Text;
                    Result = editLayoutNo.Result;

                    // Throwing here routes a pre-edit failure into the catch, so the text becomes
                    // the blank filler while the pre-edit message is kept.
                    if (Result == EditResultType.Error)
                    {
                        throw new InvalidOperationException(editLayoutNo.ErrorMessage);
                    }
                    if (layoutNo.LayoutFinder.IsTemplate)
                    {
                        Result = EditResultType.Input;
                    }
                }
            }
            catch (Exception ex)
            {
                Text = EditFilling(string.Empty, FillingTypes.AlignLeftWithSpace, layoutNo.FieldLength, layoutNo.Encoding);
                Result = EditResultType.Error;
                ErrorMessage = ex.Message;
            }

            // Empty text with a Normal result is reported as NoData, for example a layout number
            // whose Text is empty.
            if (string.IsNullOrEmpty(Text) && Result == EditResultType.Normal)
            {
                Result = EditResultType.NoData;
            }
        }
    }
}
