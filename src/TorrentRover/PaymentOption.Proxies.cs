using System;
using System.IO;

namespace TorrentRover
{
    public partial class PaymentOption
    {
        /// <summary>
        /// Disposes only when b XOR a is 6; no other pair returns.
        /// </summary>
        internal static void DisposeStream(Stream stream, int a, int b)
        {
            while (true)
            {
                switch (b ^ a)
                {
                    case 6:
                        stream.Dispose();
                        return;
                }
            }
        }

        /// <summary>
        /// Returns the message only when b XOR a is 100.
        /// </summary>
        internal static string GetExceptionMessage(Exception ex, int a, int b)
        {
            while (true)
            {
                switch (b ^ a)
                {
                    case 100:
                        return ex.Message;
                }
            }
        }

        /// <summary>
        /// The XOR result picks the operation: 62 replaces second with third in first, 63 joins
        /// the three strings.
        /// </summary>
        internal static string ReplaceOrConcat(string first, string second, string third, int a, int b)
        {
            // Any result other than 62 or 63 stays in the loop. With 62, a null or empty second
            // makes string.Replace throw.
            while (true)
            {
                switch (b ^ a)
                {
                    case 62:
                        return first.Replace(second, third);
                    case 63:
                        return first + second + third;
                }
            }
        }
    }
}
