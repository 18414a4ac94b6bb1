/*
 * Calls the get_list operation of the SAS web API. SetRequest stores the request, and Execute then
 * builds an HTTP POST with JSON content, identifying headers and a JSON body, and turns the reply
 * into a GetListResponse. An error reply whose JSON body can be read becomes a SasException; any
 * other failure rethrows the WebException.
 */
using System;
using System.Net;

namespace DalleTro.Transfer.Sas
{
	public class GetList
	{
		private GetListRequest mGetListRequest;

		/// <summary>
		/// This must be called before Execute, because BuildRequest reads Address, AccessToken and
		/// SessionId from the stored request.
		/// </summary>
		public void SetRequest(GetListRequest getListRequest)
		{
			mGetListRequest = getListRequest;
		}

		public GetListResponse Execute()
		{
			HttpWebRequest httpWebRequest = this.BuildRequest();
			GetListResponse getListResponse = this.GetResponse(httpWebRequest);
			return getListResponse;
		}

		private HttpWebRequest BuildRequest()
		{
			Uri uri1 = new Uri(mGetListRequest.Address);
			// Relative resolution follows the Uri rules. A base path ending in a slash keeps its
			// last segment and one without a slash loses it, so .../base/ gives
			// .../base/api/v2.0/get_list but .../base gives .../api/v2.0/get_list.
			Uri requestUri = new Uri(uri1, "api/v2.0/get_list");

			//SecurityProtocolTypeをTLS、TLS11とTLS12に設定する
			ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;

			HttpWebRequest httpWebRequest = WebRequest.Create(requestUri) as HttpWebRequest;
			RequestBuilder requestBuilder = new RequestBuilder(httpWebRequest);
			requestBuilder.SetMethodToPost();
			requestBuilder.SetContentTypeToJson();
			requestBuilder.SetProxy(mGetListRequest);

			RequestHeaderBuilder headerBuilder = new RequestHeaderBuilder(httpWebRequest);
			headerBuilder.AddOs();
			headerBuilder.AddOsVersion();
			headerBuilder.AddApplications();
			headerBuilder.AddAccessToken(mGetListRequest.AccessToken);
			headerBuilder.AddSoftware();
			headerBuilder.AddSessionId(mGetListRequest.SessionId);

			JsonBodyBuilder<GetListRequest> jsonBodyBuilder = new JsonBodyBuilder<GetListRequest>(httpWebRequest);
			jsonBodyBuilder.JsonObject = mGetListRequest;
			jsonBodyBuilder.Build();

			return httpWebRequest;
		}

		private GetListResponse GetResponse(HttpWebRequest httpWebRequest)
		{
			try
			{
				using (HttpWebResponse WebResponse = httpWebRequest.GetResponse() as HttpWebResponse)
				{
					//***** JSON データレスポンスを解析する
					JsonBodyParser<GetListResponse> jsonBodyParser = new JsonBodyParser<GetListResponse>();
					GetListResponse getListResponse = jsonBodyParser.Parse(WebResponse);
					// Header values are read from the same response after its body has been
					// parsed.
					getListResponse.SetHeaderValues(WebResponse);
					return getListResponse;
				}
			}
			catch (WebException webException)
			{
				SasException sasException;
				try
				{
					// Any WebException whose response carries a readable JSON error body becomes a
					// SasException, whatever the status code. If reading or parsing that body
					// throws for any reason, the original WebException is thrown instead.
					using (HttpWebResponse WebResponse = webException.Response as HttpWebResponse)
					{
						//***** JSON エラーレスポンスを解析する
						JsonBodyParser<ErrorResponse> jsonBodyParser = new JsonBodyParser<ErrorResponse>();
						ErrorResponse errorResponse = jsonBodyParser.Parse(WebResponse);
						errorResponse.SetHeaderValues(WebResponse);

						sasException = new SasException(WebResponse, webException, errorResponse);
					}
				}
				catch (Exception)
				{

					//***** キャッチされた HttpStatusCode:400 以外の WebException エラーを再スローする
					throw webException;
				}
				//***** SAS API WEB サービスで返された HttpStatusCode:400 エラーをユーザー定義の例外としてスローする
				throw sasException;
			}
		}
	}
}
