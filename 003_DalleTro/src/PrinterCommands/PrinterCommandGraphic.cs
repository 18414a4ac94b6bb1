/*
 * Builds bitmap print commands for three kinds of layout item: fields rendered to a bitmap,
 * graphic fields whose bitmap comes from their edit data, and fixed graphics. Each overload
 * computes a print location and checks that a sectioned item fits its section. It then picks the
 * template row for the requested GraphicType through GetCommandFormat and fills rotation,
 * position, bitmap byte size and bitmap data. In every overload a non-empty fieldValueCommand is
 * registered as XML in place of the bitmap bytes.
 */
using System;
using System.Globalization;
using System.Data;
using System.Drawing;
using DalleTro.Edit;
using DalleTro.Elements;
using DalleTro.CommandBuilder;
using DalleTro.Language;

namespace DalleTro.PrinterCommands {
	public class PrinterCommandGraphic : PrinterCommand {
		/// <summary>
		/// Chooses the template row; the enum name is matched against the GraphicType column of the
		/// command table.
		/// </summary>
		public enum GraphicType {
			Fixed,
			Field,
		}

		protected const string ROTATE = "ROTATE";
		protected const string VERTICAL = "VERTICAL";
		protected const string HORIZONTAL = "HORIZONTAL";
		protected const string BMP_LENGTH_Y = "BMPLENGTHY";
		protected const string BMP_LENGTH_X = "BMPLENGTHX";
		protected const string BMP_DATA = "BMPDATA";

		public PrinterCommandGraphic(DataTable dataCommand) : base(dataCommand) {
		}

		/// <summary>
		/// For a barcode the edit field comes from GetEditBarcodeOCR and for any other field from
		/// GetEditField. In both cases a page of 0 or less selects the overload without a page.
		/// </summary>
		public string FormatCommand(LayoutItemField field, GraphicType graphicType, LayoutItem.EditMode editMode, int page, string fieldValueCommand, BinaryCommandTable binaryCommandTable) {
			LayoutSettings settings = field.Settings;

			EditField editField;
			if (field is LayoutItemBarcode) {
				if (page <= 0) {
					editField = ((LayoutItemBarcode)field).GetEditBarcodeOCR(editMode);
				}
				else {
					editField = ((LayoutItemBarcode)field).GetEditBarcodeOCR(editMode, page);
				}
			}
			else {
				if (page <= 0) {
					editField = field.GetEditField(editMode);
				}
				else {
					editField = field.GetEditField(editMode, page);
				}
			}

			// An edit error throws with the editor's own message before any template is looked up.
			if (editField.Result == EditField.EditResultType.Error) {
				throw new InvalidOperationException(editField.ErrorMessage);
			}

			EditGraphic graphic;
			// When fieldValueCommand is set, the bitmap is never built. A template that then asks
			// for BMPLENGTHX or BMPLENGTHY gets a zero size.
			if (string.IsNullOrEmpty(fieldValueCommand)) {
				graphic = editField.CreateWindowsFontGraphic(field);
			}
			else {
				graphic = null;
			}

			// The command rectangle for this edit mode may be replaced by the block below before
			// the print location is computed from it.
			Rectangle rect = field.GetCommandRectangle(editMode);
			// Only for a non-barcode Fixed bitmap is the rectangle narrowed to the bitmap's
			// drawing area. For example, a command rectangle at (100, 40) and a drawing rectangle
			// of (5, 3, 60, 20) give (105, 43, 60, 20), whose location then passes through
			// TransformPoint. In every other case the command rectangle's location is used without
			// TransformPoint.
			if (graphic != null && !(field is LayoutItemBarcode) && graphicType == GraphicType.Fixed) {
				Rectangle grRect = graphic.DrawingRectangle;
				rect.X += grRect.X;
				rect.Y += grRect.Y;
				rect.Width = grRect.Width;
				rect.Height = grRect.Height;
				Point localPoint = field.TransformPoint(rect.Location);
				rect.X = localPoint.X;
				rect.Y = localPoint.Y;
			}

			Point printLocation = settings.CalculateCommandLocation(rect.Location, field.Section, editMode);
			int section = field.Section;
			// A negative section skips the check; otherwise leaving the section in either
			// direction throws with a message naming that direction.
			if (0 <= section) {
				bool isFixHorizontally = field.IsInSection(section, false);
				bool isFixVertically = field.IsInSection(section, true);
				if (!isFixHorizontally || !isFixVertically) {
					String format;
					format = field.GetOutOfSheetMessage(true, true, isFixHorizontally, isFixVertically);
					throw new InvalidOperationException(format);
				}
			}

			PrinterCommandFormat cmdFormat;
			cmdFormat = GetCommandFormat(graphicType);

			// Code 50202 means no template exists for the requested type; 50298 below means an
			// unknown parameter name.
			if (cmdFormat == null) {
				int errorCode = 50202;
				BuildStatus status = new BuildStatus(errorCode, field, ErrorMessage.CommandBuildErrorBody);
				throw new CommandFormatException(status);
			}

			foreach (PrinterCommandParameter param in cmdFormat.Parameters) {
				switch (param.Name) {
					case ROTATE:
						param.Value = GetRotation(settings, field.Rotation);
						break;
					case VERTICAL:
						param.Value = printLocation.Y;
						break;
					case HORIZONTAL:
						param.Value = printLocation.X;
						break;
					case BMP_LENGTH_Y:
						param.Value = graphic == null ? 0 : graphic.ByteSize.Height;
						break;
					case BMP_LENGTH_X:
						param.Value = graphic == null ? 0 : graphic.ByteSize.Width;
						break;

					case BMP_DATA:
						if (string.IsNullOrEmpty(fieldValueCommand)) {
							// This branch runs only with an empty fieldValueCommand, which is the
							// case in which the bitmap was built above.
							param.Value = binaryCommandTable.AddBinary(graphic.Data);
						}
						else {
							param.Value = binaryCommandTable.AddXml(fieldValueCommand);
						}
						break;
					default:
						int errorCode = 50298;
						BuildStatus status = new BuildStatus(errorCode, field, ErrorMessage.CommandBuildErrorBody);
						throw new CommandFormatException(status);
				}
			}
			string strGraphicCommand = cmdFormat.FormatCommand();
			return strGraphicCommand;
		}

