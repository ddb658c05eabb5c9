using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Media;

namespace Ui
{
    /// <summary>
    /// Paints what the grid rows compute for the screen: a colour (ForegroundColor) as a brush of
    /// that colour, and an opacity (BackgroundOpacity) as the highlight colour at that opacity, so
    /// 0 shows no highlight.
    /// </summary>
    [ValueConversion(typeof(object), typeof(Brush))]
    public class ColorBrushConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is double)
            {
                return new SolidColorBrush(Colors.Yellow) { Opacity = (double)value };
            }

            return new SolidColorBrush((Color)value);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Display only.
            throw new NotSupportedException();
        }
    }
}
