/*
 * Renders one sensor entry in a side menu as a box with a selection mark and eight text blocks
 * showing values such as device type, serial number, gas, range, concentration, temperature, state
 * and pressure. IsChecked sets the selected look, with white text on blue and the mark shown, or
 * the unselected look, with black text and a hover or idle background. IsExpanded sets the box
 * width. A mouse-down paints a pressed color, and the mouse-up toggles IsChecked and then raises
 * WasClicked with the entry's index. The hosting view sets IsExpanded together with the entry's
 * extension panel.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace prinoRo._0200_user_controls
{
    /// <summary>
    /// Interaction logic for menu_element.xaml
    /// </summary>
    public partial class menu_element : UserControl
    {
        public delegate void WasClickedHandler(object index);
        public event WasClickedHandler WasClicked;
        /// <summary>
        /// Set by the owner and passed back boxed as object in WasClicked, so one handler can serve
        /// many entries.
        /// </summary>
        public int index { get; set; }
        public menu_element()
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
                    // All eight text blocks switch color together with the background so the text
                    // stays readable on blue; a new text block must be added to both branches.
                    this.ct_pol_mark_1.Visibility = Visibility.Visible;
                    this.Ct_Bo_0.Background = (SolidColorBrush)new BrushConverter().ConvertFrom("#006FB7");
                    this.ct_tb_device_type.Foreground = new SolidColorBrush(Colors.White);
                    this.ct_tb_serial_no.Foreground = new SolidColorBrush(Colors.White);
                    this.ct_tb_target_gas.Foreground = new SolidColorBrush(Colors.White);
                    this.ct_tb_measuring_range.Foreground = new SolidColorBrush(Colors.White);
                    this.ct_tb_conc.Foreground = new SolidColorBrush(Colors.White);
                    this.ct_tb_temp.Foreground = new SolidColorBrush(Colors.White);
                    this.ct_tb_state.Foreground = new SolidColorBrush(Colors.White);
                    this.ct_tb_press.Foreground = new SolidColorBrush(Colors.White);
                }
                else
                {
                    this.ct_pol_mark_1.Visibility = Visibility.Hidden;
                    // Unchecking happens on a click, while the pointer is usually still over the
                    // box, so the hover color is chosen over the idle grey.
                    if (this.Ct_Bo_0.IsMouseOver)
                    {
                        this.Ct_Bo_0.Background = (SolidColorBrush)new BrushConverter().ConvertFrom("#7fb7dc");
                    }
                    else
                    {
                        this.Ct_Bo_0.Background = (SolidColorBrush)new BrushConverter().ConvertFrom("#FFCDCDCD");
                    }
                    this.ct_tb_device_type.Foreground = new SolidColorBrush(Colors.Black);
                    this.ct_tb_serial_no.Foreground = new SolidColorBrush(Colors.Black);
                    this.ct_tb_target_gas.Foreground = new SolidColorBrush(Colors.Black);
                    this.ct_tb_measuring_range.Foreground = new SolidColorBrush(Colors.Black);
                    this.ct_tb_conc.Foreground = new SolidColorBrush(Colors.Black);
                    this.ct_tb_temp.Foreground = new SolidColorBrush(Colors.Black);
                    this.ct_tb_state.Foreground = new SolidColorBrush(Colors.Black);
                    this.ct_tb_press.Foreground = new SolidColorBrush(Colors.Black);
                }
            }
        }

        private bool _IsExpanded;
        /// <summary>
        /// Changes only the border width, 405 expanded and 205 collapsed; showing or hiding the
        /// extra detail panel is left to the caller, as monitor_view_big does.
        /// </summary>
        public bool IsExpanded
        {
            get { return _IsExpanded; }
            set
            {
                _IsExpanded = value;
                if (value == true)
                {
                    this.Ct_Bo_0.Width = 405;
                }
                else
                {
                    this.Ct_Bo_0.Width = 205;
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
            // Raised after IsChecked has flipped, so a handler reading IsChecked sees the state
            // the click produced.
            this.WasClicked.Invoke(index);
        }

        private void Ct_Bo_0_MouseEnter(object sender, MouseEventArgs e)
        {
            // The hover colors do not touch a checked entry, so its blue selection background
            // survives mouse movement.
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
            // Replaced on release by the IsChecked setter, so this color only shows while the
            // button is held down.
            this.Ct_Bo_0.Background = (SolidColorBrush)new BrushConverter().ConvertFrom("#FFF0A20D");
        }
    }
}
