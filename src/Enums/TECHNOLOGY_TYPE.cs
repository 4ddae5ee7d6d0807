/*
 * Three technology kinds numbered from 1, so the default value 0 names none.
 */
namespace SidusisCoverage.Enums
{
    public enum TECHNOLOGY_TYPE
    {
        FIBER = 1,
        CABLE = 2,
        RADIO = 3,
    }
}
