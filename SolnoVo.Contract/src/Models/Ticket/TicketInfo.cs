using SolnoVo.Contract.Models.Pay;
using System;
using System.Collections.Generic;
using System.Linq;

namespace SolnoVo.Contract.Models.Ticket
{
    /// <summary>
    /// 票务信息
    /// </summary>
    public class TicketInfo
    {
        //放映系统票务信息
        /// <summary>
        /// 座位类型 例：普通座，情侣座
        /// </summary>
        public SeatTypes SeatTypeCode { get; set; }

        /// <summary>
        /// 座位行数
        /// </summary>
        public int RowNum { get; set; }

        /// <summary>
        /// 座位列数
        /// </summary>
        public int ColNum { get; set; }

        /// <summary>
        /// 票号
        /// </summary>
        public string TicketNo { get; set; }

        /// <summary>
        /// 票务流水号（打印小票必需的唯一标识）
        /// </summary>
        public string SerialNo { get; set; }

        /// <summary>
        /// 票务编码
        /// </summary>
        public string InfoCode { get; set; }

        /// <summary>
        /// 分区号
        /// </summary>
        public string SectionCode { get; set; }

        /// <summary>
        /// 座位编码
        /// </summary>
        public string SeatCode { get; set; }

        /// <summary>
        /// 行名
        /// </summary>
        public string RowName { get; set; }

        /// <summary>
        /// 列名
        /// </summary>
        public string ColName { get; set; }

        /// <summary>
        /// 票型id
        /// </summary>
        public string TicketTypeId { get; set; }

        /// <summary>
        /// 票型价格
        /// </summary>
        public decimal TicketTypePrice { get; set; }

        /// <summary>
        /// 票型名称
        /// </summary>
        public string TicketTypeName { get; set; }

        /// <summary>
        /// 分区名称
        /// </summary>
        public string SectionName { get; set; }

        /// <summary>
        /// 区域类型id
        /// </summary>
        public string AreaTypeId { get; set; }

        /// <summary>
        ///  区域类型名称
        /// </summary>
        public string AreaTypeName { get; set; }

        /// <summary>
        /// 应收价格（区域价格加服务费）
        /// </summary>
        public decimal OriginalPrice { get; set; }

        /// <summary>
        /// 本影院价格
        /// </summary>
        public decimal Price { get; set; }

        /// <summary>
        /// 代理商价格
        /// </summary>
        public decimal AgentFee { get; set; }

        /// <summary>
        /// 打印次数
        /// </summary>
        public int PrintCount { get; set; }

        /// <summary>
        /// 打印小票的时间
        /// </summary>
        public DateTime? PrintTime { get; set; }

        /// <summary>
        /// 区域价格
        /// </summary>
        public decimal AreaTypeFee { get; set; }

        /// <summary>
        /// 渠道服务费
        /// </summary>
        public decimal ChannelFee { get; set; }

        /// <summary>
        /// 平台服务费
        /// </summary>
        public decimal ServiceFee { get; set; }

        /// <summary>
        /// 票务状态
        /// </summary>
        public TicketStatus Status { get; set; }

        /// <summary>
        /// 支付金额（各支付方式金额合计）
        /// </summary>
        public decimal PayAmount
        {
            get
            {
                if (PaymentList != null)
                {
                    // Sum of every payment line, so a split payment such as 30 in cash plus 20 on
                    // a member card gives 50. Refund lines are not counted.
                    return PaymentList.Sum(x => x.PayAmount);
                }
                // A null PaymentList counts as no payment and yields 0 rather than throwing; an
                // empty list also sums to 0.
                return 0;
            }
        }

        /// <summary>
        /// 支付方式列表
        /// </summary>
        public List<PaymentWayModel> PaymentList { get; set; }

        /// <summary>
        /// Payment lines used for a refund, kept apart so refunds never change PayAmount.
        /// </summary>
        public List<PaymentWayModel> RefundPaymentList { get; set; }

        /// <summary>
        /// 促销信息
        /// </summary>
        public List<PromotionInfo> PromotionList { get; set; }

        /// <summary>
        /// 找零金额
        /// </summary>
        public decimal ChangePrice { get; set; }

        /// <summary>
        /// 优惠信息
        /// </summary>
        public class PromotionInfo
        {
            /// <summary>
            /// 优惠名称
            /// </summary>
            public string PromotionName { get; set; }

            /// <summary>
            /// 优惠类型 代金券、满减、第二件半价等
            /// </summary>
            public string PromotionType { get; set; }

            /// <summary>
            /// 优惠编码
            /// </summary>
            public string PromotionCode { get; set; }

            /// <summary>
            /// 优惠金额 单个优惠金额（不是总汇优惠总金额）
            /// </summary>
            public decimal DiscountAmount { get; set; }

            /// <summary>
            /// 优惠排序
            /// </summary>
            public int SortNum { get; set; }
        }
    }
}
