using System.IO;
using System.Windows;

namespace Ui
{
    public partial class CommentControl
    {
        internal static DirectoryInfo EnsureDirectory(string path, int a, int b)
        {
            // The keys must XOR to 37, e.g. 335 ^ 362 = 37. Any other pair spins in this loop and
            // never returns.
            while (true)
            {
                switch (b ^ a)
                {
                    case 37:
                        return Directory.CreateDirectory(path);
                }
            }
        }

        /// <summary>
        /// The XOR result picks the size: 94 gives ActualWidth and 95 gives ActualHeight.
        /// </summary>
        internal static double GetActualSize(FrameworkElement element, int a, int b)
        {
            while (true)
            {
                // Any result other than 94 or 95 keeps the loop spinning with no return.
                switch (b ^ a)
                {
                    case 94:
                        return element.ActualWidth;
                    case 95:
                        return element.ActualHeight;
                }
            }
        }

        internal static int IndexOfLast(string text, string value, int a, int b)
        {
            while (true)
            {
                // Needs an XOR of 24. LastIndexOf(string) compares with the current culture and
                // gives -1 when value is absent.
                switch (b ^ a)
                {
                    case 24:
                        return text.LastIndexOf(value);
                }
            }
        }

        internal static bool IsElementFocused(UIElement element, int a, int b)
        {
            while (true)
            {
                // Needs an XOR of 86; other pairs never return.
                switch (b ^ a)
                {
                    case 86:
                        return element.IsFocused;
                }
            }
        }
    }
}
