/*
 * Turns a line, or a line segment of another layout item such as a frame or table border, into a
 * printer command. Each overload takes the longer rectangle side as the length and the shorter as
 * the width. It rejects lines that fall outside their section, then picks the command row whose
 * Type matches the line's orientation and fills the row's parameters. When the line is not
 * rotatable, the command keeps its base rotation. In that case the orientation is swapped for 90
 * and 270 degrees, and the start point is shifted by the length or width so the printer draws from
 * the other end of the rectangle.
 */
using System;
using System.Data;
using DalleTro.CommandBuilder;
using DalleTro.Elements;
using System.Globalization;
using System.Drawing;
using DalleTro.Language;

namespace DalleTro.PrinterCommands
{
	/// <summary>
	/// プリンタ罫線情報クラス
	/// </summary>
	public class PrinterCommandLine : PrinterCommand
	{
		// パラメータ名
		/// <summary>
		/// Rotationパラメータ名
		/// </summary>
		private const string Rotation = "Rotation";
		/// <summary>
		/// VerticalPositionパラメータ名
		/// </summary>
		private const string VerticalPosition = "VerticalPosition";
		/// <summary>
		/// HorizontalPositionパラメータ名
		/// </summary>
		private const string HorizontalPosition = "HorizontalPosition";
		/// <summary>
		/// Widthパラメータ名
		/// </summary>
		private const string LineWidth = "LineWidth";
		/// <summary>
		/// Lengthパラメータ名
		/// </summary>
		private const string LineLength = "LineLength";
		/// <summary>
		/// PatternHexStringパラメータ名
		/// </summary>
		private const string PatternHexString = "PatternHexString";

		/// <summary>
		/// 罫線状態
		/// </summary>
		public enum LineType
		{
			/// <summary>
			/// 横線
			/// </summary>
			Horizontal,
			/// <summary>
			/// 縦線
			/// </summary>
			Vertical
		}

		// コンストラクタ
		public PrinterCommandLine(DataTable dataCommand)
			: base(dataCommand)
		{ }

		/// <summary>
		/// コマンドの値を決めて、実際にプリンタに送信するコマンドを作る
		/// </summary>
		/// <param name="line">罫線</param>
		/// <param name="type">罫線の種類（横線 縦線)</param>
		/// <param name="isRotatable">罫線回転フラグ</param>
		/// <param name="binaryCommandTable">バイナリコマンドを記録する配列</param>
		/// <param name="editMode">エディットモード（編集モード/印字モード）</param>
		/// <returns>送信するコマンド</returns>
		public String FormatCommand(LayoutItemLine line, LineType type, bool isRotatable, BinaryCommandTable binaryCommandTable, LayoutItem.EditMode editMode)
		{
			// Location is converted into command coordinates for the item's section and the edit
			// mode before any position maths below.
			LayoutSettings layoutSettings = line.Settings;
			Rectangle layoutItemRectangle = line.Rectangle;
			Point layoutItemLocation = layoutSettings.CalculateCommandLocation(layoutItemRectangle.Location, line.Section, editMode);
			// Orientation does not decide these: a 200x3 rectangle gives length 200 and width 3
			// whether it is wide or tall.
			int lineLength = Math.Max(layoutItemRectangle.Height, layoutItemRectangle.Width);
			int lineWidth = Math.Min(layoutItemRectangle.Height, layoutItemRectangle.Width);

			// 罫線がシート外部にて印刷できないかのチェック
			int section = line.Section;
			// Only a non-negative section is checked; a negative section skips the out-of-sheet
			// test entirely.
			if (section >= 0)
			{
				// Both corners, the false and the true call, must be inside the section, and the
				// message reports which of them failed.
				bool isInSectionLT = line.IsInSection(section, false);
				bool isInSectionRB = line.IsInSection(section, true);
				if (!isInSectionLT || !isInSectionRB)
				{
					string errorMessage = line.GetOutOfSheetMessage(true, true, isInSectionLT, isInSectionRB);
					throw new InvalidOperationException(errorMessage);
				}
			}

			// 整数位置以下の場合はエラー
			if (!LayoutItem.IsErrorRelativeValueUnderMinDot(line))
			{
				// Reached when the check returns false; the message names the line-length field
				// and its minimum, line.LineLengthMin.
				string message = string.Format(ErrorMessage.ErrorRelativeValueUnderMinDot, DisplayString.DisplayNameLineLineLength, line.LineLengthMin);
				throw new InvalidOperationException(message);
			}

			// 罫線が丸めによって横罫線最小本数未満の場合
			if (!LayoutItem.IsErrorRelativeValueUnderMinDotMinimumNumberOfLines(line))
			{
				// Same message shape as the previous check, but for the minimum-number-of-lines
				// rule.
				string message = string.Format(ErrorMessage.ErrorRelativeValueUnderMinDotMinimumNumberOfLines, DisplayString.DisplayNameLineLineLength, line.LineLengthMin);
				throw new InvalidOperationException(message);
			}

			// コマンド名からコマンド書式を取得
			PrinterCommandFormat commandFormat = GetCommandFormat(layoutSettings, type, isRotatable, line.Rotation);
			// A null format means no command row exists for the orientation chosen by
			// GetCommandFormat; code 51102 identifies this overload.
			if (commandFormat == null)
			{
				int code = 51102;
				BuildStatus status = new BuildStatus(code, line, ErrorMessage.CommandBuildErrorBody);
				throw new CommandFormatException(status);
			}

			// コマンドパラメータ配列数分ループ
			foreach (PrinterCommandParameter parameter in commandFormat.Parameters)
			{
				// このコマンド固有のパラメータ
				switch (parameter.Name)
				{
					// 回転角度
					case Rotation:
						parameter.Value = GetCommandRotation(layoutSettings, isRotatable, line.Rotation);
						break;
					// 縦位置
					case VerticalPosition:
						// Position helpers get the same length and width sent as parameters, so
						// the start-point offset matches the drawn size.
						parameter.Value = GetCommandVerticalPosition(layoutSettings, layoutItemLocation, type, isRotatable, line.Rotation, lineWidth, lineLength);
						break;
					// 横位置
					case HorizontalPosition:
						parameter.Value = GetCommandHorizontalPosition(layoutSettings, layoutItemLocation, type, isRotatable, line.Rotation, lineWidth, lineLength);
						break;
					// 長さ
					case LineLength:
						parameter.Value = lineLength;
						break;
					// 線幅
					case LineWidth:
						parameter.Value = lineWidth;
						break;
					case PatternHexString:
						parameter.Value = line.PatternHexString;
						break;
					default:
						{
							// Any parameter name outside the six constants aborts with code 51198.
							int code = 51198;
							BuildStatus status = new BuildStatus(code, line, ErrorMessage.CommandBuildErrorBody);
							throw new CommandFormatException(status);
						}
				}
			}

			// コマンドパラメータ設定済みのコマンド書式から実際に送信するコマンドを作る
			string command = commandFormat.FormatCommand();
			return command;
		}

