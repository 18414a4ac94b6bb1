/*
 * Builds the printer command text for an input-device layout group field from the command format
 * the base class supplies. The format's only accepted parameter, FieldName, is filled with the
 * layout item's name and the format is then rendered. A missing format or an unknown parameter
 * name ends the build with a CommandFormatException carrying an error number and the item name.
 */
using System.Data;
using DalleTro.CommandBuilder;


namespace DalleTro.PrinterCommands
{
    /// <summary>
    /// The field-name constant is protected so derived command classes can use the same parameter
    /// name.
    /// </summary>
    public class InputDeviceCommandLayoutGroupField : PrinterCommand
    {
        #region 定数
        
        // パラメータ名
        protected const string FieldName = "FieldName";

        #endregion

        //-----------------------------------------------------------
        // コンストラクタ
        //-----------------------------------------------------------
        #region InputDeviceCommandLayoutGroupField
        
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="dataCommand">セットデータ</param>
        public InputDeviceCommandLayoutGroupField(DataTable dataCommand)
            : base(dataCommand)
        {
        }

        #endregion

        //-----------------------------------------------------------
        // メソッド
        //-----------------------------------------------------------
        #region FormatCommand
        
        /// <summary> 
        /// プリンタコマンドを作成します
        /// </summary>
        /// <param name="item">作成するコマンドのレイアウトデータ</param>
        /// <exception cref="CommandFormatException">コマンドの作成に失敗した場合</exception>
        public string FormatCommand(Elements.LayoutItem item)
        {
            // The base class supplies the format parsed from the command data given to the
            // constructor; null means no format is defined for this command.
            PrinterCommandFormat printerCommandFormat = GetCommandFormat();
            
            if (printerCommandFormat == null)
            {
                // Error 41502 marks a missing command definition and carries the item name so the
                // failing layout item can be reported.
                int errorNumber = 41502;
                CommandBuilder.BuildStatus result = new CommandBuilder.BuildStatus(errorNumber, item.Name, Language.ErrorMessage.CommandBuildErrorExCommand);

                throw new CommandFormatException(result);
            }

            // Every parameter must be recognized; the first unknown name aborts the whole command,
            // so none is silently left unset.
            foreach (PrinterCommandParameter param in printerCommandFormat.Parameters)
            {
                switch (param.Name)
                {
                    case FieldName:
                        // For example, an item named Group1 puts Group1 into the parameter value.
                        param.Value = item.Name;
                        break;

                    default:
                        // Error 41598 is raised for any name other than FieldName, including empty
                        // names.
                        int errorNumber = 41598;	// パラメータ名に誤りがある場合

                        CommandBuilder.BuildStatus result = new CommandBuilder.BuildStatus(errorNumber, item.Name, Language.ErrorMessage.CommandBuildErrorExCommand);

                        throw new CommandFormatException(result);
                }
            }

            // Rendering happens only after every parameter has been assigned.
            return printerCommandFormat.FormatCommand();
        }

        #endregion

    }
}
