/*
 * Pairs a MapControl location with a name and a numeric ID.
 */
using MapControl;

namespace SidusisCoverage.Model.Maps
{
    public class PointItem
    {
        public string Name { get; set; }
        public Location Location { get; set; }
        public int ID { get; set; }
    }
}
