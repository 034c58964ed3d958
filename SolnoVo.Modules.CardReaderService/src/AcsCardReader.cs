/*
 * Defines one IC card reader model with no behaviour of its own. Its constructor passes read/write
 * mode, port and baud rate to ICCardReader, together with a fixed IC type, a localized name and
 * its ReaderTypeValue code.
 */
using SolnoVo.Contract.Interface.CardReaderService;
using SolnoVo.Infrastructure.Helper;

namespace SolnoVo.Modules.CardReaderService
{
    /// <summary>
    /// 表示龙杰读卡器。
    /// </summary>
    public class AcsCardReader : ICCardReader
    {
        public AcsCardReader(
            int rwMode,
            int port,
            int baudRate)
            : base(
            ReaderType.IC,
            ResourceHelper.ToResourceString("龙杰读卡器"),
            (int)ReaderTypeValue.龙杰读卡器,
            rwMode,
            port,
            baudRate)
        {
        }
    }
}
