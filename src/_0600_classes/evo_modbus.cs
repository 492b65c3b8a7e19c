using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Ports;
using System.Text;

namespace prinoRo._0600_classes
{
    /// <summary>
    /// Modbus RTU master that reads the modules' 36 holding registers.
    /// </summary>
    class evo_modbus
    {
        private const int register_count = 36;
        private Stream stream;
        private SerialPort port;

        public evo_modbus(Stream stream)
        {
            this.stream = stream;
        }

        public static evo_modbus open(string port_name)
        {
            SerialPort port = new SerialPort(port_name, 9600, Parity.None, 8, StopBits.One);
            port.ReadTimeout = 50;
            port.Open();
            evo_modbus modbus = new evo_modbus(port.BaseStream);
            modbus.port = port;
            return modbus;
        }

        public void close()
        {
            if (port != null)
            {
                port.Close();
            }
            else
            {
                stream.Close();
            }
        }

        /// <summary>
        /// CRC-16/Modbus of the first count bytes; it goes on the line low byte first.
        /// </summary>
        public static ushort crc16(byte[] data, int count)
        {
            ushort crc = 0xFFFF;
            for (int i = 0; i < count; i++)
            {
                crc ^= data[i];
                for (int bit = 0; bit < 8; bit++)
                {
                    if ((crc & 1) != 0)
                    {
                        crc = (ushort)((crc >> 1) ^ 0xA001);
                    }
                    else
                    {
                        crc = (ushort)(crc >> 1);
                    }
                }
            }
            return crc;
        }

        /// <summary>
        /// Sets state.com_return_value to 0 on success, 1 when no answer came and 2 on a bad
        /// answer; the sensor's values change only on success.
        /// </summary>
        public bool read_sensor(evo_sensor sensor)
        {
            byte[] request = { sensor.slave_id, 0x03, 0, 0, 0, register_count, 0, 0 };
            ushort request_crc = crc16(request, 6);
            request[6] = (byte)request_crc;
            request[7] = (byte)(request_crc >> 8);
            stream.Write(request, 0, request.Length);

            // slave id, function, byte count, the registers, CRC
            byte[] answer = new byte[3 + 2 * register_count + 2];
            int count = 0;
            try
            {
                while (count < answer.Length)
                {
                    int read = stream.Read(answer, count, answer.Length - count);
                    if (read <= 0)
                    {
                        break;
                    }
                    count += read;
                }
            }
            catch (TimeoutException)
            {
            }

            if (count == 0)
            {
                sensor.state.com_return_value = 1;
            }
            else if (count < answer.Length || answer[0] != sensor.slave_id || answer[1] != 0x03 || answer[2] != 2 * register_count
                || crc16(answer, answer.Length - 2) != (answer[answer.Length - 2] | answer[answer.Length - 1] << 8))
            {
                // An exception reply is 5 bytes long, so it ends here too.
                sensor.state.com_return_value = 2;
            }
            else
            {
                Func<int, short> register = index => (short)(answer[3 + 2 * index] << 8 | answer[4 + 2 * index]);
                Func<int, int, string> text = (index, registers) => Encoding.ASCII.GetString(answer, 3 + 2 * index, 2 * registers).Trim('\0', ' ');

                sensor.serial_no = text(8, 6);
                // device_type_native works out the type from these two, so they come first.
                sensor.firmware_version = text(14, 2);
                sensor.connect_board_available = register(21) == 1;
                sensor.device_type_native = text(0, 8);
                sensor.gas_unit_native = register(16);
                sensor.gas_full_scale_native = register(17);
                sensor.gas_concentration_value_native = register(18);
                sensor.temperature_value_native = register(19);
                sensor.state.state_native = (ushort)register(20);
                sensor.serial_no_connect = text(22, 6);
                sensor.product_code_connect = text(28, 4);
                sensor.firmware_version_connect = text(32, 2);
                sensor.connect_gas_concentration_value_native = register(34);
                sensor.connect_pressure_value_native = register(35);
                sensor.state.com_return_value = 0;
            }
            return sensor.state.com_return_value == 0;
        }

        /// <summary>
        /// Asks every slave id in turn; the modules that answered come back in id order.
        /// </summary>
        public List<evo_sensor> search_modules()
        {
            List<evo_sensor> sensors = new List<evo_sensor>();
            for (int slave_id = 1; slave_id <= 247; slave_id++)
            {
                evo_sensor sensor = new evo_sensor();
                sensor.slave_id = (byte)slave_id;
                if (read_sensor(sensor))
                {
                    sensors.Add(sensor);
                }
            }
            return sensors;
        }
    }
}
