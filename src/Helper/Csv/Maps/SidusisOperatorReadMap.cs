/*
 * Reads operators by column position from index 1, so column 0 is skipped and OZNACZENIE stays
 * unread.
 */
using CsvHelper.Configuration;
using SidusisCoverage.Model.SQL;

namespace SidusisCoverage.Helper.Csv.Maps
{
  public class SidusisOperatorReadMap : ClassMap<OPERATOR>
  {
    public SidusisOperatorReadMap()
    {
      Map(m => m.IDENTYFIKATOR).Index(1);
      Map(m => m.EMAIL).Index(2);
      Map(m => m.TELEFON).Index(3);
      Map(m => m.OFERTA).Index(4);
    }
  }
}
