/*
 * Opens the named queue, wraps the bytes in a single one-page document with the RAW data type,
 * writes them, and then ends each level in reverse order. Every successful Start call is matched
 * by its End call, and an opened handle is always closed. A failure at any step returns false
 * without leaving a job or handle open.
 */
using System;
using System.Runtime.InteropServices;

namespace SolnoVo.Modules.PrinterService.Helper
{
    /// <summary>
    /// Sends raw bytes to a named Windows print queue through winspool.drv, past the driver's
    /// rendering.
    /// </summary>
    public static class RawPrinterHelper
    {
        /// <summary>
        /// Level-1 document info, marshalled in this field order. Leaving pOutputFile null sends
        /// the job to the printer rather than to a file.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private class DOCINFO
        {
            public string pDocName;
            public string pOutputFile;
            public string pDataType;
        }

        [DllImport("winspool.drv", CharSet = CharSet.Unicode, SetLastError = true)]
        private static extern bool OpenPrinter(string printerName, out IntPtr printer, IntPtr defaults);
        [DllImport("winspool.drv", SetLastError = true)]
        private static extern bool ClosePrinter(IntPtr printer);
        [DllImport("winspool.drv", CharSet = CharSet.Unicode, SetLastError = true)]
        private static extern bool StartDocPrinter(IntPtr printer, int level, [In] DOCINFO docInfo);
        [DllImport("winspool.drv", SetLastError = true)]
        private static extern bool EndDocPrinter(IntPtr printer);
        [DllImport("winspool.drv", SetLastError = true)]
        private static extern bool StartPagePrinter(IntPtr printer);
        [DllImport("winspool.drv", SetLastError = true)]
        private static extern bool EndPagePrinter(IntPtr printer);
        [DllImport("winspool.drv", SetLastError = true)]
        private static extern bool WritePrinter(IntPtr printer, byte[] bytes, int count, out int written);

        /// <summary>
        /// Each char of data is one byte on the wire (the callers build commands with (char) casts
        /// below 256). True when the whole job was written.
        /// </summary>
        public static bool SendStringToPrinter(string printerName, string data)
        {
            byte[] bytes = new byte[data.Length];
            for (int i = 0; i < data.Length; i++)
            {
                // The cast keeps only the low byte, so U+4E2D would go out as 0x2D. Text above 255
                // must therefore be converted to bytes before it reaches here.
                bytes[i] = (byte)data[i];
            }
            IntPtr printer;
            // A queue that does not exist or cannot be opened returns false before any job is
            // started.
            if (!OpenPrinter(printerName, out printer, IntPtr.Zero))
            {
                return false;
            }
            int written = 0;
            bool success = false;
            if (StartDocPrinter(printer, 1, new DOCINFO { pDocName = "RAW", pDataType = "RAW" }))
            {
                if (StartPagePrinter(printer))
                {
                    // A partial write counts as failure, even though the page and document are
                    // still ended normally.
                    success = WritePrinter(printer, bytes, bytes.Length, out written) && written == bytes.Length;
                    EndPagePrinter(printer);
                }
                EndDocPrinter(printer);
            }
            ClosePrinter(printer);
            return success;
        }
    }
}
