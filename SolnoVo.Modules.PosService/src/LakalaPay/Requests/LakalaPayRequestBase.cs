/*
 * Builds the fixed 106-character request message passed to the native cashier function. Subclasses
 * pick the transaction code through InternelTrans and override whichever amount, original-date,
 * reference and trace properties they carry. ToRequest places these at fixed positions and fills
 * unset fields with spaces. TResponse ties each request type to the response class that Execute
 * instantiates and fills.
 */
using SolnoVo.Modules.PosService.Helpers;
using System;
using SolnoVo.Modules.PosService.LakalaPay.Responses;
using System.Linq;

namespace SolnoVo.Modules.PosService.LakalaPay.Requests
{
    /// <summary>
    /// 拉卡拉请求基类
    /// </summary>
    public abstract class LakalaPayRequestBase<TResponse> where TResponse : LakalaPayResponse, new()
    {
        #region Transaction
        /// <summary>
        /// Every code is exactly two characters, because ToRequest copies two characters into
        /// positions 16-17; a shorter code would make Array.Copy throw.
        /// </summary>
        protected const string TRANS_BANKCARD_CONSUME = "00"; //银行卡消费
        protected const string TRANS_BANKCARD_REPEAL = "01"; //银行卡消费撤销
        protected const string TRANS_SALES_RETURN = "02"; //消费退货
        protected const string TRANS_BALANCE = "03"; //查询余额
        protected const string TRANS_DETAIL = "04"; //对账
        protected const string TRANS_SIGNIN = "05"; //签到
        protected const string TRANS_BANKCARD_SETTLE = "06"; //POS结算

        protected const string TRANS_SCAN_CONSUME = "40"; //二维码消费
        protected const string TRANS_SCAN_REPEAL = "41"; //二维码消费撤销
        protected const string TRANS_BANKCARD_QUERY = "42"; //银行卡消费查询
        protected const string TRANS_SCAN_SETTLE = "43"; //二维码结算
        protected const string TRANS_SETTLE = "44"; //POS和二维码结算
        protected const string TRANS_SCAN_ORDER_QUERY = "45"; //订单查询
        protected const string TRANS_SCAN_RETURN = "46"; //反扫退货
        protected const string TRANS_SCAN_QUERY = "49"; //二维码消费查询

        #endregion
        #region Constructors

        protected LakalaPayRequestBase()
        {
        }
        #endregion
        #region Properties
        /// <summary>
        /// 描述应用类型，安卓应用或者PC应用
        /// </summary>
        protected virtual string InternelAppType { get { return ""; } }

        /// <summary>
        /// 交易类型
        /// </summary>
        protected abstract string InternelTrans { get; }

        protected virtual decimal InternelAmount { get; set; }

        protected virtual DateTime? InternelOiginalDate { get; set; }

        protected virtual string InternelOiginalReference { get; set; }

        protected virtual string InternelOiginalTrace { get; set; }

        /// <summary>
        /// 商订单号 - 拉卡拉二维码支付
        /// </summary>
        public string OutId { get; set; }
        #endregion

        #region Public/Internal methods
        /// <summary>
        /// 转换为请求报文
        /// </summary>
        /// <returns></returns>
        public char[] ToRequest()
        {
            // Layout: 0-15 reserved spaces, 16-17 code, 18-29 amount, 30-37 original date, 38-49
            // reference, 50-61 trace, 62-105 OutId.
            char[] fulfilled = new char[106];

            //固定前16个字节的系统保留域
            Array.Copy("".PadLeft(8, ' ').ToArray(), 0, fulfilled, 0, 8);
            Array.Copy("".PadLeft(8, ' ').ToArray(), 0, fulfilled, 8, 8);

            //交易类型码
            Array.Copy(this.InternelTrans.ToCharArray(), 0, fulfilled, 16, 2);

            // Revoke codes send a blank amount. All other codes send cents as 12 digits: 12.345
            // becomes 1234.5, rounds away from zero to 1235, and is sent as "000000001235". More
            // than 12 digits throws ArgumentException.
            if (this.InternelTrans == LakalaPayRequestBase<TResponse>.TRANS_BANKCARD_REPEAL || this.InternelTrans == LakalaPayRequestBase<TResponse>.TRANS_SCAN_REPEAL)
            {
                Array.Copy("".PadLeft(12, ' ').ToArray(), 0, fulfilled, 18, 12);
            }
            else
            {
                //转化交易金额
                Array.Copy(TranAmountHelper.ConverAmont(this.InternelAmount), 0, fulfilled, 18, 12);
            }

            //原交易日期
            if (this.InternelOiginalDate.HasValue)
                Array.Copy(ConverDateTime(this.InternelOiginalDate.Value), 0, fulfilled, 30, 8);
            else
                Array.Copy("".PadLeft(8, ' ').ToArray(), 0, fulfilled, 30, 8);

            // Reference and trace are zero-padded on the left to 12 characters, and longer values
            // throw. Null leaves the field as spaces.
            if (this.InternelOiginalReference != null)
                Array.Copy(StringHelper.PadNString(this.InternelOiginalReference, 12), 0, fulfilled, 38, 12);
            else
                Array.Copy("".PadLeft(12, ' ').ToArray(), 0, fulfilled, 38, 12);

            if (this.InternelOiginalTrace != null)
                Array.Copy(StringHelper.PadNString(this.InternelOiginalTrace, 12), 0, fulfilled, 50, 12);
            else
                Array.Copy("".PadLeft(12, ' ').ToArray(), 0, fulfilled, 50, 12);

            // A null OutId becomes 44 spaces. Otherwise it is right-padded with spaces, and
            // anything longer than 44 throws.
            Array.Copy(StringHelper.PadANString(this.OutId, 44), 0, fulfilled, 62, 44);
            return fulfilled;
        }
        #endregion
        #region Private methods
        /// <summary>
        /// 转换日期
        /// </summary>
        /// <param name="date"></param>
        /// <returns></returns>
        private char[] ConverDateTime(DateTime date)
        {
            char[] chdt = new char[8];

            // Always eight characters, which exactly fill positions 30-37.
            chdt = date.ToString("yyyyMMdd").ToCharArray();

            return chdt;
        }
        #endregion
    }
}
