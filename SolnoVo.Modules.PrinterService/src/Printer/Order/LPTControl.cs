/*
 * Wraps kernel32 calls to open a port device by name, set its communication timeouts and state,
 * write bytes or text to it, and close it. A caller first calls OpenLPT, which puts the Win32
 * handle into its ref argument, then passes that integer to the setup and write methods and
 * finally to CloseLPT. The handle travels as a plain int, with -1 marking a failed open, and the
 * instance itself keeps no state. Text writes pack the string into a fixed 10240-byte buffer, with
 * CJK ideographs as two GB2312 bytes and other characters as one byte each.
 */
using System;
using System.Text;
using System.Runtime.InteropServices;

using System.Threading;

namespace SolnoVo.Modules.PrinterService.Printer.Order
{
    /// <summary>
    /// 调用API函数
    /// </summary>
    public class LPTControl
    {
        /// <summary>
        /// Field order gives the layout handed to GetCommTimeouts and SetCommTimeouts.
        /// </summary>
        private struct CommTimeouts
        {
            public int ReadIntervalTimeout;
            public int ReadTotalTimeoutMultiplier;
            public int ReadTotalTimeoutConstant;
            public int WriteTotalTimeoutMultiplier;
            public int WriteTotalTimeoutConstant;
        }

        /// <summary>
        /// Passed by reference to GetCommState and SetCommState, which read and fill it in field
        /// order.
        /// </summary>
        public struct DCB
        {
            //声明结构 

            public uint DCBlength; //结构体填充大小



            public uint BaudRate;  //波特率



            public uint fBinary; //二进制模式，不进行EOF检查    

            public uint fParity;//允许奇偶校验

            public uint fOutxCtsFlow;//Cts流控制，如为1时则CTS线为高电平时发送停止，为0则忽略之。

            public uint fOutxDsrFlow;//Dsr流控制

            public uint fDtrControl;//DTR流控制

            public uint fDsrSensitivity;//对接收的DSR线路变化敏感

            public uint fTXContinueOnXoff;//设为1时当接受缓冲区满以及发送器收到XOFF后停止发送 

            public uint fOutX;//使用XON/XOFF协议进行发送流控制

            public uint fInX;//使用XON/XOFF协议进行接受流控制

            public uint fErrorChar;//用指定字符替换奇偶错误字符；

            public uint fNull;//丢弃空操作符及其后续数据

            public uint fRtsControl;//允许RTS流控制，即请求发送。

            public uint fAbortOnError;//如为1，出现错误时终止所有读写操作

            public uint fDummy2;//保留

            public ushort wReserved;//保留，设为0  



            public ushort XonLim;//接受缓冲区中可用字节数极限

            public ushort XoffLim;//接受缓冲区中空余字节数极限



            public byte ByteSize;//数据位数



            public byte Parity;//校验类型，值为：NOPARITY,ODDPARITY,EVENPARITY



            public byte StopBits;//停止位类型，值为:ONESTOPBIT，ONE5STOPBITS，TWOSTOPBITS



            public char XonChar;//发送和接受XON字符

            public char XoffChar;//发送和接受Xoff字符



            public char ErrorChar;


            public char EofChar;//EOF字符

            public char EvtChar;//事件字符



            public ushort wReserved1;//保留

        }

        private struct Overlapped
        {
            private int Internal;

            private int InternalHigh;

            private int Offset;

            private int OffsetHigh;

            private int hEvent;

        }

        [DllImport("kernel32.dll")]
        private static extern bool CloseHandle(int handle);
        [DllImport("kernel32.dll", SetLastError = true)]
        private static extern int CreateFile(string fileName, uint desiredAccess, int shareMode, int securityAttributes, int creationDisposition, int flagsAndAttributes, int templateFile);
        [DllImport("kernel32.dll")]
        private static extern bool GetCommState(int handle, ref DCB dcb);
        [DllImport("kernel32.dll")]
        private static extern bool SetCommState(int handle, ref DCB dcb);
        [DllImport("kernel32.dll")]
        private static extern bool SetCommTimeouts(int handle, ref LPTControl.CommTimeouts timeouts);
        [DllImport("kernel32.dll")]
        private static extern bool GetCommTimeouts(int handle, ref LPTControl.CommTimeouts timeouts);
        [DllImport("kernel32")]
        private static extern bool WriteFile(int handle, byte[] buffer, int numberOfBytesToWrite, out int numberOfBytesWritten, out LPTControl.Overlapped overlapped);

        /// <summary>
        /// Any exception is swallowed and the result of CloseHandle is not checked, so this returns
        /// true in every case.
        /// </summary>
        public bool CloseLPT(ref int iHandle)
        {
            try
            {
                LPTControl.CloseHandle(iHandle);
            }
            catch (Exception exception)
            {
            }
            return true;
        }

