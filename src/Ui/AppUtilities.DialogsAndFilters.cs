/*
 * Static UI helpers grouped into a few jobs. They encrypt and decrypt strings with RSA using a key
 * blob embedded in the code, and they show save-file and folder dialogs that re-prompt until the
 * user picks a writable, usable location or cancels. Both dialogs rely on CanWriteToFolder, which
 * probes a folder by writing and deleting a real file. Other helpers check foreground colours,
 * copy a torrent's finished flag to its siblings, and turn the comma-separated FilterKeywords
 * setting into LIKE clauses.
 */
using System;
using System.Collections.ObjectModel;
using System.IO;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using TorrentRover;

namespace Ui
{
    public static partial class AppUtilities
    {      
        /// <summary>
        /// Turns the string into UTF-16 bytes, encrypts them with the embedded key using PKCS#1
        /// v1.5 padding (the false argument), and returns the result as Base64. A
        /// CryptographicException, including input too long for one RSA block, is reported and
        /// gives null.
        /// </summary>
        public static string EncryptString(string StringValue)
        {
            byte[] placeHolder = null;
            System.Security.Cryptography.RSACryptoServiceProvider RSA = null;
            byte[] res = null;
            string rest = null;
            

                try
                {

                    placeHolder = Encoding.Unicode.GetBytes(StringValue);
                    // The provider is rebuilt and the blob re-imported on every call, so no key
                    // state is kept between calls.
                    RSA = new System.Security.Cryptography.RSACryptoServiceProvider();
                    res = Convert.FromBase64String("1f23de0b771116b41ecbf027986c98b90f8dfde806a6cfa064c7fa71742d6cc66ce42463dd14039794c756f1034dbeb1537120080b3ca812a2ed3d84843736d520ea347b28a4be5d20ed47f8addac731aab9b7820a6fafe6d526970a9f9f06f6c1a20a67b194c90e2b0e57fea3ff58a3838534fc94a55a208c5b2e94809fd91");
                    RSA.ImportCspBlob(res);
                    byte[] mail = RSA.Encrypt(placeHolder, false);

                    rest = Convert.ToBase64String(mail);

                    return rest;

                }
                catch (System.Security.Cryptography.CryptographicException argumentException)
                {
                    ReportException(argumentException, "App.Encrypt");
                    return null;
                }

        }

        /// <summary>
        /// Reverses EncryptString: it Base64-decodes the input, RSA-decrypts it with the same
        /// embedded blob and padding, and reads the bytes as UTF-16. Decrypting needs private key
        /// material in that blob. On a CryptographicException it reports the error and returns
        /// null.
        /// </summary>
        public static string DecryptString(string StringValue)
        {
            byte[] placeHolder = null;
            System.Security.Cryptography.RSACryptoServiceProvider RSA = null;
            byte[] res = null;

            try
            {
                placeHolder = Convert.FromBase64String(StringValue);
                RSA = new System.Security.Cryptography.RSACryptoServiceProvider();
                res = Convert.FromBase64String("1f23de0b771116b41ecbf027986c98b90f8dfde806a6cfa064c7fa71742d6cc66ce42463dd14039794c756f1034dbeb1537120080b3ca812a2ed3d84843736d520ea347b28a4be5d20ed47f8addac731aab9b7820a6fafe6d526970a9f9f06f6c1a20a67b194c90e2b0e57fea3ff58a3838534fc94a55a208c5b2e94809fd91");
                RSA.ImportCspBlob(res);
                byte[] mail = RSA.Decrypt(placeHolder, false);

                string restore = Encoding.Unicode.GetString(mail);
                return restore;

            }
            catch (System.Security.Cryptography.CryptographicException argumentException)
            {
                ReportException(argumentException, "App.Decrypt");
                return null;

            }
        }

