/*
 * The data-logging page of the wizard. It re-raises four chart-button handlers as its own public
 * events and opens links with the operating system. It also blinks a recording LED from a
 * background thread started in the constructor. That thread polls every 20 ms. While recording is
 * true, it toggles the LED fill every 500 ms; otherwise it holds the idle fill. Every fill change
 * goes through Application.Current.Dispatcher.Invoke because the ellipse belongs to the UI thread.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Navigation;

namespace prinoRo._0200_user_controls
{
    /// <summary>
    /// Interaktionslogik für uc_wiz_data_logging.xaml
    /// </summary>
    public partial class uc_wiz_data_logging : UserControl
    {
        public delegate void button_y_expand_clicked_handler();
        public event button_y_expand_clicked_handler button_y_expand_clicked;

        public delegate void button_y_shrink_clicked_handler();
        public event button_y_shrink_clicked_handler button_y_shrink_clicked;

        public delegate void button_x_expand_clicked_handler();
        public event button_x_expand_clicked_handler button_x_expand_clicked;

        public delegate void button_x_timespan_clicked_handler();
        public event button_x_timespan_clicked_handler button_x_timespan_clicked;

        /// <summary>
        /// Half-period of the blink: a full two-color cycle takes 1 s.
        /// </summary>
        private TimeSpan led_blink_interval = new TimeSpan(0, 0, 0, 0, 500);
        /// <summary>
        /// Time of the next scheduled toggle. It is re-anchored to Now on every idle pass.
        /// </summary>
        private DateTime led_next_blink;
        /// <summary>
        /// Public field set by the owner and polled by the blink thread. Setting it true starts
        /// blinking within one 20 ms poll.
        /// </summary>
        public bool recording = false;
        private bool led_state = false; // true: On, false: Off

        private System.Threading.Thread blink_thread;

        public uc_wiz_data_logging()
        {
            InitializeComponent();

            led_next_blink = DateTime.Now;
            blink_thread = new System.Threading.Thread(led_blink);
            // A background thread does not keep the process alive, so the endless loop ends when
            // the application exits.
            blink_thread.IsBackground = true;
            blink_thread.Start();
        }

        private void led_blink()
        {
            while (true)
            {
                if (recording)
                {
                    // Example: recording starts at t0. led_next_blink was last set near t0, so the
                    // first toggle happens at once, then at about t0+500 ms and t0+1000 ms. Each
                    // toggle can be up to one 20 ms poll late.
                    if (DateTime.Now >= led_next_blink)
                    {
                        // led_state is flipped after painting. When it is false, the first toggle
                        // paints the same fill used while idle, and the other fill appears 500 ms
                        // later.
                        if (led_state)
                        {
                            Application.Current.Dispatcher.Invoke(new Action(() => { ct_el_record_led.Fill = (SolidColorBrush)(new BrushConverter().ConvertFrom("#FFFF0000")); }));
                            led_state = false;
                        }
                        else
                        {
                            Application.Current.Dispatcher.Invoke(new Action(() => { ct_el_record_led.Fill = (SolidColorBrush)(new BrushConverter().ConvertFrom("#FF626262")); }));
                            led_state = true;
                        }
                        // Advancing by the interval, rather than resetting to Now, keeps the
                        // polling delay from adding up into drift.
                        led_next_blink += led_blink_interval;
                    }
                }
                else
                {
                    // While idle, this repaints every 20 ms and re-anchors the schedule, so the
                    // next recording starts blinking immediately. led_state is not reset here.
                    Application.Current.Dispatcher.Invoke(new Action(() => { ct_el_record_led.Fill = (SolidColorBrush)(new BrushConverter().ConvertFrom("#FF626262")); }));
                    led_next_blink = DateTime.Now;
                }
                System.Threading.Thread.Sleep(20);
            }
        }
        private void Ct_chart_big_button_x_expand_clicked()
        {
            // Each of the four relays forwards a click from the chart with no arguments.
            button_x_expand_clicked();
        }

        private void Ct_chart_big_button_x_timespan_clicked()
        {
            button_x_timespan_clicked();
        }

        private void Ct_chart_big_button_y_expand_clicked()
        {
            button_y_expand_clicked();
        }

        private void Ct_chart_big_button_y_shrink_clicked()
        {
            button_y_shrink_clicked();
        }

        private void Hyperlink_RequestNavigate(object sender, RequestNavigateEventArgs e)
        {
            // Hands the link's absolute URI to the operating system to open. Marking the event
            // handled stops the control from navigating itself.
            System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo(e.Uri.AbsoluteUri));
            e.Handled = true;
        }

        private void Ct_hl_filename_hyperlink_Click(object sender, RoutedEventArgs e)
        {
            // Opens whatever NavigateUri the filename link currently holds, so the owner must set
            // that URI first.
            System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo(ct_hl_filename_hyperlink.NavigateUri.AbsoluteUri));
            e.Handled = true;
        }
    }
}
