using System.Windows;
using System.Windows.Controls;

namespace TorrentRover
{
    public partial class TorrentData
    {
        internal static void AddLoadedHandler(FrameworkElement element, RoutedEventHandler handler, int a, int b)
        {
            while (true)
            {
                switch (b ^ a)
                {
                    case 48:
                        // Each call adds the handler again, so calling this twice for one element
                        // runs the handler twice on Loaded.
                        element.Loaded += handler;
                        return;
                }
            }
        }

        internal static ItemCollection GetItems(ItemsControl control, int a, int b)
        {
            while (true)
            {
                switch (b ^ a)
                {
                    case 48:
                        return control.Items;
                }
            }
        }

        /// <summary>
        /// The XOR result picks the value: 88 is the product version and 89 the product name.
        /// </summary>
        internal static string GetProductInfo(int a, int b)
        {
            // Any XOR result other than 88 or 89 never returns, so both selectors must stay paired
            // with their call sites.
            while (true)
            {
                switch (b ^ a)
                {
                    case 88:
                        return System.Windows.Forms.Application.ProductVersion;
                    case 89:
                        return System.Windows.Forms.Application.ProductName;
                }
            }
        }
    }
}
