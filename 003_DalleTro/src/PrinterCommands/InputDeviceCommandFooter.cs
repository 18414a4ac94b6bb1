/*
 * Builds the page-end printer command strings from a command table. FormatCommand first derives a
 * cut count from the layout's cutter action. It then turns each table row into a command format
 * through GetCommandFormat, fills each parameter by name and formats one string per row. Only the
 * QTY and MULTICUT parameters are accepted; any other name ends the build with a
 * CommandFormatException. The copy count comes from the page argument, an optional sheet-count
 * command or the layout's print-quantity text.
 */
using System.Data;
using System.Collections.Generic;
using System.Globalization;
using DalleTro.CommandBuilder;
using DalleTro.Elements;
using DalleTro.Files;
using DalleTro.Language;
using DalleTro.PrinterInfos;

namespace DalleTro.PrinterCommands
{
    //***********************************************************************
    /// \ingroup LorveVel_cmd_api
    /// <summary>
    /// ページ終了コマンド書式クラス
    /// </summary>
    //***********************************************************************
    public class InputDeviceCommandFooter : PrinterCommand
    {
        #region 定数定義
        /// <summary>発行枚数置換パラメータ名</summary>
        protected const string QTY = "QTY";

        /// <summary>マルチカットパラメータ名</summary>
        protected const string MULTI_CUT = "MULTICUT";
        #endregion

        //*******************************************************************
        /// <summary>
        ///  コンストラクタ
        /// </summary>
        /// <param name="dataCommand">フッタコマンドテーブル</param>
        //*******************************************************************
        public InputDeviceCommandFooter(DataTable dataCommand) : base(dataCommand)
        {
        }

        //*******************************************************************
        /// <summary>
        /// プリンタコマンド作成
        /// </summary>
        /// <param name="layout">レイアウト編集クラス</param>
        /// <param name="page">カレントページ(-1:バインドの有無に関わらす出力、0:バインド無で出力、1以上:該当バインドページのみ出力)</param>
        /// <param name="sheetCountValueCommand">シート発行枚数コマンド</param>
		/// <param name="binaryCommandTable">置換文字列キャッシュ</param>
        /// <returns>作成したプリンタコマンド</returns>
        /// <exception cref="DalleTro.PrinterCommands.CommandFormatException 書式作成例外</exception>
        //*******************************************************************
		public string[] FormatCommand(Layout layout, int page, string sheetCountValueCommand, BinaryCommandTable binaryCommandTable)
        {
			// Collects one formatted footer string per command-table row, in row order.
			List<string> footerCommand = new List<string>();

			// cutSheet is 0 for NoCut and 1 when each sheet or each set is cut; any other action
			// uses CutSheets as is. For example, CutSheets 5 with another action gives 5.
			int cutSheet;
			//カット指定なしの場合は0
			LayoutSettings layoutSettings = layout.Settings;
			if (layoutSettings.CutterAction == CutterActions.NoCut)
			{
				cutSheet = 0;
			}
			else if ((layoutSettings.CutterAction == CutterActions.EachCut) || (layoutSettings.CutterAction == CutterActions.EachSetCut))
			{
				cutSheet = 1;
			}
			else
			{
				cutSheet = layoutSettings.CutSheets;
			}

			PrinterCommandFormat[] commandFormats = GetCommandFormat();
			if (commandFormats == null)
			{
				int nCode = 60002;
				BuildStatus buildStatus = new BuildStatus(
					nCode, string.Empty, ErrorMessage.CommandBuildErrorFooter);
				throw new CommandFormatException(buildStatus);
			}

			foreach (PrinterCommandFormat commandFormat in commandFormats)
			{
				//取得したパラメータを書式に展開する
				foreach (PrinterCommandParameter parameter in commandFormat.Parameters)
				{
					switch (parameter.Name)
					{
						// Bound pages take precedence: page 1 or above always prints one copy. For
						// page 0 or -1, a null or empty sheetCountValueCommand means the
						// print-quantity text is parsed as an invariant-culture integer, so "3"
						// gives 3 and non-numeric text throws FormatException. Otherwise the
						// command is registered with AddXml and its return value is used.
						case QTY:
							//0以上は指定バインドページの場合は発行枚数:1
							if (page > 0)
							{
								parameter.Value = 1;
							}
							else if (string.IsNullOrEmpty(sheetCountValueCommand))
							{
								//発行枚数を数値で入れる
								parameter.Value = int.Parse(layout.ItemPrintQuantity.Text, CultureInfo.InvariantCulture);
							}
							else
							{
								parameter.Value = binaryCommandTable.AddXml(sheetCountValueCommand);
							}
							break;

						// MULTICUT receives the cut count worked out above the loop, the same
						// value for every row.
						case MULTI_CUT:
							parameter.Value = cutSheet;
							break;

						// Any parameter name other than QTY and MULTICUT stops the whole build
						// with code 60098, and no array is returned for rows already formatted.
						default:
							int nCode = 60098; //バイナリデータ作成エラー
							BuildStatus buildStatus = new BuildStatus(
								nCode, string.Empty, ErrorMessage.CommandBuildErrorFooter);
							throw new CommandFormatException(buildStatus);
					}
				}

				// Formats the row only after every one of its parameters has a value.
				string footer = commandFormat.FormatCommand();
				footerCommand.Add(footer);
			}

			return footerCommand.ToArray();
        }

        //*******************************************************************
        /// <summary>
        /// コマンドフォーマット作成
        /// </summary>
        /// <returns></returns>
        //*******************************************************************
        protected PrinterCommandFormat[] GetCommandFormat()
        {
            // Converts each row of mCommand in table order with the single-row overload. An empty
            // table gives an empty array.
            List<PrinterCommandFormat> commandLines = new List<PrinterCommandFormat>();

            foreach (DataRow rowCommand in mCommand.Rows)
            {
                PrinterCommandFormat commandFormat = GetCommandFormat(rowCommand);
                commandLines.Add(commandFormat);
            }
            return commandLines.ToArray();
        }
    }
}
