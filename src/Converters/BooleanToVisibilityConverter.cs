/*
 * Turns a boolean binding value into a WPF Visibility and a Visibility back into a boolean.
 */
using System;
using System.Windows;
using System.Windows.Data;

namespace SidusisCoverage.Converters
{
  public class BooleanToVisibilityConverter : IValueConverter
  {
    #region IValueConverter Members

    public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
    {
      // Only a boxed true shows the element; false, null or any non-bool value collapses it.
      return
          value is true ? Visibility.Visible : Visibility.Collapsed;
    }

    public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
    {
      // Hidden and Collapsed both read back as false.
      return value is Visibility.Visible;
    }

    #endregion IValueConverter Members
  }
}
