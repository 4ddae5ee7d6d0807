/*
 * Writes decimal coordinates with six decimal places, so 21.0122m becomes 21.012200, and writes
 * zero as an empty cell.
 */
using CsvHelper.Configuration;
using SidusisCoverage.Utils;
using SidusisCoverage.Utils.ConverterCsv;

namespace SidusisCoverage.Utils.ConverterCsv
{
    public class GeographicCoordinateStringConverter : DecimalDataConverter
	{
		protected override string getFormat()	
		{
			return "{0:0.000000}";
		}
	}
}