		/// <summary>
		/// コマンドの値を決めて、実際にプリンタに送信するコマンドを作る
		/// </summary>
		/// <param name="item">framingなどの線を持つLayoutItemクラス</param>
		/// <param name="type">罫線の種類（横線 縦線)</param>
		/// <param name="isRotatable">罫線回転フラグ</param>
		/// <param name="rect">長方形</param>
		/// <param name="binaryCommandTable">バイナリコマンドを記録する配列</param>
		/// <param name="editMode">エディットモード（編集モード/印字モード）</param>
		/// <returns>送信するコマンド</returns>
		public String FormatCommand(LayoutItem item, LineType type, bool isRotatable, Rectangle rect, BinaryCommandTable binaryCommandTable, LayoutItem.EditMode editMode)
		{
			LayoutSettings layoutSettings = item.Settings;
			// The rectangle's top-left corner is first mapped through the item's own transform,
			// then into command coordinates like the single-line overload.
			Point layoutItemLocation = item.TransformPoint(new Point(rect.X, rect.Y));
			Point point = layoutSettings.CalculateCommandLocation(layoutItemLocation, item.Section, editMode);
			int lineLength = Math.Max(rect.Height, rect.Width);
			int lineWidth = Math.Min(rect.Height, rect.Width);

			// 罫線がシート外部にて印刷できないかのチェック
			int section = item.Section;
			// The section check matches the other overload; the two minimum-dot checks are not run
			// on this path.
			if (section >= 0)
			{
				bool isInSectionLT = item.IsInSection(section, false);
				bool isInSectionRB = item.IsInSection(section, true);
				if (!isInSectionLT || !isInSectionRB)
				{
					string errorMessage = item.GetOutOfSheetMessage(true, true, isInSectionLT, isInSectionRB);
					throw new InvalidOperationException(errorMessage);
				}
			}

			// コマンド名からコマンド書式を取得
			PrinterCommandFormat commandFormat = GetCommandFormat(layoutSettings, type, isRotatable, item.Rotation);
			if (commandFormat == null)
			{
				// Codes in the 512xx range distinguish failures of this overload from the
				// LayoutItemLine overload.
				int code = 51202;
				BuildStatus status = new BuildStatus(code, item, ErrorMessage.CommandBuildErrorBody);
				throw new CommandFormatException(status);
			}

			// コマンドパラメータ配列数分ループ
			foreach (PrinterCommandParameter parameter in commandFormat.Parameters)
			{
				// このコマンド固有のパラメータ
				switch (parameter.Name)
				{
					// 回転角度
					case Rotation:
						parameter.Value = GetCommandRotation(layoutSettings, isRotatable, item.Rotation);
						break;
					// 縦位置
					case VerticalPosition:
						// The offset uses width minus one while the LineWidth parameter below gets
						// the full width; with width 3 a Rotation180 horizontal segment moves up
						// by 2, not 3.
						parameter.Value = GetCommandVerticalPosition(layoutSettings, point, type, isRotatable, item.Rotation, (lineWidth - 1), lineLength);
						break;
					// 横位置
					case HorizontalPosition:
						parameter.Value = GetCommandHorizontalPosition(layoutSettings, point, type, isRotatable, item.Rotation, (lineWidth - 1), lineLength);
						break;
					// 長さ
					case LineLength:
						parameter.Value = lineLength;
						break;
					// 線幅
					case LineWidth:
						parameter.Value = lineWidth;
						break;
					// Only frames and tables supply a pattern here; for any other item the
					// parameter's Value is not assigned on this pass.
					case PatternHexString:
						// Framingでは罫線の種類を設定する
						if (item is LayoutItemFrame)
						{
							parameter.Value = ((LayoutItemFrame)item).PatternHexString;
						}
						// 表ではパラメータの値を取得方法を変更する
						else if (item is LayoutItemTable)
						{
							// Tables keep separate patterns for their horizontal and vertical
							// rules, picked by the requested line type.
							switch (type)
							{
								case LineType.Horizontal:
									parameter.Value = ((LayoutItemTable)item).HorizontalLinePatternHexString;
									break;
								case LineType.Vertical:
									parameter.Value = ((LayoutItemTable)item).VerticalLinePatternHexString;
									break;
							}
						}
						break;
					default:
						{
							int code = 51298;
							BuildStatus status = new BuildStatus(code, item, ErrorMessage.CommandBuildErrorBody);
							throw new CommandFormatException(status);
						}
				}
			}

			// コマンドパラメータ設定済みのコマンド書式から実際に送信するコマンドを作る
			string command = commandFormat.FormatCommand();

			return command;
		}

