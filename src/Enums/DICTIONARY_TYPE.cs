/*
 * Lists dictionary kinds, of which TRANSMISSIONMEDIA, value 0, is the only one.
 */
namespace SidusisCoverage.Enums
{
    public enum DICTIONARY_TYPE
    {
        TRANSMISSIONMEDIA
    }
}
