using System;
using System.Net;
using System.Windows;
using System.Windows.Shell;

namespace Ui
{
    public partial class PurchaseSummaryWindow
    {
        /// <summary>
        /// The handler is attached to Application.Activated only when b XOR a is 34.
        /// </summary>
        internal static void AddActivatedHandler(Application application, EventHandler handler, int a, int b)
        {
            while (true)
            {
                switch (b ^ a)
                {
                    case 34:
                        application.Activated += handler;
                        return;
                }
            }
        }

        /// <summary>
        /// The jump list is applied to the application only when b XOR a is 43.
        /// </summary>
        internal static void ApplyJumpList(Application application, JumpList jumpList, int a, int b)
        {
            while (true)
            {
                switch (b ^ a)
                {
                    case 43:
                        JumpList.SetJumpList(application, jumpList);
                        return;
                }
            }
        }

        /// <summary>
        /// This returns the item's custom category only when b XOR a is 37.
        /// </summary>
        internal static string GetCustomCategory(JumpItem item, int a, int b)
        {
            while (true)
            {
                switch (b ^ a)
                {
                    case 37:
                        return item.CustomCategory;
                }
            }
        }

        /// <summary>Disposes of objects in a sane manner</summary>
        internal static void CloseResponse(WebResponse response, int a, int b)
        {
            // The response is closed only when b XOR a is 58. Any other pair never returns.
            while (true)
            {
                switch (b ^ a)
                {
                    case 58:
                        response.Close();
                        return;
                }
            }
        }

        /// <summary>
        /// When b XOR a is 109, this indexes the string. An index outside the string throws
        /// IndexOutOfRangeException.
        /// </summary>
        internal static char GetCharAt(string text, int index, int a, int b)
        {
            while (true)
            {
                switch (b ^ a)
                {
                    case 109:
                        return text[index];
                }
            }
        }
    }
}