        public bool SetTimeOut(ref int iHandle)
        {
            LPTControl.CommTimeouts timeouts;
            timeouts = new LPTControl.CommTimeouts();
            // Current timeouts are read first so fields left untouched keep the port's values, and
            // nothing is written if the read fails.
            bool flag = LPTControl.GetCommTimeouts(iHandle, ref timeouts);
            if (flag)
            {
                timeouts.ReadIntervalTimeout = 2147483647;
                timeouts.ReadTotalTimeoutConstant = 0;
                timeouts.ReadTotalTimeoutMultiplier = 0;
                // The total write timeout is the multiplier times the byte count plus the
                // constant, so 100 bytes allow 10 * 100 + 2000 = 3000 ms.
                timeouts.WriteTotalTimeoutMultiplier = 10;
                timeouts.WriteTotalTimeoutConstant = 2000;
                flag = LPTControl.SetCommTimeouts(iHandle, ref timeouts);
            }
            return flag;
        }

        public bool SetPortAttribute(ref int iHandle, uint baudrate)
        {
            DCB dcb = new DCB();
            // The result of GetCommState is ignored, so a failed read still leads to SetCommState
            // with a zeroed structure plus the two fields set below.
            LPTControl.GetCommState(iHandle, ref dcb);
            dcb.BaudRate = baudrate;
            dcb.StopBits = 1; 
            // Only the outcome of SetCommState reaches the caller.
            return LPTControl.SetCommState(iHandle, ref dcb);
        }

        public bool OpenLPT(string LPTName, ref int iHandle)
        {
            // 1073741824 is GENERIC_WRITE, a share mode of 0 opens the device exclusively, and 3
            // is OPEN_EXISTING, so a device that does not exist fails with -1.
            iHandle = LPTControl.CreateFile(LPTName, 1073741824u, 0, 0, 3, 0, 0);
            bool flag;
            if (iHandle == -1)
            {
                flag = false;
            }
            else
            {
                try
                {
                    LPTControl.CommTimeouts timeouts = new LPTControl.CommTimeouts();
                    LPTControl.GetCommTimeouts(iHandle, ref timeouts);
                    timeouts.ReadIntervalTimeout = 1;
                    timeouts.ReadTotalTimeoutMultiplier = 5;
                    timeouts.ReadTotalTimeoutConstant = 50;

                    timeouts.WriteTotalTimeoutMultiplier = 5;
                    // With these values a 100-byte write may take 5 * 100 + 2000 = 2500 ms before
                    // timing out.
                    timeouts.WriteTotalTimeoutConstant = 2000;
                    LPTControl.SetCommTimeouts(iHandle, ref timeouts);
                }
                catch (Exception exception)
                {
                }
                // Results of the timeout calls are ignored, so any valid handle counts as a
                // successful open.
                flag = true;
            }
            return flag;
        }

        public bool WriteLPT(byte[] bytes, int iHandle)
        {
            // Unlike the string overload, a closed handle throws here instead of returning false.
            if (iHandle == -1)
            {
                throw new Exception("端口未打开");
            }
            int writeBytes = 0;
            LPTControl.Overlapped overlapped = new LPTControl.Overlapped();
            bool succeed = true;

            succeed = LPTControl.WriteFile(iHandle, bytes, bytes.Length, out writeBytes, out overlapped);
            if (!succeed)
            {
                return false;
            }
            // A call that succeeds but writes nothing is treated as a failure, while a partial
            // write still returns true.
            if (writeBytes == 0)
            {
                return false;
            }
            return true;
        }

        public bool WriteLPT(string InputString, int iHandle)
        {
            if (iHandle == -1)
            {
                return false;
            }
            int written = 0;
            LPTControl.Overlapped overlapped = new LPTControl.Overlapped();
            byte[] buffer = new byte[10240];
            int count = 0;
            int index = 0;
            // Stopping at index 10237 leaves room for the second byte of a two-byte character, and
            // input beyond that point is not sent.
            while (count < InputString.Length && index < 10237)
            {
                // Characters from 19968 up to 40958 lie in the CJK Unified Ideographs block and
                // take two GB2312 bytes.
                if (InputString[count] >= 19968 && InputString[count] < 40959)
                {
                    char chr = InputString[count];
                    byte[] bytes1 = Encoding.GetEncoding("gb2312").GetBytes(chr.ToString());
                    buffer[index] = bytes1[0];
                    buffer[index + 1] = bytes1[1];
                    // Together with the increment below this advances index by two, so "A中" fills
                    // index 0 with 65 and indexes 1 and 2 with the GB2312 pair, sending 3 bytes.
                    index++;
                }
                else
                {
                    // Other characters keep only their low eight bits.
                    buffer[index] = (byte)InputString[count];
                }
                count++;
                index++;
            }
            bool flag = true;
            // Only the filled part of the buffer, index bytes long, is written.
            flag = LPTControl.WriteFile(iHandle, buffer, index, out written, out overlapped);
            if (!flag)
            {
                return false;
            }
            else
            {
                if (written == 0)
                {
                    return false;
                }
                return flag;
            }
        }
    }
}
