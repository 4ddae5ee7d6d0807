/*
 * Maps the five company fields to CSV columns that take their property names, since no index or
 * header name is set.
 */
using CsvHelper.Configuration;
using SidusisCoverage.Model;

namespace SidusisCoverage.Helper.Csv.Maps
{
  public sealed class SidusisCompanyMap : ClassMap<COMPANY>
  {
    public SidusisCompanyMap()
    {
      Map(m => m.COMPANY_ID);
      Map(m => m.COMPANY_NAME);
      Map(m => m.COMPANY_NUMBER_RPT);
      Map(m => m.COMPANY_NUMBER_RJST);
      Map(m => m.COMPANY_NIP);
    }
  }
}
