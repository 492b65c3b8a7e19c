/*
 * A selectable sensor card. A click toggles IsChecked, which restyles the card, and then raises
 * WasClicked with the card's index. Hover and press change only the Ct_Bo_0 background. Hover
 * changes are ignored while the card is checked, so they never overwrite the selected styling. The
 * setter checks IsMouseOver so that a card unchecked under the cursor shows the hover background,
 * not the idle one.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace prinoRo._0200_user_controls
{
    /// <summary>
    /// Interaktionslogik für sensor_element.xaml
    /// </summary>
    public partial class sensor_element : UserControl
    {
        /// <summary>
        /// The index is passed as object, so the int is boxed and the subscriber must cast it back.
        /// </summary>
        public delegate void WasClickedHandler(object index);
        public event WasClickedHandler WasClicked;

        /// <summary>
        /// The owner assigns this. The control only uses it as the WasClicked argument.
        /// </summary>
        public int index { get; set; }

        /// <summary>
        /// Starts false, but the unchecked colors are only applied once the setter runs.
        /// </summary>
        private bool _IsChecked = false;

        public sensor_element()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The setter restyles on every assignment, even when the value is unchanged. Assigning the
        /// same value therefore repaints the card.
        /// </summary>
        public bool IsChecked
        {
            set
            {
                _IsChecked = value;

                if (value)
                {
                    // Checked styling gives the selected background and white text in all four
                    // text blocks.
                    Ct_Bo_0.Background = (SolidColorBrush)(new BrushConverter().ConvertFrom("#006FB7"));
                    ct_tb_device_type.Foreground = new SolidColorBrush(Colors.White);
                    ct_tb_serial_no.Foreground = new SolidColorBrush(Colors.White);
                    ct_tb_target_gas.Foreground = new SolidColorBrush(Colors.White);
                    ct_tb_measuring_range.Foreground = new SolidColorBrush(Colors.White);
                }
                else
                {
                    // Example: clicking a checked card leaves the cursor over it, so it turns to
                    // the hover background rather than the idle one.
                    if (Ct_Bo_0.IsMouseOver)
                    {
                        Ct_Bo_0.Background = (SolidColorBrush)(new BrushConverter().ConvertFrom("#7fb7dc"));
                    }
                    else
                    {
                        Ct_Bo_0.Background = (SolidColorBrush)(new BrushConverter().ConvertFrom("#FFCDCDCD"));
                    }
                    
                    ct_tb_device_type.Foreground = new SolidColorBrush(Colors.Black);
                    ct_tb_serial_no.Foreground = new SolidColorBrush(Colors.Black);
                    ct_tb_target_gas.Foreground = new SolidColorBrush(Colors.Black);
                    ct_tb_measuring_range.Foreground = new SolidColorBrush(Colors.Black);
                }
            }
            get
            {
                return _IsChecked;
            }
        }

        private void Border_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // Toggles the selection, the same as IsChecked = !IsChecked.
            if (IsChecked)
            {
                IsChecked = false;
            }
            else
            {
                IsChecked = true;
            }
            // Raised after the toggle, so handlers read the new IsChecked value.
            WasClicked(index);
        }

        private void Ct_Bo_0_MouseEnter(object sender, MouseEventArgs e)
        {
            if (!IsChecked)
            {
                Ct_Bo_0.Background = (SolidColorBrush)(new BrushConverter().ConvertFrom("#7fb7dc"));
            }
        }

        private void Ct_Bo_0_MouseLeave(object sender, MouseEventArgs e)
        {
            if (!IsChecked)
            {
                Ct_Bo_0.Background = (SolidColorBrush)(new BrushConverter().ConvertFrom("#FFCDCDCD"));
            }
        }

        private void Ct_Bo_0_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // The press background is applied whether or not the card is checked. The IsChecked
            // setter replaces it when the button is released.
            Ct_Bo_0.Background = (SolidColorBrush)(new BrushConverter().ConvertFrom("#FFF0A20D"));
        }
    }
}
