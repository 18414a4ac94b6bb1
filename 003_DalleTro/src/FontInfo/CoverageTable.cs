/*
 * Reads an OpenType coverage table at a given stream offset into a flat list of glyph IDs, which
 * GlyphIds exposes as a read-only view of that same list.
 */
using System.Collections.Generic;

namespace DalleTro.FontInfo
{
    /// <summary>
    /// 適用範囲テーブルを管理するクラス
    /// </summary>
    internal class CoverageTable
    {
        /// <summary>
        /// グリフ ID リスト
        /// </summary>
        private List<ushort> mGlyphIds;

        /// <summary>
        /// インスタンスを初期化します
        /// </summary>
        public CoverageTable()
        {
            mGlyphIds = new List<ushort>();
        }

        /// <summary>
        /// グリフIDのリストを取得します
        /// </summary>
        public IList<ushort> GlyphIds
        {
            get
            {
                // AsReadOnly wraps the live list, so a later Read changes what an earlier caller
                // sees.
                return mGlyphIds.AsReadOnly();
            }
        }

        /// <summary>
        /// テーブルを読み込みます
        /// </summary>
        /// <param name="reader">バイナリ表現の生データを読み込むオブジェクト</param>
        /// <param name="offset">オフセット</param>
        public void Read(FontDataReader reader, long offset)
        {
            // Clearing first makes a repeated Read replace rather than append; a format other than
            // 1 or 2 leaves the list empty.
            mGlyphIds.Clear();

            reader.BaseStream.Position = offset;

            // フォーマット
            ushort coverageFormat = reader.ReadUInt16();

            switch (coverageFormat)
            {
                case 1:
                    // グリフ カウント
                    ushort glyphCount = reader.ReadUInt16();

                    // グリフ
                    for (int i = 0; i < (int)glyphCount; i++)
                    {
                        ushort glyphId = reader.ReadUInt16();
                        mGlyphIds.Add(glyphId);
                    }
                    break;

                case 2:
                    // レンジ カウント
                    ushort rangeCount = reader.ReadUInt16();

                    // レンジ
                    for (int i = 0; i < (int)rangeCount; i++)
                    {
                        ushort startGlyphId = reader.ReadUInt16();
                        ushort endGlyphId = reader.ReadUInt16();
                        // The start coverage index is read only to move the stream past it.
                        reader.ReadUInt16(); // CoverageIndex
                        // The loop variable is an int, so an end ID of 65535 ends the loop instead
                        // of wrapping around; a range 10..12 adds 10, 11 and 12, and a range whose
                        // end is below its start adds nothing.
                        for (int glyphId = startGlyphId; glyphId <= endGlyphId; glyphId++)
                        {
                            mGlyphIds.Add((ushort)glyphId);
                        }
                    }
                    break;
            }
        }
    }
}
