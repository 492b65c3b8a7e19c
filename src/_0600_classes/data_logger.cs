/*
 * Writes one CSV file per recording. The constructor names the file after the current time, to the
 * second, and writes an optional comment line and a header; write then appends one row per round
 * of readings. Header and rows build the same columns per sensor, three or five depending on the
 * connect board, so the sensor list and its order must stay the same between calls.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace prinoRo._0600_classes
{
    /// <summary>
    /// Writes the readings into a CSV file; each call appends and closes the file, so nothing is
    /// left open when recording stops.
    /// </summary>
    class data_logger
    {
        public string file_name { set; get; }
        private string seperator;

        public data_logger(string folder, string seperator, string comment, List<evo_sensor> sensors)
        {
            this.seperator = seperator;
            // The name is the creation time to the second, so sorting the names sorts the
            // recordings by start time.
            file_name = Path.Combine(folder, DateTime.Now.ToString("yyyy-MM-dd_HH-mm-ss") + ".csv");

            List<string> header = new List<string> { "date time" };
            foreach (evo_sensor sensor in sensors)
            {
                header.Add(sensor.serial_no + " " + sensor.get_gas_name() + " [" + sensor.gas_unit + "]");
                header.Add(sensor.serial_no + " temperature [" + sensor.temperature_unit + "]");
                header.Add(sensor.serial_no + " state");
                if (sensor.connect_board_available)
                {
                    header.Add(sensor.serial_no + " connect [" + sensor.gas_unit + "]");
                    header.Add(sensor.serial_no + " pressure");
                }
            }
            string text = string.Join(seperator, header) + Environment.NewLine;
            // A non-empty comment goes above the header as a line of its own.
            if (comment != "")
            {
                text = comment + Environment.NewLine + text;
            }
            // UTF-8 with its byte order mark, so that spreadsheets read the degree sign.
            File.AppendAllText(file_name, text, Encoding.UTF8);
        }

        /// <summary>
        /// A sensor whose last reading failed gets empty cells.
        /// </summary>
        public void write(DateTime time, List<evo_sensor> sensors)
        {
            // The row time has whole seconds only.
            List<string> row = new List<string> { time.ToString("yyyy-MM-dd HH:mm:ss") };
            foreach (evo_sensor sensor in sensors)
            {
                // Numbers use the invariant culture, so the decimal mark is a point whatever the
                // system's culture. The concentration keeps the sensor's decimal places and the
                // temperature keeps one.
                string decimals = "F" + sensor.gas_decimal_place_count;
                List<string> cells = new List<string>
                {
                    sensor.get_gas_concentration_value().ToString(decimals, CultureInfo.InvariantCulture),
                    sensor.get_temperature_value().ToString("F1", CultureInfo.InvariantCulture),
                    sensor.state.state_native.ToString(CultureInfo.InvariantCulture)
                };
                if (sensor.connect_board_available)
                {
                    cells.Add(sensor.get_connect_gas_concentration_value().ToString(decimals, CultureInfo.InvariantCulture));
                    cells.Add(sensor.get_connect_pressure_value().ToString(CultureInfo.InvariantCulture));
                }
                // A failed read keeps its cells but empties them, so later sensors stay in their
                // columns; the five cells of a sensor with a connect board become five empty ones.
                if (sensor.state.com_return_value != 0)
                {
                    cells = cells.ConvertAll(cell => "");
                }
                row.AddRange(cells);
            }
            File.AppendAllText(file_name, string.Join(seperator, row) + Environment.NewLine, Encoding.UTF8);
        }
    }
}
