/*
 * Builds and queues the web requests for search result pages, torrent summaries and comment pages,
 * and also wraps strings in a signed, encrypted envelope and unwraps them again. Each request
 * method fills a small parser or context object with its inputs and passes that object's parse
 * method to QueuePostGet as the callback, so the reply is handled with the same state.
 * BuildProtectedValue signs the text with SignData, encrypts signature plus text under a fresh
 * GUID passphrase with EncryptText, and prefixes the GUID encrypted by EncryptString.
 * ReadProtectedValue undoes these steps in reverse order and checks the signature with
 * VerifySignature.
 */
using System;
using System.Linq;
using System.Text;
using System.IO;
using System.Security.Cryptography;

using TorrentRover;
using TorrentRover.Properties;
using TorrentRover.Services;

namespace Ui
{
    public static partial class AppUtilities
    {
        // Starts the process that retrieves the torrent data
        public static void SubmitSearchRequest(RoverSearch search, int page, GetTorrentDataCallBack callback, int attempt, bool directUserAction)
        {
            // The parser carries the search, page, callback and attempt count into the reply
            // handling, since QueuePostGet only receives its ParseTorrentPage method.
            PageParser parser = new PageParser();
            parser.search = search;
            parser.page = page;
            parser.callback = callback;
            parser.attempt = attempt;
            parser.directUserAction = directUserAction;

            string baseUrl = null;

            // The two MatchText checks on Settings.Default.Anonymouse each pick a fixed base. When
            // neither matches, the first attempt (attempt below 2) uses a cached base, and every
            // retry uses the same base as the second branch.
            if (IntTextConverter.MatchText(Settings.Default.Anonymouse, MainWindow4.LookupString(2046535980), 840, 868))
            {
                baseUrl = MainWindow4.LookupString(2046535962);
            }
            else
            {
                if (IntTextConverter.MatchText(Settings.Default.Anonymouse, MainWindow4.LookupString(2046535965), 235, 199))
                {
                    baseUrl = MainWindow4.LookupString(2046535964);
                }
                else
                {
                    if (parser.attempt < 2)
                    {
                        baseUrl = MainWindow4.LoadCachedString(881668389);
                    }
                    else
                    {
                        baseUrl = MainWindow4.LookupString(2046535964);
                    }   
                }
            }

            // int.MinValue marks that no age is known; it fails the ageDays > 0 test below, so no
            // age filter is added unless a value is computed.
            int ageDays = int.MinValue;
            // Only searches whose parent repeats, meaning HowOften is not Once, look for an age
            // limit.
            if (parser.search.Parent != null && parser.search.Parent.HowOften != HowOftens.Once)
            {
                TimeSpan UpdateAge = new TimeSpan();
                if (parser.search.Parent != null)
                {
                    // If this search is the parent's first entry, UpdateAge stays a zero TimeSpan.
                    // Otherwise the loop walks back from this search's own index toward 0 and
                    // takes the Age of the nearest entry that has a BestFinishedTorrent. For
                    // example, at index 3 with only index 1 holding one, index 1's Age is used; if
                    // no entry has one, it stays zero.
                    if (parser.search.Parent.RoverSearches[0] != parser.search && parser.search.Parent.HowOften != HowOftens.Once)
                    {
                        int index = parser.search.Parent.GetRoverSearchIndex(parser.search);
                        while (index >= 0)
                        {
                            if (parser.search.Parent.RoverSearches[index].BestFinishedTorrent != null)
                            {
                                UpdateAge = parser.search.Parent.RoverSearches[index].BestFinishedTorrent.Age;
                                break;
                            }
                            index--;
                        }
                    }
                }

                // ageDays is computed only when CompareTimeSpans accepts UpdateAge against a zero
                // span; the converted value goes through Ceiling and is cast to int.
                if (AuthenticateClient.CompareTimeSpans(UpdateAge, new TimeSpan(), 1014, 906))
                {
                    ageDays = (int)DownloadCheckCompletedEventArgs.Ceiling(NullableBoolToVisibilityConverter.ToTotalUnits(ref UpdateAge, 84, 102), 698, 671);
                }
            }
            
            // The URL is the base, a fixed piece, the page number, another piece, and the search
            // text lowered, trimmed and with one substring replaced. The age part is added only
            // when ageDays is 1 to 183; a value such as 200, or the int.MinValue default, appends
            // the other string instead.
            string url = baseUrl +
                MainWindow4.DecodeString(1267225972) +
                parser.page.ToString() +
                MainWindow4.LookupString(2046535967) +
                TitleTextExtensions.ReplaceText(
                    LongToStringConverter.TrimText(TitleTextExtensions.ToLowerSafe(parser.search.isoHuntSearch), 408, 391),
                    MainWindow4.LoadCachedString(881668437),
                    MainWindow4.LookupString(2046535858)) +
                (ageDays > 0 && ageDays <= 183
                    ? MainWindow4.LookupString(2046535966) + ageDays.ToString()
                    : MainWindow4.DecodeString(1267225651));

            QueuePostGet(url, new PostGetSource(parser.ParseTorrentPage), parser.directUserAction);
        }

