/*
 * Reads OpenType and TrueType font files, including collections tagged "ttcf", and exposes
 * per-font data from the OS/2, GSUB and name tables. GetInfo returns one instance per font, each
 * filled by the private Read at that font's offset; the table-backed properties depend on that
 * call. ExtractFont copies a single font out of a file into a seekable output stream as a
 * standalone font, rewriting table offsets and optionally zeroing the post table's fixed-pitch
 * field.
 */
using System;
using System.IO;
using System.Text;
using System.Collections.Generic;

namespace DalleTro.FontInfo
{
	#region "OpenTypeFontInfo"

	public class OpenTypeFontInfo
	{
		/// <summary>
		/// The three tables are null until Read runs. GSUB also stays null when optional data was
		/// not requested or the font has no GSUB table.
		/// </summary>
		private string mFilePath;
		private int mFontIndex;
		private Os2Table mOs2Table;
		private GsubTable mGsubTable;
		private NameTable mNameTable;

		public OpenTypeFontInfo(string filePath, int fontIndex)
		{
			mFilePath = filePath;
			mFontIndex = fontIndex;
		}

		public string FilePath
		{
			get { return mFilePath; }
		}

		public int FontIndex
		{
			get { return mFontIndex; }
		}

		public static OpenTypeFontInfo[] GetInfo(string filePath, bool readOptionalData)
		{
			OpenTypeFontInfo[] fontInfo;
			using (Stream inputStream = File.OpenRead(filePath))
			{
				FontDataReader reader = new FontDataReader(inputStream);
				// The first four bytes decide the layout: "ttcf" marks a collection, and anything
				// else is treated as a single font starting at offset 0.
				string tag = reader.ReadString(4, Encoding.ASCII);

				if (tag == "ttcf")
				{
					// TrueType Collection
					UInt16 majorVersion = reader.ReadUInt16();
					// The version fields are read only to step past them. The header continues
					// with the font count and one 32-bit offset for each font.
					UInt16 minorVersion = reader.ReadUInt16();
					uint numFonts = reader.ReadUInt32();

					uint[] offset = new uint[numFonts];
					for (int i = 0; i < numFonts; i++)
					{
						offset[i] = reader.ReadUInt32();
					}

					fontInfo = new OpenTypeFontInfo[numFonts];
					for (int i = 0; i < numFonts; i++)
					{
						OpenTypeFontInfo info = new OpenTypeFontInfo(filePath, i);
						// Every font is read from the same open stream, and Read seeks to that
						// font's own offset first.
						info.Read(inputStream, offset[i], readOptionalData);
						fontInfo[i] = info;
					}
				}
				else
				{
					OpenTypeFontInfo info = new OpenTypeFontInfo(filePath, 0);
					info.Read(inputStream, 0, readOptionalData);
					fontInfo = new OpenTypeFontInfo[] { info };
				}
			}

			return fontInfo;
		}

