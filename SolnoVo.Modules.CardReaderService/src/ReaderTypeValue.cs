/*
 * Card reader models, keyed by the numeric value stored in the reader setting. Every value is
 * written out explicitly.
 */
namespace SolnoVo.Modules.CardReaderService
{
    /// <summary>
    /// 枚举读卡器型号（即用户设置CardReader.Type的值；芯片卡读卡器的值也是传给设备的类型码）
    /// </summary>
    public enum ReaderTypeValue
    {
        德生 = 0,
        KRF9800 = 1,
        创自三合一读卡器 = 2,
        明华 = 3,
        D8读卡器 = 4,
        星乔读卡器 = 5,
        龙杰读卡器 = 6,
        精伦iDR210 = 7,
        创自CRT603 = 8,
        ID读卡器 = 9,
        RFID读卡器 = 10
    }
}
