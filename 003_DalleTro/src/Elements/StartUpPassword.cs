/*
 * Gives static access to a startup-release password setting and a password stored in the XML file
 * at FilePath. Each getter and setter opens the file on first use and caches one instance holding
 * both values. A setter compares the new value with the current one, writes it to the cached
 * fields and to the file object, then saves to FilePath. When the file does not exist, the getters
 * return false or an empty string and the setters change nothing. Setting FilePath drops the
 * cache, so the next access loads from the new path.
 */
using System.IO;
using DalleTro.Files;
namespace DalleTro.Elements
{
	/// <summary>
	/// StartUpPassword クラスの概要の説明です。
	/// </summary>
	public class StartUpPassword
	{
        /// <summary>autostart用ファイルからの相対パス</summary>
        public static string RelativeFilePath = @"Start\pass.xml";

		/// <summary>Startup解除用パスワードファイルのフルパス</summary>
		private static string mFilePath = string.Empty;

		/// <summary>マスターファイルのインスタンス</summary>
		private static StartUpPassword mStartUpPassword = null;

		/// <summary>変更部を含めたStartUpPasswordFileのインスタンス</summary>
		private StartUpPasswordFile mStartUpPasswordFile;

		/// <summary>Startup解除用パスワードを使用するかどうか</summary>
		private bool mIsUseStartUpPassword;

		/// <summary>Startup解除用パスワード</summary>
		private string mPassword;

        /// <summary>インスタンスの初期化をします</summary>
		protected StartUpPassword(StartUpPasswordFile file)
		{
			mStartUpPasswordFile = file;
			mIsUseStartUpPassword = file.IsUseStartUpPassword;
			mPassword = file.Password;
		}

        /// <summary>Startup解除用パスワードファイルのフルパスを設定/取得する。</summary>
		public static string FilePath
		{
			set
			{
				mFilePath = value;
				// Clearing the cached instance forces the next get or set to read the file at the
				// new path.
				mStartUpPassword = null;
			}
			get
			{
				return mFilePath;
			}
		}

		/// <summary>Startup解除のパスワード使用有無を設定/取得する。</summary>
		public static bool IsUseStartUpPassword
		{
			set
			{
				// The comparison reads through the getter, which also loads the file; an unchanged
				// value skips the save.
				if (IsUseStartUpPassword != value)
				{
					if ((mStartUpPassword == null) && (File.Exists(mFilePath)))
					{
						StartUpPasswordFile file = StartUpPasswordFile.Open(mFilePath, true);
						mStartUpPassword = new StartUpPassword(file);
					}
					// With no file on disk no instance exists, so the new value is discarded
					// rather than creating a file.
					if (mStartUpPassword != null)
					{
						// The cached field and the file object are both updated before the save,
						// so later reads agree with what was written.
						mStartUpPassword.mIsUseStartUpPassword = value;
                        // Xmlにも変更したデータをセットする。
						mStartUpPassword.mStartUpPasswordFile.IsUseStartUpPassword = value;
                        // 保存する
						mStartUpPassword.mStartUpPasswordFile.Save(mFilePath);
					}
				}
			}
			get
			{
				bool Result = false;
				if ((mStartUpPassword == null) && (File.Exists(mFilePath)))
				{
					StartUpPasswordFile file = StartUpPasswordFile.Open(mFilePath, true);
					mStartUpPassword = new StartUpPassword(file);
				}
				if (mStartUpPassword != null)
				{
					Result = mStartUpPassword.mIsUseStartUpPassword;
				}

				return Result;
			}
		}

		/// <summary>Startup解除のパスワードを設定/取得する。</summary>
		public static string Password
		{
			set
			{
				// The static string.Equals treats two nulls as equal; with no file the getter
				// yields an empty string, so setting an empty string does nothing.
				if (string.Equals(Password, value) == false)
				{
					if ((mStartUpPassword == null) && (File.Exists(mFilePath)))
					{
						StartUpPasswordFile file = StartUpPasswordFile.Open(mFilePath, true);
						mStartUpPassword = new StartUpPassword(file);
					}
					if (mStartUpPassword != null)
					{
						mStartUpPassword.mPassword = value;
                        // Xmlにも変更したデータをセットする。
						mStartUpPassword.mStartUpPasswordFile.Password = value;
                        // 保存する
						mStartUpPassword.mStartUpPasswordFile.Save(mFilePath);
					}
				}
			}
			get
			{
				string Result = string.Empty;
				if ((mStartUpPassword == null) && (File.Exists(mFilePath)))
				{
					StartUpPasswordFile file = StartUpPasswordFile.Open(mFilePath, true);
					mStartUpPassword = new StartUpPassword(file);
				}
				if (mStartUpPassword != null)
				{
					Result = mStartUpPassword.mPassword;
				}

				return Result;
			}
		}
	}
}
