/*
 * Writes coverage records with member names as headers. The column order matches the indexes
 * AddressSidusisReadMap reads, 0 for DANE_TYP through 17 for OPERATOR, so an exported file can be
 * read back by position. ID, GMINA and the two flags are left out.
 */
using CsvHelper.Configuration;
using SidusisCoverage.SQL.MODEL;
using SidusisCoverage.Utils.ConverterCsv;

namespace SidusisCoverage.Utils.MapCsv
{
    public sealed class AddressSidusisWriteMap : ClassMap<ZASIEG_SIECI>
    {
        public AddressSidusisWriteMap()
        {
            Map(m => m.ID).Ignore();
            Map(m => m.DANE_TYP);
            Map(m => m.IDENTYFIKATOR);
            Map(m => m.KOD_GMINY);
            Map(m => m.MIEJSCOWOSC);
            Map(m => m.KOD_MIEJSCOWOSC);
            Map(m => m.ULICA);
            Map(m => m.KOD_ULICA);
            Map(m => m.NR_DOMU);
            // A zero coordinate is written blank, and the read map's Default(0m) turns it back
            // into 0.
            Map(m => m.SZEROKOSC).TypeConverter<GeographicCoordinateStringConverter>();
            Map(m => m.DLUGOSC).TypeConverter<GeographicCoordinateStringConverter>();
            Map(m => m.MEDIUM_TRANS);
            Map(m => m.TECHNOLOGIA);
            Map(m => m.DOWNLINK);
            Map(m => m.UPLINK);
            Map(m => m.RODZAJ_ZASIEGU);
            Map(m => m.HURTOWA);
            Map(m => m.DETALICZNA);
            Map(m => m.OPERATOR);
            Map(m => m.GMINA).Ignore();
            Map(m => m.IS_NEW).Ignore();
            Map(m => m.IS_EXPORT).Ignore();
        }
    }
}
