/*
 * Maps the five company members to columns headed by their member names, in the listed order.
 */
using CsvHelper;
using CsvHelper.Configuration;
using SidusisCoverage.Model;

namespace SidusisCoverage.Utils.MapCsv
{
	public sealed class CompanySidusisMap : ClassMap<COMPANY>
	{
		public CompanySidusisMap()
		{
			Map(m => m.COMPANY_ID);
			Map(m => m.COMPANY_NAME);
			Map(m => m.COMPANY_NUMBER_RPT);
			Map(m => m.COMPANY_NUMBER_RJST);
			Map(m => m.COMPANY_NIP);
		}
	}
}
