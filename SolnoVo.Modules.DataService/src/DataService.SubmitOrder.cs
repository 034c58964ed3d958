/*
 * Builds order, coupon and status requests from the cashier's ticket and goods models, sends them
 * through HttpHelper.SendRequest and maps the replies into contract models. Each request carries
 * the cinema link id of the _userModel field, and some also carry its lease code. Money goes over
 * the wire as integers in hundredths of the decimal amounts in the models. ThirdCouponQuery and
 * SubmitOrder convert schedules, seats and goods in the same way, and SubmitOrder picks its
 * endpoint from the kind of order and whether any price was edited by hand. When submission fails
 * with a duplicate external id or a service error, SubmitOrder polls the order by that external
 * id, the same query GetOrderStatusInfo sends, before giving up.
 */
using SolnoVo.Contract.Interface;
using SolnoVo.Contract.Interface.DataService;
using SolnoVo.Contract.Models;
using SolnoVo.Contract.Models.Basic;
using SolnoVo.Contract.Models.Pay;
using SolnoVo.Modules.DataService.Helper;
using SolnoVo.Modules.DataService.Request.Pay;
using SolnoVo.Modules.DataService.Response.Pay;

using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Data;
using System.Globalization;
using System.Linq;
using SolnoVo.Modules.DataService.Parameter;
using SolnoVo.Modules.DataService.Common;
using SolnoVo.Contract.Models.Good;
using SolnoVo.Modules.DataService.Response.Good;
using SolnoVo.Modules.DataService.Request.Good;

using SolnoVo.Modules.DataService.Request.Basic;
using SolnoVo.Modules.DataService.Response.Basic;
using Newtonsoft.Json;
using SolnoVo.Modules.DataService.Request;

namespace SolnoVo.Modules.DataService
{
    public partial class DataService : IDataService
    {
        /// <summary>
        /// May be null; SubmitOrder then sends empty strings for the workstation id and name.
        /// </summary>
        private WorkstationModel _workstationModel;
        private DateTime? _serviceDateTime;
        private DateTime _startDateTime;

        /// <summary>
        /// 配置文件中 AppKey 的 DES 密钥（占位，部署时替换）
        /// </summary>
        private const string APP_KEY = "YOUR_APP_KEY";

        /// <summary>
        /// 会员卡密码的 DES 密钥，须与服务端一致（占位，部署时替换）
        /// </summary>
        private const string PASSWORD_PRIVATE_KEY = "YOUR_PASSWORD_PRIVATE_KEY";


        #region 三方卡券查询

