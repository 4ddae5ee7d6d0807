/*
 * Reads a code column as a five-digit string: "42" becomes "00042", five-character text passes
 * unchanged, and null or empty is returned as it is.
 */
using System;
using CsvHelper;
using CsvHelper.TypeConversion;

namespace SidusisCoverage.Utils.ConverterCsv
{
	public class TerytSYMULConverter : DefaultTypeConverter
	{
		public override object ConvertFromString(string text, IReaderRow row, CsvHelper.Configuration.MemberMapData memberMapData)
		{
			if(string.IsNullOrEmpty(text) || text.Length == 5)
                return text;

			return string.Format("{0:00000}", Convert.ToInt32(text));
		}
	}
}