        public static void AdvanceSearchPage(RoverSearch search)
        {
            // Requests the page after the last fetched one. With PagesFetched at 2, the log entry,
            // the reporter's pageCount and the StartSearch call all use page 3, and the request
            // counts as a direct user action.
            ResultReporter reporter = new ResultReporter();
            reporter.search = search;
            LogRoverSearch(reporter.search, logType.getMore, MainWindow4.LookupString(2046535937) + (reporter.search.PagesFetched + 1).ToString());
            reporter.search.Status = MainWindow4.LookupString(2046535936);
            reporter.pageCount = reporter.search.PagesFetched + 1;
            StartSearch(reporter.search, reporter.pageCount, new GetTorrentDataCallBack(reporter.ReportResults), true);
        }

      
        public static void PostTorrentSummary(TorrentData torrent, SearchWindow window)
        {
            // The first summary request counts as attempt 1, which selects the first-attempt URL
            // on the fallback path below.
            PostTorrentSummaryWithAttempt(torrent, window, 1);
        }

        public static void PostTorrentSummaryWithAttempt(TorrentData torrent, SearchWindow window, int attempt)
        {
            TorrentContext context = new TorrentContext();
            context.Torrent = torrent;
            context.View = window;
            context.Attempt = attempt;

            // A null torrent queues nothing and returns silently.
            if (context.Torrent != null)
            {
                string url = null;

                // This is the same three-way choice as in SubmitSearchRequest, but between the
                // torrent's two summary URLs. On the fallback path, attempt 1 uses
                // SummaryIsoHuntAnon and later attempts use SummaryIsoHunt.
                if (IntTextConverter.MatchText(Settings.Default.Anonymouse, MainWindow4.LookupString(2046535980), 432, 412))
                {
                    url = context.Torrent.SummaryIsoHuntAnon;
                }
                else
                {
                    if (IntTextConverter.MatchText(Settings.Default.Anonymouse, MainWindow4.LookupString(2046535965), 734, 754))
                    {
                        url = context.Torrent.SummaryIsoHunt;
                    }
                    else
                    {
                        if (context.Attempt < 2)
                        {
                            url = context.Torrent.SummaryIsoHuntAnon;
                        }
                        else
                        {
                            url = context.Torrent.SummaryIsoHunt;
                        }
                    }
                }

                QueuePostGet(url, new PostGetSource(context.ParseTorrent), true);
            }
        }

        public static void PostTorrentComments(TorrentData torrent, CommentsWindow view)
        {
            // Opens comment page 1, and PostTorrentCommentsAt in turn starts at attempt 1.
            PostTorrentCommentsAt(torrent, 1, view);
        }

        public static void PostTorrentCommentsAt(TorrentData torrent, int pageIndex, CommentsWindow view)
        {
            PostTorrentCommentsDetailed(torrent, pageIndex, view, 1);
        }

