/*
 * Tells SAS that a transfer is complete. It posts the PutCompleteRequest as JSON to
 * api/v2.0/put_complete with OS, application, software, access token and session id headers. It
 * parses the reply into a PutCompleteResponse. A WebException becomes a SasException carrying the
 * parsed error body, or is rethrown when that body cannot be read. SetRequest must be called
 * before Execute.
 */
using System;
using System.IO;
using System.Net;
using System.Windows.Forms;
using Newtonsoft.Json;
using DalleTro.Language;

namespace DalleTro.Transfer.Sas
{
	internal class PutComplete : Request
	{
		#region Private メンバー変数

		/// <summary>
		/// BuildRequest reads this for the address, the proxy, the token, the session and the body.
		/// </summary>
		private PutCompleteRequest mPutCompleteRequest;

		#endregion

		#region Public メソッド

		/// <summary>
		/// SAS から転送完了許可を取得する際のリクエストを設定する。
		/// </summary>
		/// <param name="putCompleteRequest">転送完了のリクエスト。</param>
		public void SetRequest(PutCompleteRequest putCompleteRequest)
		{
			mPutCompleteRequest = putCompleteRequest;
		}

		/// <summary>
		/// SAS へ転送完了を通知するためのリクエストを実行し、その結果を返す。
		/// </summary>
		/// <returns>リクエストの結果。</returns>
		public PutCompleteResponse Execute()
		{
			HttpWebRequest request = BuildRequest();

			PutCompleteResponse response = GetResponse(request);

			return response;
		}

		#endregion

		#region Private メソッド

		/// <summary>
		/// HttpWebRequest オブジェクトを構築する。
		/// </summary>
		/// <returns>構築した HttpWebRequest オブジェクト。</returns>
		private HttpWebRequest BuildRequest()
		{
			// URI の作成
			Uri baseUri = new Uri(mPutCompleteRequest.Address);
			// If Address does not end in "/", its last path segment is replaced rather than
			// extended.
			Uri requestUri = new Uri(baseUri, "api/v2.0/put_complete");

			// セキュリティ プロトコルの取得
			ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;

			// HttpWebRequest の作成
			HttpWebRequest request = System.Net.WebRequest.Create(requestUri) as HttpWebRequest;

			// リクエストの共通部をセットする
			RequestBuilder requestBuilder = new RequestBuilder(request);
			requestBuilder.SetMethodToPost();
			requestBuilder.SetContentTypeToJson();
			requestBuilder.SetProxy(mPutCompleteRequest);

			// リクエストのヘッダーをセットする
			RequestHeaderBuilder requestHeaderBuilder = new RequestHeaderBuilder(request);
			requestHeaderBuilder.AddOs();
			requestHeaderBuilder.AddOsVersion();
			requestHeaderBuilder.AddApplications();
			// Unlike authentication, this call sends the access token and the session id taken
			// from the request object.
			requestHeaderBuilder.AddAccessToken(mPutCompleteRequest.AccessToken);
			requestHeaderBuilder.AddSoftware();
			requestHeaderBuilder.AddSessionId(mPutCompleteRequest.SessionId);

			// リクエストのボディをセットする
			JsonBodyBuilder<PutCompleteRequest> requestBodyBuilder = new JsonBodyBuilder<PutCompleteRequest>(request);
			requestBodyBuilder.JsonObject = mPutCompleteRequest;
			requestBodyBuilder.Build();

			return request;
		}

		/// <summary>
		/// リクエストのレスポンスを取得する。
		/// </summary>
		/// <param name="httpWebRequest">対象 HttpWebRequest オブジェクト。</param>
		/// <returns>レスポンスオブジェクト。</returns>
		private PutCompleteResponse GetResponse(HttpWebRequest httpWebRequest)
		{
			try
			{
				// Unlike Authenticate, the parsed response is returned without any contract check.
				using (HttpWebResponse response = httpWebRequest.GetResponse() as HttpWebResponse)
				{
					JsonBodyParser<PutCompleteResponse> bodyParser = new JsonBodyParser<PutCompleteResponse>();
					PutCompleteResponse putCompleteResponse = bodyParser.Parse(response);
					putCompleteResponse.SetHeaderValues(response);

					return putCompleteResponse;
				}
			}
			catch (WebException webEx)
			{
				SasException sasException;
				try
				{
					using (HttpWebResponse response = webEx.Response as HttpWebResponse)
					{
						JsonBodyParser<ErrorResponse> bodyParser = new JsonBodyParser<ErrorResponse>();
						ErrorResponse errorResponse = bodyParser.Parse(response);
						errorResponse.SetHeaderValues(response);

						sasException = new SasException(response, webEx, errorResponse);
					}
				}
				catch (Exception )
				{
					// Failing to parse the error body falls back to the original WebException.
					throw webEx;
				}
				// Carries the HTTP response, the original exception and the parsed error body.
				throw sasException;
			}
		}

		#endregion
	}
}
