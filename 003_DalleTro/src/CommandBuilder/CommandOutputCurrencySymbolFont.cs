/*
 * Writes one font bitmap of a currency symbol into the archive and supplies the file name and font
 * number that the definition file refers to. The bitmap goes into the same CUR directory as the
 * definition file, and FontData carries only the bare file name.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using DalleTro.Elements;
using DalleTro.Files;

namespace DalleTro.CommandBuilder
{
	/// <summary>通貨符号のフォント1つ分のビットマップファイルの出力情報クラス</summary>
	public class CommandOutputCurrencySymbolFont
	{
		/// <summary>通貨符号フォントのファイル名の形式(通貨符号番号、フォント番号)</summary>
		private const string FontFileNameFormat = "CUR_{0:D2}_{1:D3}.BMP";

		private int mCurrencySymbolNo;
		private CurrencySymbolFontInfo mFontInfo;
		private string mOutputDirectory;
		private string mCommandDataDirectory;

		/// <summary>コンストラクタ</summary>
		/// <param name="currencySymbolNo">通貨符号番号</param>
		/// <param name="fontInfo">通貨符号のフォント情報</param>
		/// <param name="outputDirectory">出力先ディレクトリ</param>
		/// <param name="commandDataDirectory">コマンドデータフォルダ</param>
		public CommandOutputCurrencySymbolFont(int currencySymbolNo, CurrencySymbolFontInfo fontInfo, string outputDirectory, string commandDataDirectory)
		{
			mCurrencySymbolNo = currencySymbolNo;
			mFontInfo = fontInfo;
			mOutputDirectory = outputDirectory;
			mCommandDataDirectory = commandDataDirectory;
		}

		/// <summary>フォント番号</summary>
		public int FontNo
		{
			get { return mFontInfo.FontNo; }
		}

		/// <summary>出力ファイルのプロジェクト相対パス</summary>
		public string OutputFile
		{
			get
			{
				// Symbol 3 with font 7 gives CUR_03_007.BMP; the paddings are minimum widths, so
				// font 1234 gives CUR_03_1234.BMP.
				string fileName = string.Format(CultureInfo.InvariantCulture, FontFileNameFormat, mCurrencySymbolNo, mFontInfo.FontNo);
				return Path.Combine(CommandOutputCurrencySymbol.GetCurrencySymbolOutputDirectory(mOutputDirectory, mCommandDataDirectory), fileName);
			}
		}

		/// <summary>通貨符号定義ファイルに載せるフォントのデータ(ファイル名とフォント番号)</summary>
		public CurrencySymbolFontData FontData
		{
			get { return new CurrencySymbolFontData(Path.GetFileName(OutputFile), mFontInfo.FontNo); }
		}

		/// <summary>フォントのビットマップをアーカイブに書き込みます。ビットマップがない場合は書き込みません。</summary>
		/// <param name="projectArchive">プロジェクトアーカイブ</param>
		/// <returns>書き込んだ場合true</returns>
		public bool Output(ProjectArchive projectArchive)
		{
			Bitmap bitmap = mFontInfo.GetBitmap();
			// A font without a bitmap writes nothing and returns false, which keeps it out of the
			// definition file.
			if (bitmap == null)
			{
				return false;
			}
			string outputFile = OutputFile;
			Stream stream = projectArchive.CreateFile(outputFile);
			try
			{
				bitmap.Save(stream, ImageFormat.Bmp);
			}
			finally
			{
				// The archive file is closed even when saving the bitmap throws, and the exception
				// then propagates instead of returning true.
				projectArchive.CloseFile(outputFile);
			}
			return true;
		}
	}
}
