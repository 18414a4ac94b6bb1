/*
 * Builds the print command for a Data Matrix barcode item. It first works out the print location
 * and the encoded bytes for the given edit mode and page. It rejects items whose edit result is an
 * error or that fall outside their section. Only then does it look up the template, so those
 * checks throw InvalidOperationException before any CommandFormatException can arise. The template
 * parameters get rotation, location, cell size and either the raw bytes or a caller-supplied XML
 * command.
 */
using System;
using System.Data;
using System.Drawing;
using DalleTro.Edit;
using DalleTro.Elements;
using DalleTro.CommandBuilder;
using DalleTro.Language;

namespace DalleTro.PrinterCommands {
	public class PrinterCommandDataMatrix : PrinterCommand {
		protected const string ROTATE = "ROTATE";
		protected const string VERTICAL = "VERTICAL";
		protected const string HORIZONTAL = "HORIZONTAL";
		protected const string MATRIX_CEL_SIZE = "MATRIXCELSIZE";
		protected const string DATA_LENGTH = "DATALENGTH";
		protected const string FONT_DATA = "FONTDATA";

		public PrinterCommandDataMatrix(DataTable dataCommand) : base(dataCommand) {
		}

		public string FormatCommand(LayoutItemBarcode barcode, LayoutItem.EditMode editMode, int page, string fieldValueCommand, string fieldLengthCommand, BinaryCommandTable binaryCommandTable) {
			LayoutSettings settings;
			settings = barcode.Settings;
			Rectangle barcodeRect;
			// The barcode rectangle's location passes through TransformPoint and then
			// CalculateCommandLocation to become printer coordinates.
			barcodeRect = barcode.GetBarcodeRectangle(editMode);
			Point barcodeLocation;
			barcodeLocation = barcode.TransformPoint(barcodeRect.Location);
			Point printLocation;
			printLocation = settings.CalculateCommandLocation( barcodeLocation, barcode.Section, editMode);

			EditBarcode editField;
			// A page of 0 or less uses the overload without a page.
			if (page <= 0) {
				editField = barcode.GetEditField(editMode) as EditBarcode;
			}
			else {
				editField = barcode.GetEditField(editMode, page) as EditBarcode;
			}

			if (editField.Result == EditField.EditResultType.Error) {
				throw new InvalidOperationException(editField.ErrorMessage);
			}

			byte[] data;
			data = editField.Data;

			int section;
			section = barcode.Section;
			// A negative section skips the fit check. Otherwise the item must fit both
			// horizontally and vertically, and the two flags let the message say which direction
			// failed.
			if (0 <= section) {
				bool isFixHorizontally;
				bool isFixVertically;
				isFixHorizontally = barcode.IsInSection(section, false);
				isFixVertically = barcode.IsInSection(section, true);
				if (!isFixHorizontally || !isFixVertically) {
					String message;
					message = barcode.GetOutOfSheetMessage(true, true, isFixHorizontally, isFixVertically);
					throw new InvalidOperationException(message);
				}
			}

			PrinterCommandFormat cmdFormat;
			cmdFormat = GetCommandFormat();
			// Code 50502 means no template exists; 50598 below means the template names a
			// parameter this builder does not know.
			if (cmdFormat == null) {
				int errorCode;
				errorCode = 50502;
				BuildStatus status;
				status = new BuildStatus(errorCode, barcode, ErrorMessage.CommandBuildErrorBody);
				throw new CommandFormatException(status);
			}

			foreach (PrinterCommandParameter param in cmdFormat.Parameters) {
				switch (param.Name) {
					case ROTATE:
						param.Value = GetRotation(settings, barcode.Rotation);
						break;
					case VERTICAL:
						param.Value = printLocation.Y;
						break;
					case HORIZONTAL:
						param.Value = printLocation.X;
						break;
					case MATRIX_CEL_SIZE:
						// Only the horizontal cell size is sent.
						param.Value = barcode.DataMatrix_CellSizeH;
						break;
					case DATA_LENGTH:
						// With no fieldLengthCommand the length is the byte count, so 12 encoded
						// bytes give 12; otherwise the XML command is registered and the table's
						// return value is used.
						if (string.IsNullOrEmpty(fieldLengthCommand)) {
							param.Value = data.Length;
						}
						else {
							param.Value = binaryCommandTable.AddXml(fieldLengthCommand);
						}
						break;

					case FONT_DATA:
						if (string.IsNullOrEmpty(fieldValueCommand)) {
							param.Value = binaryCommandTable.AddBinary(data);
						}
						else {
							param.Value = binaryCommandTable.AddXml(fieldValueCommand);
						}
						break;
					default:
						int errorCode;
						errorCode = 50598;
						BuildStatus status;
						status = new BuildStatus(errorCode, barcode, ErrorMessage.CommandBuildErrorBody);
						throw new CommandFormatException(status);
				}
			}
			string strBarcodeCommand;
			strBarcodeCommand = cmdFormat.FormatCommand();
			return strBarcodeCommand;
		}
	}
}
