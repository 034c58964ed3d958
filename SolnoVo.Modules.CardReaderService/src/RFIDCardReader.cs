/*
 * Reads card numbers from an RFID reader over a serial port and keeps the most recent number for
 * GetChipNo. The SerialPort, the reading flag and the stored number are static, so all instances
 * share one port and one result. Open attaches the data handler and opens the port. The handler
 * decodes each frame through ReadPort into a ten-digit decimal number. Close detaches the handler
 * and clears the stored number.
 */
using static SolnoVo.Contract.Global;
using SolnoVo.Contract.Interface.CardReaderService;
using SolnoVo.Contract.Interface.LogService;
using SolnoVo.Infrastructure.Helper;
using System;
using System.IO.Ports;
using System.Text;
using System.Threading;

namespace SolnoVo.Modules.CardReaderService
{
    public class RFIDCardReader : ICardReader
    {
        /// <summary>
        /// These are per-instance copies of the settings; the shared port keeps the values it was
        /// built with, even when a later instance receives different ones.
        /// </summary>
        private int _port = 1;
        private int _baudRate = 9600;
        /// <summary>
        /// One port is shared by all instances; it is created in the constructor and replaced only
        /// on re-initialization.
        /// </summary>
        private static SerialPort com = null;

        /// <summary>
        /// 判断是否正在读取RFID
        /// </summary>
        private static bool _isReading = false;

        /// <summary>
        /// The last decoded card number. It is null before any Open or Close, emptied by both, and
        /// set only by the data handler when a non-empty number arrives.
        /// </summary>
        private static string _cardData;

        StringBuilder builder = new StringBuilder();

        private ILogService _logService=Container.GetExportedValue<ILogService>();

        public RFIDCardReader(bool isReInitialization, int port, int baudRate)
        {
            this._port = port;
            this._baudRate = baudRate;
            
            // If a port already exists and no re-initialization is requested, the existing port
            // and its settings are kept, whether or not the port is open.
            if (!isReInitialization && com != null) { return; }
            // The old port is closed and then disposed before it is replaced. The finally ensures
            // Dispose runs even if Close throws, although that exception still leaves the
            // constructor.
            if (isReInitialization && com != null)
            {
                try
                {
                    com.Close();
                }
                finally
                {
                    com.Dispose();
                }
            }
            com = new SerialPort();
            // For example, port 3 gives the name COM3. The port is only configured here; Open
            // opens it later.
            com.PortName = string.Format("COM{0}", this._port);
            com.BaudRate = this._baudRate;
            com.DataBits = 8;
            com.StopBits = StopBits.One;
            // A read waits at most 500 ms before throwing TimeoutException, which ReadPort
            // catches.
            com.ReadTimeout = 500;
        }

        #region "属性"

        /// <summary>
        /// 获取读卡器类型
        /// </summary>
        public ReaderType ReaderType
        {
            get 
            {
                return ReaderType.ID;
            }
        }

        /// <summary>
        /// 获取一个值用以表示读卡器名称
        /// </summary>
        public string Name
        {
            get 
            {
                return ResourceHelper.ToResourceString("RFID读卡器");
            }
        }

        /// <summary>
        /// 获取身份证读卡器类型
        /// </summary>
        public IDCardReaderType IDCardReaderType 
        {
            get 
            {
                return IDCardReaderType.RFID;
            }
        }
        #endregion

        /// <summary>
        /// 拒绝蜂鸣
        /// </summary>
        public void Beep()
        {

        }

        /// <summary>
        ///  关闭端口
        /// </summary>
        public void Close()
        {
            try
            {
                // Returning here still runs the finally block, so the shared state is reset even
                // when no port exists.
                if (com == null) return;
                if (com.IsOpen)
                {
                    this._logService.WriteBuriedPointLog("CardReaderService", "Close", "关闭读卡器");
                    // Removing the handler matches only a delegate bound to this same instance,
                    // and it happens only while the port is open.
                    com.DataReceived -= com_DataReceive;
                    com.Close();
                }
            }
            catch (Exception ex) {
                this._logService.WriteBuriedPointLog("CardReaderService", "Close", "关闭读卡器时发生异常"+ex.ToString());
            }
            finally
            {
                // Runs on every path, so after Close GetChipNo returns an empty string and the
                // handler ignores late data.
                _cardData = string.Empty;
                _isReading = false;                
            }
        }

        /// <summary>
        /// 获取芯片号
        /// </summary>
        public string GetChipNo()
        {
            // Returns whatever the handler last stored. The same number is returned again until
            // Close, or an Open that actually opens the port, clears it.
            this._logService.WriteBuriedPointLog("CardReaderService", "GetChipNo", _cardData);
            return _cardData;
        }

