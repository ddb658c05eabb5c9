using System;
using System.IO;
using System.Windows;
using System.Windows.Controls.Primitives;

namespace TorrentRover
{
    public partial class RoverData
    {
        /// <summary>
        /// Adds the handler only when b XOR a is 55. Each call adds it again.
        /// </summary>
        internal static void AddUncheckedHandler(ToggleButton button, RoutedEventHandler handler, int a, int b)
        {
            while (true)
            {
                switch (b ^ a)
                {
                    case 55:
                        button.Unchecked += handler;
                        return;
                }
            }
        }

        /// <summary>
        /// Also needs an XOR of 55. DateTime equality compares ticks and ignores Kind.
        /// </summary>
        internal static bool AreDatesEqual(DateTime first, DateTime second, int a, int b)
        {
            while (true)
            {
                switch (b ^ a)
                {
                    case 55:
                        return first == second;
                }
            }
        }

        /// <summary>
        /// Closes only when b XOR a is 114.
        /// </summary>
        internal static void CloseStream(Stream stream, int a, int b)
        {
            while (true)
            {
                switch (b ^ a)
                {
                    case 114:
                        stream.Close();
                        return;
                }
            }
        }

        /// <summary>
        /// Sets the flag only when b XOR a is 59.
        /// </summary>
        internal static void SetMultiselect(System.Windows.Forms.OpenFileDialog dialog, bool value, int a, int b)
        {
            while (true)
            {
                switch (b ^ a)
                {
                    case 59:
                        dialog.Multiselect = value;
                        return;
                }
            }
        }

        /// <summary>
        /// Shows the dialog and returns its result only when b XOR a is 119.
        /// </summary>
        internal static System.Windows.Forms.DialogResult ShowDialogResult(System.Windows.Forms.CommonDialog dialog, int a, int b)
        {
            while (true)
            {
                switch (b ^ a)
                {
                    case 119:
                        return dialog.ShowDialog();
                }
            }
        }
    }
}
