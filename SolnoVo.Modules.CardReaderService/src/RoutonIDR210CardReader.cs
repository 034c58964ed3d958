/*
 * Defines one IC card reader model as an ICCardReader subclass with no added behaviour. It
 * forwards mode, port and baud rate, plus a fixed IC type, a localized name and its
 * ReaderTypeValue code.
 */
using SolnoVo.Contract.Interface.CardReaderService;
using SolnoVo.Infrastructure.Helper;

namespace SolnoVo.Modules.CardReaderService
{
    /// <summary>
    /// 表示精伦iDR210读卡器。
    /// </summary>
    public class RoutonIDR210CardReader : ICCardReader
    {
        public RoutonIDR210CardReader(
            int rwMode,
            int port,
            int baudRate)
            : base(
            ReaderType.IC,
            ResourceHelper.ToResourceString("精伦iDR210读卡器"),
            (int)ReaderTypeValue.精伦iDR210,
            rwMode,
            port,
            baudRate)
        {
        }
    }
}