		/// <summary>
		/// Takes its print location from the command rectangle as is, with no TransformPoint. The
		/// explicit cast throws InvalidCastException if the edit field is of another type.
		/// </summary>
		public string FormatCommand(LayoutItemGraphicField graphicField, GraphicType graphicType, LayoutItem.EditMode editMode, int page, string fieldValueCommand, BinaryCommandTable binaryCommandTable) {
			LayoutSettings settings;
			settings = graphicField.Settings;
			Rectangle rect;
			rect = graphicField.GetCommandRectangle(editMode);
			Point printLocation;
			printLocation = settings.CalculateCommandLocation( rect.Location, graphicField.Section, editMode);

			EditGraphicField editField;
			if (page <= 0) {
				editField = (EditGraphicField)graphicField.GetEditField(editMode);
			}
			else {
				editField = (EditGraphicField)graphicField.GetEditField(editMode, page);
			}
			Bitmap graphic = editField.Graphic;

			byte[] data;
			Size bSize;
			// With no bitmap the data is an empty array and the size is zero, so both BMPLENGTH
			// parameters get 0 and BMPDATA registers an empty array.
			if (graphic == null) {
				data = new byte[0]; bSize = new Size();
			}
			else {
				// Otherwise the whole bitmap, from (0, 0) to its full size, is wrapped in an
				// EditGraphic to obtain its byte data and byte size.
				Rectangle rectGraphic = new Rectangle(new Point(), graphic.Size);
				EditGraphic grEdit = new EditGraphic(graphic, rectGraphic);
				data = grEdit.Data;
				bSize = grEdit.ByteSize;
			}

			int section;
			section = graphicField.Section;
			if (0 <= section) {
				bool isFixHorizontally;
				bool isFixVertically;
				isFixHorizontally = graphicField.IsInSection(section, false);
				isFixVertically = graphicField.IsInSection(section, true);
				if (!isFixHorizontally || !isFixVertically) {
					String message;
					message = graphicField.GetOutOfSheetMessage(true, true, isFixHorizontally, isFixVertically);
					throw new InvalidOperationException(message);
				}
			}

			PrinterCommandFormat cmdFormat;
			cmdFormat = GetCommandFormat(graphicType);
			// This overload and the fixed-graphic one share codes 51002 for a missing template and
			// 51098 for an unknown parameter.
			if (cmdFormat == null) {
				int errorCode;
				errorCode = 51002;
				BuildStatus status;
				status = new BuildStatus(errorCode, graphicField, ErrorMessage.CommandBuildErrorBody);
				throw new CommandFormatException(status);
			}

			foreach (PrinterCommandParameter param in cmdFormat.Parameters) {
				switch (param.Name) {
					case ROTATE:
						param.Value = GetRotation(settings, graphicField.Rotation);
						break;
					case VERTICAL:
						param.Value = printLocation.Y;
						break;
					case HORIZONTAL:
						param.Value = printLocation.X;
						break;
					case BMP_LENGTH_Y:
						param.Value = bSize.Height;
						break;
					case BMP_LENGTH_X:
						param.Value = bSize.Width;
						break;

					case BMP_DATA:
						if (string.IsNullOrEmpty(fieldValueCommand)) {
							param.Value = binaryCommandTable.AddBinary(data);
						}
						else {
							param.Value = binaryCommandTable.AddXml(fieldValueCommand);
						}
						break;
					default:
						int errorCode;
						errorCode = 51098;
						BuildStatus status;
						status = new BuildStatus(errorCode, graphicField, ErrorMessage.CommandBuildErrorBody);
						throw new CommandFormatException(status);
				}
			}
			String strGraphicCommand;
			strGraphicCommand = cmdFormat.FormatCommand();
			return strGraphicCommand;
		}

