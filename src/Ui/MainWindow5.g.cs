#pragma warning disable 1591

namespace Ui {
    
    
    public partial class MainWindow5 : System.Windows.Window, System.Windows.Markup.IComponentConnector, System.Windows.Markup.IStyleConnector {
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Never)]
        void System.Windows.Markup.IComponentConnector.Connect(int connectionId, object target) {
            switch (connectionId)
            {
            case 1:
            this.mainWindow = ((MainWindow5)(target));
            return;
            case 2:
            ((System.Windows.Controls.MenuItem)(target)).Click += new System.Windows.RoutedEventHandler(this.OnWebPage1Click);
            return;
            case 3:
            ((System.Windows.Controls.MenuItem)(target)).Click += new System.Windows.RoutedEventHandler(this.OnWebPage2Click);
            return;
            case 4:
            ((System.Windows.Controls.MenuItem)(target)).Click += new System.Windows.RoutedEventHandler(this.OnWebPage3Click);
            return;
            case 5:
            ((System.Windows.Controls.MenuItem)(target)).Click += new System.Windows.RoutedEventHandler(this.OnExitClick);
            return;
            case 6:
            ((System.Windows.Input.CommandBinding)(target)).CanExecute += new System.Windows.Input.CanExecuteRoutedEventHandler(this.CanExecuteWhenRoverSelected);
            ((System.Windows.Input.CommandBinding)(target)).Executed += new System.Windows.Input.ExecutedRoutedEventHandler(this.OpenSelectedRovers);
            return;
            case 7:
            ((System.Windows.Input.CommandBinding)(target)).CanExecute += new System.Windows.Input.CanExecuteRoutedEventHandler(this.CanExecuteSelectionExists);
            ((System.Windows.Input.CommandBinding)(target)).Executed += new System.Windows.Input.ExecutedRoutedEventHandler(this.DeleteRover);
            return;
            case 8:
            ((System.Windows.Input.CommandBinding)(target)).CanExecute += new System.Windows.Input.CanExecuteRoutedEventHandler(this.CanStartSelectedRovers);
            ((System.Windows.Input.CommandBinding)(target)).Executed += new System.Windows.Input.ExecutedRoutedEventHandler(this.StartSelectedRovers);
            return;
            case 9:
            ((System.Windows.Input.CommandBinding)(target)).CanExecute += new System.Windows.Input.CanExecuteRoutedEventHandler(this.CanStopSelectedRovers);
            ((System.Windows.Input.CommandBinding)(target)).Executed += new System.Windows.Input.ExecutedRoutedEventHandler(this.StopSelectedRovers);
            return;
            case 10:
            ((System.Windows.Input.CommandBinding)(target)).CanExecute += new System.Windows.Input.CanExecuteRoutedEventHandler(this.CanMoveRoverUp);
            ((System.Windows.Input.CommandBinding)(target)).Executed += new System.Windows.Input.ExecutedRoutedEventHandler(this.MoveRoverUp);
            return;
            case 11:
            ((System.Windows.Input.CommandBinding)(target)).CanExecute += new System.Windows.Input.CanExecuteRoutedEventHandler(this.CanReorderRovers);
            ((System.Windows.Input.CommandBinding)(target)).Executed += new System.Windows.Input.ExecutedRoutedEventHandler(this.MoveRoverDown);
            return;
            case 12:
            ((System.Windows.Input.CommandBinding)(target)).CanExecute += new System.Windows.Input.CanExecuteRoutedEventHandler(this.CanRunWebSearch1);
            ((System.Windows.Input.CommandBinding)(target)).Executed += new System.Windows.Input.ExecutedRoutedEventHandler(this.RunWebSearch1);
            return;
            case 13:
            ((System.Windows.Input.CommandBinding)(target)).CanExecute += new System.Windows.Input.CanExecuteRoutedEventHandler(this.CanRunWebSearch2);
            ((System.Windows.Input.CommandBinding)(target)).Executed += new System.Windows.Input.ExecutedRoutedEventHandler(this.RunWebSearch2);
            return;
            case 14:
            ((System.Windows.Input.CommandBinding)(target)).CanExecute += new System.Windows.Input.CanExecuteRoutedEventHandler(this.CanRunWebSearch3);
            ((System.Windows.Input.CommandBinding)(target)).Executed += new System.Windows.Input.ExecutedRoutedEventHandler(this.RunWebSearch3);
            return;
            case 15:
            ((System.Windows.Input.CommandBinding)(target)).CanExecute += new System.Windows.Input.CanExecuteRoutedEventHandler(this.CanRunWebSearch4);
            ((System.Windows.Input.CommandBinding)(target)).Executed += new System.Windows.Input.ExecutedRoutedEventHandler(this.RunWebSearch4);
            return;
            case 16:
            ((System.Windows.Input.CommandBinding)(target)).CanExecute += new System.Windows.Input.CanExecuteRoutedEventHandler(this.CanExecuteGoogleSearch);
            ((System.Windows.Input.CommandBinding)(target)).Executed += new System.Windows.Input.ExecutedRoutedEventHandler(this.ExecuteGoogleSearch);
            return;
            case 17:
            ((System.Windows.Input.CommandBinding)(target)).CanExecute += new System.Windows.Input.CanExecuteRoutedEventHandler(this.CanDownloadTorrents);
            ((System.Windows.Input.CommandBinding)(target)).Executed += new System.Windows.Input.ExecutedRoutedEventHandler(this.DownloadTorrents);
            return;
            case 18:
            ((System.Windows.Input.CommandBinding)(target)).CanExecute += new System.Windows.Input.CanExecuteRoutedEventHandler(this.CanDeleteTorrents);
            ((System.Windows.Input.CommandBinding)(target)).Executed += new System.Windows.Input.ExecutedRoutedEventHandler(this.DeleteSelectedTorrents);
            return;
            case 19:
            ((System.Windows.Input.CommandBinding)(target)).CanExecute += new System.Windows.Input.CanExecuteRoutedEventHandler(this.CanUnfinishTorrents);
            ((System.Windows.Input.CommandBinding)(target)).Executed += new System.Windows.Input.ExecutedRoutedEventHandler(this.UnfinishTorrents);
            return;
            case 20:
            ((System.Windows.Input.CommandBinding)(target)).CanExecute += new System.Windows.Input.CanExecuteRoutedEventHandler(this.CanShowFiles);
            ((System.Windows.Input.CommandBinding)(target)).Executed += new System.Windows.Input.ExecutedRoutedEventHandler(this.ShowTorrentFiles);
            return;
            case 21:
            ((System.Windows.Input.CommandBinding)(target)).CanExecute += new System.Windows.Input.CanExecuteRoutedEventHandler(this.CanShowComments);
            ((System.Windows.Input.CommandBinding)(target)).Executed += new System.Windows.Input.ExecutedRoutedEventHandler(this.ShowTorrentComments);
            return;
            case 22:
            ((System.Windows.Input.CommandBinding)(target)).CanExecute += new System.Windows.Input.CanExecuteRoutedEventHandler(this.CanCloseRovers);
            ((System.Windows.Input.CommandBinding)(target)).Executed += new System.Windows.Input.ExecutedRoutedEventHandler(this.CloseRovers);
            return;
            case 23:
            ((System.Windows.Input.CommandBinding)(target)).CanExecute += new System.Windows.Input.CanExecuteRoutedEventHandler(this.CanOpenRoverFile);
            ((System.Windows.Input.CommandBinding)(target)).Executed += new System.Windows.Input.ExecutedRoutedEventHandler(this.OpenRoverFile);
            return;
            case 24:
            ((System.Windows.Input.CommandBinding)(target)).CanExecute += new System.Windows.Input.CanExecuteRoutedEventHandler(this.CanExecuteWhenRoversLoaded);
            ((System.Windows.Input.CommandBinding)(target)).Executed += new System.Windows.Input.ExecutedRoutedEventHandler(this.ImportRoverFiles);
            return;
            case 25:
            ((System.Windows.Input.CommandBinding)(target)).CanExecute += new System.Windows.Input.CanExecuteRoutedEventHandler(this.CanExecuteSaveRovers);
            ((System.Windows.Input.CommandBinding)(target)).Executed += new System.Windows.Input.ExecutedRoutedEventHandler(this.ExecuteSaveRovers);
            return;
            case 26:
            ((System.Windows.Input.CommandBinding)(target)).CanExecute += new System.Windows.Input.CanExecuteRoutedEventHandler(this.CanExecuteSaveRoversAs);
            ((System.Windows.Input.CommandBinding)(target)).Executed += new System.Windows.Input.ExecutedRoutedEventHandler(this.ExecuteSaveRoversAs);
            return;
            case 27:
            ((System.Windows.Input.CommandBinding)(target)).CanExecute += new System.Windows.Input.CanExecuteRoutedEventHandler(this.CanExecuteExit);
            ((System.Windows.Input.CommandBinding)(target)).Executed += new System.Windows.Input.ExecutedRoutedEventHandler(this.ExecuteExit);
            return;
            case 28:
            ((System.Windows.Input.CommandBinding)(target)).CanExecute += new System.Windows.Input.CanExecuteRoutedEventHandler(this.CanExecuteNewRover);
            ((System.Windows.Input.CommandBinding)(target)).Executed += new System.Windows.Input.ExecutedRoutedEventHandler(this.ExecuteNewRover);
            return;
            case 29:
            ((System.Windows.Input.CommandBinding)(target)).CanExecute += new System.Windows.Input.CanExecuteRoutedEventHandler(this.CanExecuteWhenRoverSelected);
            ((System.Windows.Input.CommandBinding)(target)).Executed += new System.Windows.Input.ExecutedRoutedEventHandler(this.OpenSelectedRovers);
            return;
            case 30:
            ((System.Windows.Input.CommandBinding)(target)).CanExecute += new System.Windows.Input.CanExecuteRoutedEventHandler(this.CanExecuteSelectionExists);
            ((System.Windows.Input.CommandBinding)(target)).Executed += new System.Windows.Input.ExecutedRoutedEventHandler(this.DeleteRover);
            return;
            case 31:
            ((System.Windows.Input.CommandBinding)(target)).CanExecute += new System.Windows.Input.CanExecuteRoutedEventHandler(this.CanStartSelectedRovers);
            ((System.Windows.Input.CommandBinding)(target)).Executed += new System.Windows.Input.ExecutedRoutedEventHandler(this.StartSelectedRovers);
            return;
            case 32:
            ((System.Windows.Input.CommandBinding)(target)).CanExecute += new System.Windows.Input.CanExecuteRoutedEventHandler(this.CanStopSelectedRovers);
            ((System.Windows.Input.CommandBinding)(target)).Executed += new System.Windows.Input.ExecutedRoutedEventHandler(this.StopSelectedRovers);
            return;
            case 33:
            ((System.Windows.Input.CommandBinding)(target)).CanExecute += new System.Windows.Input.CanExecuteRoutedEventHandler(this.CanMoveRoverUp);
            ((System.Windows.Input.CommandBinding)(target)).Executed += new System.Windows.Input.ExecutedRoutedEventHandler(this.MoveRoverUp);
            return;
            case 34:
            ((System.Windows.Input.CommandBinding)(target)).CanExecute += new System.Windows.Input.CanExecuteRoutedEventHandler(this.CanReorderRovers);
            ((System.Windows.Input.CommandBinding)(target)).Executed += new System.Windows.Input.ExecutedRoutedEventHandler(this.MoveRoverDown);
            return;
            case 35:
            ((System.Windows.Input.CommandBinding)(target)).CanExecute += new System.Windows.Input.CanExecuteRoutedEventHandler(this.CanRunWebSearch1);
            ((System.Windows.Input.CommandBinding)(target)).Executed += new System.Windows.Input.ExecutedRoutedEventHandler(this.RunWebSearch1);
            return;
            case 36:
            ((System.Windows.Input.CommandBinding)(target)).CanExecute += new System.Windows.Input.CanExecuteRoutedEventHandler(this.CanRunWebSearch2);
            ((System.Windows.Input.CommandBinding)(target)).Executed += new System.Windows.Input.ExecutedRoutedEventHandler(this.RunWebSearch2);
            return;
            case 37:
            ((System.Windows.Input.CommandBinding)(target)).CanExecute += new System.Windows.Input.CanExecuteRoutedEventHandler(this.CanRunWebSearch3);
            ((System.Windows.Input.CommandBinding)(target)).Executed += new System.Windows.Input.ExecutedRoutedEventHandler(this.RunWebSearch3);
            return;
            case 38:
            ((System.Windows.Input.CommandBinding)(target)).CanExecute += new System.Windows.Input.CanExecuteRoutedEventHandler(this.CanRunWebSearch4);
            ((System.Windows.Input.CommandBinding)(target)).Executed += new System.Windows.Input.ExecutedRoutedEventHandler(this.RunWebSearch4);
            return;
            case 39:
            ((System.Windows.Input.CommandBinding)(target)).CanExecute += new System.Windows.Input.CanExecuteRoutedEventHandler(this.CanExecuteGoogleSearch);
            ((System.Windows.Input.CommandBinding)(target)).Executed += new System.Windows.Input.ExecutedRoutedEventHandler(this.ExecuteGoogleSearch);
            return;
            case 40:
            ((System.Windows.Input.CommandBinding)(target)).CanExecute += new System.Windows.Input.CanExecuteRoutedEventHandler(this.CanExecuteDeleteSearch);
            ((System.Windows.Input.CommandBinding)(target)).Executed += new System.Windows.Input.ExecutedRoutedEventHandler(this.ExecuteDeleteSearch);
            return;
            case 41:
            ((System.Windows.Input.CommandBinding)(target)).CanExecute += new System.Windows.Input.CanExecuteRoutedEventHandler(this.CanExecuteRunSearch);
            ((System.Windows.Input.CommandBinding)(target)).Executed += new System.Windows.Input.ExecutedRoutedEventHandler(this.ExecuteRunSearch);
            return;
            case 42:
            ((System.Windows.Input.CommandBinding)(target)).CanExecute += new System.Windows.Input.CanExecuteRoutedEventHandler(this.CanExecuteFetchMore);
            ((System.Windows.Input.CommandBinding)(target)).Executed += new System.Windows.Input.ExecutedRoutedEventHandler(this.ExecuteFetchNextPages);
            return;
            case 43:
            ((System.Windows.Input.CommandBinding)(target)).CanExecute += new System.Windows.Input.CanExecuteRoutedEventHandler(this.CanExecutePreviousSeason);
            ((System.Windows.Input.CommandBinding)(target)).Executed += new System.Windows.Input.ExecutedRoutedEventHandler(this.InsertPreviousSeason);
            return;
            case 44:
            ((System.Windows.Input.CommandBinding)(target)).CanExecute += new System.Windows.Input.CanExecuteRoutedEventHandler(this.CanInsertPreviousEpisode);
            ((System.Windows.Input.CommandBinding)(target)).Executed += new System.Windows.Input.ExecutedRoutedEventHandler(this.InsertPreviousEpisode);
            return;
            case 45:
            ((System.Windows.Input.CommandBinding)(target)).CanExecute += new System.Windows.Input.CanExecuteRoutedEventHandler(this.CanInsertNextEpisode);
            ((System.Windows.Input.CommandBinding)(target)).Executed += new System.Windows.Input.ExecutedRoutedEventHandler(this.InsertNextEpisode);
            return;
            case 46:
            ((System.Windows.Input.CommandBinding)(target)).CanExecute += new System.Windows.Input.CanExecuteRoutedEventHandler(this.CanInsertNextSeason);
            ((System.Windows.Input.CommandBinding)(target)).Executed += new System.Windows.Input.ExecutedRoutedEventHandler(this.InsertNextSeason);
            return;
            case 47:
            ((System.Windows.Input.CommandBinding)(target)).CanExecute += new System.Windows.Input.CanExecuteRoutedEventHandler(this.CanDownloadTorrents);
            ((System.Windows.Input.CommandBinding)(target)).Executed += new System.Windows.Input.ExecutedRoutedEventHandler(this.DownloadTorrents);
            return;
            case 48:
            ((System.Windows.Input.CommandBinding)(target)).CanExecute += new System.Windows.Input.CanExecuteRoutedEventHandler(this.CanDeleteTorrents);
            ((System.Windows.Input.CommandBinding)(target)).Executed += new System.Windows.Input.ExecutedRoutedEventHandler(this.DeleteSelectedTorrents);
            return;
            case 49:
            ((System.Windows.Input.CommandBinding)(target)).CanExecute += new System.Windows.Input.CanExecuteRoutedEventHandler(this.CanUnfinishTorrents);
            ((System.Windows.Input.CommandBinding)(target)).Executed += new System.Windows.Input.ExecutedRoutedEventHandler(this.UnfinishTorrents);
            return;
            case 50:
            ((System.Windows.Input.CommandBinding)(target)).CanExecute += new System.Windows.Input.CanExecuteRoutedEventHandler(this.CanShowFiles);
            ((System.Windows.Input.CommandBinding)(target)).Executed += new System.Windows.Input.ExecutedRoutedEventHandler(this.ShowTorrentFiles);
            return;
            case 51:
            ((System.Windows.Input.CommandBinding)(target)).CanExecute += new System.Windows.Input.CanExecuteRoutedEventHandler(this.CanShowComments);
            ((System.Windows.Input.CommandBinding)(target)).Executed += new System.Windows.Input.ExecutedRoutedEventHandler(this.ShowTorrentComments);
            return;
            case 52:
            ((System.Windows.Input.CommandBinding)(target)).CanExecute += new System.Windows.Input.CanExecuteRoutedEventHandler(this.CanToggleMenu);
            ((System.Windows.Input.CommandBinding)(target)).Executed += new System.Windows.Input.ExecutedRoutedEventHandler(this.ToggleMenu);
            return;
            case 53:
            ((System.Windows.Input.CommandBinding)(target)).CanExecute += new System.Windows.Input.CanExecuteRoutedEventHandler(this.CanToggleToolbar);
            ((System.Windows.Input.CommandBinding)(target)).Executed += new System.Windows.Input.ExecutedRoutedEventHandler(this.ToggleToolbar);
            return;
            case 54:
            ((System.Windows.Input.CommandBinding)(target)).CanExecute += new System.Windows.Input.CanExecuteRoutedEventHandler(this.CanToggleStatusBar);
            ((System.Windows.Input.CommandBinding)(target)).Executed += new System.Windows.Input.ExecutedRoutedEventHandler(this.ToggleStatusBar);
            return;
            case 55:
            ((System.Windows.Input.CommandBinding)(target)).CanExecute += new System.Windows.Input.CanExecuteRoutedEventHandler(this.CanToggleCategoryList);
            ((System.Windows.Input.CommandBinding)(target)).Executed += new System.Windows.Input.ExecutedRoutedEventHandler(this.ToggleCategoryList);
            return;
            case 56:
            ((System.Windows.Input.CommandBinding)(target)).CanExecute += new System.Windows.Input.CanExecuteRoutedEventHandler(this.CanGrowButtons);
            ((System.Windows.Input.CommandBinding)(target)).Executed += new System.Windows.Input.ExecutedRoutedEventHandler(this.GrowButtons);
            return;
            case 57:
            ((System.Windows.Input.CommandBinding)(target)).CanExecute += new System.Windows.Input.CanExecuteRoutedEventHandler(this.CanShrinkButtons);
            ((System.Windows.Input.CommandBinding)(target)).Executed += new System.Windows.Input.ExecutedRoutedEventHandler(this.ShrinkButtons);
            return;
            case 58:
            ((System.Windows.Input.CommandBinding)(target)).CanExecute += new System.Windows.Input.CanExecuteRoutedEventHandler(this.CanOpenPaymentWindow);
            ((System.Windows.Input.CommandBinding)(target)).Executed += new System.Windows.Input.ExecutedRoutedEventHandler(this.OpenPaymentWindow);
            return;
            case 59:
            ((System.Windows.Input.CommandBinding)(target)).CanExecute += new System.Windows.Input.CanExecuteRoutedEventHandler(this.CanOpenSettingsWindow);
            ((System.Windows.Input.CommandBinding)(target)).Executed += new System.Windows.Input.ExecutedRoutedEventHandler(this.OpenSettingsWindow);
            return;
            case 60:
            ((System.Windows.Input.CommandBinding)(target)).CanExecute += new System.Windows.Input.CanExecuteRoutedEventHandler(this.CanOpenWebPage1);
            ((System.Windows.Input.CommandBinding)(target)).Executed += new System.Windows.Input.ExecutedRoutedEventHandler(this.OpenWebPage1);
            return;
            case 61:
            ((System.Windows.Input.CommandBinding)(target)).CanExecute += new System.Windows.Input.CanExecuteRoutedEventHandler(this.CanOpenWebPage2);
            ((System.Windows.Input.CommandBinding)(target)).Executed += new System.Windows.Input.ExecutedRoutedEventHandler(this.OpenWebPage2);
            return;
            case 62:
            ((System.Windows.Input.CommandBinding)(target)).CanExecute += new System.Windows.Input.CanExecuteRoutedEventHandler(this.CanOpenWebPage3);
            ((System.Windows.Input.CommandBinding)(target)).Executed += new System.Windows.Input.ExecutedRoutedEventHandler(this.OpenWebPage3);
            return;
            case 63:
            ((System.Windows.Input.CommandBinding)(target)).CanExecute += new System.Windows.Input.CanExecuteRoutedEventHandler(this.CanOpenSubscriptionWindow);
            ((System.Windows.Input.CommandBinding)(target)).Executed += new System.Windows.Input.ExecutedRoutedEventHandler(this.OpenSubscriptionWindow);
            return;
            case 64:
            ((System.Windows.Input.CommandBinding)(target)).CanExecute += new System.Windows.Input.CanExecuteRoutedEventHandler(this.CanOpenPurchaseSummaryWindow);
            ((System.Windows.Input.CommandBinding)(target)).Executed += new System.Windows.Input.ExecutedRoutedEventHandler(this.OpenPurchaseSummaryWindow);
            return;
            case 65:
            ((System.Windows.Input.CommandBinding)(target)).CanExecute += new System.Windows.Input.CanExecuteRoutedEventHandler(this.CanOpenAboutWindow);
            ((System.Windows.Input.CommandBinding)(target)).Executed += new System.Windows.Input.ExecutedRoutedEventHandler(this.OpenAboutWindow);
            return;
            case 66:
            this.taskbarInfo = ((System.Windows.Shell.TaskbarItemInfo)(target));
            return;
            case 67:
            this.mainMenu = ((System.Windows.Controls.Menu)(target));
            return;
            case 68:
            this.editRoverMenuItem = ((System.Windows.Controls.MenuItem)(target));
            return;
            case 69:
            this.DeleteMenuItem = ((System.Windows.Controls.MenuItem)(target));
            return;
            case 70:
            this.runSearchMenuItem = ((System.Windows.Controls.MenuItem)(target));
            return;
            case 71:
            this.deleteSearchMenuItem = ((System.Windows.Controls.MenuItem)(target));
            return;
            case 72:
            this.downloadTorrentMenuItem = ((System.Windows.Controls.MenuItem)(target));
            return;
            case 73:
            this.toolBarGrid = ((System.Windows.Controls.Grid)(target));
            return;
            case 74:
            this.MainToolBar = ((System.Windows.Controls.ToolBar)(target));
            return;
            case 75:
            this.addButton = ((System.Windows.Controls.Button)(target));
            return;
            case 76:
            this.removeButton = ((System.Windows.Controls.Button)(target));
            return;
            case 77:
            this.startButton = ((System.Windows.Controls.Button)(target));
            return;
            case 78:
            this.stopButton = ((System.Windows.Controls.Button)(target));
            return;
            case 79:
            this.refreshButton = ((System.Windows.Controls.Button)(target));
            return;
            case 80:
            this.closeRoversButton = ((System.Windows.Controls.Button)(target));
            return;
            case 81:
            this.upButton = ((System.Windows.Controls.Button)(target));
            return;
            case 82:
            this.downButton = ((System.Windows.Controls.Button)(target));
            return;
            case 83:
            this.settingsButton = ((System.Windows.Controls.Button)(target));
            return;
            case 84:
            this.webSearch1Button = ((System.Windows.Controls.Button)(target));
            return;
            case 85:
            this.webSearch2Button = ((System.Windows.Controls.Button)(target));
            return;
            case 86:
            this.webSearch3Button = ((System.Windows.Controls.Button)(target));
            return;
            case 87:
            this.googleSearchMenuItem = ((System.Windows.Controls.MenuItem)(target));
            return;
            case 88:
            ((System.Windows.Controls.MenuItem)(target)).Click += new System.Windows.RoutedEventHandler(this.OnGoogleSearchClick);
            return;
            case 89:
            ((System.Windows.Controls.MenuItem)(target)).Click += new System.Windows.RoutedEventHandler(this.OnGoogleSearchClick);
            return;
            case 90:
            ((System.Windows.Controls.MenuItem)(target)).Click += new System.Windows.RoutedEventHandler(this.OnGoogleSearchClick);
            return;
            case 91:
            ((System.Windows.Controls.MenuItem)(target)).Click += new System.Windows.RoutedEventHandler(this.OnGoogleSearchClick);
            return;
            case 92:
            ((System.Windows.Controls.MenuItem)(target)).Click += new System.Windows.RoutedEventHandler(this.OnGoogleSearchClick);
            return;
            case 93:
            ((System.Windows.Controls.MenuItem)(target)).Click += new System.Windows.RoutedEventHandler(this.OnGoogleSearchClick);
            return;
            case 94:
            ((System.Windows.Controls.MenuItem)(target)).Click += new System.Windows.RoutedEventHandler(this.OnGoogleSearchClick);
            return;
            case 95:
            ((System.Windows.Controls.MenuItem)(target)).Click += new System.Windows.RoutedEventHandler(this.OnGoogleSearchClick);
            return;
            case 96:
            ((System.Windows.Controls.MenuItem)(target)).Click += new System.Windows.RoutedEventHandler(this.OnGoogleSearchClick);
            return;
            case 97:
            ((System.Windows.Controls.MenuItem)(target)).Click += new System.Windows.RoutedEventHandler(this.OnGoogleSearchClick);
            return;
            case 98:
            ((System.Windows.Controls.MenuItem)(target)).Click += new System.Windows.RoutedEventHandler(this.OnGoogleSearchClick);
            return;
            case 99:
            this.googleSearchButton = ((System.Windows.Controls.Button)(target));
            return;
            case 100:
            this.webSearch4Button = ((System.Windows.Controls.Button)(target));
            return;
            case 101:
            this.spinnerButton = ((System.Windows.Controls.Button)(target));
            return;
            case 102:
            this.spinnerPath = ((System.Windows.Shapes.Path)(target));
            return;
            case 103:
            this.searchBox = ((System.Windows.Controls.TextBox)(target));
            return;
            case 104:
            this.categoryBox = ((System.Windows.Controls.ComboBox)(target));
            return;
            case 105:
            this.quickAddButton = ((System.Windows.Controls.Button)(target));
            return;
            case 106:
            this.categoryListGrid = ((System.Windows.Controls.Grid)(target));
            return;
            case 107:
            this.roverListBox = ((System.Windows.Controls.ListBox)(target));
            this.roverListBox.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(this.OnRoverSelectionChanged);
            return;
            case 108:
            ((System.Windows.Controls.StackPanel)(target)).MouseEnter += new System.Windows.Input.MouseEventHandler(this.HighlightStackPanel);
            ((System.Windows.Controls.StackPanel)(target)).MouseLeave += new System.Windows.Input.MouseEventHandler(this.ResetStackPanelBackground);
            return;
            case 109:
            this.totalCountText = ((System.Windows.Controls.TextBlock)(target));
            return;
            case 110:
            ((System.Windows.Controls.StackPanel)(target)).MouseEnter += new System.Windows.Input.MouseEventHandler(this.HighlightStackPanel);
            ((System.Windows.Controls.StackPanel)(target)).MouseLeave += new System.Windows.Input.MouseEventHandler(this.ResetStackPanelBackground);
            return;
            case 111:
            this.queuedCountText = ((System.Windows.Controls.TextBlock)(target));
            return;
            case 112:
            ((System.Windows.Controls.StackPanel)(target)).MouseEnter += new System.Windows.Input.MouseEventHandler(this.HighlightStackPanel);
            ((System.Windows.Controls.StackPanel)(target)).MouseLeave += new System.Windows.Input.MouseEventHandler(this.ResetStackPanelBackground);
            return;
            case 113:
            this.idleCountText = ((System.Windows.Controls.TextBlock)(target));
            return;
            case 114:
            ((System.Windows.Controls.StackPanel)(target)).MouseEnter += new System.Windows.Input.MouseEventHandler(this.HighlightStackPanel);
            ((System.Windows.Controls.StackPanel)(target)).MouseLeave += new System.Windows.Input.MouseEventHandler(this.ResetStackPanelBackground);
            return;
            case 115:
            this.finishedCountText = ((System.Windows.Controls.TextBlock)(target));
            return;
            case 116:
            ((System.Windows.Controls.StackPanel)(target)).MouseEnter += new System.Windows.Input.MouseEventHandler(this.HighlightStackPanel);
            ((System.Windows.Controls.StackPanel)(target)).MouseLeave += new System.Windows.Input.MouseEventHandler(this.ResetStackPanelBackground);
            return;
            case 117:
            this.waitingCountText = ((System.Windows.Controls.TextBlock)(target));
            return;
            case 118:
            ((System.Windows.Controls.StackPanel)(target)).MouseEnter += new System.Windows.Input.MouseEventHandler(this.HighlightStackPanel);
            ((System.Windows.Controls.StackPanel)(target)).MouseLeave += new System.Windows.Input.MouseEventHandler(this.ResetStackPanelBackground);
            return;
            case 119:
            this.newCountText = ((System.Windows.Controls.TextBlock)(target));
            return;
            case 120:
            ((System.Windows.Controls.StackPanel)(target)).MouseEnter += new System.Windows.Input.MouseEventHandler(this.HighlightStackPanel);
            ((System.Windows.Controls.StackPanel)(target)).MouseLeave += new System.Windows.Input.MouseEventHandler(this.ResetStackPanelBackground);
            return;
            case 121:
            this.currentCountText = ((System.Windows.Controls.TextBlock)(target));
            return;
            case 122:
            ((System.Windows.Controls.StackPanel)(target)).MouseEnter += new System.Windows.Input.MouseEventHandler(this.HighlightStackPanel);
            ((System.Windows.Controls.StackPanel)(target)).MouseLeave += new System.Windows.Input.MouseEventHandler(this.ResetStackPanelBackground);
            return;
            case 123:
            this.lateCountText = ((System.Windows.Controls.TextBlock)(target));
            return;
            case 124:
            ((System.Windows.Controls.StackPanel)(target)).MouseEnter += new System.Windows.Input.MouseEventHandler(this.HighlightStackPanel);
            ((System.Windows.Controls.StackPanel)(target)).MouseLeave += new System.Windows.Input.MouseEventHandler(this.ResetStackPanelBackground);
            return;
            case 125:
            this.otherCountText = ((System.Windows.Controls.TextBlock)(target));
            return;
            case 126:
            ((System.Windows.Controls.StackPanel)(target)).MouseEnter += new System.Windows.Input.MouseEventHandler(this.HighlightStackPanel);
            ((System.Windows.Controls.StackPanel)(target)).MouseLeave += new System.Windows.Input.MouseEventHandler(this.ResetStackPanelBackground);
            return;
            case 127:
            this.category1CountText = ((System.Windows.Controls.TextBlock)(target));
            return;
            case 128:
            ((System.Windows.Controls.StackPanel)(target)).MouseEnter += new System.Windows.Input.MouseEventHandler(this.HighlightStackPanel);
            ((System.Windows.Controls.StackPanel)(target)).MouseLeave += new System.Windows.Input.MouseEventHandler(this.ResetStackPanelBackground);
            return;
            case 129:
            this.category2CountText = ((System.Windows.Controls.TextBlock)(target));
            return;
            case 130:
            ((System.Windows.Controls.StackPanel)(target)).MouseEnter += new System.Windows.Input.MouseEventHandler(this.HighlightStackPanel);
            ((System.Windows.Controls.StackPanel)(target)).MouseLeave += new System.Windows.Input.MouseEventHandler(this.ResetStackPanelBackground);
            return;
            case 131:
            this.category3CountText = ((System.Windows.Controls.TextBlock)(target));
            return;
            case 132:
            ((System.Windows.Controls.StackPanel)(target)).MouseEnter += new System.Windows.Input.MouseEventHandler(this.HighlightStackPanel);
            ((System.Windows.Controls.StackPanel)(target)).MouseLeave += new System.Windows.Input.MouseEventHandler(this.ResetStackPanelBackground);
            return;
            case 133:
            this.category4CountText = ((System.Windows.Controls.TextBlock)(target));
            return;
            case 134:
            ((System.Windows.Controls.StackPanel)(target)).MouseEnter += new System.Windows.Input.MouseEventHandler(this.HighlightStackPanel);
            ((System.Windows.Controls.StackPanel)(target)).MouseLeave += new System.Windows.Input.MouseEventHandler(this.ResetStackPanelBackground);
            return;
            case 135:
            this.category5CountText = ((System.Windows.Controls.TextBlock)(target));
            return;
            case 136:
            ((System.Windows.Controls.StackPanel)(target)).MouseEnter += new System.Windows.Input.MouseEventHandler(this.HighlightStackPanel);
            ((System.Windows.Controls.StackPanel)(target)).MouseLeave += new System.Windows.Input.MouseEventHandler(this.ResetStackPanelBackground);
            return;
            case 137:
            this.category6CountText = ((System.Windows.Controls.TextBlock)(target));
            return;
            case 138:
            ((System.Windows.Controls.StackPanel)(target)).MouseEnter += new System.Windows.Input.MouseEventHandler(this.HighlightStackPanel);
            ((System.Windows.Controls.StackPanel)(target)).MouseLeave += new System.Windows.Input.MouseEventHandler(this.ResetStackPanelBackground);
            return;
            case 139:
            this.category7CountText = ((System.Windows.Controls.TextBlock)(target));
            return;
            case 140:
            ((System.Windows.Controls.StackPanel)(target)).MouseEnter += new System.Windows.Input.MouseEventHandler(this.HighlightStackPanel);
            ((System.Windows.Controls.StackPanel)(target)).MouseLeave += new System.Windows.Input.MouseEventHandler(this.ResetStackPanelBackground);
            return;
            case 141:
            this.category8CountText = ((System.Windows.Controls.TextBlock)(target));
            return;
            case 142:
            ((System.Windows.Controls.StackPanel)(target)).MouseEnter += new System.Windows.Input.MouseEventHandler(this.HighlightStackPanel);
            ((System.Windows.Controls.StackPanel)(target)).MouseLeave += new System.Windows.Input.MouseEventHandler(this.ResetStackPanelBackground);
            return;
            case 143:
            this.category9CountText = ((System.Windows.Controls.TextBlock)(target));
            return;
            case 144:
            ((System.Windows.Controls.StackPanel)(target)).MouseEnter += new System.Windows.Input.MouseEventHandler(this.HighlightStackPanel);
            ((System.Windows.Controls.StackPanel)(target)).MouseLeave += new System.Windows.Input.MouseEventHandler(this.ResetStackPanelBackground);
            return;
            case 145:
            this.category10CountText = ((System.Windows.Controls.TextBlock)(target));
            return;
            case 146:
            ((System.Windows.Controls.StackPanel)(target)).MouseEnter += new System.Windows.Input.MouseEventHandler(this.HighlightStackPanel);
            ((System.Windows.Controls.StackPanel)(target)).MouseLeave += new System.Windows.Input.MouseEventHandler(this.ResetStackPanelBackground);
            return;
            case 147:
            this.category11CountText = ((System.Windows.Controls.TextBlock)(target));
            return;
            case 148:
            ((System.Windows.Controls.StackPanel)(target)).MouseEnter += new System.Windows.Input.MouseEventHandler(this.HighlightStackPanel);
            ((System.Windows.Controls.StackPanel)(target)).MouseLeave += new System.Windows.Input.MouseEventHandler(this.ResetStackPanelBackground);
            return;
            case 149:
            this.category12CountText = ((System.Windows.Controls.TextBlock)(target));
            return;
            case 150:
            this.leftSplitter = ((System.Windows.Controls.GridSplitter)(target));
            return;
            case 151:
            this.roversGrid = ((System.Windows.Controls.DataGrid)(target));
            this.roversGrid.MouseRightButtonUp += new System.Windows.Input.MouseButtonEventHandler(this.SelectRoverRow);
            this.roversGrid.MouseLeftButtonDown += new System.Windows.Input.MouseButtonEventHandler(this.SelectSubscriptionRow);
            return;
            case 152:
            this.roverCategoryColumn = ((System.Windows.Controls.DataGridComboBoxColumn)(target));
            return;
            case 153:
            this.roverActionColumn = ((System.Windows.Controls.DataGridComboBoxColumn)(target));
            return;
            case 154:
            this.rightSplitter = ((System.Windows.Controls.GridSplitter)(target));
            return;
            case 155:
            this.bottomGrid = ((System.Windows.Controls.Grid)(target));
            return;
            case 156:
            this.SearchToolBar = ((System.Windows.Controls.ToolBar)(target));
            return;
            case 157:
            this.previousSeasonButton = ((System.Windows.Controls.Button)(target));
            return;
            case 158:
            this.runSearchButton = ((System.Windows.Controls.Button)(target));
            return;
            case 159:
            this.deleteSearchButton = ((System.Windows.Controls.Button)(target));
            return;
            case 160:
            this.previousEpisodeButton = ((System.Windows.Controls.Button)(target));
            return;
            case 161:
            this.nextEpisodeButton = ((System.Windows.Controls.Button)(target));
            return;
            case 162:
            this.nextSeasonButton = ((System.Windows.Controls.Button)(target));
            return;
            case 163:
            this.searchComboBox = ((System.Windows.Controls.ComboBox)(target));
            return;
            case 164:
            this.pagesFetchedText = ((System.Windows.Controls.TextBlock)(target));
            return;
            case 165:
            this.countLabelText = ((System.Windows.Controls.TextBlock)(target));
            return;
            case 166:
            this.statusLabelText = ((System.Windows.Controls.TextBlock)(target));
            return;
            case 167:
            this.pagesTotalText = ((System.Windows.Controls.TextBlock)(target));
            return;
            case 168:
            this.torrentGrid = ((System.Windows.Controls.DataGrid)(target));
            return;
            case 170:
            this.TorrentToolBar = ((System.Windows.Controls.ToolBar)(target));
            return;
            case 171:
            this.downloadTorrentButton = ((System.Windows.Controls.Button)(target));
            return;
            case 172:
            this.downloadTorrentIconPath = ((System.Windows.Shapes.Path)(target));
            return;
            case 173:
            this.deleteTorrentButton = ((System.Windows.Controls.Button)(target));
            return;
            case 174:
            this.unfinishTorrentButton = ((System.Windows.Controls.Button)(target));
            return;
            case 175:
            this.torrentFilesButton = ((System.Windows.Controls.Button)(target));
            return;
            case 176:
            this.torrentCommentsButton = ((System.Windows.Controls.Button)(target));
            return;
            case 177:
            this.StatusBarGrid = ((System.Windows.Controls.Grid)(target));
            return;
            case 178:
            this.lastCheckText = ((System.Windows.Controls.TextBlock)(target));
            return;
            case 179:
            this.failureCountText = ((System.Windows.Controls.TextBlock)(target));
            return;
            case 180:
            this.processedCountText = ((System.Windows.Controls.TextBlock)(target));
            return;
            case 181:
            this.EnabledCheckBox = ((System.Windows.Controls.CheckBox)(target));
            return;
            case 182:
            this.ActiveCheckBox = ((System.Windows.Controls.CheckBox)(target));
            return;
            case 183:
            this.StatusText2 = ((System.Windows.Controls.TextBlock)(target));
            return;
            case 184:
            this.optionsLabelText5 = ((System.Windows.Controls.TextBlock)(target));
            return;
            case 185:
            this.TimeText = ((System.Windows.Controls.TextBlock)(target));
            return;
            case 186:
            this.detailsButton = ((System.Windows.Controls.Button)(target));
            this.detailsButton.Click += new System.Windows.RoutedEventHandler(this.OnValidateClick);
            return;
            case 187:
            this.retryButton = ((System.Windows.Controls.Button)(target));
            this.retryButton.Click += new System.Windows.RoutedEventHandler(this.OnSetServerVarsClick);
            return;
            case 188:
            this.GettingStartedGrid = ((System.Windows.Controls.Grid)(target));
            return;
            case 189:
            ((System.Windows.Controls.TextBlock)(target)).MouseLeftButtonUp += new System.Windows.Input.MouseButtonEventHandler(this.OpenHelpLink);
            return;
            case 190:
            ((System.Windows.Controls.TextBlock)(target)).MouseLeftButtonUp += new System.Windows.Input.MouseButtonEventHandler(this.OpenSupportLink);
            return;
            case 191:
            ((System.Windows.Controls.TextBlock)(target)).MouseLeftButtonUp += new System.Windows.Input.MouseButtonEventHandler(this.OpenForumLink);
            return;
            case 192:
            ((System.Windows.Controls.TextBlock)(target)).MouseLeftButtonUp += new System.Windows.Input.MouseButtonEventHandler(this.OpenDocsLink);
            return;
            case 193:
            ((System.Windows.Controls.TextBlock)(target)).MouseLeftButtonUp += new System.Windows.Input.MouseButtonEventHandler(this.OpenReleaseLink);
            return;
            case 194:
            ((System.Windows.Controls.TextBlock)(target)).MouseLeftButtonUp += new System.Windows.Input.MouseButtonEventHandler(this.OpenContactLink);
            return;
            case 195:
            ((System.Windows.Controls.TextBlock)(target)).MouseLeftButtonUp += new System.Windows.Input.MouseButtonEventHandler(this.OpenHomeLink);
            return;
            case 196:
            this.GettingStartedCheckBox = ((System.Windows.Controls.CheckBox)(target));
            return;
            case 197:
            ((System.Windows.Controls.Button)(target)).Click += new System.Windows.RoutedEventHandler(this.ApplyStartupOptions);
            return;
            }
            this.contentLoaded = true;
        }
    }
}

#pragma warning restore 1591
