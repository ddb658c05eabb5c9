/*
 * Handlers for routed commands and mouse events on the main window, plus the hooks that load its
 * markup. The resize commands change every button in three toolbars by the same 2-unit step, while
 * the shrink command's enabled state is judged from the first main-toolbar item alone. Window
 * commands are always enabled and show a new owned window each time. Link commands go through the
 * click handlers, which pass a looked-up string to the shell. Row handlers walk up the visual tree
 * from the clicked element to its DataGridRow, make sure its item is selected, then queue
 * follow-up work on the dispatcher or open a context menu; Connect attaches two of them to a row
 * style, and InitializeComponent loads the markup once.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using TorrentRover;
using DataGridRow = System.Windows.Controls.DataGridRow;

namespace Ui
{
    public partial class MainWindow5 : Window
    {
        #region Button Size Commands
        /// <summary>
        /// Enlarges each Button in the main, search and torrent toolbars by 2 in both width and
        /// height, so a 24x24 button becomes 26x26; items that fail the Button type test are left
        /// as they are.
        /// </summary>
        private void GrowButtons(object sender, ExecutedRoutedEventArgs e)
        {
            for (int i = 0; i < MainToolBar.Items.Count; i++)
            {
                if (MainToolBar.Items[i] is Button)
                {
                    var button = MainToolBar.Items[i] as Button;
                    button.Width += 2.0;
                    button.Height += 2.0;
                }
            }
            for (int i = 0; i < SearchToolBar.Items.Count; i++)
            {
                if (SearchToolBar.Items[i] is Button)
                {
                    var button = SearchToolBar.Items[i] as Button;
                    button.Width += 2.0;
                    button.Height += 2.0;
                }
            }
            for (int i = 0; i < TorrentToolBar.Items.Count; i++)
            {
                if (TorrentToolBar.Items[i] is Button)
                {
                    var button = TorrentToolBar.Items[i] as Button;
                    button.Width += 2.0;
                    button.Height += 2.0;
                }
            }
            e.Handled = true;
        }

        /// <summary>
        /// Enables shrinking only while the first main-toolbar item is wider than 20, so from a
        /// width of 24 two shrinks reach 20 and the command then turns off; the other buttons are
        /// not checked, but they change by the same step as this one.
        /// </summary>
        private void CanShrinkButtons(object sender, CanExecuteRoutedEventArgs e)
        {
            if ((MainToolBar.Items[0] as Button).Width > 20.0)
                e.CanExecute = true;
            else
                e.CanExecute = false;
            e.Handled = true;
        }

        /// <summary>
        /// Mirror of GrowButtons, taking 2 off each Button's width and height in all three
        /// toolbars; controls bound to the command are disabled while CanShrinkButtons reports
        /// false.
        /// </summary>
        private void ShrinkButtons(object sender, ExecutedRoutedEventArgs e)
        {
            for (int i = 0; i < MainToolBar.Items.Count; i++)
            {
                if (MainToolBar.Items[i] is Button)
                {
                    var button = MainToolBar.Items[i] as Button;
                    button.Width -= 2.0;
                    button.Height -= 2.0;
                }
            }
            for (int i = 0; i < SearchToolBar.Items.Count; i++)
            {
                if (SearchToolBar.Items[i] is Button)
                {
                    var button = SearchToolBar.Items[i] as Button;
                    button.Width -= 2.0;
                    button.Height -= 2.0;
                }
            }
            for (int i = 0; i < TorrentToolBar.Items.Count; i++)
            {
                if (TorrentToolBar.Items[i] is Button)
                {
                    var button = TorrentToolBar.Items[i] as Button;
                    button.Width -= 2.0;
                    button.Height -= 2.0;
                }
            }
            e.Handled = true;
        }
        #endregion
        #region Window Commands
        /// <summary>
        /// Each Can handler in this region enables its command unconditionally, and each Open
        /// handler builds a fresh window and passes it to AppUtilities.ShowOwnedWindow with this
        /// window as owner.
        /// </summary>
        private void CanOpenPaymentWindow(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true; e.Handled = true;
        }

        private void OpenPaymentWindow(object sender, ExecutedRoutedEventArgs e)
        {
            AppUtilities.ShowOwnedWindow(new PaymentWindow(), this);
            e.Handled = true;
        }

        private void CanOpenSettingsWindow(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true; e.Handled = true;
        }

        private void OpenSettingsWindow(object sender, ExecutedRoutedEventArgs e)
        {
            AppUtilities.ShowOwnedWindow(new SettingsWindow(), this);
            e.Handled = true;
        }

        private void CanOpenWebPage1(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true; e.Handled = true;
        }

        /// <summary>
        /// Delegates to the click handler with null arguments, which is why that handler checks e
        /// for null before setting Handled; this handler also checks e so it can be called
        /// directly.
        /// </summary>
        private void OpenWebPage1(object sender, ExecutedRoutedEventArgs e)
        {
            OnWebPage1Click(null, null);
            if (e != null)
                e.Handled = true;
        }

        private void CanOpenWebPage2(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true; e.Handled = true;
        }

        private void OpenWebPage2(object sender, ExecutedRoutedEventArgs e)
        {
            OnWebPage2Click(null, null);
            e.Handled = true;
        }

        private void CanOpenWebPage3(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true; e.Handled = true;
        }

        private void OpenWebPage3(object sender, ExecutedRoutedEventArgs e)
        {
            OnWebPage3Click(null, null);
            e.Handled = true;
        }

        private void CanOpenSubscriptionWindow(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true; e.Handled = true;
        }

        private void OpenSubscriptionWindow(object sender, ExecutedRoutedEventArgs e)
        {
            AppUtilities.ShowOwnedWindow(new TorrentRover.RecoverSubscription(), this);
            e.Handled = true;
        }

        private void CanOpenPurchaseSummaryWindow(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true; e.Handled = true;
        }

        private void OpenPurchaseSummaryWindow(object sender, ExecutedRoutedEventArgs e)
        {
            AppUtilities.ShowOwnedWindow(new PurchaseSummaryWindow(), this);
            e.Handled = true;
        }

        private void CanOpenAboutWindow(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true; e.Handled = true;
        }

        private void OpenAboutWindow(object sender, ExecutedRoutedEventArgs e)
        {
            AppUtilities.ShowOwnedWindow(new MainWindow3(), this);
            e.Handled = true;
        }
        #endregion
        #region Link Methods
        /// <summary>
        /// Each link handler fetches a string from a MainWindow4 helper by numeric key and opens it
        /// through the shell; e is null when reached from the Open command handlers, so Handled is
        /// only set for real clicks.
        /// </summary>
        private void OnWebPage3Click(object sender, RoutedEventArgs e)
        {
            AppUtilities.OpenWithShell(MainWindow4.LookupString(2046535922));
            if (e != null)
                e.Handled = true;
        }

        private void OnWebPage2Click(object sender, RoutedEventArgs e)
        {
            AppUtilities.OpenWithShell(MainWindow4.LoadCachedString(881668450));
            if (e != null)
                e.Handled = true;
        }

        private void OnWebPage1Click(object sender, RoutedEventArgs e)
        {
            AppUtilities.OpenWithShell(MainWindow4.DecodeString(1267225772));
            if (e != null)
                e.Handled = true;
        }
        #endregion
        /// <summary>
        /// Hover pair: the enter handler sets a solid brush built from IntTextConverter.PickColor,
        /// the leave handler one from PaymentWindow.PickColor; sender is expected to be a
        /// StackPanel.
        /// </summary>
        private void HighlightStackPanel(object sender, MouseEventArgs e)
        {
            (sender as StackPanel).Background = new System.Windows.Media.SolidColorBrush(IntTextConverter.PickColor(474, 390));
        }

        private void ResetStackPanelBackground(object sender, MouseEventArgs e)
        {
            (sender as StackPanel).Background = new System.Windows.Media.SolidColorBrush(PaymentWindow.PickColor(430, 429));
        }

        /// <summary>
        /// Acts only on double clicks, where ClickCount is 2.
        /// </summary>
        private void SelectSubscriptionRow(object sender, MouseButtonEventArgs e)
        {
            if (e.ClickCount != 2)
                return;
            // Climbs VisualTreeHelper parents from the event source until a DataGridRow is found;
            // a click outside any row reaches null and returns without handling the event.
            DependencyObject element = (DependencyObject)e.Source;
            while (element != null && !(element is DataGridRow))
                element = VisualTreeHelper.GetParent(element);
            if (element == null)
                return;
            var row = element as DataGridRow;
            var rover = row.DataContext as RoverData;
            // If the row's item is already in the selection, a multi-selection is left intact
            // rather than reduced to this one row; otherwise the item becomes the single
            // selection.
            if (!roversGrid.SelectedItems.Contains(rover))
                roversGrid.SelectedItem = rover;
            // Posting OpenRoverDetails to the dispatcher makes it run after this handler returns,
            // once the mouse event and selection change have finished.
            Application.Current.Dispatcher.BeginInvoke(new Action(OpenRoverDetails), new object[0]);
            e.Handled = true;
        }

        /// <summary>
        /// Same row search and selection rule as SelectSubscriptionRow, applied to the torrent
        /// grid; a double click queues DownloadSelectedTorrent instead.
        /// </summary>
        private void SelectTorrentRow(object sender, MouseButtonEventArgs e)
        {
            if (e.ClickCount != 2)
                return;
            DependencyObject element = (DependencyObject)e.Source;
            while (element != null && !(element is DataGridRow))
                element = VisualTreeHelper.GetParent(element);
            if (element == null)
                return;
            var row = element as DataGridRow;
            var torrent = row.DataContext as TorrentData;
            if (!torrentGrid.SelectedItems.Contains(torrent))
                torrentGrid.SelectedItem = torrent;
            Application.Current.Dispatcher.BeginInvoke(new Action(DownloadSelectedTorrent), new object[0]);
            e.Handled = true;
        }

        /// <summary>
        /// Runs for any click count and never sets Handled, so other handlers still see the event;
        /// the row's item is selected by the same rule and OpenContextMenu is queued.
        /// </summary>
        private void SelectRoverRow(object sender, MouseButtonEventArgs e)
        {
            DependencyObject element = (DependencyObject)e.Source;
            while (element != null && !(element is DataGridRow))
                element = VisualTreeHelper.GetParent(element);
            if (element == null)
                return;
            var row = element as DataGridRow;
            var rover = row.DataContext as RoverData;
            if (!roversGrid.SelectedItems.Contains(rover))
                roversGrid.SelectedItem = rover;
            Application.Current.Dispatcher.BeginInvoke(new Action(OpenContextMenu), new object[0]);
        }

        /// <summary>
        /// Attached to right-button release on torrent rows through Connect; after selecting the
        /// row's item by the same rule, it fetches a ContextMenu resource under a key from
        /// MainWindow4.DecodeString and opens it directly.
        /// </summary>
        private void ShowTorrentContextMenu(object sender, MouseButtonEventArgs e)
        {
            DependencyObject element = (DependencyObject)e.Source;
            while (element != null && !(element is DataGridRow))
                element = VisualTreeHelper.GetParent(element);
            if (element == null)
                return;
            var row = element as DataGridRow;
            var torrent = row.DataContext as TorrentData;
            if (!torrentGrid.SelectedItems.Contains(torrent))
                torrentGrid.SelectedItem = torrent;
            var menu = (ContextMenu)FindResource(MainWindow4.DecodeString(1267225771));
            menu.IsOpen = true;
        }

        /// <summary>
        /// For the style with connection id 169, adds setters that run SelectTorrentRow on
        /// left-button press and ShowTorrentContextMenu on right-button release for every element
        /// that style applies to; any other id is ignored.
        /// </summary>
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        void System.Windows.Markup.IStyleConnector.Connect(int connectionId, object target)
        {
            if (connectionId == 169)
            {
                ((Style)target).Setters.Add(new EventSetter(UIElement.MouseLeftButtonDownEvent, new MouseButtonEventHandler(this.SelectTorrentRow)));
                ((Style)target).Setters.Add(new EventSetter(UIElement.MouseRightButtonUpEvent, new MouseButtonEventHandler(this.ShowTorrentContextMenu)));
            }
        }

        /// <summary>
        /// The contentLoaded flag makes repeated calls return early, so the markup is loaded into
        /// this window at most once; the relative resource path comes from
        /// MainWindow4.LoadCachedString.
        /// </summary>
        public void InitializeComponent()
        {
            if (contentLoaded)
            {
                return;
            }
            contentLoaded = true;
            var resourceLocator = new Uri(MainWindow4.LoadCachedString(881668451), UriKind.Relative);
            Application.LoadComponent(this, resourceLocator);
        }
    }
}
