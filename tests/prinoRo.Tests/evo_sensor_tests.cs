/*
 * Checks how evo_sensor turns raw register values into readable ones. The device type code and its
 * two display strings come from the name, the firmware major version and the connect board. Unit
 * codes set both the unit text and the decimal places, temperature is in tenths, and state exposes
 * its bits as flags. monitor_data keeps levels of averages. The tests set firmware and the connect
 * flag before the name.
 */
using System.Collections.Generic;
using prinoRo._0600_classes;
using Xunit;

namespace prinoRo.Tests
{
    public class evo_sensor_tests
    {
        /// <summary>
        /// Names with "SM-" or "SMB" fall in the basic group and "SMF-" in the flow group. Firmware
        /// 4.x gives the smartMODUL codes and 5.x the EVO codes, and the connect board switches B
        /// to C and F to P. Firmware 6.0 or an unknown prefix gives empty strings.
        /// </summary>
        [Theory]
        [InlineData("SM-CO", "4.10", false, "B1", "smartMODUL", "BASIC")]
        [InlineData("SM-CO", "4.99", true, "C2", "smartMODUL", "CONNECT2")]
        [InlineData("SMB 100", "5.0", false, "B3", "BASIC", "EVO")]
        [InlineData("SM-H2", "5.12", true, "C4", "BASIC", "EVO")]
        [InlineData("SMF-CH4", "4.5", false, "F1", "smartMODUL", "FLOW")]
        [InlineData("SMF-CH4", "4.5", true, "P2", "smartMODUL", "PREMIUM2")]
        [InlineData("SMF-CH4", "5.3", false, "F3", "FLOW", "EVO")]
        [InlineData("SMF-CH4", "5.3", true, "P4", "FLOW", "EVO")]
        [InlineData("SM-CO", "6.0", false, "", "", "")]
        [InlineData("XY-CO", "5.0", false, "", "", "")]
        public void device_type_follows_name_firmware_and_connect_board(string name, string firmware, bool connect, string code, string string_0, string string_1)
        {
            evo_sensor sensor = new evo_sensor();
            sensor.firmware_version = firmware;
            sensor.connect_board_available = connect;
            sensor.device_type_native = name;

            Assert.Equal(code, sensor.device_type_code);
            Assert.Equal(string_0, sensor.device_type_string_0);
            Assert.Equal(string_1, sensor.device_type_string_1);
        }

        [Fact]
        public void firmware_that_does_not_parse_clears_the_type()
        {
            evo_sensor sensor = new evo_sensor();
            sensor.firmware_version = "5.0";
            sensor.device_type_native = "SM-CO";
            // The name is set again after an unparseable firmware so that the type is worked out
            // anew; the name itself is kept.
            sensor.firmware_version = "V5";
            sensor.device_type_native = "SM-CO";

            Assert.Equal("SM-CO", sensor.device_type_native);
            Assert.Equal("", sensor.device_type_code);
            Assert.Equal("", sensor.device_type_string_0);
            Assert.Equal("", sensor.device_type_string_1);
        }

        /// <summary>
        /// Trailing spaces are trimmed, "SMB" names become a "broadband R" text, and a name without
        /// a known prefix comes back as is.
        /// </summary>
        [Theory]
        [InlineData("SM-CO ", "CO")]
        [InlineData("SMF-CH4", "CH4")]
        [InlineData("SMB 100", "broadband R 100")]
        [InlineData("NO2", "NO2")]
        public void gas_name_drops_the_prefix(string name, string gas)
        {
            evo_sensor sensor = new evo_sensor();
            sensor.device_type_native = name;

            Assert.Equal(gas, sensor.get_gas_name());
        }

