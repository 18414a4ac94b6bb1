namespace DalleTro.FontInfo
{
    /// <summary>
    /// The fixed-size font file header: six 16-bit fields, 12 bytes in total. The major and minor
    /// halves together make up the 32-bit version tag.
    /// </summary>
    class OffsetTable
    {
        /// <summary>
        /// 0x0000 BYTEを1として、4byteで0x00010000 or ‘true’ or
        /// ‘typ1’ = 0x74797031
        /// majorVersionに最上位2byte、minor versionに下位2byte格納
        /// </summary>
        ushort mMajorVersion;
        /// <summary>
        /// 0x0000 BYTEを1として、4byteで0x00010000 or ‘true’ or
        /// ‘typ1’ = 0x74797031
        /// majorVersionに最上位2byte、minor versionに下位2byte格納
        /// </summary>
        ushort mMinorVersion;

        ushort mNumTables;
        ushort mSearchRange;
        ushort mEntrySelector;
        ushort mRangeShift;

        /// <summary>
        /// 0x0000 BYTEを1として、4byteで0x00010000 or ‘true’ or
        /// ‘typ1’ = 0x74797031
        /// majorVersionに最上位2byte、minor versionに下位2byte格納
        /// </summary>
        public ushort SfntVersionMajor
        {
            get { return mMajorVersion; }
        }
        /// <summary>
        /// 0x0000 BYTEを1として、4byteで0x00010000 or ‘true’ or
        /// ‘typ1’ = 0x74797031
        /// majorVersionに最上位2byte、minor versionに下位2byte格納
        /// </summary>
        public ushort SfntVersionMinor
        {
            get { return mMinorVersion; }
        }
        public ushort NumTables
        {
            get { return mNumTables; }
        }
        public ushort SearchRange
        {
            get { return mSearchRange; }
        }
        public ushort EntrySelector
        {
            get { return mEntrySelector; }
        }
        public ushort RangeShift
        {
            get { return mRangeShift; }
        }

        /// <summary>
        /// Reads the fields in header order. This order must match Write exactly, or files will not
        /// round-trip. Byte order is handled by FontDataReader.
        /// </summary>
        public void Read(FontDataReader fontDataReader)
        {
            mMajorVersion = fontDataReader.ReadUInt16();
            mMinorVersion = fontDataReader.ReadUInt16();
            mNumTables = fontDataReader.ReadUInt16();
            mSearchRange = fontDataReader.ReadUInt16();
            mEntrySelector = fontDataReader.ReadUInt16();
            mRangeShift = fontDataReader.ReadUInt16();
        }

        /// <summary>
        /// Writes the values exactly as read. SearchRange, EntrySelector and RangeShift are not
        /// recomputed from NumTables.
        /// </summary>
        public void Write(FontDataWriter fontDataWriter)
        {
            fontDataWriter.Write(mMajorVersion);
            fontDataWriter.Write(mMinorVersion);
            fontDataWriter.Write(mNumTables);
            fontDataWriter.Write(mSearchRange);
            fontDataWriter.Write(mEntrySelector);
            fontDataWriter.Write(mRangeShift);
        }
    }
}
