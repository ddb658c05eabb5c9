/*
 * One-way WPF binding converter for long values: long.MinValue becomes a cached string, and any
 * other value is formatted by AppUtilities.FormatByteSize.
 */
using System;
using System.Globalization;
using System.Windows.Data;
namespace Ui
{
	[ValueConversion(typeof(long), typeof(string))]
	public partial class LongToStringConverter : IValueConverter
	{
		static LongToStringConverter()
		{
			MainWindow4.RegisterResourceResolver();
		}

		object IValueConverter.Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			// The unboxing cast throws unless value is a boxed long, so an int or null binding
			// source fails here.
			long size = (long)value;

			if (size == long.MinValue)
			{
				return MainWindow4.LoadCachedString(881668470);
			}

			return AppUtilities.FormatByteSize(size);
		}

		object IValueConverter.ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			throw new NotSupportedException();
		}
	}
}
