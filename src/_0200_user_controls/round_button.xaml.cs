/*
 * Shows an icon inside a rounded box that changes color on hover and press, and raises WasClicked
 * on mouse-up. The icon property reads and writes the image source directly, so the control stores
 * no value of its own. Unlike the selectable entries, it has no checked state, so its colors
 * depend only on the mouse.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace prinoRo._0200_user_controls
{
    /// <summary>
    /// Interaction logic for round_button.xaml
    /// </summary>
    public partial class round_button : UserControl
    {
        public delegate void WasClickedHandler();
        public event WasClickedHandler WasClicked;
        public ImageSource icon
        {
            get { return this.ct_im_icon.Source; }
            set { this.ct_im_icon.Source = value; }
        }

        public round_button()
        {
            InitializeComponent();
        }

        private void Border_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // The event carries no sender or index, so a handler has to be attached to one
            // specific button.
            WasClicked();
        }

        private void Ct_Bo_0_MouseEnter(object sender, MouseEventArgs e)
        {
            this.Ct_Bo_0.Background = (SolidColorBrush)new BrushConverter().ConvertFrom("#7fb7dc");
        }

        private void Ct_Bo_0_MouseLeave(object sender, MouseEventArgs e)
        {
            this.Ct_Bo_0.Background = (SolidColorBrush)new BrushConverter().ConvertFrom("#FFCDCDCD");
        }

        private void Ct_Bo_0_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // The pressed color remains after release until the pointer leaves, because mouse-up
            // does not reset the background.
            this.Ct_Bo_0.Background = (SolidColorBrush)new BrushConverter().ConvertFrom("#FFF0A20D");
        }
    }
}
