using System;
using System.Collections.Generic;

namespace SolnoVo.Contract.Models.Ticket
{
    /// <summary>
    /// 出票订单信息
    /// </summary>
    public class TicketOrderInfo
    {
        /// <summary>
        /// 渠道码
        /// </summary>
        public string ChannelCode { get; set; }

        /// <summary>
        /// 影院编码
        /// </summary>
        public string CinemaLinkId { get; set; }

        /// <summary>
        /// 影院名称
        /// </summary>
        public string CinemaName { get; set; }

        /// <summary>
        /// 影院简称
        /// </summary>
        public string ShortName { get; set; }

        /// <summary>
        /// 订单种类 0:平台订单 1:订座订单
        /// </summary>
        public int OrderCategory { get; set; }

        /// <summary>
        /// 订单类型 0:线下订单 1:线上订单
        /// </summary>
        public int OrderType { get; set; }

        /// <summary>
        /// 订单编号
        /// </summary>
        public string OrderId { get; set; }

        /// <summary>
        /// 排期号
        /// </summary>
        public string ScheduleId { get; set; }

        /// <summary>
        /// 直通车标记
        /// </summary>
        public bool IsPlayThrough { get; set; }

        /// <summary>
        /// 订单状态
        /// </summary>
        public SolnoVo.Contract.Models.Pay.OrderStatus OrderStatus { get; set; }

        /// <summary>
        /// 取票码 （用于窗口取票必要条件）
        /// </summary>
        public string PrintCode { get; set; }

        /// <summary>
        /// 订单渠道类型码
        /// </summary>
        public string ChannelTypeCode { get; set; }

        /// <summary>
        /// 订单渠道类型
        /// </summary>
        public string ChannelType { get; set; }

        /// <summary>
        /// 影厅编码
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
        /// 影片维度
        /// </summary>
        public string FilmDimensionalName { get; set; }

        /// <summary>
        /// 影片语言
        /// </summary>
        public string FilmLanguageName { get; set; }

        /// <summary>
        /// 放映时间（演出时间）
        /// </summary>
        public DateTime StartDateTime { get; set; }

        /// <summary>
        /// 影片结束时间
        /// </summary>
        public DateTime EndDateTime
        {
            // Duration is in minutes and is cast to double for AddMinutes. Example: start 20:00,
            // Duration 110, end 21:50. A Duration of 0 makes the end equal the start.
            get { return StartDateTime.AddMinutes((double)Duration); }
        }

        /// <summary>
        /// 售票员
        /// </summary>
        public string Seller { get; set; }

        /// <summary>
        /// 影片时长
        /// </summary>
        public int Duration { get; set; }

        /// <summary>
        /// 订座已分配是否（true 是/false 否）
        /// </summary>
        public bool IsAllocated { get; set; }

        /// <summary>
        /// 订单创建时间
        /// </summary>
        public DateTime GmtCreate { get; set; }

        /// <summary>
        /// 放映系统中票务基础信息集合
        /// </summary>
        public List<TicketInfo> TicketBaseInfoList { get; set; }

        /// <summary>
        /// 手机号
        /// </summary>
        public string Mobile { get; set; }

        /// <summary>
        /// 订单金额
        /// </summary>
        public decimal OrderPrice { get; set; }

        /// <summary>
        /// 订单支付金额
        /// </summary>
        public decimal PayAmount { get; set; }

        /// <summary>
        /// User who operated on the order, kept apart from Seller.
        /// </summary>
        public string OperatorUserName { get; set; }
    }
}
