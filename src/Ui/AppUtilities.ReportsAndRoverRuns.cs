using System;
using System.Diagnostics;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Windows;
using System.Management;
using TorrentRover;
using TorrentRover.Services;

namespace Ui
{
static public partial class AppUtilities
{
    public static void ReportException(Exception exc, string AdditionalInfo) {SendCrashReport(exc, AdditionalInfo, false, null);}//catch exception handling/logging
    public static void ReportException(Exception exc, string AdditionalInfo, string HelpInfo) {SendCrashReport(exc, AdditionalInfo, false, HelpInfo);}//crash or expected exception
    public static void SendExceptionReport(Exception exc, string AdditionalInfo, bool Crash) {SendCrashReport(exc, AdditionalInfo, Crash, null);}//auto-send error report(crash/non crash)

    //Exception catch handling & error report sending
    public static void SendCrashReport(Exception Exception, string AdditionalInfo, bool Crash, string HelpInfo)
    {//prepare error information to be sent
        string report = "**START**" + Environment.NewLine + "Date & Time Of Error: " + DateTime.Now;
        if (Exception != null) report += MainWindow4.LookupString(2046535949) + (Exception.Message == null ? "n/a" : Exception.Message) + MainWindow4.LoadCachedString(881668404) + (Exception.InnerException == null ? "n/a" : Exception.InnerException.ToString()) + MainWindow4.LoadCachedString(881668405) + (Exception.StackTrace == null ? MainWindow4.DecodeString(1267225926) : Exception.StackTrace) + MainWindow4.DecodeString(1267225925) + (Exception.Source == null ? MainWindow4.LookupString(2046535948) : Exception.Source);
        // Only the last 1000 characters of the status log are kept, so a 1500-character log is cut
        // with Substring(500) and the newest entries survive.
        report += MainWindow4.LookupString(2046535951) + (MainApplication.ActivityLog.Length > 1000 ? MainApplication.ActivityLog.Substring(MainApplication.ActivityLog.Length - 1000) : MainApplication.ActivityLog);
        if (!string.IsNullOrEmpty(HelpInfo)) report += MainWindow4.LoadCachedString(881668298) + HelpInfo;

        string signature = BuildClientSignature();
        // The signature must contain a '+', since everything from the last '+' on is dropped. This
        // line runs outside the try, so a failure here reaches the caller instead of being
        // swallowed.
        report = report + Environment.NewLine + "Anonymouse account: " + TorrentRover.Properties.Settings.Default.Anonymouse + MainWindow4.LookupString(2046535950) + GetProductVersion() + MainWindow4.LookupString(2046536049) + signature.Substring(0, signature.LastIndexOf('+')) + MainWindow4.LoadCachedString(881668296) + MainApplication.LastActivityTime.ToString() + MainWindow4.LoadCachedString(881668297) + Crash.ToString() + Environment.NewLine + "Current Culture : " + CultureInfo.CurrentCulture.EnglishName;

        try
        {//send error report
            string payload = AdditionalInfo + MainWindow4.DecodeString(1267225923) + report + MainWindow4.DecodeString(1267225922);
            payload = BuildProtectedValue(payload);

            AuthenticateClient Email = new AuthenticateClient();

            Email.EmailCompleted += new EventHandler<EmailCompletedEventArgs>(OnEmailCompleted);

            // The report text and the crash flag go along as user state so the completion handler
            // can decide whether to show a message.
            Email.EmailAsync(payload, new EmailVars() {Error = report, Crash = Crash});
        }
        catch 
        { //if we cant send the report for whatever reason -> dont really care atm
            // Any failure while building or sending the payload drops the report without notice.
            return;
        }
    }

    static void OnEmailCompleted(object sender, EmailCompletedEventArgs e)
    {
        // No message is shown if sending failed or the service returned false. The message box
        // only appears for crashes that were reported successfully.
        if (e.Error != null) return;
        if (!e.Result) return;
        var emailvariables = (EmailVars)e.UserState;
        if (emailvariables.Crash) MessageBox.Show("There is a problem.. Please contact support","Problem", MessageBoxButton.OK, MessageBoxImage.Hand, MessageBoxResult.OK);
    }

