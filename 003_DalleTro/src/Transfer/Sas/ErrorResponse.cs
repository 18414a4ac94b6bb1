/*
 * Json.NET mapping of an error reply: "error_msg" carries the overall message, and "errors" maps
 * each name to its array of validation messages.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace DalleTro.Transfer.Sas
{
    [JsonObject]
    public class ErrorResponse : Response
    {
        /// <summary>
        /// エラーレスポンスのメッセージを取得または設定します。
        /// </summary>
        [JsonProperty("error_msg")]
        public string ErrorMessage { get; set; }

        /// <summary>
        /// 入力パラメータのバリデーションエラーのメッセージを取得または設定します。
        /// </summary>
        [JsonProperty("errors")]
        public Dictionary<string, string[]> Errors { get; set; }
    }
}
