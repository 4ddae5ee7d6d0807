/*
 * Writes coordinates with exactly six decimal places; zeros stay blank through the base class.
 */
namespace SidusisCoverage.Helper.Csv.Converters
{
  public class GeographicCoordinateStringConverter : DecimalDataConverter
  {
    #region Protected Methods

    protected override string getFormat()
    {
      return "{0:0.000000}";
    }

    #endregion Protected Methods
  }
}
