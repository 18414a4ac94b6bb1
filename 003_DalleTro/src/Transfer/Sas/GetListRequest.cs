/*
 * Request for listing files, filled from the transfer settings; the token and session id are kept
 * out of the JSON body.
 */
using System.IO;
using Newtonsoft.Json;

namespace DalleTro.Transfer.Sas
{
    [JsonObject]
    public class GetListRequest : Request
    {
        [JsonIgnore]
        public string AccessToken { get; set; }
        [JsonIgnore]
        public string SessionId { get; set; }
        [JsonProperty("file_name")]
        public string FileName { get; set; }
        [JsonProperty("extension")]
        public string Extension { get; set; }
        [JsonProperty("directory")]
        public string Directory { get; set; }
        public override void SetValues(TransferSettings transferSettigs)
        {
            base.SetValues(transferSettigs);
            // Splits the configured name: "report.csv" gives FileName "report" and, after the
            // leading dot is removed, Extension "csv"; a name without an extension gives an empty
            // Extension.
            FileName = Path.GetFileNameWithoutExtension(transferSettigs.SasFileName);
            string extension = Path.GetExtension(transferSettigs.SasFileName);
            if (!string.IsNullOrEmpty(extension))
            {
                extension = extension.Substring(1);
            }
            Extension = extension;
            Directory = transferSettigs.SasFolder;
        }
    }
}