        /// <summary>
        /// Asks the server which third-party coupon templates apply to the given tickets and/or
        /// goods. Either model may be null, which leaves its list unset in the request. The result
        /// is null when the response is null, and otherwise holds one ThirdCouponModel per returned
        /// entry.
        /// </summary>
        public List<ThirdCouponModel> ThirdCouponQuery(SubmitTicketsOrderModel submitTicketsOrderModel, SubmitGoodsOrderModel submitGoodsOrderModel)
        {
            ThirdCouponQueryRequest thirdCouponQueryRequest = new ThirdCouponQueryRequest();
            thirdCouponQueryRequest.CinemaLinkId = this._userModel.CinemaLinkId;
            thirdCouponQueryRequest.LeaseCode = this._userModel.LeaseCode;

            if (submitTicketsOrderModel != null)
            {
                // Amounts are sent as integers in hundredths. A ticket price of 35.5 becomes 35.5
                // * 100 = 3550.0, whose text "3550.0" parses to 3550. ThroughFlag becomes "Y" or
                // "N", and PromotionId is sent empty.
                thirdCouponQueryRequest.PcpScheduleRequests = submitTicketsOrderModel.ScheduleList.Select(x => new Request.Pay.PromoCalculateRequest.Schedule
                {
                    LockOrderId = x.LockOrderId,
                    ScheduleId = x.ScheduleId,
                    ScheduleKey = x.ScheduleKey,
                    ThroughFlag = x.ThroughFlag ? "Y" : "N",
                    TicketList = x.TicketList.Select(y => new Request.Pay.PromoCalculateRequest.Schedule.Ticket
                    {
                        AreaTypeId = y.AreaTypeId,
                        PromotionId = "",
                        SeatCode = y.SeatCode,
                        TicketTypeId = y.TicketTypeId,
                        TicketTypeName = y.TicketTypeName,
                        TicketTypePrice = Int32.Parse((y.TicketTypePrice * 100).ToString(), NumberStyles.Any),
                        AreaTypeFee = Int32.Parse((y.AreaTypeFee * 100).ToString(), NumberStyles.Any),
                        ServiceFee = Int32.Parse((y.ServiceFee * 100).ToString(), NumberStyles.Any)
                    }).ToList()
                }).ToList();
            }

            if (submitGoodsOrderModel != null)
            {
                // Goods are priced here by OriginalPrice and never by a manual ChangePrice.
                // ItemPrice is a unit price, and the quantity goes separately as ItemCount.
                thirdCouponQueryRequest.PcpGoodsRequests = submitGoodsOrderModel.GoodsList.Select(x => new Request.Pay.PromoCalculateRequest.Good
                {
                    ItemCode = x.ItemCode,
                    ItemPrice = Int32.Parse((x.OriginalPrice * 100).ToString(), NumberStyles.Any),
                    ItemCount = x.Count
                }).ToList();
            }

            List<ThirdCouponModel> thirdCouponList = null;

            var thirdCouponQueryResponse = HttpHelper.SendRequest<List<ThirdCouponQueryResponse>>(thirdCouponQueryRequest);
            if (thirdCouponQueryResponse != null)
            {
                // Status is true only for the literal "Y". A zero Count from the server is
                // reported as 1.
                thirdCouponList = thirdCouponQueryResponse.Select(x =>
                {
                    return new ThirdCouponModel
                    {
                        TemplateCode = x.TemplateCode,
                        Reason = x.Reason,
                        Status = (x.Status == "Y"),
                        TemplateName = x.TemplateName,
                        Value = x.Value,
                        ExchangeType = x.ExchangeType,
                        ExchangeTypeDesc = x.ExchangeTypeDesc,
                        FixSupply = x.FixSupply,
                        Count = x.Count == 0 ? 1 : x.Count,
                        ThirdTemplateType = x.ThirdTemplateType,
                        ThirdTemplateTypeName = x.ThirdTemplateTypeName,
                        ProductType = x.ProductType
                    };
                }).ToList();
            }

            return thirdCouponList;
        }
        #endregion

        #region 支付状态查询

        /// <summary>
        /// 根据外部Id查询订单状态
        /// </summary>
        /// <param name="outId"></param>
        /// <param name="orderCategory"></param>
        /// <returns></returns>
        public OrderStatus GetOrderStatusInfo(string outId, int orderCategory)
        {
            // Looks the order up by the caller-side external id rather than the server order id.
            // The order category says which kind of order the id belongs to.
            var getOrderStatusInfoRequest = new GetOrderStatusInfoRequest()
            {
                CinemaLinkId = _userModel.CinemaLinkId,
                OutId = outId,
                OrderCategory = orderCategory
            };

            var response = HttpHelper.SendRequest<GetOrderStatusInfoResponse>(getOrderStatusInfoRequest);

            // A missing or blank status is treated as INIT. A name that is not an OrderStatus
            // value makes Enum.Parse throw.
            if (response != null && !String.IsNullOrWhiteSpace(response.OrderStatus))
                return (OrderStatus)Enum.Parse(typeof(OrderStatus), response.OrderStatus);
            else
                return OrderStatus.INIT;
        }

        /// <summary>
        /// 查询订单状态
        /// </summary>
        /// <param name="orderId"></param>
        /// <param name="orderCategory"></param>
        /// <returns></returns>
        public OrderStatus GetOrderStatusInfoByOrderId(string orderId, int orderCategory)
        {
            // Same status lookup, but keyed by the server's order id; only OrderStatus is read out
            // of the order detail reply.
            var getOrderStatusInfoRequest = new GetOrderDetailByOrderIdRequest()
            {
                CinemaLinkId = _userModel.CinemaLinkId,
                OrderCategory = orderCategory,
                OrderId = orderId
            };

            // SendRequest gets an extra argument of 10 here, where SubmitOrder passes 45 and the
            // other calls in this file pass none.
            var response = HttpHelper.SendRequest<GetOrderDetailByOrderIdResponse>(getOrderStatusInfoRequest, 10);

            if (response != null && !String.IsNullOrWhiteSpace(response.OrderStatus))
                return (OrderStatus)Enum.Parse(typeof(OrderStatus), response.OrderStatus);
            else
                return OrderStatus.INIT;
        }

