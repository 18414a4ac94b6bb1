/*
 * Fills a command format's named parameters from one calculation operator of a layout and renders
 * the result as a command string. FormatCommand gets a format from the base class and walks its
 * parameters. Each recognised name is set from the matching operator property. The format then
 * produces the final text, and any parameter name matching none of the constants is left without a
 * value.
 */
using System;
using System.Data;
using DalleTro.Elements;
using DalleTro.Files;

namespace DalleTro.PrinterCommands
{
    /// <summary> 入力デバイスコマンド作成：計算 コマンドクラス </summary>
    public class InputDeviceCommandCalculate : PrinterCommand
    {
        ///<summary> 情報キー TAG名：参照情報</summary>
        protected const string REFERENCE_NO = "REFERENCENO";
        ///<summary> 情報キー TAG名：計算順</summary>
        protected const string CALCULATE_ORDER = "CALCULATEORDER";
        ///<summary> 情報キー TAG名：トークン</summary>
        protected const string TOKEN = "TOKEN";
        ///<summary> 情報キー TAG名：トークン分類</summary>
        protected const string TOKEN_CLASS = "TOKENCLASS";
        ///<summary> 情報キー TAG名：文字列開始位置</summary>
        protected const string S_POS = "SPOS";
        ///<summary> 情報キー TAG名：文字列長</summary>
        protected const string E_POS = "EPOS";
        ///<summary> 情報キー TAG名：第1引数参照情報</summary>
        protected const string FIRST_ARGUMENT_REFERENCE_NO = "FIRSTARGUMENTREFERENCENO";
        ///<summary> 情報キー TAG名：第2引数参照情報</summary>
        protected const string SECOND_ARGUMENT_REFERENCE_NO = "SECONDARGUMENTREFERENCENO";
        ///<summary> 情報キー TAG名：第3引数参照情報</summary>
        protected const string THIRD_ARGUMENT_REFERENCE_NO = "THIRDARGUMENTREFERENCENO";

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="dataCommand">データ</param>
        public InputDeviceCommandCalculate(DataTable dataCommand)
            : base(dataCommand)
        {
        }

        /// <summary>
        /// 入力デバイスコマンド作成：計算 文字列作成
        /// </summary>
        /// <param name="calculateOperator">計算演算子</param>
        public string FormatCommand(LayoutFileItemCalculateOperator calculateOperator)
        {
            PrinterCommandFormat commandFormat = GetCommandFormat();
            foreach (PrinterCommandParameter parameter in commandFormat.Parameters)
            {
                // Parameter names are matched exactly against the TAG constants. A name with no
                // case here falls through silently, unlike the footer and position-correction
                // commands, which raise an error for an unknown name.
                switch (parameter.Name)
                {
                    case REFERENCE_NO:
                        parameter.Value = calculateOperator.ReferencedSectionNo;
                        break;
                    case CALCULATE_ORDER:
                        parameter.Value = calculateOperator.CalculateOrder;
                        break;
                    case TOKEN:
                        // A minus operator is folded into the token. A numeric token is parsed and
                        // written back negated, so a token of 12.5 becomes the text
                        // LayoutItemField.ToString produces for -12.5.
                        if (calculateOperator.IsMinus)
                        {
                            //マイナス
                            string operatorMinus;
                            try
                            {
                                Exception exception;
                                decimal decimalNumber = LayoutItemField.Parse(calculateOperator.Token, LayoutItem.EditMode.Command, false, out exception);
                                operatorMinus = LayoutItemField.ToString(-1 * decimalNumber);
                            }
                            catch (Exception)
                            {
                                // If parsing or formatting throws, the token text is kept and a
                                // minus sign is simply put in front of it, so a token that is not
                                // a number still carries the sign.
                                operatorMinus = "-" + calculateOperator.Token;
                            }
                            parameter.Value = operatorMinus;
                        }
                        else if (calculateOperator.IsPlus)
                        {
                            //プラス
                            string operatorPlus;
                            try
                            {
                                Exception exception;
                                // A plus operator keeps its sign, but the token is parsed and
                                // formatted again, so its numeric text comes out in the form
                                // LayoutItemField.ToString produces. If that throws, the raw token
                                // is used unchanged.
                                decimal decimalNumber = LayoutItemField.Parse(calculateOperator.Token, LayoutItem.EditMode.Command, false, out exception);
                                operatorPlus = LayoutItemField.ToString(decimalNumber);
                            }
                            catch (Exception)
                            {
                                operatorPlus = calculateOperator.Token;
                            }
                            parameter.Value = operatorPlus;
                        }
                        else
                        {
                            // Tokens that are neither minus nor plus operators are passed through
                            // verbatim.
                            parameter.Value = calculateOperator.Token;
                        }
                        break;
                    case TOKEN_CLASS:
                        parameter.Value = calculateOperator.TokenClass;
                        break;
                    case S_POS:
                        // S_POS receives the field copy start and E_POS the field copy length, so
                        // E_POS carries a length, not an end position.
                        parameter.Value = calculateOperator.FieldCopyStart;
                        break;
                    case E_POS:
                        parameter.Value = calculateOperator.FieldCopyLength;
                        break;
                    case FIRST_ARGUMENT_REFERENCE_NO:
                        parameter.Value = calculateOperator.FirstArgumentReferenceNo;
                        break;
                    case SECOND_ARGUMENT_REFERENCE_NO:
                        parameter.Value = calculateOperator.SecondArgumentReferenceNo;
                        break;
                    case THIRD_ARGUMENT_REFERENCE_NO:
                        parameter.Value = calculateOperator.ThirdArgumentReferenceNo;
                        break;
                }
            }
            // Renders the format with the values assigned in the loop above.
            return commandFormat.FormatCommand();
        }
    }
}