    //window startup & behavior
    public static void ShowOwnedWindow(Window window, Window owner)
    {
        //center to Owner
        window.Owner = owner;
        window.WindowStartupLocation = WindowStartupLocation.CenterOwner;
        // Closed is attached after Show. Closing then reactivates the owner, and the owner must
        // still be set at that point.
        window.Show();
        //when closed re-activate MainWindow/parent
        window.Closed += new EventHandler(ActivateOwnerOnClose);
    }
    //window close behavior
    static void ActivateOwnerOnClose(object sender, EventArgs e) {(sender as Window).Owner.Activate();}//set parent active

    //remove from OpenTrfs file list([multiline] saved string)
    public static void UpdateOpenTrfs(string path)
    {
        if (string.IsNullOrEmpty(path)) return;
        var settings = TorrentRover.Properties.Settings.Default;
        // First the path is removed, then the separator left behind is collapsed. Each check below
        // trims one separator from one end only, when the list starts or ends with it.
        settings.OpenTrfs = TitleTextExtensions.ReplaceText(settings.OpenTrfs, path, MainWindow4.LookupString(2046535784));
        settings.OpenTrfs = TitleTextExtensions.ReplaceText(settings.OpenTrfs, MainWindow4.LookupString(2046536051), MainWindow4.DecodeString(1267225921));
        if (settings.OpenTrfs.StartsWith(MainWindow4.LookupString(2046535906), StringComparison.Ordinal)) settings.OpenTrfs = settings.OpenTrfs.Substring(1);
        if (settings.OpenTrfs.EndsWith(MainWindow4.LookupString(2046535906), StringComparison.Ordinal)) settings.OpenTrfs = settings.OpenTrfs.Substring(0, settings.OpenTrfs.Length - 1);
        settings.Save();
    }

    //add to OpenTrfs file list([multiline] saved string)
    public static void AppendOpenTrf(string path)
    {
        if (string.IsNullOrEmpty(path)) return;
        var settings = TorrentRover.Properties.Settings.Default;
        // The duplicate check ignores case and matches substrings, so a path that is part of an
        // existing entry is also rejected with an exception.
        if (TitleTextExtensions.ToLowerSafe(settings.OpenTrfs).Contains(TitleTextExtensions.ToLowerSafe(path))) throw new Exception(MainWindow4.LoadCachedString(881668303));
        // The first entry gets no separator. Later ones are joined with the same separator that
        // UpdateOpenTrfs collapses.
        if (string.IsNullOrEmpty(settings.OpenTrfs)) settings.OpenTrfs = path;
        else settings.OpenTrfs += MainWindow4.DecodeString(1267225921) + path;
        settings.Save();
    }

    //get & return a obs.col of the processes run by the owner of the current process
    public static ObservableCollection<Process> FindMatchingProcesses(Process currentProcess, Process[] processList)
    {
        // A process matches when its owner string contains the current owner, so the current
        // process itself is included if it is in the list.
        var currentOwner = GetProcessOwner(currentProcess.Id);
        ObservableCollection<Process> matches = new ObservableCollection<Process>();
        if (processList != null)
            if (processList.Length > 0)
                foreach (Process process in processList)
                    if (GetProcessOwner(process.Id).Contains(currentOwner))
        matches.Add(process);
        return matches;
    }

