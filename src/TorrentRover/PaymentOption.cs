/*
 * Holds a purchase option's description, price text and duration, and joins them into one display
 * line through ToString.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace TorrentRover
{
    public partial class PaymentOption
    {
        private string _description;
        private string _priceString;
        private TimeSpan _length;

        public String DisplayDescription
        {
            get { return _description; }
            set { _description = value; }
        }
        /// <summary>
        /// The price is kept as text without a dollar sign because ToString adds the "$" itself.
        /// </summary>
        public String PriceWODollarSign
        {
            get { return _priceString; }
            set { _priceString = value; }
        }
        public TimeSpan LengthOfPurchase
        {
            get { return _length; }
            set { _length = value; }
        }


        public override string ToString()
        {
            // For example, "Monthly", "4.99" and 30 days give "Monthly :$ 4.99 - Length:
            // 30.00:00:00", since TimeSpan prints as days.hours:minutes:seconds.
            return DisplayDescription + " :$ " + PriceWODollarSign + " - Length: " + LengthOfPurchase;
        }
    }
}
