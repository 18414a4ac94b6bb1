/*
 * A request whose AccessToken and SessionId are kept out of its JSON, and whose SetValues only
 * passes the settings to the base class.
 */
using Newtonsoft.Json;

namespace DalleTro.Transfer.Sas
{
	[JsonObject]
	public class GetGroupTreeRequest : Request
	{
		[JsonIgnore]
		public string AccessToken
		{
			set;
			get;
		}

		[JsonIgnore]
		public string SessionId
		{
			set;
			get;
		}

		public override void SetValues(TransferSettings transferSettigs)
		{
			base.SetValues(transferSettigs);
		}
	}
}
