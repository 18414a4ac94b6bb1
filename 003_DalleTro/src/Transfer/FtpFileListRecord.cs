/*
 * Parses one line of an FTP directory listing into a directory flag, name, owner, group and
 * modification time. AnalyzeStyle calls a line Unix-style when its first ten characters form a
 * permission mask, otherwise Windows-style when its first eight are three two-digit groups joined
 * by hyphens; the constructor then runs the matching parser. Each parser consumes fields from the
 * left one at a time and keeps whatever text remains as the name, so names may contain spaces. A
 * line of unknown style leaves every field at its default.
 */
using System;
using System.Text.RegularExpressions;

namespace DalleTro.Transfer
{
	#region FtpFileListRecord
	/// <summary>
	/// FTP UNIX式ディレクトリ一覧情報の1行を解析する
	/// </summary>
	public class FtpFileListRecord
	{
		private string mRecordString;

		private FtpFileListStyle mStyle;

		private string mFlags;
		private string mOwner;
		private string mGroup;
		private bool mIsDirectory;
		/// <summary>
		/// Stays at DateTime.MinValue when the timestamp cannot be parsed, because parse failures
		/// are swallowed.
		/// </summary>
		private System.DateTime mLastModifiedTime;
		private string mName;

		/// <summary>
		/// FTPサーバから取得したディレクトリ一覧情報の1行(UNIX式かWindows式かは、自動判定する)
		/// </summary>
		/// <param name="recordString">FTPサーバから取得したディレクトリ一覧情報の1行</param>
		public FtpFileListRecord(string recordString)
		{
			// The style is detected from the text itself before any field is read.
			mRecordString = recordString;
			mStyle = AnalyzeStyle(recordString);
			AnalyzeRecord(mStyle, mRecordString);
		}

		/// <summary>
		/// FTPサーバから取得したディレクトリ一覧情報の1行
		/// </summary>
		/// <param name="recordString">FTPサーバから取得したディレクトリ一覧情報の1行</param>
		/// <param name="style">UNIX式かWindows式化を指定する</param>
		public FtpFileListRecord(string recordString, FtpFileListStyle style)
		{
			mRecordString = recordString;
			// The given style is used as-is without checking it against the text.
			mStyle = style;
			AnalyzeRecord(mStyle, mRecordString);
		}

		/// <summary>
		///  スタイル(UNIX式かWindows式か)を取得する
		/// </summary>
		public FtpFileListStyle Style
		{
			get { return mStyle; }
		}

		/// <summary>
		/// ディレクトリならばtrue
		/// </summary>
		public bool IsDirectory
		{
			get { return mIsDirectory; }
		}

		/// <summary>
		/// 名前(ファイル名かディレクトリ名)
		/// </summary>
		public string Name
		{
			get { return mName; }
		}

		/// <summary>
		/// スタイルを解析する
		/// </summary>
		/// <param name="recordString"></param>
		/// <returns>スタイル</returns>
		public static FtpFileListStyle AnalyzeStyle(string recordString)
		{
			FtpFileListStyle style = FtpFileListStyle.Unknown;

			// Unix
			if (style == FtpFileListStyle.Unknown)
			{
				// Greater than 10 rather than at least 10, so something must follow the flags.
				if (recordString.Length > 10)
				{
					string flags = recordString.Substring(0, 10);
					// The pattern has exactly ten single-character groups and the input is exactly
					// ten characters, so the whole prefix must match: -rw-r--r-- and drwxr-xr-x
					// match, while a leading l or an s in an execute slot do not.
					bool match = Regex.IsMatch(flags, "(-|d)(-|r)(-|w)(-|x)(-|r)(-|w)(-|x)(-|r)(-|w)(-|x)");
					if (match)
					{
						style = FtpFileListStyle.UnixStyle;
					}
				}
			}

			// Windows
			if (style == FtpFileListStyle.Unknown)
			{
				if (recordString.Length > 8)
				{
					string dateString = recordString.Substring(0, 8);
					// Eight-character pattern tested on exactly eight characters, so only the
					// NN-NN-NN shape of digits qualifies.
					bool match = Regex.IsMatch(dateString, "[0-9][0-9]-[0-9][0-9]-[0-9][0-9]");
					if (match)
					{
						style = FtpFileListStyle.WindowsStyle;
					}
				}
			}

			return style;
		}

		/// <summary>
		/// ディレクトリ一覧の1行を解析する
		/// </summary>
		/// <param name="style"></param>
		/// <param name="recordString"></param>
		protected void AnalyzeRecord(FtpFileListStyle style, string recordString)
		{
			switch (style)
			{
				case FtpFileListStyle.Unknown:
					break;
				case FtpFileListStyle.UnixStyle:
					AnalyzeUnixStyleRecord(recordString);
					break;
				case FtpFileListStyle.WindowsStyle:
					AnalyzeWindowsStyleRecord(recordString);
					break;
			}
		}

