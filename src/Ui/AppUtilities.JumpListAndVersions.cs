/*
 * Static helpers that act on the main window when it is a MainWindow5: they select a rover in its
 * grid, switch the enabled checkbox between red and green, and rebuild the taskbar jump list from
 * three user settings. Version strings are read through TorrentData and compared section by
 * section, and the comparison throws when either string cannot be read. A page fetch runs in two
 * stages: QueuePostGet packs the request into a ThreadInfo and hands it to the thread pool, then
 * ProcessPostGet fetches the text and posts the callback back onto the UI dispatcher.
 */
namespace Ui
{
    using System;
    using System.Linq;
    using System.Threading;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Media;
    using System.Windows.Shell;
    using TorrentRover;
    using TorrentRover.Properties;
    using TorrentRover.Services;

    public static partial class AppUtilities
    {

        public static void SelectRover(RoverData rover)
        {
            // Every path below uses MainWindow5 controls, so the call does nothing when the main
            // window is another type or is not set yet.
            if (!(Application.Current.MainWindow is MainWindow5))
            {
                return;
            }

            MainWindow5 mainWindow = (MainWindow5)Application.Current.MainWindow;

            // A null rover only changes the selection when the grid is empty and more than one
            // rover exists. For example, two rovers and an empty grid select list index 0, while a
            // single rover leaves everything as it was.
            if (rover == null)
            {
                // Nothing listed yet but several rovers exist, so select the first rover:
                if (mainWindow.roversGrid.Items.Count < 1 && MainWindow5.rovers != null && MainWindow5.rovers.Count > 1)
                {
                    mainWindow.roverListBox.SelectedIndex = 0;
                }
            }
            else if (mainWindow.roversGrid.Items.Contains(rover))
            {
                mainWindow.roversGrid.SelectedItem = rover;
            }
            else
            {
                // The rover is not among the grid's current items, so the first list entry is
                // selected before the rover is assigned as the grid selection.
                mainWindow.roverListBox.SelectedIndex = 0;
                mainWindow.roversGrid.SelectedItem = rover;
            }

            // This scrolls to whatever is selected now, which can be an earlier selection when a
            // null rover changed nothing.
            if (mainWindow.roversGrid.SelectedItem != null)
            {
                mainWindow.roversGrid.ScrollIntoView(mainWindow.roversGrid.SelectedItem);
            }
        }

