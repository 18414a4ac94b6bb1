/*
 * Builds the printer command for a MaxiCode barcode. FormatCommand converts the barcode position
 * into command coordinates and fetches the edited data, for one page when a page number is given.
 * It checks that the symbol lies inside its section, then fills the format row for the requested
 * MaxiMode by parameter name. Data and length are either sent directly or replaced by
 * caller-supplied XML field commands. Edit errors and out-of-section placement throw
 * InvalidOperationException, while format problems throw CommandFormatException.
 */
namespace DalleTro.PrinterCommands
{
	using System;
	using System.Data;
	using System.Drawing;
	using System.Globalization;
	using DalleTro.CommandBuilder;
	using DalleTro.Edit;
	using DalleTro.Elements;
	using DalleTro.Files;
	using DalleTro.Language;

	/// <summary>
	/// Micropack Maxiコマンドのフォーマットを作成
	/// </summary>
	public class PrinterCommandMaxi : PrinterCommand
	{
		#region MAXIパラ

		/// <summary>Micropack MAXI　角度パラ</summary>
		protected const string ROTATE = "ROTATE";
		/// <summary>Micropack MAXI　垂直パラ</summary>
		protected const string VERTICAL = "VERTICAL";
		/// <summary>Micropack MAXI　水平パラ</summary>
		protected const string HORIZONTAL = "HORIZONTAL";
		/// <summary>Micropack MAXI　メッセージコード</summary>
		protected const string MAXI_SERVICE = "MAXISERVICE";
		/// <summary>Micropack MAXI　国名</summary>
		protected const string MAXI_STATE = "MAXISTATE";
		/// <summary>Micropack MAXI　郵便番号</summary>
		protected const string MAXI_POST = "MAXIPOST";
		/// <summary>Micropack MAXI　データ長パラ</summary>
		protected const string DATA_LENGTH = "DATALENGTH";
		/// <summary>Micropack MAXI　データパラ</summary>
		protected const string FONT_DATA = "FONTDATA";

		#endregion
		/// <summary>
		/// MAXIバーコードのモード
		/// </summary>
		public enum MaxiMode
		{
			/// <summary>数字のみ</summary>
			Numeric,
			/// <summary>英数</summary>
			AlphaNumeric,
			/// <summary>標準</summary>
			Standard,
			/// <summary>読み取り</summary>
			ReadOnly
		}
		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="dataCommand">コマンドフォーマットテーブル</param>
		public PrinterCommandMaxi(DataTable dataCommand)
			: base(dataCommand)
		{
		}

		/// <summary>
		/// MAXIコマンドを作成する
		/// </summary>
		/// <param name="barcode">バーコード</param>
		/// <param name="mode">MAXIモード</param>
		/// <param name="editMode">編集モード</param>
		/// <param name="page">データページ</param>
		/// <param name="fieldValueCommand">データコマンド</param>
		/// <param name="fieldLengthCommand">データ長変数コマンド</param>
		/// <param name="binaryCommandTable">バイナリテーブル</param>
		/// <returns>フォーマットしたコマンド</returns>
		/// <exception cref="ArgumentException">指定された条件によりコマンドが作成できない</exception>
		/// <exception cref="CommandFormatException">コマンドフォーマットでエラー</exception>
		public string FormatCommand(LayoutItemBarcode barcode, PrinterCommandMaxi.MaxiMode mode, LayoutItem.EditMode editMode, int page, string fieldValueCommand, string fieldLengthCommand, BinaryCommandTable binaryCommandTable)
		{
			//  パラの幅系の前処理配置
			LayoutSettings settings = barcode.Settings;
			// The rectangle's top-left corner is transformed by the item and then scaled by the
			// settings for the section and edit mode. The result gives the VERTICAL and HORIZONTAL
			// values.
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
			// An edit error aborts with the edit's own message before the range check or
			// formatting.
			if (currentEdit.Result == EditField.EditResultType.Error)
			{
				throw new InvalidOperationException(currentEdit.ErrorMessage);
			}
			byte[] barcodeData = currentEdit.Data;

			//  バーコードは範囲チェック
			int section = barcode.Section;
			// A negative section skips the range check entirely. Otherwise both axes must lie
			// inside, or the build fails with a message that says which axis is out.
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
			PrinterCommandFormat commandFormat = this.GetCommandFormat(mode);
			if (commandFormat == null)
			{
				// A MaxiMode with no matching row stops the build with code 50902.
				int errorCode = 50902;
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
						// The rotation is worked out from both the layout settings and the item's
						// own rotation.
						parameter.Value = PrinterCommand.GetRotation(settings, barcode.Rotation);
						break;
					case VERTICAL:
						parameter.Value = scaledLocation.Y;
						break;
					case HORIZONTAL:
						parameter.Value = scaledLocation.X;
						break;
					case MAXI_SERVICE:
						//2D MAXIの場合は選択されたサービスクラスを追加
						parameter.Value = barcode.MAXI_ServiceClass;
						break;
					case MAXI_STATE:
						parameter.Value = barcode.MAXI_CountryCode;
						break;
					case MAXI_POST:
						if (barcode.MAXI_Mode == MAXI_ModeTypes.Delivery_AlphaNumeric)
						{
							// Alphanumeric postcodes are forced to exactly six characters. For
							// example, "AB12" becomes "AB1200" and "ABCDEFGH" becomes "ABCDEF".
							parameter.Value = barcode.MAXI_PostCode.PadRight(6, '0').Substring(0, 6);
						}
						else
						{
							// Numeric postcodes are checked by parsing and passed on as entered,
							// keeping leading zeros: "00123" stays "00123". A non-numeric or empty
							// code throws FormatException here.
							int intPost = int.Parse(barcode.MAXI_PostCode, CultureInfo.InvariantCulture);
							parameter.Value = barcode.MAXI_PostCode;
						}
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
						// Without a value command, the raw edited bytes go into the binary table.
						// With one, the XML command replaces them, and DATALENGTH makes the same
						// choice separately.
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
						// Any parameter name without a case here is rejected with code 50998.
						int errorCode = 50998;
						BuildStatus statusOut = new BuildStatus(errorCode, barcode, ErrorMessage.CommandBuildErrorBody);
						throw new CommandFormatException(statusOut);
				}
			}

			//  コマンド作成
			return commandFormat.FormatCommand();
		}

		/// <summary>
		/// 設定されたモードのMicropackコマンドを取得する
		/// </summary>
		/// <param name="mode">モード</param>
		/// <returns>対象のMicropackコマンド</returns>
		protected PrinterCommandFormat GetCommandFormat(PrinterCommandMaxi.MaxiMode mode)
		{
			PrinterCommandFormat commandFormat;
			string modeCriteria = "Mode = '{0}'"; 
			// The enum is formatted by its member name, which produces a filter such as "Mode =
			// 'Standard'". The first matching row is used.
			string dataCriteria = string.Format(CultureInfo.InvariantCulture, modeCriteria, mode);
			DataRow[] dataRowList = mCommand.Select(dataCriteria);
			if (dataRowList.Length > 0)
			{
				commandFormat = PrinterCommand.GetCommandFormat(dataRowList[0]);
			}
			else
			{
				commandFormat = null;
			}

			return commandFormat;
		}
	}
}
