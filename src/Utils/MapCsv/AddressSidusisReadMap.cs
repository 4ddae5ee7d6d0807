/*
 * Reads coverage records by column position, not by header name. A file must therefore list its
 * fields in this order, which is the order AddressSidusisWriteMap writes. ID, GMINA and the two
 * flags are not read from the file.
 */
using CsvHelper.Configuration;
using CsvHelper.TypeConversion;
using SidusisCoverage.SQL.MODEL;
using SidusisCoverage.Utils.ConverterCsv;

namespace SidusisCoverage.Utils.MapCsv
{
    public class AddressSidusisReadMap : ClassMap<ZASIEG_SIECI>
    {
        public AddressSidusisReadMap()
        {
            Map(m => m.ID).Ignore();
            Map(m => m.DANE_TYP).Index(0);
            Map(m => m.IDENTYFIKATOR).Index(1);
            Map(m => m.KOD_GMINY).Index(2);
            Map(m => m.MIEJSCOWOSC).Index(3);
            // Both code columns pass through padding converters, so a code that lost its leading
            // zeros is restored to seven or five digits before it is stored.
            Map(m => m.KOD_MIEJSCOWOSC).Index(4).TypeConverter<TerytSIMCConverter>();
            Map(m => m.ULICA).Index(5);
            Map(m => m.KOD_ULICA).Index(6).TypeConverter<TerytSYMULConverter>();
            Map(m => m.NR_DOMU).Index(7);
            // Coordinates parse as decimal, so the text must be a number the configured culture
            // accepts; an empty cell, as the write map gives a zero, reads as 0.
            Map(m => m.SZEROKOSC).Index(8).Default(0m).TypeConverter<DecimalConverter>();
            Map(m => m.DLUGOSC).Index(9).Default(0m).TypeConverter<DecimalConverter>();
            Map(m => m.MEDIUM_TRANS).Index(10);
            Map(m => m.TECHNOLOGIA).Index(11);
            Map(m => m.DOWNLINK).Index(12);
            // UPLINK must parse as a whole number, while DOWNLINK uses the converter CsvHelper
            // picks for its member type.
            Map(m => m.UPLINK).Index(13).TypeConverter<Int32Converter>();
            Map(m => m.RODZAJ_ZASIEGU).Index(14);
            Map(m => m.HURTOWA).Index(15);
            Map(m => m.DETALICZNA).Index(16);
            Map(m => m.OPERATOR).Index(17);
            Map(m => m.GMINA).Ignore();
            Map(m => m.IS_NEW).Ignore();
            Map(m => m.IS_EXPORT).Ignore();
        }
    }
}