		public static void ExtractFont(string filePath, int fontIndex, Stream outputStream, bool proportionalPitchOnly)
		{
			using (Stream inputStream = File.OpenRead(filePath))
			{
				FontDataReader reader = new FontDataReader(inputStream);
				string tag = reader.ReadString(4, Encoding.ASCII);

				if (tag == "ttcf")
				{
					// TrueType Collection
					UInt16 majorVersion = reader.ReadUInt16();
					UInt16 minorVersion = reader.ReadUInt16();
					uint numFonts = reader.ReadUInt32();

					uint[] offset = new uint[numFonts];
					for (int i = 0; i < (int)numFonts; i++)
					{
						offset[i] = reader.ReadUInt32();
					}

					// fontIndex selects an entry from the collection's offset list and must be
					// below the font count. For a single-font file it is not used.
					reader.BaseStream.Position = offset[fontIndex];
				}
				else
				{
					reader.BaseStream.Position = 0;
				}

				FontDataWriter writer = new FontDataWriter(outputStream);
				// The output is written from position 0 and later rewound to patch the table
				// records, so outputStream must be seekable.
				outputStream.Position = 0;

				OffsetTable offsetTable = new OffsetTable();
				offsetTable.Read(reader);
				offsetTable.Write(writer);

				TableRecord[] tableRecord = new TableRecord[offsetTable.NumTables];
				for (int i = 0; i < offsetTable.NumTables; i++)
				{
					tableRecord[i] = new TableRecord();
					tableRecord[i].Read(reader);
				}

				// The records written here only reserve space, because their offsets still point
				// into the source. They are written again once every table has been copied.
				long tableRecordInitialPosition = outputStream.Position;
				for (int i = 0; i < offsetTable.NumTables; i++)
				{
					tableRecord[i].Write(writer);
				}

				byte[] buffer = new byte[8192];
				for (int i = 0; i < offsetTable.NumTables; i++)
				{
					inputStream.Position = tableRecord[i].Offset;
					tableRecord[i].ChangeOffset((uint)outputStream.Position);

					long length = tableRecord[i].Length;
					// Lengths are rounded up to a multiple of 4, and that many source bytes are
					// copied. For example, 13 becomes 16 and 20 stays 20.
					if ((length % 4) > 0)
					{
						length += (4 - (length % 4));
					}

					// For post, the first 12 bytes are copied unchanged and the next four, the
					// isFixedPitch field, are written as zero. With a padded length of 32, this
					// block writes 12 + 4 bytes and the loop below copies the remaining 16.
					if (proportionalPitchOnly && tableRecord[i].Tag == "post")
					{
						// Fixed(4byte) + Italic Angle(4byte) + Underline Position(2byte) + Underline Thickness(2byte)」のままとする

						// Fixed～Underline Thickness部分を書く
						byte[] buf0 = new byte[12];
						int bytes0 = (int)Math.Min(length, buf0.Length);
						if (bytes0 > 0)
						{
							bytes0 = inputStream.Read(buf0, 0, bytes0);
							outputStream.Write(buf0, 0, bytes0);
							length -= bytes0;
						}

						// isFixedPitch部分を強制的に0にして読み飛ばし
						byte[] buf1 = new byte[4];
						int bytes1 = (int)Math.Min(length, buf1.Length);
						if (bytes1 > 0)
						{
							bytes1 = inputStream.Read(buf1, 0, bytes1);
							Array.Clear(buf1, 0, buf1.Length);
							outputStream.Write(buf1, 0, bytes1);
							length -= bytes1;
						}
					}

					// Copies in chunks of up to 8192 bytes. A Read that returns 0 at the end of
					// the stream ends the loop early.
					int bytes = (int)Math.Min(length, buffer.Length);
					while (bytes > 0)
					{
						bytes = inputStream.Read(buffer, 0, bytes);
						outputStream.Write(buffer, 0, bytes);

						length -= bytes;
						bytes = (int)Math.Min(length, buffer.Length);
					}
				}

				// Goes back to the reserved area and rewrites the records, which now carry the
				// offsets set by ChangeOffset.
				outputStream.Position = tableRecordInitialPosition;
				for (int i = 0; i < offsetTable.NumTables; i++)
				{
					tableRecord[i].Write(writer);
				}
			}
		}

		private void Read(Stream stream, long offset, bool readOptionalData)
		{
			mOs2Table = null;
			mGsubTable = null;
			mNameTable = null;

			FontDataReader reader = new FontDataReader(stream);
			reader.BaseStream.Position = offset;

			OffsetTable offsetTable = new OffsetTable();
			offsetTable.Read(reader);

			TableRecord[] tableRecord = new TableRecord[offsetTable.NumTables];
			for (int i = 0; i < offsetTable.NumTables; i++)
			{
				tableRecord[i] = new TableRecord();
				tableRecord[i].Read(reader);
			}

			// Only OS/2, name and, when requested, GSUB are parsed; other tags are skipped. If a
			// tag occurs twice, the later record wins.
			foreach (TableRecord record in tableRecord)
			{
				switch (record.Tag)
				{
					case "OS/2":
						mOs2Table = new Os2Table();
						mOs2Table.Read(reader, record.Offset);
						break;

					case "GSUB":
						if (readOptionalData)
						{
							mGsubTable = new GsubTable();
							mGsubTable.Read(reader, record.Offset);
						}
						break;

					case "name":
						mNameTable = new NameTable();
						mNameTable.Read(reader, record.Offset);
						break;
				}
			}

			// A font without OS/2 or name is rejected, and the exception also ends GetInfo for the
			// whole file.
			if (mOs2Table == null || mNameTable == null)
			{
				throw new NotSupportedException();
			}
		}

		#region "Os2Table"

