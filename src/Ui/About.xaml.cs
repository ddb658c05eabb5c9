/*
 * Fills a summary window's text fields from static counters and timestamps on MainApplication once
 * the window has loaded. The static constructor registers a resource resolver before any instance
 * is built. The instance constructor hooks the Loaded handler that does the filling.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using TorrentRover;
using TorrentRover.Services;

namespace Ui
{
    /// <summary>
    /// Interaction logic for About.xaml
    /// </summary>
    public partial class PurchaseSummaryWindow : Window
    {
        public PurchaseSummaryWindow()
        {
            InitializeComponent();

            TorrentData.AddLoadedHandler(this, new RoutedEventHandler(AboutSystem_Loaded), 978, 994);
        }

        static PurchaseSummaryWindow()
        {
            MainWindow4.RegisterResourceResolver();
        }

        void AboutSystem_Loaded(object sender, RoutedEventArgs e)
        {
            GetPaymentOptionsCompletedEventArgs.SetText(TitleText, MainApplication.FailureCount.ToString(), 62, 121);
            GetPaymentOptionsCompletedEventArgs.SetText(PriceText, MainApplication.ProcessedItems.ToString(), 158, 217);
            GetPaymentOptionsCompletedEventArgs.SetText(LengthText, MainApplication.ErrorCode.ToString(), 950, 1009);
            // A default DateTime means no activity time was recorded, so a looked-up string is
            // shown in place of the timestamp.
            GetPaymentOptionsCompletedEventArgs.SetText(StatusText, RoverData.AreDatesEqual(MainApplication.LastActivityTime, new DateTime(), 666, 685) ? MainWindow4.LoadCachedString(881668492) : MainApplication.LastActivityTime.ToString(), 391, 448);
            // Same default-date rule as the status line, but here the compare and the assignment
            // are done inline.
            ExpiryText.Text = MainApplication.LastSyncTime == new DateTime() ? MainWindow4.DecodeString(1267225759) : MainApplication.LastSyncTime.ToString();
        }
    }
}
