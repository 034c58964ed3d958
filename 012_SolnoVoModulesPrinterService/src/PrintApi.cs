using System;
using System.IO.Ports;
using System.Runtime.InteropServices;
using System.Text;

namespace SolnoVo.Modules.PrinterService
{
    /// <summary>
    /// Raw port access for LptPrinter: a parallel port through kernel32, a serial port through
    /// SerialPort. Callers pass only the port number ("1"), so the "LPT"/"COM" prefix is added here.
    /// </summary>
    public static class PrintApi
    {
        private const uint GENERIC_WRITE = 0x40000000;
        private const uint OPEN_EXISTING = 3;

        [DllImport("kernel32.dll", SetLastError = true, CharSet = CharSet.Auto)]
        private static extern IntPtr CreateFile(string fileName, uint desiredAccess, uint shareMode, IntPtr securityAttributes, uint creationDisposition, uint flagsAndAttributes, IntPtr templateFile);
        [DllImport("kernel32.dll", SetLastError = true)]
        private static extern bool WriteFile(IntPtr handle, byte[] buffer, int numberOfBytesToWrite, out int numberOfBytesWritten, IntPtr overlapped);
        [DllImport("kernel32.dll")]
        private static extern bool CloseHandle(IntPtr handle);

        public static bool OpenLptPort(string port, out IntPtr handle)
        {
            handle = CreateFile("LPT" + port, GENERIC_WRITE, 0, IntPtr.Zero, OPEN_EXISTING, 0, IntPtr.Zero);
            return handle != new IntPtr(-1);
        }

        /// <summary>
        /// Text goes out GB2312-encoded, as the printers read Chinese.
        /// </summary>
        public static int Write(IntPtr handle, string data)
        {
            return Write(handle, Encoding.GetEncoding("GB2312").GetBytes(data));
        }

        /// <summary>
        /// Returns 0 when every byte was written, else the Win32 error code (-1 for a short write).
        /// </summary>
        public static int Write(IntPtr handle, byte[] data)
        {
            int written;
            if (!WriteFile(handle, data, data.Length, out written, IntPtr.Zero))
            {
                return Marshal.GetLastWin32Error();
            }
            return written == data.Length ? 0 : -1;
        }

        public static void CloseLptPort(IntPtr handle)
        {
            CloseHandle(handle);
        }

        /// <summary>
        /// Opens COM{port} at the baud rate, 8 data bits, no parity, one stop bit. False when the
        /// port can't be opened.
        /// </summary>
        public static bool Open_Com(string port, int baudRate, ref SerialPort serialPort)
        {
            try
            {
                serialPort.PortName = "COM" + port;
                serialPort.BaudRate = baudRate;
                serialPort.Open();
                return serialPort.IsOpen;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// mode 1 sends text (GB2312-encoded), mode 0 sends bytes as they are.
        /// </summary>
        public static void PrintToCom(SerialPort serialPort, int mode, string data)
        {
            PrintToCom(serialPort, mode, Encoding.GetEncoding("GB2312").GetBytes(data));
        }

        public static void PrintToCom(SerialPort serialPort, int mode, byte[] data)
        {
            serialPort.Write(data, 0, data.Length);
        }
    }
}
