/*
 * Places one project internal file in <output>/<command data folder>/INTERNAL, keeping its path
 * relative to the project root. It also tells whether internal output is enabled for the device.
 * Only the directory name is stored at construction; the full path is rebuilt each time OutputFile
 * is read.
 */
namespace DalleTro.CommandBuilder
{
	/// <summary>中間ファイル出力情報クラス</summary>
	public class CommandOutputInternal
	{
		/// <summary>コマンドデバイス仕向け地名フォルダ名</summary>
		public const string TableGraphicCommandDirectoryName = "INTERNAL";


		private DalleTro.PrinterInfos.DeviceInfo mDeviceInfo;
		private DalleTro.Projects.ProjectInternal mProjectInternal;
		private string mOutputDirectory;
		private string mCommandDataDirectory;


		/// <summary>コンストラクタ</summary>
		/// <param name="projectInternal">中間ファイル情報</param>
		/// <param name="outputDirectory">出力先ディレクトリ</param>
		/// <param name="deviceInfo">プリンタ情報</param>
		public CommandOutputInternal(DalleTro.Projects.ProjectInternal projectInternal, string outputDirectory, DalleTro.PrinterInfos.DeviceInfo deviceInfo)
		{
			mProjectInternal = projectInternal;
			mOutputDirectory = outputDirectory;
			// Only the directory name is kept; it stays null when the device info carries no input
			// device info, a case IsEnabled treats as enabled.
			mCommandDataDirectory = deviceInfo.InputDeviceInfo != null ? deviceInfo.InputDeviceInfo.CommandDataDirectory : null;

			// Kept so that IsEnabled can read the input device info again later.
			mDeviceInfo = deviceInfo;
		}


		/// <summary>プロジェクトの中間ファイル情報を取得</summary>
		public DalleTro.Projects.ProjectInternal ProjectInternal
		{
			get { return mProjectInternal; }
		}

		/// <summary>出力先ファイルパス名を取得</summary>
		public string OutputFile
		{
			// For example, the relative path sub/a.bin, with the command data folder CMD and the
			// output directory out, gives out/CMD/INTERNAL/sub/a.bin.
			get { return GetOutputFile(mOutputDirectory, mCommandDataDirectory, mProjectInternal.RelativePathFromRoot); }
		}


		/// <summary>出力先ファイルパス名を取得</summary>
		/// <param name="outputDirectory">出力先ディレクトリ</param>
		/// <param name="commandDataDirectory">フォーマット版下のコマンドデータフォルダ</param>
		/// <param name="fileName">ファイル名<para>プロジェクトルートからの相対パスを指定する。</para></param>
		/// <returns>出力先ファイルパス名</returns>
		public static string GetOutputFile(string outputDirectory, string commandDataDirectory, string fileName)
		{
			string dir = GetTableGraphicOutputDirectory(outputDirectory, commandDataDirectory);
			string outputFile = System.IO.Path.Combine(dir, fileName);
			return outputFile;
		}

		/// <summary>グラフィック文字コマンドデータのディレクトリを取得する。</summary>
		/// <param name="outputDirectory">出力先ディレクトリ</param>
		/// <param name="commandDataDirectory">フォーマット版下のコマンドデータフォルダ</param>
		/// <returns>グラフィック文字コマンドデータのディレクトリ</returns>
		public static string GetTableGraphicOutputDirectory(string outputDirectory, string commandDataDirectory)
		{
			string commandDataDir = System.IO.Path.Combine(outputDirectory, commandDataDirectory);
			string dir = System.IO.Path.Combine(commandDataDir, TableGraphicCommandDirectoryName);
			return dir;
		}


		/// <summary>出力有効の場合true</summary>
		public bool IsEnabled
		{
			get
			{
				bool ret;
				// Without input device info, output is treated as enabled. Otherwise the format
				// info's MediaDisplaySupport flag decides.
				DalleTro.PrinterInfos.InputDeviceInfo inputDeviceInfo = mDeviceInfo.InputDeviceInfo;
				if (inputDeviceInfo == null)
					ret = true;
				else
					ret = inputDeviceInfo.FormatInfo.MediaDisplaySupport;
				return ret;
			}
		}
	}
}
