/*
 * Turns rows of a command DataTable into PrinterCommandFormat objects, and holds the static
 * helpers that derived printer commands and placeholder callbacks use. A command row's text has
 * its marker characters turned into control codes. Its parameter names come from two levels of
 * child relations in the same DataSet. The rest of the helpers map layout settings and layout
 * items to the strings or numbers a printer command needs: rotations, QR error levels, item names,
 * type codes and sizes in dots. The callbacks return null when given a null item.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using DalleTro.CommandBuilder;
using DalleTro.Elements;
using DalleTro.Files;
using DalleTro.Language;

namespace DalleTro.PrinterCommands {
	/// <summary>
	/// プリンタコマンドのベースクラスです。
	/// </summary>
	public abstract class PrinterCommand {

		/// <summary>個別コマンド列の名称を表す定数です。</summary>
		protected const string ColumnNameCommand = "Command";

		/// <summary>コマンドメイン</summary>
		protected DataTable mCommand;

		/// <summary>
		/// PrinterCommandクラスの新しいインスタンスを初期化します。
		/// </summary>
		/// <param name="dataCommand">コマンド</param>
		public PrinterCommand(DataTable dataCommand) {
			// The table is held by reference, and only its first row is used by the parameterless
			// GetCommandFormat.
			mCommand = dataCommand;
		}

		/// <summary>
		/// このコマンドのフォーマット情報を取得します。
		/// </summary>
		/// <returns>コマンドフォーマット情報</returns>
		protected PrinterCommandFormat GetCommandFormat() {
			// An empty table gives null, which FormatCommand in derived classes treats as "nothing
			// to send".
			if (mCommand.Rows.Count > 0) {
				return GetCommandFormat(mCommand.Rows[0]);
			} else {
				return null;
			}
		}

		/// <summary>
		/// 指定したコマンド行のフォーマット情報を取得します。
		/// </summary>
		/// <param name="rowCommand">コマンド行</param>
		/// <returns>コマンドフォーマット情報</returns>
        public static PrinterCommandFormat GetCommandFormat(DataRow rowCommand) {
            // The row's table must have at least one child relation, and the row must have at
            // least one child row, or the [0] indexing below throws.
            string dataLine = Convert.ToString(rowCommand[ColumnNameCommand], CultureInfo.InvariantCulture);
            // 制御コードへ変換
            dataLine = dataLine.Replace('^', '\u001B');   // ^ --> ESC
            // '^', '[' and ']' become the ASCII control characters ESC (0x1B), STX (0x02) and ETX
            // (0x03), so the stored text can be written with printable characters.
            dataLine = dataLine.Replace('[', '\u0002');  // [ --> CTRL+B
            dataLine = dataLine.Replace(']', '\u0003'); // ] --> CTRL+C

            // コマンド取り出し
			DataRow rowCommandDetails = rowCommand.GetChildRows(rowCommand.Table.ChildRelations[0].RelationName)[0];

            // コマンド変化行取り出し
			DataRow[] rowParameters = rowCommandDetails.GetChildRows(rowCommandDetails.Table.ChildRelations[0].RelationName);
			// Each parameter name is the first column of a grandchild row, kept in child-row
			// order; with no grandchild rows the array is empty.
			string[] parameterCollection = new string[rowParameters.Length];
            for (int i = 0; i < rowParameters.Length; i++) {
                parameterCollection[i] = Convert.ToString(rowParameters[i][0], CultureInfo.InvariantCulture);
            }

            // コマンドフォーマット解析
            PrinterCommandFormat commandFormat = new PrinterCommandFormat(dataLine, parameterCollection);

            // The format is rebuilt on every call, so parameter values set on it by a caller do
            // not carry over to the next call.
            return commandFormat;
        }
        /// <summary>
		/// 印刷方向を考慮した印刷物回転を返す
		/// </summary>
		/// <param name="direction">印字方向</param>
		/// <param name="rotation">印刷物回転</param>
		/// <returns>印字方向を考慮した印刷物回転</returns>
        public static RotationTypes GetPrintDirectionCosideredRotation(PrintDirections direction, RotationTypes rotation) {
            // Printing backward turns the output by a half turn, for example Rotation90 becomes
            // Rotation270.
            if (direction == PrintDirections.Backward) {
                switch (rotation) {
                case RotationTypes.Rotation0:
                    return RotationTypes.Rotation180;
                case RotationTypes.Rotation90:
                    return RotationTypes.Rotation270;
                case RotationTypes.Rotation180:
                    return RotationTypes.Rotation0;
                case RotationTypes.Rotation270:
                    return RotationTypes.Rotation90;
                }
            } else {
                return rotation;
            }

            // Reached only for a backward direction with a rotation value outside the four named
            // cases.
            return RotationTypes.Rotation180;
        }

        #region グローバルメソッド
        /// <summary>
		/// 指定した用紙回転を返す
		/// </summary>
		/// <param name="settings">レイアウト設定</param>
		/// <param name="rotationType">出力物の回転</param>
		/// <returns>用紙回転</returns>
		protected static int GetRotation(LayoutSettings settings, RotationTypes rotationType) {
			// The result indexes Rotation0 to Rotation270 as 0 to 3; backward adds 2 modulo 4, so
			// Rotation270 gives 1.
			if (settings.PrintDirection == PrintDirections.Backward) {
				switch (rotationType) {
					case RotationTypes.Rotation0:
						return 2;
					case RotationTypes.Rotation90:
						return 3;
					case RotationTypes.Rotation180:
						return 0;
					case RotationTypes.Rotation270:
						return 1;
				}
				// Fallback for an unlisted rotation when printing backward; the forward fallback
				// below is 0.
				return 2;
			} else {
				switch (rotationType) {
					case RotationTypes.Rotation0:
						return 0;
					case RotationTypes.Rotation90:
						return 1;
					case RotationTypes.Rotation180:
						return 2;
					case RotationTypes.Rotation270:
						return 3;
				}
			}
			return 0;
		}

		/// <summary>
		/// 指定したQRエラー訂正レベルを文字列に変換して返す
		/// </summary>
		/// <param name="QRErrorCollection">エラー訂正レベル</param>
		/// <returns>変換された文字列</returns>
		protected static string GetQRErrorCollection(QR_ErrorCollectionTypes QRErrorCollection) {
			// M_15, Q_25 and H_30 map to their letters; every other value, including the lowest
			// level, maps to "L".
			if (QRErrorCollection == QR_ErrorCollectionTypes.M_15) {
				return "M";
			} else if (QRErrorCollection == QR_ErrorCollectionTypes.Q_25) {
				return "Q";
			} else if (QRErrorCollection == QR_ErrorCollectionTypes.H_30) {
				return "H";
			} else {
				return "L";
			}
		}
		#endregion

		#region プレースホルダ置換用コールバックメソッド
		// プレースホルダ置換用コールバックメソッド

		/// <summary>
		/// 印字項目名を返す
		/// </summary>
		/// <param name="item">印字対象項目</param>
		/// <returns>項目名</returns>
		public static string GetPrintItemName(LayoutItem item) {
			// An OCR item reports the name of the barcode it belongs to, so the barcode and its
			// OCR text resolve to the same name.
			if (item == null) {
				return null;
			} else if (item is LayoutItemBarcodeOcr) {
				// OCRだったらバーコードの親の名称を返す
				LayoutItemBarcodeOcr itemOcr = (LayoutItemBarcodeOcr)item;
				LayoutItemBarcode itemParent = itemOcr.Parent;
				if (itemParent == null) {
					return itemOcr.Name;
				} else {
					return itemParent.Name;
				}
			} else {
				// それ以外はそのままの名称を返す
				return item.Name;
			}
		}

		/// <summary>
		/// 印字項目種別を返す
		/// </summary>
		/// <param name="item">印字対象項目</param>
		/// <returns>項目種別</returns>
		public static string GetPrintItemType(LayoutItem item) {
			// The checks run in order and the first matching type wins; paired types such as
			// barcode and OCR, or command and command field, share one code.
			if (item == null) {
				return null;
			} else if (item is LayoutItemText) {
				// TPCL O/C
				return "0";
			} else if ((item is LayoutItemBarcode) || (item is LayoutItemBarcodeOcr)) {
				// BCTPCL O/C
				return "1";
			} else if (item is LayoutItemPrice) {
				// ELTPCL O/C
				return "2";
			} else if (item is LayoutItemDateTime) {
				// EDTPCL O/C
				return "3";
			} else if (item is LayoutItemSequence) {
				// ESTPCL O/C
				return "4";
			} else if ((item is LayoutItemGraphic) || (item is LayoutItemGraphicField)) {
				// PCXPCL O/C
				return "5";
			} else if (item is LayoutItemLine) {
				// LCTPCL O/C
				return "6";
			} else if (item is LayoutItemFrame) {
				// OKTPCL O/C
				return "7";
			} else if (item is LayoutItemTable) {
				// TBTPCL O/C
				return "8";
			} else if ((item is LayoutItemCommand) || (item is LayoutItemCommandField)) {
				// EXTPCL O/C
				return "9";
			} else {
				// Item types not listed above get null rather than a code.
				return null;
			}
		}

		/// <summary>
		/// 印字項目のアウトライン高さを返す
		/// </summary>
		/// <param name="field">印字対象項目</param>
		/// <returns>アウトライン高さ</returns>
		public static string GetPrintItemFontOutlineHeight(LayoutItemField field) {
			if (field == null) {
				return null;
			} else {
                // The dot value is turned into text with ToString, so the callback returns a
                // string like the other placeholders.
                return field.PrinterFontOutlineHeightDot.ToString();
			}
		}

		/// <summary>
		/// 印字項目のアウトライン幅を返す
		/// </summary>
		/// <param name="field">印字対象項目</param>
		/// <returns>アウトライン幅</returns>
		public static string GetPrintItemFontOutlineWidth(LayoutItemField field) {
			if (field == null) {
				return null;
			} else {
                // Same null rule and string output as the outline height.
                return field.PrinterFontOutlineWidthDot.ToString();
			}
		}

		/// <summary>
		/// 印字項目の出力時高さを返す
		/// </summary>
		/// <param name="item">印字対象項目</param>
		/// <returns>出力時高さ</returns>
		public static string GetPrintItemHeight(LayoutItem item) {
			if (item == null) {
				return null;
			} else {
                // The size is the item's height in dots, not in layout units.
                return item.HeightDot.ToString();
			}
		}

		/// <summary>
		/// 印字項目の出力時幅を返す
		/// </summary>
		/// <param name="item">印字対象項目</param>
		/// <returns>出力時幅</returns>
		public static string GetPrintItemWidth(LayoutItem item) {
			if (item == null) {
				return null;
			} else {
                // The width in dots is used as is; the rectangle adjustment is only subtracted in
                // GetPrintItemWidthAddRectangleAdjust.
                return item.WidthDot.ToString();
			}
		}

		/// <summary>
		/// 印字項目の出力時幅から矩形指定時の調整単位を引いた値を返す
		/// </summary>
		/// <param name="field">印字対象項目</param>
		/// <returns>出力時幅</returns>
		public static string GetPrintItemWidthAddRectangleAdjust(LayoutItemField field) {
			if (field == null) {
                return null;
			} else {
                // The adjustment is subtracted, for example WidthDot 200 and RectangleAdjustDot 8
                // give "192".
                return (field.WidthDot - field.RectangleAdjustDot).ToString();
			}
		}

		/// <summary>
		/// 印字項目の値の長さを返す
		/// </summary>
		/// <param name="field">印字対象項目</param>
		/// <returns>値の長さ</returns>
		public static string GetPrintItemLength(LayoutItemField field) {
			if (field == null) {
				return null;
			} else {
				// Length comes from the field itself, not from the length of its current value
				// string.
				return field.Length.ToString();
			}
		}

        /// <summary>
        /// 指定した印字対象項目の置換列情報を解析し、演算子情報リストを取得します。
        /// </summary>
        /// <remarks>
        /// このメソッドを呼び出すと置換列の式(<see cref="LayoutFileItemCalculateSettings.Expression"/>)を評価します。
        /// <para>評価に失敗した場合は例外を発生させます。</para>
        /// </remarks>
        /// <exception cref="InvalidOperationException">置換列の式(<see cref="LayoutFileItemCalculateSettings.Expression"/>)の評価に失敗した場合</exception>
        /// <returns>出力用の演算子情報リストが取得できます。</returns>
        /// <param name="field">印字対象項目</param>
        /// <param name="layoutFileItemCalculateSettings">印字物ファイルの置換列設定項目</param>
        public static List<LayoutFileItemCalculateOperator> OutputCalculateOperators(LayoutItemField field, LayoutFileItemCalculateSettings layoutFileItemCalculateSettings) {
            // These locals only receive RunExpression's out values; just the final operator list
            // and the first error are used.
            string text = String.Empty;
            string firstError = String.Empty;
            bool hasLastValueCalculated = false;
            List<LayoutFileItemCalculateOperator> tmpOperators = null;
            List<LayoutFileItemCalculateOperator> layoutFileItemCalculateOperators = new List<LayoutFileItemCalculateOperator>();
            // A null field skips evaluation and returns the empty list created above.
            if ((field != null)
                && !field.RunExpression(layoutFileItemCalculateSettings.Expression
                                        , layoutFileItemCalculateSettings.ScandExpression
                                        , layoutFileItemCalculateSettings.CalculateOperators
                                        , layoutFileItemCalculateSettings.OutputCalculateOperators
                                        , LayoutItem.EditMode.ExCommand
                                        , 1
                                        , out text
                                        , out firstError
                                        , ref hasLastValueCalculated
                                        , out tmpOperators
                                        , out layoutFileItemCalculateOperators)) {

                // The first error text from the evaluation becomes the exception message.
                throw new InvalidOperationException(firstError);
            }
            // When evaluation ran, this is the list RunExpression wrote through its out parameter,
            // not the one created above.
            return layoutFileItemCalculateOperators;
        }
		#endregion
	}
}
