using System.Text;
using System.Windows;
using System.Windows.Input;

namespace Ui
{
    public partial class SettingsWindow
    {
        /// <summary>
        /// The XOR result picks the event: 93 attaches to PreviewKeyDown (the grids, ahead of
        /// their own key handling) and 94 to KeyDown.
        /// </summary>
        internal static void AttachKeyHandler(UIElement element, KeyEventHandler handler, int a, int b)
        {
            while (true)
            {
                switch (b ^ a)
                {
                    case 93:
                        element.PreviewKeyDown += handler;
                        return;
                    case 94:
                        element.KeyDown += handler;
                        return;
                }
            }
        }

        /// <summary>
        /// The XOR result picks the encoding: 124 gives ASCII and 125 gives UTF-8.
        /// </summary>
        internal static Encoding GetTextEncoding(int a, int b)
        {
            while (true)
            {
                switch (b ^ a)
                {
                    case 124:
                        return Encoding.ASCII;
                    case 125:
                        return Encoding.UTF8;
                }
            }
        }

        internal static void SetShowHelp(System.Windows.Forms.FileDialog dialog, bool value, int a, int b)
        {
            while (true)
            {
                switch (b ^ a)
                {
                    case 0:
                        dialog.ShowHelp = value;
                        return;
                }
            }
        }
    }
}
