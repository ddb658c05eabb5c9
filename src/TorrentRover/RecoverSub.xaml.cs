/*
 * Loads subscription payment options from the authentication service when the window is built, and
 * enables the submit button only while both text boxes hold text. The options arrive as one
 * delimited string: entries separated by '&' and fields by '+'. Each entry is parsed into a
 * PaymentOption and bound to the combo box. Next turns the chosen option and the typed text into
 * one protected payload and hands it to AppUtilities.OpenWithShell.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Hardcodet.Wpf.TaskbarNotification;
using Microsoft.Win32;
using System.Windows.Interop;
using System.Collections.ObjectModel;

using System.Security.Cryptography;

using TorrentRover.Services;
using Ui;

using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using System.IO.IsolatedStorage;
using System.Security;

using System.Drawing.Imaging;
using System.Windows.Controls;

using AppSettings = TorrentRover.Properties.Settings;

namespace TorrentRover
{
    /// <summary>
    /// Interaction logic for RecoverSub.xaml
    /// </summary>
    public partial class RecoverSubscription : Window
    {
          public RecoverSubscription()
        {
            InitializeComponent();
            // Escape handling is wired at window level, so it closes the window whichever control
            // has focus.
            this.KeyDown += new KeyEventHandler(RecoverSubscription_KeyDown);

            EmailTextBox.TextChanged +=
                new TextChangedEventHandler(this.ValidateUI);

            NoteTextBox.TextChanged +=
                new TextChangedEventHandler(this.ValidateUI);

            // The completion handler is attached before GetPaymentOptionsAsync starts, so the
            // result is not missed; the combo box stays empty until that handler runs.
            TorrentRover.Services.AuthenticateClient authClient_GetPaymentOptions = new TorrentRover.Services.AuthenticateClient();
            authClient_GetPaymentOptions.GetPaymentOptionsCompleted += new EventHandler<GetPaymentOptionsCompletedEventArgs>(authClient_GetPaymentOptions_GetPaymentOptionsCompleted);
            authClient_GetPaymentOptions.GetPaymentOptionsAsync();
        }


        /// <summary>
        /// Any non-empty text counts, including whitespace only; trimming happens only later in
        /// PostPayment.
        /// </summary>
        private void ValidateUI(object sender, TextChangedEventArgs e)
        {
            if (EmailTextBox.Text.Length == 0 || NoteTextBox.Text.Length == 0)
            {
                SubmitButton.IsEnabled = false;
                return;
            }

            SubmitButton.IsEnabled = true;
        }


        /// <summary>
        /// Serves both failure paths of the options load: it shows the message, closes the window,
        /// then passes the exception, which is null when the result was empty, to ReportException.
        /// </summary>
        private void subscriptionAdded(Exception exceptionThrown)
        {
            System.Windows.MessageBox.Show("Your login information has been sent to the email address that you provided.  Network up time for your Downloader Computer will be restored within 5 or 10 minutes of your validation of the restored subscription.  All back-ups should remain connected while you are waiting for network connection to restore.");
            this.Close();
            AppUtilities.ReportException(exceptionThrown, "Received an exception while trying to add subscription via OpenWorkflow at registration.");
        }

        void authClient_GetPaymentOptions_GetPaymentOptionsCompleted(object sender, GetPaymentOptionsCompletedEventArgs e)
        {

            if (e.Error != null)
            {
                subscriptionAdded(e.Error);
                return;
            }

            String optionsText = e.Result;
            // The result is unwrapped with ReadProtectedValue only when the main window is a
            // MainWindow5; otherwise the raw text is parsed.
            if (Application.Current.MainWindow is MainWindow5)
            {
                optionsText = AppUtilities.ReadProtectedValue(optionsText);
            }

            if (String.IsNullOrEmpty(optionsText))
            {
                subscriptionAdded(null);
                return;
            }

            String[] optionEntries;
            ObservableCollection<PaymentOption> optionsList;
            // For example, "Basic+9.99+30.00:00:00" gives one entry with description "Basic",
            // price "9.99" and a length of 30 days.
            optionEntries = optionsText.Split('&');

             if (optionEntries == null || optionEntries.Length < 1)
                {
                    subscriptionAdded(null);
                  
                    return;
                }

            optionsList = new ObservableCollection<PaymentOption>();

            foreach (String currentValue in optionEntries)
            {

                String[] currentValueSplit;

                currentValueSplit = currentValue.Split('+');

                // Entries with fewer than three fields are skipped, and fields after the third are
                // ignored; TimeSpan.Parse throws on a malformed third field.
                if (currentValueSplit == null || currentValueSplit.Length < 3)
                {
                    continue;
                }
                
                PaymentOption newItem = new PaymentOption();
                newItem.DisplayDescription = currentValueSplit[0];
                newItem.PriceWODollarSign = currentValueSplit[1];
                newItem.LengthOfPurchase = TimeSpan.Parse(currentValueSplit[2]);

                optionsList.Add(newItem);
            
            }


            // The first option is selected and rewritten in place: its text becomes an overwrite
            // offer quoting its own price, and its length is set to zero.
            PaymentOptionsComboBox.SetValue(ItemsControl.ItemsSourceProperty, optionsList);
            PaymentOptionsComboBox.SelectedIndex = 0;
            (PaymentOptionsComboBox.SelectedItem as PaymentOption).DisplayDescription = "Overwrite my current Mitenex Subscription for " + (PaymentOptionsComboBox.SelectedItem as PaymentOption).PriceWODollarSign;

       
            (PaymentOptionsComboBox.SelectedItem as PaymentOption).LengthOfPurchase = new TimeSpan(0);
        }




        void RecoverSubscription_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                this.Close();
                e.Handled = true;
            }
        }



        //Buttons
        private void Btn_Next_Click(object sender, RoutedEventArgs e)
        {
            // PostPayment runs before Close, because it reads the combo box and text boxes of this
            // window.
            PostPayment();
            this.Close();
        }

        private void Btn_Cancel_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }








        public void PostPayment()
        {

            String ipAddress = AppUtilities.BuildClientSignature();
             // All three values come from the one selected PaymentOption; when the first item is
             // chosen, its length is zero and its description is the overwrite text.
             String ammount = (PaymentOptionsComboBox.SelectedItem as PaymentOption).PriceWODollarSign;
             String length = (PaymentOptionsComboBox.SelectedItem as PaymentOption).LengthOfPurchase.ToString();
             String Cardtype = (PaymentOptionsComboBox.SelectedItem as PaymentOption).DisplayDescription;

             // The payload is concatenated in a fixed order and then passed whole through
             // BuildProtectedValue. Email and note are trimmed first, and the length uses
             // TimeSpan.ToString, so 30 days becomes "30.00:00:00" and zero becomes "00:00:00".
             String postdata = "smid=" + AppUtilities.BuildProtectedValue(ipAddress + "&" + ammount + "&length=" + length + "&Cardtype=" + Cardtype +
                 "&smusername=" + TitleTextExtensions.TrimText(EmailTextBox.Text) + "&" + TitleTextExtensions.TrimText(NoteTextBox.Text));

            AppUtilities.OpenWithShell(postdata);
        }
    }
}