        public static void RefreshJumpList()
        {
            // When all three jump list options are off, the list is detached from the application
            // and taskbarInfo is cleared, so nothing is rebuilt.
            if (!Settings.Default.ShowQuickLinkInJumpList && !Settings.Default.ShowRecentTRFsInJumpList && !Settings.Default.ShowFrequentTRFsInJumpList)
            {
                JumpList.SetJumpList(Application.Current, null);
                (Application.Current.MainWindow as MainWindow5).taskbarInfo = null;
                return;
            }

            JumpList jl = JumpList.GetJumpList(Application.Current);
            // When no list is attached yet, a new one is created and applied to the application
            // through ApplyJumpList before it is edited.
            if (jl == null)
            {
                jl = new JumpList();
                PurchaseSummaryWindow.ApplyJumpList(Application.Current, jl, 161, 138);
            }

            if (jl.JumpItems != null)
            {
                if (jl.JumpItems.Count > 0)
                {
                    // Removing an entry shifts the later entries down by one, so i is stepped back
                    // to revisit the same index. With Quick Link items at 0 and 1, removing index
                    // 0 moves the second item to 0, and the decrement followed by the loop
                    // increment checks index 0 again.
                    for (int i = 0; i < jl.JumpItems.Count; i++)
                    {
                        if (IntTextConverter.MatchText(jl.JumpItems[i].CustomCategory, "Quick Link", 211, 255))
                        {
                            jl.JumpItems.Remove(jl.JumpItems[i]);
                            i -= 1;
                            continue;
                        }
                    }
                }
            }

            // Six explorer.exe tasks are built under the "Quick Link" category. The first four get
            // their descriptions through FileData.SetJumpTaskText, and the last two set
            // Description directly.
            if (Settings.Default.ShowQuickLinkInJumpList)
            {
                // Add button_1
                JumpTask jumpSubscribe = new JumpTask();
                jumpSubscribe.ApplicationPath = "explorer.exe";
                jumpSubscribe.Title = "Subscribe";
                FileData.SetJumpTaskText(jumpSubscribe, "Visit the Subscribe page", 479, 394);
                jumpSubscribe.CustomCategory = "Quick Link";
                FileData.SetJumpTaskText(jumpSubscribe, null, 188, 234);

                // Add button_2
                JumpTask jumpDonate = new JumpTask();
                jumpDonate.ApplicationPath = "explorer.exe";
                jumpDonate.Title = "Donate";
                FileData.SetJumpTaskText(jumpDonate, "Visit the Donate page", 482, 439);
                jumpDonate.CustomCategory = "Quick Link";

                // Add button_3
                JumpTask jumpContact = new JumpTask();
                jumpContact.ApplicationPath = "explorer.exe";
                jumpContact.Title = "Contact Us";
                FileData.SetJumpTaskText(jumpContact, "Visit the Contact Us page", 677, 752);
                jumpContact.CustomCategory = "Quick Link";

                // Add button_4
                JumpTask jumpAbout = new JumpTask();
                jumpAbout.ApplicationPath = "explorer.exe";
                jumpAbout.Title = "About";
                FileData.SetJumpTaskText(jumpAbout, "Visit the About page", 432, 485);
                jumpAbout.CustomCategory = "Quick Link";

                // Add button_5
                JumpTask jumpShop = new JumpTask();
                jumpShop.ApplicationPath = "explorer.exe";
                jumpShop.Title = "Shop";
                jumpShop.Description = "Visit the Shop";
                jumpShop.CustomCategory = "Quick Link";

                // Add button_6
                JumpTask jumpSearch = new JumpTask();
                jumpSearch.ApplicationPath = "explorer.exe";
                jumpSearch.Title = "Search";
                jumpSearch.Description = "Visit the Search page";
                jumpSearch.CustomCategory = "Quick Link";

                // The tasks are added to the list fetched again from the application, and that
                // list is applied before jl's category flags are set.
                JumpList jumpList = JumpList.GetJumpList(Application.Current);
                jumpList.JumpItems.Add(jumpSubscribe);
                jumpList.JumpItems.Add(jumpDonate);
                jumpList.JumpItems.Add(jumpContact);
                jumpList.JumpItems.Add(jumpAbout);
                jumpList.JumpItems.Add(jumpShop);
                jumpList.JumpItems.Add(jumpSearch);
                jumpList.Apply();
            }

            // The recent and frequent categories follow their own settings whatever the Quick Link
            // setting is, and jl is applied last.
            jl.ShowRecentCategory = Settings.Default.ShowRecentTRFsInJumpList;
            jl.ShowFrequentCategory = Settings.Default.ShowFrequentTRFsInJumpList;
            jl.Apply();
        }

        /// <summary>
        /// Red and unchecked marks the offline state; SetStatusOnline below is the green, checked
        /// counterpart.
        /// </summary>
        public static void SetStatusOffline()
        {
            // If the main window is shown, reset the enabled checkbox back to red:
            if (Application.Current.MainWindow is MainWindow5)
            {
                ((MainWindow5)Application.Current.MainWindow).EnabledCheckBox.Foreground = new SolidColorBrush(Colors.Red);
                ((MainWindow5)Application.Current.MainWindow).EnabledCheckBox.IsChecked = false;
            }
        }

        public static void SetStatusOnline()
        {
            // If the main window is shown, change the enabled checkbox to green:
            if (Application.Current.MainWindow is MainWindow5)
            {
                ((MainWindow5)Application.Current.MainWindow).EnabledCheckBox.Foreground = new SolidColorBrush(Colors.Green);
                ((MainWindow5)Application.Current.MainWindow).EnabledCheckBox.IsChecked = true;
            }
        }

