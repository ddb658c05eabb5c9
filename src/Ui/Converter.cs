/*
 * Two one-way WPF binding converters for integers: one reduces a value to its sign and the other
 * turns it into display text, with int.MinValue and int.MaxValue treated as special values.
 */
using System;
using System.Text;
using System.Windows.Data;
using System.Globalization;
using System.Windows;

namespace Ui{
    [ValueConversion(typeof(int), typeof(int))]
    public partial class IntSignConverter : IValueConverter {
        
        object IValueConverter.Convert(object o, Type type, object parameter,
          CultureInfo culture) {
            // int.MinValue counts as zero rather than negative, so -2147483648 gives 0 while -5
            // gives -1; a value that is not a boxed int makes the cast throw.
            if ((int)o > 0)
                return 1;

            else if ((int)o == 0 || (int)o == int.MinValue)
                return 0;

            else
                return -1;
        }

        object IValueConverter.ConvertBack(object o, Type type, object parameter,
            CultureInfo culture) {
            // Conversion back is not supported, so a two-way binding fails here.
            throw new NotSupportedException();
        }
    }

    [ValueConversion(typeof(int), typeof(string))]
    public partial class IntTextConverter : IValueConverter {

        object IValueConverter.Convert(object o, Type type, object parameter,
          CultureInfo culture) {

            // The two extremes become fixed key strings before the plain number path, so 7 gives
            // "7".
            if ((int)o == int.MinValue)
                return "OPT_CMD_UNIVERSAL_SETTING";

            else if ((int)o == int.MaxValue)
                return "GEN_VALUE_UNLIMITED";

            else 
                return ((int)o).ToString();
        }

        object IValueConverter.ConvertBack(object o, Type type, object parameter,
            CultureInfo culture) {
            // As above, only one-way bindings can use this converter.
            throw new NotSupportedException();
        }
    }
}