        /// <summary>
        /// 取消订单
        /// </summary>
        /// <param name="orderId"></param>
        public void CancelOrder(string orderId)
        {
            // The response is never inspected, so success is known only from the absence of an
            // exception. Nothing here catches an exception from SendRequest, so it reaches the
            // caller.
            var cancelOrderRequest = new CancelOrderRequest()
            {
                CinemaLinkId = this._userModel.CinemaLinkId,
                OrderId = orderId
            };

            var cancelOrderResponse = HttpHelper.SendRequest<CancelOrderResponse>(cancelOrderRequest);
        }
        #endregion

        #region 提交订单
        /// <summary>
        /// Submits tickets, goods or both in one request, together with the payment ways and
        /// optional promotions, and returns the order result, or null if no response was obtained.
        /// Either order model may be null, but paymentWays is summed and mapped unconditionally.
        /// </summary>
        public OrderResultModel SubmitOrder(string outOrderId, SubmitTicketsOrderModel submitTicketsOrderModel, SubmitGoodsOrderModel submitGoodsOrderModel, List<PaymentWayModel> paymentWays, List<PromoCalculateModel.PromotionInfo> promotionInfos, string mobile)
        {
            OrderResultModel orderResult = null;
            // Stays null unless the submission or one of the status checks returns a response. A
            // null here becomes a null OrderResultModel at the end.
            SubmitOrderResponse response = null;

            SubmitMixOrderRequest request = null;
            request = new SubmitMixOrderRequest();


            request.CinemaLinkId = this._userModel.CinemaLinkId;
            request.OutOrderId = outOrderId;
            request.OperatorUserId = this._userModel.Account;
            request.WorkstationId = this._workstationModel == null ? "" : this._workstationModel.Id;
            request.WorkstationName = this._workstationModel == null ? "" : this._workstationModel.WorkstationName;
            request.LeaseCode = this._userModel.LeaseCode;
            request.Mobile = mobile;

            // These are running totals in the models' decimal units. They feed OrderPrice once
            // both parts are processed, and isChangePrice later selects the endpoint.
            decimal ticketSum = 0;
            decimal GoodSum = 0;
            bool isChangePrice = false;
            if (submitTicketsOrderModel != null)
            {
                // Each seat's ChangePrice is its hand-edited price when IsManualModify is set, and
                // otherwise the full seat price. For example, price 30 + area fee 5 + service fee
                // 2 = 37, which is sent as 3700.
                request.ScheduleList = submitTicketsOrderModel.ScheduleList.Select(x => new SubmitOrderRequest.Schedule
                {
                    ScheduleId = x.ScheduleId,
                    ScheduleKey = x.ScheduleKey,
                    LockOrderId = x.LockOrderId,
                    ThroughFlag = x.ThroughFlag,
                    TicketList = x.TicketList.Select(y => new SubmitOrderRequest.Schedule.Seat
                    {
                        AreaTypeId = y.AreaTypeId,
                        SeatCode = y.SeatCode,
                        TicketTypeId = y.TicketTypeId,
                        TicketTypeName = y.TicketTypeName,
                        ActivityCode = y.ActivityCode,
                        TicketTypePrice = Int32.Parse((y.TicketTypePrice * 100).ToString(), NumberStyles.Any),
                        AreaTypeFee = Int32.Parse((y.AreaTypeFee * 100).ToString(), NumberStyles.Any),
                        ServiceFee = Int32.Parse((y.ServiceFee * 100).ToString(), NumberStyles.Any),
                        ChangePrice = y.IsManualModify ? Int32.Parse((y.ChangePrice * 100).ToString(), NumberStyles.Any) : Int32.Parse(((y.TicketTypePrice + y.AreaTypeFee + y.ServiceFee) * 100).ToString(), NumberStyles.Any),
                        MerchandiseId = y.MerchandiseId

                    }).ToList()
                }).ToList();

                // Uses the same rule as the per-seat ChangePrice, summed over all seats of all
                // schedules, so ticketSum agrees with the amounts sent per seat.
                ticketSum = submitTicketsOrderModel.ScheduleList.Sum(x => x.TicketList.Sum(y => y.IsManualModify ? y.ChangePrice : y.AreaTypeFee + y.ServiceFee + y.TicketTypePrice));

                // The tickets of every schedule are checked for a manual change. If there is no
                // such schedule, the flag stays false.
                var manualModifySchedule = submitTicketsOrderModel.ScheduleList.FirstOrDefault(s => s.TicketList.Exists(x => x.IsManualModify));
                if (manualModifySchedule != null)
                {
                    isChangePrice = manualModifySchedule.TicketList.Exists(x => x.IsManualModify);
                }
            }

            // Package contents are sent only for items of type GoodsType.P, and every other item
            // gets a null PackageItems. ChangePrice is a unit price here, with the quantity sent
            // as ItemCount.
            if (submitGoodsOrderModel != null)
            {
                //商品list
                request.GoodsList = submitGoodsOrderModel.GoodsList.Select(x => new SubmitGoodsOrderRequest.Good
                {
                    ItemCode = x.ItemCode,
                    ItemName = x.ItemName,
                    ItemPrice = Int32.Parse((x.OriginalPrice * 100).ToString(), NumberStyles.Any),
                    ItemTypeCode = x.ItemType.ToString(),
                    ItemCount = x.Count,
                    DiscountFlag = x.MemberFlag,
                    ActivityCode = x.ActivityCode,
                    MerchandiseId = x.MerchandiseId,
                    ChangePrice = x.IsManualModify ? Int32.Parse((x.ChangePrice * 100).ToString(), NumberStyles.Any) : Int32.Parse((x.OriginalPrice * 100).ToString(), NumberStyles.Any),
                    PackageItems = x.ItemType == GoodsType.P ? x.Packages.Select(y => new SubmitGoodsOrderRequest.Good.Package
                    {
                        GroupId = y.GroupId,
                        GroupName = y.GroupName,
                        GroupPrice = Int32.Parse((y.GroupPrice * 100).ToString(), NumberStyles.Any),
                        ExtraMoney = Int32.Parse((y.ExtraMoney * 100).ToString(), NumberStyles.Any),
                        ItemCode = y.ItemCode,
                        ItemTypeCode = y.ItemType.ToString(),
                        ItemCount = y.Count,
                        ItemName = y.ItemName
                    }).ToList() : null
                }).ToList();

                // Unlike tickets, goods are multiplied by quantity. Two items at 12.5 add 25, or 2
                // * ChangePrice when the price was edited by hand.
                GoodSum = submitGoodsOrderModel.GoodsList.Sum(x => x.IsManualModify ? x.ChangePrice * x.Count : x.OriginalPrice * x.Count);

                // Order mode is sent as order type 2, and every other sale mode as 1.
                request.OrderType = (submitGoodsOrderModel.OrderType == SaleGoodMode.Order) ? 2 : 1;

                // Goods are checked only when no ticket was edited, so the flag ends up true if
                // anything in the order was edited.
                if (!isChangePrice)
                {
                    isChangePrice = submitGoodsOrderModel.GoodsList.Exists(x => x.IsManualModify);
                }
            }

            // OrderPrice is the total before discounts, in hundredths: 37 for a seat plus 25 for
            // goods gives 6200. PayAmount is the sum of all payment ways on the same scale, and
            // the two are not compared here.
            request.OrderPrice = Int32.Parse(((ticketSum + GoodSum) * 100).ToString(), NumberStyles.Any);
            request.PayAmount = Int32.Parse((paymentWays.Sum(x => x.PayAmount) * 100).ToString(), NumberStyles.Any);

            // Promotions are optional; with null, PromotionList is left unset.
            if (promotionInfos != null)
            {
                request.PromotionList = promotionInfos.Select(x => new SubmitMixOrderRequest.PromotionInfo
                {
                    DiscountAmount = Int32.Parse((x.DiscountAmount * 100).ToString(), NumberStyles.Any),
                    PromotionCode = x.PromotionCode,
                    PromotionType = x.PromotionType,
                    SortNum = x.SortNum,
                    Token = x.Token
                }).ToList();

            }

            // PaymentMethodCode is sent as its ToString() text. The other fields pass through as
            // given, apart from the amount in hundredths.
            request.PaymentList = paymentWays.Select(x => new PaymentWay
            {
                PayAmount = Int32.Parse((x.PayAmount * 100).ToString(), NumberStyles.Any),
                PaymentMethodName = x.PaymentMethodName,
                PaymentMethodCode = x.PaymentMethodCode.ToString(),
                PayCode = x.PayCode,
                PaymentConfigId = x.PaymentConfigId,
                Token = x.Token,
                CouponApply = x.CouponApply,
                AccountId = x.AccountId,
                MemberCardNo = x.MemberCardNo,
                PointCount = x.PointCount,
                QrCode = x.QrCode,
            }).ToList();

            try
            {
                // A mixed order changes Api only when a price was edited, and otherwise keeps the
                // Api the request was constructed with. Ticket-only and goods-only orders choose
                // between their normal and price-change endpoints. With both models null, no Api
                // is assigned.
                if (submitTicketsOrderModel != null && submitGoodsOrderModel != null)
                {
                    if (isChangePrice)
                    {
                        request.Api = ApiName.YKSE_SOLNOVO_ORDER_SUBMITMIXORDERCHANGEPRICE;
                    }
                }
                else if (submitTicketsOrderModel != null)
                {
                    if (isChangePrice)
                    {
                        request.Api = ApiName.YKSE_SOLNOVO_ORDER_SUBMITTICKETORDERCHANGEPRICE;
                    }
                    else
                    {
                        request.Api = ApiName.YKSE_SOLNOVO_ORDER_SUBMITORDER;
                    }
                }
                else if (submitGoodsOrderModel != null)
                {
                    if (isChangePrice)
                    {
                        request.Api = ApiName.YKSE_SOLNOVO_ORDER_SUBMITGOODSORDERCHANGEPRICE;
                    }
                    else
                    {
                        request.Api = ApiName.YKSE_SOLNOVO_ORDER_SUBMITGOODSORDER;
                    }
                }

                response = HttpHelper.SendRequest<SubmitOrderResponse>(request, 45);
            }
            catch (Contract.CustomException.ApiException ae)
            {
                //40002 外部订单号重复    是特定的错误，需要去核实订单状态。
                if (ae.ResultCode == "ApiResultCode_40002" || ae.IsServiceError)
                {
                    // Makes up to three checks, waiting 5, 10 and then 15 seconds before each (30
                    // seconds at most), to learn whether the order was in fact created under this
                    // external id. The calling thread is blocked throughout.
                    for (int i = 0; i < 3; i++)
                    {
                        System.Threading.Thread.Sleep((i + 1) * 5000);

                        string outId = "";
                        int orderCategory = 0;

                        // The category codes follow the kind of order: 4 for tickets plus goods, 1
                        // for tickets only and 2 for goods only. It stays 0 if both models are
                        // null.
                        if (submitTicketsOrderModel != null && submitGoodsOrderModel != null)
                        {
                            orderCategory = 4;
                        }
                        else if (submitTicketsOrderModel != null)
                        {
                            orderCategory = 1;
                        }
                        else if (submitGoodsOrderModel != null)
                        {
                            orderCategory = 2;
                        }

                        outId = request.OutOrderId;

                        var getOrderStatusInfoRequest = new GetOrderStatusInfoRequest()
                        {
                            CinemaLinkId = _userModel.CinemaLinkId,
                            OutId = outId,
                            OrderCategory = orderCategory
                        };

                        try
                        {
                            // The status reply is read as a SubmitOrderResponse, so it fills the
                            // result just as a normal submission would. Errors from this query are
                            // swallowed so the next attempt still runs.
                            response = HttpHelper.SendRequest<SubmitOrderResponse>(getOrderStatusInfoRequest);
                        }
                        catch (Exception) { }


                        // An OrderId in the reply shows the order exists and ends the loop. After
                        // the third miss the original ApiException is rethrown, and any other
                        // ApiException is rethrown at once.
                        if (response != null && !String.IsNullOrWhiteSpace(response.OrderId))
                            break;
                        else if (i == 2)
                            throw ae;
                    }

                }
                else
                    throw ae;
            }

            // A null response yields a null result. An empty status maps to INIT, and any other
            // status must be an OrderStatus name or Enum.Parse throws.
            if (response != null)
            {
                orderResult = new OrderResultModel();
                orderResult.PickupCode = response.PickupCode;
                orderResult.OrderId = response.OrderId;
                orderResult.GoodOrderId = response.GoodOrderId;
                orderResult.PayCode = response.PayCode;
                orderResult.Status = String.IsNullOrWhiteSpace(response.OrderStatus) ? OrderStatus.INIT : (OrderStatus)Enum.Parse(typeof(OrderStatus), response.OrderStatus);
                orderResult.PrintCodes = response.PrintCodes;
            }
            return orderResult;
        }
        #endregion
    }
}
