using CsvHelper.Configuration;
using CsvHelper.TypeConversion;
using SidusisCoverage.Helper.Csv.Converters;
using SidusisCoverage.Model.SQL;

namespace SidusisCoverage.Helper.Csv.Maps
{
  /// <summary>
  /// Reads 18 columns by position, 0 to 17, so column order in the file must match; header text is
  /// ignored.
  /// </summary>
  public class SidusisAddressReadMap : ClassMap<ADDRESS_SIDUSIS>
  {
    public SidusisAddressReadMap()
    {
      Map(m => m.ID).Ignore();
      Map(m => m.DANE_TYP).Index(0);
      Map(m => m.IDENTYFIKATOR).Index(1);
      Map(m => m.KOD_GMINY).Index(2);
      Map(m => m.MIEJSCOWOSC).Index(3);
      Map(m => m.KOD_MIEJSCOWOSC).Index(4);
      Map(m => m.ULICA).Index(5);
      Map(m => m.KOD_ULICA).Index(6);
      Map(m => m.NR_DOMU).Index(7);
      // Coordinates and uplink use explicit converters; a value they cannot parse makes the read
      // fail for that row. An empty coordinate, as a zero is written, reads as 0.
      Map(m => m.SZEROKOSC).Index(8).Default(0d).TypeConverter<DoubleConverter>();
      Map(m => m.DLUGOSC).Index(9).Default(0d).TypeConverter<DoubleConverter>();
      Map(m => m.MEDIUM_TRANS).Index(10);
      Map(m => m.TECHNOLOGIA).Index(11);
      Map(m => m.DOWNLINK).Index(12);
      Map(m => m.UPLINK).Index(13).TypeConverter<Int32Converter>();
      // How the text is mapped to a bool is decided by RealRangeBoolean and
      // ServiceBooleanConverter.
      Map(m => m.IS_REAL_RANGE).Index(14).TypeConverter<RealRangeBoolean>();
      Map(m => m.HURTOWA).Index(15).TypeConverter<ServiceBooleanConverter>();
      Map(m => m.DETALICZNA).Index(16).TypeConverter<ServiceBooleanConverter>();
      Map(m => m.OPERATOR).Index(17);
      // These flags are not read from the file.
      Map(m => m.ISNEW).Ignore();
      Map(m => m.ISEXPORT).Ignore();
    }
  }
}
