/*
 * An icon tile that raises a parameterless WasClicked on left-button release. The background
 * switches to the hover color on enter, the base color on leave, and the press color on button
 * down. It keeps no checked state, so after a click the press color stays until the pointer
 * leaves.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace prinoRo._0200_user_controls
{
    /// <summary>
    /// Interaktionslogik für square_button.xaml
    /// </summary>
    public partial class square_button : UserControl
    {
        /// <summary>
        /// Has no storage of its own. It reads and writes the image control's Source directly.
        /// </summary>
        public ImageSource icon
        {
            set
            {
                ct_im_icon.Source = value;
            }
            get
            {
                return ct_im_icon.Source;
            }
        }

        public delegate void WasClickedHandler();
        public event WasClickedHandler WasClicked;

        public square_button()
        {
            InitializeComponent();
        }

        private void Border_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // Invoked without a null check, so a subscriber must be attached before the tile is
            // clicked.
            WasClicked();
        }

        private void Ct_Bo_0_MouseEnter(object sender, MouseEventArgs e)
        {
            Ct_Bo_0.Background = (SolidColorBrush)(new BrushConverter().ConvertFrom("#7fb7dc"));
        }

        private void Ct_Bo_0_MouseLeave(object sender, MouseEventArgs e)
        {
            Ct_Bo_0.Background = (SolidColorBrush)(new BrushConverter().ConvertFrom("#FF006FB7"));
        }

        private void Ct_Bo_0_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            Ct_Bo_0.Background = (SolidColorBrush)(new BrushConverter().ConvertFrom("#FFF0A20D"));
        }
    }
}
