/*
 * Representative contact data in JSON form, built from an OPERATOR by Convert.
 */
using SidusisCoverage.Model.SQL;
using System;

namespace SidusisCoverage.Model.REST.Json
{
    public class RepresentativeJson
    {
        public string offer_www { get; set; }

        public string identifier { get; set; }

        public string[] emails { get; set; }

        public string[] phone_nos { get; set; }

        /// <summary>
        /// Maps IDENTYFIKATOR to identifier and OFERTA to offer_www; emails and phone_nos keep
        /// their names.
        /// </summary>
        public static RepresentativeJson Convert(OPERATOR item)
        {
            return new RepresentativeJson()
            {
                identifier = item.IDENTYFIKATOR,
                offer_www = item.OFERTA,
                emails = item.emails,
                phone_nos = item.phone_nos,
            };
        }
    }
}
