/*
 * Json.NET target for an authentication reply that maps snake_case keys onto properties added to
 * the Response base. Both use_ flags are declared as strings, so their text is kept as sent.
 */
using Newtonsoft.Json;

namespace DalleTro.Transfer.Sas { 
  [JsonObject]
  public class AuthenticateResponse: Response {
    // ログインセッションID
    [JsonProperty("login_id")]
    public string LoginId { get; set; }
    // アクセストークン
    [JsonProperty("access_token")]
    public string AccessToken { get; set; }
    // ファイル転送用サーバ接続文字列
    [JsonProperty("connection_string")]
    public string ConnectionString { get; set; }
    // ファイル更新通知使用フラグ
    [JsonProperty("use_file_notifications")]
    public string UseFileNotifications { get; set; }
    // 印字履歴取得使用フラグ
    [JsonProperty("use_print_histories")]
    public string UsePrintHistories { get; set; }
  }
}
