/*
 * Builds the printer command text that carries the input display options. The command format comes
 * from the base class. Each of its parameters is filled by name from a LayoutInputDisplayOption,
 * and the format then renders the command string. A missing format and an unrecognised parameter
 * name both raise CommandFormatException, with codes 41102 and 41198 respectively.
 */
namespace DalleTro.PrinterCommands
{
	using System.Data;

	using DalleTro.CommandBuilder;
	using DalleTro.Elements;
	using DalleTro.Language;

	/// <summary>
	/// 入力機器コマンド 表示オプション設定のコマンドを処理するクラスです。
	/// </summary>
	public class InputDeviceCommandDisplayOptionSettings : PrinterCommand
	{
		/// <summary>
		/// メディア画像の表示モードパラメータ名
		/// </summary>
		protected const string MEDIAIMAGE_DISPLAYFORMAT = "MEDIAIMAGEDISPLAYFORMAT";
		/// <summary>
		/// メディア動画の表示モードパラメータ名
		/// </summary>
		protected const string MEDIAMOVIE_DISPLAYFORMAT = "MEDIAMOVIEDISPLAYFORMAT";
		/// <summary>
		/// メディア動画の自動再生パラメータ名
		/// </summary>
		protected const string MEDIAMOVIE_AUTOPLAY = "MEDIAMOVIEAUTOPLAY";
		/// <summary>
		/// メディア動画の音声再生パラメータ名
		/// </summary>
		protected const string MEDIAMOVIE_PLAYSOUND = "MEDIAMOVIEPLAYSOUND";
		/// <summary>
		/// メディアWebの表示モードパラメータ名
		/// </summary>
		protected const string MEDIAWEB_DISPLAYFORMAT = "MEDIAWEBDISPLAYFORMAT";

		/// <summary>
		/// コンストラクタです。
		/// </summary>
		/// <param name="dataCommand">コマンドデータテーブル</param>
		public InputDeviceCommandDisplayOptionSettings(DataTable dataCommand) : base(dataCommand)
		{
		}

		/// <summary>
		/// 表示モードのコマンドを生成します。
		/// </summary>
		/// <param name="inputDisplayOption">表示モード情報。</param>
		/// <param name="fieldList">情報格納フィールドリスト</param>
		/// <param name="binaryCommandTable">バイナリコマンドテーブル</param>
		/// <returns>表示モードコマンド</returns>
		public string FormatCommand(LayoutInputDisplayOption inputDisplayOption, ExtendedFieldList fieldList, BinaryCommandTable binaryCommandTable)
		{
			PrinterCommandFormat commandFormat;
			int code;
			BuildStatus status;
			
			commandFormat = this.GetCommandFormat();

			if (commandFormat == null)
			{
				// The format must exist before any parameter can be filled, so this check comes
				// first.
				code = 41102;
				status = new BuildStatus(code, string.Empty, ErrorMessage.CommandBuildErrorExCommand);
				throw new CommandFormatException(status);
			}

			// Every parameter in the format must be one of the five names below; one unknown name
			// aborts the whole build, even if the others were already filled.
			foreach (PrinterCommandParameter parameter in commandFormat.Parameters)
			{
				switch (parameter.Name)
				{
					case MEDIAIMAGE_DISPLAYFORMAT:
						// Format values are sent as the enum's integer value, so renumbering
						// MediaDisplayFormats changes the command that is produced.
						parameter.Value = (int)inputDisplayOption.MediaImageDisplayFormat;
						break;
					case MEDIAMOVIE_DISPLAYFORMAT:
						parameter.Value = (int)inputDisplayOption.MediaMovieDisplayFormat;
						break;
					case MEDIAMOVIE_AUTOPLAY:
						// The flags are passed as bool, unlike the formats, and the command format
						// decides how they are written.
						parameter.Value = inputDisplayOption.MediaMovieAutoPlay;
						break;
					case MEDIAMOVIE_PLAYSOUND:
						parameter.Value = inputDisplayOption.MediaMoviePlaySound;
						break;
					case MEDIAWEB_DISPLAYFORMAT:
						parameter.Value = (int)inputDisplayOption.MediaWebDisplayFormat;
						break;
				
					default:
						// Reached when the format contains a parameter name that matches none of
						// the constants above; the comparison is exact and case-sensitive.
						code = 41198;
						status = new BuildStatus(code, string.Empty, ErrorMessage.CommandBuildErrorExCommand);
						throw new CommandFormatException(status);
				}
			}

			string command;

			command = commandFormat.FormatCommand();

			return command;
		}
	}
}