        public static void PostTorrentCommentsDetailed(TorrentData torrent, int pageIndex, CommentsWindow view, int attempt)
        {
            CommentParser parser = new CommentParser();
            parser.Torrent = torrent;
            parser.PageIndex = pageIndex;
            parser.View = view;
            parser.Attempt = attempt;

            if (parser.Torrent != null)
            {
                // The page index is appended to the comments URL as decimal text, so page 2 adds
                // "2". Attempt is stored on the parser but does not change the URL here.
                QueuePostGet(parser.Torrent.CommentsIsoHuntAnon + parser.PageIndex, new PostGetSource(parser.ParseComments), true);
            }
        }

      
        public static string BuildProtectedValue(string value)
        {
            // A new GUID string on each call is the symmetric passphrase, so two calls on the same
            // value give different output. Only its form encrypted by EncryptString is kept, as
            // the prefix.
            string id = Guid.NewGuid().ToString();
            string key = EncryptString(id);
            string signature = SignData(value);

            // The signature is placed first in the plaintext so ReadProtectedValue can split it
            // off at a fixed length. The salt, hash name and IV here must resolve to the same
            // values as those read in ReadProtectedValue, or the round trip fails.
            string retVal = EncryptText(signature + value, id, MainWindow4.DecodeString(1267225969), MainWindow4.LoadCachedString(881668410), 2, MainWindow4.LoadCachedString(881668411), 256);
            return key + retVal;
        }

        public static string ReadProtectedValue(string value)
        {
            // Assumes the encrypted key and the signature are each exactly 172 characters, the
            // Base64 length of 128 bytes. Shorter input makes Substring throw
            // ArgumentOutOfRangeException.
            string encryptedKey = value.Substring(0, 172);
            string payload = value.Substring(172);
            string key = DecryptString(encryptedKey);

            string decrypted = DecryptText(payload, key, MainWindow4.LookupString(2046535939), MainWindow4.DecodeString(1267225968), 2, MainWindow4.DecodeString(1267225935), 256);
            string signature = decrypted.Substring(0, 172);
            string text = decrypted.Substring(172);

            // If the check fails, the event is reported along with BuildClientSignature and the
            // decrypted text, and null is returned instead of the text.
            if (VerifySignature(text, signature))
            {
                return text;
            }
            
            ReportException(null, MainWindow4.LookupString(2046535938), MainWindow4.DecodeString(1267225934) + BuildClientSignature() + MainWindow4.LookupString(2046535941) + text);
            return null;
        }


        public static string EncryptText(string plainText, string passPhrase, string salt, string hashAlgorithm, int iterations, string initVector, int keySize)
        {
            // When the PathExistsOrEmpty check on plainText succeeds, a fixed string is returned
            // and nothing is encrypted.
            if (AuthenticateClient.PathExistsOrEmpty(plainText, 822, 783))
            {
                return MainWindow4.DecodeString(1267225651);
            }

            byte[] ivBytes = SettingsWindow.GetTextEncoding(870, 794).GetBytes(initVector);
            byte[] saltBytes = SettingsWindow.GetTextEncoding(332, 304).GetBytes(salt);
            byte[] plainBytes = SettingsWindow.GetTextEncoding(333, 304).GetBytes(plainText);

            // The passphrase is stretched with the salt, the named hash and the iteration count.
            // keySize is in bits, so 256 yields 32 key bytes. The IV bytes must fit the Rijndael
            // block size, 16 bytes at the default 128-bit block, or CreateEncryptor throws.
            PasswordDeriveBytes deriveBytes = new PasswordDeriveBytes(passPhrase, saltBytes, hashAlgorithm, iterations);
            byte[] keyBytes = deriveBytes.GetBytes(keySize / 8);
            RijndaelManaged symmetricKey = new RijndaelManaged();
            symmetricKey.Mode = CipherMode.CBC;

            byte[] cipherBytes = null;

            using (ICryptoTransform encryptor = symmetricKey.CreateEncryptor(keyBytes, ivBytes))
            {
                using (MemoryStream memoryStream = new MemoryStream())
                {
                    using (CryptoStream cryptoStream = new CryptoStream(memoryStream, encryptor, CryptoStreamMode.Write))
                    {
                        cryptoStream.Write(plainBytes, 0, plainBytes.Length);
                        // FlushFinalBlock pads and writes the last block; calling ToArray before
                        // it would lose that block.
                        cryptoStream.FlushFinalBlock();
                        cipherBytes = memoryStream.ToArray();
                    }
                }
            }

            symmetricKey.Clear();
            // The output is Base64 text so that BuildProtectedValue can join it to the key prefix.
            return Convert.ToBase64String(cipherBytes);
        }

