/*
 * Builds the printer command for a reverse area. The item's rectangle location is converted into
 * command coordinates for its section, and the item is rejected if it falls outside that section.
 * The command format's named parameters then receive rotation, position and rectangle size before
 * the format renders the string. A missing format and an unknown parameter name throw
 * CommandFormatException with codes 51502 and 51598.
 */
using System;
using System.Drawing;
using DalleTro.CommandBuilder;
using DalleTro.Elements;
using DalleTro.Language;

namespace DalleTro.PrinterCommands
{
	/// <summary>
	/// PrinterCommandReverse の概要の説明です。
	/// </summary>
	public class PrinterCommandReverse : PrinterCommand
	{
		protected const string ROTATE = "ROTATE";
		protected const string VERTICAL = "VERTICAL";
		protected const string HORIZONTAL = "HORIZONTAL";
		protected const string REVERSE_LENGTH_X = "REVERSELENGTHX";
		protected const string REVERSE_LENGTH_Y = "REVERSELENGTHY";
		
		#region 構築/消滅

		/// <summary>
		/// コンストラクタ
		/// </summary>
		public PrinterCommandReverse(System.Data.DataTable dataCommand) : base(dataCommand) {
		}

		#endregion

		#region フォーマット実行
		/// <summary>
		/// フォーマットコマンドの実行
		/// </summary>
		public string FormatCommand(LayoutItem item, BinaryCommandTable binaryCommandTable, LayoutItem.EditMode editMode) {
			LayoutSettings s = item.Settings;
			Rectangle rectangle = item.Rectangle;
			// The converted location is computed before the section check, but it is only read by
			// the VERTICAL and HORIZONTAL parameters.
			Point location = s.CalculateCommandLocation(rectangle.Location, item.Section, editMode);

			//余白印刷
			if (item.Section >= 0) {
				bool isOutY = item.IsInSection(item.Section, false);
				bool isOutX = item.IsInSection(item.Section, true);
				if (!isOutY || !isOutX) {
					string outReason = item.GetOutOfSheetMessage(true, true, isOutY, isOutX);
					throw new InvalidOperationException(outReason);
				}
			}

			PrinterCommandFormat commandFormat = GetCommandFormat();
			if (commandFormat == null) {
				int code = 51502;
				BuildStatus bs = new BuildStatus(code, item,
					ErrorMessage.CommandBuildErrorBody);
				throw new CommandFormatException(bs);
			}

			foreach (PrinterCommandParameter p in commandFormat.Parameters) {
				switch (p.Name) {
					case(ROTATE):
						p.Value = GetRotation(s, item.Rotation);
						break;
					case(VERTICAL):
						p.Value = location.Y;
						break;
					case(HORIZONTAL):
						p.Value = location.X;
						break;
					case(REVERSE_LENGTH_Y):
						// Sizes are taken from the rectangle unchanged, unlike the location, which
						// went through CalculateCommandLocation.
						p.Value = rectangle.Height;
						break;
					case(REVERSE_LENGTH_X):
						p.Value = rectangle.Width;
						break;
					default:
						int code = 51598;
						BuildStatus bs = new BuildStatus(code, item,
							ErrorMessage.CommandBuildErrorBody);
						throw new CommandFormatException(bs);
				}
			}
			string retval = commandFormat.FormatCommand();
			return retval;
		}
		#endregion
	}
}
