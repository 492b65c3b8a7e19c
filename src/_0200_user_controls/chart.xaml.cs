/*
 * Draws one line series on a canvas, with the x-axis showing sample numbers or seconds since the
 * first sample. draw stores the timestamp and value lists and redraws, and a size change redraws
 * from the stored lists too. Every redraw clears the canvas and rebuilds the axes, four end labels
 * and the polyline. The visible x range comes from chart_x_axis: either a rolling window that
 * follows the newest sample, or a fixed range that auto fitting may widen and store back into the
 * axis. The y range is the axis range or, when auto fitting, the span of the points in view.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;

namespace prinoRo._0200_user_controls
{
    /// <summary>
    /// Draws one series against the sample number or against the time since the first sample.
    /// </summary>
    public partial class chart : UserControl
    {
        /// <summary>
        /// Callers set titles, ranges and modes on these axes directly. Titles and title colors
        /// reach the canvas through events; every other change shows only on the next redraw.
        /// </summary>
        public chart_x_axis x_axis;
        public chart_y_axis y_axis;
        /// <summary>
        /// The last lists passed to draw, held by reference so a resize can redraw them, including
        /// entries the caller has appended since.
        /// </summary>
        private List<DateTime> v_date_time = new List<DateTime>();
        private List<double> v_values = new List<double>();

        public chart()
        {
            InitializeComponent();

            x_axis = new chart_x_axis();
            y_axis = new chart_y_axis();
            // The axes raise these events without a null check, so they are subscribed before
            // anything is set.
            x_axis.title_changed += show_titles;
            x_axis.title_color_changed += show_title_colors;
            y_axis.title_changed += show_titles;
            y_axis.title_color_changed += show_title_colors;
            // Color's default is transparent.
            x_axis.axis_color = Colors.Black;
            x_axis.title_color = Colors.Black;
            y_axis.axis_color = Colors.Black;
            y_axis.title_color = Colors.Black;
        }

        /// <summary>
        /// date_time holds one time per raw sample; values is the raw list or a coarser level of
        /// it, spread evenly over the samples.
        /// </summary>
        public void draw(List<DateTime> date_time, List<double> values)
        {
            v_date_time = date_time;
            v_values = values;
            redraw();
        }

        private void ct_ca_plot_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            redraw();
        }

        private void show_titles()
        {
            // The x title follows the mode: the time-mode title as it stands, or the count-mode
            // title with its unit in brackets, for example "Datasets [n]".
            if (x_axis.is_time_span)
            {
                ct_tb_x_title.Text = x_axis.title_time_mode;
            }
            else
            {
                ct_tb_x_title.Text = x_axis.title_count_mode + " [" + x_axis.unit_count_mode + "]";
            }
            ct_tb_y_title.Text = y_axis.title + " [" + y_axis.unit + "]";
        }

        private void show_title_colors()
        {
            ct_tb_x_title.Foreground = new SolidColorBrush(x_axis.title_color);
            ct_tb_y_title.Foreground = new SolidColorBrush(y_axis.title_color);
        }

        /// <summary>
        /// The sample number in count mode, the seconds since the first sample in time mode.
        /// </summary>
        private double x_of(int sample)
        {
            if (x_axis.is_time_span)
            {
                // Sample 0 always maps to x 0, because in time mode the first timestamp is the
                // origin.
                return (v_date_time[sample] - v_date_time[0]).TotalSeconds;
            }
            return sample;
        }

        private string x_text(double x)
        {
            if (x_axis.is_time_span)
            {
                // Seconds are rounded to whole seconds, so 75.4 becomes 00:01:15; count mode
                // prints the number without decimals.
                return TimeSpan.FromSeconds(Math.Round(x)).ToString();
            }
            return x.ToString("0");
        }

        private void redraw()
        {
            // is_time_span changes without an event.
            show_titles();
            // Everything is rebuilt, so nothing from the previous draw stays on the canvas.
            ct_ca_plot.Children.Clear();
            // The plot rectangle leaves 80 px on the left for the y labels, 25 px below for the x
            // labels, and small margins at the top and right. On a canvas too small for it,
            // nothing but the cleared canvas remains.
            double left = 80;
            double top = 10;
            double right = ct_ca_plot.ActualWidth - 20;
            double bottom = ct_ca_plot.ActualHeight - 25;
            if (right <= left || bottom <= top)
            {
                return;
            }

            List<Point> data = new List<Point>();
            double x_last = 0;
            if (v_date_time.Count > 0)
            {
                for (int i = 0; i < v_values.Count; i++)
                {
                    // Value i is placed at the last sample of its share of the timestamps. With 10
                    // timestamps and 5 values it lands on samples 1, 3, 5, 7 and 9; with equal
                    // counts the sample is i. The long cast keeps the product from overflowing
                    // int.
                    int sample = (int)((long)(i + 1) * v_date_time.Count / v_values.Count - 1);
                    data.Add(new Point(x_of(sample), v_values[i]));
                }
                // x_last is the x of the newest timestamp even when the value list is coarser, and
                // it stays 0 when there are no timestamps.
                x_last = x_of(v_date_time.Count - 1);
            }

            double x_min;
            double x_max;
            // forerun is the factor by which a fitted range is taken past the newest sample.
            double forerun = 1 + x_axis.auto_fitting_forerun / 100;
            if (x_axis.is_time_span)
            {
                if (x_axis.auto_rolling)
                {
                    // The window is time_span long and ends at the newest sample, but never starts
                    // before 0. With a 120 s span, 30 s of data shows 0 to 120 and 200 s shows 80
                    // to 200.
                    x_max = Math.Max(x_last, x_axis.time_span.TotalSeconds);
                    x_min = x_max - x_axis.time_span.TotalSeconds;
                }
                else
                {
                    // A fixed range grows only when the data passes its end, to x_last times
                    // forerun. The new span is written back into the axis, so it lasts for later
                    // redraws and for the rolling mode.
                    if (x_axis.auto_fitting && x_last > (x_axis.time_span_offset + x_axis.time_span).TotalSeconds)
                    {
                        x_axis.time_span = TimeSpan.FromSeconds(x_last * forerun) - x_axis.time_span_offset;
                    }
                    x_min = x_axis.time_span_offset.TotalSeconds;
                    x_max = x_min + x_axis.time_span.TotalSeconds;
                }
            }
            else
            {
                if (x_axis.auto_rolling)
                {
                    // Count mode rolls the same way over auto_rolling_count samples; with 100, the
                    // window is 0 to 99 until sample 99 and then follows the newest sample.
                    x_max = Math.Max(x_last, x_axis.auto_rolling_count - 1);
                    x_min = x_max - (x_axis.auto_rolling_count - 1);
                }
                else
                {
                    // As in time mode, the grown maximum is stored in the axis and is never
                    // lowered here.
                    if (x_axis.auto_fitting && x_last > x_axis.max_value)
                    {
                        x_axis.max_value = x_last * forerun;
                    }
                    x_min = 0;
                    x_max = x_axis.max_value;
                }
            }
            // Points outside the x range are dropped; points outside the y range are kept and cut
            // off by the clip below.
            List<Point> shown = data.FindAll(point => point.X >= x_min && point.X <= x_max);

            double y_min = y_axis.min_value;
            double y_max = y_axis.max_value;
            // Auto fitting uses only the points in view, and keeps the axis range when there are
            // none.
            if (y_axis.auto_fitting && shown.Count > 0)
            {
                y_min = shown.Min(point => point.Y);
                y_max = shown.Max(point => point.Y);
            }
            // A range of zero would put every point at infinity.
            if (x_max <= x_min)
            {
                x_max = x_min + 1;
            }
            if (y_max <= y_min)
            {
                y_max = y_min + 1;
            }

            ct_ca_plot.Children.Add(new Line { X1 = left, Y1 = bottom, X2 = right, Y2 = bottom, Stroke = new SolidColorBrush(x_axis.axis_color) });
            ct_ca_plot.Children.Add(new Line { X1 = left, Y1 = top, X2 = left, Y2 = bottom, Stroke = new SolidColorBrush(y_axis.axis_color) });
            add_label(x_text(x_min), left, bottom + 5, 100, TextAlignment.Left, x_axis.axis_color);
            add_label(x_text(x_max), right - 100, bottom + 5, 100, TextAlignment.Right, x_axis.axis_color);
            // The y labels sit in the left margin, right-aligned against the axis, at the bottom
            // and the top.
            add_label(y_min.ToString("G5"), 0, bottom - 8, left - 5, TextAlignment.Right, y_axis.axis_color);
            add_label(y_max.ToString("G5"), 0, top - 8, left - 5, TextAlignment.Right, y_axis.axis_color);

            Polyline series = new Polyline();
            series.Stroke = (SolidColorBrush)new BrushConverter().ConvertFrom("#006FB7");
            series.StrokeThickness = 1.5;
            // The clip keeps line parts that fall outside the y range, for example after the range
            // was shrunk, from drawing over the labels.
            series.Clip = new RectangleGeometry(new Rect(left, top, right - left, bottom - top));
            foreach (Point point in shown)
            {
                // x maps linearly from x_min..x_max onto left..right. y is flipped because canvas
                // y grows downward, so y_min lands on bottom and y_max on top.
                series.Points.Add(new Point(left + (point.X - x_min) / (x_max - x_min) * (right - left), bottom - (point.Y - y_min) / (y_max - y_min) * (bottom - top)));
            }
            ct_ca_plot.Children.Add(series);
        }

        private void add_label(string text, double x, double y, double width, TextAlignment alignment, Color color)
        {
            TextBlock label = new TextBlock();
            label.Text = text;
            label.Width = width;
            label.TextAlignment = alignment;
            label.Foreground = new SolidColorBrush(color);
            Canvas.SetLeft(label, x);
            Canvas.SetTop(label, y);
            ct_ca_plot.Children.Add(label);
        }
    }
}
