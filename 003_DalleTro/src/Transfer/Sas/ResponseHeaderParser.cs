using System.Net;

namespace DalleTro.Transfer.Sas
{
    /// <summary>
    /// レスポンス内ヘッダからのデータ取得クラス
    /// </summary>
    internal class ResponseHeaderParser
    {
        #region HTTPヘッダーフィールド定数

        /// <summary>
        /// X-TELRIVIA-APP-STORAGE-API-VERSION
        /// </summary>
        private const string API_VERSION = "X-TELRIVIA-APP-STORAGE-API-VERSION";

        /// <summary>
        /// X-TELRIVIA-APP-STORAGE-NEXT-SESSION-ID
        /// </summary>
        private const string NEXT_SESSION_ID = "X-TELRIVIA-APP-STORAGE-NEXT-SESSION-ID";

        #endregion

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="httpWebResponse">
        /// <see cref="HttpWebResponse"/>
        /// </param>
        public ResponseHeaderParser(HttpWebResponse httpWebResponse)
        {
            // The response itself is kept, not a copy of its headers, so it must stay open until
            // both getters have been called.
            this.HttpWebResponse = httpWebResponse;
        }

        /// <summary>
        /// <see cref="HttpWebResponse"/>プロパティ
        /// </summary>
        private HttpWebResponse HttpWebResponse { get; set; }

        /// <summary>
        /// 戻りデータからnextSesstionIdを取得する
        /// </summary>
        /// <returns>取得した<see cref="string"/></returns>
        public string GetNextSessionId()
        {
            // GetResponseHeader returns an empty string, not null, when the header is absent.
            return HttpWebResponse.GetResponseHeader(NEXT_SESSION_ID);
        }

        /// <summary>
        /// 戻りデータからAPIバージョンを取得する
        /// </summary>
        /// <returns>取得した<see cref="string"/></returns>
        public string GetApiVersion()
        {
            // Likewise an empty string when the server sends no version header.
            return HttpWebResponse.GetResponseHeader(API_VERSION);
        }
    }
}
