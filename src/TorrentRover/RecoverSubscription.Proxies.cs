using System;
using System.Windows.Controls;

namespace TorrentRover
{
    public partial class RecoverSubscription
    {
        /// <summary>
        /// Returns the count only when b XOR a is 117.
        /// </summary>
        internal static int GetItemCount(ItemCollection items, int a, int b)
        {
            while (true)
            {
                switch (b ^ a)
                {
                    case 117:
                        return items.Count;
                }
            }
        }

        /// <summary>
        /// Only when b XOR a is 103. GetFolderPath gives an empty string for a folder the system
        /// lacks.
        /// </summary>
        internal static string GetSpecialFolderPath(Environment.SpecialFolder folder, int a, int b)
        {
            while (true)
            {
                switch (b ^ a)
                {
                    case 103:
                        return Environment.GetFolderPath(folder);
                }
            }
        }
    }
}
