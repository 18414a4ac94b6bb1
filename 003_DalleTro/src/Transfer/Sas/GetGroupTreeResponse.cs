using Newtonsoft.Json;

namespace DalleTro.Transfer.Sas
{
    /// <summary>
    /// Gets the recordset of a group tree response
    /// </summary>
    [JsonObject]
    public class GetGroupTreeResponse : Response
    {
        /// <summary>
        /// Gets the value of the group_tree property
        /// </summary>
        [JsonProperty("group_tree")]
        public GroupTree[] GroupTree { get; set; }
    }
}
