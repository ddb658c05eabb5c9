/*
 * Shows purchase options fetched from a remote service, lets the user pick one and tick an
 * agreement box, then opens a shell URL carrying the chosen option. SetupWindow builds the UI,
 * wires the checkbox and Escape key, and starts an asynchronous GetPaymentOptions call. Its
 * completion handler parses the reply into PaymentOption items, binds them and re-evaluates the
 * Pay button. Any service error or unusable reply shows a message, closes the window and reports
 * the error.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Input;
using TorrentRover;
using TorrentRover.Services;
using System.Windows.Shell;

namespace Ui
{
    public partial class PaymentWindow : Window
    {
        public PaymentWindow(bool tablet)
        {
            SetupWindow(tablet);
        }
        public PaymentWindow()
        {
            SetupWindow(false);
        }

        static PaymentWindow()
        {
            MainWindow4.RegisterResourceResolver();
        }

		public void SetupWindow(bool tablet)
        {
            InitializeComponent();
            // In tablet mode the sign-in prompt is shown and the notice is hidden.
            if (tablet)
            {
                DoubleToStringConverter.SetVisibility(SignInPrompt, Visibility.Visible, 978, 932);
                DoubleToStringConverter.SetVisibility(NoticeText, Visibility.Collapsed, 62, 72);
            }
            // The notice is also hidden when LastSyncTime is not recent and LastActivityTime is
            // not within RetryInterval.
            if (!MainWindow5.IsRecentDate(MainApplication.LastSyncTime) && !MainWindow5.IsWithinWindow(MainApplication.LastActivityTime, MainApplication.RetryInterval))
                DoubleToStringConverter.SetVisibility(NoticeText, Visibility.Collapsed, 158, 232);

            // Both handlers route to SelectionChanged, so the Pay button is re-evaluated whenever
            // the agreement box changes.
            SearchWindow.BindChecked(AgreeCheckBox, new RoutedEventHandler(SelectionChanged), 950, 973);
            RoverData.AddUncheckedHandler(AgreeCheckBox, new RoutedEventHandler(SelectionChanged), 666, 685);
            KeyDown += PaymentWindow_KeyDown;

            // The window appears while the options are still loading, and the list is filled only
            // when the completion handler runs.
            AuthenticateClient client = new AuthenticateClient();
            client.GetPaymentOptionsCompleted += client_GetPaymentOptionsCompleted;
            client.GetPaymentOptionsAsync();
        }

        /// <summary>
        /// Shared by every load failure path; error is null when the reply arrived but was empty or
        /// could not be split, and it is passed to ReportException as is.
        /// </summary>
        private void ShowLoadFailure(Exception error)
        {
            MainWindow3.ShowMessage(MainWindow4.LookupString(2046535917), 391, 463);
            LongToStringConverter.CloseWindow(this, 3, 48);
            AppUtilities.ReportException(error, MainWindow4.LookupString(2046535916));
        }

        void client_GetPaymentOptionsCompleted(object sender, GetPaymentOptionsCompletedEventArgs e)
        {
            // A service error ends the load before e.Result is read.
            if (StatusView.GetError(e, 309, 339) != null)
            {
                ShowLoadFailure(StatusView.GetError(e, 295, 321));
                return;
            }

            string result = e.Result;
            // When the application's main window is a MainWindow5, the reply first goes through
            // AppUtilities.ReadProtectedValue.
            if (DoubleToStringConverter.GetMainWindow(SubscriptionEditWindow.GetApplication(348, 295), 270, 346) is MainWindow5)
                result = AppUtilities.ReadProtectedValue(result);

            if (AuthenticateClient.PathExistsOrEmpty(result, 268, 309))
            {
                ShowLoadFailure(null);
                return;
            }

            // The reply is made of '&'-separated records, each split on '+' into description,
            // price and length. For example, "A+5+30&B+9" gives two records: the first becomes an
            // option, and the second has only two fields and is skipped.
            string[] resultArray = AppStartupCompletedEventArgs.SplitText(result, new char[] { '&' }, 95, 9);
            if (resultArray == null || resultArray.Length < 1)
            {
                ShowLoadFailure(null);
                return;
            }

            ObservableCollection<PaymentOption> options = new ObservableCollection<PaymentOption>();

            foreach (string oneResult in resultArray)
            {
                string[] oneReArray = AppStartupCompletedEventArgs.SplitText(oneResult, new char[] { '+' }, 40, 126);
                if (oneReArray == null)
                    continue;
                if (oneReArray.Length < 3)
                    continue;

                options.Add(new PaymentOption
                {
                    DisplayDescription = oneReArray[0],
                    PriceWODollarSign = oneReArray[1],
                    LengthOfPurchase = IntToStringConverter.ParseTimeSpan(oneReArray[2], 149, 201)
                });
            }

            PaymentOptions.ItemsSource = options;
            // The first option is preselected.
            PaymentOptions.SelectedIndex = 0;

            // Called directly with null arguments because the handler does not use them; this sets
            // the Pay button now that items are bound.
            SelectionChanged(null, null);
        }

        private void PaymentWindow_KeyDown(object sender, KeyEventArgs e)
        {
            if (FileData.GetKeyFromArgs(e, 243, 202) == Key.Escape)
            {
                LongToStringConverter.CloseWindow(this, 124, 79);
                e.Handled = true;
            }
        }

        private void SelectionChanged(object sender, RoutedEventArgs e)
        {
            bool? agreeChecked = AgreeCheckBox.IsChecked;
            // Pay is enabled only when the box is checked, meaning not false and not null, and the
            // selected item is a PaymentOption.
            if (agreeChecked.GetValueOrDefault() && agreeChecked.HasValue && CommentData.GetSelectedItem(PaymentOptions, 994, 987) is PaymentOption)
            {
				DownloadCheckCompletedEventArgs.SetIsEnabled(PayButton, true, 883, 824);
				return;
            }

            PayButton.IsEnabled = false;
        }

        private void ConfirmButton_Click(object sender, RoutedEventArgs e)
        {
            // Payment is submitted before the window closes because SubmitPayment reads the
            // selection and the account box from this window.
            SubmitPayment();
            LongToStringConverter.CloseWindow(this, 41, 26);
        }

        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            LongToStringConverter.CloseWindow(this, 141, 190);
        }

        /// <summary>
        /// Relies on a PaymentOption being selected, which SelectionChanged requires before it
        /// enables Pay.
        /// </summary>
        public void SubmitPayment()
        {
            string id = AppUtilities.BuildClientSignature();
            string price = (CommentData.GetSelectedItem(PaymentOptions, 15, 54) as PaymentOption).PriceWODollarSign;
            TimeSpan proposedDays = (CommentData.GetSelectedItem(PaymentOptions, 457, 496) as PaymentOption).LengthOfPurchase;
            // The TimeSpan is sent in its default text form; for example, 30 days becomes
            // 30.00:00:00.
            string proposedDaysS = proposedDays.ToString();

            string niceDescription = (CommentData.GetSelectedItem(PaymentOptions, 238, 215) as PaymentOption).DisplayDescription;

            // When PathExistsOrEmpty is true for the account box text, a looked-up string is used
            // in place of that text.
            string pass = AuthenticateClient.PathExistsOrEmpty(CommentsWindow.GetText(AccountCodeBox, 579, 591), 210, 235)
                ? MainWindow4.LoadCachedString(881668365)
                : CommentsWindow.GetText(AccountCodeBox, 323, 335);

            // The fields are joined in the order id, price, length, description and account code,
            // with looked-up separators between them. The whole string goes through
            // BuildProtectedValue and is appended to a decoded base string.
            string url = MainWindow4.DecodeString(1267225758) + AppUtilities.BuildProtectedValue(string.Concat(new string[]
            {
                id,
                MainWindow4.LookupString(2046535858),
                price,
                MainWindow4.DecodeString(1267225815),
                proposedDaysS,
                MainWindow4.LoadCachedString(881668436),
                niceDescription,
                MainWindow4.LookupString(2046535858),
                pass
            }));

            // The URL is handed to the shell, so the payment continues outside this application.
            AppUtilities.OpenWithShell(url);
        }

        private void External(object sender, MouseButtonEventArgs e)
        {
            AppUtilities.ShowOwnedWindow(new MainWindow2(), this);
        }
    }
}
