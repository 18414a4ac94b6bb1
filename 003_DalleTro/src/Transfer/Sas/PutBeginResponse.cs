using Newtonsoft.Json;

namespace DalleTro.Transfer.Sas
{
    /// <summary>
    /// 「ファイル入力開始」応答。One entry per requested file, each with its id and the URL the file
    /// is uploaded to; the next session id comes from the headers (Response).
    /// </summary>
    [JsonObject]
    public class PutBeginResponse : Response
    {
        /// <summary>
        /// ファイルごとのアップロード先を取得または設定します。
        /// </summary>
        [JsonProperty("files")]
        public SubPutBeginResponse[] Files { get; set; }
    }
}
