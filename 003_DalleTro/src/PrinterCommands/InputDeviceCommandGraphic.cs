/*
 * Builds the printer command text that defines an image field on an input device. FormatCommand
 * first asks GetCommandFormat for the format row that matches the requested GraphicMode. It then
 * walks that format's parameters in order and fills each one by name from the layout graphic, the
 * field list and the printer's graphic limits. The display name is registered in the shared
 * BinaryCommandTable, and the current bitmap is sent as a hex string. If no format row exists, or
 * the format holds a parameter name this class does not know, the build stops with a
 * CommandFormatException.
 */
namespace DalleTro.PrinterCommands
{
	using DalleTro.CommandBuilder;
	using DalleTro.Edit;
	using DalleTro.Elements;
	using DalleTro.Files;
	using DalleTro.Language;
	using DalleTro.PrinterInfos;
	using System.Data;
	using System.Drawing;
	using System.Drawing.Imaging;
	using System.Globalization;
	using System.IO;
	using System.Text;

	/// <summary>
	/// 入力機器画像シーケンスコマンドのフォーマットを作成
	/// </summary>
	public class InputDeviceCommandGraphic : PrinterCommand
	{
		#region 画像パラ

		/// <summary>入力機器画像　ＦｉｅｌｄＮｏ</summary>
		private const string FIELD_NO_GRAPHIC = "FIELDNO";
		/// <summary>入力機器画像　２値化方式</summary>
		private const string BINARIZATION_METHOD_GRAPHIC = "BINARIZATIONMETHOD";
		/// <summary>入力機器画像　幅</summary>
		private const string WIDTH_GRAPHIC = "WIDTH";
		/// <summary>入力機器画像　高さ</summary>
		private const string HEIGHT_GRAPHIC = "HEIGHT";
		/// <summary>入力機器画像　縦横比ロック状態</summary>
		private const string LOCK_ASPECT_RATIO = "LOCKASPECTRATIO";
		/// <summary>入力機器画像　横方向のフィルイン位置</summary>
		private const string HORIZONTAL_ALIGNMENT = "HORIZONTALALIGNMENT";
		/// <summary>入力機器画像　縦方向のフィルイン位置</summary>
		private const string VERTICAL_ALIGNMENT = "VERTICALALIGNMENT";
		/// <summary>入力機器画像　横ズーム</summary>
		private const string HORIZONTAL_ZOOM_GRAPHIC = "HORIZONTALZOOM";
		/// <summary>入力機器画像　縦ズーム</summary>
		private const string VERTICAL_ZOOM_GRAPHIC = "VERTICALZOOM";
		/// <summary>入力機器画像　最大幅</summary>
		private const string MAX_WIDTH = "MAXWIDTH";
		/// <summary>入力機器画像　最大高</summary>
		private const string MAX_HEIGHT = "MAXHEIGHT";
		/// <summary>入力機器画像　項目名</summary>
		private const string FIELD_NAME_GRAPHIC = "FIELDNAME";
		/// <summary>入力機器画像　初期データ</summary>
		private const string DEFAULT_DATA_GRAPHIC = "DEFAULTDATA";

		#endregion
		/// <summary>
		/// 入力機器画像のモード
		/// </summary>
		public enum GraphicMode
		{
			/// <summary>固定</summary>
			FixedSize,
			/// <summary>可変</summary>
			VariableSize
		}

		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="dataCommand">コマンドフォーマットテーブル</param>
		public InputDeviceCommandGraphic(DataTable dataCommand)
			: base(dataCommand)
		{
		}

