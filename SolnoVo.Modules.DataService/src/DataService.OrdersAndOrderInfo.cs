/*
 * Wraps the order endpoints behind HttpHelper.SendRequest. Each method builds a request object
 * from the session's _userModel (cinema link id, lease code, account) and, where present,
 * _workstationModel, then maps the response into contract models. Money goes out as integer cents
 * (amount × 100, parsed with NumberStyles.Any) and comes back divided by 100. Most status text is
 * parsed into OrderStatus, with a blank value read as INIT. SubmitScheduleOrder polls the order
 * status after certain failures. The four order-info lookups share one converter that orders the
 * tickets by seat.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Globalization;
using System.Linq;
using System.Threading;
using SolnoVo.Contract;
using SolnoVo.Contract.CustomException;
using SolnoVo.Contract.Models.Basic;
using SolnoVo.Contract.Models.Good;
using SolnoVo.Contract.Models.Member;
using SolnoVo.Contract.Models.Pay;
using SolnoVo.Contract.Models.Ticket;
using SolnoVo.Contract.Interface.DataService;
using SolnoVo.Infrastructure.Extensions;
using SolnoVo.Modules.DataService.Common;
using SolnoVo.Modules.DataService.Helper;
using SolnoVo.Modules.DataService.Request.Pay;
using SolnoVo.Modules.DataService.Response.Pay;
using SubmitMixOrderRequest = SolnoVo.Modules.DataService.Request.Pay.SubmitMixOrderRequest;

namespace SolnoVo.Modules.DataService
{
    public partial class DataService : IDataService
    {
        #region 特价票下单（使用旧的兑换券）
        /// <summary>
        /// Submits a ticket order priced entirely by paymentWays, so paymentWays must be non-null.
        /// If the submit call fails with result code ApiResultCode_40002 or a service error, it
        /// polls the order status up to three times and returns whatever order that finds. A null
        /// response yields null instead of a model.
        /// </summary>
        public OrderResultModel SubmitScheduleOrder(string outOrderId, string ticketTypeId, SubmitTicketsOrderModel submitTicketsOrderModel,
            SubmitGoodsOrderModel submitGoodsOrderModel, List<PaymentWayModel> paymentWays, List<PromoCalculateModel.PromotionInfo> promotionInfos)
        {
            // OrderPrice and PayAmount are both the payment sum in cents. For payments of 30.50
            // and 19.50, the sum 50.00 × 100 prints as "5000.00", which parses to 5000. A product
            // with non-zero fractional digits, such as 12.345 × 100, makes int.Parse throw, so
            // amounts must be whole cents.
            var request = new SubmitScheduleOrderRequest
            {
                CinemaLinkId = _userModel.CinemaLinkId,
                OutOrderId = outOrderId,
                LeaseCode = _userModel.LeaseCode,
                OrderPrice = int.Parse((paymentWays.Select(x => x.PayAmount).Sum() * 100).ToString(), NumberStyles.Any),
                PayAmount = int.Parse((paymentWays.Select(x => x.PayAmount).Sum() * 100).ToString(), NumberStyles.Any),
                WorkstationId = _workstationModel == null ? "" : _workstationModel.Id,
                WorkstationName = _workstationModel == null ? "" : _workstationModel.WorkstationName,
                OperatorUserId = _userModel.Account,
                TicketTypeId = ticketTypeId
            };

            // Promotions are optional. With null, PromotionList is left unset, and each discount
            // that is sent is converted to cents the same way as the order price.
            if (promotionInfos != null)
            {
                request.PromotionList = promotionInfos.Select(x => new
                        SubmitMixOrderRequest.PromotionInfo
                    {
                        DiscountAmount =
                            int.Parse((x.DiscountAmount * 100).ToString(), NumberStyles.Any),
                        PromotionCode = x.PromotionCode,
                        PromotionType = x.PromotionType,
                        SortNum = x.SortNum,
                        Token = x.Token
                    }).
                    ToList();
            }

            // One PaymentWay per input payment, amount in cents and method code sent as text. The
            // per-payment amounts add up to the OrderPrice computed above.
            request.PaymentList = paymentWays.Select(x => new PaymentWay
            {
                PayAmount = int.Parse((x.PayAmount * 100).ToString(), NumberStyles.Any),
                PaymentMethodName = x.PaymentMethodName,
                PaymentMethodCode = x.PaymentMethodCode.ToString(),
                PayCode = x.PayCode,
                PaymentConfigId = x.PaymentConfigId,
                Token = x.Token
            }).ToList();
            // Only the schedule id, key and through flag of each schedule are sent.
            request.ScheduleList = submitTicketsOrderModel.ScheduleList.Select(x => new SubmitOrderRequest.Schedule
            {
                ScheduleId = x.ScheduleId,
                ScheduleKey = x.ScheduleKey,
                ThroughFlag = x.ThroughFlag
            }).ToList();

            // Declared outside the try so that either the submit call or a later status poll can
            // fill it.
            SubmitOrderResponse response = null;
            try
            {
                // The submit call is given 90 as its second argument, against 10 for the status
                // polls below.
                response = HttpHelper.SendRequest<SubmitOrderResponse>(request, 90);
            }
            catch (ApiException ex)
            {
                // Only this result code or a service error leads to polling. Any other
                // ApiException is rethrown at once, and exceptions of other types are not caught
                // here.
                if (ex.ResultCode == "ApiResultCode_40002" || ex.IsServiceError)
                {
                    // Three attempts, each one sleeping before its query.
                    for (var i = 0; i < 3; i++)
                    {
                        // Waits 10, 20 and then 30 seconds. This blocks the calling thread for up
                        // to a minute in sleeps alone, before the final rethrow.
                        Thread.Sleep((i + 1) * 10000);
                        var OutId = "";
                        var OrderCategory = 0;
                        OutId = request.OutOrderId;
                        OrderCategory = 1;
                        // Looks the order up by the same OutOrderId the submit used, with
                        // OrderCategory fixed at 1. The status reply is read as a
                        // SubmitOrderResponse so that it can stand in for the submit result.
                        var orderStatusRequest = new GetOrderStatusInfoRequest
                        {
                            CinemaLinkId = _userModel.CinemaLinkId,
                            OutId = OutId,
                            OrderCategory = OrderCategory
                        };
                        // A failed poll is ignored so that the next attempt still runs.
                        try
                        {
                            response = HttpHelper.SendRequest<SubmitOrderResponse>(orderStatusRequest, 10);
                        }
                        catch (Exception)
                        {
                        }
                        // A poll counts as successful only when it returns a non-blank OrderId. A
                        // reply without one is treated like a failure.
                        if (response != null && !string.IsNullOrWhiteSpace(response.OrderId))
                        {
                            break;
                        }
                        else
                        {
                            // When the third poll also finds no order, the original submit
                            // exception is thrown, not any poll error.
                            if (i == 2)
                            {
                                throw ex;
                            }
                        }
                    }
                }
                else
                {
                    throw ex;
                }
            }

            OrderResultModel orderResultModel = null;
            // Reached either from a direct submit or from a successful poll.
            if (response != null)
            {
                // A blank OrderStatus is read as INIT; any other text must match an OrderStatus
                // name or Enum.Parse throws.
                orderResultModel = new OrderResultModel
                {
                    PickupCode = response.PickupCode,
                    OrderId = response.OrderId,
                    GoodOrderId = response.GoodOrderId,
                    PayCode = response.PayCode,
                    Status =
                        string.IsNullOrWhiteSpace(response.OrderStatus)
                            ? OrderStatus.INIT
                            : (OrderStatus) Enum.Parse(typeof (OrderStatus), response.OrderStatus),
                    //卖品同卖票使用PickupCode取票码
                    PrintCodes = response.PrintCodes
                };
            }

            return orderResultModel;
        }
        #endregion

        #region 卖品下单

        /// <summary>
        /// Submits a goods-only order with the item codes and names from submitGoodsOrderModel.
        /// SaleGoodMode.Sale maps to the SaleGoodsExchange order type and any other mode to
        /// SaleGoodsSynchronize. The call is given 30 as its second argument.
        /// </summary>
        public OrderResultModel SubmitGoodsOrder(string outOrderId, SubmitGoodsOrderModel submitGoodsOrderModel, List<PaymentWayModel> paymentWays)
        {
            var response = HttpHelper.SendRequest<SubmitGoodsOrderResponse>(
                new SubmitGoodsOrderRequest
                {
                    CinemaLinkId = _userModel.CinemaLinkId,
                    OutOrderId = outOrderId,
                    OrderType =
                        submitGoodsOrderModel.OrderType == SaleGoodMode.Sale
                            ? (int) RequestOrderType.SaleGoodsExchange
                            : (int) RequestOrderType.SaleGoodsSynchronize,
                    GoodsList = submitGoodsOrderModel.GoodsList.Select(
                        x =>
                            new SubmitGoodsOrderRequest.Good
                            {
                                ItemCode = x.ItemCode,
                                ItemName = x.ItemName
                            }).ToList()
                }, 30);


            OrderResultModel orderResultModel = null;
            if (response != null)
            {
                // The goods take number becomes PickupCode and OrderNo becomes OrderId. PrintCodes
                // is set to null, and a blank Status is read as INIT.
                orderResultModel = new OrderResultModel
                {
                    PickupCode = response.GoodsTakeNo,
                    OrderId = response.OrderNo,
                    PayCode = response.PayCode,
                    Status = (string.IsNullOrWhiteSpace(response.Status)
                        ? OrderStatus.INIT
                        : (OrderStatus) Enum.Parse(typeof (OrderStatus), response.Status)),
                    PrintCodes = null
                };
            }

            return orderResultModel;

        }

        #endregion

        #region 正常票下单

        /// <summary>
        /// 票下单
        /// </summary>
        /// <param name="createOrderModel"></param>
        /// <returns></returns>
        public OrderResultModel SubmitTicketOrder(CreateOrderModel createOrderModel)
        {
            return null;
        }
        #endregion

        #region 订单信息查询
        /// <summary>
        /// 通过订单号查询订单信息
        /// </summary>
        /// <param name="orderNo">订单号</param>
        public TicketOrderInfo GetOrderInfoByOrderNo(string orderNo)
        {
            // The four lookups differ only in the key they send: order number, print code, ticket
            // number, or schedule plus seat. Each passes 10 to HttpHelper and shares
            // ConvertGetOrderInfoResponse, so all four return the same shape.
            var getOrderInfoResponse =
                HttpHelper.SendRequest<GetOrderInfoResponse>(
                    new GetOrderInfoByOrderNoRequest
                    {
                        OrderId = orderNo,
                        CinemaLinkId = _userModel.CinemaLinkId,
                        OperatorUserId = _userModel.Account
                    }, 10);
            return ConvertGetOrderInfoResponse(getOrderInfoResponse);
        }

        /// <summary>
        /// 通过取票码查询订单信息
        /// </summary>
        /// <param name="takeNo">取票码</param>
        /// <returns></returns>
        public TicketOrderInfo GetOrderInfoByTakeNo(string takeNo)
        {
            // The take number goes out as PrintCode.
            var getOrderInfoResponse =
                HttpHelper.SendRequest<GetOrderInfoResponse>(
                    new GetOrderInfoByTakeNoRequest
                    {
                        PrintCode = takeNo,
                        CinemaLinkId = _userModel.CinemaLinkId,
                        OperatorUserId = _userModel.Account
                    }, 10);
            return ConvertGetOrderInfoResponse(getOrderInfoResponse);
        }

        /// <summary>
        /// 通过票号查询订单信息
        /// </summary>
        /// <param name="ticketNo">影票号</param>
        public TicketOrderInfo GetOrderInfoByTicketNo(string ticketNo)
        {
            // Lookup keyed by ticket number.
            var getOrderInfoResponse =
                HttpHelper.SendRequest<GetOrderInfoResponse>(
                    new GetOrderInfoByTicketNoRequest
                    {
                        TicketNo = ticketNo,
                        CinemaLinkId = _userModel.CinemaLinkId,
                        OperatorUserId = _userModel.Account
                    }, 10);
            return ConvertGetOrderInfoResponse(getOrderInfoResponse);
        }

        /// <summary>
        /// 通过场次，座位号查询订单信息
        /// </summary>
        /// <param name="scheduleId">场次</param>
        /// <param name="seatCode">座位编码</param>
        /// <param name="isPlayThrough">是否通兑</param>
        public TicketOrderInfo GetOrderInfoBySeatInfo(string scheduleId, string seatCode, bool isPlayThrough)
        {
            {
                // The through flag is sent with the schedule and seat, so the same seat can be
                // looked up with or without it.
                var getOrderInfoResponse =
                    HttpHelper.SendRequest<GetOrderInfoResponse>(
                        new GetOrderInfoBySeatInfoRequest
                        {
                            ScheduleId = scheduleId,
                            SeatCode = seatCode,
                            CinemaLinkId = _userModel.CinemaLinkId,
                            OperatorUserId = _userModel.Account,
                            IsPlayThrough = isPlayThrough
                        }, 10);
                return ConvertGetOrderInfoResponse(getOrderInfoResponse);
            }
        }

        /// <summary>
        /// Turns a lookup response into TicketOrderInfo, returning null for a null response. Cinema
        /// name and short name come from the session user, not from the response. Seller and
        /// OperatorUserName both take the response's operator name, and PayAmount and OrderPrice
        /// are divided by 100 to turn cents back into units.
        /// </summary>
        private TicketOrderInfo ConvertGetOrderInfoResponse(GetOrderInfoResponse getOrderInfoResponse)
        {
            if (getOrderInfoResponse == null)
            {
                return null;
            }
            var info = new TicketOrderInfo
            {
                ScheduleId = getOrderInfoResponse.ScheduleId,
                ChannelCode = getOrderInfoResponse.ChannelCode,
                CinemaLinkId = getOrderInfoResponse.CinemaLinkId,
                FilmDimensionalName = getOrderInfoResponse.FilmDimensionalName,
                FilmLanguageName = getOrderInfoResponse.FilmLanguageName,
                FilmLinkId = getOrderInfoResponse.FilmCode,
                FilmName = getOrderInfoResponse.FilmName,
                GmtCreate = getOrderInfoResponse.GmtCreate,
                HallCode = getOrderInfoResponse.HallCode,
                HallName = getOrderInfoResponse.HallName,
                OrderId = getOrderInfoResponse.OrderId,
                Seller = getOrderInfoResponse.OperatorUserName,
                StartDateTime = getOrderInfoResponse.StartDateTime,
                ChannelTypeCode = getOrderInfoResponse.ChannelTypeCode,
                ChannelType = getOrderInfoResponse.ChannelType,
                OrderStatus = (string.IsNullOrWhiteSpace(getOrderInfoResponse.OrderStatus)
                    ? OrderStatus.INIT
                    : (OrderStatus) Enum.Parse(typeof (OrderStatus), getOrderInfoResponse.OrderStatus)),
                PrintCode = getOrderInfoResponse.PrintCode,
                Duration = getOrderInfoResponse.Duration,
                IsPlayThrough = getOrderInfoResponse.ThroughFlag,
                IsAllocated = getOrderInfoResponse.AllocateFlag,
                CinemaName = _userModel.CinemaName,
                ShortName = _userModel.ShortName,
                OrderCategory = getOrderInfoResponse.OrderCategory,
                OrderType = getOrderInfoResponse.OrderType,
                PayAmount = getOrderInfoResponse.PayAmount / 100,
                Mobile = getOrderInfoResponse.Mobile,
                OrderPrice = getOrderInfoResponse.OrderPrice / 100,
                OperatorUserName = getOrderInfoResponse.OperatorUserName
            };
            // The list is created empty and filled in sorted order, so callers see tickets in seat
            // order rather than response order. TicketInfos must be non-null for the sort below.
            info.TicketBaseInfoList = new List<TicketInfo>();
            // The key simplifies to SeatRowNo − 10000·RowNo + 90·SeatColunmNo + 10·ColunmNo −
            // 20000, which puts lower RowNo first and, within a row, higher columns first. Row 3,
            // column 5 (both numbers equal) gives 3 − 30000 − 19500 = −49497, and column 6 gives
            // −49397, so column 6 comes first. Row 2, column 5 gives −39498, so it comes ahead of
            // both. Ties fall back to SeatColunmNo − ColunmNo, descending.
            getOrderInfoResponse.TicketInfos.OrderByDescending(
                t =>
                    t.SeatRowNo - t.RowNo * 10000 - (t.SeatColunmNo - t.ColunmNo) * 10 -
                    (20000 - t.SeatColunmNo*100))
                .ThenByDescending(t => t.SeatColunmNo - t.ColunmNo)
                .ToList()
                .ForEach(t => info.TicketBaseInfoList.Add(ConvertFromGetAddConfirmInfoResponse(t)));
            return info;
        }

        /// <summary>
        /// Seat type and ticket status are parsed with Enum.Parse without the blank-to-default rule
        /// used for order status, so a blank or unknown name throws. A null payment or refund list
        /// stays null rather than becoming empty.
        /// </summary>
        private TicketInfo ConvertFromGetAddConfirmInfoResponse(GetOrderInfoResponse.TicketInfo t)
        {
            // Amounts come in cents.
            return new TicketInfo
            {
                SeatTypeCode = (SeatTypes)Enum.Parse(typeof(SeatTypes), t.SeatTypeCode),
                RowNum = t.SeatRowNo,
                ColNum = t.SeatColunmNo,
                TicketNo = t.TicketNo,
                SerialNo = t.SerialNo,
                InfoCode = t.InfoCode,
                SectionCode = t.SectionCode,
                SectionName = t.SectionName,
                SeatCode = t.SeatCode,
                RowName = t.RowName,
                ColName = t.ColName,
                TicketTypeId = t.TicketTypeId,
                TicketTypeName = t.TicketTypeName,
                TicketTypePrice = t.TicketTypePrice / 100,
                AreaTypeId = t.AreaTypeId,
                AreaTypeName = t.AreaTypeName,
                OriginalPrice = t.OriginalPrice / 100,
                Price = t.Price / 100,
                AgentFee = t.AgentFee / 100,
                AreaTypeFee = t.AreaTypeFee / 100,
                ChannelFee = t.ChannelFee / 100,
                ServiceFee = t.ServiceFee / 100,
                PrintCount = t.PrintCount,
                Status = (TicketStatus)Enum.Parse(typeof(TicketStatus), t.Status),
                PaymentList = t.PaymentList == null ? null : t.PaymentList.Select(p => new PaymentWayModel { PaymentMethodCode = p.PaymentMethodCode, PaymentMethodName = p.PaymentMethodName, PayAmount = p.PayAmount / 100 }).ToList(),
                RefundPaymentList = t.RefundPaymentList == null ? null : t.RefundPaymentList.Select(p => new PaymentWayModel { PaymentMethodCode = p.PaymentMethodCode, PaymentMethodName = p.PaymentMethodName, PayAmount = p.PayAmount / 100 }).ToList()
            };
        }

        /// <summary>
        /// Looks up a card order by outside id and category, calling HttpHelper without a second
        /// argument. OrderStatus is parsed directly, so a blank or unknown value throws instead of
        /// becoming INIT.
        /// </summary>
        public CardOrderInfoModel GetOrderInfoByOutId(string outId, string orderCategory)
        {
            var request = new GetOrderInfoByOutIdRequest
            {
                CinemaLinkId = _userModel.CinemaLinkId,
                OrderCaregory = orderCategory,
                OutId = outId
            };
            GetOrderInfoByOutIdResponse response = HttpHelper.SendRequest<GetOrderInfoByOutIdResponse>(request);
            if (response == null)
            {
                return null;
            }

            return new CardOrderInfoModel
            {
                CardNo = response.CardNo,
                OrderStatus = (OrderStatus) Enum.Parse(typeof (OrderStatus), response.OrderStatus),
                OrderId = response.OrderId
            };
        }
        #endregion

        /// <summary>
        /// 确认售卡订单
        /// </summary>
        public CardOrderResultModel ConfirmSaleOrder(string orderId)
        {
            // Confirms a card sale using the session's cinema link id and lease code, and returns
            // null if there is no response.
            var requestObj = new ConfirmSaleOrderRequest
            {
                OrderId = orderId,
                CinemaLinkId = _userModel.CinemaLinkId,
                LeaseCode = _userModel.LeaseCode
            };
            ConfirmSaleOrderResponse response = HttpHelper.SendRequest<ConfirmSaleOrderResponse>(requestObj);
            if (response == null)
            {
                return null;
            }
            // CardAmount is converted to decimal before dividing by 100, so 12345 becomes 123.45.
            // Coupon gifts are copied only when the list has entries. Otherwise the model gets
            // null.
            return new CardOrderResultModel
            {
                OrderProcessType = response.OrderProcessType,
                CardNo = response.CardNo,
                ExpireDate = response.ExpireDate,
                CardAmount = Convert.ToDecimal(response.CardAmount) / 100,
                ActivityName = response.ActivityName,
                CouponGiftInfos = response.CouponGiftInfos.IsNotNullOrEmpty()
                    ? response.CouponGiftInfos.Select(c => new CardOrderResultModel.CouponGift
                    {
                        CouponTemplateCode = c.CouponTemplateCode,
                        CouponTemplateName = c.CouponTemplateName,
                        Count = c.Count
                    }).ToList()
                    : null
            };
        }

        /// <summary>
        /// 确认充值订单
        /// </summary>
        public CardOrderResultModel ConfirmChargeOrder(string orderId)
        {
            // Confirms a top-up. The result has the same fields as a sale confirmation, plus
            // UsefulBenTickets.
            var requestObj = new ConfirmChargeOrderRequest
            {
                OrderId = orderId,
                CinemaLinkId = _userModel.CinemaLinkId,
                LeaseCode = _userModel.LeaseCode
            };
            ConfirmChargeOrderResponse response = HttpHelper.SendRequest<ConfirmChargeOrderResponse>(requestObj);
            if (response == null)
            {
                return null;
            }
            // Amount and coupon handling match ConfirmSaleOrder: cents to decimal units, and null
            // when there are no gifts.
            return new CardOrderResultModel
            {
                OrderProcessType = response.OrderProcessType,
                CardNo = response.CardNo,
                ExpireDate = response.ExpireDate,
                CardAmount = Convert.ToDecimal(response.CardAmount) / 100,
                UsefulBenTickets = response.UsefulBenTickets,
                ActivityName = response.ActivityName,
                CouponGiftInfos = response.CouponGiftInfos.IsNotNullOrEmpty()
                    ? response.CouponGiftInfos.Select(c => new CardOrderResultModel.CouponGift
                    {
                        CouponTemplateCode = c.CouponTemplateCode,
                        CouponTemplateName = c.CouponTemplateName,
                        Count = c.Count
                    }).ToList()
                    : null
            };
        }

        /// <summary>
        /// 确认退充值订单
        /// </summary>
        public CardOrderResultModel ConfirmRefundChargeOrder(string orderId)
        {
            // Confirms a top-up refund. Only the process type, card number, expiry and amount are
            // mapped, with no activity or coupon gifts.
            ConfirmRefundChargeOrderResponse response =
                HttpHelper.SendRequest<ConfirmRefundChargeOrderResponse>(new ConfirmRefundChargeOrderRequest
                {
                    OrderId = orderId,
                    CinemaLinkId = _userModel.CinemaLinkId,
                    LeaseCode = _userModel.LeaseCode
                });
            if (response == null)
            {
                return null;
            }
            return new CardOrderResultModel
            {
                OrderProcessType = response.OrderProcessType,
                CardNo = response.CardNo,
                ExpireDate = response.ExpireDate,
                CardAmount = Convert.ToDecimal(response.CardAmount) / 100
            };
        }
        /// <summary>
        /// Submits a coupon purchase in which each coupon line carries its own payments, including
        /// member card number, account id and point count. Each amount goes to cents with the same
        /// whole-cent parse as above, and every order's Payments must be non-null.
        /// </summary>
        public OrderResultModel SibmitCouponOrder(string outId, List<CouponOrderModel> orders)
        {
            var request = new SubmitCouponOrderRequest
            {
                CinemaLinkId = _userModel.CinemaLinkId,
                OutOrderId = outId,
                OperatorUserId = _userModel.Account,
                WorkstationId = _workstationModel == null ? "" : _workstationModel.Id,
                CouponList = orders.Select(t => new SubmitCouponOrderRequest.Coupon
                {
                    TemplateCode = t.TemplaTeCode,
                    CouponCount = t.CouponCount,
                    MerchandiseId = t.MerchandiseId,
                    PaymentList = t.Payments.Select(x => new PaymentWay()
                {
                    PayAmount = Int32.Parse((x.PayAmount * 100).ToString(), NumberStyles.Any),
                    PaymentMethodName = x.PaymentMethodName,
                    PaymentMethodCode = x.PaymentMethodCode.ToString(),
                    PayCode = x.PayCode,
                    PaymentConfigId = x.PaymentConfigId,
                    Token = x.Token,
                    AccountId = x.AccountId,
                    MemberCardNo = x.MemberCardNo,
                    PointCount = x.PointCount
                }).ToList()
                }).ToList()
            };
            // HttpHelper is called without a second argument here.
            SubmitCouponOrderResponse response = HttpHelper.SendRequest<SubmitCouponOrderResponse>(request);
            if (response == null)
            {
                return null;
            }
            // Only OrderNo, Status and PayCode are mapped. PickupCode and PrintCodes are left
            // unset, and a blank Status is read as INIT.
            return new OrderResultModel
            {
                OrderId = response.OrderNo,
                Status = string.IsNullOrWhiteSpace(response.Status)
                    ? OrderStatus.INIT
                    : (OrderStatus) Enum.Parse(typeof (OrderStatus), response.Status),
                PayCode = response.PayCode
            };
        }
    }
}
