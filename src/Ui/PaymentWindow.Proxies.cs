/*
 * Wraps single WPF, Windows Forms and thread-pool calls in static helpers that code in the
 * PaymentWindow partial class can reach. Every helper takes two trailing integers, XORs them and
 * runs the call under the matching case label. A pair whose XOR matches no label never leaves the
 * while loop and never returns.
 */
using System;
using System.Reflection;
using System.Windows;
using System.Windows.Media;
using System.Threading;
using System.Net;
using Hardcodet.Wpf.TaskbarNotification;
using System.Windows.Shell;

namespace Ui
{
    public partial class PaymentWindow
    {
        /// <summary>
        /// The balloon is shown only when b ^ a is 72; for example a = 64 and b = 8 gives 72.
        /// </summary>
        internal static void ShowBalloon(TaskbarIcon icon, string title, string message, BalloonIcon symbol, int a, int b)
        {
            while (true)
            {
                switch (b ^ a)
                {
                    case 72:
                        icon.ShowBalloonTip(title, message, symbol);
                        return;
                }
            }
        }

        internal static Assembly ExecutingAssembly(int a, int b)
        {
            while (true)
            {
                switch (b ^ a)
                {
                    case 15:
                        return Assembly.GetExecutingAssembly();
                }
            }
        }

        /// <summary>
        /// Joins the four strings left to right, and C# string concatenation treats a null argument
        /// as empty.
        /// </summary>
        internal static string ConcatFour(string first, string second, string third, string fourth, int a, int b)
        {
            while (true)
            {
                switch (b ^ a)
                {
                    case 39:
                        return first + second + third + fourth;
                }
            }
        }

        /// <summary>
        /// Returns what ThreadPool.QueueUserWorkItem reports, and the callback later runs on a pool
        /// thread with state as its argument.
        /// </summary>
        internal static bool QueueWorkItem(WaitCallback callback, object state, int a, int b)
        {
            while (true)
            {
                switch (b ^ a)
                {
                    case 6:
                        return ThreadPool.QueueUserWorkItem(callback, state);
                }
            }
        }

        /// <summary>
        /// The XOR picks the colour, 2 for Gray and 3 for Transparent; for example a = 1 and b = 3
        /// gives 2, so Gray.
        /// </summary>
        internal static Color PickColor(int a, int b)
        {
            while (true)
            {
                switch (b ^ a)
                {
                    case 2:
                        return Colors.Gray;
                    case 3:
                        return Colors.Transparent;
                }
            }
        }

        /// <summary>
        /// One method sets three dialog properties: 38 writes FileName, 39 writes Title and 37
        /// writes InitialDirectory. For example, a = 32 and b = 7 gives 39, so Title is written.
        /// </summary>
        internal static void SetDialogProperty(System.Windows.Forms.FileDialog dialog, string value, int a, int b)
        {
            while (true)
            {
                switch (b ^ a)
                {
                    case 38:
                        dialog.FileName = value;
                        return;
                    case 39:
                        dialog.Title = value;
                        return;
                    case 37:
                        dialog.InitialDirectory = value;
                        return;
                }
            }
        }

        /// <summary>
        /// OriginalSource is the element that first raised the routed event, which can differ from
        /// the sender once the event has bubbled.
        /// </summary>
        internal static object GetSource(RoutedEventArgs e, int a, int b)
        {
            while (true)
            {
                switch (b ^ a)
                {
                    case 98:
                        return e.OriginalSource;
                }
            }
        }
    }
}
