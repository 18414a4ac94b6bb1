/*
 * Builds the print text for a preset name layout field. GetPreEditResult simply copies the field's
 * text, while GetEditResult first checks that the input device allows the printer number. Command
 * mode then sends a blank string of FieldLength for entry at print time; other modes reuse the
 * pre-edit text and mark it as Input, which is accepted only on a preset layout. Any failure
 * leaves a blank filled text and an Error result with the exception message.
 */
using System;
using System.Text;
using DalleTro.Elements;
using DalleTro.Files;
using DalleTro.Finder;
using DalleTro.Language;
using DalleTro.PrinterInfos;
using DalleTro.Projects;

namespace DalleTro.Edit
{
    public class EditPresetName : EditField
    {
        // 実装
        protected EditPresetName(LayoutItemPresetName presetName, LayoutItem.EditMode mode)
            : base(presetName, mode)
        {
        }

        public static EditPresetName GetPreEditResult(LayoutItemPresetName presetName, LayoutItem.EditMode mode)
        {
            EditPresetName result = new EditPresetName(presetName, mode);
            result.PerformPreEdit();
            return result;
        }

        public static EditPresetName GetEditResult(LayoutItemPresetName presetName, LayoutItem.EditMode mode)
        {
            EditPresetName result = new EditPresetName(presetName, mode);
            result.PerformEdit();
            return result;
        }

        // 処理
        protected void PerformPreEdit()
        {
            try
            {
                // Only a failure when reading Field.Text can reach the catch below.
                this.Text = this.Field.Text;
                this.Result = EditResultType.Normal;
            }
            catch (Exception ex)
            {
                this.Result = EditResultType.Error;
                this.ErrorMessage = ex.Message;
            }
        }

        protected void PerformEdit()
        {
            LayoutItemPresetName presetName = (LayoutItemPresetName)this.Field;
            try
            {
                // プリセット印字実行チェック
                InputDeviceInfo inputInfo = presetName.InputDeviceInfo;
                // With no InputDeviceInfo the printer number check is skipped.
                if (inputInfo != null && !inputInfo.IsAvailablePrinterNo)
                {
                    throw new InvalidOperationException(Language.ErrorMessage.PresetNameIsDisabled);
                }
                 
                switch (this.Mode)
                {
                    case LayoutItem.EditMode.Command:
                        // 全空白の印字データとし、印字時に入力編集を実行させる。
                        this.Text = EditField.EditFilling(string.Empty, FillingTypes.AlignLeftWithSpace, presetName.FieldLength, presetName.Encoding);
                        this.Result = EditResultType.Input;
                        break;
                    default:
                        // 通常の印字文字列作成処理と同じ
                        EditField result = EditPresetName.GetPreEditResult(presetName, this.Mode);
                        this.Text = result.Text;
                        this.Result = result.Result;
                        if (this.Result == EditResultType.Error)
                        {
                            throw new InvalidOperationException(result.ErrorMessage);
                        }
                        // プリセット印字レイアウトの場合は入力となる（値の入れ替え対象とする）
                        if (presetName.LayoutFinder.IsPresetLayout)
                        {
                            this.Result = EditResultType.Input;
                        }
                        else
                        {
                            throw new InvalidOperationException();
                        }
                        break;
                }
            }
            catch (Exception ex)
            {
                // Even on error the text is a blank of FieldLength in the field's encoding, not an
                // empty string.
                this.Text = EditField.EditFilling(string.Empty, FillingTypes.AlignLeftWithSpace, presetName.FieldLength, presetName.Encoding);
                this.Result = EditResultType.Error;
                this.ErrorMessage = ex.Message;
            }

            if (string.IsNullOrEmpty(this.Text) && this.Result == EditResultType.Normal)
            {
                this.Result = EditResultType.NoData;
            }
        }
    }
}
