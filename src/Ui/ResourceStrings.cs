using System;
using System.Windows;
using System.Windows.Threading;

namespace Ui
{
    public static class ResourceStrings
    {
        /// <summary>
        /// Queues the method on the dispatcher's thread and returns at once, only when b XOR a is
        /// 28.
        /// </summary>
        internal static DispatcherOperation BeginInvokeOnDispatcher(Dispatcher dispatcher, Delegate method, object[] args, int a, int b)
        {
            while (true)
            {
                switch (b ^ a)
                {
                    case 28:
                        return dispatcher.BeginInvoke(method, args);
                }
            }
        }

        /// <summary>
        /// Local time, returned only when b XOR a is 19.
        /// </summary>
        internal static DateTime GetNow(int a, int b)
        {
            while (true)
            {
                switch (b ^ a)
                {
                    case 19:
                        return DateTime.Now;
                }
            }
        }

        /// <summary>
        /// Only when b XOR a is 89. A startIndex equal to the length gives an empty string; a
        /// larger one throws.
        /// </summary>
        internal static string GetSubstring(string text, int startIndex, int a, int b)
        {
            while (true)
            {
                switch (b ^ a)
                {
                    case 89:
                        return text.Substring(startIndex);
                }
            }
        }

        /// <summary>
        /// Width is the set width, NaN while unset, not the rendered ActualWidth.
        /// </summary>
        internal static double GetWidth(FrameworkElement element, int a, int b)
        {
            while (true)
            {
                switch (b ^ a)
                {
                    case 45:
                        return element.Width;
                }
            }
        }
    }
}