		#region GetCommandFormat

		/// <summary>
		/// コマンド書式を取得
		/// </summary>
		/// <param name="layoutSettings">レイアウト設定</param>
		/// <param name="type">罫線種類</param>
		/// <param name="isRotatable">罫線回転フラグ</param>
		/// <param name="rotation">要素の回転角度</param>
		/// <returns>コマンド書式</returns>
		protected PrinterCommandFormat GetCommandFormat(LayoutSettings layoutSettings, LineType type, bool isRotatable, DalleTro.Files.RotationTypes rotation)
		{
			// A rotatable line keeps its type as given. Otherwise a 90 or 270 degree rotation,
			// after combining with the print direction, swaps the type: a Horizontal line at
			// Rotation90 looks up the 'Vertical' row.
			LineType tmptype;
			if (isRotatable)
			{
				tmptype = type;
			}
			else
			{
				DalleTro.Files.RotationTypes rotationConsidered = GetPrintDirectionCosideredRotation(layoutSettings.PrintDirection, rotation);
				switch (rotationConsidered)
				{
					case DalleTro.Files.RotationTypes.Rotation90:
					case DalleTro.Files.RotationTypes.Rotation270:
						if (type == LineType.Horizontal)
						{
							tmptype = LineType.Vertical;
						}
						else
						{
							tmptype = LineType.Horizontal;
						}

						break;
					default:
						tmptype = type;
						break;
				}
			}

			// 罫線種類（横線/縦線）で設定を絞り込み、先頭の設定を使う
			string filter = String.Format(CultureInfo.InvariantCulture, "Type = '{0}'", tmptype);

			DataRow[] rows = this.mCommand.Select(filter);
			PrinterCommandFormat commandFormat;
			// When several rows match, only the first one is used; when none match, null is
			// returned and the callers throw.
			if (rows.Length > 0)
			{
				commandFormat = PrinterCommand.GetCommandFormat(rows[0]);
			}
			else
			{
				commandFormat = null;
			}

			return commandFormat;
		}

		#endregion

		#region GetCommandParameterValue

		/// <summary>
		/// プリンタに送る回転角度設定を返す
		/// </summary>
		/// <param name="layoutSettings">レイアウト設定</param>
		/// <param name="isRotatable">罫線回転フラグ</param>
		/// <param name="rotation">罫線の回転</param>
		/// <returns>プリンタに送るコマンド</returns>
		private static Int32 GetCommandRotation(LayoutSettings layoutSettings, bool isRotatable, DalleTro.Files.RotationTypes rotation)
		{
			int value;
			// A rotatable line sends its own rotation. Otherwise the item's rotation is ignored
			// and only the print direction, combined with Rotation0, decides the value.
			if (isRotatable)
			{
				value = GetRotation(layoutSettings, rotation);
			}
			else
			{
				DalleTro.Files.RotationTypes consideredRotation = GetPrintDirectionCosideredRotation(layoutSettings.PrintDirection, DalleTro.Files.RotationTypes.Rotation0);
				value = GetRotation(layoutSettings, consideredRotation);
			}

			return value;
		}

