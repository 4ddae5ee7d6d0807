/*
 * Holds the ordered MapControl locations of one line on a map.
 */
using MapControl;

namespace SidusisCoverage.Model.Maps
{
    public class PolylineItem
    {
        public LocationCollection Locations { get; set; }
    }
}
