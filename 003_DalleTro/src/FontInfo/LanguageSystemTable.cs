/*
 * Holds one OpenType language system table: its tag, whether it is the default entry, and the list
 * of feature indexes it refers to.
 */
using System.Collections.Generic;

namespace DalleTro.FontInfo
{
    class LanguageSystemTable
    {
        public LanguageSystemTable(bool isDefault, string tag)
        {
            mIsDefault = isDefault;
            mTag = tag;
            mFeatureIndexes = new List<ushort>();
        }

        private bool mIsDefault;
        public bool IsDefault
        {
            get { return mIsDefault; }
        }

        private string mTag;
        public string Tag
        {
            get { return mTag; }
        }

        private ushort mLookupOrder;
        public ushort LookupOrder
        {
            get { return mLookupOrder; }
        }

        private ushort mReqFeatureIndex;
        public ushort ReqFeatureIndex
        {
            get { return mReqFeatureIndex; }
        }

        private List<ushort> mFeatureIndexes;
        public IList<ushort> FeatureIndexList
        {
            get { return mFeatureIndexes; }
        }

        /// <summary>
        /// Seeks to offset as an absolute stream position, then reads LookupOrder, the required
        /// feature index, and a count followed by that many 16-bit feature indexes. The list is
        /// cleared first, so a second Read replaces the list instead of adding to it.
        /// </summary>
        public void Read(FontDataReader reader, long offset)
        {
            mFeatureIndexes.Clear();

            reader.BaseStream.Position = offset;
            mLookupOrder = reader.ReadUInt16();
            mReqFeatureIndex = reader.ReadUInt16();

            ushort featureCount = reader.ReadUInt16();
            for (int i = 0; i < featureCount; ++i)
            {
                ushort index = reader.ReadUInt16();
                mFeatureIndexes.Add(index);
            }
        }
    }
}
