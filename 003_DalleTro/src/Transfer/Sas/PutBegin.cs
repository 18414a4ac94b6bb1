/*
 * Sends the print-job start request to the server as a JSON POST and turns the reply into a
 * PutBeginResponse. SetRequest must be called before Execute, because BuildRequest reads the
 * address, proxy settings, access token and session id from the stored PutBeginRequest. Execute
 * builds the request, sends it, and either returns the parsed reply with its header values filled
 * in or throws. On an HTTP error it throws a SasException built from the server's error body, or
 * rethrows the original WebException if that body cannot be read.
 */
using System;
using System.IO;
using System.Net;

namespace DalleTro.Transfer.Sas
{
    internal class PutBegin : Request
    {
        #region 定数
        private const string mCommandUrl = "api/v3.2/put_begin";
        #endregion

        #region メンバ変数
        private PutBeginRequest mPutBeginRequest;
        #endregion

        #region メソッド
        /// <summary>
        /// 要求情報の設定を行います。
        /// </summary>
        /// <param name="putBeginRequest">「プリントジョブ開始」要求を行うクラスパラメータ。</param>
        public void SetRequest( PutBeginRequest putBeginRequest )
        {
            this.mPutBeginRequest = putBeginRequest;
        }

        /// <summary>
        /// 「プリントジョブ開始」要求を行います。
        /// </summary>
        /// <returns>「プリントジョブ開始」応答を返します。</returns>
        public PutBeginResponse Execute()
        {
            var httpWebRequest = this.BuildRequest();
            var httpWebResponse = this.GetResponse( httpWebRequest );
            return httpWebResponse;
        }

        private HttpWebRequest BuildRequest()
        {
            // URLを作る
            var baseAddress = new Uri( this.mPutBeginRequest.Address );
            // Relative resolution follows Uri rules: a base address that ends in a slash keeps its
            // last path segment, while one without the slash has that segment replaced by the
            // command path.
            var absolutePath = new Uri( baseAddress, PutBegin.mCommandUrl );

            // TLS 1.0/1.1/1.2 を有効にする
            System.Net.ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;

            // 要求を作る
            var httpWebRequest = WebRequest.Create( absolutePath ) as HttpWebRequest;
            var requestBuilder = new RequestBuilder( httpWebRequest );
            requestBuilder.SetMethodToPost();
            requestBuilder.SetContentTypeToJson();
            requestBuilder.SetProxy( this.mPutBeginRequest );

            // ヘッダーを設定
            var headerBuilder = new RequestHeaderBuilder( httpWebRequest );
            headerBuilder.AddOs();
            headerBuilder.AddOsVersion();
            headerBuilder.AddApplications();
            headerBuilder.AddAccessToken( this.mPutBeginRequest.AccessToken );
            headerBuilder.AddSoftware();
            headerBuilder.AddSessionId( this.mPutBeginRequest.SessionId );

            // ボディーを設定
            var jsonBuilder = new JsonBodyBuilder<PutBeginRequest>( httpWebRequest ) { JsonObject = this.mPutBeginRequest };
            // The body is written after the method, content type, proxy and headers have been set
            // on the same HttpWebRequest.
            jsonBuilder.Build();
            return httpWebRequest;
        }

        private PutBeginResponse GetResponse( HttpWebRequest httpWebRequest )
        {
            // 要求を送り応答を受け取る
            try
            {
                using( var httpWebResponse = httpWebRequest.GetResponse() as HttpWebResponse )
                {
                    var jsonBodyParser = new JsonBodyParser<PutBeginResponse>();
                    var putBeginResponse = jsonBodyParser.Parse( httpWebResponse );
                    // SetHeaderValues adds the values that the HTTP headers carry rather than the
                    // JSON body, so it runs after the body has been parsed.
                    putBeginResponse.SetHeaderValues( httpWebResponse );
                    return putBeginResponse;
                }
            }
            catch( WebException exception )
            {
                SasException sasException;
                try
                {
                    // The error response is disposed when this block ends, after its body and
                    // headers have been read into errorResponse and the SasException.
                    using( var httpWebResponse = exception.Response as HttpWebResponse )
                    {
                        // 異常応答パラメータ取得
                        var jsonBodyParser = new JsonBodyParser<ErrorResponse>();
                        var errorResponse = jsonBodyParser.Parse( httpWebResponse );
                        errorResponse.SetHeaderValues( httpWebResponse );

                        sasException = new SasException( httpWebResponse, exception, errorResponse );
                    }
                }
                catch( Exception )
                {
                    throw exception;
                }

                throw sasException;
            }
        }
        #endregion メソッド
    }
}