        /// <summary>
        /// The version and the name both come from TorrentData.GetProductInfo and differ only in
        /// the argument pair.
        /// </summary>
        public static string GetProductVersion()
        {
            return TorrentData.GetProductInfo(190, 230);
        }

        public static string GetProductName()
        {
            return TorrentData.GetProductInfo(347, 258);
        }

        // Check if the first version is newer than the second one:
        public static bool IsVersionNewer(string version, string otherVersion)
        {
            // If either string fails these checks, an exception carrying both values is thrown, so
            // callers must handle an exception rather than expect a false result.
            if (AuthenticateClient.PathExistsOrEmpty(TitleTextExtensions.TrimText(version), 434, 395)
                || AuthenticateClient.PathExistsOrEmpty(TitleTextExtensions.TrimText(otherVersion), 349, 356)
                || !Email2CompletedEventArgs.CompareText(version, MainWindow4.DecodeString(1267225957), 463, 412)
                || !Email2CompletedEventArgs.CompareText(otherVersion, MainWindow4.LookupString(2046535973), 638, 557))
            {
                throw new Exception("Unable to properly read version numbers. " + version + " | " + otherVersion);
            }

            // Split the versions into their sections:
            string[] versionParts = version.Split(new char[] { '.' });
            string[] otherParts = otherVersion.Split(new char[] { '.' });

            // If the first array is empty or the version arrays are not the same length:
            if (versionParts.Length < 1 || versionParts.Length != otherParts.Length)
            {
                throw new Exception("Unable to properly read version numbers. Currently (" + version + " | " + otherVersion);
            }

            // Check each version section against the other version's section:
            for (int i = 0; i < versionParts.Length; i++)
            {
                // If the section is greater than the other version's section, return True:
                if (GetRegexesCompletedEventArgs.ParseLength(versionParts[i], 528, 559) > Convert.ToInt32(otherParts[i]))
                {
                    return true;
                }

                // If the section is less than the other version's section, return False:
                if (Convert.ToInt32(versionParts[i]) < Convert.ToInt32(otherParts[i]))
                {
                    // Convert.ToInt32 throws a FormatException for a section that is not a whole
                    // number.
                    return false;
                }
            }

            // Reaching this line means no section decided the result, so the first version is not
            // reported as newer.
            return false;
        }

        public static void QueuePostGet(string address, PostGetSource callback, bool directUserAction)
        {
            // Nothing is queued unless the main window is a MainWindow5, and in that case the
            // callback never runs.
            if (Application.Current.MainWindow is MainWindow5)
            {
                ThreadInfo ti = new ThreadInfo();

                ti.Address = address;

                // Set the ThreadInfo callback:
                ti.Callback = callback;

                // Set the Source to be nothing (for now):
                ti.Source = null;

                // DirectUserAction is carried through to FetchPageText on the worker thread.
                ti.DirectUserAction = directUserAction;

                // Queue the function to be called:
                System.Threading.ThreadPool.QueueUserWorkItem(new WaitCallback(ProcessPostGet), ti);
            }
        }

        public static void ProcessPostGet(object state)
        {
            ThreadInfo ti = (ThreadInfo)state;

            // This runs on a thread-pool thread, away from the UI thread. The fetched text is
            // stored on the ThreadInfo and also passed to the callback.
            ti.Source = FetchPageText(ti.Address, 1, ti.DirectUserAction);

            // Execute callback function in the app-UI thread.
            System.Windows.Threading.Dispatcher dispatcher = Application.Current.Dispatcher;

            PostGetSource callback = ti.Callback;

            // BeginInvoke returns without waiting, so the worker thread finishes while the
            // callback runs later on the UI thread with the fetched text as its only argument.
            dispatcher.BeginInvoke(callback, new object[] { ti.Source });
        }
    }
}
