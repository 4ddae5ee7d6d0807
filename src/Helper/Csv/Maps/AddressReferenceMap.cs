/*
 * Reads address reference rows by column position rather than header name, so the file's columns
 * must come in exactly this order.
 */
using CsvHelper.Configuration;
using SidusisCoverage.Model.SQL;

namespace SidusisCoverage.Helper.Csv.Maps
{
  public sealed class AddressReferenceMap : ClassMap<ADDRESS_REFERENCE>
  {
    public AddressReferenceMap()
    {
      Map(m => m.KOD_GMINY).Index(0); //TERC
      Map(m => m.GMINA).Index(1); //GMINA
      Map(m => m.KOD_MIEJSCOWOSC).Index(2); //SIMC
      Map(m => m.MIEJSCOWOSC).Index(3); //MIEJSCOWOSC
      Map(m => m.KOD_ULICA).Index(4); //SYM_UL - TYLKO 6 ZNAKÓW
      Map(m => m.ULICA).Index(5); //ULICA
      Map(m => m.NR_DOMU).Index(6); //Nr porządkowy
      Map(m => m.SZEROKOSC).Index(7); //Szerokość geograficzna
      Map(m => m.DLUGOSC).Index(8); //Długość geograficzna
      // ISHIDDEN and ISNEW have no column in the file, so reading leaves them at their initial
      // values.
      Map(m => m.ISHIDDEN).Ignore();
      Map(m => m.ISNEW).Ignore();
    }
  }
}
