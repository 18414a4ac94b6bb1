/*
 * Sets up and runs the application: it shows a splash screen, carries user settings and shared
 * data files over from the closest earlier version folder, picks a UI language, and copies
 * settings into the library configuration. It then loads the printer and font definitions, checks
 * the licence, copies missing shared files and can ask for the startup password before opening the
 * main frame. CurrencySymbol and StartUpPassword paths must be set before UpgradeConfig runs,
 * because it reads both. InitializeLibraryConfiguration must run before DeviceInfo.Load, which
 * reads the edition from LibraryConfiguration. Any exception is shown in a message box and the
 * splash is hidden, and settings are saved only after a normal exit of the main frame.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Windows.Forms;
using DalleTro;
using DalleTro.Elements;
using DalleTro.PrinterInfos;
using DalleTro.Projects;
using DalleTro.Transfer.ProFiles;
using SylaRio.Properties;
using System.ComponentModel;

namespace SylaRio
{
	#region Program クラス
	/// <summary>
	/// SylaRio.exe のエントリ ポイントを提供します。
	/// </summary>
	static class Program
	{
		#region Main - main エントリポイント
		/// <summary>
		/// アプリケーションのメイン エントリポイントです。
		/// </summary>
		[STAThread]
		static void Main(string[] args)
		{
			// Every exception thrown during startup or while the main frame runs ends in one of
			// the two catch blocks below, so Settings.Default.Save is skipped in that case.
			try
			{
				Application.EnableVisualStyles();
				Application.SetCompatibleTextRenderingDefault(false);

				// 起動画像ファイルのパス
				string executablePath = Path.GetDirectoryName(Application.ExecutablePath);
				// A splash image file next to the executable is used when present; otherwise the
				// splash is built from the VersionDialog type.
				string imageFilePath = Path.Combine(executablePath, Settings.Default.SplashImageFileName);
				if (File.Exists(imageFilePath))
				{
					SplashScreen.ShowSplash(imageFilePath);
				}
				else
				{
					SplashScreen.ShowSplash(typeof(VersionDialog));
				}

				// 通貨記号格納パス
				CurrencySymbol.FilePath = Path.Combine(Application.CommonAppDataPath, CurrencySymbol.RelativeFilePath);
				// 起動パスワード格納パス
				StartUpPassword.FilePath = Path.Combine(Application.CommonAppDataPath, StartUpPassword.RelativeFilePath);
				
				// 基本設定値
				Properties.Settings settings = Properties.Settings.Default;

				// 以前の設定値
				decimal taxRate = settings.TaxRate;

				#region 設定値チェック
				// Must follow the CurrencySymbol and StartUpPassword path assignments and the read
				// of TaxRate above, since it may call settings.Upgrade and replace the stored
				// values; the result is true only when an earlier version folder was found.
				bool upgradeConfig = UpgradeConfig();

				// 言語の優先順位
				// UICulture は別途設定している

				//  1.各ユーザー設定
				string culture = settings.Culture;
				// A null setting is treated like an empty one, so the fallback below and the
				// folder check both see a string.
				if (culture == null) culture = string.Empty;

				//  2.インストール言語
				if (string.IsNullOrEmpty(culture))
				{
					// Can return null when no resource folder matches; the culture then stays
					// empty and the next check asks the user to choose.
					CultureInfo defaultCulture = GetDefaultUICulture();
					if (defaultCulture != null)
					{
						settings.Culture = defaultCulture.Name;
						culture = defaultCulture.Name;
					}
				}

				// 言語リソースがなければ、リソースがある言語のいずれかを選択する
				string cultureDirectoryPath = Path.Combine(Application.StartupPath, culture);
				// The empty test comes first so that StartupPath itself is never taken as a
				// language folder; if no language folder has files, startup stops with an error.
				if (string.IsNullOrEmpty(culture) || (Directory.Exists(cultureDirectoryPath) == false))
				{
					List<CultureInfo> cultures = GetAvailableCultures(true);
					if (cultures.Count > 0)
					{
						SplashScreen.ShowToolSettingsDialog(ToolSettingsDialog.RestrictionTypes.Language);

						// The dialog is expected to store the user's choice in settings.Culture,
						// which is read back here.
						culture = settings.Culture;
					}
					else
					{
						throw new ArgumentException(Language.ErrorMessage.NoAvailableLanguage);
					}
				}

				// UI カルチャ
				System.Threading.Thread.CurrentThread.CurrentUICulture = new CultureInfo(culture, false);

				// NotSet is replaced with millimetres before the library configuration copies the
				// unit.
				if (settings.UnitOfLength == MeasureTypes.NotSet) settings.UnitOfLength = MeasureTypes.Mm;

				InitializeLibraryConfiguration(settings);
				#endregion

				// 既定のペーパー設定
				LayoutSheet.DefaultDomainBorderColor = settings.DomainBorderColor;
				LayoutSheet.DefaultInvalidAreaColor = settings.InvalidAreaColor;

				#region 印刷定義ファイル
				// 国内・国外向けのどちらも未選択のときは、OS の言語が日本語なら国内向け、それ以外なら国外向けを使用する
				if (settings.JapanesePrinter == false && settings.InternationalPrinter == false)
				{
					// Only the OS install language decides this default; the user's chosen UI
					// culture plays no part.
					if (CultureInfo.InstalledUICulture.TwoLetterISOLanguageName == "ja")
					{
						settings.JapanesePrinter = true;
					}
					else
					{
						settings.InternationalPrinter = true;
					}
				}

				string deviceDirectory = Path.Combine(Application.StartupPath, @"PrinterFiles");
				string deviceFilePath = Path.Combine(deviceDirectory, @"PrinterList.xml");
				// Reads the edition that InitializeLibraryConfiguration has just set, so the two
				// calls cannot be swapped.
				DeviceInfo.Load(deviceFilePath, LibraryConfiguration.Default.Edition, settings.AllPrinter);
				#endregion

				// システム フォント一覧取得
				if (DeviceInfo.IsAvailableFontEmbeddingOfEnabledDevices && settings.UseWindowsFont)
				{
					// システム フォント一覧が必要となったときに、再度処理が呼ばれないように先に呼び出す
					DalleTro.FontInfo.SystemFontInfo.Prepare();
				}

				// ライセンス
				bool run = CheckLicense();

				// When the licence check fails, Main returns without opening the main frame or
				// saving settings.
				if (run)
				{
					// 起動後、プロジェクトフォーム作成前に税込価格算出を表示する
					if (upgradeConfig && DeviceInfo.IsAvailablePriceCalculationOfEnabledDevices)
					{
						// Puts back the tax rate read before UpgradeConfig, so the dialog opens
						// with the value from before the upgrade.
						settings.TaxRate = taxRate;
						SplashScreen.ShowToolSettingsDialog(ToolSettingsDialog.RestrictionTypes.TaxRate);
					}

					// プリンタ内蔵フォント
					string fontDirectory = Path.Combine(Application.StartupPath, @"Fonts");
					PrinterFontCollection.Load(fontDirectory);

					// 通貨記号ファイルがないときはコピーする
					// 起動後に環境が変わって必要になるかもしれない
					string destPath = CurrencySymbol.FilePath;
					string srcPath = Path.Combine(Application.StartupPath, CurrencySymbol.RelativeFilePath);
					// Copies only when the bundled source exists and the shared copy is missing;
					// an existing shared file is left as it is.
					if (File.Exists(srcPath) && File.Exists(destPath) == false)
					{
						CurrencySymbol.CopyAllFiles(srcPath, destPath);
					}

					// 起動パスワードファイルがないときはコピーする
					destPath = DalleTro.Elements.StartUpPassword.FilePath;
					srcPath = Path.Combine(Application.StartupPath, DalleTro.Elements.StartUpPassword.RelativeFilePath);
					if (File.Exists(srcPath) && File.Exists(destPath) == false)
					{
						string directoryPath = Path.GetDirectoryName(destPath);
						if (Directory.Exists(directoryPath) == false) Directory.CreateDirectory(directoryPath);

						// The overwrite flag is false, matching the existence check just above.
						File.Copy(srcPath, destPath, false);
					}

					// データ転送用プログラムファイルがないときはコピーする
					destPath = Path.Combine(Application.CommonAppDataPath, DalleTro.Transfer.ProFiles.TransferProFile.RelativeFilePath);
					srcPath = Path.Combine(Application.StartupPath, DalleTro.Transfer.ProFiles.TransferProFile.RelativeFilePath);
					if (File.Exists(srcPath) && File.Exists(destPath) == false)
					{
						string directoryPath = Path.GetDirectoryName(destPath);
						if (Directory.Exists(directoryPath) == false) Directory.CreateDirectory(directoryPath);

						File.Copy(srcPath, destPath, false);
					}

					// 起動パスワード認証
					bool useStartUpPassword = DalleTro.Elements.StartUpPassword.IsUseStartUpPassword;
					if (useStartUpPassword)
					{
						// Any result other than OK ends startup here, before the main frame is
						// created.
						DialogResult result = SplashScreen.ShowAdministratorPassword_ValidateDialog();
						if (result != DialogResult.OK)
						{
							return;
						}
					}

					// 起動中の画面は明示的に退避しないと最前面に残ることがあるため
					Application.Idle += new EventHandler(Application_Idle);
					// モーダルダイアログが表示されたとき
					Application.EnterThreadModal += new EventHandler(Application_EnterThreadModal);

					// Blocks until the main frame closes.
					Application.Run(new MdiMainFrame(args));

					// アプリケーションの設定を保存する
					Settings.Default.Save();
				}
			}
			catch (NotSupportedFileTypeException ex)
			{
				SplashScreen.ShowMessageBox(ex.Message, Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Information);
				SplashScreen.HideSplash();
			}
			catch (Exception ex)
			{
				SplashScreen.ShowMessageBox(ex.Message, Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Stop);
				SplashScreen.HideSplash();
			}
		}

		/// <summary>
		/// Runs on the first idle moment after the message loop starts and unhooks both handlers,
		/// so the splash is hidden once, whichever of the two events comes first.
		/// </summary>
		private static void Application_Idle(object sender, EventArgs e)
		{
			Application.Idle -= new EventHandler(Application_Idle);
			Application.EnterThreadModal -= new EventHandler(Application_EnterThreadModal);
			HideSplashScreen();
		}

		/// <summary>
		/// Hides the splash as soon as a modal dialog opens, so the dialog is not hidden behind it,
		/// and unhooks both handlers like Application_Idle.
		/// </summary>
		private static void Application_EnterThreadModal(object sender, EventArgs e)
		{
			Application.Idle -= new EventHandler(Application_Idle);
			Application.EnterThreadModal -= new EventHandler(Application_EnterThreadModal);
			HideSplashScreen();
		}
		#endregion

		#region Settings_PropertyChanged - アプリケーションの設定値が変更されたときに発生します。
		/// <summary>
		/// Copies only UnitOfLength and PrinterFontUnit into the library configuration; changes to
		/// any other setting are ignored.
		/// </summary>
		private static void Settings_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			try
			{
				if (e.PropertyName == "UnitOfLength")
				{
					LibraryConfiguration.Default.UnitOfLength = Settings.Default.UnitOfLength;
				}

				if (e.PropertyName == "PrinterFontUnit")
				{
					LibraryConfiguration.Default.PrinterFontUnit = Settings.Default.PrinterFontUnit;
				}
			}
			catch (Exception ex)
			{
				System.Windows.Forms.MessageBox.Show(ex.Message, Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Stop);
			}
		}
		#endregion

		#region InitializeLibraryConfiguration - ライブラリ構成を初期化します。
		/// <summary>
		/// ライブラリ構成を初期化します。
		/// </summary>
		/// <param name="settings">アプリケーションの設定</param>
		public static void InitializeLibraryConfiguration(Properties.Settings settings)
		{
			// ライブラリ構成
			LibraryConfiguration libraryConfiguration = LibraryConfiguration.Default;
			// Each setting is converted with Settings.ConvertToLibraryType before it is stored in
			// the shared library configuration.
			libraryConfiguration.ToolType = Properties.Settings.ConvertToLibraryType(settings.ToolType);
			libraryConfiguration.Edition = Properties.Settings.ConvertToLibraryType(settings.Edition);
			libraryConfiguration.ApplicationTitle = settings.ApplicationTitle;

			libraryConfiguration.HelpInfoFileName = settings.HelpInfoFileName;
			libraryConfiguration.SampleInfoFileName = @"Samples\SampleInfo.xml";

			libraryConfiguration.EmbeddingFontLicenseCheck = settings.EmbeddingFontLicenseCheck;

			libraryConfiguration.UnitOfLength = settings.UnitOfLength;
			libraryConfiguration.PrinterFontUnit = settings.PrinterFontUnit;
			// From here on, the handler keeps the library's unit settings in step with later
			// changes to these two settings.
			settings.PropertyChanged += Settings_PropertyChanged;

		}
		#endregion

		#region GetDefaultUICulture - 用いる言語を判定する
		/// <summary>
		/// 用いる言語を判定します。
		/// </summary>
		/// <returns>インストール言語</returns>
		public static CultureInfo GetDefaultUICulture()
		{
			//  1.用いるべき言語を判定する

			// 既定の言語
			CultureInfo defaultUICulture = null;

			// OS の言語
			CultureInfo installedUICulture = CultureInfo.InstalledUICulture;

			// 用意されている言語
			List<CultureInfo> availableCultures = GetAvailableCultures(true);

			//  OS の言語に対応する言語があれば、OS の言語を用いる
			if (defaultUICulture == null && availableCultures.Contains(installedUICulture))
			{
				// Tries candidates in order: the OS UI culture, then its parent, then English,
				// then the InstalledCulture setting, and stops at the first one that has a
				// resource folder. Example: with OS culture ja-JP and folders "ja" and "en", ja-JP
				// is absent but its parent "ja" is present, so "ja" is returned.
				defaultUICulture = installedUICulture;
			}

			//  OS の言語の親言語に対応する言語があれば、親言語を用いる。
			if (defaultUICulture == null)
			{
				CultureInfo localeCulture = installedUICulture.Parent;
				if (availableCultures.Contains(localeCulture))
				{
					defaultUICulture = localeCulture;
				}
			}

			//  英語に対応する言語があれば、英語を用いる。
			if (defaultUICulture == null)
			{
				CultureInfo englishCulture = new CultureInfo("en");
				if (availableCultures.Contains(englishCulture))
				{
					defaultUICulture = englishCulture;
				}
			}

			//  以上のいずれもなく、開発元の言語があれば、開発元の言語を用いる。
			if (defaultUICulture == null)
			{
				// Reached only when none of the earlier candidates matched; if this one has no
				// folder either, the method returns null.
				CultureInfo homeCulture = new CultureInfo(Properties.Settings.Default.InstalledCulture);
				if (availableCultures.Contains(homeCulture))
				{
					defaultUICulture = homeCulture;
				}
			}

			return defaultUICulture;
		}
		#endregion

		#region GetAvailableCultures - 使用可能な言語を取得します。
		/// <summary>
		/// 使用可能な言語を取得します。
		/// </summary>
		/// <param name="checkEmpty">言語フォルダが空のときに除外する場合は true を指定します。</param>
		/// <returns>使用可能な言語</returns>
		public static List<CultureInfo> GetAvailableCultures(bool checkEmpty)
		{
			// Treats every subfolder of the startup folder as a possible language folder.
			List<CultureInfo> availableCultures = new List<CultureInfo>();

			DirectoryInfo directory = new DirectoryInfo(Application.StartupPath);
			DirectoryInfo[] directories = directory.GetDirectories();
			foreach (DirectoryInfo childDirectory in directories)
			{
				// A folder name that the CultureInfo constructor rejects throws, and the empty
				// catch skips that folder.
				try
				{
					// 任意の言語フォルダをチェックする
					CultureInfo cultureInfo = new CultureInfo(childDirectory.Name);

					// 空の言語フォルダは除外する
					bool ready;
					if (checkEmpty)
					{
						// Only files directly in the folder are counted, so a folder that holds
						// only subfolders counts as empty.
						FileInfo[] files = childDirectory.GetFiles();
						ready = files.Length > 0;
					}
					else
					{
						ready = true;
					}

					if (ready)
					{
						availableCultures.Add(cultureInfo);
					}
				}
				catch
				{
				}
			}
			return availableCultures;
		}
		#endregion

		#region UpgradeConfig - ユーザ設定ファイルの旧バージョンを廃棄する
		/// <summary>
		/// ユーザ設定ファイルの旧バージョンを廃棄します。
		/// </summary>
		private static bool UpgradeConfig()
		{
			// Becomes true only when an earlier version folder holding the dock configuration is
			// found; the whole method swallows its own exceptions.
			bool upgraded = false;
			try
			{
				Properties.Settings settings = Properties.Settings.Default;

				// 起動(UIカルチャ未確定)前にバージョンアップの判定を行う
				// どちらも Application.StartupPath を返してくれないので自力で計算する
				// LocalUserAppDataPath はバージョン付きだが、CommonAppDataPath はバージョン付きではないので注意
				// LocalUserAppDataPath: C:\Documents and Settings\user\Local Settings\Application Data\[会社名]\[アプリケーション名]\[Version]
				// CommonAppDataPath:   C:\Documents and Settings\All Users\Application Data\[会社名]\[アプリケーション名]
				if (settings.StartupFirst)
				{
					// Runs only while StartupFirst is set, and the flag is cleared right away, so
					// this upgrade block runs once per user settings file.
					settings.Upgrade();

					// 次回以降はここに入らないようにしておく
					settings.StartupFirst = false;

					Version currentVersion = new Version(Application.ProductVersion);

					// 以前の保存場所
					try
					{
						// ユーザ設定ファイルへのパス
						// 環境によって異なるかも知れないので、厳重に try で囲む
						string configPath = MdiMainFrame.DockConfigFileName;

						// ユーザ設定ファイルがある Software フォルダ
						string sectionPath = Path.GetDirectoryName(configPath);

						// 製品ID フォルダ
						sectionPath = Path.GetDirectoryName(sectionPath);

						// 製品ID フォルダの直下のバージョン フォルダを順番に見に行き
						// 現在のバージョンより下位で最も高いバージョンのフォルダを返す
						string lastVersionPath = GetLastVersionDirectory(sectionPath, currentVersion);
						// Without an earlier version folder, no dock configuration is copied and
						// no window names are rewritten.
						if (string.IsNullOrEmpty(lastVersionPath) == false)
						{
							upgraded = true;

							string fileName = Path.GetFileName(configPath);
							string versionUpgradedPath = Path.Combine(lastVersionPath, fileName);
							// The copy is done without overwrite, so an existing file at
							// configPath throws here and the inner catch also skips the renaming
							// below.
							if ((versionUpgradedPath != configPath) && File.Exists(versionUpgradedPath))
							{
								// 新しい場所にディレクトリがなければ作成する
								string directoryPath = Path.GetDirectoryName(configPath);
								if (Directory.Exists(directoryPath) == false)
								{
									Directory.CreateDirectory(directoryPath);
								}
								File.Copy(versionUpgradedPath, configPath);
							}

							// リネームした画面の設定の互換性保持のため

							// ファイルの内容を全て読み込む
							string configText = File.ReadAllText(configPath, System.Text.Encoding.Unicode);
							// Window type names written by older versions are rewritten to the
							// current ones, and the file is read and written as UTF-16 in both
							// steps.
							configText = configText.Replace("frmProjectWindow", "ProjectWindow");
							configText = configText.Replace("frmPropertyWindow", "PropertyWindow");
							configText = configText.Replace("frmPropertyDataWindow", "PropertyDataWindow");
							File.WriteAllText(configPath, configText, System.Text.Encoding.Unicode);
						}
					}
					catch
					{
					}

					// 通貨記号ファイル
					string destPath = CurrencySymbol.FilePath;
					// Strips the relative part from the full path to get the shared data root,
					// trims a trailing separator, and then takes the parent folder to search for
					// version folders. Example: a path X\Y\rel gives X\Y\, then X\Y, then X.
					string commonAppDataPath = destPath.Remove(destPath.Length - CurrencySymbol.RelativeFilePath.Length);
					string directorySeparatorChar = System.IO.Path.DirectorySeparatorChar.ToString(
						System.Globalization.CultureInfo.InvariantCulture);
					bool endsWithDirectorySeparatorChar = commonAppDataPath.EndsWith(
						directorySeparatorChar, System.StringComparison.Ordinal);
					if (endsWithDirectorySeparatorChar)
					{
						commonAppDataPath = commonAppDataPath.Remove(commonAppDataPath.Length - directorySeparatorChar.Length);
					}
					commonAppDataPath = Path.GetDirectoryName(commonAppDataPath);
					// May be null, and each of the three inheritance steps below checks for that
					// before copying.
					string lastVersionCommonAppDataPath = GetLastVersionDirectory(commonAppDataPath, currentVersion);

					try
					{
						// 以前のバージョンからの継承
						// 以前のバージョン内検索により最も高いバージョンを使用する
						if (string.IsNullOrEmpty(lastVersionCommonAppDataPath) == false)
						{
							string srcPath = System.IO.Path.Combine(lastVersionCommonAppDataPath, CurrencySymbol.RelativeFilePath);
							if ((srcPath != destPath) && File.Exists(srcPath))
							{
								CurrencySymbol.CopyAllFiles(srcPath, destPath);
							}
						}

						// 本バージョンのパスで更新
						string workSrcPath = System.IO.Path.Combine(Application.StartupPath, CurrencySymbol.RelativeFilePath);
						if (File.Exists(workSrcPath) && File.Exists(destPath))
						{
							// Runs even when nothing was inherited, as long as both the bundled
							// file and the shared file exist.
							CurrencySymbol.Upgrade(workSrcPath, destPath);
						}
					}
					catch
					{
					}

					// 起動パスワード
					string startUpPasswordFilePath = StartUpPassword.FilePath;

					// 以前のバージョンからの継承
					// 以前のバージョン内検索により最も高いバージョンを使用する
					if (string.IsNullOrEmpty(lastVersionCommonAppDataPath) == false)
					{
						string srcPath = System.IO.Path.Combine(lastVersionCommonAppDataPath, StartUpPassword.RelativeFilePath);
						if ((srcPath != startUpPasswordFilePath) && File.Exists(srcPath))
						{
							string directoryPath = Path.GetDirectoryName(startUpPasswordFilePath);
							if (Directory.Exists(directoryPath) == false) Directory.CreateDirectory(directoryPath);

							// Unlike the copies in Main, this one overwrites, so the value from
							// the previous version replaces any file that is already there.
							File.Copy(srcPath, startUpPasswordFilePath, true);
						}
					}

					// データ転送用プログラム
					string transferProFilePath = Path.Combine(Application.CommonAppDataPath, TransferProFile.RelativeFilePath);

					// 以前のバージョンからの継承
					// 以前のバージョン内検索により最も高いバージョンを使用する
					if (string.IsNullOrEmpty(lastVersionCommonAppDataPath) == false)
					{
						string srcPath = System.IO.Path.Combine(lastVersionCommonAppDataPath, TransferProFile.RelativeFilePath);
						if ((srcPath != transferProFilePath) && File.Exists(srcPath))
						{
							string directoryPath = Path.GetDirectoryName(transferProFilePath);
							if (Directory.Exists(directoryPath) == false) Directory.CreateDirectory(directoryPath);

							// Also overwrites the existing shared file with the one from the
							// earlier version.
							File.Copy(srcPath, transferProFilePath, true);
						}
					}
				}
			}
			catch
			{
			}

			return upgraded;
		}

		/// <summary>
		/// Returns the highest version folder directly under rootPath that is strictly below
		/// currentVersion, or null when there is none. Example: with folders 1.0, 1.2 and 2.0 and
		/// current 1.5, the result is rootPath\1.2.
		/// </summary>
		private static string GetLastVersionDirectory(string rootPath, Version currentVersion)
		{
			// 下位バージョン検索
			Version hiddenVersion = null;
			foreach (string directoryNames in Directory.GetDirectories(rootPath))
			{
				try
				{
					// Folder names that are not version strings throw and are skipped by the empty
					// catch.
					Version directoryVersion = new Version(System.IO.Path.GetFileName(directoryNames));

					// 数が大きいほど新しいバージョンであって、今走っているフォルダより下位バージョンのときだけ選択する
					if (directoryVersion < currentVersion)
					{
						if (hiddenVersion == null)
						{
							hiddenVersion = directoryVersion;
						}
						else
						{
							if (directoryVersion > hiddenVersion)
							{
								hiddenVersion = directoryVersion;
							}
						}
					}
				}
				catch
				{
				}
			}

			string result;
			if (hiddenVersion == null)
			{
				result = null;
			}
			else
			{
				// The path is rebuilt from the parsed version, not from the folder name that was
				// found.
				result = Path.Combine(rootPath, hiddenVersion.ToString());
			}
			return result;
		}
		#endregion

		#region CheckLicense - ライセンスをチェックします。
		/// <summary>
		/// ライセンスをチェックします。
		/// </summary>
		private static bool CheckLicense()
		{
			bool result;

			// Unnecessary and Valid allow startup without a message; Provisional allows it with a
			// warning; Invalid and any other state block startup with an error.
			License.State licenseState = License.Check(true);
			switch (licenseState)
			{
			case License.State.Unnecessary:
			case License.State.Valid:
				result = true;
				break;

			case License.State.Provisional:
				{
					result = true;

					int elapsedDate;
					double days = License.GetProvisionalLicenseErapseDays(DateTime.UtcNow);
					if (double.IsNaN(days))
					{
						elapsedDate = 0;
					}
					else
					{
						// Elapsed days are truncated and subtracted from 30 to give the number
						// shown in the message. Example: 12.7 days gives 30 − 12 = 18; NaN gives
						// 0.
						elapsedDate = 30 - (int)days;
					}

					string message = string.Format(
						System.Globalization.CultureInfo.InvariantCulture,
						Language.MessageString.ProvisionalLicense,
						elapsedDate);

					SplashScreen.ShowMessageBox(message, Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				}
				break;

			case License.State.Invalid:
			default:
				result = false;
				SplashScreen.ShowMessageBox(Language.MessageString.InvalidLicense, Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
				break;
			}

			return result;
		}
		#endregion

		#region HideSplashScreen - スプラッシュ スクリーンを隠します。
		/// <summary>
		/// Brings a modal form to the front if one is open, otherwise the main frame, so focus does
		/// not stay with the splash when it closes. Because the loop goes through all open forms,
		/// the last matching form of each kind is the one used.
		/// </summary>
		private static void HideSplashScreen()
		{
			// モードレスな開いている最前面のフォーム
			Form topOpened = null;
			// モーダルな開いている最前面のフォーム
			Form topModal = null;

			foreach (Form form in Application.OpenForms)
			{
				if (form is MdiMainFrame)
				{
					topOpened = form;
				}

				if (form.Modal)
				{
					topModal = form;
				}
			}

			if (topModal != null)
			{
				// モーダルなフォームを開いているとき
				topModal.Activate();
			}
			else if (topOpened != null)
			{
				// モードレス フォーム
				topOpened.Activate();
			}

			SplashScreen.HideSplash();
		}
		#endregion
	}
	#endregion
}
