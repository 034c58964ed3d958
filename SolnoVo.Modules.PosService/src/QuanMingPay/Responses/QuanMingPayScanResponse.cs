/*
 * Extracts the scanned content from Memo by dropping a fixed leading prefix.
 */
namespace SolnoVo.Modules.PosService.QuanMingPay.Responses
{
    /// <summary>
    /// 全民付支付宝、微信扫描响应
    /// </summary>
    public class QuanMingPayScanResponse : QuanMingPayResponse
    {
        const string SCAN_CONTENT_PREFIX = "扫描摄像头返回数据:";
        /// <summary>
        /// 扫码内容
        /// </summary>
        public string ScanContent
        {
            get
            {
                // Only the length is checked, not the text. The first SCAN_CONTENT_PREFIX.Length
                // characters are removed whatever they are, and a null or empty Memo, or one no
                // longer than the prefix, gives an empty string.
                if (string.IsNullOrEmpty(Memo) || Memo.Length <= SCAN_CONTENT_PREFIX.Length) return string.Empty;
                return Memo.Substring(SCAN_CONTENT_PREFIX.Length);
            }
        }
    }
}
