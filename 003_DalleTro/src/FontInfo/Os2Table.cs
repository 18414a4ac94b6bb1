namespace DalleTro.FontInfo
{
    /// <summary>
    /// OS/2テーブル（埋め込みライセンスとフォントスタイルのフラグ）
    /// </summary>
    internal class Os2Table
    {
        /// <summary>
        /// 埋め込みライセンスのフラグ(fsType)
        /// </summary>
        private ushort mType;
        /// <summary>
        /// フォントスタイルのフラグ(fsSelection)
        /// </summary>
        private ushort mSelection;

        /// <summary>
        /// 埋め込みライセンスのフラグ(fsType)
        /// </summary>
        public ushort Type
        {
            get { return mType; }
        }

        /// <summary>
        /// フォントスタイルのフラグ(fsSelection)
        /// </summary>
        public ushort Selection
        {
            get { return mSelection; }
        }

        /// <summary>
        /// OS/2テーブルを読み込む
        /// </summary>
        /// <param name="reader">フォントデータリーダ</param>
        /// <param name="offset">テーブルの先頭の、ストリーム先頭からのオフセット</param>
        public void Read(FontDataReader reader, long offset)
        {
            // version(2), xAvgCharWidth(2), usWeightClass(2), usWidthClass(2) の後が fsType
            reader.BaseStream.Position = offset + 8;
            mType = reader.ReadUInt16();
            // fsSelection は先頭から62バイト目
            reader.BaseStream.Position = offset + 62;
            mSelection = reader.ReadUInt16();
        }
    }
}
