/*
 * Holds the settings for a chart's horizontal axis: time-span mode and offsets, colors, titles and
 * units, the maximum value, and the auto-fitting and auto-rolling options. The three title and
 * unit strings share one title_changed event, and title_color has its own title_color_changed
 * event. Each of these setters stores the value and then raises its event at once, even when the
 * value is unchanged. The other properties are plain auto-properties with no notification, so a
 * listener learns nothing when they change.
 */
using System;
using System.Windows.Media;

namespace prinoRo._0200_user_controls
{
    public class chart_x_axis
    {
        public event title_changed_handler title_changed;
        public delegate void title_changed_handler();
        public bool is_time_span { get; set; }
        public TimeSpan time_span { get; set; }
        public TimeSpan time_span_offset { get; set; }
        public Color axis_color { get; set; }
        private Color _title_color;
        public Color title_color
        {
            get
            {
                return _title_color;
            }
            set
            {
                _title_color = value;
                // Raised right after the field is written, so handlers that read title_color see
                // the new value.
                title_color_changed.Invoke();
            }
        }

        private string _title_count_mode;
        public string title_count_mode
        {
            get
            {
                return _title_count_mode;
            }
            set
            {
                _title_count_mode = value;
                // The count-mode title, unit and time-mode title all raise the same title_changed
                // event, so one handler has to rebuild the whole axis title from the three
                // strings.
                title_changed.Invoke();
            }
        }

        private string _unit_count_mode;
        public string unit_count_mode
        {
            get
            {
                return _unit_count_mode;
            }
            set
            {
                _unit_count_mode = value;
                title_changed.Invoke();
            }
        }

        private string _title_time_mode;
        public string title_time_mode
        {
            get
            {
                return _title_time_mode;
            }
            set
            {
                _title_time_mode = value;
                title_changed.Invoke();
            }
        }

        public event title_color_changed_handler title_color_changed;
        public delegate void title_color_changed_handler();
        public double max_value { get; set; }
        public bool auto_fitting { get; set; }
        public double auto_fitting_forerun { get; set; }
        public bool auto_rolling { get; set; }
        public int auto_rolling_count { get; set; }
        /// <summary>
        /// Defaults for a new axis: auto-fitting is on with a forerun of 15, auto-rolling is off
        /// with a count of 120, and max_value is 200.
        /// </summary>
        public chart_x_axis()
        {
            max_value = 200;
            auto_rolling = false;
            auto_rolling_count = 120;
            auto_fitting = true;
            auto_fitting_forerun = 15;
        }
    }
}
