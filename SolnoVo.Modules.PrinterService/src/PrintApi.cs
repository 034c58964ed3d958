using System;
using System.IO.Ports;
using System.Text;
using SolnoVo.Modules.PrinterService.Printer.Order;

namespace SolnoVo.Modules.PrinterService
{
    /// <summary>
    /// Raw port access for LptPrinter: a parallel port through LPTControl, a serial port through
    /// SerialPort. Callers pass only the port number ("1"), so the "LPT"/"COM" prefix is added here.
    /// </summary>
    public static class PrintApi
    {
        /// <summary>
        /// The parallel port goes through LPTControl, which holds the kernel32 port calls.
        /// </summary>
        private static readonly LPTControl LptControl = new LPTControl();

        public static bool OpenLptPort(string port, out IntPtr handle)
        {
            int lptHandle = -1;
            bool opened = LptControl.OpenLPT("LPT" + port, ref lptHandle);
            handle = new IntPtr(lptHandle);
            return opened;
        }

        /// <summary>
        /// Text goes out GB2312-encoded, as the printers read Chinese. Returns 0 when written.
        /// </summary>
        public static int Write(IntPtr handle, string data)
        {
            return Write(handle, Encoding.GetEncoding("GB2312").GetBytes(data));
        }

        /// <summary>
        /// Returns 0 when written, -1 when nothing was.
        /// </summary>
        public static int Write(IntPtr handle, byte[] data)
        {
            return LptControl.WriteLPT(data, handle.ToInt32()) ? 0 : -1;
        }

        public static void CloseLptPort(IntPtr handle)
        {
            int lptHandle = handle.ToInt32();
            LptControl.CloseLPT(ref lptHandle);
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
