/*
 * Command handlers for the rovers grid: deleting the selected rovers after an optional
 * confirmation, queueing or stopping them, deciding when each command is enabled, and ordering
 * rovers by rank. Each handler reads roversGrid.SelectedItems and changes either the shared rovers
 * collection or each rover's Status, then calls AppUtilities.RefreshCounters so the counts match.
 * Delete also saves the list, reselects a neighbouring row and schedules cell focus once, after
 * all removals. The can-execute checks enable a command as soon as one selected rover is in the
 * status that command acts on.
 */
using System;
using System.IO.Compression;
using System.Xml.Serialization;
using System.Xml.Schema;
using System.Net.Sockets;
using System.Timers;
using System.Linq;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Input;
using System.Windows.Controls;
using System.ServiceModel;
using System.Management;
using System.Windows.Interop;
using System.Windows.Threading;
namespace Ui
{
    public partial class MainWindow5 : System.Windows.Window, System.Windows.Markup.IComponentConnector, System.Windows.Markup.IStyleConnector
    {
        private void DeleteRover(object sender, System.Windows.Input.ExecutedRoutedEventArgs e)
        {
            string message = MainWindow4.DecodeString(1267225651);
            // With confirmation on, each selected rover's Search is folded into the message; at
            // index 20, so after 21 rovers, one more string is appended and the loop stops, which
            // caps how long the prompt can grow.
            if ((TorrentRover.Properties.Settings.Default.ConfirmOnDeleteRover == true))
            {
                for (int index = 0; index < roversGrid.SelectedItems.Count; index++)
                {
                    message = TorrentRover.PaymentOption.ReplaceOrConcat(message, (roversGrid.SelectedItems[index] as TorrentRover.RoverData).Search, MainWindow4.LoadCachedString(881668505), 799, 800);
                    if ((index == 20))
                    {
                        message = TorrentRover.Services.AuthenticateClient.ConcatStrings(message, MainWindow4.LookupString(2046535835), 738, 672);
                        break;
                    }
                }
            }
            if ((!TorrentRover.Services.AuthenticateClient.PathExistsOrEmpty(message, 660, 685)))
            {
                message = TorrentRover.PaymentOption.ReplaceOrConcat(message, MainWindow4.LookupString(2046535834), MainWindow4.DecodeString(1267225651), 125, 67);
            }
            if ((TorrentRover.Properties.Settings.Default.ConfirmOnDeleteRover == true))
            {
                // Any answer other than Yes, including closing the box, cancels the whole delete:
                // nothing is logged or removed and the event is marked handled. Yes is the default
                // button.
                if ((MessageBox.Show(TorrentRover.Services.AuthenticateClient.ConcatStrings(MainWindow4.LoadCachedString(881668438), message, 134, 196), MainWindow4.LookupString(2046535856), MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.Yes) != MessageBoxResult.Yes))
                {
                    // A null e is accepted here and at the end; only the Handled flag is skipped
                    // then.
                    if ((e != null))
                        e.Handled = true;
                    return;
                }
            }
            // The loop always reads index 0, so it ends only if removing a rover from rovers also
            // drops it from SelectedItems; the last remaining selected rover leaves through the
            // explicit break.
            while (roversGrid.SelectedItems.Count > 0)
            {
                TorrentRover.RoverData rover = roversGrid.SelectedItems[0] as TorrentRover.RoverData;
                // Each rover is logged as deleted before it is removed, while it is still in the
                // list.
                AppUtilities.LogRoverData(rover, TorrentRover.logType.delete, null);
                // Before the last selected rover goes, selection moves to a neighbour: with 3
                // rows, deleting row 2 selects row 1 and deleting row 0 selects row 1. A sole
                // remaining row keeps its index.
                if ((roversGrid.SelectedItems.Count == 1))
                {
                    if (((object)rover == roversGrid.Items[roversGrid.Items.Count - 1]))
                    {
                        if (((object)rover != roversGrid.Items[0]))
                        {
                            roversGrid.SelectedIndex -= 1;
                        }
                    }
                    else
                    {
                        roversGrid.SelectedIndex++;
                    }
                    rovers.Remove(rover);
                    break;
                }
                rovers.Remove(rover);
            }
            // Save, counters, selection and cell focus run after all removals so they see the final
            // list once.
            SaveRovers(false);
            AppUtilities.RefreshCounters();
            AppUtilities.SelectRover(roversGrid.SelectedItem as TorrentRover.RoverData);
            ScheduleRoverCellFocus();
            if ((e != null))
                e.Handled = true;
        }
        /// <summary>
        /// Disabled when the grid is not built yet or nothing is selected; otherwise enabled if any
        /// selected rover is Stopped.
        /// </summary>
        private void CanStartSelectedRovers(object sender, System.Windows.Input.CanExecuteRoutedEventArgs e)
        {
            if ((roversGrid == null || roversGrid.SelectedItems.Count < 1))
            {
                e.CanExecute = false;
                e.Handled = true;
                return;
            }
            e.CanExecute = false;
            foreach (TorrentRover.RoverData rover in roversGrid.SelectedItems)
            {
                if ((rover.Status == TorrentRover.Statuses.Stopped))
                {
                    e.CanExecute = true;
                    break;
                }
            }
            e.Handled = true;
        }
        private void StartSelectedRovers(object sender, System.Windows.Input.ExecutedRoutedEventArgs e)
        {
            // The selection is copied first so the status loop walks a fixed list even if a status
            // change alters the grid's selection.
            var selected = new ObservableCollection<TorrentRover.RoverData>();
            foreach (TorrentRover.RoverData rover in roversGrid.SelectedItems)
            {
                selected.Add(rover);
            }
            for (int index = 0; index < selected.Count; index++)
            {
                // Starting only marks rovers Queued; nothing in this method runs them.
                selected[index].Status = TorrentRover.Statuses.Queued;
            }
            AppUtilities.RefreshCounters();
            e.Handled = true;
        }
        /// <summary>
        /// Mirrors the start check, but looks for a Queued rover; a selection with no Queued rover
        /// leaves Stop disabled.
        /// </summary>
        private void CanStopSelectedRovers(object sender, System.Windows.Input.CanExecuteRoutedEventArgs e)
        {
            if ((roversGrid == null || roversGrid.SelectedItems.Count < 1))
            {
                e.CanExecute = false;
                e.Handled = true;
                return;
            }
            e.CanExecute = false;
            foreach (TorrentRover.RoverData rover in roversGrid.SelectedItems)
            {
                if ((rover.Status == TorrentRover.Statuses.Queued))
                {
                    e.CanExecute = true;
                    break;
                }
            }
            e.Handled = true;
        }
        private void StopSelectedRovers(object sender, System.Windows.Input.ExecutedRoutedEventArgs e)
        {
            var selected = new ObservableCollection<TorrentRover.RoverData>();
            foreach (TorrentRover.RoverData rover in roversGrid.SelectedItems)
            {
                selected.Add(rover);
            }
            for (int index = 0; index < selected.Count; index++)
            {
                // Every selected rover is set to Stopped, whatever its status was.
                selected[index].Status = TorrentRover.Statuses.Stopped;
            }
            AppUtilities.RefreshCounters();
            e.Handled = true;
        }
        private void CanMoveRoverUp(object sender, System.Windows.Input.CanExecuteRoutedEventArgs e)
        {
            if ((roversGrid == null || roversGrid.SelectedItems.Count < 1))
            {
                e.CanExecute = false;
                e.Handled = true;
                return;
            }
            // Example: selected ranks 1 and 2 give highestRank 2 and a count of 2, so the command
            // is disabled; selected ranks 2 and 5 give 5 against a count of 2, so it is enabled.
            int highestRank = -1;
            foreach (TorrentRover.RoverData rover in roversGrid.SelectedItems)
            {
                if ((rover.Rank > highestRank))
                {
                    highestRank = rover.Rank;
                }
            }
            if ((roversGrid.SelectedItems.Count >= highestRank))
            {
                e.CanExecute = false;
            }
            else
            {
                e.CanExecute = true;
            }
            e.Handled = true;
        }
        /// <summary>
        /// Returns the ranked rovers of source in rank order, ascending or descending, as a new
        /// collection; rovers whose Rank is int.MaxValue are left out, and a null, empty or fully
        /// unranked source gives an empty collection.
        /// </summary>
        private System.Collections.ObjectModel.ObservableCollection<TorrentRover.RoverData> SortRoversByRank(System.Collections.ObjectModel.ObservableCollection<TorrentRover.RoverData> source, bool ascending)
        {
            if ((source == null) || (source.Count < 1))
            {
                return new ObservableCollection<TorrentRover.RoverData>();
            }
            ObservableCollection<TorrentRover.RoverData> result = new ObservableCollection<TorrentRover.RoverData>();
            ObservableCollection<TorrentRover.RoverData> ranked = new ObservableCollection<TorrentRover.RoverData>();
            foreach (TorrentRover.RoverData rover in source)
            {
                if ((rover.Rank != int.MaxValue))
                {
                    ranked.Add(rover);
                }
            }
            if ((ranked.Count < 1))
            {
                return new ObservableCollection<TorrentRover.RoverData>();
            }
            // The slot array is sized from the rovers field, not from source, so every rank must
            // lie between 1 and rovers.Count. Two rovers with the same rank share a slot and the
            // later one replaces the earlier.
            TorrentRover.RoverData[] slots = new TorrentRover.RoverData[rovers.Count];
            if ((ascending == true))
            {
                foreach (TorrentRover.RoverData rover in ranked)
                {
                    slots[rover.Rank - 1] = rover;
                }
            }
            else
            {
                foreach (TorrentRover.RoverData rover in ranked)
                {
                    // Example with 5 rovers: ranks 2 and 4 land in slots 3 and 1, so the result
                    // lists rank 4 before rank 2; ascending puts them in slots 1 and 3 instead.
                    slots[rovers.Count - rover.Rank] = rover;
                }
            }
            // Empty slots, from ranks no rover holds, are skipped, so the result holds only the
            // rovers placed above.
            foreach (TorrentRover.RoverData slot in slots)
            {
                if ((slot == null))
                {
                    continue;
                }
                result.Add(slot);
            }
            return result;
        }
    }
}