		/// <summary>
		/// 入力機器画像コマンドを生成する
		/// </summary>
		/// <param name="graphic">レイアウトアイテム</param>
		/// <param name="mode">入力機器画像のモード</param>
		/// <param name="fieldList">入力機器使用情報</param>
		/// <param name="binaryCommandTable">バイナリコマンド</param>
		/// <returns>フォーマットしたコマンド</returns>
		/// <exception cref="CommandFormatException">コマンドフォーマットでエラー</exception>
		public string FormatCommand
			(LayoutItemGraphic graphic,
			InputDeviceCommandGraphic.GraphicMode mode,
			ExtendedFieldList fieldList,
			BinaryCommandTable binaryCommandTable)
		{
			//  設定を取得する
			PrinterInfo printerInfo = graphic.PrinterInfo;

			//  コマンドフォーマット配置
			PrinterCommandFormat commandFormat = GetCommandFormat(mode);
			// A mode with no matching row in the command table cannot be formatted, so the build
			// stops here with code 41302 before any parameter is touched.
			if (commandFormat == null)
			{
				int errorCode = 41302;
				BuildStatus statusOut = new BuildStatus(errorCode,
					graphic,
					ErrorMessage.CommandBuildErrorExCommand);
				throw new CommandFormatException(statusOut);
			}

			//  展開
			foreach (PrinterCommandParameter parameter in commandFormat.Parameters)
			{
				// Only the parameters listed in the chosen format are filled, so a mode whose
				// format leaves out a name never evaluates that case.
				switch (parameter.Name)
				{
					case FIELD_NO_GRAPHIC:
						parameter.Value = fieldList.FieldNo;
						break;
					case BINARIZATION_METHOD_GRAPHIC:
						parameter.Value = (int)graphic.BinarizationMethod;
						break;
					case WIDTH_GRAPHIC:
						parameter.Value = graphic.WidthDot;
						break;
					case HEIGHT_GRAPHIC:
						parameter.Value = graphic.HeightDot;
						break;
					case LOCK_ASPECT_RATIO:
						// The printer takes the aspect-ratio lock as a number rather than a bool:
						// 1 when locked, 0 otherwise.
						if (graphic.LockAspectRatio)
						{
							parameter.Value = 1;
						}
						else
						{
							parameter.Value = 0;
						}
						break;
					case HORIZONTAL_ALIGNMENT:
						parameter.Value = (int)graphic.HorizontalAlignment;
						break;
					case VERTICAL_ALIGNMENT:
						parameter.Value = (int)graphic.VerticalAlignment;
						break;
					case HORIZONTAL_ZOOM_GRAPHIC:
						parameter.Value = graphic.HorizontalZoom;
						break;
					case VERTICAL_ZOOM_GRAPHIC:
						parameter.Value = graphic.VerticalZoom;
						break;
					case MAX_WIDTH:
						// The printer's maximum width is divided by the zoom taken as a fraction,
						// then truncated. For example, WidthMax 800 at HorizontalZoom 200 gives
						// 800 / 2.0 = 400.
						parameter.Value = (int)(printerInfo.GraphicInfo.WidthMax / (graphic.HorizontalZoom * 0.01));
						break;
					case MAX_HEIGHT:
						// This works the same way as MAXWIDTH but uses HeightMax and VerticalZoom.
						// For example, HeightMax 600 at 150 gives (int)(600 / 1.5) = 400.
						parameter.Value = (int)(printerInfo.GraphicInfo.HeightMax / (graphic.VerticalZoom * 0.01));
						break;
					case FIELD_NAME_GRAPHIC:
						// The parameter receives what AddString returns, not the display name
						// itself, so the name text reaches the output through the binary table.
						parameter.Value = binaryCommandTable.AddString(graphic.DisplayName);
						break;
					case DEFAULT_DATA_GRAPHIC:

						Bitmap bitmapIn = graphic.CurrentGraphic;
						// When no bitmap is loaded, the default data is an empty string rather
						// than an error.
						if (bitmapIn == null)
						{
							parameter.Value = string.Empty;
							break;
						}

						StringBuilder defaultData = new StringBuilder();
						using (MemoryStream memory = new MemoryStream())
						{
							// The image is re-encoded as BMP whatever its source format. Save
							// leaves the stream position at the end, so the Seek back to the start
							// is what lets the following reads see any bytes at all.
							bitmapIn.Save(memory, ImageFormat.Bmp);
							memory.Seek(0, SeekOrigin.Begin);
							byte[] buffer = new byte[8192];
							// The stream is read in 8192-byte chunks until Read returns 0, so
							// images of any size are consumed fully.
							int resultRead = memory.Read(buffer, 0, buffer.Length);
							while (resultRead > 0)
							{
								for (int index = 0; index < resultRead; index++)
								{
									// Each byte becomes two uppercase hex digits, so the text is
									// twice as long as the BMP. For example, byte 0x0A becomes
									// "0A".
									string value = buffer[index].ToString("X2");
									defaultData.Append(value);
								}
								resultRead = memory.Read(buffer, 0, buffer.Length);
							}
						}

						parameter.Value = defaultData.ToString();
						break;
					default:
						// Any parameter name the format holds but this switch does not handle is
						// rejected with code 41398, so new names in the command table need a
						// matching case here.
						int errorCode = 41398;
						BuildStatus statusOut = new BuildStatus(errorCode, graphic, ErrorMessage.CommandBuildErrorExCommand);
						throw new CommandFormatException(statusOut);
				}
			}

			//  コマンド作成
			return commandFormat.FormatCommand();
		}

		/// <summary>
		/// 設定されたモードの入力機器画像コマンドを取得する
		/// </summary>
		/// <param name="mode">モード</param>
		/// <returns>対象の入力機器画像コマンド</returns>
		protected PrinterCommandFormat GetCommandFormat(InputDeviceCommandGraphic.GraphicMode mode)
		{
			PrinterCommandFormat commandFormat;
			string modeCriteria = "GraphicMode = '{0}'";
			// The enum is formatted by its member name, which produces a filter such as
			// "GraphicMode = 'FixedSize'".
			string dataCriteria = string.Format(CultureInfo.InvariantCulture, modeCriteria, mode);
			DataRow[] dataRowList = mCommand.Select(dataCriteria);
			if (dataRowList.Length > 0)
			{
				// If several rows match, only the first one is used.
				commandFormat = PrinterCommand.GetCommandFormat(dataRowList[0]);
			}
			else
			{
				// Null tells FormatCommand that this mode has no format, which it turns into error
				// 41302.
				commandFormat = null;
			}

			return commandFormat;
		}
 	}
}
