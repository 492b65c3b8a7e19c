/*
 * The sensor-selection page re-raises its refresh button's Click as refresh_button_clicked. It
 * also adjusts the module list's margin to leave room for the vertical scrollbar.
 */
using System.Windows;
using System.Windows.Controls;

namespace prinoRo._0200_user_controls
{
    /// <summary>
    /// Interaktionslogik für uc_wiz_sensor_selection.xaml
    /// </summary>
    public partial class uc_wiz_sensor_selection : UserControl
    {
        public delegate void refresh_request_handler();
        public event refresh_request_handler refresh_button_clicked;

        public uc_wiz_sensor_selection()
        {
            InitializeComponent();
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            refresh_button_clicked();
        }

        private void ct_sv_modules_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // Re-checked on each size change of the scroll viewer. While the vertical scrollbar is
            // visible, a 10-unit right margin keeps the module panel from sitting under it.
            if (ct_sv_modules.ComputedVerticalScrollBarVisibility == Visibility.Visible)
            {
                ct_sp_modules.Margin = new Thickness(0, 0, 10, 0);
            }
            else
            {
                ct_sp_modules.Margin = new Thickness(0, 0, 0, 0);
            }
        }
    }
}
