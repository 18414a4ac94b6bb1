using Newtonsoft.Json;

namespace DalleTro.Transfer.Sas
{
    /// <summary>
    /// 認証リクエスト (the JSON body of api/v2.0/auth). The address and proxy settings of the base
    /// class are not serialised.
    /// </summary>
    [JsonObject]
    public class AuthenticateRequest : Request
    {
        /// <summary>
        /// 法人IDを取得または設定します。
        /// </summary>
        [JsonProperty("company_id")]
        public string CompanyId { get; set; }

        /// <summary>
        /// ログインIDを取得または設定します。
        /// </summary>
        [JsonProperty("login_id")]
        public string LoginId { get; set; }

        /// <summary>
        /// パスワードを取得または設定します。
        /// </summary>
        [JsonProperty("password")]
        public string Password { get; set; }

        /// <summary>
        /// 受信ファイル通知を利用するかどうか ("1" or "0"). Authenticate compares it with the
        /// use_file_notifications flag of the reply.
        /// </summary>
        [JsonProperty("receive_file_notifications")]
        public string ReceiveFileNotifications { get; set; }

        /// <summary>
        /// 転送設定から認証情報を設定します。
        /// </summary>
        public override void SetValues(TransferSettings transferSettigs)
        {
            base.SetValues(transferSettigs);
            this.CompanyId = transferSettigs.CompanyId;
            this.LoginId = transferSettigs.LoginId;
            this.Password = transferSettigs.Password;
            this.ReceiveFileNotifications = transferSettigs.IsUseReceiveFileNotifications ? "1" : "0";
        }
    }
}
