/*
 * Produces the text for a layout-name field in two stages, reached only through the static
 * factories, because the constructor is protected and each factory runs its stage at once.
 * PerformPreEdit copies the field's current text and sets Normal, or sets Error with the exception
 * message. PerformEdit either emits a blank padded to the field length in Command mode, or runs
 * the pre-edit stage on a fresh instance and builds on its outcome.
 */
using DalleTro.Edit;
using DalleTro.Elements;
using DalleTro.PrinterInfos;
using System;
using System.Text;

namespace DalleTro.Edit
{
    public class EditLayoutName : EditField
    {
        protected EditLayoutName(LayoutItemLayoutName layoutName, LayoutItem.EditMode mode)
            : base(layoutName, mode)
        {
        }

        public static EditLayoutName GetPreEditResult(LayoutItemLayoutName layoutName, LayoutItem.EditMode mode)
        {
            EditLayoutName edit = new EditLayoutName(layoutName, mode);
            edit.PerformPreEdit();
            return edit;
        }

        public static EditLayoutName GetEditResult(LayoutItemLayoutName layoutName, LayoutItem.EditMode mode)
        {
            EditLayoutName edit = new EditLayoutName(layoutName, mode);
            edit.PerformEdit();
            return edit;
        }

        protected void PerformPreEdit()
        {
            try
            {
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
            LayoutItemLayoutName layoutName = (LayoutItemLayoutName)this.Field;
            Encoding encoding = layoutName.Encoding;

            string printerString;

            try
            {
                // Command mode does not read the field text; it yields an empty string filled with
                // spaces to FieldLength, measured with the field's encoding.
                if (this.Mode == LayoutItem.EditMode.Command)
                {
                    printerString = EditFilling(string.Empty, FillingTypes.AlignLeftWithSpace, layoutName.FieldLength, encoding);
                    Text = printerString;
                    Result = EditResultType.Normal;
                }
                else
                {
                    EditLayoutName editLayoutName = GetPreEditResult(layoutName, Mode);
                    Text = editLayoutName.Text;
                    Result = editLayoutName.Result;

                    // A failed pre-edit is rethrown so the catch below swaps the text for the same
                    // blank filler and keeps the pre-edit message.
                    if (Result == EditResultType.Error)
                    {
                        throw new InvalidOperationException(editLayoutName.ErrorMessage);
                    }
                    // On a template layout the value is flagged as Input even though its text was
                    // already taken.
                    if (layoutName.LayoutFinder.IsTemplate)
                    {
                        Result = EditResultType.Input;
                    }
                }
            }
            catch (Exception ex)
            {
                Text = EditFilling(string.Empty, FillingTypes.AlignLeftWithSpace, layoutName.FieldLength, layoutName.Encoding);
                Result = EditResultType.Error;
                ErrorMessage = ex.Message;
            }

            // Only a Normal result becomes NoData when the text is empty; Error and Input are left
            // as they are.
            if (string.IsNullOrEmpty(Text) && Result == EditResultType.Normal)
            {
                Result = EditResultType.NoData;
            }
        }
    }
}
