/*
 * Reads one script table of a GSUB Script List from a font stream into language system tables: the
 * default language system first, if the table has one, then one table per language system record
 * in file order. Read can be called again, since it clears earlier results first.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace DalleTro.FontInfo
{
    /// <summary>
    /// スクリプトテーブル（GSUBのScript List中の1スクリプト）
    /// </summary>
    internal class ScriptTable
    {
        /// <summary>
        /// タグ
        /// </summary>
        private string mTag;
        /// <summary>
        /// 言語システムテーブル（既定の言語システムがあれば先頭）
        /// </summary>
        private List<LanguageSystemTable> mLanguageSystemTables;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="tag">タグ</param>
        public ScriptTable(string tag)
        {
            mTag = tag;
            mLanguageSystemTables = new List<LanguageSystemTable>();
        }

        /// <summary>
        /// タグ
        /// </summary>
        public string Tag
        {
            get { return mTag; }
        }

        /// <summary>
        /// 言語システムテーブル（既定の言語システムがあれば先頭）
        /// </summary>
        public IList<LanguageSystemTable> LanguageSystemTables
        {
            // Read-only wrapper over the internal list, so callers cannot add or remove tables but
            // still see the list as Read refills it.
            get { return mLanguageSystemTables.AsReadOnly(); }
        }

        /// <summary>
        /// スクリプトテーブルを読み込む
        /// </summary>
        /// <param name="reader">フォントデータリーダ</param>
        /// <param name="offset">スクリプトテーブルの先頭の、ストリーム先頭からのオフセット</param>
        public void Read(FontDataReader reader, long offset)
        {
            mLanguageSystemTables.Clear();

            reader.BaseStream.Position = offset;
            // Header: a 2-byte offset to the default language system, then the record count;
            // offsets are relative to offset.
            ushort defaultLangSysOffset = reader.ReadUInt16();
            ushort langSysCount = reader.ReadUInt16();

            // 既定の言語システム（オフセット0はなし）
            if (defaultLangSysOffset != 0)
            {
                long position = reader.BaseStream.Position;
                LanguageSystemTable table = new LanguageSystemTable(true, string.Empty);
                // The default table has no tag of its own, so it gets an empty tag and the true
                // flag.
                table.Read(reader, offset + defaultLangSysOffset);
                mLanguageSystemTables.Add(table);
                // Restoring the position after each nested read lets reading continue at the next
                // record, wherever LanguageSystemTable.Read left the stream.
                reader.BaseStream.Position = position;
            }

            // 言語システムレコード（オフセットはスクリプトテーブルの先頭から）
            for (int i = 0; i < langSysCount; i++)
            {
                // Each record is 6 bytes: a 4-byte ASCII tag and a 2-byte offset from the start of
                // this script table.
                string tag = reader.ReadString(4, Encoding.ASCII);
                ushort langSysOffset = reader.ReadUInt16();
                long position = reader.BaseStream.Position;
                LanguageSystemTable table = new LanguageSystemTable(false, tag);
                table.Read(reader, offset + langSysOffset);
                mLanguageSystemTables.Add(table);
                reader.BaseStream.Position = position;
            }
        }
    }
}
