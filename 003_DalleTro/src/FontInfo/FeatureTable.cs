/*
 * Reads one feature record into memory: a 16-bit parameter word followed by a counted run of
 * 16-bit lookup indexes, taken from a FontDataReader. The tag is fixed at construction, and Read
 * fills the other two values. Read seeks to the absolute offset it is given, so it can be called
 * again on the same instance. The LookupListIndexes property returns the same list instance every
 * time, and that list is refilled in place.
 */
using System.Collections.Generic;

namespace DalleTro.FontInfo
{
    /// <summary>
    /// 機能テーブル
    /// </summary>
    class FeatureTable
    {
        /// <summary>
        /// タグ
        /// </summary>
        private string mTag;
        /// <summary>
        /// 機能の追加パラメータ
        /// </summary>
        private ushort mFeatureParams;
        /// <summary>
        /// ルックアップテーブルのIDリスト
        /// </summary>
        private List<ushort> mLookupListIndexes;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="tag">タグ</param>
        public FeatureTable(string tag)
        {
            mTag = tag;
            mLookupListIndexes = new List<ushort>();
        }

        /// <summary>
        /// タグ
        /// </summary>
        public string Tag
        {
            get { return mTag; }
        }

        /// <summary>
        /// 機能の追加パラメータ
        /// </summary>
        public ushort FeatureParams
        {
            get { return mFeatureParams; }
        }

        /// <summary>
        /// ルックアップテーブルのIDリスト
        /// </summary>
        public List<ushort> LookupListIndexes
        {
            get { return mLookupListIndexes; }
        }

        /// <summary>
        /// 機能テーブルを読み込む
        /// </summary>
        /// <param name="reader">フォントデータリーダ</param>
        /// <param name="offset">機能テーブルのオフセット</param>
        public void Read(FontDataReader reader, long offset)
        {
            // Clearing first stops a repeated Read from appending onto indexes left over from an
            // earlier call.
            mLookupListIndexes.Clear();
            // The offset is absolute within the stream, so any earlier position of the reader does
            // not matter.
            reader.BaseStream.Position = offset;

            mFeatureParams = reader.ReadUInt16();

            // A count of zero leaves the list empty, and the 16-bit count caps the list at 65535
            // entries.
            ushort lookupIndexCount = reader.ReadUInt16();
            for (int i = 0; i < lookupIndexCount; i++)
            {
                ushort lookupIndex = reader.ReadUInt16();
                mLookupListIndexes.Add(lookupIndex);
            }
        }
    }
}
