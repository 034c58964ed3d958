/*
 * Defines one IC card reader model with no behaviour of its own. The constructor gives
 * ICCardReader the read/write mode, port and baud rate along with the IC type, a localized name
 * and its code.
 */
using SolnoVo.Contract.Interface.CardReaderService;
using SolnoVo.Infrastructure.Helper;

namespace SolnoVo.Modules.CardReaderService
{
    /// <summary>
    /// 表示星乔读卡器。
    /// </summary>
    public class SenorCardReader : ICCardReader
    {
        public SenorCardReader(
            int rwMode,
            int port,
            int baudRate)
            : base(
            ReaderType.IC,
            ResourceHelper.ToResourceString("星乔读卡器"),
            (int)ReaderTypeValue.星乔读卡器,
            rwMode,
            port,
            baudRate)
        {
        }
    }
}
