/*
 * CsvHelper converter that writes every value as an empty cell, whatever its type or content.
 */
using CsvHelper;
using CsvHelper.TypeConversion;

namespace SidusisCoverage.Utils.ConverterCsv
{
	public class EmptyFieldConverter : DefaultTypeConverter
	{
		public override string ConvertToString(object value, IWriterRow row, CsvHelper.Configuration.MemberMapData memberMapData)
		{
			return string.Empty;
		}
	}
}
