namespace SolnoVo.Contract.Interface.CardReaderService
{
    /// <summary>
    /// 枚举证卡阅读器类型
    /// </summary>
    public enum ReaderType
    {
        /// <summary>
        /// IC卡阅读器
        /// </summary>
        IC,

        /// <summary>
        /// 身份证阅读器
        /// </summary>
        ID
    }

    /// <summary>
    /// 枚举身份证阅读器类型
    /// </summary>
    public enum IDCardReaderType
    {
        /// <summary>
        /// 身份证阅读器
        /// </summary>
        ID,

        /// <summary>
        /// RFID身份证阅读器
        /// </summary>
        RFID,

        /// <summary>
        /// IC卡阅读器
        /// </summary>
        ICCard
    }

    /// <summary>
    /// 证卡阅读器
    /// </summary>
    public interface ICardReader
    {
        /// <summary>
        /// 获取证卡阅读器类型
        /// </summary>
        ReaderType ReaderType { get; }

        /// <summary>
        /// 获取身份证阅读器类型
        /// </summary>
        IDCardReaderType IDCardReaderType { get; }

        /// <summary>
        /// 获取证卡阅读器名称
        /// </summary>
        string Name { get; }

        /// <summary>
        /// 打开阅读器
        /// </summary>
        /// <returns>true：打开阅读器成功；false：打开阅读器失败</returns>
        bool Open();

        /// <summary>
        /// 关闭阅读器
        /// </summary>
        void Close();

        /// <summary>
        /// 获取证卡的芯片号或者身份证的卡号
        /// </summary>
        /// <returns>卡号</returns>
        string GetChipNo();

        /// <summary>
        /// 身份证阅读器的蜂鸣
        /// </summary>
        void Beep();

        /// <summary>
        /// 索取（找到卡片）
        /// </summary>
        /// <returns></returns>
        bool Request();
    }
}
