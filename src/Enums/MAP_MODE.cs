/*
 * Lists the three map modes: default, new address and geometry.
 */
namespace SidusisCoverage.Enums
{
    public enum MAP_MODE
    {
        DEFAULT,
        NEW_ADDRESS,
        GEOMETRY,
    }
}
