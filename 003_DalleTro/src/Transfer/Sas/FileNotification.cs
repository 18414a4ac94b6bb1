/*
 * Sends a JSON POST to the SAS file-notification endpoint and turns the reply into a
 * FileNotificationResponse. SetRequest must be called before Execute, because the request object
 * supplies the address, proxy, access token and session id, and also serves as the body. An HTTP
 * error reply is parsed into an ErrorResponse and thrown as SasException. A failure with no usable
 * reply rethrows the original WebException.
 */
using System;
using System.Net;


namespace DalleTro.Transfer.Sas
{

    class FileNotification : Request
    {
        /// <summary>
        /// Serves both as the JSON body and as the source of connection and header values.
        /// </summary>
        private FileNotificationRequest mFileNotificationRequest;

        public void SetRequest(FileNotificationRequest fileNotificationRequest){
            this.mFileNotificationRequest = fileNotificationRequest;
        }

        /// <summary>
        /// SAS(Solution Access Service) 通知API を実行する
        /// </summary>
        /// <returns></returns>
        /// <exception cref="SasException">SASHTTPG[̏ꍇ</exception>
        /// <exception cref="WebException">ʐM֘AG[̏ꍇ</exception>
        /// <exception cref="Exception">req,resJffeXGip</exception>
        public FileNotificationResponse Execute()
        {
            var httpWebRequest = BuildRequest();
            var fileNotificationResponse = GetResponse(httpWebRequest);

            return fileNotificationResponse;
        }

        private HttpWebRequest BuildRequest() 
        {
            Uri baseUri = new Uri(mFileNotificationRequest.Address);
            // The endpoint path is resolved relative to Address, so a trailing slash matters. A
            // base ending in ".../x/" keeps the x segment, while ".../x" has x replaced by the api
            // path.
            Uri uri = new Uri(baseUri, "api/v2.0/files_notification");

            // SecurityProtocol is a process-wide static, so this setting also applies to every
            // later request in the process, not just this one.
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;

            var httpWebRequest = WebRequest.Create(uri) as HttpWebRequest;

            var requestBuilder = new RequestBuilder(httpWebRequest);
            requestBuilder.SetMethodToPost();
            requestBuilder.SetContentTypeToJson();
            requestBuilder.SetProxy(mFileNotificationRequest);
                    
            var requestHeaderBuilder = new RequestHeaderBuilder(httpWebRequest);
            requestHeaderBuilder.AddOs();
            requestHeaderBuilder.AddOsVersion();
            requestHeaderBuilder.AddApplications();
            requestHeaderBuilder.AddAccessToken(mFileNotificationRequest.AccessToken);
            requestHeaderBuilder.AddSoftware();
            requestHeaderBuilder.AddSessionId(mFileNotificationRequest.SessionId);
                    
            var bodyBuilder = new JsonBodyBuilder<FileNotificationRequest>(httpWebRequest);
            bodyBuilder.JsonObject = mFileNotificationRequest;
            // The body is built last, after method, content type, proxy and headers are set on the
            // request.
            bodyBuilder.Build();

            return httpWebRequest;
        }

        private FileNotificationResponse GetResponse(HttpWebRequest httpWebRequest)
        {
            try
            {
                // HttpWebRequest.GetResponse throws WebException for HTTP error statuses as well
                // as for network failures. This is why the error path below tries to read a
                // response body.
                using (var httpWebResponse = httpWebRequest.GetResponse() as HttpWebResponse)
                {
                    var bodyParser = new JsonBodyParser<FileNotificationResponse>();
                    var fileNotificationResponse = bodyParser.Parse(httpWebResponse);
                    fileNotificationResponse.SetHeaderValues(httpWebResponse);

                    return fileNotificationResponse;
                }

            }
            catch (WebException e)
            {
                SasException sasException;

                try
                {
                    // e.Response is null when no reply arrived. If anything in this block throws,
                    // the original WebException is rethrown instead of a SasException.
                    using (var httpWebResponse = e.Response as HttpWebResponse)
                    {
                        var bodyParser = new JsonBodyParser<ErrorResponse>();
                        var errorResponse = bodyParser.Parse(httpWebResponse);
                        errorResponse.SetHeaderValues(httpWebResponse);

                        sasException = new SasException(httpWebResponse, e, errorResponse);
                    }
                }
                catch (Exception)
                {
                    throw e;
                }

                // Thrown outside the inner try, so the SasException itself is never caught and
                // replaced by the WebException.
                throw sasException;
            }
        }
    }
}
