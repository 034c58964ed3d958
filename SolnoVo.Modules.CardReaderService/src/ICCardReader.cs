/*
 * Drives an IC card reader through the native CardLib library, whose functions are declared here
 * as static P/Invoke entry points. Subclasses supply the reader kind, name, reader type,
 * read/write mode, port and baud rate through the constructor. Open configures and opens the
 * device, and GetChipNo, Beep and Request throw unless that succeeded. The instance's state is the
 * _hasOpened flag, set only after every setup call returns 0 and cleared by Close. Native return
 * codes and timings are written to the buried-point log.
 */
using SolnoVo.Contract.Interface.CardReaderService;
using SolnoVo.Contract.Interface.LogService;
using System;
using System.Text;
using System.Runtime.InteropServices;
using static SolnoVo.Contract.Global;
using System.Diagnostics;
using System.Threading;
namespace SolnoVo.Modules.CardReaderService
{
    public abstract class ICCardReader : ICardReader
    {
        /// <summary>
        ///     非接触寄存器
        ///     读写模式(1为IC触点和非触点卡和身份证卡的读写模式,2为通常M1卡的读写模式,3为IC触点和非接CPU卡读写模式)
        /// </summary>
        int _rwMode;

        /// <summary>
        ///     端口号（0=自动选择 1=COM1 2=COM2）
        /// </summary>
        int _port;

        /// <summary>
        ///     非接触寄存器
        ///     读卡器类型(1:国产推荐，2:建兴读卡器，3:手持机高频)
        /// </summary>
        int _type;

        /// <summary>
        ///     是否已打开
        /// </summary>
        bool _hasOpened;
        bool _isReading;

        CancellationTokenSource _cancellationTokenSource;

        /// <summary>
        /// Resolved from the shared container when the instance is created, before the constructor
        /// body runs.
        /// </summary>
        readonly ILogService _logService = Container.GetExportedValue<ILogService>();

        readonly ReaderType _readerType;
        readonly string _name;
        /// <summary>
        /// The 9600 initializer is always replaced, because the only constructor assigns the
        /// baudRate argument.
        /// </summary>
        readonly int _baudRate = 9600;

        protected ICCardReader(
            ReaderType readerType,
            string name,
            int type,
            int rwMode,
            int port,
            int baudRate)
        {
            _readerType = readerType;
            _name = name;
            _type = type;
            _rwMode = rwMode;
            _port = port;
            _baudRate = baudRate;
        }

        public ReaderType ReaderType
        {
            get
            {
                return _readerType;
            }
        }

        public IDCardReaderType IDCardReaderType
        {
            get
            {
                // Every reader built on this class reports the IC card kind, whatever ReaderType
                // it was given.
                return IDCardReaderType.ICCard;
            }
        }

        public string Name
        {
            get { return _name; }
        }

        [DllImport(@"AppModules\CardReaderService\CardLib\CardLib.dll", EntryPoint = "rc_un")]
        private static extern int rc_un(int un);

        [DllImport(@"AppModules\CardReaderService\CardLib\CardLib.dll", EntryPoint = "rc_open")]
        private static extern int rc_open(int port, int baud);

        [DllImport(@"AppModules\CardReaderService\CardLib\CardLib.dll", EntryPoint = "rc_close")]
        private static extern int rc_close();

        [DllImport(@"AppModules\CardReaderService\CardLib\CardLib.dll", EntryPoint = "rc_getCardID")]
        private static extern int rc_getCardID(StringBuilder value);

        [DllImport(@"AppModules\CardReaderService\CardLib\CardLib.dll", EntryPoint = "rc_authenticate")]
        private static extern int rc_authenticate();

        [DllImport(@"AppModules\CardReaderService\CardLib\CardLib.dll", EntryPoint = "rc_beep")]
        private static extern int rc_beep(int MSec);

        [DllImport(@"AppModules\CardReaderService\CardLib\CardLib.dll", EntryPoint = "rc_request")]
        private static extern Int16 rc_request();

        [DllImport(@"AppModules\CardReaderService\CardLib\CardLib.dll", EntryPoint = "rc_setCardReader")]
        private static extern int rc_setCardReader(int type);

        [DllImport(@"AppModules\CardReaderService\CardLib\CardLib.dll", EntryPoint = "rc_setCardMode")]
        private static extern int rc_setCardMode(int Mode);

        [DllImport(@"AppModules\CardReaderService\CardLib\CardLib.dll", EntryPoint = "rc_getFacadeCD")]
        private static extern int rc_getFacadeCD(StringBuilder value);

