/*
 * Checks the CSV output of data_logger end to end. Each test writes into a new temporary folder
 * and compares the file's lines with the exact text expected. two_sensors builds one sensor with a
 * connect board and one without, so the header and rows cover both the five-column and the
 * three-column layout.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using prinoRo._0600_classes;
using Xunit;

namespace prinoRo.Tests
{
    public class data_logger_tests
    {
        /// <summary>
        /// The raw values are set on the sensor directly, and the expected rows below state how
        /// they appear once evo_sensor converts them.
        /// </summary>
        private static List<evo_sensor> two_sensors()
        {
            evo_sensor flow = new evo_sensor();
            flow.serial_no = "11-1111-111";
            flow.firmware_version = "5.0";
            flow.connect_board_available = true;
            flow.device_type_native = "SMF-CH4";
            flow.gas_unit_native = 1;
            flow.gas_concentration_value_native = 1234;
            flow.temperature_value_native = 215;
            flow.state.state_native = 8;
            flow.connect_gas_concentration_value_native = -250;
            flow.connect_pressure_value_native = 1013;
            evo_sensor basic = new evo_sensor();
            basic.serial_no = "22-2222-222";
            basic.device_type_native = "SM-CO";
            basic.gas_unit_native = 8;
            basic.gas_concentration_value_native = 55;
            basic.temperature_value_native = -30;
            return new List<evo_sensor> { flow, basic };
        }

        [Fact]
        public void writes_comment_header_and_rows()
        {
            // Each test gets its own folder, so the time-named file never meets one from another
            // test.
            string folder = Directory.CreateTempSubdirectory().FullName;
            List<evo_sensor> sensors = two_sensors();

            data_logger logger = new data_logger(folder, ",", "test run", sensors);
            logger.write(new DateTime(2026, 3, 4, 5, 6, 7), sensors);
            // Only the second sensor's concentration changes between the two rows, and only that
            // cell differs in the expected second row.
            sensors[1].gas_concentration_value_native = 60;
            logger.write(new DateTime(2026, 3, 4, 5, 6, 8), sensors);

            Assert.Equal(folder, Path.GetDirectoryName(logger.file_name));
            // The file name must follow the time format the constructor uses.
            Assert.Matches(new Regex(@"^\d{4}-\d\d-\d\d_\d\d-\d\d-\d\d\.csv$"), Path.GetFileName(logger.file_name));
            Assert.Equal(new[]
            {
                "test run",
                "date time,11-1111-111 CH4 [ppm],11-1111-111 temperature [°C],11-1111-111 state,11-1111-111 connect [ppm],11-1111-111 pressure,"
                    + "22-2222-222 CO [%UEG],22-2222-222 temperature [°C],22-2222-222 state",
                "2026-03-04 05:06:07,12.34,21.5,8,-2.50,1013,5.5,-3.0,0",
                "2026-03-04 05:06:08,12.34,21.5,8,-2.50,1013,6.0,-3.0,0",
            }, File.ReadAllLines(logger.file_name));
        }

        [Fact]
        public void failed_reading_leaves_its_cells_empty()
        {
            string folder = Directory.CreateTempSubdirectory().FullName;
            List<evo_sensor> sensors = two_sensors();
            // A non-zero return value marks the first sensor's reading as failed.
            sensors[0].state.com_return_value = 1;

            // An empty comment writes no comment line, which is why the file has exactly two
            // lines.
            data_logger logger = new data_logger(folder, ";", "", sensors);
            logger.write(new DateTime(2026, 3, 4, 5, 6, 7), sensors);

            string[] lines = File.ReadAllLines(logger.file_name);
            Assert.Equal(2, lines.Length);
            Assert.StartsWith("date time;", lines[0]);
            // The first sensor's five cells are empty, while the second sensor's values are
            // written as usual.
            Assert.Equal("2026-03-04 05:06:07;;;;;;5.5;-3.0;0", lines[1]);
        }
    }
}
