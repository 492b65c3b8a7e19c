/*
 * Lays out a monitor screen with a side menu of sensor entries next to a chart area, and passes
 * its axis-button clicks out as its own events. The menu is either collapsed or expanded, and the
 * state is read from which of the two menu buttons is visible. The menu width and the chart's left
 * margin follow from that state and from whether the menu's scroll viewer shows a vertical
 * scrollbar. Expanding or collapsing also updates every menu_element child so its extension panel
 * and width match.
 */
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace prinoRo._0200_user_controls
{
    /// <summary>
    /// Interaction logic for monitor_view_big.xaml
    /// </summary>
    public partial class monitor_view_big : UserControl
    {
        public delegate void button_y_expand_clicked_handler();
        public event button_y_expand_clicked_handler button_y_expand_clicked;
        public delegate void button_y_shrink_clicked_handler();
        public event button_y_shrink_clicked_handler button_y_shrink_clicked;
        public delegate void button_x_expand_clicked_handler();
        public event button_x_expand_clicked_handler button_x_expand_clicked;
        public delegate void button_x_timespan_clicked_handler();
        public event button_x_timespan_clicked_handler button_x_timespan_clicked;

        public monitor_view_big()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Reruns the layout when the menu's size changes, since a scrollbar can appear or vanish
        /// as entries are added; the expanded and scrollbar cases mirror the two button handlers.
        /// </summary>
        private void ct_sv_modules_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            if (this.ct_bu_menu_shrink.Visibility == Visibility.Visible)
            {
                if (this.ct_sv_modules.ComputedVerticalScrollBarVisibility == Visibility.Visible)
                {
                    // The widths add 20 when a vertical scrollbar is shown, and the chart margin
                    // is the menu width plus 5; for example, expanded with a scrollbar gives a
                    // width of 440 and a margin of 445.
                    this.ct_grid_chart.Margin = new Thickness(445, 0, 0, 0);
                    this.ct_bo_sensor_menu.Width = 440;
                }
                else
                {
                    this.ct_grid_chart.Margin = new Thickness(425, 0, 0, 0);
                    this.ct_bo_sensor_menu.Width = 420;
                }
            }
            else
            {
                if (this.ct_sv_modules.ComputedVerticalScrollBarVisibility == Visibility.Visible)
                {
                    this.ct_grid_chart.Margin = new Thickness(245, 0, 0, 0);
                    this.ct_bo_sensor_menu.Width = 240;
                }
                else
                {
                    this.ct_grid_chart.Margin = new Thickness(225, 0, 0, 0);
                    this.ct_bo_sensor_menu.Width = 220;
                }
            }
        }

        private void Ct_bu_y_expand_WasClicked()
        {
            // Only forwards the click; the outer code that handles these four events decides what
            // changes on the chart.
            this.button_y_expand_clicked();
        }

        private void Ct_bu_y_shrink_WasClicked()
        {
            this.button_y_shrink_clicked();
        }

        private void Ct_bu_x_expand_WasClicked()
        {
            this.button_x_expand_clicked();
        }

        private void Ct_bu_x_timespan_WasClicked()
        {
            this.button_x_timespan_clicked();
        }

        private void Ct_bu_menu_expand_WasClicked()
        {
            // The shrink button being visible is what marks the menu as expanded, and the
            // SizeChanged handler reads it later, so these two visibility lines must stay
            // consistent.
            this.ct_bu_menu_expand.Visibility = Visibility.Hidden;
            this.ct_bu_menu_shrink.Visibility = Visibility.Visible;
            if (this.ct_sv_modules.ComputedVerticalScrollBarVisibility == Visibility.Visible)
            {
                this.ct_grid_chart.Margin = new Thickness(445, 0, 0, 0);
                this.ct_bo_sensor_menu.Width = 440;
            }
            else
            {
                this.ct_grid_chart.Margin = new Thickness(425, 0, 0, 0);
                this.ct_bo_sensor_menu.Width = 420;
            }
            // ToArray takes a snapshot of the menu_element children before the loop changes them;
            // children of other types are skipped.
            foreach (var sensorsPanel in ct_sp_modules.Children.OfType<menu_element>().ToArray())
            {
                sensorsPanel.ct_sp_extension.Visibility = Visibility.Visible;
                // The extension panel and the width are set together, because IsExpanded only
                // resizes the border.
                sensorsPanel.IsExpanded = true;
            }
        }

        private void Ct_bu_menu_shrink_WasClicked()
        {
            this.ct_bu_menu_expand.Visibility = Visibility.Visible;
            this.ct_bu_menu_shrink.Visibility = Visibility.Hidden;

            if (this.ct_sv_modules.ComputedVerticalScrollBarVisibility == Visibility.Visible)
            {
                this.ct_grid_chart.Margin = new Thickness(245, 0, 0, 0);
                this.ct_bo_sensor_menu.Width = 240;
            }
            else
            {
                this.ct_grid_chart.Margin = new Thickness(225, 0, 0, 0);
                this.ct_bo_sensor_menu.Width = 220;
            }
            // This mirrors the expand handler: the narrow widths are 220 without a scrollbar and
            // 240 with one, and each entry hides its extension and goes back to the narrow width.
            foreach (var sensorsPanel in ct_sp_modules.Children.OfType<menu_element>().ToArray())
            {
                sensorsPanel.ct_sp_extension.Visibility = Visibility.Hidden;
                sensorsPanel.IsExpanded = false;
            }
        }
    }
}
