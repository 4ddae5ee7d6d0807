/*
 * CsvHelper map that writes address records in this column order under the given headers. Unlike
 * AddressSidusisWriteMap, the coordinates have no custom converter, so they use CsvHelper's
 * default decimal conversion and a zero is written as a number rather than left blank.
 */
using CsvHelper.Configuration;
using SidusisCoverage.SQL.MODEL;

namespace SidusisCoverage.Utils.MapCsv
{
    public class AddressReferenceWriteMap : ClassMap<BAZA_ADRESOWA>
    {
        public AddressReferenceWriteMap()
        {
            Map(m => m.KOD_GMINY, true).Name("TERC");
            Map(m => m.GMINA, true).Name("Gmina");
            Map(m => m.KOD_MIEJSCOWOSC, true).Name("SIMC");
            Map(m => m.MIEJSCOWOSC, true).Name("MIEJSCOWOSC");
            Map(m => m.KOD_ULICA, true).Name("SYM_UL");
            Map(m => m.ULICA, true).Name("ULICA");
            Map(m => m.NR_DOMU, true).Name("Nr porządkowy");
            Map(m => m.SZEROKOSC, true).Name("Szerokość geograficzna");
            Map(m => m.DLUGOSC, true).Name("Długość geograficzna");
        }
    }
}
