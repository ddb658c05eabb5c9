/*
 * Builds two strings for the application: a machine signature made from five WMI query results
 * plus the product version, and a path variant that does not clash with paths already tracked.
 * BuildClientSignature caches its result in MainApplication.PendingTrf and recomputes it only when
 * a check on that field passes. ResolveTrackedPath tries one numbered candidate per call and
 * recurses, raising the number each time, until a candidate passes its checks.
 */
using System;
using System.ServiceModel;
using System.Net.NetworkInformation;

using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms;


using TorrentRover;
using TorrentRover.Services;

namespace Ui
{
    public static partial class AppUtilities
    {
        /// <summary>
        /// Returns the shared MainApplication.PendingTrf value, filling it first only when the
        /// check on that field succeeds, so later calls reuse the stored signature.
        /// </summary>
        public static string BuildClientSignature()
        {
            if (AuthenticateClient.PathExistsOrEmpty(MainApplication.PendingTrf, 256, 313))
            {
                // A part stays null when no returned object has the wanted property, and
                // concatenating null adds nothing, so the signature then simply lacks that part.
                string part1 = null, part2 = null, part3 = null, part4 = null, part5 = null;
                System.Management.ManagementObjectSearcher searcher = new System.Management.ManagementObjectSearcher(MainWindow4.LookupString(2046535898));
                // If several objects carry the property, each overwrites the last, so the value
                // from the final object is kept.
                foreach (System.Management.ManagementObject managementObject in searcher.Get())
                {
                    foreach (var property in managementObject.Properties)
                    {
                        if (property.Name == MainWindow4.LookupString(2046535901))
                            part1 = property.Value.ToString();
                    }
                }
                using (searcher = new System.Management.ManagementObjectSearcher(MainWindow4.DecodeString(1267225747)))
                {
                    foreach (System.Management.ManagementObject managementObject in searcher.Get())
                    {
                        foreach (var property in managementObject.Properties)
                        {
                            if (property.Name == MainWindow4.DecodeString(1267225746))
                                part2 = property.Value.ToString();
                        }
                    }
                }
                using (searcher = new System.Management.ManagementObjectSearcher(MainWindow4.LoadCachedString(881668383)))
                {
                    foreach (System.Management.ManagementObject managementObject in searcher.Get())
                    {
                        foreach (var property in managementObject.Properties)
                        {
                            if (property.Name == MainWindow4.LoadCachedString(881668380))
                                part3 = property.Value.ToString();
                        }
                    }
                }
                using (searcher = new System.Management.ManagementObjectSearcher(MainWindow4.LookupString(2046535900)))
                {
                    foreach (System.Management.ManagementObject managementObject in searcher.Get())
                    {
                        foreach (var property in managementObject.Properties)
                        {
                            if (property.Name == MainWindow4.LookupString(2046535903))
                                part4 = property.Value.ToString();
                        }
                    }
                }
                using (searcher = new System.Management.ManagementObjectSearcher(MainWindow4.DecodeString(1267225745)))
                {
                    foreach (System.Management.ManagementObject managementObject in searcher.Get())
                    {
                        foreach (var property in managementObject.Properties)
                        {
                            if (property.Name == MainWindow4.DecodeString(1267225744))
                                part5 = property.Value.ToString();
                        }
                    }
                }
                // Joins the five parts and the product version with separator strings, then stores
                // the result in the shared field that is also returned below.
                MainApplication.PendingTrf = part1 + MainWindow4.LookupString(2046535858) + part2 + MainWindow4.DecodeString(1267225815) + part3 + MainWindow4.LoadCachedString(881668436) + part4 + MainWindow4.LookupString(2046535858) + part5 + MainWindow4.LoadCachedString(881668436) + System.Windows.Forms.Application.ProductVersion;
            }
            return MainApplication.PendingTrf;
        }

        /// <summary>
        /// Returns null when the first check on the path succeeds. Returns the path unchanged when
        /// the second check fails and the path does not match the OpenTrfs setting. Otherwise it
        /// builds a numbered candidate and calls itself again with index + 1, so the number rises
        /// on each try (for example 1, then 2, then 3).
        /// </summary>
        public static string ResolveTrackedPath(string path, int index)
        {
            if (AuthenticateClient.PathExistsOrEmpty(path, 603, 610))
                return null;
            if (!AuthenticateClient.PathExistsOrEmpty(path, 564, 526) && !IntTextConverter.MatchText(TorrentRover.Properties.Settings.Default.OpenTrfs, path, 958, 912))
                return path;
            // Keeps the text of the path before the last occurrence of the looked-up separator.
            string directory = NullableBoolToVisibilityConverter.ExtractSubstring(path, 0, CommentControl.IndexOfLast(path, MainWindow4.LoadCachedString(881668381), 338, 330), 695, 645);
            // Rewrites the directory only when it is non-null and the text comparison succeeds.
            if (directory != null && Email2CompletedEventArgs.CompareText(directory, MainWindow4.LookupString(2046535782), 526, 605))
                directory = PaymentOption.ReplaceOrConcat(directory, MainWindow4.LoadCachedString(881668370), MainWindow4.LookupString(2046535784), 484, 474);
            // The tail taken from the last occurrence of the looked-up string still includes that
            // string, so the original ending is kept after the inserted index.
            return ResolveTrackedPath(directory + MainWindow4.LookupString(2046535902) + index + MainWindow4.DecodeString(1267225768) + path.Substring(path.LastIndexOf(MainWindow4.LookupString(2046535907))), index + 1);
        }
    }
}
