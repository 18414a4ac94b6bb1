/*
 * Sends a file with an HTTP PUT. SetRequest stores the HttpPutFileRequest that supplies the upload
 * URL, proxy settings and body. SetRequest must be called before Execute, which builds an
 * HttpWebRequest from that request and returns the response.
 */
using System;
using System.Net;

namespace DalleTro.Transfer.Sas
{
    /// <summary>
    /// Putの送受信を行うファイル
    /// </summary>
    class HttpPutFile : Request
    {
        private HttpPutFileRequest mHttpPutFileRequest;

        /// <summary>
        /// リクエストを設定する
        /// </summary>
        /// <param name="httpPutFileRequest"></param>
        public void SetRequest(HttpPutFileRequest httpPutFileRequest)
        {
            mHttpPutFileRequest = httpPutFileRequest;
        }

        /// <summary>
        /// リクエストを送りレスポンスを返す
        /// </summary>
        /// <returns></returns>
        public HttpWebResponse Execute()
        {
            HttpWebRequest request = BuildRequest();
            HttpWebResponse httpWebResponse = GetResponse(request);
            return httpWebResponse;
        }

        /// <summary>
        /// リクエストを構築する
        /// </summary>
        private HttpWebRequest BuildRequest()
        {
            // The upload URL is parsed as an absolute Uri, so a malformed URL throws
            // UriFormatException here, before any network work.
            Uri uploadUrl = new Uri(mHttpPutFileRequest.UploadUrl);
            // This ServicePointManager setting is process-wide, so it also applies to other
            // requests made later in the same process.
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;
            HttpWebRequest httpWebRequest = WebRequest.Create(uploadUrl) as HttpWebRequest;

            RequestBuilder requestBuilder = new RequestBuilder(httpWebRequest);
            requestBuilder.SetMethodToPut();
            requestBuilder.SetProxy(mHttpPutFileRequest);

            RequestHeaderBuilder requestHeaderBuilder = new RequestHeaderBuilder(httpWebRequest);
            requestHeaderBuilder.AddXMsBlobType();

            // The body is handled last, after the method, proxy and headers are set, because
            // HttpWebRequest rejects header changes once its request stream has been opened.
            mHttpPutFileRequest.BuildStreamContent(httpWebRequest);

            return httpWebRequest;
        }

        /// <summary>
        /// レスポンスを取得する
        /// </summary>
        /// <param name="httpWebRequest"></param>
        /// <returns></returns>
        private HttpWebResponse GetResponse(HttpWebRequest httpWebRequest)
        {
            try
            {
                // GetResponse raises WebException for failed connections and for error status
                // codes, and the catch passes that exception on to the caller.
                using (HttpWebResponse httpWebResponse = httpWebRequest.GetResponse() as HttpWebResponse)
                {
                    return httpWebResponse;
                }
            }
            catch (WebException webException)
            {
                throw webException;
            }
        }
    }
}