		public FontEmbeddingLicensingTypes EmbeddingLicensingType
		{
			get
			{
				ushort type = mOs2Table.Type;
				// Starts from Installable and adds one flag for each listed bit set in the OS/2
				// Type field; other bits are ignored. For example, 0x0104 adds PreviewPrint and
				// NoSubsetting.
				FontEmbeddingLicensingTypes flags = FontEmbeddingLicensingTypes.Installable;

				if ((type & 0x0002) == 0x0002)
				{
					flags |= FontEmbeddingLicensingTypes.RestrictedLicense;
				}
				if ((type & 0x0004) == 0x0004)
				{
					flags |= FontEmbeddingLicensingTypes.PreviewPrint;
				}
				if ((type & 0x0008) == 0x0008)
				{
					flags |= FontEmbeddingLicensingTypes.Editable;
				}
				if ((type & 0x0100) == 0x0100)
				{
					flags |= FontEmbeddingLicensingTypes.NoSubsetting;
				}
				if ((type & 0x0200) == 0x0200)
				{
					flags |= FontEmbeddingLicensingTypes.BitmapEnbeddingOnly;
				}

				return flags;
			}
		}

		public FontNatureTypes Selection
		{
			get
			{
				ushort selection = mOs2Table.Selection;
				// Bits 0 through 9 of Selection each add one flag on top of NoSelection. For
				// example, 0x0021 yields Italic and Bold.
				FontNatureTypes flags = FontNatureTypes.NoSelection;

				if ((selection & 0x0001) == 0x0001)
				{
					flags |= FontNatureTypes.Italic;
				}
				if ((selection & 0x0002) == 0x0002)
				{
					flags |= FontNatureTypes.Underscore;
				}
				if ((selection & 0x0004) == 0x0004)
				{
					flags |= FontNatureTypes.Negative;
				}
				if ((selection & 0x0008) == 0x0008)
				{
					flags |= FontNatureTypes.Outlined;
				}
				if ((selection & 0x0010) == 0x0010)
				{
					flags |= FontNatureTypes.Strikeout;
				}
				if ((selection & 0x0020) == 0x0020)
				{
					flags |= FontNatureTypes.Bold;
				}
				if ((selection & 0x0040) == 0x0040)
				{
					flags |= FontNatureTypes.Regular;
				}
				if ((selection & 0x0080) == 0x0080)
				{
					flags |= FontNatureTypes.UseTypoMetrics;
				}
				if ((selection & 0x0100) == 0x0100)
				{
					flags |= FontNatureTypes.Wws;
				}
				if ((selection & 0x0200) == 0x0200)
				{
					flags |= FontNatureTypes.Oblique;
				}

				return flags;
			}
		}

		#endregion
		#region "GsubTable"

		public IDictionary<UInt16, UInt16> VirticalConvertList
		{
			get
			{
				IDictionary<UInt16, UInt16> list;

				// The result is null when no GSUB table was read.
				if (mGsubTable == null)
				{
					list = null;
				}
				else
				{
					list = new Dictionary<UInt16, UInt16>();

					// The false list is merged first, so on a shared key the mapping from the true
					// list wins. If both lists are null, the result is an empty dictionary.
					IDictionary<UInt16, UInt16> list1 = mGsubTable.GetVirticalConvertList(false);
					if (list1 != null)
					{
						foreach (UInt16 key in list1.Keys)
						{
							list[key] = list1[key];
						}
					}

					IDictionary<UInt16, UInt16> list2 = mGsubTable.GetVirticalConvertList(true);
					if (list2 != null)
					{
						foreach (UInt16 key in list2.Keys)
						{
							list[key] = list2[key];
						}
					}
				}

				return list;
			}
		}

		#endregion
		#region "NameTable"

		public string FamilyName
		{
			get { return mNameTable.FamilyName; }
		}

		public IDictionary<System.Globalization.CultureInfo, string> FamilyNames
		{
			get { return mNameTable.FamilyNames; }
		}

		public string SubFamilyName
		{
			get { return mNameTable.SubFamilyName; }
		}

		public IDictionary<System.Globalization.CultureInfo, string> SubFamilyNames
		{
			get { return mNameTable.SubFamilyNames; }
		}

		public string UniqueFontIdentifier
		{
			get { return mNameTable.UniqueFontIdentifier; }
		}

		public IDictionary<System.Globalization.CultureInfo, string> UniqueFontIdentifiers
		{
			get { return mNameTable.UniqueFontIdentifiers; }
		}

		public string FullFamilyName
		{
			get { return mNameTable.FullFamilyName; }
		}

		public IDictionary<System.Globalization.CultureInfo, string> FullFamilyNames
		{
			get { return mNameTable.FullFamilyNames; }
		}

		#endregion
	}

	#endregion
}
