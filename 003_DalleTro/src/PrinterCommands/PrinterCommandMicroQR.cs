/*
 * Builds the printer command for a Micro QR barcode, following the same steps as the other barcode
 * builders. FormatCommand converts the position into command coordinates and fetches the edited
 * data, per page when a page number is given. It checks section bounds, then fills the single
 * format row by parameter name. Data and length are either sent directly or replaced by
 * caller-supplied XML field commands.
 */
namespace DalleTro.PrinterCommands
{
	using DalleTro.CommandBuilder;
	using DalleTro.Edit;
	using DalleTro.Elements;
	using DalleTro.Files;
	using System;
	using System.Data;
	using System.Drawing;
	using DalleTro.Language;

	/// <summary>
	/// Micropack QRコマンドのフォーマットを作成
	/// </summary>
	public class PrinterCommandMicroQR : PrinterCommand
	{
		#region QRパラ

		/// <summary>Micropack QR　角度パラ</summary>
		protected const string ROTATE = "ROTATE";
		/// <summary>Micropack QR　垂直パラ</summary>
		protected const string VERTICAL = "VERTICAL";
		/// <summary>Micropack QR　水平パラ</summary>
		protected const string HORIZONTAL = "HORIZONTAL";
		/// <summary>Micropack QR　MicroQRエラー訂正レベル</summary>
		protected const string MICRO_QR_ERROR = "MICROQRERROR";
		/// <summary>Micropack QR　MicroQRセルサイズ</summary>
		protected const string MICRO_QR_CEL_SIZE = "MICROQRCELSIZE";
		/// <summary>Micropack QR　データ長パラ</summary>
		protected const string DATA_LENGTH = "DATALENGTH";
		/// <summary>Micropack QR　データパラ</summary>
		protected const string FONT_DATA = "FONTDATA";

		#endregion

		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="dataCommand">コマンドフォーマットテーブル</param>
		public PrinterCommandMicroQR(DataTable dataCommand)
			: base(dataCommand)
		{
		}

		/// <summary>
		/// MQRコマンドを作成する
		/// </summary>
		/// <param name="barcode">バーコード</param>
		/// <param name="editMode">編集モード</param>
		/// <param name="page">ページインデックス</param>
		/// <param name="fieldValueCommand">データコマンド</param>
		/// <param name="fieldLengthCommand">データ長コマンド</param>
		/// <param name="binaryCommandTable">バイナリコマンド</param>
		/// <returns>フォーマットしたコマンド</returns>
		/// <exception cref="ArgumentException">指定された条件によりコマンドが作成できない</exception>
		/// <exception cref="CommandFormatException">コマンドフォーマットでエラー</exception>
		public string FormatCommand(LayoutItemBarcode barcode, LayoutItem.EditMode editMode, int page, string fieldValueCommand, string fieldLengthCommand, BinaryCommandTable binaryCommandTable)
		{
			//  パラの幅系の前処理配置
			LayoutSettings settings = barcode.Settings;
			// The rectangle's top-left corner is transformed and then scaled into command
			// coordinates for this section and edit mode.
			Rectangle overall = barcode.GetBarcodeRectangle(editMode);
			Point tempo = barcode.TransformPoint(overall.Location);
			Point scaledLocation = settings.CalculateCommandLocation(tempo, barcode.Section, editMode);

			//  データのパラ配置
			EditBarcode currentEdit;
			// A page of 0 or less uses the item's default edit result. A positive page asks for
			// that page's data.
			if (page <= 0)
			{
				currentEdit = barcode.GetEditField(editMode) as EditBarcode;
			}
			else
			{
				currentEdit = barcode.GetEditField(editMode, page) as EditBarcode;
			}
			// An edit error aborts with the edit's own message before any other work.
			if (currentEdit.Result == EditField.EditResultType.Error)
			{
				throw new InvalidOperationException(currentEdit.ErrorMessage);
			}
			byte[] barcodeData = currentEdit.Data;

			//  バーコードは範囲チェック
			int section = barcode.Section;
			// A negative section skips the range check. Otherwise both axes must fit, or the
			// message reports which axis is out.
			if (section >= 0)
			{
				bool hInSection = barcode.IsInSection(section, false);
				bool vInSection = barcode.IsInSection(section, true);
				if (!hInSection || !vInSection)
				{
					string messageOut = barcode.GetOutOfSheetMessage(true,
						true,
						hInSection,
						vInSection);
					throw new InvalidOperationException(messageOut);
				}
			}

			//  コマンドフォーマット配置
			PrinterCommandFormat commandFormat = this.GetCommandFormat();
			if (commandFormat == null)
			{
				// A missing format row stops the build with code 50802.
				int errorCode = 50802;
				BuildStatus statusOut = new BuildStatus(errorCode,
					barcode,
					ErrorMessage.CommandBuildErrorBody);
				throw new CommandFormatException(statusOut);
			}

			//  展開
			foreach (PrinterCommandParameter parameter in commandFormat.Parameters)
			{
				switch (parameter.Name)
				{
					case ROTATE:
						parameter.Value = PrinterCommand.GetRotation(settings, barcode.Rotation);
						break;
					case VERTICAL:
						parameter.Value = scaledLocation.Y;
						break;
					case HORIZONTAL:
						parameter.Value = scaledLocation.X;
						break;
					case MICRO_QR_ERROR:
						// The error-correction level setting is mapped to the printer's value by
						// GetQRErrorCollection.
						parameter.Value = PrinterCommand.GetQRErrorCollection(barcode.QR_ErrorCollection);
						break;
					case MICRO_QR_CEL_SIZE:
						parameter.Value = barcode.QR_CellSize;
						break;
					case DATA_LENGTH:
						// Without a length command, the length is the byte count of the edited
						// data. With one, the XML command is sent in its place.
						if (string.IsNullOrEmpty(fieldLengthCommand))
						{
							parameter.Value = barcodeData.Length;
						}
						else
						{
							parameter.Value = binaryCommandTable.AddXml(fieldLengthCommand);
						}
						break;
					case FONT_DATA:
						// Without a value command, the raw bytes go into the binary table. With
						// one, the XML command replaces them.
						if (string.IsNullOrEmpty(fieldValueCommand))
						{
							parameter.Value = binaryCommandTable.AddBinary(barcodeData);
						}
						else
						{
							parameter.Value = binaryCommandTable.AddXml(fieldValueCommand);
						}
						break;
					default:
						// Any parameter name without a case here is rejected with code 50898.
						int errorCode = 50898;
						BuildStatus statusOut = new BuildStatus(errorCode, barcode, ErrorMessage.CommandBuildErrorBody);
						throw new CommandFormatException(statusOut);
				}
			}

			//  コマンド作成
			return commandFormat.FormatCommand();
		}
	}
}
