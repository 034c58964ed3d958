/*
 * Defines one IC card reader model as a thin ICCardReader subclass. Its constructor hands
 * read/write mode, port and baud rate to the base class, along with the IC type, a localized name
 * and its ReaderTypeValue code.
 */
using SolnoVo.Contract.Interface.CardReaderService;
using SolnoVo.Infrastructure.Helper;

namespace SolnoVo.Modules.CardReaderService
{
    /// <summary>
    /// 表示KRF9800读卡器
    /// </summary>
    public class KRF9800CardReader : ICCardReader
    {
        public KRF9800CardReader(
            int rwMode,
            int port,
            int baudRate)
            : base(
            ReaderType.IC,
            ResourceHelper.ToResourceString("KRF9800读卡器"),
            (int)ReaderTypeValue.KRF9800,
            rwMode,
            port,
            baudRate)
        {
        }
    }
}
