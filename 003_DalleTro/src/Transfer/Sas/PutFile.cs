/*
 * Sends one file upload to the put_file endpoint and turns the reply into a PutFileResponse.
 * SetRequest stores the request data. Execute then builds a POST carrying the platform, software
 * and token headers and the session id, writes the multipart body, and parses the JSON reply
 * together with its headers. An HTTP error reply is parsed as an ErrorResponse and raised as
 * SasException. If that parsing fails, the original WebException is rethrown.
 */
using System;
using System.Net;

namespace DalleTro.Transfer.Sas
{
    /// <summary>
    /// 「ファイル入力」要求: sends the file itself as multipart/form-data (PutFileRequest) and
    /// returns the id the service gave it. SetRequest must be called before Execute.
    /// </summary>
    internal class PutFile : Request
    {
        #region 定数
        /// <summary>
        /// Relative path, resolved against the base address like the other requests.
        /// </summary>
        private const string mCommandUrl = "api/v2.0/put_file";
        #endregion

        #region メンバ変数
        /// <summary>
        /// Stays null until SetRequest is called, and BuildRequest dereferences it without a check,
        /// so SetRequest must come first.
        /// </summary>
        private PutFileRequest mPutFileRequest;
        #endregion

        #region メソッド
        /// <summary>
        /// 要求情報の設定を行います。
        /// </summary>
        public void SetRequest( PutFileRequest putFileRequest )
        {
            this.mPutFileRequest = putFileRequest;
        }

        /// <summary>
        /// 「ファイル入力」要求を行います。
        /// </summary>
        /// <returns>「ファイル入力」応答を返します。</returns>
        public PutFileResponse Execute()
        {
            var httpWebRequest = this.BuildRequest();
            return this.GetResponse( httpWebRequest );
        }

        private HttpWebRequest BuildRequest()
        {
            // Uri combination with a relative path replaces the last segment of the base path
            // unless it ends with a slash. A base ending in app/ keeps app in front of
            // api/v2.0/put_file, while a base ending in app drops it.
            var baseAddress = new Uri( this.mPutFileRequest.Address );
            var absolutePath = new Uri( baseAddress, PutFile.mCommandUrl );

            // SecurityProtocol is a process-wide static, so this choice applies to every later
            // connection in the process, not only this request.
            System.Net.ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;

            var httpWebRequest = WebRequest.Create( absolutePath ) as HttpWebRequest;
            var requestBuilder = new RequestBuilder( httpWebRequest );
            requestBuilder.SetMethodToPost();
            requestBuilder.SetProxy( this.mPutFileRequest );

            var headerBuilder = new RequestHeaderBuilder( httpWebRequest );
            headerBuilder.AddOs();
            headerBuilder.AddOsVersion();
            headerBuilder.AddApplications();
            headerBuilder.AddAccessToken( this.mPutFileRequest.AccessToken );
            headerBuilder.AddSoftware();
            headerBuilder.AddSessionId( this.mPutFileRequest.SessionId );

            // The body sets its own multipart content type, so it is written after the headers.
            this.mPutFileRequest.BuildMultiPartFormDataContent( httpWebRequest );
            return httpWebRequest;
        }

        private PutFileResponse GetResponse( HttpWebRequest httpWebRequest )
        {
            try
            {
                // GetResponse throws WebException for HTTP error statuses, and those replies are
                // handled in the catch below.
                using( var httpWebResponse = httpWebRequest.GetResponse() as HttpWebResponse )
                {
                    var jsonBodyParser = new JsonBodyParser<PutFileResponse>();
                    var putFileResponse = jsonBodyParser.Parse( httpWebResponse );
                    // The body is parsed first, then header values such as the next session id are
                    // copied onto the same response object.
                    putFileResponse.SetHeaderValues( httpWebResponse );
                    return putFileResponse;
                }
            }
            catch( WebException exception )
            {
                SasException sasException;
                try
                {
                    // With no reply, for example after a connection failure, exception.Response is
                    // null. The SasException constructor then fails on the null response, and the
                    // original WebException is rethrown.
                    using( var httpWebResponse = exception.Response as HttpWebResponse )
                    {
                        var jsonBodyParser = new JsonBodyParser<ErrorResponse>();
                        var errorResponse = jsonBodyParser.Parse( httpWebResponse );
                        errorResponse.SetHeaderValues( httpWebResponse );

                        // The exception is built inside the using block because its constructor
                        // reads the status code and description from the still-open response.
                        sasException = new SasException( httpWebResponse, exception, errorResponse );
                    }
                }
                catch( Exception )
                {
                    // Any failure while reading the error body falls back to rethrowing the
                    // WebException that was caught.
                    throw exception;
                }
                throw sasException;
            }
        }
        #endregion メソッド
    }
}
