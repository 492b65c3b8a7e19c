/*
 * Renders one selectable entry as a bordered box with a mark and a text block, and reports clicks
 * to its owner through WasClicked along with its index. IsChecked drives the look: checked shows
 * the mark with white text on a blue background, and unchecked hides the mark and uses black text.
 * Pressing the mouse paints a pressed color, and releasing the mouse toggles IsChecked. The setter
 * then replaces that color before the event fires. Hover coloring only applies while the entry is
 * unchecked.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace prinoRo._0200_user_controls
{
    /// <summary>
    /// Interaction logic for connection_element.xaml
    /// </summary>
    public partial class connection_element : UserControl
    {
        public delegate void WasClickedHandler(object index);
        public event WasClickedHandler WasClicked;
        /// <summary>
        /// Set by the owner and passed back unchanged in WasClicked, boxed as object, so the owner
        /// can tell which entry was clicked.
        /// </summary>
        public int index { get; set; }
        public connection_element()
        {
            InitializeComponent();
        }

        private bool _IsChecked;
        public bool IsChecked
        {
            get { return _IsChecked; }
            set
            {
                _IsChecked = value;
                if (value == true)
                {
                    this.ct_pol_mark_0.Visibility = Visibility.Visible;
                    this.ct_tb_0.Foreground = new SolidColorBrush(Colors.White);
                    this.Ct_Bo_0.Background = (SolidColorBrush)new BrushConverter().ConvertFrom("#006FB7");
                }
                else
                {
                    this.ct_pol_mark_0.Visibility = Visibility.Hidden;
                    this.ct_tb_0.Foreground = new SolidColorBrush(Colors.Black);
                    // When an entry is unchecked by a click, the pointer is still over it, so the
                    // hover color is restored instead of the idle grey.
                    if (this.Ct_Bo_0.IsMouseOver)
                    {
                        this.Ct_Bo_0.Background = (SolidColorBrush)new BrushConverter().ConvertFrom("#7fb7dc");
                    }
                    else
                    {
                        this.Ct_Bo_0.Background = (SolidColorBrush)new BrushConverter().ConvertFrom("#FFCDCDCD");
                    }
                }
            }
        }

        private void Border_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (IsChecked)
            {
                IsChecked = false;
            }
            else
            {
                IsChecked = true;
            }
            // Raised after the toggle, so handlers see the new IsChecked value.
            this.WasClicked.Invoke(index);
        }



        private void Ct_Bo_0_MouseEnter(object sender, MouseEventArgs e)
        {
            if (!this.IsChecked)
            {
                this.Ct_Bo_0.Background = (SolidColorBrush)new BrushConverter().ConvertFrom("#7fb7dc");
            }
        }

        private void Ct_Bo_0_MouseLeave(object sender, MouseEventArgs e)
        {
            if (!this.IsChecked)
            {
                this.Ct_Bo_0.Background = (SolidColorBrush)new BrushConverter().ConvertFrom("#FFCDCDCD");
            }
        }

        private void Ct_Bo_0_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // This pressed color lasts only until the button is released, because the
            // MouseLeftButtonUp handler sets IsChecked and that setter overwrites the background.
            this.Ct_Bo_0.Background = (SolidColorBrush)new BrushConverter().ConvertFrom("#FFF0A20D");
        }
    }
}