    //get process owner
    public static string GetProcessOwner(int pid)
    {
        // pid is an int, so only a number is ever joined into the query.
        string query = "SELECT * FROM Win32_Process WHERE ProcessId = " + pid;
        ManagementObjectCollection objectCollection = new ManagementObjectSearcher(query).Get();
        foreach (ManagementObject managementObject in objectCollection)
        {
            string[] ownerParts = new string[2] { String.Empty, String.Empty };
            // The method fills the two-element array. The owner string is built from the second
            // element, then the first, and only when the call returns 0.
            int returnValue = Convert.ToInt32(managementObject.InvokeMethod(MainWindow4.LookupString(2046536050), ownerParts));
            if (returnValue == 0)
                return ownerParts[1] + MainWindow4.LookupString(2046535826) + ownerParts[0];
        }
        // "NA" is returned when no process has this id or no call succeeded.
        return "NA";
    }

    //open the rover in MainWindow when its latest search found a new best torrent
    public static void OpenSearchOnNewBest(TorrentData torrent)
    {
        //is it real
        if (torrent == null) return;
        if (torrent.Parent == null) return;
        if (torrent.Parent.Parent == null) return;

    if (Application.Current.MainWindow as MainWindow5 == null)
        return;

        // IsFinished is compared with true, so a value that is not true, such as null, counts as
        // unfinished.
        if (torrent.IsFinished != true) return;

        //are we comparing to last search
        if (torrent.Parent.Parent.LastRoverSearch == torrent.Parent)
        {//(only if pause<>(no timer)) & has finished
            if (torrent.Parent.IsFinished && torrent.Parent.Parent.HowOften != HowOftens.Once)
            {//single search, no previous best torrent, or the guids dont match
                // Order matters. Count < 2 is tested first so PreviousRoverSearch is only read
                // when there are at least two searches, and a null previous best is tested before
                // its GUID is compared.
                if (torrent.Parent.Parent.RoverSearches.Count < 2 || torrent.Parent.Parent.PreviousRoverSearch.BestFinishedTorrent == null || !(torrent.Parent.Parent.PreviousRoverSearch.BestFinishedTorrent.GUID == torrent.Parent.Parent.LastRoverSearch.BestFinishedTorrent.GUID))
                {//open in MainWindow 
                    (Application.Current.MainWindow as MainWindow5).AddOrSelectEpisode(torrent.Parent);
                }
            }
        }
    }

    //run the last search of a queued rover
    public static void ProcessRoverData(RoverData rover)
    {//if rover is not null
        if (rover == null) return; //check
        if (rover.RoverSearches == null) return;
        // LastRoverSearch is only used when at least one search exists.
        if (rover.RoverSearches.Count > 0)
            if (rover.Status == Statuses.Queued) RunRoverSearch(rover.LastRoverSearch);
    }

    public static void RunRoverSearch(RoverSearch search) { StartRoverSearch(search, false); }
    public static void StartRoverSearch(RoverSearch search, bool isStop)
    {//null check
        if (search == null) return;
        if (search.Parent == null) return;

    if (Application.Current.MainWindow as MainWindow5 == null)
        return;

        //paused rovers only run when stopping
        if (search.Parent.Status == Statuses.Stopped && !isStop) return;

        //start
        LogRoverSearch(search, logType.update, "isStop=" + isStop.ToString());
        // The counter rises on every started search, including stop downloads, and is shown in the
        // options label next.
        MainApplication.FailureCount++;

        //update queue
        (Application.Current.MainWindow as MainWindow5).failureCountText.Text = MainApplication.FailureCount.ToString(CultureInfo.CurrentCulture);

        search.Status = MainWindow4.LookupString(2046536053);

        // The old run time is kept so a stop download can restore it once the download finishes,
        // leaving the regular schedule unchanged.
        DateTime previousRun = search.DateLastRan;
        search.DateLastRan = DateTime.Now;

        //initialize torrentdata download
        ActionRunner runner = new ActionRunner
        {//on download finished
            //reset lastran if doing a STOP Download
            Search = search, RunDate = isStop ? previousRun : search.DateLastRan
        };
        StartSearch(search, 1, (results, pages, keepLastRunDate, site) => runner.SyncTorrents(results, pages, keepLastRunDate && !isStop, site), isStop);
    }
}
}
