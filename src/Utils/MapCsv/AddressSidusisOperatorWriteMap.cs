/*
 * Writes operator records with member names as headers in this order; ID and ISDEFAULT are left
 * out of the output.
 */
using CsvHelper.Configuration;
using SidusisCoverage.SQL.MODEL;

namespace SidusisCoverage.Utils.MapCsv
{
    public sealed class AddressSidusisOperatorWriteMap : ClassMap<OPERATOR>
    {
        public AddressSidusisOperatorWriteMap()
        {
            Map(m => m.ID).Ignore();
            Map(m => m.OZNACZENIE);
            Map(m => m.IDENTYFIKATOR);
            Map(m => m.EMAIL);
            Map(m => m.TELEFON);
            Map(m => m.OFERTA);
            Map(m => m.ISDEFAULT).Ignore();
        }
    }
}
