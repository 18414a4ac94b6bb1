/*
 * Parses the OpenType name table from a font stream into NameRecord objects and answers name
 * lookups for platform 3, the Windows platform in that table format, whose language IDs are
 * Windows LCIDs. Read must run before any name property; each property calls GetDefaultName for
 * one preferred string or GetNames for a per-culture dictionary, using name IDs 1 to 4 for family,
 * subfamily, unique identifier and full name. Both helpers scan every record on each call, so
 * nothing is cached.
 */
using System.Collections.Generic;
using System.Globalization;

namespace DalleTro.FontInfo
{
    /// <summary>
    /// 名称テーブルを扱うクラスです
    /// </summary>
    internal class NameTable
    {
        /// <summary>
        /// 名称テーブルのタグ
        /// </summary>
        public const string Tag = "name";

        /// <summary>
        /// フォーマット
        /// </summary>
        private ushort mFormat;

        /// <summary>
        /// 名称テーブルのリスト
        /// </summary>
        private List<NameRecord> mNameRecords;

        /// <summary>
        /// インスタンスを初期化します
        /// </summary>
        public NameTable()
        {
            mNameRecords = new List<NameRecord>();
        }

        /// <summary>
        /// フォーマットを取得します
        /// </summary>
        public ushort Format
        {
            get
            {
                return mFormat;
            }
        }

        /// <summary>
        /// 名称テーブルのリストを取得します
        /// </summary>
        public IList<NameRecord> NameRecords
        {
            get
            {
                // The mutable list itself is returned, so callers can add or remove records and
                // change what the lookups find.
                return mNameRecords;
            }
        }

        /// <summary>
        /// フォント ファミリ名を取得します
        /// </summary>
        public string FamilyName
        {
            get
            {
                string familyName = GetDefaultName(3, 1);
                return (familyName);
            }
        }

        /// <summary>
        /// フォント ファミリ名の辞書を取得します
        /// </summary>
        public IDictionary<CultureInfo, string> FamilyNames
        {
            get
            {
                Dictionary<CultureInfo, string> familyNames = GetNames(3, 1);
                return (familyNames);
            }
        }

        /// <summary>
        /// サブファミリ名を取得します
        /// </summary>
        public string SubFamilyName
        {
            get
            {
                string subFamilyName = GetDefaultName(3, 2);
                return (subFamilyName);
            }
        }

        /// <summary>
        /// サブファミリ名の辞書を取得します
        /// </summary>
        public IDictionary<CultureInfo, string> SubFamilyNames
        {
            get
            {
                Dictionary<CultureInfo, string> subFamilyNames = GetNames(3, 2);
                return (subFamilyNames);
            }
        }

        /// <summary>
        /// ユニーク フォント識別子を取得します
        /// </summary>
        public string UniqueFontIdentifier
        {
            get
            {
                string uniqueFontIdentifier = GetDefaultName(3, 3);
                return (uniqueFontIdentifier);
            }
        }

        /// <summary>
        /// ユニーク フォント識別子の辞書を取得します
        /// </summary>
        public IDictionary<CultureInfo, string> UniqueFontIdentifiers
        {
            get
            {
                Dictionary<CultureInfo, string> uniqueFontIdentifiers = GetNames(3, 3);
                return (uniqueFontIdentifiers);
            }
        }

        /// <summary>
        /// フル フォント名を取得します
        /// </summary>
        public string FullFamilyName
        {
            get
            {
                string fullFamilyName = GetDefaultName(3, 4);
                return (fullFamilyName);
            }
        }

        /// <summary>
        /// フル フォント名の辞書を取得します
        /// </summary>
        public IDictionary<CultureInfo, string> FullFamilyNames
        {
            get
            {
                Dictionary<CultureInfo, string> fullFamilyNames = GetNames(3, 4);
                return (fullFamilyNames);
            }
        }