        /// <summary>
        /// 打开指定的串行端口连接并设置IsOpen属性 
        /// </summary>
        public bool Open(int retryCount = 1)
        {
            try
            {
                // An already open port is reused: only the reading flag is switched back on, and
                // the stored number is kept.
                if (com != null && com.IsOpen)
                {
                    _isReading = true;
                    return true;
                }

                // Cleared before the handler is attached, so a number from an earlier session is
                // not reported.
                _cardData = string.Empty;

                com.DataReceived += new SerialDataReceivedEventHandler(com_DataReceive);

                com.Open();
                this._logService.WriteBuriedPointLog("CardReaderService", "Open", "打开了端口");
                _isReading = true;
                return true;
            }
            catch (Exception ex)
            {
                // With the default count of 1 there are at most two attempts. The first failure
                // closes and resets state, waits 500 ms and calls Open(0). A second failure is
                // logged with its exception and returns false.
                if (retryCount > 0)
                {
                    this._logService.WriteBuriedPointLog("CardReaderService", "Open", "重试打开端口");
                    this.Close();
                    Thread.Sleep(500);
                    return this.Open(retryCount = retryCount - 1);
                }
                else if (retryCount == 0) {
                    this._logService.WriteBuriedPointLog("CardReaderService", "Open", "打开读卡器时发生异常" + ex.ToString());
                }
                return false;
            }
        }

        /// <summary>
        /// 打开端口
        /// </summary>
        public bool Open()
        {
            return this.Open(1);
        }

        /// <summary>
        /// 请求卡
        /// </summary>
        public bool Request()
        {
            return false;
        }

        /// <summary>
        /// 串口接收数据事件
        /// </summary>
        private void com_DataReceive(object sender, SerialDataReceivedEventArgs e)
        {
            // SerialPort raises DataReceived on a secondary thread, so this handler runs off the
            // caller's thread and writes the shared _cardData there.
            try
            {
                this._logService.WriteBuriedPointLog("CardReaderService", "com_DataReceive", "正在接收数据" + _isReading.ToString());
                // Data that arrives while reading is off, such as after Close, is ignored and not
                // read from the port.
                if (!_isReading)
                {
                    return;
                }

                string str = "";
                str = ReadPort();
                this._logService.WriteBuriedPointLog("CardReaderService", "com_DataReceive", "接收到数据：" + str);
                // A null or empty result (no data, a closed port or a decode failure) leaves the
                // previous number in place.
                if (string.IsNullOrEmpty(str))
                {
                    return;
                }

                _cardData = str;
            }
            catch (Exception ex) {
                this._logService.WriteBuriedPointLog("CardReaderService", "com_DataReceive", "读卡器读取数据时发生异常" + ex.ToString());
            }
        }

        /// <summary>
        /// 端口读取
        /// </summary>
        private string ReadPort()
        {
            try
            {
                string code = "";
                // Together with the later 300 ms wait, this gives the reader time to deliver the
                // whole frame, so each event on an open port takes at least 800 ms.
                Thread.Sleep(500);
                if (com.IsOpen)
                {
                    // The buffer is a fresh zero-filled array one byte larger than the requested
                    // read length, so any byte that was not received reads as 0.
                    byte[] buffer = new byte[com.ReadBufferSize + 1];

                    try
                    {
                        Thread.Sleep(300);
                        //本次代码为获得卡号
                        if (com.BytesToRead > 0)
                        {
                            int bytesRead = com.Read(buffer, 0, com.ReadBufferSize);
                            if (bytesRead != 0)
                            {
                                // Bytes 3 to 6 form the card number, most significant first. For
                                // example, 00 12 AB 34 gives the hex text 0012AB34.
                                for (int i = 3; i < 7; i++)
                                {
                                    code += buffer[i].ToString("X2");
                                }
                            }
                            // The hex text is parsed as unsigned and written in decimal,
                            // left-padded to ten digits: 0012AB34 is 1223476, returned as
                            // 0001223476. If no bytes were read, the empty text does not parse,
                            // and the outer catch returns null.
                            code = Convert.ToUInt32(code, 16).ToString().PadLeft(10, '0');
                        }
                        else
                        {
                            return null;
                        }
                    }
                    catch (TimeoutException ex)
                    {
                        this._logService.WriteBuriedPointLog("CardReaderService", "ReadPort", "RFID读卡器读取数据时发生异常" + ex.ToString());
                        return null;
                    }
                }
                else
                {
                    // When the port is closed, the method pauses briefly for 50 ms and then
                    // returns null.
                    var span = new TimeSpan(0, 0, 0, 0, 50);//hh:mm:ss:毫秒
                    Thread.Sleep(span);
                    return null;
                }

                return code;
            }
            catch (Exception ex)
            {
                this._logService.WriteBuriedPointLog("CardReaderService", "ReadPort", "RFID卡读卡器读取数据时发生异常" + ex.ToString());
                return null;
            }
        }
    }
}
