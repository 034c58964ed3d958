/*
 * Wraps the data service's ticket verification, past-sale entry, seat booking and free-coupon
 * calls. Each method builds a request from its arguments plus the current user's CinemaLinkId
 * (and, in most cases, Account as OperatorUserId), sends it with HttpHelper.SendRequest, and maps
 * the typed response onto contract models. Money crosses the boundary scaled by 100: outgoing
 * amounts are multiplied by 100 and incoming ones divided by 100. Status text becomes enums
 * through Enum.Parse, and the seat requests turn booleans into "Y"/"N" strings. Most mapping
 * methods return null when no response arrives, while GetSettingModel reads a local XML file
 * instead of sending a request.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SolnoVo.Contract.Interface.DataService;
using System.ComponentModel.Composition;
using Newtonsoft.Json;
using SolnoVo.Contract.Models.Good;
using SolnoVo.Contract.Models;
using SolnoVo.Contract.Models.Basic;
using SolnoVo.Modules.DataService.Request;
using SolnoVo.Modules.DataService.Request.Basic;
using SolnoVo.Modules.DataService.Response;
using SolnoVo.Modules.DataService.Request.Good;
using SolnoVo.Modules.DataService.Request.Pay;
using SolnoVo.Modules.DataService.Response.Pay;
using SolnoVo.Contract.Models.Pay;
using SolnoVo.Contract.Models.More;
using SolnoVo.Contract.Models.Ticket;
using System.Xml.Serialization;
using SolnoVo.Modules.DataService.Request.Ticket;
using SolnoVo.Modules.DataService.Response.Ticket;
using SolnoVo.Modules.DataService.Request.More;
using SolnoVo.Modules.DataService.Response.More;
using System.Runtime.Caching;
using SolnoVo.Modules.DataService.Response.Good;
using SolnoVo.Modules.DataService.Helper;
using SolnoVo.Infrastructure.Helper;

namespace SolnoVo.Modules.DataService
{
    /// <summary>
    /// 与数据服务交换交互
    /// </summary>
    public partial class DataService : IDataService
    {
        #region 电影票务系统

        /// <summary>
        /// 核销票验证二维码或实体票
        /// </summary>
        public VerifyTicketModel VerifyTicket(string ticketNo, string ticketInfoCode)
        {
            // Both the ticket number and the info code are forwarded unchanged, so the caller
            // decides which identifier is filled.
            var request = new VerifyTicketRequest
            {
                CinemaLinkId = _userModel.CinemaLinkId,
                TicketNo = ticketNo,
                InfoCode = ticketInfoCode,
                OperatorUserId = _userModel.Account
            };

            var response = HttpHelper.SendRequest<VerifyTicketResponse>(request, 10);

            // Stays null when no response arrives, so callers get null rather than a model with a
            // default status.
            VerifyTicketModel verifyTicketModel = null;

            if (response != null)
            {
                verifyTicketModel = new VerifyTicketModel();
                // A blank status code maps to INVALID_DEVICE. Any other text must exactly name a
                // VerifyStatus member, because Enum.Parse here is case-sensitive and throws
                // ArgumentException for an unknown name.
                verifyTicketModel.VerifyStatus = String.IsNullOrWhiteSpace(response.VerifyStatusCode) ? VerifyStatus.INVALID_DEVICE : (VerifyStatus)Enum.Parse(typeof(VerifyStatus), response.VerifyStatusCode);

                // Without OrderInfo the model carries only VerifyStatus, and PaymentList and
                // RefundPaymentList are never assigned.
                if (response.OrderInfo != null)
                {
                    verifyTicketModel.FilmLinkId = response.OrderInfo.FilmCode;
                    verifyTicketModel.FilmName = response.OrderInfo.FilmName;
                    verifyTicketModel.StartDateTime = response.OrderInfo.StartDateTime;
                    verifyTicketModel.HallCode = response.OrderInfo.HallCode;
                    verifyTicketModel.HallName = response.OrderInfo.HallName;
                    // Only the first entry of TicketInfos is read, and any further tickets in the
                    // order are ignored. The list must hold at least one entry, because First()
                    // throws InvalidOperationException on an empty sequence, and it is
                    // re-evaluated for each field.
                    verifyTicketModel.SeatCode = response.OrderInfo.TicketInfos.First().SeatCode;
                    verifyTicketModel.AreaTypeCode = response.OrderInfo.TicketInfos.First().AreaTypeId;
                    verifyTicketModel.AreaTypeName = response.OrderInfo.TicketInfos.First().AreaTypeName;
                    // Monetary fields arrive scaled by 100 and are divided back, so a Price of
                    // 3500 becomes 35. ServiceFee, AreaTypeFee, TicketTypePrice, ChannelFee,
                    // AgentFee and each PayAmount get the same conversion.
                    verifyTicketModel.Price = response.OrderInfo.TicketInfos.First().Price / 100;
                    verifyTicketModel.ServiceFee = response.OrderInfo.TicketInfos.First().ServiceFee / 100;
                    verifyTicketModel.Seller = response.OrderInfo.OperatorUserId;
                    verifyTicketModel.GmtSell = response.OrderInfo.GmtCreate;
                    verifyTicketModel.WorkstationName = response.OrderInfo.WorkstationName;
                    verifyTicketModel.RefundAcount = response.OrderInfo.RefundAccount;
                    verifyTicketModel.Duration = response.OrderInfo.Duration;
                    verifyTicketModel.AreaTypeFee = response.OrderInfo.TicketInfos.First().AreaTypeFee / 100;
                    verifyTicketModel.ColName = response.OrderInfo.TicketInfos.First().ColName;
                    verifyTicketModel.RowName = response.OrderInfo.TicketInfos.First().RowName;
                    verifyTicketModel.GmtRefund = response.OrderInfo.GmtRefund;
                    verifyTicketModel.TicketTypeName = response.OrderInfo.TicketInfos.First().TicketTypeName;
                    verifyTicketModel.TicketTypePrice = response.OrderInfo.TicketInfos.First().TicketTypePrice / 100;
                    verifyTicketModel.ChannelFee = response.OrderInfo.TicketInfos.First().ChannelFee / 100;
                    verifyTicketModel.AgentFee = response.OrderInfo.TicketInfos.First().AgentFee / 100;

                    // Both lists are assigned whenever OrderInfo exists, so a first ticket with no
                    // payment or refund entries yields empty lists rather than null.
                    var paymentWays = new List<Contract.Models.Pay.PaymentWayModel>();
                    var refundWays = new List<Contract.Models.Pay.PaymentWayModel>();

                    if (response.OrderInfo.TicketInfos.First().PaymentList != null)
                        response.OrderInfo.TicketInfos.First().PaymentList.ForEach(x =>
                        {
                            paymentWays.Add(new PaymentWayModel
                            {
                                PaymentMethodCode = x.PaymentMethodCode,
                                PaymentMethodName = x.PaymentMethodName,
                                PayAmount = x.PayAmount / 100
                            });
                        });

                    // Refund entries are converted exactly like payments, including the division
                    // of PayAmount by 100.
                    if (response.OrderInfo.TicketInfos.First().RefundPaymentList != null)
                        response.OrderInfo.TicketInfos.First().RefundPaymentList.ForEach(x =>
                        {
                            refundWays.Add(new PaymentWayModel
                            {
                                PaymentMethodCode = x.PaymentMethodCode,
                                PaymentMethodName = x.PaymentMethodName,
                                PayAmount = x.PayAmount / 100
                            });
                        });

                    verifyTicketModel.PaymentList = paymentWays;
                    verifyTicketModel.RefundPaymentList = refundWays;
                }
            }

            return verifyTicketModel;
        }

        /// <summary>
        /// 电影票补录
        /// </summary>
        public bool PastSale(DateTime showDate, string outId, string scheduleId, string scheduleKey, bool isPlayThrough, string ticketTypeId, string ticketTypeName, int soldCount, decimal amount)
        {
            // Amount is scaled up by 100 on the way out, so 35.5 is sent as 3550. showDate is not
            // part of the request.
            var request = new PastSaleRequest
            {
                CinemaLinkId = _userModel.CinemaLinkId,
                OutPastSaleId = outId,
                ScheduleId = scheduleId,
                ScheduleKey = scheduleKey,
                TicketTypeId = ticketTypeId,
                TicketTypeName = ticketTypeName,
                SoldCount = soldCount,
                Amount = amount * 100,
                OperatorUserId = _userModel.Account,
                ThroughFlag = isPlayThrough
            };

            // This send passes 30 and 3 to SendRequest, where the other calls in this file pass
            // only 10.
            var response = HttpHelper.SendRequest<PastSaleResponse>(request, 30, 3);
            // showDate is used only here, passed to ClearSchedulesCache once the send has
            // returned.
            ClearSchedulesCache(showDate);

            // The caller receives the server's IsNeedApply flag rather than a model. The response
            // is read without a null check.
            return response.IsNeedApply;
        }

        /// <summary>
        /// 查询电影票补录申请列表
        /// </summary>
        public List<PastSaleApplyManageModel> GetPastSaleApplyList(DateTime applyDateFrom, DateTime applyDateTo, string status)
        {
            // The status argument is forwarded as raw text, so its accepted values are whatever
            // the server understands.
            var request = new GetPastSaleApplyListRequest
            {
                CinemaLinkId = _userModel.CinemaLinkId,
                ApplyDateFrom = applyDateFrom,
                ApplyDateTo = applyDateTo,
                ApplyStatus = status,
                OperatorUserId = _userModel.Account
            };

            var response = HttpHelper.SendRequest<List<GetPastSaleApplyListResponse>>(request, 10);

            // Unlike the other list queries here, this one returns an empty list, not null, when
            // no response arrives.
            var pastSaleApplyManageModels = new List<PastSaleApplyManageModel>();
            if (response != null)
            {
                // Each Amount is divided by 100, and ApplyStatus must exactly name an
                // ApplyManageStatus member. One unknown status makes Enum.Parse throw and fails
                // the whole call.
                response.ForEach(x => pastSaleApplyManageModels.Add(new PastSaleApplyManageModel
                {
                    PastSaleApplyNo = x.PastSaleApplyNo,
                    FilmLinkId = x.FilmLinkId,
                    FilmName = x.FilmName,
                    StartDateTime = x.StartDateTime,
                    HallCode = x.HallCode,
                    HallName = x.HallName,
                    Amount = x.Amount / 100,
                    TicketTypeId = x.TicketTypeId,
                    TicketTypeName = x.TicketTypeName,
                    TicketCount = x.TicketCount,
                    CreateUser = x.CreateUser,
                    ApplyTime = x.ApplyTime,
                    Status = (ApplyManageStatus)Enum.Parse(typeof(ApplyManageStatus), x.ApplyStatus)
                }));
            }
            return pastSaleApplyManageModels;
        }

        /// <summary>
        /// 电影票补录重新发送申请
        /// </summary>
        public void ResendPastSaleApply(string pastSaleApplyNo)
        {
            var request = new ResendPastSaleApplyRequest
            {
                CinemaLinkId = _userModel.CinemaLinkId,
                PastSaleApplyNo = pastSaleApplyNo,
                OperatorUserId = _userModel.Account
            };

            // The typed response is requested but discarded, so the method reports nothing back to
            // the caller.
            HttpHelper.SendRequest<ResendPastSaleApplyResponse>(request, 10);
        }

        /// <summary>
        /// 添加票打印数量记录
        /// </summary>
        public void AddTicketPrintCount(List<string> ticketNos, string outId)
        {
            var request = new AddTicketPrintCountRequest()
            {
                CinemaLinkId = _userModel.CinemaLinkId,
                OutPrintId = outId,
                OperatorUserId = _userModel.Account,
                TicketNos = ticketNos
            };

            // All ticket numbers go in one request under a single OutPrintId, and the response is
            // discarded.
            HttpHelper.SendRequest<AddTicketPrintCountResponse>(request, 10);
        }

        #endregion

        #region 选座

        /// <summary>
        /// 锁单
        /// </summary>
        public void BookingSeats(string lockOrderId, string remark, int seatNum, string identifierType, string identifier, string scheduleId, bool throughFlag)
        {
            // ThroughFlag is sent as "Y" or "N" here and in the other seat requests, whereas
            // PastSaleRequest receives the boolean itself.
            var request = new BookingSeatsRequest
            {
                CinemaLinkId = _userModel.CinemaLinkId,
                OperatorUserId = _userModel.Account,
                LockOrderId = lockOrderId,
                Remark = remark,
                SeatNum = seatNum,
                IdentifyType = identifierType,
                Identifier = identifier,
                ScheduleId = scheduleId,
                ThroughFlag = throughFlag ? "Y" : "N"
            };

            HttpHelper.SendRequest<BookingSeatsResponse>(request, 10);
        }

        /// <summary>
        /// 查询锁单选座信息
        /// </summary>
        public BookingSeatInfoModel GetBookingSeat(string scheduleId, bool throughFlag, string seatCode)
        {
            var request = new GetBookingSeatRequest
            {
                CinemaLinkId = _userModel.CinemaLinkId,
                ScheduleId = scheduleId,
                ThroughFlag = throughFlag ? "Y" : "N",
                SeatCode = seatCode
            };

            // Unlike the booking and release requests, this query carries no OperatorUserId.
            var response = HttpHelper.SendRequest<GetBookingSeatResponse>(request, 10);

            BookingSeatInfoModel bookingSeatInfo = null;

            if (response != null)
            {
                // Identifier types are normalised through BookingIndentifyTypeToEnum. A null Seats
                // collection stays null rather than becoming an empty list.
                bookingSeatInfo = new BookingSeatInfoModel()
                {
                    BookingOrderId = response.BookingOrderId,
                    Remark = response.Remark,
                    BookingDate = response.BookingDate,
                    BookingUser = response.BookingUser,
                    IdentifierType = BookingIndentifyTypeToEnum(response.IdentifierType),
                    Identifier = response.Identifier,
                    Seats = response.Seats == null ? null : response.Seats.Select(y => new SeatInfoModel
                    {
                        SeatCode = y.SeatCode,
                        RowNum = y.RowNum,
                        RowName = y.RowName,
                        ColNum = y.ColNum,
                        ColName = y.ColName
                    }).ToList()
                };
            }

            return bookingSeatInfo;
        }

        /// <summary>
        /// Returns a string despite its name. The three known identifier types pass through
        /// unchanged, and anything else, including null, falls back to "cardNo". For example,
        /// "email" becomes "cardNo".
        /// </summary>
        private string BookingIndentifyTypeToEnum(string type)
        {
            switch (type)
            {
                case "cardNo":
                    return "cardNo";
                case "phoneNo":
                    return "phoneNo";
                case "memoryNo":
                    return "memoryNo";
                default:
                    return "cardNo";
            }
        }

        /// <summary>
        /// 获取锁单选座信息列表
        /// </summary>
        /// <param name="identifierType">cardNo:卡号, phoneNo:手机号, memoryNo:小可记忆码</param>
        public List<BookingSeatInfoModel> GetBookingSeatList(string identifierType, string identifier)
        {
            // The filter is identifierType plus identifier; the parameter note above lists the
            // expected type values.
            var request = new GetBookingSeatListRequest
            {
                IdentifierType = identifierType,
                Identifier = identifier,
                CinemaLinkId = _userModel.CinemaLinkId
            };

            var response = HttpHelper.SendRequest<List<GetBookingSeatListResponse>>(request, 10);

            List<BookingSeatInfoModel> bookingSeatInfos = null;
            if (response != null)
            {
                // Called only when a response has arrived, before mapping begins; its return value
                // is not used here.
                GetCinemaPosInfo(true);
                // A null Schedule maps to null, but when a Schedule is present its Film is read
                // without a check, so the server must supply it. SaleStatus, ThroughStatus and
                // BlockBookingFlag are true only for exactly "Y". StandardPrice and LeastPrice are
                // divided by 100, so 4000 becomes 40.
                bookingSeatInfos = response.Select(x => new BookingSeatInfoModel
                {
                    BookingOrderId = x.BookingOrderId,
                    Remark = x.Remark,
                    BookingDate = x.BookingDate,
                    BookingUser = x.BookingUser,
                    IdentifierType = BookingIndentifyTypeToEnum(x.IdentifierType),
                    Identifier = x.Identifier,
                    SeatNum = x.SeatNum,
                    Schedule = x.Schedule == null ? null : new ScheduleInfoModel
                    {
                        ScheduleId = x.Schedule.ScheduleId,
                        ScheduleKey = x.Schedule.ScheduleKey,
                        CinemaLinkId = x.Schedule.CinemaLinkId,
                        ShowDateTime = x.Schedule.ShowDateTime,
                        SaleEndDateTime = x.Schedule.StopSellingTime,
                        HallCode = x.Schedule.HallCode,
                        HallName = x.Schedule.HallName,
                        StandardPrice = x.Schedule.StandardPrice / 100,
                        LeastPrice = x.Schedule.LeastPrice / 100,
                        SaleStatus = x.Schedule.SaleStatus == "Y" ? true : false,
                        Film = new FilmModel
                        {
                            Name = x.Schedule.Film.Name,
                            ShortName = x.Schedule.Film.ShortName,
                            FilmCode = x.Schedule.Film.FilmCode,
                            Language = x.Schedule.Film.Language,
                            Duration = x.Schedule.Film.Duration,
                            Dimensional = x.Schedule.Film.Dimensional,
                            Size = x.Schedule.Film.Size
                        },
                        ThroughStatus = x.Schedule.ThroughStatus == "Y" ? true : false,
                        BlockBookingFlag = x.Schedule.BlockBookingFlag == "Y"
                    },
                    Seats = x.Seats == null ? null : x.Seats.Select(y => new SeatInfoModel
                    {
                        SeatCode = y.SeatCode,
                        RowNum = y.RowNum,
                        RowName = y.RowName,
                        ColNum = y.ColNum,
                        ColName = y.ColName
                    }).ToList()
                }).ToList();
            }

            // Null when no response arrived; an empty server list gives an empty list.
            return bookingSeatInfos;
        }

        /// <summary>
        /// 释放锁单的座位
        /// </summary>
        public void ReleaseBookingSeats(string scheduleId, bool throughFlag, List<string> seatCodes, string reserveOrderId)
        {
            // Identifies the seats by schedule, through flag, seat codes and reserveOrderId
            // together. Nothing comes back to the caller.
            var request = new ReleaseBookingSeatsRequest
            {
                CinemaLinkId = _userModel.CinemaLinkId,
                ThroughFlag = throughFlag ? "Y" : "N",
                SeatCodes = seatCodes,
                ScheduleId = scheduleId,
                OperatorUserId = _userModel.Account,
                ReserveOrderId = reserveOrderId
            };

            HttpHelper.SendRequest<ReleaseBookingSeatsResponse>(request, 10);
        }

        /// <summary>
        /// 锁座
        /// </summary>
        public LockSeatsModel LockBookingSeats(string lockOrderId, string outLockId, string scheduleId, bool throughFlag, string scheduleKey, List<string> seatList)
        {
            // The seat codes are sent as given, together with the caller's lockOrderId and
            // outLockId.
            var request = new
                LockBookingSeatsRequest
            {
                CinemaLinkId = _userModel.CinemaLinkId,
                OperatorUserId = _userModel.Account,
                ScheduleId = scheduleId,
                ThroughFlag = throughFlag ? "Y" : "N",
                ScheduleKey = scheduleKey,
                LockOrderId = lockOrderId,
                OutLockId = outLockId,
                SeatCodes = seatList
            };

            var response = HttpHelper.SendRequest<LockBookingSeatsResponse>(request, 10);

            // Remains null when no response arrives, which callers can tell apart from a lock that
            // returned no seats.
            LockSeatsModel lockSeats = null;

            if (response != null)
            {
                lockSeats = new LockSeatsModel();

                // When the response has no Seats, the model's Seats keeps whatever LockSeatsModel
                // initialises it to.
                if (response.Seats != null)
                {
                    // Only each seat's SeatCode is kept; any other seat details in the response
                    // are dropped.
                    lockSeats.Seats = response.Seats.Select(x => x.SeatCode).ToList();
                }

                // Both identifiers are taken from the response rather than from the arguments
                // sent.
                lockSeats.LockOrderId = response.LockOrderId;
                lockSeats.OutLockId = response.OutLockId;
            }

            return lockSeats;
        }
        #endregion

        /// <summary>
        /// Submits a free-coupon order for the given activity and recipient and maps the reply to
        /// an order result.
        /// </summary>
        public OrderResultModel SubmitFreeCouponOrder(string outOrderId, string activityCode, int couponIssueType, string accountId, string mobile, string username)
        {
            var request = new SubmitFreeCouponOrderRequest();
            request.CinemaLinkId = _userModel.CinemaLinkId;
            request.OperatorUserId = _userModel.Account;
            // An empty string is sent as the workstation id when no workstation model is set, so
            // the request is still built.
            request.WorkstationId = _workstationModel == null ? "" : _workstationModel.Id;

            request.OutOrderId = outOrderId;
            request.ActivityCode = activityCode;
            request.CouponIssueType = couponIssueType;
            request.AccountId = accountId;
            request.Mobile = mobile;
            request.Username = username;

            var orderResponse = HttpHelper.SendRequest<SubmitCouponOrderResponse>(request, 10);
            // A missing response yields null instead of a result model.
            if (orderResponse == null) return null;
            // Status must exactly name an OrderStatus member, or Enum.Parse throws. OrderNo is
            // exposed as OrderId.
            return new OrderResultModel()
            {
                OrderId = orderResponse.OrderNo,
                Status = (OrderStatus)Enum.Parse(typeof(OrderStatus), orderResponse.Status),
                PayCode = orderResponse.PayCode,
            };
        }

        public List<FreeCouponActivityModel> GetFreeCouponActivityList()
        {
            // ChannelType and PromType are fixed to "POS" and "POS_GIFT_COUPON", so only
            // activities matching those values are requested.
            var request = new GetFreeCouponActivityListRequest
            {
                ChannelType = "POS",
                CinemaLinkId = _userModel.CinemaLinkId,
                PromType = "POS_GIFT_COUPON"
            };

            var response = HttpHelper.SendRequest<List<GetFreeCouponActivityListResponse>>(request, 10);

            // Null when no response arrives, in contrast to GetPastSaleApplyList, which returns an
            // empty list.
            List<FreeCouponActivityModel> activityModels = null;
            if (response != null)
            {
                // ActivityStartTime and ActivityEndTime become StartTime and EndTime. A null
                // CouponList stays null, and each coupon keeps its count both as a number and as
                // text.
                activityModels = response.Select(x => new FreeCouponActivityModel
                {
                    ActivityCode = x.ActivityCode,
                    ActivityIntro = x.ActivityIntro,
                    ActivityName = x.ActivityName,
                    ActivityType = x.ActivityType,
                    AuditUser = x.AuditUser,
                    BizType = x.BizType,
                    ChannelType = x.ChannelType,
                    EndTime = x.ActivityEndTime,
                    PromoType = x.PromoType,
                    StartTime = x.ActivityStartTime,
                    Status = x.Status,
                    CouponList = x.CouponList != null ? x.CouponList.Select(y => new FreeCouponActivityModel.Coupon
                    {
                        ActivityId = y.ActivityId,
                        Count = y.Count,
                        CountStr = y.CountStr,
                        ShowName = y.ShowName,
                        TemplateCode = y.TemplateCode
                    }).ToList() : null
                }).ToList();
            }
            return activityModels;
        }

        /// <summary>
        /// 获取系统配置
        /// </summary>
        public SystemSettingModel GetSettingModel()
        {
            // The file is read again on every call, since nothing in this method caches the
            // result.
            var settingModel = ConfigHelper.LoadFromFile<SystemSettingModel>("SystemSettingConfig.xml");
            // The DES decryption with APP_KEY runs only when AppKeyEncrypt is non-blank; otherwise
            // AppKey keeps whatever value was loaded from the file.
            if (!string.IsNullOrWhiteSpace(settingModel.AppKeyEncrypt))
            {
                settingModel.AppKey = CryptographyHelper.DESDecryptor(APP_KEY, settingModel.AppKeyEncrypt);
            }

            return settingModel;
        }
    }
}