        /// <summary>
        /// Does nothing unless the main window is a MainWindow5, because the rover list it walks is
        /// the static MainWindow5.rovers.
        /// </summary>
        public static void UpdateAllTorrents()
        {
            if (Application.Current.MainWindow is MainWindow5)
                foreach (RoverData rover in MainWindow5.rovers)
                foreach (RoverSearch rs in rover.RoverSearches)
                    rs.UpdateTorrents();        
        }
        /// <summary>
        /// Both helpers need a SolidColorBrush foreground; with any other brush the `as` cast gives
        /// null before the colour is read. This one treats LawnGreen or Transparent as a match.
        /// </summary>
        public static bool HasVisibleForeground(Control Sender)
        {
            return (Sender.Foreground as SolidColorBrush).Color == Colors.LawnGreen
                || (Sender.Foreground as SolidColorBrush).Color == Colors.Transparent;
        }

        /// <summary>
        /// Same test for a TextBlock, but Orange is the matching colour here, not LawnGreen.
        /// </summary>
        public static bool HasVisibleTextBlockForeground(TextBlock Sender)
        {
            return (Sender.Foreground as SolidColorBrush).Color == Colors.Orange
                || (Sender.Foreground as SolidColorBrush).Color == Colors.Transparent;
        }

        /// <summary>
        /// Probes write access by serializing an empty rover collection to a real file, then
        /// deleting it. The GUID prefix keeps the probe from overwriting an existing file, e.g.
        /// "C:\Data" gives "C:\Data\&lt;guid&gt;rovers_.trfs". Only UnauthorizedAccessException
        /// gives false; other IO errors reach the caller.
        /// </summary>
        public static bool CanWriteToFolder(string Path)
        {
            try
            {
                var xs = new System.Xml.Serialization.XmlSerializer(typeof(ObservableCollection<RoverData>));
                Guid newID = Guid.NewGuid();
                string newGUID = newID.ToString();
                var writer = new System.IO.StreamWriter(string.Concat(Path, "\\", newGUID, "rovers_.trfs"));
                xs.Serialize(writer, new ObservableCollection<RoverData>());
                writer.Close();
                writer.Dispose();
                File.Delete(Path + "\\" + newGUID + "rovers_.trfs");
                return true;
            }
            catch (UnauthorizedAccessException)
            {
                return false;
            }            
        }

        /// <summary>
        /// Returns the parent directory, e.g. "C:\Storage\Auto Save.trfs" gives "C:\Storage". It
        /// throws when the path is empty after TitleTextExtensions.TrimText.
        /// </summary>
        public static string GetSafeDirectoryName(string FolderPath)
        {
            if (string.IsNullOrEmpty(TitleTextExtensions.TrimText(FolderPath)))
                throw new Exception("The path is empty.");
            return System.IO.Path.GetDirectoryName(FolderPath);
        }

        /// <summary>
        /// The starting folder comes from FilePath's folder if that folder exists, otherwise from
        /// Documents\Storage, which is created if it is missing. Cancelling returns FilePath
        /// unchanged. A chosen file already listed in Settings.OpenTrfs, or a folder that fails the
        /// write probe, leads to a question, and each Yes or OK re-opens the dialog recursively
        /// with the original arguments.
        /// </summary>
        public static string PromptSaveFilePath(string FilePath, string Title)
        {
            System.Windows.Forms.SaveFileDialog dialog = new System.Windows.Forms.SaveFileDialog();

            if (!string.IsNullOrEmpty(FilePath) && Directory.Exists(GetSafeDirectoryName(FilePath)))
            {
                dialog.InitialDirectory = GetSafeDirectoryName(FilePath);
                // An existing file keeps only its name after the last backslash, e.g.
                // "C:\A\b.trfs" gives "b.trfs"; a missing one goes through ResolveTrackedPath.
                dialog.FileName = File.Exists(FilePath)
                    ? FilePath.Substring(FilePath.LastIndexOf("\\") + 1)
                    : ResolveTrackedPath(FilePath, 2);
            }
            else if (Directory.Exists(Environment.GetFolderPath(Environment.SpecialFolder.Personal) + "\\Storage"))
            {
                dialog.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal) + "\\Storage";
                dialog.FileName = ResolveTrackedPath(dialog.InitialDirectory + "\\Auto Save.trfs", 2);
            }
            else
            {
                Directory.CreateDirectory(Environment.GetFolderPath(Environment.SpecialFolder.Personal) + "\\Storage");
                dialog.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal) + "\\Storage";
                dialog.FileName = ResolveTrackedPath(dialog.InitialDirectory + "\\Auto Save.trfs", 2);
            }

