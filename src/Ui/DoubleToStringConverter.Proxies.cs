using System.Collections;
using System.Windows;
using System.Windows.Controls;

namespace Ui
{
    public partial class DoubleToStringConverter
    {
        internal static Window GetMainWindow(Application application, int a, int b)
        {
            // Needs an XOR of 84, e.g. 834 ^ 790 = 84; other pairs loop forever. MainWindow is
            // null until a window has been assigned.
            while (true)
            {
                switch (b ^ a)
                {
                    case 84:
                        return application.MainWindow;
                }
            }
        }

        internal static IList GetSelectedItems(DataGrid grid, int a, int b)
        {
            while (true)
            {
                // Needs an XOR of 22. The list is the grid's live selection, not a snapshot.
                switch (b ^ a)
                {
                    case 22:
                        return grid.SelectedItems;
                }
            }
        }

        internal static void SetVisibility(UIElement element, Visibility visibility, int a, int b)
        {
            while (true)
            {
                // Needs an XOR of 118. With other pairs the call never returns and the visibility
                // is never applied.
                switch (b ^ a)
                {
                    case 118:
                        element.Visibility = visibility;
                        return;
                }
            }
        }
    }
}
