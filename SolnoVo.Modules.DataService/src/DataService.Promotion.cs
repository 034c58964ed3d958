/*
 * Works out the promotional pricing of an order by turning tickets, goods, a member card and
 * coupon codes into one remote promotion request, then mapping the reply into a
 * PromoCalculateModel. Both directions happen in the single method below. Money goes out as whole
 * hundredths: each value is multiplied by 100 and parsed to int. Each price field of the reply is
 * divided by 100 on the way back. The request's CinemaLinkId and LeaseCode come from _userModel, a
 * field this partial class shares with its other parts. Tickets and goods are each optional, and a
 * null reply yields a null result rather than an empty model.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SolnoVo.Contract.Interface.DataService;
using SolnoVo.Contract.Models.Frame;
using SolnoVo.Contract.Models.Pay;
using SolnoVo.Contract.Models.Good;

namespace SolnoVo.Modules.DataService
{
    public partial class DataService : IDataService
    {
        /// <summary>
        /// 促销计算
        /// </summary>
        public PromoCalculateModel PromoCalculate(string cardNo, SubmitTicketsOrderModel submitTicketsOrderModel, SubmitGoodsOrderModel submitGoodsOrderModel, List<KeyValueModel<string, int>> couponCodes, List<KeyValueModel<string, int>> thirdCouponCodes)
        {
            // The request is filled in stages. Identity comes from _userModel. Next comes one
            // promotion entry holding the card and coupons. Schedules and goods are added only
            // when their order models are given. The single send happens after all stages, so
            // anything added after it would not reach the service.
            SolnoVo.Modules.DataService.Request.Pay.PromoCalculateRequest reqParms =
                new SolnoVo.Modules.DataService.Request.Pay.PromoCalculateRequest();
            // _userModel must already be set when this runs. If it is null, this line throws
            // NullReferenceException before anything is sent. Its two values are copied unchanged
            // into every request this method builds.
            reqParms.CinemaLinkId = _userModel.CinemaLinkId;
            reqParms.LeaseCode = _userModel.LeaseCode;
            // This list always holds exactly one PromoInfo entry. That entry carries the card
            // number together with both coupon lists, so every coupon is submitted alongside the
            // same card.
            reqParms.PcpPromoRequestList = new List<SolnoVo.Modules.DataService.Request.Pay.PromoCalculateRequest.PromoInfo>()
            {
                new SolnoVo.Modules.DataService.Request.Pay.PromoCalculateRequest.PromoInfo()
                {
                    // The two coupon lists read their pairs differently. In couponCodes each Key
                    // is the coupon code and each Value is sent as its ProductType. In
                    // thirdCouponCodes the Key is the code and the Value is sent as CouponCount. A
                    // null list stays null in the request, while an empty list is sent as an empty
                    // list.
                    CardNo = cardNo,
                    CouponRequests = couponCodes == null ? null :  couponCodes.Select(x => new
                        SolnoVo.Modules.DataService.Request.Pay.PromoCalculateRequest.PromoInfo.Coupon()
                        {
                            CouponCode = x.Key, 
                            ProductType = x.Value
                        }).ToList(),
                    ThirdCouponRequests = thirdCouponCodes == null ? null : thirdCouponCodes.Select(x => new
                        SolnoVo.Modules.DataService.Request.Pay.PromoCalculateRequest.PromoInfo.ThirdCoupon()
                        {
                            ThirdCouponCode = x.Key,
                            CouponCount = x.Value
                        }).ToList()
                }
            };
            // Ticket data is added only when a ticket order is given. Otherwise
            // PcpScheduleRequests is left as the request type initialises it.
            if (submitTicketsOrderModel != null)
            {
                // When the model is given, ScheduleList and every schedule's TicketList must be
                // non-null, because Select is called on them directly. ThroughFlag goes out as "Y"
                // or "N". Each money field is scaled by multiplying by 100, formatting to text and
                // parsing back with NumberStyles.Any. That parse accepts a decimal point only when
                // zeros follow it. So a TicketTypePrice of 35.5 becomes 3550, but 35.555 gives
                // 3555.5 and int.Parse throws OverflowException instead of rounding. PointNum and
                // MerchandiseId pass through unscaled.
                reqParms.PcpScheduleRequests = submitTicketsOrderModel.ScheduleList.Select(x =>
                    new SolnoVo.Modules.DataService.Request.Pay.PromoCalculateRequest.Schedule()
                    {
                        LockOrderId = x.LockOrderId, ScheduleId = x.ScheduleId, ScheduleKey = x.ScheduleKey, ThroughFlag = x.ThroughFlag ? "Y" : "N",
                        TicketList = x.TicketList.Select(y =>new
                            SolnoVo.Modules.DataService.Request.Pay.PromoCalculateRequest.Schedule.Ticket()
                            {
                                AreaTypeId = y.AreaTypeId, PromotionId = "", SeatCode = y.SeatCode, 
                                TicketTypeId = y.TicketTypeId,
                                TicketTypeName = y.TicketTypeName, 
                                TicketTypePrice = int.Parse((y.TicketTypePrice * 100).ToString(),System.Globalization.NumberStyles.Any),
                                AreaTypeFee = int.Parse((y.AreaTypeFee * 100).ToString(), System.Globalization.NumberStyles.Any),
                                ServiceFee = int.Parse((y.ServiceFee * 100).ToString(), System.Globalization.NumberStyles.Any),
                                MerchandiseId = y.MerchandiseId,
                                PointNum = y.PointNum,
                                PointPrice = int.Parse((y.PointPrice * 100).ToString(), System.Globalization.NumberStyles.Any)
                            }).ToList()
                    }).ToList();
            }
            // Goods are added only when a goods order is given, following the same scaling rules
            // as tickets.
            if (submitGoodsOrderModel != null)
            {
                // When the model is given, GoodsList must be non-null. OriginalPrice is scaled to
                // hundredths and then cast to decimal, so 12 is sent as 1200. MemberFlag goes out
                // as UsedCardPolicy "Y" or "N". A null Packages list is sent as null. Otherwise
                // each package's GroupPrice and ExtraMoney are scaled the same way, and fractions
                // of a hundredth again make the parse throw.
                reqParms.GoodsList =
                    submitGoodsOrderModel.GoodsList.Select(x => new SolnoVo.Modules.DataService.Request.Pay.PromoCalculateRequest.Good()
                    {
                        ItemCode = x.ItemCode, ItemName = x.ItemName,
                        ItemPrice = (decimal)int.Parse((x.OriginalPrice * 100).ToString(), System.Globalization.NumberStyles.Any),
                        ItemTypeCode = x.ItemType.ToString(),
                        ItemCount = x.Count,
                        PromotionId = "",
                        UsedCardPolicy = x.MemberFlag ? "Y" : "N",
                        MerchandiseId = x.MerchandiseId,
                        PointNum = x.PointNum,
                        PointPrice = int.Parse((x.PointPrice * 100).ToString(), System.Globalization.NumberStyles.Any),
                        PackageItems = x.Packages == null ? null : x.Packages.Select(y =>
                            new SolnoVo.Modules.DataService.Request.Pay.PromoCalculateRequest.Good.Package()
                            {
                                GroupId = y.GroupId, GroupName = y.GroupName, GroupPrice = int.Parse((y.GroupPrice * 100).ToString(),System.Globalization.NumberStyles.Any), 
                                ExtraMoney = int.Parse((y.ExtraMoney * 100).ToString(),System.Globalization.NumberStyles.Any),
                                ItemCode = y.ItemCode, ItemTypeCode = y.ItemType.ToString(), ItemCount = y.Count, ItemName = y.ItemName
                            }).ToList()
                    }).ToList();
            }
            // The request is complete only at this point. This is the one remote call the method
            // makes, and its reply is typed as PromoCalculateResponse. Every field read below
            // comes from that reply.
            var httpResult = SolnoVo.Modules.DataService.Helper.HttpHelper.SendRequest<SolnoVo.Modules.DataService.Response.Pay.PromoCalculateResponse>(reqParms, 30, 1, true);
            // The result stays null unless the helper returns a reply. Callers therefore get null,
            // not a partially filled model, when no reply is available.
            SolnoVo.Contract.Models.Pay.PromoCalculateModel result = null;
            if (httpResult != null)
            {
                // Each top-level total is divided by 100 to undo the hundredths scaling used on
                // the wire. For example, a reply OriginalPrice of 4500 becomes 45. ScheduleId is
                // copied as received.
                result = new PromoCalculateModel();
                result.ScheduleId = httpResult.ScheduleId;
                result.OriginalPrice =  httpResult.OriginalPrice / 100;
                result.TicketOriginalPrice = httpResult.TicketOriginalPrice / 100;
                result.GoodsOriginalPrice = httpResult.GoodsOriginalPrice / 100;
                result.RemainPrice = httpResult.RemainPrice / 100;
                result.RemainTicketPrice = httpResult.RemainTicketPrice / 100;
                result.RemainGoodsPrice = httpResult.RemainGoodsPrice / 100;
                result.PromoTicketPrice = httpResult.PromoTicketPrice / 100;
                result.PromoGoodsPrice = httpResult.PromoGoodsPrice / 100;
                result.RealCouponPrice = httpResult.RealCouponPrice / 100;
                // Each optional list from the reply is mapped only when it is non-null. When it is
                // null, the matching model list keeps its default, so consumers must check for
                // null. DiscountAmount is scaled, while code, type and SortNum are copied as they
                // are.
                if (httpResult.PromotionInfoList != null)
                {
                    result.PromotionInfoList = httpResult.PromotionInfoList.Select(x =>
                        new SolnoVo.Contract.Models.Pay.PromoCalculateModel.PromotionInfo()
                        {
                            DiscountAmount = x.DiscountAmount / 100,
                            PromotionCode = x.PromotionCode,
                            PromotionType = x.PromotionType,
                            SortNum = x.SortNum
                        }).ToList();
                }
                // Coupon entries are copied field by field. Only Value and RealPrice are divided
                // by 100; names, types, ConcreteProductType and the StartTime/EndTime values are
                // copied unchanged.
                if (httpResult.PromoCouponList != null)
                {
                    result.PromoCouponList = httpResult.PromoCouponList.Select(x =>
                        new SolnoVo.Contract.Models.Pay.PromoCalculateModel.PromoCouponInfo()
                        {
                            CouponCode = x.CouponCode,
                            ProductType = x.ProductType,
                            ProductTypeName = x.ProductTypeName,
                            TemplateType = x.TemplateType,
                            TemplateTypeName = x.TemplateTypeName,
                            StartTime = x.StartTime,
                            EndTime = x.EndTime,
                            Value = x.Value/100,
                            RealPrice = x.RealPrice/100,
                            CouponName = x.CouponName,
                            ConcreteProductType = x.ConcreteProductType
                        }).ToList();
                }
                // Card ticket coupons are mapped into the same PromoCouponInfo shape with the same
                // field rules as PromoCouponList. This lets consumers handle all three coupon
                // lists in one way.
                if (httpResult.CardTicketCouponList != null)
                {
                    result.CardTicketCouponList = httpResult.CardTicketCouponList.Select(x =>
                        new SolnoVo.Contract.Models.Pay.PromoCalculateModel.PromoCouponInfo()
                        {
                            CouponCode = x.CouponCode,
                            ProductType = x.ProductType,
                            ProductTypeName = x.ProductTypeName,
                            TemplateType = x.TemplateType,
                            TemplateTypeName = x.TemplateTypeName,
                            StartTime = x.StartTime,
                            EndTime = x.EndTime,
                            Value = x.Value/100,
                            RealPrice = x.RealPrice/100,
                            CouponName = x.CouponName,
                            ConcreteProductType = x.ConcreteProductType
                        }).ToList();
                }
                // Card goods coupons use the identical PromoCouponInfo mapping as the two lists
                // above.
                if (httpResult.CardGoodsCouponList != null)
                {
                    result.CardGoodsCouponList = httpResult.CardGoodsCouponList.Select(x =>
                        new SolnoVo.Contract.Models.Pay.PromoCalculateModel.PromoCouponInfo()
                        {
                            CouponCode = x.CouponCode,
                            ProductType = x.ProductType,
                            ProductTypeName = x.ProductTypeName,
                            TemplateType = x.TemplateType,
                            TemplateTypeName = x.TemplateTypeName,
                            StartTime = x.StartTime,
                            EndTime = x.EndTime,
                            Value = x.Value/100,
                            RealPrice = x.RealPrice/100,
                            CouponName = x.CouponName,
                            ConcreteProductType = x.ConcreteProductType
                        }).ToList();
                }
                // Third coupons differ from the other coupon lists in two ways. They copy
                // TemplateCode as well, and they do not copy ConcreteProductType, so that property
                // keeps its default on these entries. Value and RealPrice are scaled as elsewhere.
                if (httpResult.ThirdCouponList != null)
                {
                    result.ThirdCouponList = httpResult.ThirdCouponList.Select(x =>
                        new SolnoVo.Contract.Models.Pay.PromoCalculateModel.PromoCouponInfo()
                        {
                            CouponCode = x.CouponCode,
                            ProductType = x.ProductType,
                            ProductTypeName = x.ProductTypeName,
                            TemplateCode = x.TemplateCode,
                            TemplateType = x.TemplateType,
                            TemplateTypeName = x.TemplateTypeName,
                            StartTime = x.StartTime,
                            EndTime = x.EndTime,
                            Value = x.Value/100,
                            RealPrice = x.RealPrice/100,
                            CouponName = x.CouponName
                        }).ToList();
                }
                // There is one entry per seat. CardPrivilege and CouponPromo are true only for the
                // exact text "Y"; any other value, including null, gives false. The three seat
                // prices are scaled by 100. The nested PromoCardInfo is copied without scaling, so
                // CardRemainAmount, UnusedGoodsAmount and HallSaleAmount keep the reply's units.
                // In MarketingPromotionInfo every price field is divided by 100. A null nested
                // object in the reply stays null.
                if (httpResult.TicketPromotionList != null)
                {
                    result.TicketPromotionList = httpResult.TicketPromotionList.Select(x =>
                        new SolnoVo.Contract.Models.Pay.PromoCalculateModel.TicketPromotionInfo()
                        {
                            SeatCode = x.SeatCode,
                            CardPrivilege = x.CardPrivilege == "Y",
                            CouponPromo = x.CouponPromo == "Y",
                            TicketOriginalPrice = x.TicketOriginalPrice/100,
                            RemainTicketPrice = x.RemainTicketPrice/100,
                            PromoTicketPrice = x.PromoTicketPrice/100,
                            PromoCardInfo = x.PromoCardInfo == null
                                ? null
                                : new SolnoVo.Contract.Models.Pay.PromoCalculateModel.PromoCardInfo()
                                {
                                    CardNo = x.PromoCardInfo.CardNo,
                                    CardRemainAmount = x.PromoCardInfo.CardRemainAmount,
                                    GoodsSale = x.PromoCardInfo.GoodsSale,
                                    UnusedGoodsAmount = x.PromoCardInfo.UnusedGoodsAmount,
                                    ScheduleRemainCount = x.PromoCardInfo.ScheduleRemainCount,
                                    DayRemainCount = x.PromoCardInfo.DayRemainCount,
                                    HallType = x.PromoCardInfo.HallType,
                                    HallSaleType = x.PromoCardInfo.HallSaleType,
                                    HallSaleAmount = x.PromoCardInfo.HallSaleAmount
                                },
                            MarketingPromotionInfo = x.MarketingPromotionInfo == null
                                ? null
                                : new SolnoVo.Contract.Models.Pay.PromoCalculateModel.MarketingPromotionInfo()
                                {
                                    ActivityCode = x.MarketingPromotionInfo.ActivityCode,
                                    ActivityName = x.MarketingPromotionInfo.ActivityName,
                                    ActivityDesc = x.MarketingPromotionInfo.ActivityDesc,
                                    UserType = x.MarketingPromotionInfo.UserType,
                                    UserTypeName = x.MarketingPromotionInfo.UserTypeName,
                                    SupportPayments = x.MarketingPromotionInfo.SupportPayments,
                                    OriginalPrice = x.MarketingPromotionInfo.OriginalPrice/100,
                                    TicketOriginalPrice = x.MarketingPromotionInfo.TicketOriginalPrice/100,
                                    GoodsOriginalPrice = x.MarketingPromotionInfo.GoodsOriginalPrice/100,
                                    RemainPrice = x.MarketingPromotionInfo.RemainPrice/100,
                                    RemainTicketPrice = x.MarketingPromotionInfo.RemainTicketPrice/100,
                                    RemainGoodsPrice = x.MarketingPromotionInfo.RemainGoodsPrice/100,
                                    PromoTicketPrice = x.MarketingPromotionInfo.PromoTicketPrice/100,
                                    PromoGoodsPrice = x.MarketingPromotionInfo.PromoGoodsPrice/100,
                                    RealCouponPrice = x.MarketingPromotionInfo.RealCouponPrice/100
                                }
                        }).ToList();
                }
                // There is one entry per goods item, with ItemCode and ItemCount copied as
                // received. Only the three goods prices are scaled. CardPrivilege follows the same
                // "Y" rule as tickets, and PromoCardInfo is again copied without scaling. Unlike
                // ticket entries, these carry no coupon flag or marketing block.
                if (httpResult.ItemPromotionList != null)
                {
                    result.ItemPromotionList = httpResult.ItemPromotionList.Select(x =>
                        new SolnoVo.Contract.Models.Pay.PromoCalculateModel.ItemPromotionInfo()
                        {
                            ItemCode = x.ItemCode,
                            ItemCount = x.ItemCount,
                            CardPrivilege = x.CardPrivilege == "Y",
                            GoodsOriginalPrice = x.GoodsOriginalPrice/100,
                            RemainGoodsPrice = x.RemainGoodsPrice/100,
                            PromoGoodsPrice = x.PromoGoodsPrice/100,
                            PromoCardInfo = x.PromoCardInfo == null
                                ? null
                                : new SolnoVo.Contract.Models.Pay.PromoCalculateModel.PromoCardInfo()
                                {
                                    CardNo = x.PromoCardInfo.CardNo,
                                    CardRemainAmount = x.PromoCardInfo.CardRemainAmount,
                                    GoodsSale = x.PromoCardInfo.GoodsSale,
                                    UnusedGoodsAmount = x.PromoCardInfo.UnusedGoodsAmount,
                                    ScheduleRemainCount = x.PromoCardInfo.ScheduleRemainCount,
                                    DayRemainCount = x.PromoCardInfo.DayRemainCount,
                                    HallType = x.PromoCardInfo.HallType,
                                    HallSaleType = x.PromoCardInfo.HallSaleType,
                                    HallSaleAmount = x.PromoCardInfo.HallSaleAmount
                                },
                        }).ToList();
                }
                // ActivityCode is not taken from the reply. Each entry gets a fresh Guid formatted
                // as 32 hex digits without hyphens. As a result, the same reply mapped twice
                // yields different codes, and consumers must not match entries across calls by
                // this value. By contrast, the nested ticket and goods privileges keep the reply's
                // own ActivityCode. All prices here, and the nested DiscountAmount values, are
                // divided by 100.
                if (httpResult.PrevilegeInfos != null)
                {
                    result.PrevilegeInfos = httpResult.PrevilegeInfos.Select(x =>
                        new SolnoVo.Contract.Models.Pay.PromoCalculateModel.PrevilegeInfo()
                        {
                            ActivityCode = Guid.NewGuid().ToString("N"),
                            ActivityName = x.ActivityName,
                            ActivityDesc = x.ActivityDesc,
                            UserType = x.UserType,
                            UserTypeName = x.UserTypeName,
                            SupportPayments = x.SupportPayments,
                            OriginalPrice = x.OriginalPrice/100,
                            TicketOriginalPrice = x.TicketOriginalPrice/100,
                            GoodsOriginalPrice = x.GoodsOriginalPrice/100,
                            RemainPrice = x.RemainPrice/100,
                            RemainTicketPrice = x.RemainTicketPrice/100,
                            RemainGoodsPrice = x.RemainGoodsPrice/100,
                            PromoTicketPrice = x.PromoTicketPrice/100,
                            PromoGoodsPrice = x.PromoGoodsPrice/100,
                            RealCouponPrice = x.RealCouponPrice/100,
                            PromotionInfoList = x.PromotionInfoList == null ? null : x.PromotionInfoList.Select(y=>new PromoCalculateModel.PromotionInfo()
                            {
                                DiscountAmount = y.DiscountAmount/100,
                                PromotionCode = y.PromotionCode,
                                PromotionType = y.PromotionType,
                                SortNum = y.SortNum
                            }).ToList(),
                            TicketPrivileges = x.TicketPrivileges==null?null:x.TicketPrivileges.Select(y=>new PromoCalculateModel.TicketPrivilege()
                            {
                                SeatCode = y.SeatCode,
                                TicketOriginalPrice = y.TicketOriginalPrice/100,
                                RemainPrice = y.RemainPrice/100,
                                ActivityCode = y.ActivityCode,
                                PrivilegeType=y.PrivilegeType,
                                ActivityName = y.ActivityName
                            }).ToList(),
                            GoodsPrivileges = x.GoodsPrivileges==null?null:x.GoodsPrivileges.Select(y=>new PromoCalculateModel.GoodsPrivilege()
                            {
                                ItemCode = y.ItemCode,
                                ItemCount = y.ItemCount,
                                CardPrivilege = y.CardPrivilege=="Y",
                                GoodsOriginalPrice = y.GoodsOriginalPrice/100,
                                RemainPrice = y.RemainPrice/100,
                                ActivityCode = y.ActivityCode,
                                PrivilegeType = y.PrivilegeType,
                                ActivityName = y.ActivityName
                            }).ToList()
                         
                        }).ToList();
                }
                // The store-order block scales its totals and PointPromPrice by 100, but PointNum
                // is copied as a plain count. Its item and ticket lists are mapped into
                // GoodsPrivilege and TicketPrivilege entries that carry PonitNum and
                // MerchandiseId. Its PromotionInfoList is built from the reply's top-level
                // PromotionInfoList, so it holds the same entries as result.PromotionInfoList.
                if (httpResult.IstoreOrderPromInfo != null)
                {
                    result.IstoreOrderPromInfo = new PromoCalculateModel.IstoreOrderPromInfoModel()
                    {
                        OriginalPrice = httpResult.IstoreOrderPromInfo.OriginalPrice/100,
                        TicketOriginalPrice = httpResult.IstoreOrderPromInfo.TicketOriginalPrice/100,
                        GoodsOriginalPrice = httpResult.IstoreOrderPromInfo.GoodsOriginalPrice/100,
                        RemainPrice = httpResult.IstoreOrderPromInfo.RemainPrice/100,
                        RemainTicketPrice = httpResult.IstoreOrderPromInfo.RemainTicketPrice/100,
                        RemainGoodsPrice = httpResult.IstoreOrderPromInfo.RemainGoodsPrice/100,
                        PromoTicketPrice = httpResult.IstoreOrderPromInfo.PromoTicketPrice/100,
                        PromoGoodsPrice = httpResult.IstoreOrderPromInfo.PromoGoodsPrice/100,
                        RealCouponPrice = httpResult.IstoreOrderPromInfo.RealCouponPrice/100,
                        PointNum = httpResult.IstoreOrderPromInfo.PointNum,
                        PointPromPrice = httpResult.IstoreOrderPromInfo.PointPromPrice/100,
                        ItemPromotionList = httpResult.IstoreOrderPromInfo.ItemPromotionList != null
                            ? httpResult.IstoreOrderPromInfo.ItemPromotionList.Select(x =>
                                new SolnoVo.Contract.Models.Pay.PromoCalculateModel.GoodsPrivilege
                                {
                                    ItemCode = x.ItemCode,
                                    ItemCount = x.ItemCount,
                                    CardPrivilege = x.CardPrivilege=="Y",
                                    GoodsOriginalPrice = x.GoodsOriginalPrice/100,
                                    RemainPrice = x.RemainPrice/100,
                                    PonitNum = x.PonitNum,
                                    MerchandiseId = x.MerchandiseId
                                }).ToList()
                            : null,
                        TicketPromotionList = httpResult.IstoreOrderPromInfo.TicketPromotionList != null
                            ? httpResult.IstoreOrderPromInfo.TicketPromotionList.Select(x =>
                                new SolnoVo.Contract.Models.Pay.PromoCalculateModel.TicketPrivilege
                                {
                                    SeatCode = x.SeatCode,
                                    TicketOriginalPrice = x.TicketOriginalPrice/100,
                                    RemainPrice = x.RemainPrice/100,
                                    PonitNum = x.PonitNum,
                                    MerchandiseId = x.MerchandiseId
                                }).ToList()
                            : null,
                        PromotionInfoList = httpResult.PromotionInfoList != null
                            ? httpResult.PromotionInfoList.Select(x =>
                                new SolnoVo.Contract.Models.Pay.PromoCalculateModel.PromotionInfo()
                                {
                                    DiscountAmount = x.DiscountAmount/100,
                                    PromotionCode = x.PromotionCode,
                                    PromotionType = x.PromotionType,
                                    SortNum = x.SortNum
                                }).ToList()
                            : null
                    };

                }
            }
            // The result is null when no reply was returned. Otherwise it is the model with totals
            // always set and each list present only where the reply supplied it.
            return result;
        }
    }
}
