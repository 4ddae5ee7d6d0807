/*
 * Writes address reference rows under named headers, in the same field order the read map takes by
 * index.
 */
using CsvHelper.Configuration;
using SidusisCoverage.Model.SQL;

namespace SidusisCoverage.Helper.Csv.Maps
{
  public class AddressReferenceWriteMap : ClassMap<ADDRESS_REFERENCE>
  {
    public AddressReferenceWriteMap()
    {
      // Only these nine members become columns, so ISHIDDEN and ISNEW are left out of the file.
      Map(m => m.KOD_GMINY).Name("TERC");
      Map(m => m.GMINA).Name("Gmina");
      Map(m => m.KOD_MIEJSCOWOSC).Name("SIMC");
      Map(m => m.MIEJSCOWOSC).Name("MIEJSCOWOSC");
      Map(m => m.KOD_ULICA).Name("SYM_UL");
      Map(m => m.ULICA).Name("ULICA");
      Map(m => m.NR_DOMU).Name("Nr porządkowy");
      Map(m => m.SZEROKOSC).Name("Szerokość geograficzna");
      Map(m => m.DLUGOSC).Name("Długość geograficzna");
    }
  }
}
