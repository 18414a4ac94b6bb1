/*
 * Json.NET target for a reply carrying a file_id and a url.
 */
using Newtonsoft.Json;

namespace DalleTro.Transfer.Sas {
  [JsonObject]
  public class SubPutBeginResponse {
    [JsonProperty("file_id")]
    public string FileId { get; set; }
    [JsonProperty("url")]
    public string Url { get; set; }
  }
}
