/*
 * Decides whether the program needs a license and, if it does, whether it has one: a HASP dongle,
 * or a 30-day provisional license kept in an encrypted key file. Check reads the connected
 * devices, asks the dongle, and reads the elapsed days from the key file; with update set, it
 * rewrites the file with the current time. The key file is stored under the common
 * application-data folder, in a subfolder built from the assembly's company, product and version.
 * The file's creation time supplies the IV for both writing and reading, so both sides must see
 * the same creation time.
 */
using System;
using System.IO;
using System.Reflection;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Windows.Forms;
using Aladdin.HASP;

namespace SylaRio
{
	/// <summary>
	/// ライセンス情報を扱うクラス
	/// </summary>
	public class License
	{

		#region プロパティ

		/// <summary>
		/// 仮ライセンスの有効日数
		/// </summary>
        public const int ValidDays = 30;

		/// <summary>
		/// プロテクト用パスワード文字
		/// </summary>
        private const string CryptoKey = "<crypto-key>";

		/// <summary>
		/// 鍵ファイル名
		/// </summary>
		private const string KeyFileName = "key";

		/// <summary>
		/// 鍵ファイルパス
		/// </summary>
		public static string KeyFilePath
		{
			get
			{
				// The file sits in the versioned folder, so a build with a different version looks
				// for a different file and finds none.
				var path = Path.Combine(CommonAppDataPath, KeyFileName);
				return path;
			}
		}

		/// <summary>
		/// ライセンスが必要であるか
		/// </summary>
		/// <remarks>ライセンスが必要な入力端末が接続されているか</remarks>
		private static bool IsNeedLicense
		{
			get
			{
				// True as soon as any enabled device has the TitanOne type; with no such device,
				// Check returns Unnecessary without touching the dongle or the key file.
				var ret = false;

				// 次の入力端末が接続されているときはライセンスが必要とみなす

				foreach (var info in DalleTro.PrinterInfos.DeviceInfo.DeviceInfos)
				{
					if (info.Enabled && info.InputDeviceInfo.DeviceType == DalleTro.PrinterInfos.InputDeviceInfo.InputDeviceTypes.TitanOne)
					{
						ret = true;
                        break;
					}
				}

				return ret;
			}
		}
        
        /// <summary>
        /// コモンアプリケーションデータフォルダのパス
        /// </summary>
        private static string CommonAppDataPath
        {
            get
            {
                // Each attribute lookup keeps the first match and leaves an empty string when none
                // exists; empty segments are then left out of the path.
                var asm = Assembly.GetExecutingAssembly();

                var company = string.Empty;
                {
                    var attrs = asm.GetCustomAttributes(typeof(AssemblyCompanyAttribute), false);
                    if (attrs != null)
                    {
                        foreach (Attribute attr in attrs)
                        {
                            var a = attr as AssemblyCompanyAttribute;
                            if (a != null)
                            {
                                company = a.Company;
                                break;
                            }
                        }
                    }
                }
                
                var product = string.Empty;
                {
                    var attrs = asm.GetCustomAttributes(typeof(AssemblyProductAttribute), false);
                    if (attrs != null)
                    {
                        foreach (Attribute attr in attrs)
                        {
                            var a = attr as AssemblyProductAttribute;
                            if (a != null)
                            {
                                product = a.Product;
                                break;
                            }
                        }
                    }
                }
                
                var version = string.Empty;
                {
                    var attrs = asm.GetCustomAttributes(typeof(AssemblyInformationalVersionAttribute), false);
                    if (attrs != null)
                    {
                        foreach (Attribute attr in attrs)
                        {
                            var a = attr as AssemblyInformationalVersionAttribute;
                            if (a != null)
                            {
                                version = a.InformationalVersion;
                                break;
                            }
                        }
                    }
                    // Falls back to the file's ProductVersion when no informational version
                    // attribute is set.
                    if (string.IsNullOrEmpty(version))
                    {
                        var versionInfo = System.Diagnostics.FileVersionInfo.GetVersionInfo(asm.Location);
                        version = versionInfo.ProductVersion;
                    }
                }

                // Example: company "A", product "B", version "1.0" gives
                // CommonApplicationData\A\B\1.0; with an empty product it gives
                // CommonApplicationData\A\1.0.
                var commonAppDataPath = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
                if (!string.IsNullOrEmpty(company))
                {
                    commonAppDataPath = Path.Combine(commonAppDataPath, company);
                }
                if (!string.IsNullOrEmpty(product))
                {
                    commonAppDataPath = Path.Combine(commonAppDataPath, product);
                }
                if (!string.IsNullOrEmpty(version))
                {
                    commonAppDataPath = Path.Combine(commonAppDataPath, version);
                }
                
                return commonAppDataPath;
            }
        }
		#endregion

