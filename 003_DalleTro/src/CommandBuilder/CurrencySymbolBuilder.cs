/*
 * Writes one currency symbol definition to a stream as ASCII text. The line holds a two-digit
 * number, a twelve-character guidance name and the LCD bitmap as hexadecimal, followed by a line
 * break and then each font data string. The constructor fixes the number, guidance and bitmap data
 * up front, so Save only formats them.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Text;
using DalleTro.Edit;
using DalleTro.Elements;

namespace DalleTro.CommandBuilder
{
	public class CurrencySymbolBuilder
	{
		private const int NoLength = 2;
		private const int GuidanceLength = 12;

		private string mNo;
		private string mGuidance;
		private EditGraphic mLcdData;
		private IList<CurrencySymbolFontData> mFontDatas;

		public CurrencySymbolBuilder(int currencySymbolNo, CurrencySymbolItem currencySymbolItem, IList<CurrencySymbolFontData> fontDatas)
		{
			string formatNo = "{0:D" + NoLength.ToString("D", CultureInfo.InvariantCulture) + "}";
			// With NoLength 2 the format is {0:D2}, so symbol 7 becomes "07"; numbers with three
			// or more digits are not cut.
			mNo = string.Format(CultureInfo.InvariantCulture, formatNo, currencySymbolNo);
			mGuidance = currencySymbolItem.Name;

			//紫商品名（ガイダンス）が１２バイトを超える場合は、１２バイトに補正する.
			byte[] guidanceBytes = Encoding.ASCII.GetBytes(mGuidance);
			if (guidanceBytes.Length > GuidanceLength)
			{
				byte[] newGuidanceBytes = new byte[GuidanceLength];
				// Only names longer than 12 bytes are cut and re-encoded as ASCII. Shorter names
				// are left as they are here and padded with spaces in Save.
				Array.Copy(guidanceBytes, newGuidanceBytes, GuidanceLength);
				mGuidance = Encoding.ASCII.GetString(newGuidanceBytes);
			}

			Bitmap lcdBitmap = currencySymbolItem.GetLcdBitmap();
			Rectangle rect = new Rectangle(0, 0, lcdBitmap.Width, lcdBitmap.Height);
			mLcdData = new EditGraphic(lcdBitmap, rect);

			mFontDatas = fontDatas;
		}

		public void Save(Stream stream)
		{
			BinaryWriter w = new BinaryWriter(stream, Encoding.ASCII);

			//ＮＯ
			w.Write(mNo.ToCharArray());
			w.Write(",".ToCharArray());

			//紫商品名（ガイダンス）
			w.Write(mGuidance.PadRight(GuidanceLength, ' ').ToCharArray());
			w.Write(",".ToCharArray());

			//ＬＣＤデータ
			string hexString = BitConverter.ToString(mLcdData.Data);
			hexString = hexString.Replace("-", string.Empty);
			w.Write(hexString.ToCharArray());
			w.Write(",".ToCharArray());

			//改行
			w.Write("\r\n".ToCharArray());

			//紫フォントデータ
			int count = mFontDatas.Count;
			for (int i = 0; i < count; i++)
			{
				w.Write(mFontDatas[i].GetData().ToCharArray());
				w.Write(",".ToCharArray());
			}

			// Closing the BinaryWriter also closes the stream that was passed in, so the caller
			// cannot write to that stream afterwards.
			w.Close();
		}
	}
}
