/*
 * Holds one record from a font's table list: a four-character ASCII tag, a checksum, an offset and
 * a length. Read fills the fields in that order from a FontDataReader, and Write emits them in the
 * same order, so a record that is read and written back keeps its layout. ChangeOffset is the only
 * way to change a value after reading, which lets the offset be updated before the record is
 * written.
 */
using System.Text;

namespace DalleTro.FontInfo
{
    class TableRecord
    {
        /// <summary>
        /// タグ名称
        /// </summary>
        public string Tag
        {
            get { return mTag; }
        }
        string mTag;

        /// <summary>
        /// チェックサム値
        /// </summary>
        public uint CheckSum
        {
            get { return mCheckSum; }
        }
        uint mCheckSum;

        /// <summary>
        /// オフセット値
        /// </summary>
        public uint Offset
        {
            get { return mOffset; }
        }
        uint mOffset;

        /// <summary>
        /// 長さ
        /// </summary>
        public uint Length
        {
            get { return mLength; }
        }
        uint mLength;


        public void ChangeOffset(uint offset)
        {
            mOffset = offset;
        }


        /// <summary>
        /// FontData を読み込む
        /// </summary>
        public void Read(FontDataReader fontDataReader)
        {
            mTag = fontDataReader.ReadString(4, Encoding.ASCII);

            mCheckSum = fontDataReader.ReadUInt32();
            mOffset = fontDataReader.ReadUInt32();
            mLength = fontDataReader.ReadUInt32();
        }

        /// <summary>
        /// FontData に書き込む
        /// </summary>
        public void Write(FontDataWriter fontDataWriter)
        {
            fontDataWriter.Write(mTag, Encoding.ASCII);

            fontDataWriter.Write(mCheckSum);
            fontDataWriter.Write(mOffset);
            fontDataWriter.Write(mLength);
        }
    }
}
