/*
 * Multi-binding converter that yields true when at least one bound value is non-null; it works one
 * way only.
 */
using System;
using System.Windows.Data;

namespace SidusisCoverage.Converters
{
  public class FilterConverter : IMultiValueConverter
  {
    #region IMultiValueConverter Members

    public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
    {
      // Starts false, so an empty values array yields false; for {null, "x"} it turns true at the
      // second item and stays true.
      bool b = false;
      foreach (var v in values)
      {
        b = b || (v != null);
      }
      return b;
    }

    public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
    {
      // Bindings that push a value back through this converter get this exception.
      throw new NotSupportedException("FilterConverter is a OneWay converter.");
    }

    #endregion IMultiValueConverter Members
  }
}
