using SolnoVo.Contract.Models.Frame;
using System.Collections.Generic;

namespace SolnoVo.Contract.Interface.CardReaderService
{
    /// <summary>
    /// 证卡阅读器服务
    /// </summary>
    public interface ICardReaderService
    {
        /// <summary>
        /// 获取阅读器连接设置
        /// </summary>
        /// <returns>连接设置</returns>
        /// <param name="isReInitialization">是否重新加载配置</param>
        ICardReader GetCardReader(bool isReInitialization = false);

        /// <summary>
        /// 获取支持的证卡阅读器列表
        /// </summary>
        List<KeyValueModel<int, string>> SupportedReaders { get; }

        /// <summary>
        /// 波特率
        /// 9600，38400，57600，115200
        /// </summary>
        List<int> BaudRateSource { get; }

        /// <summary>
        /// 阅读器工作模型
        /// 0——RF区充电,非接25*RF功率工作模式
        /// 1——RF区不充电,非接25*RF功率工作模式
        /// 0x10——RF区充电,非接225*RF功率工作模式
        /// 0x11――RF区不充电,非接225*RF功率工作模式
        /// 0x20――RF区充电,非接75*RF功率工作模式
        /// 0x21――RF区不充电,非接75*RF功率工作模式
        /// 0x30――RF区充电,非接1000*RF功率工作模式
        /// 0x31――RF区不充电,非接1000*RF功率工作模式
        /// 默认0x20
        /// </summary>
        List<KeyValueModel<int, string>> RwModeSource { get; }
    }
}
