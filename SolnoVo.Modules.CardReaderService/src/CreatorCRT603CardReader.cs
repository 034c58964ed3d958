/*
 * Defines one IC card reader model as a plain ICCardReader subclass. It forwards read/write mode,
 * port and baud rate to the base class with a fixed IC type, a localized name and its own
 * ReaderTypeValue code.
 */
using SolnoVo.Contract.Interface.CardReaderService;
using SolnoVo.Infrastructure.Helper;

namespace SolnoVo.Modules.CardReaderService
{
    /// <summary>
    /// 表示创自CRT603读卡器。
    /// </summary>
    public class CreatorCRT603CardReader : ICCardReader
    {
        public CreatorCRT603CardReader(
            int rwMode,
            int port,
            int baudRate)
            : base(
            ReaderType.IC,
            ResourceHelper.ToResourceString("创自读卡器CRT603"),
            (int)ReaderTypeValue.创自CRT603,
            rwMode,
            port,
            baudRate)
        {
        }
    }
}
