using System;
using System.Collections;
using System.ComponentModel;
using System.Configuration;
using System.IO;
using System.Net;
using System.Reflection;
using System.Security.Policy;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Markup;
using System.Windows.Media;
using System.Windows.Threading;

namespace Ui
{
    public class MainWindow2 : Window, IComponentConnector
    {
        /// <summary>
        /// Set by InitializeComponent or by Connect. Once it is true, the layout is never loaded
        /// again for this instance.
        /// </summary>
        bool contentLoaded;

        public MainWindow2()
        {
            this.InitializeComponent();
        }

        public void InitializeComponent()
        {
            if (contentLoaded)
            {
                return;
            }
            this.contentLoaded = true;
            Uri resourceLocator = new Uri(MainWindow4.DecodeString(1267225710), UriKind.Relative);
            SearchWindow.LoadXaml(this, resourceLocator, 678, 733);
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        void IComponentConnector.Connect(int connectionId, object target)
        {
            // Marks the content as loaded, so a later InitializeComponent call returns without
            // loading it.
            this.contentLoaded = true;
        }

        /// <summary>
        /// Runs before the first instance is built, so the resource handler is registered before
        /// InitializeComponent loads the layout.
        /// </summary>
        static MainWindow2()
        {
            MainWindow4.RegisterResourceResolver();
        }

        /// <summary>
        /// The key arguments on these helpers are never read, so unlike the switch-based helpers
        /// any pair works.
        /// </summary>
        internal static object GetAppDomainData(AppDomain domain, string name, int key1, int key2)
        {
            return domain.GetData(name);
        }

        internal static Assembly LoadAssembly(byte[] rawAssembly, byte[] rawSymbolStore, Evidence evidence, int key1, int key2)
        {
            return Assembly.Load(rawAssembly, rawSymbolStore, evidence);
        }

        internal static Dispatcher GetDispatcher(DispatcherObject dispatcherObject, int key1, int key2)
        {
            return dispatcherObject.Dispatcher;
        }

        internal static string ReplaceWithRegex(string input, string pattern, string replacement, RegexOptions options, int key1, int key2)
        {
            return Regex.Replace(input, pattern, replacement, options);
        }

        internal static bool CompareDates(DateTime first, DateTime second, int key1, int key2)
        {
            // Only key pairs whose XOR is 63 test for inequality; every other pair tests whether
            // the first date is later, so swapping keys with a different XOR changes the result.
            if ((key1 ^ key2) == 63)
            {
                return first != second;
            }
            return first > second;
        }

        /// <summary>
        /// Reload drops unsaved changes held in memory and rereads the stored values.
        /// </summary>
        internal static void ReloadSettings(ApplicationSettingsBase settings, int key1, int key2)
        {
            settings.Reload();
        }

        /// <summary>
        /// Blocks until the server answers; an error status comes back as a WebException.
        /// </summary>
        internal static WebResponse GetWebResponse(WebRequest request, int key1, int key2)
        {
            return request.GetResponse();
        }

        /// <summary>
        /// Reads from the reader's current position to the end.
        /// </summary>
        internal static string ReadAllText(TextReader reader, int key1, int key2)
        {
            return reader.ReadToEnd();
        }

        internal static void CloseReader(TextReader reader, int key1, int key2)
        {
            // Only a key XOR of 120 takes the Dispose path; all other pairs call Close.
            if ((key1 ^ key2) == 120)
            {
                reader.Dispose();
                return;
            }
            reader.Close();
        }

        internal static void WriteStreamBytes(Stream stream, byte[] buffer, int offset, int count, int key1, int key2)
        {
            // offset plus count must lie within buffer, or Write throws.
            stream.Write(buffer, offset, count);
        }
    }
}
