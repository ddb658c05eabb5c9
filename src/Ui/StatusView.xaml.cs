using System;
using System.ComponentModel;
using System.Windows.Controls;
using System.Windows.Input;

namespace Ui
{
    /// <summary>
    /// Interaction logic for StatusView.xaml
    /// </summary>
    public partial class StatusView : UserControl
    {
        public StatusView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Returns the column being sorted only when b XOR a is 105.
        /// </summary>
        internal static DataGridColumn GetColumn(DataGridSortingEventArgs e, int a, int b)
        {
            while (true)
            {
                switch (b ^ a)
                {
                    case 105:
                        return e.Column;
                }
            }
        }

        /// <summary>
        /// Error is null when the operation finished without one; returned only when b XOR a is
        /// 102.
        /// </summary>
        internal static Exception GetError(AsyncCompletedEventArgs e, int a, int b)
        {
            while (true)
            {
                switch (b ^ a)
                {
                    case 102:
                        return e.Error;
                }
            }
        }

        /// <summary>
        /// Reads the key's state at the moment of the call, only when b XOR a is 1.
        /// </summary>
        internal static bool IsKeyPressed(Key key, int a, int b)
        {
            while (true)
            {
                switch (b ^ a)
                {
                    case 1:
                        return Keyboard.IsKeyDown(key);
                }
            }
        }
    }
}
