/*
 * Builds receipt-printer commands in the ESC/POS style, as strings or byte arrays, and sends each
 * one through an LPTControl port handle kept in m_iPortNo; a value of 0 means no port is open.
 * Open attaches the port, Initialize sends ESC @, and Close releases the port and clears the
 * flags. A page-mode job usually starts with BeforePrint, which enters page mode and sets the
 * direction. DrawString, DrawImage, DrawBarCode or DrawQRCode then lay out content, converting
 * layout coordinates to dots through DensityManager using Density. Print then ends the page, cuts
 * according to CutType and clears the cached bold and size state, which otherwise stops repeated
 * font commands from being resent.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Drawing;
using System.Runtime.InteropServices;
using System.IO.Ports;
using SolnoVo.Modules.PrinterService.Printer;


namespace SolnoVo.Modules.PrinterService.Printer.Order
{
    /// <summary>
    /// Every instance shares one lock object and one SerialPort field through statics, while each
    /// instance keeps its own port number, flags and font cache.
    /// </summary>
    public class OrderPrinterHelper
    {
        #region Public Methods
        /// <summary>
        /// Print compares this value with three fixed strings, and the constructor default selects
        /// the feed-and-cut branch. Any other non-empty value makes Print send no cut and no feed,
        /// and a null or empty value falls back to feed-and-cut.
        /// </summary>
        public string CutType
        {
            get
            {
                return cutType;
            }
            set
            {
                cutType = value;
            }
        }
        public string PaperWidth
        {
            get
            {
                return m_PaperWidth;
            }
            set
            {
                m_PaperWidth = value;
            }
        }
        public bool Hide
        {
            get
            {
                return false;
            }
        }
        public string TypeName
        {
            get
            {
                return "指令打印";
            }
        }

        /// <summary>
        /// The key passed to DensityManager for every X/Y conversion and for scaling the QR band
        /// height. It stays null unless a caller sets it.
        /// </summary>
        public string Density { get; set; }
        public bool HasDriver
        {
            get
            {
                return false;
            }
        }
        /// <summary>
        /// Reports m_bIsOpened, which the non-COM branch of Open sets from the OpenLPT result and
        /// Close clears.
        /// </summary>
        public bool IsOpened
        {
            get
            {
                return m_bIsOpened;
            }
        }
        /// <summary>
        /// Read only by BeforePrint, which sends page direction 1 when this is true and 0 when it
        /// is false.
        /// </summary>
        public bool Landscape { get; set; }
        /// <summary>
        /// Starts as true, BeforePrint sets it to false, and DrawBarCode sets it back to true after
        /// drawing a page-mode barcode. While it is true, DrawBarCode takes the standard-mode
        /// DrawBarCodeEx path.
        /// </summary>
        public bool LineMode { get; set; }
        public string PrinterName { get; set; }
        public string PortName { get; set; }
        /// <summary>
        /// Opens no port, so every guarded write returns false until Open succeeds.
        /// </summary>
        public OrderPrinterHelper()
        {
            cutType = "走切";
            m_PaperWidth = "";
            LineMode = true;
        }
        /// <summary>
        /// 获取线程锁
        /// </summary>
        /// <returns></returns>
        public object GetLock()
        {
            return m_LockObject;
        }
        /// <summary>
        /// Returns false only when both arguments are negative, and a coordinate is sent only when
        /// it is above zero. For example, SetXY(0, 50) sends only the GS $ vertical position, and
        /// SetXY(0, -1) sends nothing yet returns true. The result never reflects whether the
        /// writes succeeded.
        /// </summary>
        public bool SetXY(int x = -1, int y = -1)
        {
            if (x < 0 && y < 0)
            {
                return false;
            }
            if (x > 0)
            {
                WritePosX(x);
            }
            if (y > 0)
            {
                WritePosY(y);
            }
            return true;
        }
        /// <summary>
        /// Rejects only negative sizes and returns true whatever the write reports. The value goes
        /// into GS ! unchanged and is not recorded in m_iSendedFontSize, so a later WriteFont that
        /// sees a matching cached size will not resend it.
        /// </summary>
        public bool SetFontSize(int nSize)
        {
            if (nSize < 0)
            {
                return false;
            }
            WriteFontSize(nSize);
            return true;
        }
        /// <summary>
        /// Sends the raw text with no font or position command in front of it, and returns false
        /// when no port is open.
        /// </summary>
        public bool WriteStr(string str)
        {
            return WritePrinter_2(str);
        }
        /// <summary>
        /// Returns a new default instance; Density, CutType, PortName, the open port and the font
        /// cache are not carried over.
        /// </summary>
        public object Clone()
        {
            return new OrderPrinterHelper();
        }

        #endregion
        #region 构造和析构函数

        /// <summary>
        /// Opens the port and, only if that succeeds, sends the initialize command. A failed open
        /// leaves the instance unopened without throwing.
        /// </summary>
        public OrderPrinterHelper(string portName)
        {
            if (false == m_bIsOpened)
            {
                if (Open(portName))
                {
                    Initialize();
                }

            }
        }

        #endregion

        #region Private方法

        //写内容到Printer可能未开启
        private bool WritePrinter(string str)
        {
            // Sends the text unchanged. A port number of 0 means nothing is open, and most writers
            // below check for it before calling WriteLPT.
            bool bResult = false;
            if (0 == m_iPortNo)
            {
                return false;
            }

            bResult = m_LPTControl.WriteLPT(str, m_iPortNo);
            return bResult;
        }

        /// <summary>
        /// Builds GS V followed by one mode byte. Print uses this form with mode 0 for the cut-only
        /// setting.
        /// </summary>
        private bool WriteCharCutPaper(int iType)
        {
            string strSend = null;

            strSend += (char)0x1d;
            strSend += 'V';
            strSend += (char)iType;
            if (0 == m_iPortNo)
            {
                return false;
            }
            bool bResult = false;
            bResult = m_LPTControl.WriteLPT(strSend, m_iPortNo);
            return bResult;
        }
        /// <summary>
        /// The GS V 'B' n form, which feeds the paper to the cutting position plus n and then cuts.
        /// Print's feed-and-cut branch and FeedAndCut both call it with 0.
        /// </summary>
        private bool WriteCharCutPaper_2(int iType)
        {
            string strSend = null;
            strSend += (char)0x1d;
            strSend += 'V';
            strSend += 'B';
            strSend += (char)iType;
            if (0 == m_iPortNo)
            {
                return false;
            }
            bool bResult = false;
            bResult = m_LPTControl.WriteLPT(strSend, m_iPortNo);
            return bResult;
        }
        /// <summary>
        /// 走一步长距离
        /// </summary>
        /// <returns></returns>
        private bool WriteFlexPrintStep()
        {
            string strSend = null;
            strSend += (char)0x09;
            if (0 == m_iPortNo)
            {
                return false;
            }
            bool bResult = false;
            bResult = m_LPTControl.WriteLPT(strSend, m_iPortNo);
            return bResult;

        }
        //ESC @
        private bool WriteInitialize()
        {
            // m_bInit is set before the write, whatever the write returns, as long as a port
            // number exists. Open checks this flag before initializing, and Close clears it.
            if (0 != m_iPortNo)
            {
                m_bInit = true;
            }
            string strSend = null;
            strSend += (char)0x1B;
            strSend += (char)0x40;
            if (0 == m_iPortNo)
            {
                return false;
            }
            bool bResult = false;
            bResult = m_LPTControl.WriteLPT(strSend, m_iPortNo);
            return bResult;
        }

        /// <summary>
        /// ESC L enters page mode. Later ESC W areas, ESC $ / GS $ positions and text are collected
        /// into the page buffer until WritePrintCloseCmd prints it.
        /// </summary>
        private bool WritePageMode()
        {
            string strSend = null;
            strSend += (char)0x1B;
            strSend += (char)0x4C;

            if (0 == m_iPortNo)
            {
                return false;
            }
            bool bResult = false;
            bResult = m_LPTControl.WriteLPT(strSend, m_iPortNo);
            return bResult;
        }
        /// <summary>
        /// FF prints the page buffer and ESC S returns the printer to standard mode. Print and
        /// PrintNoCut send this only when they are not told the job is in line mode.
        /// </summary>
        private bool WritePrintCloseCmd()
        {
            string strSend = null;
            strSend += (char)0x0C;
            strSend += (char)0x1B;
            strSend += (char)0x53;

            if (0 == m_iPortNo)
            {
                return false;
            }
            bool bResult = false;
            bResult = m_LPTControl.WriteLPT(strSend, m_iPortNo);
            return bResult;
        }
        private bool WriteBarCode(int m, int n, int width, int height, string szMsg)
        {
            // Sends three separate writes and stops at the first failure. With no port, the first
            // write is skipped, bResult stays false and the method returns before building the
            // rest.
            bool bResult = false;
            string strSend = null;
            strSend += (char)0x1D;
            strSend += (char)0x68; //height
            strSend += (char)width;
            strSend += '\n';
            if (0 != m_iPortNo)
            {
                bResult = m_LPTControl.WriteLPT(strSend, m_iPortNo);
            }
            if (false == bResult)
            {
                return false;
            }
            strSend = null;
            strSend += (char)0x1D;
            strSend += 'w';//width
            strSend += (char)width;
            strSend += '\n';
            if (0 != m_iPortNo)
            {
                bResult = m_LPTControl.WriteLPT(strSend, m_iPortNo);
            }
            if (false == bResult)
            {
                return false;
            }
            strSend = null;
            strSend += (char)0x1D;
            strSend += 'k';
            strSend += (char)m;
            strSend += (char)height;
            strSend += szMsg;
            if (0 == m_iPortNo)
            {
                return false;
            }
            bResult = m_LPTControl.WriteLPT(strSend, m_iPortNo);
            return bResult;
        }
        private bool WriteConfirmCode(string szMsg)
        {
            // The newline makes the printer print the text as its own line.
            szMsg = szMsg + '\n';
            if (0 == m_iPortNo)
            {
                return false;
            }
            bool bResult = false;
            bResult = m_LPTControl.WriteLPT(szMsg, m_iPortNo);
            return bResult;
        }
        private bool WriteLineFeed()
        {
            string strSend = null;
            strSend += '\n';
            if (0 == m_iPortNo)
            {
                return false;
            }
            bool bResult = false;
            bResult = m_LPTControl.WriteLPT(strSend, m_iPortNo);
            return bResult;
        }
        /// <summary>
        /// Positions the image with converted ESC $ / GS $ coordinates and then sends
        /// ImageRasterHelper's black-and-white data wrapped as GS * (define) followed by GS / 0
        /// (print). It always returns true, and it calls WriteLPT even when m_iPortNo is 0.
        /// </summary>
        private bool WriteImage(System.Drawing.Bitmap bmp, Rectangle rect)
        {
            WritePosX(ConvertX(rect.Left));
            WritePosY(ConvertY(rect.Top));

            //黑白
            var data = ImageRasterHelper.ConvertBitmap(bmp, true);
            List<byte> cmdBytes = new List<byte>();
            cmdBytes.Add(0x1d);
            cmdBytes.Add(0x2a);
            cmdBytes.AddRange(data);
            cmdBytes.Add(0x1d);
            cmdBytes.Add(0x2f);
            cmdBytes.Add(0x00);

            m_LPTControl.WriteLPT(cmdBytes.ToArray(), m_iPortNo);
            return true;
        }
        //纸张的传感器控制 0x0c 8针打印机
        private bool WriteFeedControlPrinter(int iType)
        {
            string strSend = null;

            strSend += (char)0x1C;
            strSend += 'p';
            strSend += (char)iType;
            strSend += (char)0;
            if (0 == m_iPortNo)
            {
                return false;
            }
            bool bResult = false;
            bResult = m_LPTControl.WriteLPT(strSend, m_iPortNo);
            return bResult;
        }
        //写入字码到打印机
        private bool WriteStrToPrinter(string str)
        {
            bool bresult = false;
            if (0 == m_iPortNo)
            {
                return false;
            }
            bresult = m_LPTControl.WriteLPT(str, m_iPortNo);
            return bresult;
        }
        /// <summary>
        /// ESC $ takes the position as a low byte and then a high byte. For example, 300 is sent as
        /// 300 % 256 = 44 followed by 300 / 256 = 1.
        /// </summary>
        private bool WritePosX(int position)
        {
            string strSend = null;
            strSend += (char)0x1B;
            strSend += '$';
            strSend += (char)(position % 256);
            strSend += (char)(position / 256);
            if (0 == m_iPortNo)
            {
                return false;
            }
            bool bResult = false;
            bResult = m_LPTControl.WriteLPT(strSend, m_iPortNo);
            return bResult;
        }

        /// <summary>
        /// GS $ sets the vertical position inside the page-mode area, using the same low-then-high
        /// byte split as WritePosX.
        /// </summary>
        private bool WritePosY(int position)
        {
            string strSend = null;
            strSend += (char)0x1D;
            strSend += '$';
            strSend += (char)(position % 256);
            strSend += (char)(position / 256);
            if (0 == m_iPortNo)
            {
                return false;
            }
            bool bResult = false;
            bResult = m_LPTControl.WriteLPT(strSend, m_iPortNo);
            return bResult;
        }


        /// <summary>
        /// Always sends GS !, bypassing the m_iSendedFontSize cache that WriteFontSize_2 keeps.
        /// </summary>
        private bool WriteFontSize(int size)
        {
            string strSend = null;
            strSend += (char)0x1D;
            strSend += '!';
            strSend += (char)size;
            if (0 == m_iPortNo)
            {
                return false;
            }
            bool bResult = false;
            bResult = m_LPTControl.WriteLPT(strSend, m_iPortNo);
            return bResult;
        }
        /// <summary>
        /// 设置字体大小
        /// </summary>
        /// <param name="size">字头</param>
        private bool WriteFontSize_2(int size)
        {
            // A cache value of -1 means unknown, which is the state at start and after each Print,
            // so the first call always sends. The cache is updated before the port check, so a
            // call that finds no port still records the size.
            if (-1 != m_iSendedFontSize)
            {
                if (m_iSendedFontSize == size)
                {
                    return true;
                }
            }
            m_iSendedFontSize = size;
            string strSend = null;
            strSend += (char)0x1D;
            strSend += '!';
            strSend += (char)size;
            if (0 == m_iPortNo)
            {
                return false;
            }
            bool bResult = false;
            bResult = m_LPTControl.WriteLPT(strSend, m_iPortNo);
            return bResult;
        }
        /// <summary>
        /// 加粗
        /// </summary>
        /// <param name="bIsBlack"></param>
        private bool WriteFontBlack_2(bool bIsBlack)
        {
            // Caches bold as 1 or 0 and uses -1 for unknown, so repeated calls with the same value
            // send nothing and return true. The ESC E byte is that same 1 or 0.
            if (-1 != m_iSendedFontBlack)
            {
                if ((bIsBlack ? 1 : 0) == m_iSendedFontBlack)
                {
                    return true;
                }
            }
            m_iSendedFontBlack = bIsBlack ? 1 : 0;
            string strSend = null;
            strSend += (char)0x1B;
            strSend += 'E';
            strSend += (char)(m_iSendedFontBlack);
            if (0 == m_iPortNo)
            {
                return false;
            }
            bool bResult = false;
            bResult = m_LPTControl.WriteLPT(strSend, m_iPortNo);
            return bResult;
        }
        //设置切纸位置
        private bool WriteSetCutPositionCmd(int position)
        {
            // Returns false without sending when no port is open. The command bytes come from
            // SetCutPositionCommand.
            bool res = false;
            string strSend = new SetCutPositionCommand(position).Command;
            if (0 != m_iPortNo)
            {
                res = m_LPTControl.WriteLPT(strSend, m_iPortNo);
            }

            return res;
        }

        //暂时
        private bool WriteSaveCutPositionVolatileCmd()
        {
            bool res = false;
            string strSend = new SaveCutPositionVolatileCommand().Command;
            if (0 != m_iPortNo)
            {
                res = m_LPTControl.WriteLPT(strSend, m_iPortNo);
            }

            return res;
        }

        //保存
        private bool WriteSaveCutPositionCmd()
        {
            bool res = false;
            string strSend = new SaveCutPositionCommand().Command;
            if (0 != m_iPortNo)
            {
                res = m_LPTControl.WriteLPT(strSend, m_iPortNo);
            }

            return res;
        }

        private bool WriteGoHome(int Step)
        {
            string strSend = null;
            strSend += (char)0x1B;
            strSend += 'M';
            strSend += (char)(Step);
            if (0 == m_iPortNo)
            {
                return false;
            }
            bool bResult = false;
            bResult = m_LPTControl.WriteLPT(strSend, m_iPortNo);
            return bResult;
        }

        //设置Tab
        private bool WriteSetupTab(string strTabValues)
        {
            // Each comma-separated entry is parsed as an integer and sent as one byte, and a NUL
            // ends the list. For example, "8,16,24" becomes ESC D 8 16 24 0. A non-numeric entry
            // makes int.Parse throw.
            string[] tabs = strTabValues.Split(',');
            string strSend = null;
            strSend += (char)0x1B;
            strSend += 'D';
            for (int loop = 0; loop < tabs.Length; loop++)
            {
                strSend += (char)(int.Parse(tabs[loop]));
            }

            strSend += (char)0X00;
            if (0 == m_iPortNo)
            {
                return false;
            }
            bool bResult = false;
            bResult = m_LPTControl.WriteLPT(strSend, m_iPortNo);
            return bResult;
        }


        //设置页面显示区域
        private bool WritePrintArea(int x, int y, int width, int height)
        {
            // ESC W takes four 16-bit values (x, y, width, height), each sent low byte first. For
            // example, x = 600 is sent as 88 and then 2.
            string strSend = null;
            strSend += (char)0x1B;
            strSend += (char)0x57;
            strSend += (char)(x % 256);
            strSend += (char)(x / 256);
            strSend += (char)(y % 256);
            strSend += (char)(y / 256);
            strSend += (char)(width % 256);
            strSend += (char)(width / 256);
            strSend += (char)(height % 256);
            strSend += (char)(height / 256);
            if (0 == m_iPortNo)
            {
                return false;
            }
            bool bResult = false;
            bResult = m_LPTControl.WriteLPT(strSend, m_iPortNo);
            return bResult;
        }
        /// <summary>
        /// A single direction byte follows ESC T; BeforePrint passes 0 for portrait and 1 when
        /// Landscape is set.
        /// </summary>
        private bool WritePageDirection(int nDirection)
        {
            string strSend = null;
            strSend += (char)0x1B;
            strSend += (char)0x54;
            strSend += (char)nDirection;
            if (0 == m_iPortNo)
            {
                return false;
            }
            bool bResult = false;
            bResult = m_LPTControl.WriteLPT(strSend, m_iPortNo);
            return bResult;
        }
        private bool WriteQRCodeSize(int size)
        {
            string strSend = null;
            strSend += (char)0x1D;
            strSend += (char)0x28;
            strSend += (char)0x46;
            strSend += (char)0x04;
            strSend += (char)0x00;
            strSend += (char)0x01;
            strSend += (char)0x00;
            // The size is sent as two bytes, low byte first, in the same way as the cut-position
            // adjustment in SetCutPositionCommand.
            strSend += (char)(size % 256);
            strSend += (char)(size / 256);
            if (0 == m_iPortNo)
            {
                return false;
            }
            bool bResult = false;
            bResult = m_LPTControl.WriteLPT(strSend, m_iPortNo);
            return bResult;
        }
        //写内容到Printer可能未开启
        private bool WritePrinter_2(string str)
        {
            bool bResult = false;
            if (0 == m_iPortNo)
            {
                return false;
            }

            bResult = m_LPTControl.WriteLPT(str, m_iPortNo);
            return bResult;
        }
        #region WinPrinter
        [DllImport("kernel32.dll", EntryPoint = "GetCommState")]
        public static extern int GetCommState(int nCid, ref DCB lpDCB);

        [DllImport("kernel32.dll", EntryPoint = "SetCommState")]
        public static extern int SetCommState(int hCommDev, ref DCB lpDCB);


        [DllImport("gdi32.dll", EntryPoint = "GetDeviceCaps")]
        private static extern int GetDeviceCaps(int hdc, int nIndex);    //取得设备能力函数

        #endregion

        #region Public Methods

        /// <summary>
        /// Disposes the static SerialPort if it is open, closes the LPT handle and resets the port
        /// number to 0, then clears both flags. An exception anywhere in this path makes it return
        /// false.
        /// </summary>
        public bool Close()
        {
            try
            {
                if (m_iPortNo != 0)
                {
                    if (serialPort != null && serialPort.IsOpen)
                    {
                        serialPort.Close();
                        serialPort.Dispose();
                        serialPort = null;
                    }
                    m_LPTControl.CloseLPT(ref m_iPortNo);
                    m_iPortNo = 0;
                }

                m_bIsOpened = false;
                m_bInit = false;

                return true;
            }
            catch
            {
            }
            return false;
        }

        /// <summary>
        /// 打开钱箱
        /// </summary>
        /// <returns></returns>
        public bool OpenCashDrawer()
        {
            // Returns true whatever Write reports.
            byte[] openBytes = new byte[] { 0x1B, 0x70, 0x00, 0x32, 0xC8 };
            Write(openBytes);
            return true;
        }

        public bool Open(string portName)
        {
            // A second Open on an instance already marked open returns true without reopening.
            if (m_bIsOpened)
            {
                return true;
            }

            if (portName.Contains("COM"))
            {
                try
                {
                    serialPort = new SerialPort();
                    // A name such as "COM3:115200" splits into the port "COM3" and a baud rate of
                    // 115200. Without a colon the baud rate defaults to 9600, and a non-numeric
                    // suffix makes int.Parse throw into the catch below.
                    var coms = portName.Split(":".ToCharArray());
                    serialPort.PortName = coms[0];
                    serialPort.BaudRate = coms.Count() > 1 ? int.Parse(coms[1]) : 9600;
                    serialPort.Parity = Parity.None;
                    serialPort.DataBits = 8;
                    serialPort.StopBits = StopBits.One;
                    serialPort.Handshake = Handshake.RequestToSend;
                    serialPort.ReadTimeout = 500;
                    serialPort.WriteTimeout = 500;
                    serialPort.DtrEnable = true;
                    serialPort.Open();
                    if (serialPort.IsOpen)
                    {
                        // The gb18030 encoding applies only to text written through this
                        // SerialPort, while the probe itself writes the ESC @ bytes directly.
                        serialPort.Encoding = System.Text.Encoding.GetEncoding("gb18030");

                        byte[] initArray = new byte[] { 0x1B, 0x40 };
                        serialPort.Write(initArray, 0, initArray.Length);
                    }
                    // The SerialPort is closed and released right after the probe, so all later
                    // printing goes through the LPTControl handle rather than this object.
                    serialPort.Close();
                    serialPort.Dispose();
                    serialPort = null;

                }
                catch (Exception)
                {
                    serialPort.Close();
                    serialPort.Dispose();
                    serialPort = null;
                }

                // The full portName, including any baud suffix, is passed to OpenLPT. On success
                // the initialize command is sent unless m_bInit already records an earlier one.
                var lret = m_LPTControl.OpenLPT(portName, ref m_iPortNo);
                if (lret)
                {
                    if (false == m_bInit)
                    {
                        Initialize();
                    }
                }
                return lret;
            }
            else
            {

                // For non-COM names a failed OpenLPT is followed by CloseLPT on the same port
                // number, and the result becomes m_bIsOpened.
                var ret = m_LPTControl.OpenLPT(portName, ref m_iPortNo);
                if (ret == false)
                {
                    ret = false;
                    m_LPTControl.CloseLPT(ref m_iPortNo);
                }
                m_bIsOpened = ret;
                return ret;
            }
        }

        public struct DCB
        {
            public int DCBlength;      // sizeof(DCB)  
            public int BaudRate;       // 当前波特率  
            public int fBitFields;     // 各个位域   
            public int wReserved;      // 未用，必须设置为0  
            public int XonLim;         // 发送XON字符之前在缓冲区中的最小可用字节数   
            public int XoffLim;
            public byte ByteSize;      // 数据位，范围：4-8  
            public byte Parity;        // 奇偶校验，取值为：0-4，分别对应表示：NOPARITY，ODDPARITY，  
            //                                             EVENPARITY，MARKPARITY，SPACEPARITY  
            public byte StopBits;      // 停止位，取值为：0,1,2 分别对应：ONESTOPBIT, ONE5STOPBITS, TWOSTOPBITS  
            public byte XonChar;       // 发送和接收的XON字符   
            public byte XoffChar;      // 发送和接收的XOFF字符   
            public byte ErrorChar;     // 检测到奇偶错时，取代奇偶位的字符。   
            public byte EofChar;       // 表示数据结束的字符  
            public byte EvtChar;       // 事件字符，当接收到此字符时，会产生一个EV_RXFLAG通知  
            public int wReserved1;     // 未用  

        }
        public void DrawString(Graphics graphics, string str, Font font, Brush brush, int x, int y)
        {
            // Each character of "\r\n" acts as a separate separator and empty entries are removed.
            // For example, "a\r\n\r\nb" prints two lines, "a" and "b", and blank lines disappear.
            string[] lines = str.Split("\r\n".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
            foreach (var line in lines)
            {
                // Every line is sent between SetFont and ResetFont, which the cache reduces to
                // only the bold changes actually needed.
                SetFont(font);
                WriteStrToPrinter(line + "\r\n");
                ResetFont();
            }
        }

        /// <summary>
        /// 打印字符串
        /// </summary>
        /// <param name="str">字符串</param>
        /// <param name="font">字体</param>
        /// <param name="brush"></param>
        /// <param name="rectangle">矩形</param>
        public bool DrawString(Graphics graphics, string str, Font font, Brush brush, System.Drawing.Rectangle rectangle)
        {
            // Fonts are set first so the bold and size state is in place before the page area and
            // text arrive, and a failure here means no port is open.
            bool bResult = WriteFont(font);
            if (false == bResult)
            {
                return false;
            }

            // Only the 18 and 19 sizes, which WriteFont maps to enlarged sizes, get a leading
            // newline.
            if (font.Size > 12)
            {
                if (18 == font.Size)
                {
                    str = "\n" + str;
                }
                else if (19 == font.Size)
                {
                    str = "\n" + str;
                }
            }

            bResult = SetPageArea(rectangle.Left, rectangle.Top, rectangle.Width, rectangle.Height);
            if (false == bResult)
            {
                //打印机已经关闭
                return false;
            }
            // The array holds pairs: each even-index full-width mark is replaced by the ASCII mark
            // after it, so "，" becomes "," and "（" becomes "(", giving five replacements in all.
            string[] mark = { "，", ",", "·", ".", "—", "-", "（", "(", "）", ")" };
            for (int i = 0; i < mark.Count() / 2; i++)
            {
                str = str.Replace(mark[i * 2], mark[i * 2 + 1]);
            }
            bResult = WritePrinter(str);
            if (false == bResult)
            {
                //打印机已经关闭
                return false;
            }
            // ResetFont runs only after a successful write, and an early return leaves the bold
            // and size settings active.
            ResetFont();
            return true;
        }
        public void DrawImage(Graphics graphics, System.Drawing.Bitmap bitmap, System.Drawing.Rectangle rectangle)
        {
            WriteImage(bitmap, rectangle);
        }

        #region barcode
        /// <summary>
        /// 1. 设置条码字符的打印位置
        /// </summary>
        /// <param name="position"></param>
        private void WriteBarCodeTitlePosition(int position)
        {
            string strSend = null;
            strSend += (char)0x1D;
            strSend += 'f';
            strSend += (char)(position);
            m_LPTControl.WriteLPT(strSend, m_iPortNo);
        }

        /// <summary>
        /// GS H 打印条码标题
        /// </summary>
        /// <param name="num"></param>
        private void WriteBarCodeTitle(int num)
        {
            // GS H chooses where the human-readable digits print. PrinterBar passes the fixed
            // values 0 and 2, while DrawBarCodeEx passes the caller's value.
            string strSend = null;
            strSend += (char)0x1D;
            strSend += 'H';
            strSend += (char)(num);
            m_LPTControl.WriteLPT(strSend, m_iPortNo);
        }

        /// <summary>
        /// GS h sets the bar height, which defaults to 162.
        /// </summary>
        private void WriteBarCodeHeight(int height = 162)
        {
            string strSend = null;
            strSend += (char)0x1D;
            strSend += 'h';
            strSend += (char)height;
            m_LPTControl.WriteLPT(strSend, m_iPortNo);
        }
        /// <summary>
        /// GS w sets the module width, fixed at 2.
        /// </summary>
        private void WriteBarCodeWidth()
        {
            string strSend = null;
            strSend += (char)0x1D;
            strSend += 'w';
            strSend += (char)0x02;
            m_LPTControl.WriteLPT(strSend, m_iPortNo);
        }
        /// <summary>
        /// Sends GS k 'I', the CODE128 form with a length byte, as one write and then the data as a
        /// second write. The data starts in code set "{C", where each digit pair becomes one byte.
        /// An odd final digit is sent after "{A", and a line feed follows the data.
        /// </summary>
        public void DrawBar(string strSerial)
        {
            string strSend = null;
            string strPreset = "{A";
            string strCdoe128 = "{C";

            strSend += (char)0x1D;
            strSend += 'k';
            strSend += 'I';
            // The length counts the data before the line feed. For example, "12345" gives 2 + 2 +
            // 1 × 3 = 7, made of "{C" plus the bytes 12 and 34 plus "{A" plus "5". "1234" gives 2
            // + 2 = 4.
            strSend += (char)(2 + strSerial.Length / 2 + (strSerial.Length % 2) * 3);

            m_LPTControl.WriteLPT(strSend, m_iPortNo);

            if (strSerial.Length % 2 == 0)
            {
                strSend = strCdoe128;
                for (int i = 0; i < strSerial.Length / 2; i++)
                {
                    string strTmp = strSerial.Substring(i * 2, 2);
                    // Each two-digit pair is parsed as a number from 0 to 99 and sent as one byte,
                    // and a non-digit pair makes int.Parse throw.
                    strSend += (char)int.Parse(strTmp);
                }
                strSend += (char)0x0A;
            }
            else
            {
                string strTmp1 = strSerial.Substring(0, strSerial.Length - 1);

                strSend = strCdoe128;
                for (int i = 0; i < strTmp1.Length / 2; i++)
                {
                    string strTmp2 = strTmp1.Substring(i * 2, 2);
                    strSend += (char)int.Parse(strTmp2);
                }
                strSend += strPreset;
                strSend += strSerial.Substring(strSerial.Length - 1);
                strSend += (char)0x0A;
            }
            m_LPTControl.WriteLPT(strSend, m_iPortNo);
        }
        /// <summary>
        /// 打印一行条码
        /// </summary>
        /// <param name="strSerial"></param>
        /// <param name="rectangle"></param>
        private void PrinterBar(string strSerial, Rectangle rectangle)
        {
            // The area is widened by 10 before conversion, and it is set once for both barcodes
            // that follow.
            this.SetPageArea(rectangle.Left, rectangle.Top, rectangle.Width + 10, rectangle.Height);
            WriteBarCodeTitle(0);//打印条码字符

            WriteBarCodeHeight();
            WriteBarCodeWidth();

            // Prints the same serial twice: first with title position 0, then with title position
            // 2.
            DrawBar(strSerial);
            WriteBarCodeTitle(2);
            DrawBar(strSerial);
        }

        /// <summary>
        /// Works like DrawBar, using the same length formula and digit-pair encoding, but takes the
        /// title position and height from the caller. It sends no line feed and instead ends with a
        /// separate single 0x00 write.
        /// </summary>
        public void DrawBarCodeEx(int nShowChar, int nSize, string code)
        {
            WriteBarCodeTitle(nShowChar);
            WriteBarCodeHeight(nSize);
            WriteBarCodeWidth();
            string strSend = null;
            string strPreset = "{A";
            string strCdoe128 = "{C";

            strSend += (char)0x1D;
            strSend += 'k';
            strSend += 'I';
            strSend += (char)(2 + code.Length / 2 + (code.Length % 2) * 3);

            m_LPTControl.WriteLPT(strSend, m_iPortNo);

            if (code.Length % 2 == 0)
            {
                strSend = strCdoe128;
                for (int i = 0; i < code.Length / 2; i++)
                {
                    string strTmp = code.Substring(i * 2, 2);
                    strSend += (char)int.Parse(strTmp);
                }
            }
            else
            {
                string strTmp1 = code.Substring(0, code.Length - 1);

                strSend = strCdoe128;
                for (int i = 0; i < strTmp1.Length / 2; i++)
                {
                    string strTmp2 = strTmp1.Substring(i * 2, 2);
                    strSend += (char)int.Parse(strTmp2);
                }
                strSend += strPreset;
                strSend += code.Substring(code.Length - 1);
            }
            m_LPTControl.WriteLPT(strSend, m_iPortNo);

            var b00 = new byte[] { 0x00 };
            m_LPTControl.WriteLPT(b00, m_iPortNo);
        }
        #endregion
        /// <summary>
        /// In line mode the rectangle's X is used as the title position and the height is fixed at
        /// 55. Otherwise the page-mode PrinterBar path is used and LineMode is set back to true.
        /// </summary>
        public void DrawBarCode(Graphics graphics, string code, System.Drawing.Rectangle rectangle)
        {
            if (true == LineMode)
            {
                DrawBarCodeEx(rectangle.X, 55, code);
                return;
            }

            PrinterBar(code, rectangle);
            LineMode = true;
        }

        /// <summary>
        /// 打印二维码
        /// </summary>
        /// <param name="code"></param>
        /// <param name="rectangle"></param>
        public bool DrawQRCode(Graphics graphics, string code, System.Drawing.Rectangle rectangle)
        {
            // Moves the top edge up by 14, clamping it at 0, and later raises the width and height
            // to at least 102.
            int FSY = rectangle.Y - 14 < 0 ? 0 : rectangle.Y - 14;
            rectangle = new Rectangle(rectangle.X, FSY, rectangle.Width, rectangle.Height);
            int lineHeight = 24;
            string strPageAutoNewline = "";
            if (false == string.IsNullOrEmpty(strPageAutoNewline))
            {
                if (strPageAutoNewline.Trim() == "1")
                {
                    lineHeight = 21;
                }
            }
            if (102 > rectangle.Width)
            {
                rectangle.Width = 102;
            }
            if (102 > rectangle.Height)
            {
                rectangle.Height = 102;
            }
            int nImageHeight = 0;
            nImageHeight = 192;
            // The QR image is rescaled to a fixed 192 × 192 bitmap before it is rasterized.
            Image img = QRCodeHandler.CreateQRCode(code, "Byte", 4, 0, "L");
            Bitmap bmp = new Bitmap(img, nImageHeight, nImageHeight);
            // With 192 rows, lines = 8 and remainder = 0, so h = 8 × 192 × 3 = 4608, and h / 3 /
            // 192 gives the 8 bands written below.
            int lines = nImageHeight / 24;
            int remainder = nImageHeight % 24;
            int h = lines * nImageHeight * 3;
            if (0 < remainder)
            {
                h += nImageHeight * 3;
            }
            int index = 0;
            byte[] grayByte = new byte[32768];
            byte[] commandByte = new byte[3] { 0, 0, 0 };
            // Runs bmp.Height / 24 + 1 = 9 passes. Each pass emits 3 bytes for each of the 192
            // columns, for 24 vertical pixels. The ninth pass covers rows past the bottom and
            // yields only zero bytes, and 9 × 576 = 5184 bytes fits in the 32768-byte buffer.
            for (int k = 0; k < (bmp.Height / 24 + 1); k++)
            {
                for (int x = 0; x < bmp.Width; x++)
                {
                    for (int y = 0; y < 24; y++)
                    {
                        if ((k * 24) + y < bmp.Height)
                        {
                            // A pixel with a red value of 0 counts as black, and the top pixel
                            // goes in the high bit. For example, y = 0 adds 128 to byte 0, and y =
                            // 9 adds 128 >> 1 = 64 to byte 1.
                            if (bmp.GetPixel(x, (k * 24) + y).R == 0) { commandByte[y / 8] += (byte)(128 >> (y % 8)); };
                        }
                    }
                    grayByte[index] = commandByte[0];
                    grayByte[index + 1] = commandByte[1];
                    grayByte[index + 2] = commandByte[2];
                    index += 3;

                    commandByte[0] = 0;
                    commandByte[1] = 0;
                    commandByte[2] = 0;
                }
            }
            // lineHeight starts at 24 and is multiplied by the integer part of the density
            // height-to-width ratio, and the scaling is skipped when either value is 0.
            var swhidth = DensityManager.Instance.GetWidth(this.Density);
            var swheight = DensityManager.Instance.GetHeight(this.Density);
            if (swhidth!=0 && swheight!=0)
            {
                lineHeight *= (int)(swheight / swhidth);
            }
            List<byte> borders = new List<byte>();
            // Only the first two bytes are used as the ESC * low/high width, which gives 192 and 0
            // on a little-endian machine.
            byte[] widthBytes = BitConverter.GetBytes(nImageHeight);

            // ESC 3 sets the line spacing to 0x18 (24 dots), which is the height of one band, so
            // the bands stack without gaps.
            borders.Add(0x1b);
            borders.Add(0x33);
            borders.Add(0x18);
            var ret = m_LPTControl.WriteLPT(borders.ToArray(), m_iPortNo);
            if (!ret)
            {
                return false;
            }
            borders.Clear();
            for (int i = 0; i < (h / 3 / nImageHeight); i++)
            {
                // Each band gets its own page area, lineHeight tall and offset down by lineHeight
                // × (i + 1) dots from the converted top. Its width is the larger of 192 and the
                // rectangle width.
                SetPageAreaEx(rectangle.Left, rectangle.Top, nImageHeight > rectangle.Width ? nImageHeight : rectangle.Width, lineHeight, lineHeight * (i + 1));
                byte[] grayLine = new byte[nImageHeight * 3];
                Array.Copy(grayByte, nImageHeight * 3 * i, grayLine, 0, nImageHeight * 3);
                // ESC * in mode 0x21, with 3 bytes per column, sends one 24-row band.
                borders.Add(0x1b);
                borders.Add(0x2a);
                borders.Add(0x21);
                borders.Add(widthBytes[0]);
                borders.Add(widthBytes[1]);
                borders.AddRange(grayLine);
                ret = m_LPTControl.WriteLPT(borders.ToArray(), m_iPortNo);
                if (!ret)
                {
                    return false;
                }
                borders.Clear();
            }
            // After the bands, ESC 3 sets the line spacing to 0x1e.
            borders.Add(0x1b);
            borders.Add(0x33);
            borders.Add(0x1e);
            ret = m_LPTControl.WriteLPT(borders.ToArray(), m_iPortNo);
            if (!ret)
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// 初始化打印机
        /// </summary>
        /// <returns></returns>
        public bool Initialize()
        {
            return WriteInitialize();
        }

        /// <summary>
        /// 开始打印页
        /// </summary>
        /// <returns></returns>
        public bool BeforePrint()
        {
            // Enters page mode and then sets the direction from Landscape, returning false at the
            // first write that fails. On success it clears LineMode so DrawBarCode uses the
            // page-mode path.
            bool bResult = WritePageMode();
            if (false == bResult)
            {
                //打印机已经关闭
                return false;
            }

            bResult = WritePageDirection(this.Landscape == false ? 0 : 1);
            if (false == bResult)
            {
                //打印机已经关闭
                return false;
            }
            LineMode = false;
            return true;
        }

        /// <summary>
        /// 结束打印至打印机
        /// </summary>
        /// <param name="bLineMode">是为线下,默认为不否</param>
        /// <returns></returns>
        public bool Print(bool bLineMode = false)
        {
            // The page buffer is printed and standard mode restored only when the caller says the
            // job was not in line mode.
            if (false == bLineMode)
            {
                WritePrintCloseCmd();
            }
            // "走切" sends GS V 'B' 0, "只切" sends GS V 0, and "只走" sends a single line feed. Any
            // other non-empty value sends nothing, and a null or empty CutType falls back to
            // feed-and-cut. The write results are ignored, and the method always returns true.
            if (!string.IsNullOrEmpty(cutType))
            {
                if (cutType == "走切")
                {
                    WriteCharCutPaper_2(0);
                }
                else if (cutType == "只切")
                {
                    WriteCharCutPaper(0);
                }
                else if (cutType == "只走")
                {
                    WriteLineFeed();
                }
            }
            else
            {
                WriteCharCutPaper_2(0);
            }

            // Resetting both caches to -1 forces the next job to resend its bold and size
            // commands.
            m_iSendedFontSize = -1;
            m_iSendedFontBlack = -1;
            return true;
        }

        /// <summary>
        /// 打印不切纸，升纸两行
        /// </summary>
        /// <param name="bLineMode"></param>
        /// <returns></returns>
        public bool PrintNoCut(bool bLineMode)
        {
            // Instead of a cut this sends a single line feed, and it returns true whatever the
            // writes report.
            if (false == bLineMode)
            {
                WritePrintCloseCmd();
            }
            WriteLineFeed();
            return true;
        }

        /// <summary>
        /// 写入打印数据
        /// </summary>
        /// <param name="bytes"></param>
        /// <returns></returns>
        public bool Write(byte[] bytes)
        {
            // Sends the bytes as given, with no port-number check in front.
            return m_LPTControl.WriteLPT(bytes, m_iPortNo);
        }

        /// <summary>
        /// 页面模式打印
        /// </summary>
        /// <returns></returns>
        public bool SetPageMode()
        {
            bool bResult = WritePageMode();
            if (false == bResult)
            {
                //打印机已经关闭
                return false;
            }
            return bResult;
        }
        /// <summary>
        /// 设置切纸机位置
        /// </summary>
        /// <param name="position"></param>
        /// <returns></returns>
        public bool SetCutPosition(int position)
        {
            // Sends the adjustment first, then the volatile save, then the persistent save. Only
            // the last write's result is returned.
            this.WriteSetCutPositionCmd(position);
            this.WriteSaveCutPositionVolatileCmd();

            return this.WriteSaveCutPositionCmd();
        }

        /// <summary>
        /// 打印完后进行切纸
        /// </summary>
        /// <returns></returns>
        public bool FeedAndCut()
        {
            return WriteCharCutPaper_2(0);
        }

        /// <summary>
        /// 设置页面显示区域
        /// </summary>
        /// <param name="x">起点X</param>
        /// <param name="y">起点Y</param>
        /// <param name="width">宽度</param>
        /// <param name="height">高度</param>
        /// <returns></returns>
        public bool SetPageArea(int x, int y, int width, int height)
        {
            // All four values are converted through DensityManager before they reach ESC W.
            bool bResult = WritePrintArea(ConvertX(x), ConvertY(y), ConvertX(width), ConvertY(height));
            if (false == bResult)
            {
                //打印机已经关闭
                return false;
            }
            return bResult;
        }
        /// <summary>
        /// 设置页面显示区域
        /// </summary>
        /// <param name="x">起点X</param>
        /// <param name="y">起点Y</param>
        /// <param name="width">宽度</param>
        /// <param name="height">高度</param>
        /// <param name="delta">Y方向偏移量</param>
        /// <returns></returns>
        public bool SetPageAreaEx(int x, int y, int width, int height, int delta = 0)
        {
            // Only x, y and width are converted; height and delta are already in printer units,
            // and delta is added after the Y conversion.
            bool bResult = WritePrintArea(ConvertX(x), ConvertY(y) + delta, ConvertX(width), height);
            if (false == bResult)
            {
                //打印机已经关闭
                return false;
            }
            return bResult;
        }

        /// <summary>
        /// 写字体设置指令
        /// </summary>
        /// <param name="font"></param>
        private bool WriteFont(Font font)
        {
            // Size mapping: 19 gives 17 and 18 gives 1, while any other size above 16 (for example
            // 17.5) gives 16 and everything else gives 0. Both values go through the cached
            // writers, so unchanged settings send nothing.
            bool bResult = WriteFontBlack_2(font.Bold);
            if (false == bResult)
            {
                return false;
            }
            int size = 0;
            if (font.Size == 19)
            {
                size = 17;
            }
            else if (font.Size == 18)
            {
                size = 1;
            }
            else if (font.Size > 16)
            {
                size = 16;
            }
            return WriteFontSize_2(size);
        }

        /// <summary>
        /// 写字体设置指令,不允许失败
        /// </summary>
        /// <param name="font"></param>
        private void SetFont(Font font)
        {
            // Both branches request size 0, so only the bold state changes with the font.
            WriteFontBlack_2(font.Bold);
            if (font.Size > 12)
            {
                WriteFontSize_2(0);
            }
            else
            {
                WriteFontSize_2(0);
            }
        }

        private void ResetFont()
        {
            // Returns the printer to non-bold, size 0, which the cache skips when the printer is
            // already in that state.
            WriteFontBlack_2(false);
            WriteFontSize_2(0);
        }

        private int ConvertX(int value)
        {
            // DensityManager turns a layout coordinate into a printer coordinate for the current
            // Density key.
            return DensityManager.Instance.ConvertX(this.Density, value);
        }

        private int ConvertY(int value)
        {
            return DensityManager.Instance.ConvertY(this.Density, value);
        }

        #endregion

        #region Member Variables
        private static object m_LockObject = new object();
        /// <summary>
        /// Static, so an Open or Close on one instance replaces or disposes the port that every
        /// instance sees.
        /// </summary>
        private static SerialPort serialPort = null;
        private string cutType;     //切纸模式
        /// <summary>
        /// 0 means no port is open; OpenLPT fills it in and CloseLPT receives it by reference
        /// before Close resets it.
        /// </summary>
        private int m_iPortNo;          //当前使用的端口
        private bool m_bIsOpened;       //是否已经打开打印机
        private bool m_bInit;           //是否已经初始化密度配置
        private string m_LPTName;       //端口名称,LPT1, LPT2, COM1, COM2, COM3, COM4, USB

        private string m_PaperWidth;        //纸张规格
        /// <summary>
        /// Both caches hold -1 until the first send and again after each Print.
        /// </summary>
        private int m_iSendedFontSize = -1;      //字体大小值,打印上次需要发字体指令的时候发送，如果当前一致就不需要再次发送
        private int m_iSendedFontBlack = -1;     //是否打印粗体,打印上次需要发字体指令的时候发送，如果当前一致就不需要再次发送

        private LPTControl m_LPTControl = new LPTControl();
        private byte[] m_escArray = new byte[] { 0x00, 0x11, 0x22, 0x33, 0x44, 0x55, 0x66, 0x77 };

        #endregion


        #endregion
    }

    
}