        public static string DecryptText(string cipherText, string passPhrase, string salt, string hashAlgorithm, int iterations, string initVector, int keySize)
        {
            if (AuthenticateClient.PathExistsOrEmpty(cipherText, 125, 68))
            {
                return MainWindow4.LookupString(2046535784);
            }

            byte[] ivBytes = SettingsWindow.GetTextEncoding(430, 466).GetBytes(initVector);
            byte[] saltBytes = SettingsWindow.GetTextEncoding(341, 297).GetBytes(salt);
            // Text that is not valid Base64 throws FormatException here.
            byte[] cipherBytes = Convert.FromBase64String(cipherText);

            PasswordDeriveBytes deriveBytes = new PasswordDeriveBytes(passPhrase, saltBytes, hashAlgorithm, iterations);
            byte[] keyBytes = deriveBytes.GetBytes(keySize / 8);
            RijndaelManaged symmetricKey = new RijndaelManaged();
            symmetricKey.Mode = CipherMode.CBC;

            // CBC padding only adds bytes, so the ciphertext length is an upper bound on the
            // plaintext and this buffer is large enough. decryptedCount records how many bytes the
            // single Read returned.
            byte[] plainBytes = new byte[cipherBytes.Length];
            int decryptedCount = 0;

            using (ICryptoTransform decryptor = symmetricKey.CreateDecryptor(keyBytes, ivBytes))
            {
                using (MemoryStream msDecrypt = new MemoryStream(cipherBytes))
                {
                    using (CryptoStream cryptoStream = new CryptoStream(msDecrypt, decryptor, CryptoStreamMode.Read))
                    {
                        decryptedCount = cryptoStream.Read(plainBytes, 0, plainBytes.Length);
                        msDecrypt.Close();
                    }
                }
            }

            symmetricKey.Clear();
            // Only the first decryptedCount bytes are decoded as UTF-8; the unused tail of the
            // buffer is ignored.
            return Encoding.UTF8.GetString(plainBytes, 0, decryptedCount);
        }

        public static string SignData(string text)
        {
            RSACryptoServiceProvider rsa = new RSACryptoServiceProvider();
            byte[] keyBlob = Convert.FromBase64String(MainWindow4.DecodeString(1267225933));
            // SignHash needs a private key, so the imported blob must contain one.
            rsa.ImportCspBlob(keyBlob);

            byte[] data = MainWindow3.GetUnicodeEncoding(820, 895).GetBytes(text);
            // The hash is SHA-1 over the bytes from GetUnicodeEncoding. VerifySignature must hash
            // with the same encoding, or the check fails.
            byte[] hash = new SHA1Managed().ComputeHash(data);
            byte[] signature = rsa.SignHash(hash, MainWindow4.LoadCachedString(881668410));
            return Convert.ToBase64String(signature);
        }

        public static bool VerifySignature(string text, string signature)
        {
            RSACryptoServiceProvider rsa = new RSACryptoServiceProvider();
            // This blob is stored separately and must hold the public half of SignData's key for
            // any signature to verify.
            byte[] keyBlob = Convert.FromBase64String(MainWindow4.LookupString(2046535940));
            rsa.ImportCspBlob(keyBlob);

            byte[] data = MainWindow3.GetUnicodeEncoding(552, 611).GetBytes(text);
            byte[] hash = new SHA1Managed().ComputeHash(data);
            // A malformed Base64 signature throws FormatException rather than returning false.
            return rsa.VerifyHash(hash, MainWindow4.DecodeString(1267225968), Convert.FromBase64String(signature));
        }
    }
}
