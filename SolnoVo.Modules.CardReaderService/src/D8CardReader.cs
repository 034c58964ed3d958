/*
 * Defines one IC card reader model by passing read/write mode, port and baud rate to ICCardReader.
 * It also supplies the fixed IC type, a localized name and its ReaderTypeValue code, and adds no
 * behaviour.
 */
using SolnoVo.Contract.Interface.CardReaderService;
using SolnoVo.Infrastructure.Helper;

namespace SolnoVo.Modules.CardReaderService
{
    /// <summary>
    /// 表示D8读卡器。
    /// </summary>
    public class D8CardReader : ICCardReader
    {
        public D8CardReader(
            int rwMode,
            int port,
            int baudRate)
            : base(
            ReaderType.IC,
            ResourceHelper.ToResourceString("D8读卡器"),
            (int)ReaderTypeValue.D8读卡器,
            rwMode,
            port,
            baudRate)
        {
        }
    }
}
