/*
 * Writes double values to CSV through a format string that subclasses supply, leaving zeros blank;
 * other value types get CsvHelper's default conversion.
 */
using CsvHelper;
using CsvHelper.Configuration;
using CsvHelper.TypeConversion;
using System;
using System.Globalization;

namespace SidusisCoverage.Helper.Csv.Converters
{
  public abstract class DecimalDataConverter : DefaultTypeConverter
  {
    /// <summary>
    /// With this empty default, string.Format returns an empty string, so subclasses must override
    /// it.
    /// </summary>
    protected virtual string getFormat()
    {
      return "";
    }

    public override string ConvertToString(object value, IWriterRow row, MemberMapData memberMapData)
    {
      switch (value)
      {
        case double d:
          // Invariant culture keeps a dot separator whatever the locale: 52.1 with {0:0.000000}
          // gives 52.100000.
          return d == 0 ? String.Empty : string.Format(CultureInfo.InvariantCulture, getFormat(), d);
        default:
          return base.ConvertToString(value, row, memberMapData);
      }
    }
  }
}
