/*
 * Writes coverage records for a company export. The header row and column order are the same as in
 * AddressSidusisWriteMap, so both exports share one layout. ID, GMINA and the two flags are left
 * out.
 */
using CsvHelper;
using CsvHelper.Configuration;
using SidusisCoverage.SQL.MODEL;
using SidusisCoverage.Utils.ConverterCsv;

namespace SidusisCoverage.Utils.MapCsv
{
    /// <summary>
    /// Coordinates and link speeds go through EmptyFieldConverter, so this map always writes those
    /// four columns empty while keeping their headers.
    /// </summary>
    public sealed class AddressSidusisCompanyWriteMap : ClassMap<ZASIEG_SIECI>
    {
        public AddressSidusisCompanyWriteMap()
        {
            // Ignore drops a member from the output entirely, header included, unlike the blanked
            // columns below.
            Map(m => m.ID).Ignore();
            // Without Name, each header is the member name, e.g. DANE_TYP, and the column order
            // follows these calls.
            Map(m => m.DANE_TYP);
            Map(m => m.IDENTYFIKATOR);
            Map(m => m.KOD_GMINY);
            Map(m => m.MIEJSCOWOSC);
            Map(m => m.KOD_MIEJSCOWOSC);
            Map(m => m.ULICA);
            Map(m => m.KOD_ULICA);
            Map(m => m.NR_DOMU);
            Map(m => m.SZEROKOSC).TypeConverter<EmptyFieldConverter>();
            Map(m => m.DLUGOSC).TypeConverter<EmptyFieldConverter>();
            Map(m => m.MEDIUM_TRANS);
            Map(m => m.TECHNOLOGIA);
            Map(m => m.DOWNLINK).TypeConverter<EmptyFieldConverter>();
            Map(m => m.UPLINK).TypeConverter<EmptyFieldConverter>();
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
