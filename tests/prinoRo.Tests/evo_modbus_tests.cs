/*
 * Checks the Modbus side of the EVO sensors. module builds the 36 holding registers a module
 * answers with, a stub line hands them out per slave id, and evo_modbus turns them into evo_sensor
 * values. Other tests feed raw answer frames through answer_stream. A faulty answer leaves the
 * sensor's values unchanged and sets return code 2, while a slave that never answers sets 1.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using prinoRo._0600_classes;
using prinoRo.stubs;
using Xunit;

namespace prinoRo.Tests
{
    public class evo_modbus_tests
    {
        /// <summary>
        /// Packs two characters per register, the first in the high byte: "SM-CO" puts 'S','M' in
        /// register 0, '-','C' in register 1 and 'O' alone in the high byte of register 2. It ORs
        /// into the registers, so they must start at zero.
        /// </summary>
        private static void put_text(ushort[] registers, int first, string text)
        {
            for (int i = 0; i < text.Length; i++)
            {
                registers[first + i / 2] |= (ushort)(i % 2 == 0 ? text[i] << 8 : text[i]);
            }
        }

        /// <summary>
        /// Type text starts at register 0 (up to 8 registers), serial at 8 and firmware at 14.
        /// Unit, full scale, concentration, temperature and state sit in 16 to 20. The connect
        /// board block in 21 to 35 is filled only when connect is true; otherwise register 21 stays
        /// 0.
        /// </summary>
        private static ushort[] module(string device_type, string serial_no, string firmware, short unit, short concentration, short temperature, ushort state, bool connect)
        {
            ushort[] registers = new ushort[36];
            put_text(registers, 0, device_type);
            put_text(registers, 8, serial_no);
            put_text(registers, 14, firmware);
            registers[16] = (ushort)unit;
            // Full scale 10000 with unit code 1 (two decimals) reads as 100.0 in the first test.
            registers[17] = 10000;
            registers[18] = (ushort)concentration;
            registers[19] = (ushort)temperature;
            registers[20] = state;
            if (connect)
            {
                registers[21] = 1;
                put_text(registers, 22, "C-1");
                put_text(registers, 28, "PC12");
                put_text(registers, 32, "1.03");
                registers[34] = 250;
                registers[35] = 1013;
            }
            return registers;
        }

        [Fact]
        public void search_finds_the_held_modules_with_their_values()
        {
            evo_module_stub line = new evo_module_stub();
            // 1234 with two decimals reads 12.34 and 215 tenths read 21.5. "SM-CO" with firmware
            // 5.12 and no connect board gives the BASIC EVO type.
            line.modules[3] = module("SM-CO", "12-3456-789", "5.12", 1, 1234, 215, 0, false);
            // Slave 200 checks a high id, negative readings stored as two's complement, alarm bit
            // 3 in the state, and the connect board registers.
            line.modules[200] = module("SMF-CH4", "98-7654-321", "4.20", 5, -50, -105, 0x0008, true);

            List<evo_sensor> sensors = new evo_modbus(line).search_modules();

            Assert.Equal(new byte[] { 3, 200 }, sensors.Select(sensor => sensor.slave_id));
            evo_sensor first = sensors[0];
            Assert.Equal("12-3456-789", first.serial_no);
            Assert.Equal("BASIC EVO", first.device_type_string_0 + " " + first.device_type_string_1);
            Assert.Equal("CO", first.get_gas_name());
            Assert.Equal(12.34, first.get_gas_concentration_value(), 9);
            Assert.Equal(100.0, first.get_gas_full_scale(), 9);
            Assert.Equal(21.5, first.get_temperature_value(), 5);
            Assert.False(first.connect_board_available);
            evo_sensor second = sensors[1];
            Assert.Equal(0, second.state.com_return_value);
            // "SMF-CH4" on firmware 4.x with a connect board maps to P2.
            Assert.Equal("P2", second.device_type_code);
            Assert.Equal(-0.5, second.get_gas_concentration_value(), 9);
            Assert.Equal(-10.5, second.get_temperature_value(), 5);
            Assert.True(second.state.state_03_alarm_flag);
            Assert.Equal("C-1", second.serial_no_connect);
            Assert.Equal("PC12", second.product_code_connect);
            Assert.Equal("1.03", second.firmware_version_connect);
            // Register 34 holds 250, scaled by the same two decimals as the main concentration.
            Assert.Equal(2.5, second.get_connect_gas_concentration_value(), 9);
            Assert.Equal(1013, second.get_connect_pressure_value());
        }

        [Fact]
        public void absent_module_gives_no_answer_and_keeps_the_values()
        {
            evo_module_stub line = new evo_module_stub();
            line.modules[3] = module("SM-CO", "12-3456-789", "5.12", 1, 1234, 215, 0, false);
            evo_sensor sensor = new evo_sensor();
            sensor.slave_id = 4;

            // The stub holds no data for slave 4, so no answer comes.
            Assert.False(new evo_modbus(line).read_sensor(sensor));
            Assert.Equal(1, sensor.state.com_return_value);
            // "00-0000-000" is the serial a new evo_sensor starts with, which shows nothing was
            // overwritten.
            Assert.Equal("00-0000-000", sensor.serial_no);
        }

        /// <summary>
        /// Hands out a fixed answer and keeps the request it was sent.
        /// </summary>
        private class answer_stream : MemoryStream
        {
            public byte[] request;

            public answer_stream(byte[] answer) : base(answer)
            {
            }

            /// <summary>
            /// Records the request instead of writing it into the stream. The stream's buffer is
            /// the answer, and writing would overwrite the bytes that are read back afterwards.
            /// </summary>
            public override void Write(byte[] buffer, int offset, int count)
            {
                request = buffer.Skip(offset).Take(count).ToArray();
            }
        }

        /// <summary>
        /// Appends the Modbus CRC low byte first, the order the frames use.
        /// </summary>
        private static byte[] with_crc(params byte[] frame)
        {
            ushort crc = evo_modbus.crc16(frame, frame.Length);
            return frame.Concat(new byte[] { (byte)crc, (byte)(crc >> 8) }).ToArray();
        }

        /// <summary>
        /// Three answers the read must reject: a correct-looking frame with a wrong checksum, a
        /// valid frame from slave 2 when slave 1 was asked, and an exception reply (function 0x83,
        /// code 0x02).
        /// </summary>
        public static IEnumerable<object[]> bad_answers()
        {
            byte[] registers = new byte[72];
            // Byte 37 is the low byte of register 18, the concentration, so a wrongly accepted
            // frame would turn the 5 set below into 7.
            registers[37] = 7;
            // 72 is the byte count for 36 registers of two bytes.
            yield return new object[] { new byte[] { 1, 0x03, 72 }.Concat(registers).Concat(new byte[] { 0x12, 0x34 }).ToArray() };
            yield return new object[] { with_crc(new byte[] { 2, 0x03, 72 }.Concat(registers).ToArray()) };
            yield return new object[] { with_crc(1, 0x83, 0x02) };
        }

        [Theory]
        [MemberData(nameof(bad_answers))]
        public void bad_answer_gives_2_and_keeps_the_values(byte[] answer)
        {
            answer_stream line = new answer_stream(answer);
            evo_sensor sensor = new evo_sensor();
            sensor.slave_id = 1;
            sensor.gas_concentration_value_native = 5;

            Assert.False(new evo_modbus(line).read_sensor(sensor));
            Assert.Equal(2, sensor.state.com_return_value);
            Assert.Equal(5, sensor.gas_concentration_value_native);
            // The request is always slave 1, function 3, start register 0, 36 registers and its
            // CRC, whatever answer comes back.
            Assert.Equal(new byte[] { 1, 0x03, 0, 0, 0, 36, 0x45, 0xD1 }, line.request);
        }
    }
}
