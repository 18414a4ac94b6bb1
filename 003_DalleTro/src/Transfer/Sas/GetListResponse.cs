using Newtonsoft.Json;

namespace DalleTro.Transfer.Sas
{
    /// <summary>
    /// ファイル一覧取得通信応答データの情報用クラス
    /// </summary>
    [JsonObject]
    public class GetListResponse : Response
    {
        #region Property

        #region ファイル数

        /// <summary>
        /// ファイル数
        /// </summary>
        [JsonProperty("count")]
        public int Count { get; set; }

        #endregion

        #region SasFile

        /// <summary>
        /// ファイル属性要素
        /// </summary>
        [JsonProperty("data")]
        public SasFile[] Files { get; set; }

        #endregion

        #endregion
    }
}
