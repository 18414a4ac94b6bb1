/*
 * Builds a map from covered glyph IDs to replacement glyph IDs out of a single-substitution
 * subtable. Read seeks to the subtable and reads its format and coverage offset. It then loads the
 * covered glyph list through a CoverageTable and returns to the bytes after the header to compute
 * or read each replacement. The dictionary is cleared on every Read and is exposed as the same
 * instance.
 */
using System.Collections.Generic;

namespace DalleTro.FontInfo
{
    /// <summary>
    /// 単一置換部分テーブル
    /// </summary>
    class SingleSubstitutionSubtable
    {
        /// <summary>
        /// 置換テーブル
        /// </summary>
        private Dictionary<ushort, ushort> mSubstitutions;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public SingleSubstitutionSubtable()
        {
            mSubstitutions = new Dictionary<ushort, ushort>();
        }

        public IDictionary<ushort, ushort> Substitutions
        {
            get { return mSubstitutions; }
        }

        public void Read(FontDataReader reader, long offset)
        {
            mSubstitutions.Clear();
            reader.BaseStream.Position = offset;

            ushort substFormat = reader.ReadUInt16();
            ushort coverageOffset = reader.ReadUInt16();
            // Reading the coverage table moves the stream, so the position just after the header
            // is saved here and restored before the format-specific fields are read.
            long nextPosition = reader.BaseStream.Position;

            CoverageTable coverageTable = new CoverageTable();
            // The coverage offset counts from the start of this subtable, so it is added to
            // offset.
            coverageTable.Read(reader, offset + coverageOffset);
            IList<ushort> indexes = coverageTable.GlyphIds;

            reader.BaseStream.Position = nextPosition;
            switch (substFormat)
            {
                // Calc substitution
                case 0x0001:
                    // Format 1 adds one delta to every covered glyph, and the ushort cast wraps
                    // the sum to 16 bits, e.g. glyph 65535 with delta 2 maps to 1.
                    ushort deltaGlyphId = reader.ReadUInt16();
                    for (int i = 0; i < indexes.Count; i++)
                    {
                        // The indexer overwrites rather than throws, so a glyph listed twice in
                        // the coverage keeps its last mapping.
                        mSubstitutions[indexes[i]] = (ushort)(indexes[i] + deltaGlyphId);
                    }
                    break;

                // Read table substitution
                case 0x0002:
                    ushort glyphCount = reader.ReadUInt16();
                    // Format 2 stops at the shorter of glyphCount and the coverage length, so
                    // surplus entries on either side are ignored; any other format value leaves
                    // the map empty.
                    for (int i = 0; i < glyphCount && i < indexes.Count; i++)
                    {
                        ushort glyphId = reader.ReadUInt16();
                        mSubstitutions[indexes[i]] = glyphId;
                    }
                    break;
            }
        }
    }
}
