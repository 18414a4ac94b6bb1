/*
 * Builds the edit result for a preset-number layout item. GetPreEditResult makes a new instance
 * that copies the item's text. GetEditResult makes a new instance that refuses input when the
 * input device reports preset numbers unavailable. In Command mode that instance requests input
 * with a space-filled blank. In other modes it runs a pre-edit instance and requests input only
 * when the item's layout finder reports a preset layout. Every refusal or failure is thrown inside
 * the try and turned into an Error result with a blank of the field length.
 */
using System;
using System.Text;
using DalleTro.Language;
using DalleTro.PrinterInfos;
using DalleTro.Elements;
using DalleTro.Finder;
namespace DalleTro.Edit
{
	/// <summary>
	/// EditPresetNo の概要の説明です。
	/// </summary>
	public class EditPresetNo : EditField
    {
        #region コンストラクタ
        /// <summary>インスタンスの初期化をします</summary>
        protected EditPresetNo(LayoutItemPresetNo presetNo, LayoutItem.EditMode mode)
            : base(presetNo, mode)
        {
        }
		#endregion

        #region Methodsの宣言

        /// <summary>
        /// 編集前の先行処理を実行する。
        /// </summary>
        /// <param name="presetNo">編集対象のプリセット番号項目</param>
        /// <param name="mode">編集モード</param>
        /// <returns>編集前の先行処理を実行した結果オブジェクト</returns>
        public static EditPresetNo GetPreEditResult(
            LayoutItemPresetNo presetNo, LayoutItem.EditMode mode)
        {
            // Each call builds a fresh instance, so results from separate calls never share state.
            EditPresetNo Result = new EditPresetNo(presetNo, mode);
            Result.PerformPreEdit();
            return Result;
        }

        /// <summary>
        /// 編集を実行する。
        /// </summary>
        /// <param name="presetNo">編集対象のプリセット番号項目</param>
        /// <param name="mode">編集モード</param>
        /// <returns>編集を実行した結果オブジェクト</returns>
        public static EditPresetNo GetEditResult(
            LayoutItemPresetNo presetNo, LayoutItem.EditMode mode)
        {
            EditPresetNo Result = new EditPresetNo(presetNo, mode);
            Result.PerformEdit();
            return Result;
        }

        /// <summary>
        /// 編集前の先行処理を実行する。
        /// </summary>
        protected void PerformPreEdit()
        {
            try
            {
                // Text is copied from the item unchanged; any exception while reading it becomes
                // an Error result below.
                Text = Field.Text;
                Result = EditResultType.Normal;
            }
            catch (Exception ex)
            {
                Result = EditResultType.Error;
                ErrorMessage = ex.Message;
            }
        }

        /// <summary>
        /// 編集を実行する。
        /// </summary>
        protected void PerformEdit()
        {
            LayoutItemPresetNo Temp = (LayoutItemPresetNo)Field;
            try
            {
                // (注)入力機器でプリセット番号が利用できない場合は入力を禁止する。
                // また、プリセットレイアウト以外での入力を禁止する。
                InputDeviceInfo Device = Temp.InputDeviceInfo;
                // A missing device info is not a refusal; only a device that is present and
                // reports IsAvailablePrinterNo as false blocks the edit.
                if ((Device != null) && (Device.IsAvailablePrinterNo == false))
                {
                    throw new InvalidOperationException(
                        DalleTro.Language.ErrorMessage.PresetNoIsDisabled);
                }

                // [修正]印字されるIDを編集する時はスペースを編集する。
                if (Mode == LayoutItem.EditMode.Command)
                {
                    // 入力要求
                    Text = EditField.EditFilling(string.Empty,
                        FillingTypes.AlignLeftWithSpace, Temp.FieldLength, Temp.Encoding);
                    // Command mode requests input with a blank of the field length and skips the
                    // preset-layout check below.
                    Result = EditResultType.Input;
                }
                else
                {
                    // A separate pre-edit instance supplies the text, and an Error from it is
                    // rethrown so the catch below replaces the text with a blank.
                    EditField PreEditField = GetPreEditResult(Temp, Mode);
                    Text = PreEditField.Text;
                    Result = PreEditField.Result;
                    if (Result == EditResultType.Error)
                    {
                        throw new InvalidOperationException(PreEditField.ErrorMessage);
                    }

                    // プリセットレイアウトの場合は入力へ
                    if (Temp.LayoutFinder.IsPresetLayout)
                    {
                        // 入力要求
                        Result = EditResultType.Input;
                    }
                    else
                    {
                        // プリセットレイアウト以外での入力は禁止とします
                        throw new InvalidOperationException();
                    }
                }
            }
            catch (Exception ex)
            {
                // On any refusal or failure the text becomes a left-aligned space blank of
                // FieldLength in the item's encoding, and the exception message is kept.
                Text = EditField.EditFilling(string.Empty,
                        FillingTypes.AlignLeftWithSpace, Temp.FieldLength, Temp.Encoding);
                Result = EditResultType.Error;
                ErrorMessage = ex.Message;
            }

            // データがなければ、指定データ無し
            if (string.IsNullOrEmpty(Text) && (Result == EditResultType.Normal))
            {
                Result = EditResultType.NoData;
            }
        }
        #endregion
    }
}
