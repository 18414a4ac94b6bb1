/*
 * JSON model of a group and its subgroups; ChildGroups nests the same type, so a response
 * deserializes into a tree of any depth.
 */
using System;
using Newtonsoft.Json;

namespace DalleTro.Transfer.Sas
{
    [JsonObject]
    public class GroupTree
    {
        [JsonProperty("group_id")]
        public string GroupId { get; set; }

        [JsonProperty("group_name1")]
        public string GroupName1 { get; set; }

        [JsonProperty("group_name2")]
        public string GroupName2 { get; set; }

        [JsonProperty("company_id")]
        public string CompanyId { get; set; }

        [JsonProperty("auth_attribute_id")]
        public string AuthAttributeId { get; set; }

        [JsonProperty("post_address")]
        public string PostAddress { get; set; }

        [JsonProperty("address")]
        public string Address { get; set; }

        [JsonProperty("tel_no")]
        public string TelNo { get; set; }

        [JsonProperty("group_icon_path")]
        public string GroupIconPath { get; set; }

        [JsonProperty("country_id")]
        public string CountryId { get; set; }

        [JsonProperty("country_name")]
        public string CountryName { get; set; }

        [JsonProperty("time_zone_id")]
        public string TimeZoneId { get; set; }

        [JsonProperty("time_zone_name")]
        public string TimeZoneName { get; set; }

        [JsonProperty("contact_name")]
        public string ContactName { get; set; }

        /// <summary>
        /// Nullable, so a missing or null timestamp in the JSON deserializes to null instead of
        /// failing.
        /// </summary>
        [JsonProperty("created_at")]
        public DateTime? CreatedAt { get; set; }

        [JsonProperty("updated_at")]
        public DateTime? UpdatedAt { get; set; }

        /// <summary>
        /// Null when the JSON omits the field and an empty array for [], so code walking the tree
        /// has to handle both.
        /// </summary>
        [JsonProperty("child_groups")]
        public GroupTree[] ChildGroups { get; set; }
    }
}