		/// <summary>
		/// プリンタに送る縦位置値を返す
		/// </summary>
		/// <param name="layoutSettings">レイアウト設定</param>
		/// <param name="layoutItemLocation">罫線情報</param>
		/// <param name="type">罫線種類</param>
		/// <param name="isRotatable">罫線回転フラグ</param>
		/// <param name="rotation">要素の回転角度</param>
		/// <param name="lineWidth">枠線の幅</param>
		/// <param name="lineLength">枠線の長さ</param>
		/// <returns>Y座標位置</returns>
		private static Int32 GetCommandVerticalPosition(LayoutSettings layoutSettings, Point layoutItemLocation, LineType type, bool isRotatable, DalleTro.Files.RotationTypes rotation, int lineWidth, int lineLength)
		{
			int value;

			// Rotatable lines start at the location as given. For the rest, the Y start moves up
			// by length or width so the rectangle is drawn from its other edge.
			if (isRotatable)
			{
				value = layoutItemLocation.Y;
			}
			else
			{
				DalleTro.Files.RotationTypes consideredRotation = GetPrintDirectionCosideredRotation(layoutSettings.PrintDirection, rotation);
				if (type == LineType.Horizontal)
				{
					switch (consideredRotation)
					{
						// Example: Y 500, length 200, a Horizontal line at Rotation90 gives 500 -
						// 200 = 300.
						case DalleTro.Files.RotationTypes.Rotation90:
							value = layoutItemLocation.Y - lineLength;
							break;
						case DalleTro.Files.RotationTypes.Rotation180:
							value = layoutItemLocation.Y - lineWidth;
							break;
						default:
							value = layoutItemLocation.Y;
							break;
					}
				}
				else
				{
					// Vertical lines use the mirror of the horizontal rule: width at 90 degrees,
					// length at 180 degrees.
					switch (consideredRotation)
					{
						case DalleTro.Files.RotationTypes.Rotation90:
							value = layoutItemLocation.Y - lineWidth;
							break;
						case DalleTro.Files.RotationTypes.Rotation180:
							value = layoutItemLocation.Y - lineLength;
							break;
						default:
							value = layoutItemLocation.Y;
							break;
					}
				}
			}

			return value;
		}

		/// <summary>
		/// プリンタに送る横位置値を返す
		/// </summary>
		/// <param name="layoutSettings">レイアウト設定</param>
		/// <param name="layoutItemLocation">罫線情報</param>
		/// <param name="type">罫線種類</param>
		/// <param name="isRotatable">罫線回転フラグ</param>
		/// <param name="rotation">要素の回転角度</param>
		/// <param name="lineWidth">枠線の幅</param>
		/// <param name="lineLength">枠線の長さ</param>
		/// <returns>X座標位置</returns>
		private static Int32 GetCommandHorizontalPosition(LayoutSettings layoutSettings, Point layoutItemLocation, LineType type, bool isRotatable, DalleTro.Files.RotationTypes rotation, int lineWidth, int lineLength)
		{
			int value;

			// Same scheme as the vertical position, but the X shift applies at 180 and 270 degrees
			// instead of 90 and 180.
			if (isRotatable)
			{
				value = layoutItemLocation.X;
			}
			else
			{
				DalleTro.Files.RotationTypes consideredRotation = GetPrintDirectionCosideredRotation(layoutSettings.PrintDirection, rotation);

				if (type == LineType.Horizontal)
				{
					switch (consideredRotation)
					{
						// Example: X 400, length 200, a Horizontal line at Rotation180 gives 400 -
						// 200 = 200.
						case DalleTro.Files.RotationTypes.Rotation180:
							value = layoutItemLocation.X - lineLength;
							break;
						case DalleTro.Files.RotationTypes.Rotation270:
							value = layoutItemLocation.X - lineWidth;
							break;
						default:
							value = layoutItemLocation.X;
							break;
					}
				}
				else
				{
					// Vertical lines use width at 180 degrees and length at 270 degrees, the
					// mirror of the horizontal case.
					switch (consideredRotation)
					{
						case DalleTro.Files.RotationTypes.Rotation180:
							value = layoutItemLocation.X - lineWidth;
							break;
						case DalleTro.Files.RotationTypes.Rotation270:
							value = layoutItemLocation.X - lineLength;
							break;
						default:
							value = layoutItemLocation.X;
							break;
					}
				}
			}

			return value;
		}

		#endregion
	}
}
