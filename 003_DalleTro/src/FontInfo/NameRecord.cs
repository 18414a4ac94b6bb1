using System.Text;

namespace DalleTro.FontInfo
{
    /// <summary>
    /// 名前テーブルの記録を扱うクラス
    /// </summary>
    internal class NameRecord
    {
        /// <summary>
        /// プラットフォーム ID
        /// </summary>
        private ushort mPlatformId;

        /// <summary>
        /// エンコード ID
        /// </summary>
        private ushort mEncodingId;

        /// <summary>
        /// 言語 ID
        /// </summary>
        private ushort mLanguageId;

        /// <summary>
        /// 名前 ID
        /// </summary>
        private ushort mNameId;

        /// <summary>
        /// 文字列
        /// </summary>
        private string mName;

        /// <summary>
        /// インスタンスを初期化します
        /// </summary>
        public NameRecord()
        {
        }

        /// <summary>
        /// プラットフォーム IDを取得します
        /// </summary>
        public ushort PlatformId
        {
            get
            {
                // Values are as read from the font; no validation of the platform or encoding is
                // done here.
                return mPlatformId;
            }
        }

        /// <summary>
        /// エンコード IDを取得します
        /// </summary>
        public ushort EncodingId
        {
            get
            {
                return mEncodingId;
            }
        }

        /// <summary>
        /// 言語 IDを取得します
        /// </summary>
        public ushort LanguageId
        {
            get
            {
                return mLanguageId;
            }
        }

        /// <summary>
        /// 名前 IDを取得します
        /// </summary>
        public ushort NameId
        {
            get
            {
                return mNameId;
            }
        }

        /// <summary>
        /// 名前を取得します
        /// </summary>
        public string Name
        {
            get
            {
                return mName;
            }
        }

        /// <summary>
        /// 名前レコードを読み込みます
        /// </summary>
        /// <param name="fontDataReader">フォント データを読み込むオブジェクト</param>
        /// <param name="stringOffset">文字列オフセット</param>
        public void Read(FontDataReader fontDataReader, long stringOffset)
        {
            // プラットフォーム ID
            mPlatformId = fontDataReader.ReadUInt16();

            // エンコード ID
            mEncodingId = fontDataReader.ReadUInt16();

            // 言語 ID
            mLanguageId = fontDataReader.ReadUInt16();

            // 名前 ID
            mNameId = fontDataReader.ReadUInt16();

            // 文字列長
            ushort length = fontDataReader.ReadUInt16();

            // 文字列オフセット
            ushort offset = fontDataReader.ReadUInt16();

            // 位置を保存
            long position = fontDataReader.BaseStream.Position;

            // 文字列オフセットへ移動
            fontDataReader.BaseStream.Position = stringOffset + (long)offset;

            //  文字コードの名称を取得する
            Encoding fontencoding = Encoding.GetEncoding("unicodeFFFE");

            // 名前を読み込みます
            mName = fontDataReader.ReadString(length, fontencoding);

            // 位置を復帰
            fontDataReader.BaseStream.Position = position;
        }
    }
}