		#region メソッド

		/// <summary>
		/// 鍵ファイルの作成
		/// </summary>
		public static void CreateKeyFile()
		{
			// Stores a startup time of 0, which reads back as zero elapsed days, so the next Check
			// with update records the real first startup time.
			UpdateKeyFile(KeyFilePath, 0);
        }

		/// <summary>
		/// 鍵ファイルの削除
		/// </summary>
		public static bool DeleteKeyFile()
		{
			var ret = DeleteFile(KeyFilePath);
			return ret;
        }
        
		/// <summary>
		/// ライセンスの確認
		/// </summary>
		/// <param name="update">最終起動時刻を更新するか</param>
		/// <returns>ライセンスの状態</returns>
		public static State Check(bool update)
		{
            State state;

            var isNeedLicense = IsNeedLicense;
			if (isNeedLicense)
			{
				// Haspライセンスがあるか

				var hasHasp = CheckHasp();

				// 仮ライセンスがあるか

				var utc = DateTime.UtcNow;
                // NaN means the file is missing, unreadable or fails the marker check; NaN
                // compares false with 0, so errorDays == 0 is never true then.
                var errorDays = GetProvisionalLicenseErapseDays(utc);
                bool provisional;
                if (double.IsNaN(errorDays))
                {
                    provisional = false;
                }
                else
                {
                    // The range is inclusive: 0 to 30 days counts as provisional, and a negative
                    // span, from a clock set earlier than the stored time, does not.
                    provisional = 0 <= errorDays && errorDays <= ValidDays;
                }

				if (update)
				{
					// 鍵ファイルの時刻を更新する

					if (hasHasp || errorDays == 0)
					{
						// 初回起動、あるいはライセンスが有効の場合は最終起動時刻を記録する

						var lastStartupTime = utc.ToBinary();
						UpdateKeyFile(KeyFilePath, lastStartupTime);
					}
				}

                // The dongle wins over the provisional license, which wins over Invalid.
                if (hasHasp)
				{
					state = State.Valid;
				}
                else if (provisional)
				{
					state = State.Provisional;
				}
				else
				{
					state = State.Invalid;
				}
			}
			else
            {
                state = State.Unnecessary;
            }

            return state;
		}

        /// <summary>
		/// 仮ライセンスの経過日数の取得
		/// </summary>
		/// <param name="utc">現在日時</param>
		/// <returns>経過日数</returns>
        public static double GetProvisionalLicenseErapseDays(DateTime utc)
        {
            double result;

            var utcnow = DateTime.UtcNow;
            var filePath = KeyFilePath;

            try
            {
                var lines = File.ReadAllLines(filePath);
                if (lines.Length == 2)
                {
                    var iv = GetIV(filePath);
                    var password = Properties.Settings.DecryptString(lines[0], CryptoKey, iv);
                    var hex = Properties.Settings.DecryptString(lines[1], CryptoKey, iv);
                    // X16 always writes 16 hex digits, so any other length means the decrypted
                    // text is not a stored time.
                    if (hex.Length != 16)
                    {
                        throw new IOException();
                    }
                    var lastStartupTime = Int64.Parse(hex, System.Globalization.NumberStyles.AllowHexSpecifier);
                    
                    TimeSpan span;
                    if (lastStartupTime == 0)
                    {
                        span = TimeSpan.Zero;
                    }
                    else
                    {
                        var basetime = DateTime.FromBinary(lastStartupTime);
                        span = utcnow - basetime;
                    }

                    // The first line must decrypt back to the key itself; it acts as a marker that
                    // the file was written by UpdateKeyFile.
                    if (password == CryptoKey)
                    {
                        result = span.TotalDays;
                    }
                    else
                    {
                        result = double.NaN;
                    }
                }
                else
                {
                    result = double.NaN;
                }
            }
            catch
            {
                result = double.NaN;
            }

            return result;
        }

