/*
 * Holds the body of the received-file notification request. ForcedUpdate and Files are written
 * into the JSON body as forced_update and files. AccessToken and SessionId are marked JsonIgnore,
 * so they are set on the object but never serialized.
 */
using Newtonsoft.Json;

namespace DalleTro.Transfer.Sas
{
    /// <summary>
    /// 受信ファイル通知REST通信要求データの情報用クラス
    /// </summary>
    internal class FileNotificationRequest : Request
    {
        #region Properties

        #region AccessToken

        /// <summary>
        /// アクセストークン
        /// </summary>
        [JsonIgnore]
        public string AccessToken { get; set; }

        #endregion

        #region SessionId

        /// <summary>
        /// セッションID
        /// </summary>
        [JsonIgnore]
        public string SessionId { get; set; }

        #endregion

        #region ForcedUpdate

        /// <summary>
        /// 強制転送実行
        /// </summary>
        [JsonProperty("forced_update")]
        public string ForcedUpdate { get; set; }

        #endregion

        #region Files

        /// <summary>
        /// ファイル属性要素
        /// </summary>
        [JsonProperty("files")]
        public string[] Files { get; set; }

        #endregion

        #endregion

        #region Methods

        /// <summary>
        /// 転送データ値を設定します。
        /// </summary>
        /// <param name="transferSettigs"><see cref="TransferSettings"/></param>
        public override void SetValues(TransferSettings transferSettigs)
        {
            // Adds nothing of its own: the transfer settings are applied only by the base
            // Request.SetValues, and ForcedUpdate and Files are not set here.
            base.SetValues(transferSettigs);
        }

        #endregion
    }
}
