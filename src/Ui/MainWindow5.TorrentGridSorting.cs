/*
 * Handles the torrent grid's sorting and search-selection events, and maps between column keys,
 * column titles and sort field names. The sorting handler advances the clicked column's direction,
 * rebuilds the saved lvTSorts setting from field and direction pairs, saves it, marks the event
 * handled and queues ApplyTorrentSortAfterSorting on the dispatcher. Selecting a search scrolls
 * the grid to its first torrent, waiting for the item container generator if it is not ready, and
 * queues ApplyTorrentSortAfterSearchChange. Each mapping method builds its lookup table on
 * ShellHelpers the first time it is used, and throws on a null or unknown input.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;

using TorrentRover;
using TorrentRover.Services;
using Properties = TorrentRover.Properties;

namespace Ui {
	public partial class MainWindow5 : Window, System.Windows.Markup.IComponentConnector, System.Windows.Markup.IStyleConnector {
		/// <summary>
		/// Returns early until startup completes, which leaves e.Handled false so the grid's own
		/// sorting applies during that time.
		/// </summary>
		private void OnTorrentGridSorting(object sender, System.Windows.Controls.DataGridSortingEventArgs e) {
			if (!MainApplication.IsStartupComplete)
				return;

			#region Multiple Column Sorting CODE

			// With either Shift key held, the click adds to or edits the saved list of sorts
			// instead of replacing it.
			bool multipleColumnSort = false;
			if (StatusView.IsKeyPressed(Key.LeftShift, 406, 407) || StatusView.IsKeyPressed(Key.RightShift, 462, 463))
				multipleColumnSort = true;
			else
				multipleColumnSort = false;
			// Advances the column's direction: text equal to the looked-up name becomes
			// Descending, any other non-null direction becomes null (the column is no longer
			// sorted), and no direction becomes Ascending.
			ListSortDirection? sortingDirectionToUse = StatusView.GetColumn(e, 920, 1009).SortDirection;
			if ((sortingDirectionToUse != null) && (sortingDirectionToUse.ToString() == MainWindow4.LookupString(2046535785)))
				sortingDirectionToUse = ListSortDirection.Descending;
			else if (sortingDirectionToUse != null)
				sortingDirectionToUse = null;
			else
				sortingDirectionToUse = ListSortDirection.Ascending;
			System.Windows.Controls.DataGridColumn dataGridColumn = StatusView.GetColumn(e, 53, 92);
			dataGridColumn.SortDirection = sortingDirectionToUse;
			// The header is cast to string, so a non-string header throws here, and
			// ToSortColumnName throws if the header is null or unknown.
			string sortingField = ToSortColumnName((string)dataGridColumn.Header);
			if (multipleColumnSort) {
				// The saved setting is split on commas and read as alternating entries, with a
				// field at index i and its direction at i+1.
				string[] lvTSorts = Properties.Settings.Default.lvTSorts.Split(',');
				// Splitting an empty setting still yields one element, so a single entry that
				// PathExistsOrEmpty accepts is treated as having no saved sorts.
				if (lvTSorts.Length == 1) {
					if (AuthenticateClient.PathExistsOrEmpty(lvTSorts[0], 316, 261))
						lvTSorts = null;
				}
				// Clears the setting so it can be rebuilt from the old pairs in their original
				// order.
				Properties.Settings.Default.lvTSorts = MainWindow4.LookupString(2046535784);
				for (int i = 0; lvTSorts != null && i < lvTSorts.Length; i = i + 2) {
					// A clicked field already in the list keeps its place with its new direction,
					// or is dropped when the direction is now null.
					if (lvTSorts[i] == sortingField) {
						if (sortingDirectionToUse != null) {
							Properties.Settings.Default.lvTSorts = Properties.Settings.Default.lvTSorts +
								lvTSorts[i] + MainWindow4.DecodeString(1267225650) + sortingDirectionToUse.ToString() +
								MainWindow4.LoadCachedString(881668511);
						}
						// Clearing both values stops the append after the loop from adding the
						// field a second time.
						sortingField = null;
						sortingDirectionToUse = null;
					} else {
						// Pairs for other fields are copied back unchanged.
						Properties.Settings.Default.lvTSorts = Properties.Settings.Default.lvTSorts +
							lvTSorts[i] + MainWindow4.LookupString(2046535787) + lvTSorts[i + 1] +
							MainWindow4.LoadCachedString(881668511);
					}
				}
			} else
				Properties.Settings.Default.lvTSorts = MainWindow4.LookupString(2046535784);
			// Without Shift, or when the field was not in the list yet, the field goes last; a
			// null direction adds nothing.
			if (sortingField != null && sortingDirectionToUse != null) {
				Properties.Settings.Default.lvTSorts = Properties.Settings.Default.lvTSorts +
					sortingField + MainWindow4.LookupString(2046535787) + sortingDirectionToUse.ToString() +
					MainWindow4.DecodeString(1267225650);
			}
			// Drops the one separator left after the last appended entry; an empty setting is left
			// as it is.
			if (!string.IsNullOrEmpty(Properties.Settings.Default.lvTSorts))
				Properties.Settings.Default.lvTSorts = Properties.Settings.Default.lvTSorts.Substring(0,
					Properties.Settings.Default.lvTSorts.Length - 1);
			// Saves the new order before the grid is re-sorted, so the re-sort and later sessions
			// read the updated value.
			Properties.Settings.Default.Save();

			#endregion

			// Marking the event handled stops the DataGrid's built-in sort. The queued call runs
			// after this handler returns and applies the saved order.
			e.Handled = true;
			Application.Current.Dispatcher.BeginInvoke(new Action(ApplyTorrentSortAfterSorting), null);
		}

		/// <summary>
		/// The title is updated on every selection change, even when the selection is cleared or
		/// the search has no torrents.
		/// </summary>
		private void OnSearchSelectionChanged(object sender, SelectionChangedEventArgs e) {
			UpdateTitleAndTooltip();

			if (searchComboBox.SelectedItem == null)
				return;

			if ((searchComboBox.SelectedItem as RoverSearch).Torrents == null)
				return;

			// If containers already exist and the grid already shows this search's first torrent,
			// it scrolls at once. Otherwise it waits for the generator and scrolls when generation
			// finishes.
			if ((searchComboBox.SelectedItem as RoverSearch).Torrents.Count >= 1) {
				if (torrentGrid.ItemContainerGenerator.Status == GeneratorStatus.ContainersGenerated
					&& torrentGrid.Items.SourceCollection != null && torrentGrid.Items.Count > 0
					&& torrentGrid.Items[0] == (searchComboBox.SelectedItem as RoverSearch).Torrents[0])
					ScrollToFirstTorrent();
				else
					torrentGrid.ItemContainerGenerator.StatusChanged += OnItemContainerStatusChanged;

				Application.Current.Dispatcher.BeginInvoke(new Action(ApplyTorrentSortAfterSearchChange), null);
			}
		}
		/// <summary>
		/// Unsubscribes once containers are generated, so it scrolls only once per subscription.
		/// </summary>
		private void OnItemContainerStatusChanged(object sender, EventArgs e) {
			if (torrentGrid.ItemContainerGenerator.Status == GeneratorStatus.ContainersGenerated) {
				torrentGrid.ItemContainerGenerator.StatusChanged -= OnItemContainerStatusChanged;
				ScrollToFirstTorrent();
			}
		}
		/// <summary>
		/// Does nothing when the grid is empty.
		/// </summary>
		private void ScrollToFirstTorrent() {
			if (torrentGrid.Items.Count > 0)
				torrentGrid.ScrollIntoView(torrentGrid.Items[0]);
		}

		/// <summary>
		/// Maps a column key to a table index and returns the title for that index. The table is
		/// built on the first call and reused on later calls.
		/// </summary>
		public string ToColumnTitle(string key) {
			if (key != null) {
				if (ShellHelpers.ColumnKeyIndexes == null)
					ShellHelpers.ColumnKeyIndexes = new Dictionary<string, int>(12) {
						{ MainWindow4.LookupString(2046535786), 0 }, { MainWindow4.LookupString(2046535789), 1 },
						{ MainWindow4.LookupString(2046535800), 2 }, { MainWindow4.LookupString(2046535788), 3 },
						{ MainWindow4.LookupString(2046535791), 4 }, { MainWindow4.LookupString(2046535790), 5 },
						{ MainWindow4.LookupString(2046535761), 6 }, { MainWindow4.LookupString(2046535760), 7 },
						{ MainWindow4.LookupString(2046535763), 8 }, { MainWindow4.LookupString(2046535762), 9 },
						{ MainWindow4.LoadCachedString(881668508), 10 }, { MainWindow4.DecodeString(1267225649), 11 }
					};
				int index;
				if (ShellHelpers.ColumnKeyIndexes.TryGetValue(key, out index)) {
					switch (index) {
						case 0: return MainWindow4.LoadCachedString(881668509);
						case 1: return MainWindow4.LoadCachedString(881668498);
						case 2: return MainWindow4.LoadCachedString(881668499);
						case 3: return MainWindow4.LoadCachedString(881668496);
						case 4: return MainWindow4.LoadCachedString(881668497);
						case 5: return MainWindow4.LoadCachedString(881668550);
						case 6: return MainWindow4.LoadCachedString(881668502);
						case 7: return MainWindow4.LoadCachedString(881668503);
						case 8: return MainWindow4.LoadCachedString(881668500);
						case 9: return MainWindow4.LoadCachedString(881668501);
						case 10: return MainWindow4.LoadCachedString(881668522);
						case 11: return MainWindow4.LoadCachedString(881668523);
					}
				}
			}
			// A null key, or a key not in the table, throws instead of returning a fallback.
			throw new Exception(MainWindow4.LoadCachedString(881668520));
		}
		/// <summary>
		/// For indices 0 to 9, the table is keyed by the same lookups that ToColumnTitle returns,
		/// so those titles convert back to a key. Index 11 returns the lookup that ToColumnTitle
		/// takes as its key 11.
		/// </summary>
		public string ToColumnKey(string title) {
			if (title != null) {
				if (ShellHelpers.ColumnTitleIndexes == null)
					ShellHelpers.ColumnTitleIndexes = new Dictionary<string, int>(12) {
						{ MainWindow4.LoadCachedString(881668509), 0 }, { MainWindow4.LoadCachedString(881668498), 1 },
						{ MainWindow4.LoadCachedString(881668499), 2 }, { MainWindow4.LoadCachedString(881668496), 3 },
						{ MainWindow4.LoadCachedString(881668497), 4 }, { MainWindow4.LoadCachedString(881668550), 5 },
						{ MainWindow4.LoadCachedString(881668502), 6 }, { MainWindow4.LoadCachedString(881668503), 7 },
						{ MainWindow4.LoadCachedString(881668500), 8 }, { MainWindow4.LoadCachedString(881668501), 9 },
						{ MainWindow4.DecodeString(1267225648), 10 }, { MainWindow4.LookupString(2046535765), 11 }
					};

				int index;
				if (ShellHelpers.ColumnTitleIndexes.TryGetValue(title, out index)) {
					switch (index) {
						case 0: return MainWindow4.DecodeString(1267225615);
						case 1: return MainWindow4.DecodeString(1267225614);
						case 2: return MainWindow4.DecodeString(1267225632);
						case 3: return MainWindow4.DecodeString(1267225613);
						case 4: return MainWindow4.DecodeString(1267225612);
						case 5: return MainWindow4.DecodeString(1267225696);
						case 6: return MainWindow4.DecodeString(1267225611);
						case 7: return MainWindow4.DecodeString(1267225610);
						case 8: return MainWindow4.DecodeString(1267225609);
						case 9: return MainWindow4.DecodeString(1267225608);
						case 10: return MainWindow4.DecodeString(1267225607);
						case 11: return MainWindow4.DecodeString(1267225649);
					}
				}
			}

			// A null title, or a title not in the table, throws.
			throw new Exception(MainWindow4.DecodeString(1267225606));
		}
		/// <summary>
		/// Thirteen headers map to sort field names. Indices 1, 3, 4, 5, 7, 8 and 9 return the same
		/// lookup as their key, so those headers map to themselves. Key 0 is the lookup that
		/// ToColumnKey returns for index 0, and key 4 is the one it returns for index 2.
		/// </summary>
		public string ToSortColumnName(string header) {
			if (header != null) {
				if (ShellHelpers.SortHeaderIndexes == null)
					ShellHelpers.SortHeaderIndexes = new Dictionary<string, int>(13) {
						{ MainWindow4.DecodeString(1267225615), 0 }, { MainWindow4.DecodeString(1267225605), 1 },
						{ MainWindow4.DecodeString(1267225604), 2 }, { MainWindow4.DecodeString(1267225603), 3 },
						{ MainWindow4.DecodeString(1267225632), 4 }, { MainWindow4.DecodeString(1267225602), 5 },
						{ MainWindow4.DecodeString(1267225601), 6 }, { MainWindow4.DecodeString(1267225600), 7 },
						{ MainWindow4.DecodeString(1267225631), 8 }, { MainWindow4.DecodeString(1267225630), 9 },
						{ MainWindow4.LookupString(2046535764), 10 }, { MainWindow4.LoadCachedString(881668521), 11 },
						{ MainWindow4.DecodeString(1267225629), 12 }
					};
				int index;
				if (ShellHelpers.SortHeaderIndexes.TryGetValue(header, out index)) {
					switch (index) {
						case 0: return MainWindow4.DecodeString(1267225628);
						case 1: return MainWindow4.DecodeString(1267225605);
						case 2: return MainWindow4.DecodeString(1267225627);
						case 3: return MainWindow4.DecodeString(1267225603);
						case 4: return MainWindow4.DecodeString(1267225632);
						case 5: return MainWindow4.DecodeString(1267225602);
						case 6: return MainWindow4.DecodeString(1267225626);
						case 7: return MainWindow4.DecodeString(1267225600);
						case 8: return MainWindow4.DecodeString(1267225631);
						case 9: return MainWindow4.DecodeString(1267225630);
						case 10: return MainWindow4.DecodeString(1267225625);
						case 11: return MainWindow4.DecodeString(1267225661);
						case 12: return MainWindow4.DecodeString(1267225624);
					}
				}
			}
			// A null header, or a header not in the table, throws, and this aborts
			// OnTorrentGridSorting before it saves anything.
			throw new Exception(MainWindow4.DecodeString(1267225623));
		}
	}
}