        /// <summary>
        /// The unit code sets the decimal count that divides every native value. Code 1 with 2
        /// decimals turns 1234 into 12.34 and full scale 5000 into 50.0. Unknown code 99 reads
        /// "none" with no decimals.
        /// </summary>
        [Theory]
        [InlineData(1, "ppm", 2, 12.34, 50.0)]
        [InlineData(3, "ppm", 0, 1234, 5000)]
        [InlineData(4, "Vol%", 3, 1.234, 5.0)]
        [InlineData(8, "%UEG", 1, 123.4, 500)]
        [InlineData(99, "none", 0, 1234, 5000)]
        public void gas_unit_code_scales_concentration_and_full_scale(short code, string unit, int decimals, double concentration, double full_scale)
        {
            evo_sensor sensor = new evo_sensor();
            sensor.gas_concentration_value_native = 1234;
            sensor.connect_gas_concentration_value_native = 1234;
            sensor.gas_full_scale_native = 5000;
            sensor.gas_unit_native = code;

            Assert.Equal(unit, sensor.gas_unit);
            Assert.Equal(decimals, sensor.gas_decimal_place_count);
            Assert.Equal(concentration, sensor.get_gas_concentration_value(), 9);
            Assert.Equal(concentration, sensor.get_connect_gas_concentration_value(), 9);
            Assert.Equal(full_scale, sensor.get_gas_full_scale(), 9);
        }

        /// <summary>
        /// Without a unit code the reading is 0, not the native 1234.
        /// </summary>
        [Fact]
        public void values_read_zero_until_a_unit_code_is_set()
        {
            evo_sensor sensor = new evo_sensor();
            sensor.gas_concentration_value_native = 1234;

            Assert.Equal(0, sensor.get_gas_concentration_value());
        }

        [Theory]
        [InlineData(235, 23.5)]
        [InlineData(-105, -10.5)]
        public void temperature_is_in_tenths_of_a_degree(short native, double expected)
        {
            evo_sensor sensor = new evo_sensor();
            sensor.temperature_value_native = native;

            Assert.Equal(expected, sensor.get_temperature_value(), 5);
            Assert.Equal("°C", sensor.temperature_unit);
        }

        [Fact]
        public void state_flags_follow_the_bits_of_state_native()
        {
            state state = new state();
            // 0x8009 sets bits 0, 3 and 15: test, alarm and reserved.
            state.state_native = 0x8009;

            Assert.True(state.state_00_test_flag);
            Assert.False(state.state_01_warmup_flag);
            Assert.False(state.state_02_sys_err);
            Assert.True(state.state_03_alarm_flag);
            Assert.False(state.state_04_warn_flag);
            Assert.False(state.state_14_power_on);
            Assert.True(state.state_15_reserved);
            // state_bits reaches at least index 16, which stays false for a 16-bit value.
            Assert.True(state.state_bits[15]);
            Assert.False(state.state_bits[16]);
        }

        [Fact]
        public void state_flag_setters_change_state_native()
        {
            state state = new state();
            state.state_03_alarm_flag = true;
            state.state_15_reserved = true;
            // Clearing a bit that is already clear leaves the others alone, so the result is
            // 0x8000 | 0x0008 = 0x8008.
            state.state_00_test_flag = false;

            Assert.Equal(0x8008, state.state_native);
            Assert.True(state.state_03_alarm_flag);

            state.state_03_alarm_flag = false;
            Assert.Equal(0x8000, state.state_native);
        }

        /// <summary>
        /// 4096 values give levels of 4096, 1024, 256, 64, 16, 4 and 1 entries, each entry the mean
        /// of four from the level below. A request for n points returns the smallest level with at
        /// least n entries, so 5 returns 16 and 1025 returns the full 4096.
        /// </summary>
        [Fact]
        public void monitor_data_averages_by_fours_and_performance_picks_the_coarsest_level_with_enough_entries()
        {
            monitor_data data = new monitor_data();
            for (int i = 1; i <= 4096; i++)
            {
                data.add_sensor_conc(i);
            }

            Assert.Equal(new List<double> { 2048.5 }, data.get_sensor_conc_performance(1));
            // Each of the four is the mean of one quarter of the values: 1 to 1024 averages to
            // 512.5.
            Assert.Equal(new List<double> { 512.5, 1536.5, 2560.5, 3584.5 }, data.get_sensor_conc_performance(2));
            Assert.Equal(16, data.get_sensor_conc_performance(5).Count);
            Assert.Equal(64, data.get_sensor_conc_performance(17).Count);
            Assert.Equal(256, data.get_sensor_conc_performance(65).Count);
            Assert.Equal(1024, data.get_sensor_conc_performance(257).Count);
            Assert.Equal(4096, data.get_sensor_conc_performance(1025).Count);
        }
    }
}
