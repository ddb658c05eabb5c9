/*
 * One-way WPF binding converter that turns a double into text, with double.MinValue shown as a
 * decoded string and other values as their default ToString.
 */
using System;
using System.Globalization;
using System.Windows.Data;
namespace Ui
{
	[ValueConversion(typeof(double), typeof(string))]
	public partial class DoubleToStringConverter : IValueConverter
	{
		static DoubleToStringConverter()
		{
			MainWindow4.RegisterResourceResolver();
		}

		object IValueConverter.Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			// double.MinValue is treated as a marker; the unboxing cast throws unless value is a
			// boxed double.
			if ((double)value == double.MinValue)
			{
				return MainWindow4.DecodeString(1267225761);
			}

			return ((double)value).ToString();
		}

		object IValueConverter.ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			throw new NotSupportedException();
		}
	}
}
