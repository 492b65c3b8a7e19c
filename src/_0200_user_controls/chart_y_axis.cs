/*
 * Holds the settings for a chart's vertical axis: color, title, unit, value range and whether
 * auto-fitting is on. Setting title or unit raises the shared title_changed event, and setting
 * title_color raises title_color_changed, each right after the new value is stored. The range and
 * auto_fitting are plain properties with no notification. The constructor starts with a fixed 0 to
 * 2000 range and auto-fitting off.
 */
using System.Windows.Media;

namespace prinoRo._0200_user_controls
{
    public class chart_y_axis
    {
        public event title_changed_handler title_changed;
        public delegate void title_changed_handler();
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
                title_color_changed.Invoke();
            }
        }
        public event title_color_changed_handler title_color_changed;
        public delegate void title_color_changed_handler();

        private string _title;
        public string title
        {
            get
            {
                return _title;
            }
            set
            {
                _title = value;
                // Both title and unit raise this event, so a handler should read both properties
                // to build the label.
                title_changed.Invoke();
            }
        }

        private string _unit;
        public string unit
        {
            get
            {
                return _unit;
            }
            set
            {
                _unit = value;
                title_changed.Invoke();
            }
        }
        public double max_value { get; set; }
        public double min_value { get; set; }
        public bool auto_fitting { get; set; }
        public chart_y_axis()
        {
            // The defaults give a fixed range with auto-fitting off, so the range holds until a
            // caller changes it.
            min_value = 0;
            max_value = 2000;
            auto_fitting = false;
        }
    }
}
