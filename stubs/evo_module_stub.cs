// Stand-in for the sensor modules on the serial line, for the tests: the modules are a device and
// are not here. It answers Modbus RTU requests of function 0x03 from the registers it holds.
using System;
using System.Collections.Generic;
using System.IO;
using prinoRo._0600_classes;

namespace prinoRo.stubs
{
    class evo_module_stub : Stream
    {
        /// <summary>
        /// The modules' holding registers by slave id.
        /// </summary>
        public Dictionary<byte, ushort[]> modules = new Dictionary<byte, ushort[]>();
        private byte[] answer = new byte[0];
        private int answer_position;

        /// <summary>
        /// A request for an id not held, or with a bad CRC, is left unanswered.
        /// </summary>
        public override void Write(byte[] buffer, int offset, int count)
        {
            byte[] request = new byte[count];
            Array.Copy(buffer, offset, request, 0, count);
            answer = new byte[0];
            answer_position = 0;
            ushort[] registers;
            if (count != 8 || request[1] != 0x03 || evo_modbus.crc16(request, 6) != (request[6] | request[7] << 8) || !modules.TryGetValue(request[0], out registers))
            {
                return;
            }
            int first = request[2] << 8 | request[3];
            int register_count = request[4] << 8 | request[5];
            answer = new byte[3 + 2 * register_count + 2];
            answer[0] = request[0];
            answer[1] = 0x03;
            answer[2] = (byte)(2 * register_count);
            for (int i = 0; i < register_count; i++)
            {
                answer[3 + 2 * i] = (byte)(registers[first + i] >> 8);
                answer[4 + 2 * i] = (byte)registers[first + i];
            }
            ushort crc = evo_modbus.crc16(answer, answer.Length - 2);
            answer[answer.Length - 2] = (byte)crc;
            answer[answer.Length - 1] = (byte)(crc >> 8);
        }

        /// <summary>
        /// As the serial port does, a read with nothing left to give throws TimeoutException.
        /// </summary>
        public override int Read(byte[] buffer, int offset, int count)
        {
            if (answer_position >= answer.Length)
            {
                throw new TimeoutException();
            }
            int read = Math.Min(count, answer.Length - answer_position);
            Array.Copy(answer, answer_position, buffer, offset, read);
            answer_position += read;
            return read;
        }

        public override bool CanRead { get { return true; } }
        public override bool CanSeek { get { return false; } }
        public override bool CanWrite { get { return true; } }
        public override long Length { get { throw new NotSupportedException(); } }
        public override long Position { get { throw new NotSupportedException(); } set { throw new NotSupportedException(); } }
        public override void Flush() { }
        public override long Seek(long offset, SeekOrigin origin) { throw new NotSupportedException(); }
        public override void SetLength(long value) { throw new NotSupportedException(); }
    }
}
