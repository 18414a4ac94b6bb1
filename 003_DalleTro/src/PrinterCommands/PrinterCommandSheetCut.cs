/*
 * Builds the printer's sheet-cut command from the first row of its command table. The only
 * parameter it accepts is SHEETCUT; any other parameter name raises CommandFormatException with
 * error 20098. FormatCommand works out a cut value from the layout's cutter action. It then
 * narrows that value for head and tail labels, for set printing and for the page's place in the
 * job. FormatSubstitutionCommand puts a caller-supplied string in that slot instead.
 */
using System;
using System.Data;
using DalleTro.CommandBuilder;
using DalleTro.Elements;
using DalleTro.Files;
using DalleTro.Language;
using DalleTro.PrinterInfos;

namespace DalleTro.PrinterCommands {

	/// <summary>
	/// シートカットコマンドを表します。
	/// </summary>
	public class PrinterCommandSheetCut : PrinterCommand {

		/// <summary>コマンド変化行名</summary>
		private const string SHEET_CUT = "SHEETCUT";

		/// <summary>
		/// シートカットコマンドクラスの新しいインスタンスを初期化します
		/// </summary>
		/// <param name="dataCommand">コマンド</param>
		public PrinterCommandSheetCut(DataTable dataCommand)
			: base(dataCommand) {
		}

		/// <summary>
		/// シートカットコマンドをフォーマットし、プリンタに送信する形式に変換して返す
		/// </summary>
		/// <param name="layout">印刷レイアウト</param>
		/// <param name="page">現在印刷中のページ数</param>
		/// <param name="pageCount">印刷対象となっている総ページ数</param>
        /// <param name="isHeadLabel">印字対象がヘッドテールラベルのヘッドの場合true; それ以外はfalse。ヘッドテールラベル以外の時はfalseを指定すること</param>
		/// <param name="isTailLabel">印字対象がヘッドテールラベルのテールの場合true; それ以外はfalse。ヘッドテールラベル以外の時はfalseを指定すること</param>
        /// <param name="isSetPrintEndLabel">現在印刷中のブロックがセット印刷の最終ブロックの場合true</param>
		/// <param name="binaryCommandTable">仮想バイナリコマンド</param>
		/// <returns>フォーマットされたコマンド</returns>
		public string FormatCommand(
			Layout layout,
			int page,
			int pageCount,
			bool isHeadLabel,
			bool isTailLabel,
			bool isSetPrintEndLabel,
			BinaryCommandTable binaryCommandTable
		) {
			// コマンドフォーマットを取り出す
			PrinterCommandFormat cmdFormat = this.GetCommandFormat();
			// A command table with no rows means there is no cut command to send.
			if (cmdFormat == null) {
				return null;
			}

			LayoutSettings layoutSettings = layout.Settings;
			PrinterInfo printerInfo = layoutSettings.PrinterInfo;

			// カット不要なら変換を行わずnullを返却する
			if (layoutSettings.CutterAction == CutterActions.NotUsed) {
				// NotUsed sends no command, unlike NoCut, which still sends the parameter with the
				// value 0.
				return null;
			}

			// 置換対象パラメータループ
			foreach (PrinterCommandParameter param in cmdFormat.Parameters) {
				switch (param.Name) {
					case SHEET_CUT:
						// カット指定の決定 (Escは含まれない)
						int cutNumber;
                        // EachCut and EachSetCut cut every time; other actions cut every CutSheets
                        // pages, for example 3.
                        switch (layoutSettings.CutterAction) {
                            case CutterActions.NoCut:
                                cutNumber = 0;
                                break;
                            case CutterActions.EachCut:
                            case CutterActions.EachSetCut:
                                cutNumber = 1;
                                break;
                            default:
                                cutNumber = layoutSettings.CutSheets;
                                break;
                        }

                        // Head and tail labels cut at most once, so any positive count becomes 1.
                        if (isHeadLabel || isTailLabel) {
                            if (cutNumber > 0) {
                                cutNumber = 1;
                            }
						} else if (layoutSettings.IsSetPrint && cutNumber > 0) {
                            // Inside a set, blocks before the last cut only under EachCut.
                            if (!isSetPrintEndLabel) {
								// セット印刷の最終カットブロックではない
								if (layoutSettings.CutterAction == CutterActions.EachCut) {
									cutNumber = 1;
								} else {
									cutNumber = 0;
								}
							} else if (page % cutNumber == 0) {
								// 指定ページ数
									cutNumber = 1;
							} else if ((page == pageCount) && (printerInfo.OperationInfo.AutoEjectionCut)) {
								// 印刷終了
								cutNumber = 1;
							} else {
								// Cases reached here have cutNumber above zero, so the modulo
								// above cannot divide by zero.
								cutNumber = 0;
							}
                        } else if (page > 0 && cutNumber > 0) {
                            // カット数が0以外でpageが0の場合は先頭にカットを入れない処理
                            if (pageCount <= 0) {
                                // Without a known page count no cut is sent.
                                cutNumber = 0;
                            } else if (page % cutNumber == 0) {
									// With CutSheets 3 and pageCount 10, pages 3, 6 and 9 get 1
									// and page 10 gets 1 only when AutoEjectionCut is on; page 0
									// skips this branch and keeps the raw value.
									cutNumber = 1;
                            } else if ((page == pageCount) && (printerInfo.OperationInfo.AutoEjectionCut)) {
                                cutNumber = 1;
							} else {
								cutNumber = 0;
							}
						}
						// パラメータ設定
						param.Value = cutNumber;
						// The value is set on the freshly built format, so each call starts from
						// the table text again.
						break;
					default:
						// A command row with any parameter other than SHEETCUT is rejected instead
						// of being sent partly filled.
						int errorId = 20098;
						BuildStatus errRet = new BuildStatus(errorId, String.Empty, ErrorMessage.CommandBuildErrorHeader);
						throw new CommandFormatException(errRet);
				}
			}


			// フォーマットされたコマンド取得
			string cmdString = cmdFormat.FormatCommand();

			// The format fills the computed value into the converted command text.
			return cmdString;
		}

		/// <summary>
		/// 置換文字列からシートカットコマンドを生成する
		/// </summary>
		/// <param name="substitutionString">置換文字列</param>
		/// <returns>生成された新しいシートカットコマンド</returns>
		public string FormatSubstitutionCommand(string substitutionString) {
			// コマンドフォーマットを取り出す
			PrinterCommandFormat cmdFormat = this.GetCommandFormat();
			// Same empty-table rule as FormatCommand, but with no cutter or page checks.
			if (cmdFormat == null) {
				return null;
			}

			// 置換対象パラメータループ
			foreach (PrinterCommandParameter param in cmdFormat.Parameters) {
				switch (param.Name) {
					case SHEET_CUT:
						// 置換文字列をセットする
						param.Value = substitutionString;
						// The caller's string is used as given, with no check against the cutter
						// settings.
						break;
					default:
						// Uses the same error id as FormatCommand for an unknown parameter.
						int errorId = 20098;
						BuildStatus errRet = new BuildStatus(errorId, String.Empty, ErrorMessage.CommandBuildErrorHeader);
						throw new CommandFormatException(errRet);
				}
			}

			// フォーマットされたコマンド取得
			string cmdString = cmdFormat.FormatCommand();

			// Returns the command text with the substituted value in place.
			return cmdString;
		}
	}
}
