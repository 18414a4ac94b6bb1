/*
 * Sets the method, content type and proxy on one wrapped HttpWebRequest, changing that request in
 * place. HttpWebRequest rejects such changes once the request has started, so these calls must
 * come before it is sent.
 */
using System.Net;

namespace DalleTro.Transfer.Sas
{
    internal class RequestBuilder
    {
        public RequestBuilder(HttpWebRequest httpWebRequest)
        {
            this.HttpWebRequest = httpWebRequest;
        }

        private HttpWebRequest HttpWebRequest { get; set; }

        /// <summary>
        /// 送信するHTTPメソッドにPOSTをセットします。
        /// </summary>
        public void SetMethodToPost()
        {
            HttpWebRequest.Method = "POST";
        }

        /// <summary>
        /// 送信するHTTPメソッドにPUTをセットします。
        /// </summary>
        public void SetMethodToPut()
        {
            HttpWebRequest.Method = "PUT";
        }

        public void SetContentTypeToJson()
        {
            HttpWebRequest.ContentType = "application/json";
        }

        /// <summary>
        /// PC Link LEをプロキシサーバ経由で利用する場合のプロキシ設定
        /// </summary>
        /// <param name="request">HttpRequestクラスのインスタンス</param>
        public void SetProxy(Request request)
        {
            IWebProxy proxy;
            switch (request.ProxyType)
            {
                case ProxyTypes.None:
                // Any proxy type not listed falls back to no proxy, the same as None.
                default:
                    // プロキシを利用しない場合は「Proxy」プロパティを null に設定。
                    proxy = null;
                    break;
                case ProxyTypes.System:
                    // IEの設定に完全に依存する場合は「GetSystemWebProxyメソッド」を使用。
                    proxy = WebRequest.GetSystemWebProxy();
                    break;
                case ProxyTypes.Manual:
                    // 個別でプロキシサーバの目的地および使用ポートを設定する場合。
                    proxy = new WebProxy(request.ProxyAddress, request.ProxyPortNumber);
                    break;
            }
            
            // Credentials are attached only when a proxy exists, so with None the authentication
            // flag has no effect.
            if (request.IsEnabledProxyAuthentication && proxy != null)
            {
                // ユーザー名、パスワードを入力する場合はプロパティで「NetworkCredential」クラスを発行。
                proxy.Credentials = new NetworkCredential(request.ProxyUser, request.ProxyPassword);
            }
            HttpWebRequest.Proxy = proxy;
        }
    }
}