        /// <summary>
        /// テーブルを読み込みます
        /// </summary>
        /// <param name="fontDataReader">フォント データを読み込むオブジェクト</param>
        /// <param name="offset">オフセット</param>
        public void Read(FontDataReader fontDataReader, long offset)
        {
            // 以前のデータを消去
            mNameRecords.Clear();

            // オフセット
            fontDataReader.BaseStream.Position = offset;

            // フォーマットを読み込みます
            mFormat = fontDataReader.ReadUInt16();

            // カウント
            ushort count = fontDataReader.ReadUInt16();

            // 文字オフセット取得
            ushort stringOffset = fontDataReader.ReadUInt16();

            // 各記録を読み込みます
            for (int i = 0; i < (int)count; i++)
            {
                // stringOffset is relative to the table start, so each record gets offset +
                // stringOffset as its string base; NameRecord.Read puts the stream position back
                // after reading its string, so the records stored back to back after the header
                // are read in sequence. Example: a table at 1000 whose header gives 42 yields a
                // string base of 1042.
                NameRecord record = new NameRecord();
                record.Read(fontDataReader, offset + (long)stringOffset);
                mNameRecords.Add(record);
            }
        }

        /// <summary>
        /// 指定したプラットフォーム ID と名前 ID に該当する名前を取得します
        /// </summary>
        /// <param name="platformId">プラットフォーム ID</param>
        /// <param name="nameId">名前 ID</param>
        /// <returns>名前</returns>
        private string GetDefaultName(ushort platformId, ushort nameId)
        {
            string name;

            // InstalledUICulture is the language the OS was installed with, not the current
            // thread's UI culture; its LCID is compared with each record's language ID.
            int uiLcid = CultureInfo.InstalledUICulture.LCID;
            CultureInfo enUSculture = CultureInfo.GetCultureInfo("en-US");
            int enUSlcid = enUSculture.LCID;

            string fallbackName = string.Empty;
            string localName = string.Empty;
            string enUSname = string.Empty;

            // Only records matching both IDs count; the first one with a non-empty name becomes
            // the fallback, while for the local and en-US languages a later duplicate overwrites
            // an earlier one.
            foreach (NameRecord record in mNameRecords)
            {
                // プラットフォーム ID と名前 ID が一致するか？
                if (record.PlatformId == platformId && record.NameId == nameId)
                {
                    // 最初の発見した名前を代替とします
                    if (string.IsNullOrEmpty(fallbackName))
                        fallbackName = record.Name;

                    // 言語 ID を確認します
                    ushort languageId = record.LanguageId;



                    if (languageId == uiLcid)
                    {
                        localName = record.Name;
                    }

                    else if (languageId == enUSlcid)
                    {
                        enUSname = record.Name;
                    }
                }
            }

            // The preference is installed UI language, then en-US, then the first match; with no
            // match the result is an empty string, not null. Example: on a Japanese install with
            // Japanese and en-US family records the Japanese name is returned, and on a French
            // install with the same records the en-US one.
            if (!string.IsNullOrEmpty(localName)) name = localName;
            else if (!string.IsNullOrEmpty(enUSname)) name = enUSname;
            else name = fallbackName;

            return (name);
        }

        /// <summary>
        /// 指定したプラットフォーム ID と名前 ID の辞書を取得します
        /// </summary>
        /// <param name="platformId">プラットフォーム ID</param>
        /// <param name="nameId">名前 ID</param>
        /// <returns>言語・地域ごとの名前を格納する辞書</returns>
        private Dictionary<CultureInfo, string> GetNames(ushort platformId, ushort nameId)
        {
            // 結果
            Dictionary<CultureInfo, string> result = new Dictionary<CultureInfo, string>();

            // 一致するプラットフォーム ID と名前 ID から辞書を形成
            CultureInfo culture;
            // Unlike GetDefaultName, every matching language is kept, keyed by its CultureInfo; an
            // empty table or no match returns an empty dictionary.
            foreach (NameRecord record in mNameRecords)
            {
                if (record.PlatformId == platformId && record.NameId == nameId)
                {
                    // GetCultureInfo throws CultureNotFoundException for a language ID Windows
                    // does not know, so such a record is skipped.
                    try
                    {
                        culture = CultureInfo.GetCultureInfo((int)record.LanguageId);
                    }
                    catch (CultureNotFoundException)
                    {
                        continue;
                    }
                    // Indexer assignment means a later record for the same culture replaces an
                    // earlier one instead of throwing on a duplicate key.
                    result[culture] = record.Name;
                }
            }

            return (result);
        }
    }
}
