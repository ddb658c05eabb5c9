using System;
using System.Windows;
using System.Windows.Input;

namespace Ui
{
    public partial class SubscriptionEditWindow
    {
        /// <summary>
        /// The date is passed by ref, so it is not copied; the format follows the current culture.
        /// </summary>
        internal static string FormatShortDate(ref DateTime date, int a, int b)
        {
            while (true)
            {
                switch (b ^ a)
                {
                    case 111:
                        return date.ToShortDateString();
                }
            }
        }

        /// <summary>
        /// Application.Current is null when no WPF Application exists in the process.
        /// </summary>
        internal static Application GetApplication(int a, int b)
        {
            while (true)
            {
                switch (b ^ a)
                {
                    case 123:
                        return Application.Current;
                }
            }
        }

        /// <summary>
        /// Null when no element has keyboard focus.
        /// </summary>
        internal static IInputElement GetFocusedElement(int a, int b)
        {
            while (true)
            {
                switch (b ^ a)
                {
                    case 33:
                        return Keyboard.FocusedElement;
                }
            }
        }
    }
}
