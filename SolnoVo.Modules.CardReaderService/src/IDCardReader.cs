/*
 * Implements the ID-type reader as a fixed-value ICardReader with no device behind it. It reports
 * ReaderType.ID and IDCardReaderType.ID, and each operation returns a constant or does nothing.
 */
using SolnoVo.Contract.Interface.CardReaderService;
using SolnoVo.Infrastructure.Helper;

namespace SolnoVo.Modules.CardReaderService
{
    public class IDCardReader : ICardReader
    {
        /// <summary>
        /// 获取读卡器类型。
        /// </summary>
        public ReaderType ReaderType
        {
            get
            {
                return ReaderType.ID;
            }
        }

        /// <summary>
        /// 获取一个值用以表示读卡器名称。
        /// </summary>
        public string Name
        {
            get
            {
                return ResourceHelper.ToResourceString("ID读卡器");
            }
        }

        /// <summary>
        /// 获取身份证读卡器类型
        /// </summary>
        public IDCardReaderType IDCardReaderType
        {
            get
            {
                return IDCardReaderType.ID;
            }
        }

        /// <summary>
        /// 打开连接。
        /// </summary>
        public bool Open()
        {
            // Always reports success, since there is no connection to open.
            return true;
        }

        /// <summary>
        /// 关闭连接。
        /// </summary>
        public void Close()
        {

        }

        /// <summary>
        /// 读取芯片号码。
        /// </summary>
        public string GetChipNo()
        {
            // Always returns an empty string rather than null, so this reader never yields a chip
            // number.
            return "";
        }



        /// <summary>
        /// 蜂鸣。
        /// </summary>
        public void Beep()
        {

        }

        /// <summary>
        /// 读取卡片请求。
        /// </summary>
        public bool Request()
        {
            // Always false, so no card is ever reported as present.
            return false;
        }
    }
}
