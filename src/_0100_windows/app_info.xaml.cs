/*
 * Shows an about window with the running assembly's name and major.minor version. Three button
 * handlers close it, a mouse-down handler lets the user drag it, and hyperlink clicks open their
 * address in a new process.
 */
using System;
using System.Diagnostics;
using System.Windows;
using System.Windows.Navigation;
using System.Windows.Input;

namespace prinoRo._0100_windows
{
    /// <summary>
    /// Information window showing the assembly name and version.
    /// </summary>
    public partial class app_info : Window
    {
        private Boolean v_window_is_moving = false;

        public app_info()
        {
            InitializeComponent();

            ct_tb_assembly_name.Text = System.Reflection.Assembly.GetExecutingAssembly().GetName().Name;
            ct_tb_assembly_version.Text = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.Major.ToString() + "." + System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.Minor.ToString("00");
        }

        private void ct_bu_4_exit_Click(object sender, RoutedEventArgs e)   //this button is used to close the window
        {
            this.Close();
        }

        private void EV_0001_ct_bo_drag_move_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            this.v_window_is_moving = true;
            // DragMove throws unless the left mouse button is down, which holds inside this
            // handler. It returns only after the button is released, so the flag is true only
            // while the drag lasts.
            this.DragMove();
            this.v_window_is_moving = false;
        }

        private void Hyperlink_RequestNavigate(object sender, RequestNavigateEventArgs e)
        {
            Process.Start(new ProcessStartInfo(e.Uri.AbsoluteUri));
            // Marking the event handled stops it from being processed any further once the link
            // has been passed to the new process.
            e.Handled = true;
        }

        private void ct_bu_close_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private void ct_bu_ok_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
    }
}
