/*
 * Writes operators with headers named after their properties, OZNACZENIE first, leaving out ID and
 * ISDEFAULT.
 */
using CsvHelper.Configuration;
using SidusisCoverage.Model.SQL;

namespace SidusisCoverage.Helper.Csv.Maps
{
  public sealed class SidusisOperatorWriteMap : ClassMap<OPERATOR>
  {
    public SidusisOperatorWriteMap()
    {
      Map(m => m.ID).Ignore();
      Map(m => m.OZNACZENIE);
      Map(m => m.IDENTYFIKATOR);
      Map(m => m.EMAIL);
      Map(m => m.TELEFON);
      Map(m => m.OFERTA);
      Map(m => m.ISDEFAULT).Ignore();
    }
  }
}
