using System;
using System.Collections.Generic;

namespace SolnoVo.Contract.Models.Ticket
{
    /// <summary>
    /// 退票申请头部模型
    /// </summary>
    public class RefundTicketApplyModel
    {
        /// <summary>
        /// 放映编码
        /// </summary>
        public string CinemaLinkId { get; set; }

        /// <summary>
        /// 退款申请单号
        /// </summary>
        public string RefundApplyNo { get; set; }

        /// <summary>
        /// 售票单号
        /// </summary>
        public string ApplyNo { get; set; }

        /// <summary>
        /// 影厅编号
        /// </summary>
        public string HallCode { get; set; }

        /// <summary>
        /// 影厅名称
        /// </summary>
        public string HallName { get; set; }

        /// <summary>
        /// 影片编码
        /// </summary>
        public string FilmLinkId { get; set; }

        /// <summary>
        /// 影片名称
        /// </summary>
        public string FilmName { get; set; }

        /// <summary>
        /// 影片开始时间
        /// </summary>
        public DateTime StartDateTime { get; set; }

        /// <summary>
        /// Amount of the refund application; it has no stated link to the ticket totals, so read it
        /// as the value the source supplies.
        /// </summary>
        public decimal Amount { get; set; }

        /// <summary>
        /// User who created the refund application, kept apart from the status and time that
        /// follow.
        /// </summary>
        public string CreateUser { get; set; }
        /// <summary>
        /// 订单状态
        /// </summary>
        public ApplyManageStatus Status { get; set; }

        /// <summary>
        /// 申请时间
        /// </summary>
        public DateTime ApplyTime { get; set; }

        /// <summary>
        /// 退票票务信息
        /// </summary>
        public List<TicketInfo> TicketBaseInfoList { get; set; }
    }
}
