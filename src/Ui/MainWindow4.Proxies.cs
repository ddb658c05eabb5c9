using System;
using System.Collections;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Markup;
using System.Windows.Media;

namespace Ui
{
    public partial class MainWindow4 : Window, IComponentConnector
    {
        internal static IList GetSelectedItems(ListBox listBox, int key1, int key2)
        {
            // The list is the control's live collection, so it changes as the user changes the
            // selection.
            return listBox.SelectedItems;
        }

        internal static ICollectionView GetDefaultView(object source, int key1, int key2)
        {
            return CollectionViewSource.GetDefaultView(source);
        }

        internal static bool AreColorsEqual(Color first, Color second, int key1, int key2)
        {
            return first == second;
        }

        internal static DependencyObject GetParentElement(FrameworkElement element, int key1, int key2)
        {
            return element.Parent;
        }

        internal static int GetClickCount(MouseButtonEventArgs e, int key1, int key2)
        {
            return e.ClickCount;
        }

        internal static void RegisterResourceResolver()
        {
            if (TablesLoaded)
            {
                return;
            }
            // Double-checked lock: the unlocked test above skips locking once the resolver is
            // registered, and the second test inside stops two racing threads from both adding the
            // handler.
            lock (typeof(MainWindow4))
            {
                if (!TablesLoaded)
                {
                    // Set before subscribing, so a re-entrant call made while the handler is being
                    // attached returns instead of adding it twice.
                    TablesLoaded = true;
                    AppDomain.CurrentDomain.ResourceResolve += new ResolveEventHandler(OnAssemblyResolve);
                }
            }
        }
    }
}
