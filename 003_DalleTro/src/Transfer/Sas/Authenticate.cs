/*
 * Authenticates with SAS. It posts the AuthenticateRequest as JSON to api/v2.0/auth, relative to
 * the request's Address, together with common OS, application, software and machine headers. It
 * parses the JSON reply into an AuthenticateResponse and rejects a reply that does not agree to
 * file notifications the client asked for. A WebException becomes a SasException carrying the
 * parsed error body when that body can be read. SetRequest must be called before Execute.
 */
using System;
using System.IO;
using System.Net;
using System.Windows.Forms;
using Newtonsoft.Json;
using DalleTro.Language;

namespace DalleTro.Transfer.Sas
{
	/// <summary>
	/// SAS に認証するためのリクエストを担当するクラス。
	/// </summary>
	public class Authenticate
	{
		#region Private メンバー変数

		/// <summary>
		/// SAS にアクセスする際に使用する AuthenticateRequest オブジェクト。
		/// </summary>
		private AuthenticateRequest mAuthenticateRequest;

		#endregion

		#region Public メソッド

		/// <summary>
		/// SAS から認証を取得する際のリクエストを設定する。
		/// </summary>
		/// <param name="authenticateRequest">認証のリクエスト。</param>
		public void SetRequest(AuthenticateRequest authenticateRequest)
		{
			// BuildRequest and GetResponse both dereference this, so it has to be set before
			// Execute.
			mAuthenticateRequest = authenticateRequest;
		}

		/// <summary>
		/// SAS に認証リクエストを実行し、その結果を返す。
		/// </summary>
		/// <returns>リクエストの結果。</returns>
		public AuthenticateResponse Execute()
		{
			// .NET Framework 標準の HttpWebRequest は Method プロパティが POST や GET などの文字列であることを確認しているので
			// メソッドからリクエストクラスを作成するのではなく、パスからリクエストクラスを作成する
			// そのため、イレギュラが発生することを想定して Authenticate クラスは Request クラスの派生クラスにしていない
			HttpWebRequest request = BuildRequest();

			AuthenticateResponse response = GetResponse(request);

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
			Uri baseUri = new Uri(mAuthenticateRequest.Address);
			// With standard relative URI resolution, if Address does not end in "/", its last path
			// segment is replaced rather than extended.
			Uri requestUri = new Uri(baseUri, "api/v2.0/auth");

			// セキュリティ プロトコルの取得
			ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;

			// HttpWebRequest の作成
			HttpWebRequest request = System.Net.WebRequest.Create(requestUri) as HttpWebRequest;

			// リクエストの共通部をセットする
			RequestBuilder requestBuilder = new RequestBuilder(request);
			requestBuilder.SetMethodToPost();
			requestBuilder.SetContentTypeToJson();
			requestBuilder.SetProxy(mAuthenticateRequest);

			// リクエストのヘッダーをセットする
			RequestHeaderBuilder requestHeaderBuilder = new RequestHeaderBuilder(request);
			requestHeaderBuilder.AddOs();
			requestHeaderBuilder.AddOsVersion();
			requestHeaderBuilder.AddApplications();
			requestHeaderBuilder.AddSoftware();
			// Unlike PutComplete, no access token or session id header is sent.
			requestHeaderBuilder.AddAlternativeMachine();

			// リクエストのボディをセットする
			JsonBodyBuilder<AuthenticateRequest> requestBodyBuilder = new JsonBodyBuilder<AuthenticateRequest>(request);
			requestBodyBuilder.JsonObject = mAuthenticateRequest;
			// Build writes the serialized request object into the request body.
			requestBodyBuilder.Build();

			return request;
		}

		/// <summary>
		/// リクエストのレスポンスを取得する。
		/// </summary>
		/// <param name="httpWebRequest">対象 HttpWebRequest オブジェクト。</param>
		/// <returns>レスポンスオブジェクト。</returns>
		private AuthenticateResponse GetResponse(HttpWebRequest httpWebRequest)
		{
			try
			{
				// A non-success HTTP status makes GetResponse throw a WebException, which the
				// handler below takes.
				using (HttpWebResponse response = httpWebRequest.GetResponse() as HttpWebResponse)
				{
					JsonBodyParser<AuthenticateResponse> bodyParser = new JsonBodyParser<AuthenticateResponse>();
					AuthenticateResponse authenticateResponse = bodyParser.Parse(response);
					authenticateResponse.SetHeaderValues(response);

					// フラグが違っていたら転送側と SAS の Contract が違っているのでエラー
					bool r1 = mAuthenticateRequest.ReceiveFileNotifications.Equals("1");
					bool r2 = "1".Equals(authenticateResponse.UseFileNotifications);
					if ((r1) && (!r2))
					{
						WebException exception = new WebException(ErrorMessage.SasContractError);
						// This exception is thrown inside the try, so the WebException handler
						// below takes it like a server failure.
						throw exception;
					}

					return authenticateResponse;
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
					throw webEx;
				}
				// Carries the HTTP response, the original exception and the parsed error body.
				throw sasException;
			}
		}

		#endregion
	}
}
