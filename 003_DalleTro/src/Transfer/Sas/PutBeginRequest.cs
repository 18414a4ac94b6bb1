/*
 * JSON request body that starts a put transfer. AccessToken and SessionId are excluded from
 * serialisation, while the login, delivery groups and file list are sent under snake_case names.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace DalleTro.Transfer.Sas
{
    [JsonObject]
    internal class PutBeginRequest : Request
    {
        [JsonIgnore]
        public string AccessToken { get; set; }

        [JsonIgnore]
        public string SessionId { get; set; }

        [JsonProperty("login_id")]
        public string LoginId { get; set; }

        [JsonProperty("delivery_group_id")]
        public string[] DeliveryGroupId { get; set; }

        [JsonProperty("files")]
        public List<SubPutBeginRequest> Files { get; set; }

        /// <summary>
        /// Fills the request from the settings. The delivery group is assigned only when a group
        /// tree value is present; otherwise it is left unchanged. Files is always replaced with a
        /// single entry built from the same settings.
        /// </summary>
        public override void SetValues(TransferSettings transferSettigs)
        {
            base.SetValues(transferSettigs);
            LoginId = transferSettigs.LoginId;
            if (!string.IsNullOrEmpty(transferSettigs.SasGroupTreeValue))
            {
                DeliveryGroupId = new string[] { transferSettigs.SasGroupTreeValue };
            }
            Files = new List<SubPutBeginRequest>();
            SubPutBeginRequest subRequest = new SubPutBeginRequest(transferSettigs);
            Files.Add(subRequest);
        }
    }
}
