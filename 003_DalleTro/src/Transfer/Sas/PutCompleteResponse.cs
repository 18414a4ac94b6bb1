using Newtonsoft.Json;

namespace DalleTro.Transfer.Sas
{
    /// <summary>
    /// 「ファイル入力完了」応答。It has no members of its own: the status and the next session id
    /// of Response are all that is read.
    /// </summary>
    [JsonObject]
    public class PutCompleteResponse : Response
    {
    }
}
