/*
 * Renders the intermediate I-mark print command from the format the base class supplies. The
 * command takes no parameters: a missing format gives null, a format that declares any parameter
 * throws error 50098, and only a parameterless format is rendered and returned.
 */
using System.Data;
using DalleTro.CommandBuilder;

namespace DalleTro.PrinterCommands
{
    /// <summary>
    /// Iマーク中間印字指定コマンドクラスです
    /// </summary>
    public class PrinterCommandIntermediateImark : PrinterCommand
    {
        //-----------------------------------------------------------
        // コンストラクタ
        //-----------------------------------------------------------
        #region PrinterCommandIntermediateImark
        
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="dataCommand">セットデータ</param>
        public PrinterCommandIntermediateImark(DataTable dataCommand)
            : base(dataCommand)
        {
        }
        
        #endregion

        #region FormatCommand
        
        /// <summary> 
        /// プリンタコマンドを作成します
        /// </summary>
        /// <param name="binaryCommandTable">バイナリ文字列登録テーブル</param>
        /// <returns>String プリンタコマンド</returns>
        /// <exception cref="CommandFormatException">コマンドの作成に失敗した場合</exception>
        public string FormatCommand(BinaryCommandTable binaryCommandTable)
        {
            PrinterCommandFormat printerCommandFormat = this.GetCommandFormat();

            if (printerCommandFormat == null)
            {
                // Callers must handle null, since a missing format is not treated as a failure
                // here.
                return null;
            }

            // The loop body always throws, so the first parameter of any kind ends the build with
            // error 50098 as a misnamed parameter.
            foreach (PrinterCommandParameter param in printerCommandFormat.Parameters)
            {
                string name = param.Name;

                int errorNumber = 50098;	// パラメータ名に誤りがある場合
                BuildStatus result = new BuildStatus(errorNumber, string.Empty, Language.ErrorMessage.CommandBuildErrorBody);

                throw new CommandFormatException(result);
            }

            // Reached only when the format has no parameters, so the rendered text is the format's
            // fixed content.
            return printerCommandFormat.FormatCommand();
        }
        
        #endregion
    }
}
