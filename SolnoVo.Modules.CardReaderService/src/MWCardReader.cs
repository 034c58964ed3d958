/*
 * Defines one IC card reader model with no behaviour of its own. It passes mode, port and baud
 * rate to ICCardReader, together with a fixed IC type, a localized name and its ReaderTypeValue
 * code.
 */
using SolnoVo.Contract.Interface.CardReaderService;
using SolnoVo.Infrastructure.Helper;

namespace SolnoVo.Modules.CardReaderService
{    
    /// <summary>
    /// 表示明华读卡器
    /// </summary>
    public class MWCardReader:ICCardReader
    {
        public MWCardReader(
            int rwMode,
            int port,
            int baudRate)
            : base(
            ReaderType.IC,
            ResourceHelper.ToResourceString("明华读卡器"),
            (int)ReaderTypeValue.明华,
            rwMode,
            port,
            baudRate)
        {
        }
    }
}
