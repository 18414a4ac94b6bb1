/*
 * Keeps help page descriptions keyed by id, read from a HelpPages XML element that carries a
 * ProjectType attribute. Read fills the dictionary from HelpPage children through
 * HelpPageInfo.Read. GetPageInfo looks an id up and falls back to the entry stored under the empty
 * id.
 */
using System.Xml;
using System.Collections.Generic;

namespace DalleTro.Help
{
    public class HelpPageInfoCollection
    {
        public const string TAG_HelpPages = "HelpPages";
        private const string TAG_ProjectType = "ProjectType";
        //============================================================
        //メンバー変数宣言
        private string mProjectType;
        private Dictionary<string, HelpPageInfo> mHelpPageInfos;

        //============================================================
        //コンストラクタ
        public HelpPageInfoCollection()
        {
            mProjectType = string.Empty;
            mHelpPageInfos  = new Dictionary<string, HelpPageInfo>();
        }

        //============================================================
        //プロパティ定義
        public string ProjectType
        {
            get { return mProjectType; }
        }

        //============================================================
        //メソッド定義
        public HelpPageInfo GetPageInfo(string helpId)
        {
            HelpPageInfo pageInfo = null;

            try
            {
                // The dictionary indexer throws both for a missing key and for a null helpId. Both
                // cases land in the catch and lead to the fallback.
                pageInfo = mHelpPageInfos[helpId];
            }
            catch
            {
                pageInfo = null;
            }

            if (pageInfo == null)
            {
                try
                {
                    // The entry with an empty id acts as the default page. Without one, the result
                    // is null.
                    pageInfo = mHelpPageInfos[string.Empty];
                }
                catch
                {
                    pageInfo = null;
                }
            }

            return pageInfo;

        }

        public static HelpPageInfoCollection Read(XmlReader reader)
        {
            HelpPageInfoCollection helpPageInfoCollections = new HelpPageInfoCollection();
            helpPageInfoCollections.mHelpPageInfos.Clear();

            // If the reader is not already on HelpPages, it moves to the next HelpPages
            // descendant. ReadStartElement below fails if the reader still is not on one.
            if (!reader.IsStartElement(TAG_HelpPages))
            {
                reader.ReadToDescendant(TAG_HelpPages);
            }

            string strWk = reader.GetAttribute(TAG_ProjectType);
            if (strWk == null)
            {
                helpPageInfoCollections.mProjectType = string.Empty;
            }
            else
            {
                helpPageInfoCollections.mProjectType = strWk;
            }

            // IsEmptyElement must be read before ReadStartElement moves past the start tag. An
            // empty HelpPages element has no end tag, so returning early avoids calling
            // ReadEndElement.
            bool isEmptyElement = reader.IsEmptyElement;
            reader.ReadStartElement(TAG_HelpPages);
            if (isEmptyElement)
            {
                return helpPageInfoCollections;
            }
            // Loops until the matching end tag or the end of input. Other elements are stepped
            // over one node at a time, so their children are visited too.
            while ((reader.NodeType != XmlNodeType.EndElement || reader.Name != TAG_HelpPages) && !reader.EOF)
            {
                if (reader.IsStartElement())
                {
                    switch (reader.Name)
                    {
                        // Dictionary.Add throws on a duplicate Id, which ends the whole read with
                        // that exception.
                        case "HelpPage":
                            //①読み込み
                            HelpPageInfo helpPageInfo = HelpPageInfo.Read(reader);

                            //②登録
                            helpPageInfoCollections.mHelpPageInfos.Add(helpPageInfo.Id, helpPageInfo);

                            break;

                        default:
                            //読み込み先要素なしでーーー
                            reader.Read();
                            break;
                    }
                }
                else
                {
                    reader.Read();
                }
            }
            reader.ReadEndElement();

            return helpPageInfoCollections;
        }
    }
}
