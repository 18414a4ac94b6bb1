/*
 * Loads a font's GSUB table from a FontDataReader and derives a glyph substitution map for
 * vertical text from it. Read parses the header, then walks the script, feature and lookup lists,
 * building child tables from offsets measured from each list's start. After each child read it
 * puts the stream back so the next record is read in sequence. GetVirticalConvertList picks the
 * "vert" or "vrt2" feature through the "kana" script and merges the single substitutions of the
 * lookups that feature references. Call Read first; before that the lists are empty and the map
 * comes back empty.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace DalleTro.FontInfo
{
	/// <summary>
	/// フォントの組み込み縦書き用グリフ置き換え情報テーブルを表すクラスです。
	/// </summary>
	internal class GsubTable
	{
		/// <summary>
		/// テーブルのタグを表す文字列を取得します。
		/// </summary>
		public const string Tag = "GSUB";

		private UInt16 mMajourVersion;
		private UInt16 mMinorVersion;
		private List<ScriptTable> mScriptTables;
		private List<FeatureTable> mFeatureTables;
		private List<LookupTable> mLookupTables;

		/// <summary>
		/// DalleTro.FontInfo.GsubTableクラスのインスタンスを初期化します。
		/// </summary>
		public GsubTable()
		{
			this.mScriptTables = new List<ScriptTable>();
			this.mFeatureTables = new List<FeatureTable>();
			this.mLookupTables = new List<LookupTable>();
		}

		/// <summary>
		/// テーブルのメジャーバージョンを取得します。
		/// </summary>
		public UInt16 MajourVersion { get { return this.mMajourVersion; } }

		/// <summary>
		/// テーブルのマイナーバージョンを取得します。
		/// </summary>
		public UInt16 MinorVersion { get { return this.mMinorVersion; } }

		/// <summary>
		/// このテーブルに関連付けられているScript List Tableを取得します。
		/// </summary>
		public IList<ScriptTable> ScriptTables { get { return this.mScriptTables.AsReadOnly(); } }

		/// <summary>
		/// このテーブルに関連付けられているFeature List Tableを取得します。
		/// </summary>
		public IList<FeatureTable> FeatureTables { get { return this.mFeatureTables.AsReadOnly(); } }

		/// <summary>
		/// このテーブルに関連付けられているLookup List Tableを取得します。
		/// </summary>
		public IList<LookupTable> LookupTables { get { return this.mLookupTables.AsReadOnly(); } }

		/// <summary>
		/// 指定したFontDataReaderからGSUBテーブルの情報を読み込みます。
		/// </summary>
		/// <param name="reader">読み込んだデータを返すバイナリデータリーダーです。</param>
		/// <param name="offset">
		/// GSUBテーブルデータの先頭を示す、ストリームの
		/// 先頭からのオフセットをバイト単位で指定します。
		/// </param>
		public void Read(FontDataReader reader, Int64 offset)
		{
			// Clear
			this.mScriptTables.Clear();
			this.mFeatureTables.Clear();
			this.mLookupTables.Clear();

			// Header
			reader.BaseStream.Position = offset;
			this.mMajourVersion = reader.ReadUInt16();
			this.mMinorVersion = reader.ReadUInt16();
			// The three list offsets are measured from the start of the GSUB table, which is why
			// each is added to offset below.
			UInt16 scriptListOffset = reader.ReadUInt16();
			UInt16 featureListOffset = reader.ReadUInt16();
			UInt16 lookupListOffset = reader.ReadUInt16();

			// ScriptList
			reader.BaseStream.Position = offset + scriptListOffset;
			UInt16 scriptRecordCount = reader.ReadUInt16();
			for (int i = 0; i < scriptRecordCount; i++)
			{
				String tag = reader.ReadString(4, Encoding.ASCII);
				UInt16 scriptTableOffset = reader.ReadUInt16();
				Int64 position = reader.BaseStream.Position;
				ScriptTable table = new ScriptTable(tag);
				// A script table's offset is measured from the ScriptList start, so with offset
				// 1000, scriptListOffset 10 and scriptTableOffset 30 the table is read at byte
				// 1040.
				table.Read(reader, offset + scriptListOffset + scriptTableOffset);
				this.mScriptTables.Add(table);
				// The child Read moves the stream, so the saved position is restored to continue
				// with the next tag and offset record.
				reader.BaseStream.Position = position;
			}

			// FeatureList
			reader.BaseStream.Position = offset + featureListOffset;
			UInt16 featureRecordCount = reader.ReadUInt16();
			for (int i = 0; i < featureRecordCount; i++)
			{
				String tag = reader.ReadString(4, Encoding.ASCII);
				UInt16 featureTableOffset = reader.ReadUInt16();
				Int64 position = reader.BaseStream.Position;
				FeatureTable table = new FeatureTable(tag);
				table.Read(reader, offset + featureListOffset + featureTableOffset);
				this.mFeatureTables.Add(table);
				reader.BaseStream.Position = position;
			}

			// LookupList
			reader.BaseStream.Position = offset + lookupListOffset;
			UInt16 lookupCount = reader.ReadUInt16();
			for (int i = 0; i < lookupCount; i++)
			{
				// Lookup list records carry no tag, only a 16-bit offset, so each record is two
				// bytes.
				UInt16 lookupOffset = reader.ReadUInt16();
				Int64 position = reader.BaseStream.Position;
				LookupTable table = new LookupTable();
				table.Read(reader, offset + lookupListOffset + lookupOffset);
				this.mLookupTables.Add(table);
				reader.BaseStream.Position = position;
			}
		}

		/// <summary>
		/// 縦書フォームを示す文字コードの置き換え情報を取得します。
		/// </summary>
		/// <param name="enableAdvanced">高度な組み込み縦書きを取得するかどうかを示す値を指定します。</param>
		public IDictionary<UInt16, UInt16> GetVirticalConvertList(Boolean enableAdvanced)
		{
			// FeatureTableの取得
			String tag = enableAdvanced ? "vrt2" : "vert";
			FeatureTable featureTable = null;
			foreach (ScriptTable script in this.mScriptTables)
			{
				if (script.Tag == "kana")
				{
					// Only the first language system table of the script is consulted, and each
					// index points into mFeatureTables in the order Read filled it.
					foreach (UInt16 index in script.LanguageSystemTables[0].FeatureIndexList)
					{
						FeatureTable item = this.mFeatureTables[index];
						if (item.Tag == tag)
						{
							featureTable = item;
							break;
						}
					}
				}
				// The search ends at the first "kana" script whose feature list holds the wanted
				// tag.
				if (featureTable != null)
				{
					break;
				}
			}

			// 置き換え情報を作成
			Dictionary<UInt16, UInt16> list = new Dictionary<UInt16, UInt16>();
			if (featureTable != null)
			{
				foreach (UInt16 index in featureTable.LookupListIndexes)
				{
					LookupTable item = this.mLookupTables[index];
					foreach (SingleSubstitutionSubtable subtable in item.SingleSubstitutionSubtables)
					{
						var dic = subtable.Substitutions;
						foreach (UInt16 key in dic.Keys)
						{
							// Assigning through the indexer lets a later lookup overwrite an
							// earlier mapping for the same glyph instead of throwing on a
							// duplicate key.
							list[key] = dic[key];
						}
					}
				}
			}
			// When no matching feature was found this is an empty dictionary rather than null.
			return list;
		}
	}
}