            dialog.AutoUpgradeEnabled = true;

            dialog.ShowHelp = false;
            dialog.Filter = "Torrent Rover Files (*.trfs)|*.trfs|All Files (*.*)|*.*";
            dialog.CreatePrompt = false;
            dialog.OverwritePrompt = true;

            // An empty or null Title falls back to "Open Rover".
            dialog.Title = string.IsNullOrEmpty(Title) ? "Open Rover" : Title;
            if (dialog.ShowDialog() != System.Windows.Forms.DialogResult.OK) return FilePath;

            // The probe runs on the chosen file's folder, not on the file itself.
            if (CanWriteToFolder(GetSafeDirectoryName(dialog.FileName)))
            {
                if (!TorrentRover.Properties.Settings.Default.OpenTrfs.Contains(dialog.FileName))
                    return dialog.FileName;

                if (MessageBox.Show("The selected file is already open. Do you want to choose another file?",
                    "File In Use", MessageBoxButton.YesNo, MessageBoxImage.Exclamation, MessageBoxResult.Yes) == MessageBoxResult.Yes)
                {
                    return PromptSaveFilePath(FilePath, Title);
                }
                return FilePath;
            }

            if (MessageBox.Show("This application do not have permission to create, write and/or read" +
Environment.NewLine + "files or folders at the seleted location. To enbale these permissions, select" +
Environment.NewLine + "the folder click the The Properties > Security tab and make sure the current" +
Environment.NewLine + "user has Full control (Select Edit... to continue). Pressing the OK button will" +
Environment.NewLine + "open the Properties window for the selected folder and also rest this dialog"+
Environment.NewLine + "so you can choose another location." + Environment.NewLine + Environment.NewLine + 
"Press Cancel to close this dialog and ignore this process.", "Warning !", 
MessageBoxButton.OKCancel, MessageBoxImage.Exclamation, MessageBoxResult.OK) == MessageBoxResult.OK)
{
    return PromptSaveFilePath(FilePath, Title);
}
else
{
    return FilePath;
}

        }

        /// <summary>
        /// Works the same way as PromptSaveFilePath for folders. It starts from FolderPath if that
        /// folder exists, otherwise from Documents\Storage, creating that folder if needed. Cancel
        /// returns FolderPath. A writable pick is returned, and an unwritable one re-prompts only
        /// after the user presses OK.
        /// </summary>
        public static string PromptFolderPath(string FolderPath)
        {
            System.Windows.Forms.FolderBrowserDialog dialog = new System.Windows.Forms.FolderBrowserDialog();
            dialog.ShowNewFolderButton = true;
            dialog.Description = "Select Folder";

            if (!string.IsNullOrEmpty(FolderPath) && Directory.Exists(FolderPath))
            {
                dialog.SelectedPath = FolderPath;
            }
            else if (Directory.Exists(Environment.GetFolderPath(Environment.SpecialFolder.Personal) + "\\Storage"))
            {
                dialog.SelectedPath = Environment.GetFolderPath(Environment.SpecialFolder.Personal) + "\\Storage";
                
            }
            else
            {
                Directory.CreateDirectory(Environment.GetFolderPath(Environment.SpecialFolder.Personal) + "\\Storage");
                dialog.SelectedPath = Environment.GetFolderPath(Environment.SpecialFolder.Personal) + "\\";
            }


            if (dialog.ShowDialog() != System.Windows.Forms.DialogResult.OK)
            {
                return FolderPath;
            }

            if (CanWriteToFolder(dialog.SelectedPath))
            {
                return dialog.SelectedPath;
            }

            if (MessageBox.Show("After selecting the download location of your choice, " +
Environment.NewLine + "this box will appear again asking permission to create a storage" +
Environment.NewLine + "folder where all of the application cache files will be stored." +
Environment.NewLine + "If permissions were not granted, this dialog will appear again." + Environment.NewLine + Environment.NewLine +
"Pressing Cancel will simply cancel this entire dialog. Pressing OK will give this application" +
Environment.NewLine + "the permission to create a new folder in your My Documents folder which " +
Environment.NewLine + "will serve as the storage facility. You may uninstall this application" +
Environment.NewLine + "and at any time delete this folder with no ill effect.", "Required Permission Notice." , 
MessageBoxButton.OKCancel, MessageBoxImage.Exclamation, MessageBoxResult.OK) == MessageBoxResult.OK)
            {
                return PromptFolderPath(FolderPath);
            }
            return FolderPath;
        }

        /// <summary>
        /// Copies the torrent's IsFinished flag to every entry with the same GUID in its
        /// grandparent's Torrents collection, including the torrent itself if it is listed there.
        /// If either parent level is null, nothing happens.
        /// </summary>
        public static void SyncFinishedState(TorrentData torrent)
        {
            if (torrent.Parent == null) return;
            if (torrent.Parent.Parent == null) return;

            ObservableCollection<TorrentData> torrents = torrent.Parent.Parent.Torrents;

            for(int i = 0; i < torrents.Count; )
            {
                if (torrents[i].GUID == torrent.GUID)
                {
                    // The flag is written only when it differs, so entries that already match get
                    // no redundant property set.
                    if (torrents[i].IsFinished != torrent.IsFinished)
                    {
                        torrents[i].IsFinished = torrent.IsFinished;
                    }
                }
                // The increment and break together act as an ordinary bounded loop; the Count
                // check also stops safely if the collection is empty.
                i++;
                if (i >= torrents.Count)
                    break;
            }
        }

        /// <summary>
        /// Builds an AND chain that excludes each keyword. Both filter builders return empty when
        /// FilterFileNames is off or FilterKeywords is empty. For "foo, bar" it gives "FileName not
        /// like '%foo%' and FileName not like '%bar%' and ". The trailing " and " is left for the
        /// caller to close or extend.
        /// </summary>
        public static string BuildExcludeFilter()
        {
            string filter = string.Empty;

            if (!TorrentRover.Properties.Settings.Default.FilterFileNames) return string.Empty;

            if (string.IsNullOrEmpty(TorrentRover.Properties.Settings.Default.FilterKeywords)) return string.Empty;

            var filterWord = TorrentRover.Properties.Settings.Default.FilterKeywords.Split(',');

            for (int i = 0; i < filterWord.Length; i++)
            {
                // Entries that are blank after trimming, such as the gap in "foo,,bar", are
                // skipped.
                if (!string.IsNullOrEmpty(TitleTextExtensions.TrimText(filterWord[i])))
                    filter = string.Concat(filter, "FileName not like '%", EscapeLikeValue(TitleTextExtensions.TrimText(filterWord[i])), "%' and ");
            }
            return filter;
        }


        /// <summary>
        /// Uses the same keywords as BuildExcludeFilter but makes an OR chain of positive matches,
        /// e.g. "foo" gives "FileName like '%foo%' or ". The trailing " or " is left for the caller
        /// to deal with.
        /// </summary>
        public static string BuildIncludeFilter()
        {
            string filter = string.Empty;

            if (!TorrentRover.Properties.Settings.Default.FilterFileNames) return string.Empty;

            if (string.IsNullOrEmpty(TorrentRover.Properties.Settings.Default.FilterKeywords)) return string.Empty;

            var filterWord = TorrentRover.Properties.Settings.Default.FilterKeywords.Split(',');

            for (int i = 0; i < filterWord.Length; i++)
            {
                if (!string.IsNullOrEmpty(TitleTextExtensions.TrimText(filterWord[i])))
                    filter = string.Concat(filter, "FileName like '%", EscapeLikeValue(TitleTextExtensions.TrimText(filterWord[i])), "%' or ");
            }
            return filter;
        }

        /// <summary>
        /// Makes a keyword match literally inside a quoted LIKE pattern. Wildcard and bracket
        /// characters are wrapped in brackets, and a single quote is doubled so it can't end the
        /// string. For example "50%" becomes "50[%]" and "it's" becomes "it''s".
        /// </summary>
        private static string EscapeLikeValue(string value)
        {
            var builder = new StringBuilder(value.Length);
            foreach (char c in value)
            {
                if (c == '*' || c == '%' || c == '[' || c == ']')
                    builder.Append('[').Append(c).Append(']');
                else if (c == '\'')
                    builder.Append("''");
                else
                    builder.Append(c);
            }
            return builder.ToString();
        }
      
   }
}
