/*
 * Decides which rovers pass the selections in roverListBox, and records the grid's column sort
 * choices in the persisted lvRSorts setting. MatchesRoverFilter takes one rover and checks it
 * against the selected list entries: fixed entries at set indices narrow by status or last-search
 * state, and entries from index 11 on match the rover's category. OnDataGridSorting handles the
 * grid's sort click itself. It cycles the column's direction, rewrites lvRSorts as
 * column/direction pairs, saves the settings and queues ApplyRoverSortAfterSorting on the
 * dispatcher.
 */
using System;
using System.Linq;
using System.Management;
using System.Windows;
using System.Net.Sockets;
using System.Windows.Shell;
using System.Diagnostics;
using System.ServiceModel;
using System.Windows.Input;
using System.ComponentModel;
using System.Text.RegularExpressions;
using System.Windows.Controls;
using System.Net.NetworkInformation;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Windows.Controls.Primitives;
using Cursors = System.Windows.Input.Cursors;
using TorrentRover;
using TorrentRover.Services;
using Debug = System.Diagnostics.Debug;

namespace Ui
   {
   public partial class       MainWindow5 :                             System.Windows.Window, System.Windows.Markup.IComponentConnector, System.Windows.Markup.IStyleConnector
      {
      #region MatchesRoverFilter
   /// <summary>
   /// Returns true when the rover passes every selected fixed entry and, if any category entry is
   /// selected, matches at least one of them. Fixed entries therefore combine as AND and categories
   /// as OR.
   /// </summary>
   Boolean                      MatchesRoverFilter(Object                       parameter)
      {
      #region Assign RoverData rover from passed param.
      RoverData                   rover = (RoverData)parameter;
      IList                       selected = roverListBox.SelectedItems;
      #endregion

      #region Nothing selected, always allowed.
      if (selected.Count == 0)
         {
         return true;
         }
      #endregion

      #region Fixed entries of the list
      // Entry 1 keeps only rovers that are not stopped and whose last search is either absent or
      // not yet finished.
      if (selected.Contains(roverListBox.Items[1]))
         {
         if (rover.Status == Statuses.Stopped)
            {
            return false;
            }

         if (rover.LastRoverSearch != null && rover.LastRoverSearch.IsFinished)
            {
            return false;
            }
         }

      // Entry 2 lets stopped rovers through unchanged, but a running rover needs a finished last
      // search.
      if (selected.Contains(roverListBox.Items[2]) && rover.Status != Statuses.Stopped)
         {
         if (rover.LastRoverSearch == null || !rover.LastRoverSearch.IsFinished)
            {
            return false;
            }
         }

      if (selected.Contains(roverListBox.Items[4]))
         {
         if (rover.LastRoverSearch == null || !rover.LastRoverSearch.IsFinished)
            {
            return false;
            }
         }

      // Entries 5 to 9 each require a finished last search that also carries one flag: waiting,
      // new, current, late or very late. Indices 0, 3 and 10 have no check here.
      if (selected.Contains(roverListBox.Items[5]))
         {
         if (rover.LastRoverSearch == null || !rover.LastRoverSearch.IsWaiting || !rover.LastRoverSearch.IsFinished)
            {
            return false;
            }
         }

      if (selected.Contains(roverListBox.Items[6]))
         {
         if (rover.LastRoverSearch == null || !rover.LastRoverSearch.IsNew || !rover.LastRoverSearch.IsFinished)
            {
            return false;
            }
         }

      if (selected.Contains(roverListBox.Items[7]))
         {
         if (rover.LastRoverSearch == null || !rover.LastRoverSearch.IsCurrent || !rover.LastRoverSearch.IsFinished)
            {
            return false;
            }
         }

      if (selected.Contains(roverListBox.Items[8]))
         {
         if (rover.LastRoverSearch == null || !rover.LastRoverSearch.IsLate || !rover.LastRoverSearch.IsFinished)
            {
            return false;
            }
         }

      if (selected.Contains(roverListBox.Items[9]))
         {
         if (rover.LastRoverSearch == null || !rover.LastRoverSearch.IsVeryLate || !rover.LastRoverSearch.IsFinished)
            {
            return false;
            }
         }
      #endregion

      #region Category entries, from index 11 on
      Boolean                     noCategorySelected = true;

      // This first pass only finds out whether any category entry is selected, because the second
      // pass depends on that answer.
      for (Int32 index = 11; index < roverListBox.Items.Count; index++)
         {
         if (selected.Contains(roverListBox.Items[index]))
            {
            noCategorySelected = false;
            break;
            }
         }

      // With no category selected, only the fixed-entry checks above decide, and having passed
      // them the rover is shown.
      if (noCategorySelected)
         {
         return true;
         }

      for (Int32 index = 11; index < roverListBox.Items.Count; index++)
         {
         if (!selected.Contains(roverListBox.Items[index]))
            {
            continue;
            }

         // The entry's label is the second child of its StackPanel, with every character except
         // ASCII letters and spaces removed. For example, "TV-Shows" becomes "TVShows", which must
         // equal rover.Category exactly.
         if (rover.Category == System.Text.RegularExpressions.Regex.Replace(((roverListBox.Items[index] as StackPanel).Children[1] as TextBlock).Text, @"[^a-zA-Z ]", ""))
            {
            return true;
            }
         }
      #endregion

      // At least one category was selected, but none matched this rover.
      return false;
      }
   #endregion
      #region OnDataGridSorting
   /// <summary>
   /// Marked handled, so the DataGrid's built-in sorting does not run. The column's arrow and the
   /// stored sort list are kept here instead.
   /// </summary>
   void OnDataGridSorting(Object sender, System.Windows.Controls.DataGridSortingEventArgs e)
      {
      #region Shift adds this column to the existing sorts
      Boolean                            isShiftDown = Keyboard.IsKeyDown(Key.LeftShift) || Keyboard.IsKeyDown(Key.RightShift);
      #endregion

      #region Next direction: none, Ascending, Descending, none
      ListSortDirection?                 newDirection;

      // Each click moves the column one step through the cycle: none, then Ascending, then
      // Descending, then back to none.
      if (!e.Column.SortDirection.HasValue)
         {
         newDirection = ListSortDirection.Ascending;
         }
      else if (e.Column.SortDirection.ToString() == "Ascending")
         {
         newDirection = ListSortDirection.Descending;
         }
      else
         {
         newDirection = null;
         }

      e.Column.SortDirection = newDirection;
      #endregion

      String                              columnTitle = ToColumnTitle((String)e.Column.Header);

      #region lvRSorts = <column>,<direction>,<column>,<direction>...
      if (isShiftDown)
         {
         // The stored format is "Name,Ascending,Size,Descending". With Shift held down, the list
         // is rebuilt pair by pair so that the other columns keep their order.
         String[]             savedSorts = TorrentRover.Properties.Settings./**/Default./**/lvRSorts.Split(',');

         // Splitting an empty string yields a single empty element, which is treated as having no
         // saved sorts.
         if (savedSorts.Length /**/==/**/ 1 && String.IsNullOrEmpty(savedSorts[0]))
            {
            savedSorts = null;
            }

         TorrentRover.Properties.Settings./**/Default./**/lvRSorts = "";

         if (savedSorts != null)
            {
            for (Int32 r = 0; r/**/ </**/ savedSorts.Length; r += 2)
               {
               if (savedSorts[r] == columnTitle && !newDirection.HasValue)
                  {
                  #region Sorting switched off for this column, drop it.
                  // Clearing both values stops the column from being appended again at the end.
                  // Shift-clicking Size while it is Descending turns
                  // "Name,Ascending,Size,Descending" into "Name,Ascending".
                  columnTitle  = null;
                  newDirection = null;
                  #endregion
                  }
               else if (savedSorts[r] == columnTitle)
                  {
                  #region Same column, store its new direction in place.
                  // The column keeps its position in the list; only its direction changes.
                  TorrentRover.Properties.Settings./**/Default./**/lvRSorts += savedSorts[r] + "," + newDirection.ToString() + ",";

                  columnTitle  = null;
                  newDirection = null;
                  #endregion
                  }
               else
                  {
                  TorrentRover.Properties.Settings./**/Default./**/lvRSorts += savedSorts[r] + "," + savedSorts[r + 1] + ",";
                  }
               }
            }
         }
      else
         {
         // Without Shift, the clicked column replaces all earlier sorts. If its direction cycled
         // back to none, the setting ends up empty.
         TorrentRover.Properties.Settings./**/Default./**/lvRSorts = "";
         }

      // A column that was not already stored is appended as the last sort key.
      if (columnTitle != null && newDirection.HasValue)
         {
         TorrentRover.Properties.Settings./**/Default./**/lvRSorts += columnTitle + "," + newDirection.ToString() + ",";
         }

      if (!String.IsNullOrEmpty(TorrentRover.Properties.Settings./**/Default./**/lvRSorts))
         {
         // Every pair is written with a trailing comma, so the final one is removed here.
         TorrentRover.Properties.Settings./**/Default./**/lvRSorts = TorrentRover.Properties.Settings./**/Default./**/lvRSorts.Substring(0, TorrentRover.Properties.Settings./**/Default./**/lvRSorts.Length - 1);
         }
      #endregion

      TorrentRover.Properties.Settings./**/Default./**/Save();

      e.Handled = true;

      // Queued through the dispatcher, so it runs after this handler has returned.
      System.Windows.Application.Current.Dispatcher.BeginInvoke(new Action(ApplyRoverSortAfterSorting), new object[0]);
      }
      #endregion
      }
   }