		/// <summary>
		/// Uses no page and no edit field. The rectangle comes from GetCommandRectangle without an
		/// edit mode, so editMode affects only CalculateCommandLocation.
		/// </summary>
		public string FormatCommand(LayoutItemGraphic graphic, GraphicType graphicType, string fieldValueCommand, BinaryCommandTable binaryCommandTable, LayoutItem.EditMode editMode) {
			LayoutSettings settings;
			settings = graphic.Settings;
			Rectangle rect;
			rect = graphic.GetCommandRectangle();
			Point printLocation;
			printLocation = settings.CalculateCommandLocation( rect.Location, graphic.Section, editMode);

			// The byte size always comes from this EditGraphic, even when fieldValueCommand
			// replaces its data below.
			EditGraphic editField;
			editField = graphic.GetEditGraphic();

			Size bSize;
			bSize = editField.ByteSize;

			int section;
			section = graphic.Section;
			if (0 <= section) {
				bool isFixHorizontally;
				bool isFixVertically;
				isFixHorizontally = graphic.IsInSection(section, false);
				isFixVertically = graphic.IsInSection(section, true);
				if (!isFixHorizontally || !isFixVertically) {
					String message;
					message = graphic.GetOutOfSheetMessage(true, true, isFixHorizontally, isFixVertically);
					throw new InvalidOperationException(message);
				}
			}

			PrinterCommandFormat cmdFormat;
			cmdFormat = GetCommandFormat(graphicType);
			if (cmdFormat == null) {
				int errorCode;
				errorCode = 51002;
				BuildStatus status;
				status = new BuildStatus(errorCode, graphic, ErrorMessage.CommandBuildErrorBody);
				throw new CommandFormatException(status);
			}

			foreach (PrinterCommandParameter param in cmdFormat.Parameters) {
				switch (param.Name) {
					case ROTATE:
						param.Value = GetRotation(settings, graphic.Rotation);
						break;
					case VERTICAL:
						param.Value = printLocation.Y;
						break;
					case HORIZONTAL:
						param.Value = printLocation.X;
						break;
					case BMP_LENGTH_Y:
						param.Value = bSize.Height;
						break;
					case BMP_LENGTH_X:
						param.Value = bSize.Width;
						break;

					case BMP_DATA:
						if (string.IsNullOrEmpty(fieldValueCommand)) {
							param.Value = binaryCommandTable.AddBinary(editField.Data);
						}
						else {
							param.Value = binaryCommandTable.AddXml(fieldValueCommand);
						}
						break;
					default:
						int errorCode;
						errorCode = 51098;
						BuildStatus status;
						status = new BuildStatus(errorCode, graphic, ErrorMessage.CommandBuildErrorBody);
						throw new CommandFormatException(status);
				}
			}
			string strGraphicCommand;
			strGraphicCommand = cmdFormat.FormatCommand();
			return strGraphicCommand;
		}

		/// <summary>
		/// Returns the command format for the first row whose GraphicType column matches type, or
		/// null when no row matches; each caller turns that null into a CommandFormatException.
		/// </summary>
		protected PrinterCommandFormat GetCommandFormat(GraphicType type) {
			DataRow[] commands;
			String format;
			format = "GraphicType = '{0}'";
			String strTypeString;
			// The enum formats as its name, so GraphicType.Field yields the filter GraphicType =
			// 'Field'; the invariant culture keeps the filter text the same on every machine.
			strTypeString = String.Format(CultureInfo.InvariantCulture, format, type);
			commands = this.mCommand.Select(strTypeString);

			PrinterCommandFormat cmd;
			// When several rows match, only the first is used.
			if (0 < commands.Length) {
				cmd = GetCommandFormat(commands[0]);
			}
			else {
				cmd = null;
			}
			return cmd;
		}
	}
}
