/*
 * Runs a four-page wizard: the user picks a serial port, picks sensors found on it, sets the log
 * folder, interval and separator, and then records. The port list and the last choices come from
 * Settings. The sensor search and the recording each run on a background thread that opens the
 * port itself and passes results back through Dispatcher.Invoke, so controls and monitor_data
 * lists are touched only on the window's thread. v_found_sensors, v_chosen_sensors and
 * v_shown_sensor are shared between the pages and the chart. The volatile v_logging flag is the
 * only signal that ends the logging thread, which then closes the port.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.IO.Ports;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using prinoRo._0100_windows;
using prinoRo._0200_user_controls;
using prinoRo._0600_classes;
using prinoRo.Properties;

namespace prinoRo
{
    /// <summary>
    /// A wizard of four pages: the serial port, the sensors, the log settings and the recording.
    /// </summary>
    public partial class MainWindow : Window
    {
        /// <summary>
        /// The page now shown, 0 to 3; show_page is the only place that sets it, and Back steps it
        /// down by one.
        /// </summary>
        private int v_page;
        /// <summary>
        /// Filled once in the constructor; a connection_element's index points into this array, so
        /// the list is not refreshed while the window is open.
        /// </summary>
        private string[] v_port_names;
        /// <summary>
        /// True once a search has run for the current port; choosing a port clears it, so the next
        /// visit to page 1 searches again.
        /// </summary>
        private bool v_searched = false;
        /// <summary>
        /// Result of the last search; each sensor_element.index points into it, and start_recording
        /// maps checked tiles back through those indexes.
        /// </summary>
        private List<evo_sensor> v_found_sensors = new List<evo_sensor>();
        /// <summary>
        /// The sensors of the current recording, in the order of the menu tiles on page 3;
        /// menu_element.index and show_sensor's index point into it.
        /// </summary>
        private List<evo_sensor> v_chosen_sensors = new List<evo_sensor>();
        /// <summary>
        /// The sensor drawn in the big chart; show_sensor sets it before show_values or draw read
        /// it.
        /// </summary>
        private evo_sensor v_shown_sensor;
        private DateTime v_start_time;
        /// <summary>
        /// Set on the window's thread and polled by the logging thread, hence volatile; clearing it
        /// ends the loop in log.
        /// </summary>
        private volatile bool v_logging = false;
        // in the order of ct_cobo_log_interval's items
        private TimeSpan[] v_log_intervals = { TimeSpan.FromMilliseconds(500), TimeSpan.FromSeconds(1), TimeSpan.FromSeconds(5), TimeSpan.FromSeconds(10), TimeSpan.FromMinutes(1), TimeSpan.FromMinutes(5) };

        public MainWindow()
        {
            InitializeComponent();

            // Each port gets one radio-like tile, and the tile matching the port saved last time
            // starts checked. If that port is gone, no tile is checked and page 0 asks for a
            // choice.
            v_port_names = SerialPort.GetPortNames();
            for (int i = 0; i < v_port_names.Length; i++)
            {
                connection_element element = new connection_element();
                element.index = i;
                element.ct_tb_0.Text = v_port_names[i];
                element.IsChecked = v_port_names[i] == Settings.Default.last_port_name;
                element.WasClicked += connection_element_clicked;
                ct_sp_connections.Children.Add(element);
            }
            // The last interval and separator are restored by index, so the combo items must keep
            // the order they had when they were saved.
            ct_uc_prepare_data_logging.ct_cobo_log_interval.SelectedIndex = Settings.Default.last_log_interval;
            ct_uc_prepare_data_logging.ct_cobo_seperator.SelectedIndex = Settings.Default.last_seperator;
            // The titles for both x-axis modes are set here, and the two-minute span is the window
            // that time mode uses when it rolls.
            chart chart = ct_uc_data_logging.ct_chart_big.ct_chart;
            chart.x_axis.title_count_mode = "Datasets";
            chart.x_axis.unit_count_mode = "n";
            chart.x_axis.title_time_mode = "Time [hh:mm:ss]";
            chart.x_axis.time_span = TimeSpan.FromMinutes(2);
            ct_uc_data_logging.ct_chart_big.ct_tb_connect_press_title.Text = "Pressure";
            show_page(0);
        }

        /// <summary>
        /// Collapsed rather than Hidden, so a page that is not shown also takes no space.
        /// </summary>
        private static Visibility visible_if(bool condition)
        {
            return condition ? Visibility.Visible : Visibility.Collapsed;
        }

        /// <summary>
        /// mode is passed through to message_box; the wizard passes 1 for notices and 2 for the
        /// Stop question, whose answer is compared with MessageBoxResult.Yes.
        /// </summary>
        private MessageBoxResult show_message(string title, string message, int mode)
        {
            message_box box = new message_box();
            box.Owner = this;
            return box.show_message_box(title, message, mode);
        }

        private void show_page(int page)
        {
            // Every page change goes through here, so the Back, Next and Stop buttons always match
            // the page and the recording state.
            v_page = page;
            ct_sv_connections.Visibility = visible_if(page == 0);
            ct_uc_sensor_selection.Visibility = visible_if(page == 1);
            ct_uc_prepare_data_logging.Visibility = visible_if(page == 2);
            ct_uc_data_logging.Visibility = visible_if(page == 3);
            // Back stays hidden on page 3 while recording, so the user cannot leave a running log;
            // after Stop it appears again and leads to page 2.
            ct_bu_back.Visibility = visible_if(page > 0 && !ct_uc_data_logging.recording);
            ct_bu_next.Visibility = visible_if(page < 3);
            ct_bu_next.Content = page == 2 ? "Start" : "Next";
            ct_bu_stop.Visibility = visible_if(page == 3 && ct_uc_data_logging.recording);
            // The search runs only on the first visit after a port choice; going back and forward
            // again keeps the earlier result and the sensors checked in it.
            if (page == 1 && !v_searched)
            {
                search_modules();
            }
        }

        private void ct_bu_back_Click(object sender, RoutedEventArgs e)
        {
            show_page(v_page - 1);
        }

        private void ct_bu_next_Click(object sender, RoutedEventArgs e)
        {
            // Each page is checked before it is left. Page 2 moves on only through
            // start_recording, which switches to page 3 only when the folder and the port are
            // usable.
            if (v_page == 0)
            {
                if (!ct_sp_connections.Children.OfType<connection_element>().Any(element => element.IsChecked))
                {
                    show_message("Connection", "Please choose a serial port.", 1);
                    return;
                }
                show_page(1);
            }
            else if (v_page == 1)
            {
                if (!ct_uc_sensor_selection.ct_sp_modules.Children.OfType<sensor_element>().Any(element => element.IsChecked))
                {
                    show_message("Sensors", "Please choose at least one sensor.", 1);
                    return;
                }
                show_page(2);
            }
            else
            {
                start_recording();
            }
        }

        private void ct_bu_info_Click(object sender, RoutedEventArgs e)
        {
            app_info info = new app_info();
            info.Owner = this;
            info.ShowDialog();
        }

        /// <summary>
        /// index arrives boxed as object from the tile's event; checking one tile unchecks the
        /// rest, so at most one port is chosen.
        /// </summary>
        private void connection_element_clicked(object index)
        {
            foreach (connection_element element in ct_sp_connections.Children)
            {
                element.IsChecked = element.index == (int)index;
            }
            // The choice goes into Settings at once, where search_modules and start_recording read
            // it; it is written to disk by the Save in start_recording.
            Settings.Default.last_port_name = v_port_names[(int)index];
            v_searched = false;
        }

        /// <summary>
        /// Null when the port cannot be opened: it may be missing, in use or not a serial port.
        /// </summary>
        private static evo_modbus try_open(string port_name)
        {
            // Any exception from evo_modbus.open becomes null, so callers handle a failed open
            // with one check and show their own message.
            try
            {
                return evo_modbus.open(port_name);
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Fills the four info texts of a page 1 or page 3 tile. The full scale uses the sensor's
        /// decimal places, so a count of 2 and a full scale of 100 give "0 - 100.00" followed by
        /// the unit.
        /// </summary>
        private static void show_sensor_info(evo_sensor sensor, TextBlock device_type, TextBlock serial_no, TextBlock target_gas, TextBlock measuring_range)
        {
            device_type.Text = sensor.device_type_string_0 + " " + sensor.device_type_string_1;
            serial_no.Text = sensor.serial_no;
            target_gas.Text = sensor.get_gas_name();
            measuring_range.Text = "0 - " + sensor.get_gas_full_scale().ToString("F" + sensor.gas_decimal_place_count) + " " + sensor.gas_unit;
        }

        private static string concentration_text(evo_sensor sensor)
        {
            return sensor.get_gas_concentration_value().ToString("F" + sensor.gas_decimal_place_count) + " " + sensor.gas_unit;
        }

        private static string temperature_text(evo_sensor sensor)
        {
            return sensor.get_temperature_value().ToString("F1") + " " + sensor.temperature_unit;
        }

        /// <summary>
        /// The first matching case wins, in the order no answer, error, alarm, warning, warm-up,
        /// OK, so a sensor in warm-up that also raises an alarm shows "Alarm".
        /// </summary>
        private static string state_text(state state)
        {
            // A non-zero return value means the last read failed, and the flags are then not
            // looked at.
            if (state.com_return_value != 0)
            {
                return "No answer";
            }
            if (state.state_02_sys_err)
            {
                return "Error";
            }
            if (state.state_03_alarm_flag)
            {
                return "Alarm";
            }
            if (state.state_04_warn_flag)
            {
                return "Warning";
            }
            if (state.state_01_warmup_flag)
            {
                return "Warm-up";
            }
            return "OK";
        }

        private void ct_uc_sensor_selection_refresh_button_clicked()
        {
            search_modules();
        }

        /// <summary>
        /// Asks every slave id, which takes a while, so it runs on its own thread.
        /// </summary>
        private void search_modules()
        {
            // v_searched is set before the thread starts, so show_page does not start a second
            // search while this one runs.
            v_searched = true;
            // The port name is read here on the window's thread and captured, so a change of
            // Settings during the search does not affect it.
            string port_name = Settings.Default.last_port_name;
            ct_uc_sensor_selection.ct_sp_modules.Children.Clear();
            ct_uc_sensor_selection.ct_sp_no_module_found.Visibility = Visibility.Collapsed;
            ct_uc_sensor_selection.ct_sp_search_for_modules.Visibility = Visibility.Visible;
            ct_uc_sensor_selection.ct_tb_connections.Text = "Searching for modules on " + port_name + " ...";
            // The toolbar stays disabled until show_modules enables it again.
            ct_uc_sensor_selection.ct_sp_toolbar.IsEnabled = false;
            Thread search_thread = new Thread(() =>
            {
                // sensors stays null when the port cannot be opened, which lets show_modules tell
                // that case apart from an empty search result.
                List<evo_sensor> sensors = null;
                evo_modbus modbus = try_open(port_name);
                if (modbus != null)
                {
                    sensors = modbus.search_modules();
                    // The port is closed before the result is shown, so start_recording can open
                    // it later.
                    modbus.close();
                }
                Dispatcher.Invoke(new Action(() => show_modules(port_name, sensors)));
            });
            // A background thread does not keep the process alive when the window closes during a
            // search.
            search_thread.IsBackground = true;
            search_thread.Start();
        }

        private void show_modules(string port_name, List<evo_sensor> sensors)
        {
            ct_uc_sensor_selection.ct_sp_search_for_modules.Visibility = Visibility.Collapsed;
            ct_uc_sensor_selection.ct_sp_toolbar.IsEnabled = true;
            // A null list shows the message and is then treated as no sensors found.
            if (sensors == null)
            {
                show_message("Connection", "The serial port " + port_name + " cannot be opened.", 1);
                sensors = new List<evo_sensor>();
            }
            v_found_sensors = sensors;
            ct_uc_sensor_selection.ct_sp_no_module_found.Visibility = visible_if(sensors.Count == 0);
            for (int i = 0; i < sensors.Count; i++)
            {
                sensor_element element = new sensor_element();
                // index is the position in v_found_sensors that start_recording uses for a checked
                // tile.
                element.index = i;
                show_sensor_info(sensors[i], element.ct_tb_device_type, element.ct_tb_serial_no, element.ct_tb_target_gas, element.ct_tb_measuring_range);
                // The tile checks itself; the chosen ones are read on Start.
                element.WasClicked += index => { };
                ct_uc_sensor_selection.ct_sp_modules.Children.Add(element);
            }
        }

        private void ct_uc_prepare_data_logging_browse_button_clicked()
        {
            // The WinForms folder dialog opens at the folder typed in the box, and only an OK
            // overwrites that text.
            using (System.Windows.Forms.FolderBrowserDialog dialog = new System.Windows.Forms.FolderBrowserDialog())
            {
                dialog.SelectedPath = ct_uc_prepare_data_logging.ct_tb_folder.Text;
                if (dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    ct_uc_prepare_data_logging.ct_tb_folder.Text = dialog.SelectedPath;
                }
            }
        }

        private void start_recording()
        {
            uc_wiz_prepare_data_logging prepare = ct_uc_prepare_data_logging;
            // The folder is checked first, then the port, and nothing is changed until both pass,
            // so a failed Start leaves page 2 as it was.
            if (!Directory.Exists(prepare.ct_tb_folder.Text))
            {
                show_message("Data logging", "Please choose an existing folder for the log file.", 1);
                return;
            }
            // The port cannot be opened again until the last run's logging thread has closed it.
            evo_modbus modbus = try_open(Settings.Default.last_port_name);
            if (modbus == null)
            {
                show_message("Connection", "The serial port " + Settings.Default.last_port_name + " cannot be opened.", 1);
                return;
            }
            // The settings, including the port chosen on page 0, are saved only after the port has
            // opened.
            Settings.Default.last_log_interval = prepare.ct_cobo_log_interval.SelectedIndex;
            Settings.Default.last_seperator = prepare.ct_cobo_seperator.SelectedIndex;
            Settings.Default.Save();

            // The chosen sensors are taken in tile order, through each checked tile's index into
            // v_found_sensors.
            v_chosen_sensors = ct_uc_sensor_selection.ct_sp_modules.Children.OfType<sensor_element>().Where(element => element.IsChecked).Select(element => v_found_sensors[element.index]).ToList();
            // The separator is the text of the selected combo item, written as is between cells.
            string seperator = ((ComboBoxItem)prepare.ct_cobo_seperator.SelectedItem).Content.ToString();
            // Creating the logger already writes the comment and header lines to the new file.
            data_logger logger = new data_logger(prepare.ct_tb_folder.Text, seperator, prepare.ct_tb_user_comment.Text, v_chosen_sensors);

            monitor_view_big monitor = ct_uc_data_logging.ct_chart_big;
            monitor.ct_sp_modules.Children.Clear();
            for (int i = 0; i < v_chosen_sensors.Count; i++)
            {
                // Each sensor gets a new monitor_data, so each run's chart starts empty while the
                // sensor objects from the search are reused.
                v_chosen_sensors[i].monitor_data = new monitor_data();
                menu_element element = new menu_element();
                element.index = i;
                show_sensor_info(v_chosen_sensors[i], element.ct_tb_device_type, element.ct_tb_serial_no, element.ct_tb_target_gas, element.ct_tb_measuring_range);
                element.WasClicked += menu_element_clicked;
                monitor.ct_sp_modules.Children.Add(element);
            }
            ((menu_element)monitor.ct_sp_modules.Children[0]).IsChecked = true;
            // Page 1 lets Next through only with a sensor checked, so tile 0 exists. Checking it
            // and calling show_sensor(0) sets v_shown_sensor before the first reading arrives.
            show_sensor(0);

            // The start time is taken before the thread starts, so every reading time is later and
            // the elapsed time shown is never negative.
            v_start_time = DateTime.Now;
            ct_uc_data_logging.ct_tb_start_time.Text = v_start_time.ToString();
            ct_uc_data_logging.ct_tb_dataset_cnt.Text = "0";
            ct_uc_data_logging.ct_tb_time_span.Text = "";
            // The link points at the full path, so it still works when the folder was typed as a
            // relative path.
            ct_uc_data_logging.ct_hl_filename_hyperlink.NavigateUri = new Uri(Path.GetFullPath(logger.file_name));
            ct_uc_data_logging.ct_hl_filename_hyperlink.Inlines.Clear();
            ct_uc_data_logging.ct_hl_filename_hyperlink.Inlines.Add(logger.file_name);
            ct_uc_data_logging.ct_re_recording_stopped_led.Visibility = Visibility.Collapsed;
            ct_uc_data_logging.ct_tb_recording_state.Text = "Recording";
            // recording is set before show_page(3), which reads it to hide Back and show Stop.
            ct_uc_data_logging.recording = true;
            show_page(3);

            // SelectedIndex picks from v_log_intervals, whose order follows the combo items; index
            // 1 gives one second.
            TimeSpan interval = v_log_intervals[prepare.ct_cobo_log_interval.SelectedIndex];
            // The thread gets its own reference to this run's list, so a later Start that replaces
            // v_chosen_sensors does not change which sensors this thread reads.
            List<evo_sensor> sensors = v_chosen_sensors;
            // The flag is set before the thread starts; otherwise the loop could end at once.
            v_logging = true;
            Thread logging_thread = new Thread(() => log(modbus, logger, sensors, interval));
            logging_thread.IsBackground = true;
            logging_thread.Start();
        }

        /// <summary>
        /// Polls every 20 ms like the page's blink thread; the port is closed here, after the
        /// last read, so that stopping never cuts one off.
        /// </summary>
        private void log(evo_modbus modbus, data_logger logger, List<evo_sensor> sensors, TimeSpan interval)
        {
            // next_time starts at now, so the first reading is taken at once.
            DateTime next_time = DateTime.Now;
            while (v_logging)
            {
                if (DateTime.Now >= next_time)
                {
                    DateTime time = DateTime.Now;
                    // next_time moves by whole intervals from the start, not from the end of the
                    // read, so rows keep a fixed rhythm. With 1 s, reads are due at 0, 1 and 2 s
                    // even when a read takes 300 ms, and a read that overruns is followed at once
                    // by the next one due.
                    next_time += interval;
                    foreach (evo_sensor sensor in sensors)
                    {
                        // All sensors are read in turn before the row is written, so one row holds
                        // one round of readings under one time.
                        modbus.read_sensor(sensor);
                    }
                    logger.write(time, sensors);
                    // Invoke blocks until the window has shown the reading, so the sensors are not
                    // read again while show_reading copies their values.
                    Dispatcher.Invoke(new Action(() => show_reading(time)));
                }
                // The 20 ms sleep limits how late a due reading starts and how long a stop takes
                // to be noticed, apart from a read already in progress.
                Thread.Sleep(20);
            }
            modbus.close();
        }

        /// <summary>
        /// Runs on the window's thread, so the chart never reads monitor_data while it grows.
        /// </summary>
        private void show_reading(DateTime time)
        {
            // One entry is appended to every series of every sensor, so all lists of a
            // monitor_data stay the same length and match date_time index by index.
            monitor_view_big monitor = ct_uc_data_logging.ct_chart_big;
            for (int i = 0; i < v_chosen_sensors.Count; i++)
            {
                evo_sensor sensor = v_chosen_sensors[i];
                monitor_data data = sensor.monitor_data;
                data.date_time.Add(time);
                data.add_sensor_conc(sensor.get_gas_concentration_value());
                data.sensor_temp.Add(sensor.get_temperature_value());
                data.connect_conc.Add(sensor.get_connect_gas_concentration_value());
                data.connect_press.Add(sensor.get_connect_pressure_value());
                // a state object of its own for each entry, so that the history keeps its states
                state entry = new state();
                // Only state_native and com_return_value are copied into the new entry.
                entry.state_native = sensor.state.state_native;
                entry.com_return_value = sensor.state.com_return_value;
                data.state.Add(entry);

                menu_element element = (menu_element)monitor.ct_sp_modules.Children[i];
                element.ct_tb_conc.Text = concentration_text(sensor);
                element.ct_tb_temp.Text = temperature_text(sensor);
                element.ct_tb_state.Text = state_text(sensor.state);
                // The pressure text stays empty for a sensor without a connect board.
                element.ct_tb_press.Text = sensor.connect_board_available ? "Pressure: " + sensor.get_connect_pressure_value() : "";
            }
            // Every chosen sensor gains one entry per reading, so sensor 0's count is the number
            // of datasets.
            ct_uc_data_logging.ct_tb_dataset_cnt.Text = v_chosen_sensors[0].monitor_data.date_time.Count.ToString();
            // The elapsed time is cut to whole seconds, so 75.8 s shows as 00:01:15.
            ct_uc_data_logging.ct_tb_time_span.Text = TimeSpan.FromSeconds(Math.Floor((time - v_start_time).TotalSeconds)).ToString();
            // show_values redraws only the sensor picked in the menu.
            show_values();
        }

        /// <summary>
        /// Like the port tiles, the menu tiles act as one choice: the clicked index is checked and
        /// all the others are unchecked.
        /// </summary>
        private void menu_element_clicked(object index)
        {
            foreach (menu_element element in ct_uc_data_logging.ct_chart_big.ct_sp_modules.Children)
            {
                element.IsChecked = element.index == (int)index;
            }
            show_sensor((int)index);
        }

        private void show_sensor(int index)
        {
            v_shown_sensor = v_chosen_sensors[index];
            monitor_view_big monitor = ct_uc_data_logging.ct_chart_big;
            monitor.ct_chart.y_axis.title = v_shown_sensor.get_gas_name();
            monitor.ct_chart.y_axis.unit = v_shown_sensor.gas_unit;
            // Switching sensors resets the y range to that sensor's full scale, which undoes any
            // expand or shrink.
            monitor.ct_chart.y_axis.max_value = v_shown_sensor.get_gas_full_scale();
            // A star width of 0 collapses the pressure column when the sensor has no connect
            // board; a width of 1 star shows it.
            monitor.ct_gcd_connect_press.Width = new GridLength(v_shown_sensor.connect_board_available ? 1 : 0, GridUnitType.Star);
            show_values();
        }

        private void show_values()
        {
            monitor_view_big monitor = ct_uc_data_logging.ct_chart_big;
            monitor.ct_tb_conc.Text = concentration_text(v_shown_sensor);
            monitor.ct_tb_temp.Text = temperature_text(v_shown_sensor);
            monitor.ct_tb_connect_press.Text = v_shown_sensor.get_connect_pressure_value().ToString();
            draw();
        }

        private void draw()
        {
            // The chart gets all timestamps and the list returned for 500, and chart.draw spreads
            // a shorter list evenly over the timestamps.
            ct_uc_data_logging.ct_chart_big.ct_chart.draw(v_shown_sensor.monitor_data.date_time, v_shown_sensor.monitor_data.get_sensor_conc_performance(500));
        }

        private void ct_bu_stop_Click(object sender, RoutedEventArgs e)
        {
            // Recording stops only on Yes; any other answer leaves it running.
            if (show_message("Data logging", "Stop recording?", 2) == MessageBoxResult.Yes)
            {
                stop_recording();
            }
        }

        private void stop_recording()
        {
            // Clearing the flag only asks the logging thread to stop. The thread finishes its
            // current round, closes the port and exits on its own, and nothing here waits for it.
            v_logging = false;
            ct_uc_data_logging.recording = false;
            ct_uc_data_logging.ct_re_recording_stopped_led.Visibility = Visibility.Visible;
            ct_uc_data_logging.ct_tb_recording_state.Text = "Stopped";
            // Calling show_page(3) again refreshes the buttons: now that recording is false, Stop
            // is hidden and Back is shown.
            show_page(3);
        }

        private void Window_Closing(object sender, CancelEventArgs e)
        {
            // Closing while recording clears the flag, so the logging thread ends its loop.
            if (ct_uc_data_logging.recording)
            {
                stop_recording();
            }
        }

        private void scale_y_axis(double factor)
        {
            chart chart = ct_uc_data_logging.ct_chart_big.ct_chart;
            // The factors 2 and 0.5 double or halve the top of the range, so 100 becomes 200 or
            // 50. The change lasts until show_sensor sets the full scale again.
            chart.y_axis.max_value *= factor;
            ct_uc_data_logging.ct_chart_big.ct_tb_y_option.Text = "max " + chart.y_axis.max_value;
            draw();
        }

        private void ct_uc_data_logging_button_y_expand_clicked()
        {
            scale_y_axis(2);
        }

        private void ct_uc_data_logging_button_y_shrink_clicked()
        {
            scale_y_axis(0.5);
        }

        private void ct_uc_data_logging_button_x_expand_clicked()
        {
            chart chart = ct_uc_data_logging.ct_chart_big.ct_chart;
            // Each click flips between a rolling window and the whole range. The label shares
            // ct_tb_x_option with the time toggle, so it shows whichever option was changed last.
            chart.x_axis.auto_rolling = !chart.x_axis.auto_rolling;
            ct_uc_data_logging.ct_chart_big.ct_tb_x_option.Text = chart.x_axis.auto_rolling ? "rolling" : "all";
            draw();
        }

        private void ct_uc_data_logging_button_x_timespan_clicked()
        {
            chart chart = ct_uc_data_logging.ct_chart_big.ct_chart;
            // Switching mode changes both the x values and the title; redraw picks up the new
            // title itself.
            chart.x_axis.is_time_span = !chart.x_axis.is_time_span;
            ct_uc_data_logging.ct_chart_big.ct_tb_x_option.Text = chart.x_axis.is_time_span ? "time" : "datasets";
            draw();
        }
    }
}