		/// <summary>
		/// UNIX式のディレクトリ一覧の1行を解析する
		/// </summary>
		/// <param name="recordString">FTPサーバから取得したディレクトリ一覧情報の1行</param>
		protected void AnalyzeUnixStyleRecord(string recordString)
		{
			// Field order consumed here: flags, one skipped count, owner, group, skipped size,
			// three-letter month, day, then five characters of year or HH:MM, and the rest is the
			// name.
			string processString = recordString.Trim();

			// ファイルのアクセスフラグを取得
			mFlags = processString.Substring(0, 10);
			// Only a leading d marks a directory; any other entry is treated as a file.
			mIsDirectory = (mFlags[0] == 'd');
			processString = processString.Substring(10);
			processString = processString.Trim();

			// 次の項目を読み飛ばす
			processString = CutOnePartFromSpaceDelimitedString(processString);

			// ファイルの所有者を取得
			int firstSpaceIndex = processString.IndexOf(' ');
			if (firstSpaceIndex >= 0)
			{
				mOwner = processString.Substring(0, firstSpaceIndex);
				processString = processString.Substring(firstSpaceIndex);
				processString = processString.Trim();
			}

			// ファイルの所有グループを取得
			firstSpaceIndex = processString.IndexOf(' ');
			if (firstSpaceIndex >= 0)
			{
				mGroup = processString.Substring(0, firstSpaceIndex);
				processString = processString.Substring(firstSpaceIndex);
				processString = processString.Trim();
			}

			// ファイルのサイズを読み飛ばす
			processString = CutOnePartFromSpaceDelimitedString(processString);

			// ファイルのタイムスタンプを取得
			try
			{
				string month = processString.Substring(0, 3);
				processString = processString.Substring(3);
				processString = processString.Trim();

				int secondSpaceIndex = processString.IndexOf(' ');
				string dayOrTime;
				if (secondSpaceIndex >= 0)
				{
					dayOrTime = processString.Substring(0, secondSpaceIndex);
					processString = processString.Substring(secondSpaceIndex);
					processString = processString.Trim();
				}
				else
				{
					dayOrTime = string.Empty;
				}
				string monthAndDay = month + " " + dayOrTime;

				// Five characters fit either a four-digit year with its trailing space or an HH:MM
				// time; DateTime.Parse then receives that value followed by month and day.
				string yearOrTime = processString.Substring(0, 5);
				processString = processString.Substring(5);
				processString = processString.Trim();
				mLastModifiedTime = System.DateTime.Parse(yearOrTime + " " + monthAndDay);
			}
			catch { }
			

			// If any timestamp step throws, the catch leaves the time unset and the name becomes
			// whatever text remained at that point.
			mName = processString;
		}

		/// <summary>
		///  Windows式のディレクトリ一覧の1行を解析する
		/// </summary>
		/// <param name="recordString"></param>
		protected void AnalyzeWindowsStyleRecord(string recordString)
		{
			string preStr;
			string processString = recordString.Trim();

			// ファイルの日付を取得
			string datePart = processString.Substring(0, 8);
			processString = processString.Substring(8);
			processString = processString.Trim();

			// ファイルの時刻を取得
			string timePart = processString.Substring(0, 7);
			processString = processString.Substring(7);
			processString = processString.Trim();

			try
			{
				mLastModifiedTime = System.DateTime.Parse(datePart + " " + timePart);
			}
			catch { }

			// Text shorter than five characters cannot hold <DIR>, so it falls to the file branch.
			if (processString.Length < 5)
			{
				preStr = string.Empty;
			}
			else
			{
				preStr = processString.Substring(0, 5);
			}

			// DIR表示ならばディレクトリ
			if (preStr == "<DIR>")
			{
				mIsDirectory = true;
				processString = processString.Substring(5);
				processString = processString.Trim();
			}
			// そうでなければファイルサイズを読み飛ばす
			else
			{
				mIsDirectory = false;
				// Drops the size column so only the name is left.
				processString = CutOnePartFromSpaceDelimitedString(processString);
				processString = processString.Trim();
			}

			mName = processString;
		}

		/// <summary>
		/// 半角スペースで区切られた文字列の先頭の単語を取得し、その分残りの文字列を切り詰める
		/// </summary>
		/// <param name="processString"></param>
		/// <returns></returns>
		protected static string CutOnePartFromSpaceDelimitedString(string processString)
		{
			// Drops leading spaces, then the first word and the one space after it: 123 name
			// becomes name. A lone word with no space, or a word followed only by a single
			// trailing space, is returned unchanged rather than emptied.
			processString = processString.TrimStart(' ');
			int spaceIndex = processString.IndexOf(' ');
			if (spaceIndex < 0)
			{
				return processString;
			}
			else
			{
				if (spaceIndex + 1 < processString.Length)
				{
					processString = processString.Substring(spaceIndex + 1);
				}
				return processString;
			}
		}
	}
	#endregion
}
