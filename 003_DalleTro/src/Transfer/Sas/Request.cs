/*
 * Base type for server request parameters, holding the target server address and the proxy
 * settings used when sending. Every property carries JsonIgnore, so when a request object is
 * serialized as a JSON body these connection values stay out of it.
 */
namespace DalleTro.Transfer.Sas
{
    using DalleTro.Transfer;
    using Newtonsoft.Json;

    public class Request
    {
        #region プロパティ
        /// <summary>
        /// リクエスト対象となるSASサーバーのアドレスを取得または設定します。
        /// </summary>
        [JsonIgnore]
        public string Address { get; set; }

        /// <summary>
        /// 送信時に利用するプロキシの種類を取得または設定します。
        /// </summary>
        [JsonIgnore]
        public ProxyTypes ProxyType { get; set; }

        /// <summary>
        /// 送信時に利用するプロキシアドレスを取得または設定します。
        /// </summary>
        [JsonIgnore]
        public string ProxyAddress { get; set; }

        /// <summary>
        /// 送信時に利用するプロキシのポート番号を取得または設定します。
        /// </summary>
        [JsonIgnore]
        public int ProxyPortNumber { get; set; }

        /// <summary>
        /// プロキシの認証を利用する設定かどうは表す値を取得または設定します。
        /// </summary>
        [JsonIgnore]
        public bool IsEnabledProxyAuthentication { get; set; }

        /// <summary>
        /// プロキシのユーザー名を取得または設定します。
        /// </summary>
        [JsonIgnore]
        public string ProxyUser { get; set; }

        /// <summary>
        /// プロキシのパスワードを取得または設定します。
        /// </summary>
        [JsonIgnore]
        public string ProxyPassword { get; set; }
        #endregion プロパティ

        /// <summary>
        /// Copies all seven connection properties from the transfer settings onto this request. It
        /// is virtual so a derived request can copy further values.
        /// </summary>
        public virtual void SetValues( TransferSettings transferSettigs )
        {
            this.Address = transferSettigs.Address;
            this.ProxyType = transferSettigs.ProxyType;
            this.ProxyAddress = transferSettigs.ProxyAddress;
            this.ProxyPortNumber = transferSettigs.ProxyPortNumber;
            this.IsEnabledProxyAuthentication = transferSettigs.IsEnabledProxyAuthentication;
            this.ProxyUser = transferSettigs.ProxyUser;
            this.ProxyPassword = transferSettigs.ProxyPassword;
        }
    }
}
