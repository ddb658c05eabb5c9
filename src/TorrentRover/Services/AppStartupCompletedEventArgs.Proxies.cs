namespace TorrentRover.Services {
    using System;
    using System.IO;
    using System.Windows.Controls;
    using System.Windows.Input;

    public partial class AppStartupCompletedEventArgs {

        /// <summary>
        /// Only when b XOR a is 48. Path.GetDirectoryName gives null for a root or null path.
        /// </summary>
        internal static string GetDirectory(string path, int a, int b) {
            while (true) {
                switch (b ^ a) {
                    case 48:
                        return Path.GetDirectoryName(path);
                }
            }
        }

        /// <summary>
        /// Only when b XOR a is 59. An index out of range throws.
        /// </summary>
        internal static object GetItemAt(ItemCollection items, int index, int a, int b) {
            while (true) {
                switch (b ^ a) {
                    case 59:
                        return items[index];
                }
            }
        }

        /// <summary>
        /// Resolves the type only when b XOR a is 8.
        /// </summary>
        internal static Type ResolveType(RuntimeTypeHandle handle, int a, int b) {
            while (true) {
                switch (b ^ a) {
                    case 8:
                        return Type.GetTypeFromHandle(handle);
                }
            }
        }

        /// <summary>
        /// Sets the flag only when b XOR a is 120.
        /// </summary>
        internal static void SetCanExecute(CanExecuteRoutedEventArgs e, bool value, int a, int b) {
            while (true) {
                switch (b ^ a) {
                    case 120:
                        e.CanExecute = value;
                        return;
                }
            }
        }

        /// <summary>
        /// Only when b XOR a is 86. Split keeps empty entries, so adjacent separators give empty
        /// strings.
        /// </summary>
        internal static string[] SplitText(string text, char[] separator, int a, int b) {
            while (true) {
                switch (b ^ a) {
                    case 86:
                        return text.Split(separator);
                }
            }
        }
    }
}
