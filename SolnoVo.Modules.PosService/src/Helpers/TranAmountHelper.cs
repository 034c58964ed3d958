using System;

namespace SolnoVo.Modules.PosService.Helpers
{
    /// <summary>
    /// 交易金额帮助类
    /// </summary>
    public class TranAmountHelper
    {
        /// <summary>
        /// 转换交易金额
        /// </summary>
        /// <param name="amont"></param>
        /// <returns></returns>
        public static char[] ConverAmont(decimal amont)
        {
            // Converts to whole cents as 12 zero-padded digits, e.g. 12.345 becomes 1235 and then
            // "000000001235"; amounts above int range overflow the cast.
            return StringHelper.PadNString(((int)Math.Round(amont * 100, MidpointRounding.AwayFromZero)).ToString(), 12);
        }
    }
}
