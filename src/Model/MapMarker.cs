namespace SidusisCoverage.Model
{
    /// <summary>
    /// A point opened on the map; coordinates as written in the map address.
    /// </summary>
    public class MapMarker
    {
        public string Label { get; set; }
        public string Latitude { get; set; }
        public string Longitude { get; set; }
    }
}
