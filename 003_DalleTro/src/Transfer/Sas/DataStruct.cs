/*
 * Declares JSON data shapes for Sas transfers: SasFile binds snake_case keys such as "updated_at"
 * to its properties through Newtonsoft attributes, and FileNotificationResponse adds no members to
 * Response.
 */
namespace DalleTro.Transfer.Sas
{
    using Newtonsoft.Json;

    [JsonObject]
    public class SasFile
    {
        [JsonProperty("id")]
        public string Id { get; set; }
        [JsonProperty("kind")]
        public string Kind { get; set; }
        [JsonProperty("name")]
        public string Name { get; set; }
        [JsonProperty("filename")]
        public string FileName { get; set; }
        /// <summary>
        /// Nullable, so a missing or null "updated_at" leaves the property null instead of
        /// DateTime.MinValue; the same holds for from, to and registered_at.
        /// </summary>
        [JsonProperty("updated_at")]
        public System.DateTime? UpdateAt { get; set; }
        [JsonProperty("updated_by")]
        public string UpdateBy { get; set; }
        [JsonProperty("from")]
        public System.DateTime? From { get; set; }
        [JsonProperty("to")]
        public System.DateTime? To { get; set; }
        [JsonProperty("filesize")]
        public int FileSize { get; set; }
        [JsonProperty("md5_checksum")]
        public string MD5CheckSum { get; set; }
        [JsonProperty("registered_at")]
        public System.DateTime? RegisteredAt { get; set; }
        [JsonProperty("registered_by")]
        public string RegisteredBy { get; set; }
        [JsonProperty("summary")]
        public string Summary { get; set; }
        /// <summary>
        /// The key name is singular but it binds a JSON array of ints; a missing key leaves the
        /// property null.
        /// </summary>
        [JsonProperty("delivery_group_id")]
        public int[] DeliveryGroupId { get; set; }
        [JsonProperty("file_delivery_division")]
        public int FileDeliveryDivision { get; set; }
        [JsonProperty("directory")]
        public string Directory { get; set; }
    }

    [JsonObject]
    class FileNotificationResponse : Response
    {
    }
}
