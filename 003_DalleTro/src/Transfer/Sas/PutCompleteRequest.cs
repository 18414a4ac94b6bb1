/*
 * A request whose JSON body holds only the file id, under "file_id". AccessToken and SessionId are
 * marked JsonIgnore and stay out of the serialized body.
 */
using Newtonsoft.Json;

namespace DalleTro.Transfer.Sas
{
    /// <summary>
    /// To send an put-completing request
    /// </summary>
    [JsonObject]
    class PutCompleteRequest : Request
    {
        [JsonIgnore]
        public string AccessToken { get; set; }

        [JsonIgnore]
        public string SessionId{ get; set; }

        [JsonProperty("file_id")]
        public string FileId{ get; set; }

        public override void SetValues(TransferSettings transferSettigs){
            base.SetValues(transferSettigs);
        }
    }
}
