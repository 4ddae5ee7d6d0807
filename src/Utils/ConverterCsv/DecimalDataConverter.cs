/*
 * Base CsvHelper converter that writes a decimal with a subclass's format string in the invariant
 * culture, so the separator is a dot. Zero writes as an empty cell, and non-decimals fall back to
 * the default conversion.
 */
using System.Globalization;
using CsvHelper;
using CsvHelper.TypeConversion;

namespace SidusisCoverage.Utils.ConverterCsv
{
    public abstract class DecimalDataConverter : DefaultTypeConverter
    {
        /// <summary>
        /// Left as this empty format, every non-zero decimal also writes as empty.
        /// </summary>
        protected virtual string getFormat()
        {
            return "";
        }

        public override string ConvertToString(object value, IWriterRow row, CsvHelper.Configuration.MemberMapData memberMapData)
        {
            if (value is decimal decimalValue)
            {
                return decimalValue == 0m
                    ? string.Empty
                    : string.Format(CultureInfo.InvariantCulture, getFormat(), decimalValue);
            }
            return base.ConvertToString(value, row, memberMapData);
        }
    }
}
