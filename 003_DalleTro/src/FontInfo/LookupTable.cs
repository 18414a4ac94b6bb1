/*
 * Parses one lookup table of a font's glyph substitution data from a stream and keeps the
 * single-substitution subtables it finds. Read seeks to the table, reads type, flag and subtable
 * count, then follows each subtable offset, relative to the lookup's own start, and returns to the
 * offset list after each subtable. Lookups of any other type keep their header values but get no
 * subtables. The properties expose what the last Read stored.
 */
using System.Collections.Generic;

namespace DalleTro.FontInfo
{
    /// <summary>
    /// ルックアップテーブルを表すクラスです。
    /// </summary>
    internal class LookupTable
    {
        #region フィールド
        /// <summary>
        /// Holds the lookup type read from the table; only value 1 has its subtables parsed.
        /// </summary>
        private ushort mLookupType; // ルックアップテーブルの種類
        private ushort mLookupFlag; // ルックアップテーブルのフラグ

        /// <summary>
        /// Filled only when the lookup type is single substitution; stays empty for every other
        /// type.
        /// </summary>
        private List<SingleSubstitutionSubtable> mSingleSubstitutionSubtables;
        private ushort mMarkFilteringSet; // このルックアップのアウトライングリフ対象外のグリフを含むサブテーブルで、どのフィルタリングベースを使うか
        #endregion

        #region コンストラクタ

        /// <summary>
        /// インスタンスを初期化します。
        /// </summary>
        public LookupTable()
        {
            this.mSingleSubstitutionSubtables = new List<SingleSubstitutionSubtable>();
        }
        #endregion

        #region 型定義

        /// <summary>
        /// 合字にて使用するGsubテーブルのLookupTypeタグです
        /// </summary>
        public enum GsubLookupType : ushort
        {
            /// <summary>
            /// グリフを別のグリフに置換する
            /// </summary>
            SingleSubstitution = 1,
        }

        #endregion

        #region プロパティ
        /// <summary>
        /// ルックアップテーブルの種類を取得します。
        /// </summary>
        public ushort LookupType
        {
            get { return this.mLookupType; }
        }

        /// <summary>
        /// ルックアップテーブルのフラグを取得します。
        /// </summary>
        public ushort LookupFlag
        {
            get { return this.mLookupFlag; }
        }

        /// <summary>
        /// このルックアップ中の SingleSubstitutionSubtable を列挙します。
        /// </summary>
        public IList<SingleSubstitutionSubtable> SingleSubstitutionSubtables
        {
            get { return this.mSingleSubstitutionSubtables; }
        }

        /// <summary>
        /// このルックアップのアウトライングリフ対象外のグリフを含むサブテーブルで、どのフィルタリングベースを使うかを取得します。
        /// </summary>
        public ushort MarkFilteringSet
        {
            get { return this.mMarkFilteringSet; }
        }
        #endregion

        #region メソッド
        /// <summary>
        /// 指定されたストリームからルックアップテーブルを読み込みます。
        /// </summary>
        /// <param name="reader">
        /// テーブルを読み込むためのストリーム。
        /// </param>
        /// <param name="offset">
        /// テーブルのファイル先頭からのオフセット。
        /// </param>
        public void Read(FontDataReader reader, long offset)
        {
            // Clearing first lets the same instance be read again without keeping subtables from a
            // previous table.
            this.mSingleSubstitutionSubtables.Clear();

            // Offsets in the font are absolute from the file start for this table, so the stream
            // is placed there before the header is read.
            reader.BaseStream.Position = offset;

            this.mLookupType = reader.ReadUInt16();
            this.mLookupFlag = reader.ReadUInt16();

            ushort subTableCount = reader.ReadUInt16();
            for (int i = 0; i < subTableCount; i++)
            {
                // Each offset is relative to the lookup table start, not the file: with offset
                // 0x100 and a subtable offset 0x20, the subtable is read at 0x120.
                int subTableOffset = reader.ReadUInt16();

                // The position after this offset entry is saved because reading a subtable moves
                // the stream elsewhere.
                long savePosition = reader.BaseStream.Position;

                switch (this.mLookupType)
                {
                    case ((ushort)GsubLookupType.SingleSubstitution):
                        SingleSubstitutionSubtable subtable = new SingleSubstitutionSubtable();

                        subtable.Read(reader, offset + subTableOffset);
                        this.mSingleSubstitutionSubtables.Add(subtable);

                        break;

                    // Other lookup types are skipped, but their offset entry has still been
                    // consumed so the loop stays aligned.
                    default:
                        break;
                }

                // Returning to the saved position makes the next iteration read the next offset
                // instead of subtable data.
                reader.BaseStream.Position = savePosition;
            }

            // After the loop the stream sits just past the offset array, so this reads the ushort
            // that follows it.
            this.mMarkFilteringSet = reader.ReadUInt16();

            return;
        }
        #endregion
    }
}