		/// <summary>
		/// 鍵ファイルを更新する
		/// </summary>
		/// <param name="lastStartupTime">最終起動時刻</param>
		private static void UpdateKeyFile(string keyFilePath, long lastStartupTime)
		{
            var dirName = Path.GetDirectoryName(keyFilePath);
            // Deleting the old file first means the next create makes a new file, whose creation
            // time is then set explicitly.
            if (Directory.Exists(dirName))
            {
                DeleteFile(keyFilePath);
            }
            else
            {
                Directory.CreateDirectory(dirName);
            }

			// ファイル作成
			using (var f = File.CreateText(keyFilePath))
			{
			}
            // The IV comes from this creation time, so it must be set before GetIV is called
            // during the write below.
            File.SetCreationTimeUtc(keyFilePath, DateTime.UtcNow);

			// アクセス許可設定
			var everyone = new System.Security.Principal.SecurityIdentifier(System.Security.Principal.WellKnownSidType.WorldSid, null);
			// Grants Modify to the Everyone SID so any user account that runs the program can
			// rewrite the key file.
			var allow = new System.Security.AccessControl.FileSystemAccessRule(everyone, System.Security.AccessControl.FileSystemRights.Modify, System.Security.AccessControl.AccessControlType.Allow);
			var acl = File.GetAccessControl(keyFilePath);
			acl.AddAccessRule(allow);
			File.SetAccessControl(keyFilePath, acl);

			// ファイル書き込み
			using (var sw = File.CreateText(keyFilePath))
			{
				var iv = GetIV(keyFilePath);
				var text1 = Properties.Settings.EncryptString(CryptoKey, CryptoKey, iv);
				sw.WriteLine(text1);

				// Example: 0 is written as "0000000000000000" before encryption;
				// GetProvisionalLicenseErapseDays parses it back with AllowHexSpecifier.
				var hex = lastStartupTime.ToString("X16", System.Globalization.CultureInfo.InvariantCulture);
				var text2 = Properties.Settings.EncryptString(hex, CryptoKey, iv);
				sw.WriteLine(text2);
			}
		}

		/// <summary>
		/// ファイルを削除する
		/// </summary>
		/// <returns>削除の成否</returns>
		private static bool DeleteFile(string fileName)
		{
			bool result;

			if (File.Exists(fileName))
			{
				var fileAttrs = File.GetAttributes(fileName);
				// The read-only bit is cleared first because File.Delete throws on read-only
				// files.
				if ((fileAttrs & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
				{
					File.SetAttributes(fileName, fileAttrs & ~FileAttributes.ReadOnly);
				}
				File.Delete(fileName);

				result = true;
			}
			else
			{
				// A missing file is not an error; the caller just gets false.
				result = false;
			}

			return result;
		}
		/// <summary>
		/// Hasp鍵の確認
		/// </summary>
		/// <returns>有効な鍵があるか</returns>
		private static bool CheckHasp()
		{
			var haspFeature = HaspFeature.Default;

			const string vendorCode = "<hasp-vendor-code>";
			var hasp = new Hasp(haspFeature);
			// Only StatusOk counts as a valid dongle. The session is logged out right away so the
			// check leaves no open login.
			var status = hasp.Login(vendorCode);
			var ret = status == HaspStatus.StatusOk;
			if (hasp.IsLoggedIn())
			{
				hasp.Logout();
			}

			return ret;
		}

		/// <summary>
		/// 初期ベクトルの取得
		/// </summary>
		/// <remarks>ファイルごとに異なる値となる</remarks>
		private static byte[] GetIV(string fileName)
		{
			var fi = new FileInfo(fileName);
			// The IV depends only on this time. If the file's creation time changes, the IV no
			// longer matches the one used for encryption, and the read falls back to NaN.
			var creationTimeUtc = fi.CreationTimeUtc.ToBinary();

			var iv = new byte[8];

			for (int i = 0; i < iv.Length; i++)
			{
				// Little-endian split of the 64-bit value: 0x0102030405060708 gives bytes 08, 07,
				// 06, 05, 04, 03, 02, 01.
				iv[i] = (byte)((creationTimeUtc >> (i * 8)) & 0xff);
			}

			return iv;
		}

		#endregion

		/// <summary>
		/// License State
		/// </summary>
		public enum State
		{
            /// <summary>
            /// Returned when no device needs a license; the other three are results of the dongle
            /// and provisional checks.
            /// </summary>
            Unnecessary,
			Valid,
			Provisional,
			Invalid,
        }
    }
}
