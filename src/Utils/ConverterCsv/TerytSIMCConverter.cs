/*
 * Reads a code column as a seven-digit string: "912" becomes "0000912", null or empty becomes an
 * empty string, and seven-character text passes unchanged.
 */
using System;
using CsvHelper;
using CsvHelper.TypeConversion;

namespace SidusisCoverage.Utils.ConverterCsv
{
	public class TerytSIMCConverter : DefaultTypeConverter
	{
		public override object ConvertFromString(string text, IReaderRow row, CsvHelper.Configuration.MemberMapData memberMapData)
		{
			if(string.IsNullOrEmpty(text))
                return string.Empty;
			else if(text.Length == 7)
                return text;

			return string.Format("{0:0000000}", Convert.ToInt32(text));
		}
	}
}