        /// <summary>
        /// Calling Open again after success only logs and returns true, so the native setup runs
        /// once per open/close cycle.
        /// </summary>
        public bool Open()
        {
            if (_hasOpened)
            {
                _logService.WriteBuriedPointLog("CardReaderService", "Open", "读卡器已打开");
                return true;
            }
            var sw = new Stopwatch();
            sw.Start();
            try
            {

                // The four setup calls run in a fixed order (rc_un, mode, reader type, then port),
                // and the first nonzero code returns false.
                int intReturn = rc_un(0);
                _logService.WriteBuriedPointLog("CardReaderService", "Open", "调用方法rc_un()返回结果：" + intReturn);
                // An early return here still passes through the finally block, so the elapsed time
                // is logged on failure as well.
                if (intReturn != 0)
                {
                    return false;
                }

                intReturn = rc_setCardMode(_rwMode); //设置读写模式
                _logService.WriteBuriedPointLog("CardReaderService", "Open", "调用方法rc_setCardMode()返回结果：" + intReturn);
                if (intReturn != 0)
                {
                    return false;
                }

                intReturn = rc_setCardReader(_type); //设置读卡器类型
                _logService.WriteBuriedPointLog("CardReaderService", "Open", "调用方法rc_setCardReader()返回结果：" + intReturn);
                if (intReturn != 0)
                {
                    return false;
                }

                // Mode and reader type are set before the port is opened; a failure at any step
                // leaves _hasOpened false, so a later Open retries the whole sequence.
                intReturn = rc_open(_port, _baudRate);
                _logService.WriteBuriedPointLog("CardReaderService", "Open", "调用方法rc_open()返回结果：" + intReturn);
                if (intReturn != 0)
                {

                    return false;
                }


            }
            catch (Exception ex)
            {
                _logService.WriteBuriedPointLog("CardReaderService", "Open", "打开读卡器时发生异常" + ex.ToString());
                return false;
            }
            finally
            {
                sw.Stop();
                _logService.WriteBuriedPointLog("CardReaderService", "Open", "打开读卡器耗时（毫秒）" + sw.ElapsedMilliseconds);
            }

            // Reached only when all four calls returned 0; an exception or nonzero code never sets
            // the flag.
            _hasOpened = true;

            _logService.WriteBuriedPointLog("CardReaderService", "Open", "成功打开读卡器");
            return true;
        }

        public void Close()
        {
            try
            {
                // Closing a reader that is not open just logs and returns without touching the
                // native library.
                if (!_hasOpened)
                {
                    _logService.WriteBuriedPointLog("CardReaderService", "Close", "读卡器没有打开");
                    return;
                }

                int intResult = rc_close();
                _logService.WriteBuriedPointLog("CardReaderService", "Close", "调用rc_close()返回结果：" + intResult);

                // The flag is cleared whatever code rc_close returned, so the next Open repeats
                // the full setup.
                _hasOpened = false;
            }
            catch (Exception e)
            {
                // Exceptions from the native call are logged and swallowed, so Close never throws
                // to its caller.
                _logService.WriteSystemErrorLog(e);
            }
        }

        public string GetChipNo()
        {
            if (!_hasOpened)
                throw new Exception("读卡器设备尚未打开");
            var sw = new Stopwatch();
            sw.Start();
            // The native call writes the card ID into this buffer, created with a capacity of 32
            // characters.
            StringBuilder strID = new StringBuilder(32);
            int intReturn = rc_getCardID(strID);
            _logService.WriteBuriedPointLog("CardReaderService", "GetChipNO", "调用rc_getCardID()返回结果：" + intReturn);
            sw.Stop();
            _logService.WriteBuriedPointLog("CardReaderService", "Open", "打开读卡器耗时（毫秒）" + sw.ElapsedMilliseconds);
            // A nonzero code, such as when no card is present, yields an empty string rather than
            // an exception.
            if (intReturn != 0)
            {
                return string.Empty;
            }
            else
            {
                _logService.WriteBuriedPointLog("CardReaderService", "GetChipNO", "芯片号：" + strID.ToString());
                return strID.ToString();
            }
        }

        public void Beep()
        {
            if (!_hasOpened)
                throw new Exception("读卡器设备尚未打开");
            // The argument is passed as the MSec parameter of rc_beep.
            rc_beep(10);
        }

        public bool Request()
        {
            if (!_hasOpened)
                throw new Exception("读卡器设备尚未打开");
            // The native Int16 code is widened to int; only 0 counts as a card answering the
            // request, and any other code returns false.
            int intResult = rc_request();
            return intResult == 0;
        }
    }
}
