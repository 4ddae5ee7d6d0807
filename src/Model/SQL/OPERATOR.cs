using Microsoft.EntityFrameworkCore;
using Newtonsoft.Json;
using SidusisCoverage.Attributes;
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Linq;

namespace SidusisCoverage.Model.SQL
{
    /// <summary>
    /// Representative of the operator (przedstawiciel). ONLINEID is the server's id, 0 while the
    /// representative is only local. The server lists e-mails and phones as arrays; locally they
    /// are kept comma separated in EMAIL and TELEFON.
    /// </summary>
    [Table("DICT_OPERATOR")]
    [Index(nameof(IDENTYFIKATOR), IsUnique = true)]
    public class OPERATOR
    {
        [JsonIgnore]
        public int ID { get; set; }

        [JsonProperty("id")]
        public int ONLINEID { get; set; }

        public string OZNACZENIE { get; set; }

        [JsonProperty("identifier")]
        [Required(ErrorMessage = "IDENTYFIKATOR - WYMAGANY")]
        public string IDENTYFIKATOR { get; set; }

        [EitherRequired(nameof(EMAIL), nameof(TELEFON))]
        public string EMAIL { get; set; }

        public string TELEFON { get; set; }

        [JsonProperty("offer_www")]
        public string OFERTA { get; set; }

        public bool ISDEFAULT { get; set; }

        [NotMapped]
        public string[] emails { get => Split(EMAIL); set => EMAIL = Join(value); }

        [NotMapped]
        public string[] phone_nos { get => Split(TELEFON); set => TELEFON = Join(value); }

        private static string[] Split(string text) =>
            string.IsNullOrEmpty(text) ? Array.Empty<string>() : text.Split(',').Select(o => o.Trim()).ToArray();

        private static string Join(string[] values) => values == null ? null : string.Join(",", values);
    }
}
