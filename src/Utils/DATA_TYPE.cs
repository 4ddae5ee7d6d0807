/*
 * Declares data selection kinds, numbered from 0, and three technology types with explicit values
 * 1 to 3.
 */
namespace SidusisCoverage.Utils
{
    public enum DATA_TYPE
    {
        ALL,
        ADDRESS,
        SIDUSIS,
        DIFFERENCE,
        ADDRESS_AND_SIDUSIS
    };

    public enum TECHNOLOGY_TYPE
    {
        FIBER = 1,
        CABLE = 2,
        RADIO = 3
    }
}
