/*
 * Defines one IC card reader model with no behaviour of its own. The constructor forwards mode,
 * port and baud rate to ICCardReader together with the IC type, a localized display name and the
 * matching ReaderTypeValue code.
 */
using SolnoVo.Contract.Interface.CardReaderService;
using SolnoVo.Infrastructure.Helper;

namespace SolnoVo.Modules.CardReaderService
{
    /// <summary>
    /// 表示创自三合一读卡器。
    /// </summary>
    public class CreatorThreeInOneCardReader : ICCardReader
    {
        public CreatorThreeInOneCardReader(
            int rwMode,
            int port,
            int baudRate)
            : base(
            ReaderType.IC,
            ResourceHelper.ToResourceString("创自三合一读卡器"),
            (int)ReaderTypeValue.创自三合一读卡器,
            rwMode,
            port,
            baudRate)
        {
        }
    }
}
