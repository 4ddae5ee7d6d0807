/*
 * The entity classes serve two mappings at once. The JsonProperty attributes bind the lowercase
 * API keys, such as "pk" and "name", for Json.NET. The DataAnnotations attributes (Key, NotMapped,
 * Table) shape the stored tables. Nested parent objects from the JSON are NotMapped, so each table
 * keeps only a flat integer code for its parent.
 */
using Newtonsoft.Json;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace SidusisCoverage.Model.SQL
{
    public class TERYT_CITY
    {
        [Key]
        [JsonProperty("pk")]
        public int CODE { get; set; }

        [JsonProperty("name")]
        public string NAME { get; set; }

        [JsonProperty("city_type")]
        public int CITY_TYPE { get; set; }

        /// <summary>
        /// The nested municipality is not persisted. MUNICIPALITY_CODE is the stored link, and
        /// nothing here copies the code across.
        /// </summary>
        [NotMapped]
        [JsonProperty("municipality")]
        public TERYT_MUNICIPALITY MUNICIPALITY { get; set; }

        public int MUNICIPALITY_CODE { get; set; }

        [JsonProperty("has_streets")]
        public bool HAS_STREETS { get; set; }

        [JsonProperty("has_no_streets")]
        public bool HAS_NO_STREETS { get; set; }

        /// <summary>
        /// ISSELECTED has no JsonProperty, so Json.NET binds it only by its own name. It is still
        /// stored as a column.
        /// </summary>
        public bool ISSELECTED { get; set; }
    }

    public class TERYT_COUNTY
    {
        [Key]
        [JsonProperty("pk")]
        public int CODE { get; set; }

        [JsonProperty("name")]
        public string NAME { get; set; }

        [NotMapped]
        [JsonProperty("voivodeship")]
        public TERYT_VOIVODESHIP VOIVODESHIP { get; set; }

        public int VOIDESHIP_CODE { get; set; }
        public bool ISSELECTED { get; set; }
    }

    public class TERYT_MUNICIPALITY
    {
        [Key]
        [JsonProperty("pk")]
        public int CODE { get; set; }

        [JsonProperty("name")]
        public string NAME { get; set; }

        [NotMapped]
        [JsonProperty("county")]
        public TERYT_COUNTY COUNTIES { get; set; }

        /// <summary>
        /// COUNTIES holds a single county object. Only COUNTIES_CODE and VOIVODESHIP_CODE reach the
        /// table.
        /// </summary>
        public int COUNTIES_CODE { get; set; }

        public int VOIVODESHIP_CODE { get; set; }
        public bool ISSELECTED { get; set; }
    }

    public class TERYT_STREET
    {
        /// <summary>
        /// The key here is ID rather than CODE. The API's "pk" value is therefore not unique in the
        /// table, so the same street code can repeat across rows.
        /// </summary>
        [Key]
        public int ID { get; set; }

        [JsonProperty("pk")]
        public int CODE { get; set; }

        [JsonProperty("name")]
        public string NAME { get; set; }

        public int CITY_CODE { get; set; }
        public bool ISSELECTED { get; set; }
    }

    public class TERYT_VOIVODESHIP
    {
        [Key]
        [JsonProperty("pk")]
        public int CODE { get; set; }

        [JsonProperty("name")]
        public string NAME { get; set; }

        public bool ISSELECTED { get; set; }
    }

    /// <summary>
    /// The Table attribute maps WHOLESALE to DICT_WHOLESALE instead of the class name. None of its
    /// properties carry JSON mappings.
    /// </summary>
    [Table("DICT_WHOLESALE")]
    public class WHOLESALE
    {
        [Key]
        public int ID { get; set; }
        public string NAME { get; set; }
        public bool VALUE { get; set; }
        public bool ISDEFAULT_W { get; set; }
        public bool ISDEFAULT_R { get; set; }
    }
}
