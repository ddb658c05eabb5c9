/*
 * Turns a bound DateTime into display text for one-way WPF bindings. Convert gives one looked-up
 * string when the value matches DateTime.MaxValue or DateTime.MinValue, and otherwise joins a
 * short date, a decoded separator and a short time. ConvertBack refuses to convert, and the static
 * helpers each forward one call to the object they are given.
 */
using System;
using System.Configuration;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using System.Windows.Input;
using TorrentRover;

namespace Ui
{
    [ValueConversion(typeof(DateTime), typeof(String))]
    public class DateTimeConverter : IValueConverter
    {
        /// <summary>
        /// Runs MainWindow4.Initialize once, before the first instance or static member of this
        /// type is used.
        /// </summary>
        static DateTimeConverter()
        {
            MainWindow4.Initialize();
        }

        /// <summary>
        /// value must be a boxed DateTime; a null or other type makes the unboxing casts below
        /// throw.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (RoverData.AreDatesEqual((DateTime)value, DateTime.MaxValue, 518, 561))
            {
                return MainWindow4.LookupString(2046536082);
            }

            if (RoverData.AreDatesEqual((DateTime)value, DateTime.MinValue, 408, 431))
            {
                return MainWindow4.LookupString(2046536082);
            }

            DateTime date = (DateTime)value;

            // The time part comes from DateTime.ToShortTimeString, which formats with the current
            // thread culture, not the culture argument.
            return SubscriptionEditWindow.FormatShortDate(ref date, 368, 287) + MainWindow4.DecodeString(1267225814) + date.ToShortTimeString();
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }

        internal static void SaveSettings(SettingsBase settings, int key1, int key2)
        {
            settings.Save();
        }

        internal static object GetColumnHeader(System.Windows.Controls.DataGridColumn column, int key1, int key2)
        {
            return column.Header;
        }

        internal static void AddMouseLeaveHandler(UIElement element, MouseEventHandler handler, int key1, int key2)
        {
            element.MouseLeave += handler;
        }
    }
}
