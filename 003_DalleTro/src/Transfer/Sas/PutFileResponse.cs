using Newtonsoft.Json;

namespace DalleTro.Transfer.Sas
{
	/// <summary>
	/// SAS へのファイル転送のレスポンス。
	/// </summary>
	[JsonObject]
	public class PutFileResponse : Response
	{
		/// <summary>
		/// ファイル ID を取得または設定する。
		/// </summary>
		[JsonProperty("file_id")]
		public string FileId { get; set; }
	}
}
