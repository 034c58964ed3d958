/*
 * Defines one IC card reader model by passing read/write mode, port and baud rate to ICCardReader.
 * It also supplies a fixed IC type, a localized name and its ReaderTypeValue code.
 */
using SolnoVo.Contract.Interface.CardReaderService;
using SolnoVo.Infrastructure.Helper;

namespace SolnoVo.Modules.CardReaderService
{   
    /// <summary>
    /// 表示德生读卡器
    /// </summary>
    public class TesumCardReader : ICCardReader
    {
        public TesumCardReader(
            int rwMode,
            int port,
            int baudRate)
            : base(
            ReaderType.IC,
            ResourceHelper.ToResourceString("德生读卡器"),
            (int)ReaderTypeValue.德生,
            rwMode,
            port,
            baudRate)
        {
        }
    }
}
