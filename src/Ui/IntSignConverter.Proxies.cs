using System.Collections;
using System.Net;
using System.Net.Cache;
using System.Windows.Controls;

namespace Ui
{
    public partial class IntSignConverter
    {
        internal static IEnumerable GetItemsSource(ItemsControl control, int a, int b)
        {
            while (true)
            {
                // Needs an XOR of 50. ItemsSource is null when the control fills Items directly.
                switch (b ^ a)
                {
                    case 50:
                        return control.ItemsSource;
                }
            }
        }

        internal static void SetCachePolicy(WebClient client, RequestCachePolicy policy, int a, int b)
        {
            while (true)
            {
                // Needs an XOR of 67. The policy applies to later requests made through this
                // client.
                switch (b ^ a)
                {
                    case 67:
                        client.CachePolicy = policy;
                        return;
                }
            }
        }
    }
}
