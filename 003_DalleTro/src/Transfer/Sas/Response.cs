/*
 * Common reply fields: Status comes from the JSON "status" member, while NextSessionId and
 * ApiVersion are ignored by JSON and stay null until SetHeaderValues reads them from the HTTP
 * headers.
 */
using System.Net;

namespace DalleTro.Transfer.Sas
{
    using Newtonsoft.Json;

    public class Response
    {
        [JsonProperty("status")]
        public int Status { get; set; }

        [JsonIgnore]
        public string NextSessionId { get; set; }

        [JsonIgnore]
        public string ApiVersion { get; set; }

        public virtual void SetHeaderValues( HttpWebResponse httpWebResponse )
        {
            var parser = new ResponseHeaderParser( httpWebResponse );
            this.NextSessionId = parser.GetNextSessionId();
            this.ApiVersion = parser.GetApiVersion();
        }
    }
}
