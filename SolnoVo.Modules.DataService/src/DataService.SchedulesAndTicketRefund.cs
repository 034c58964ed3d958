/*
 * Wraps the remote calls for show schedules, seat status, seat locking and refunds. Each public
 * method builds a request from its arguments and from `_userModel`'s `CinemaLinkId` and `Account`,
 * then sends it through `HttpHelper.SendRequest` with a second argument of 10. It maps the
 * response into contract models, dividing money by 100 on the way in and multiplying by 100 on the
 * way out. `GetSchedules`, `GetScheduleInfo` and `GetSectionAreaList` check `CacheHelper` first
 * and store a fresh result only when the response is not null. `GetSchedules` and
 * `GetScheduleInfo` call `GetCinemaPosInfo(true)` before they read `_userModel`. `RefundOrder`
 * calls `ClearSchedulesCache` after every send, so schedule lists are fetched again after a
 * refund.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using SolnoVo.Contract.Interface.DataService;
using SolnoVo.Contract.Models.Ticket;
using SolnoVo.Modules.DataService.Common;
using SolnoVo.Modules.DataService.Helper;
using SolnoVo.Modules.DataService.Request;
using SolnoVo.Modules.DataService.Request.More;
using SolnoVo.Modules.DataService.Request.Ticket;
using SolnoVo.Modules.DataService.Response;
using SolnoVo.Modules.DataService.Response.More;
using SolnoVo.Modules.DataService.Response.Ticket;
using SeatModel = SolnoVo.Contract.Models.Ticket.SeatModel;

namespace SolnoVo.Modules.DataService
{
    public partial class DataService : IDataService
    {
        #region 加座相关

        /// <summary>
        /// 获取计划信息
        /// </summary>
        /// <param name="showDate">时间(yyyy-MM-DD)</param>
        public List<Contract.Models.Ticket.ScheduleModel> GetSchedules(DateTime showDate)
        {
            //获取影院信息
            this.GetCinemaPosInfo(true);
            // Read only after `GetCinemaPosInfo(true)` has run, so the cinema id used in the
            // request and the cache key comes after that call.
            var cinemaLinkId = _userModel.CinemaLinkId;
            // Only the date part is kept, so any time of day on the same date gives the same
            // request and the same cache key.
            var showDateStr = showDate.ToString("yyyy-MM-dd");
            var request = new GetSchedulesRequest
            {
                CinemaLinkId = cinemaLinkId,
                ShowDate = showDateStr
            };
            // The cache key joins the cinema link id and the formatted date with "-", so each
            // cinema and date pair holds its own list. The same key is written at the end of the
            // method.
            var schedules =
                CacheHelper.Get<List<Contract.Models.Ticket.ScheduleModel>>(cinemaLinkId + "-" + showDateStr);
            // A null here is a cache miss. A null response is never cached, so the next call tries
            // the service again.
            if (schedules == null)
            {
                // When the response is null, `schedules` stays null and the method returns null,
                // not an empty list.
                var response = HttpHelper.SendRequest<List<GetSchedulesResponse>>(request,
                    10);
                if (response != null)
                {
                    schedules = new List<Contract.Models.Ticket.ScheduleModel>();
                    // Each response item becomes one top-level schedule. Its through-play
                    // children, if any, become nested schedules in its `ThroughList`.
                    response.ForEach(x =>
                    {
                        //穿版
                        var throughList = new List<Contract.Models.Ticket.ScheduleModel>();
                        // Copied into a new object for each schedule because the through-play loop
                        // below changes `ShortName` and `FilmCode` on it.
                        var film = new FilmModel
                        {
                            Name = x.Film.Name,
                            ShortName = x.Film.ShortName,
                            FilmCode = x.Film.FilmCode,
                            Language = x.Film.Language,
                            Duration = x.Film.Duration,
                            Dimensional = x.Film.Dimensional,
                            Size = x.Film.Size
                        };
                        // For a parent with `ShortName` "A" and children "B" and "C", the loop
                        // builds "A+B+C". `FilmCode` is joined with no separator, so codes "1",
                        // "2" and "3" become "123".
                        if (x.ThroughList != null && x.ThroughList.Count > 0)
                        {
                            x.ThroughList.ForEach(y =>
                            {
                                throughList.Add(new Contract.Models.Ticket.ScheduleModel
                                {
                                    ScheduleId = y.ScheduleId,
                                    CinemaLinkId = y.CinemaLinkId,
                                    ShowDateTime = y.ShowDateTime,
                                    SaleEndDateTime = y.StopSellingTime == default(DateTime) ? y.ShowDateTime : y.StopSellingTime,
                                    HallCode = y.HallCode,
                                    HallName = y.HallName,
                                    HallSeatCount = y.HallSeatCount,
                                    StandardPrice = y.StandardPrice/100,
                                    LeastPrice = y.LeastPrice/100,
                                    ThroughStatus = y.ThroughStatus == "Y" ? true : false,
                                    SaleStatus = y.SaleStatus == "Y" ? true : false,
                                    SaleCount = y.SaleCount,
                                    ThroughList = null,
                                    Film = new FilmModel
                                    {
                                        Name = y.Film.Name,
                                        ShortName = y.Film.ShortName,
                                        FilmCode = y.Film.FilmCode,
                                        Language = y.Film.Language,
                                        Duration = y.Film.Duration,
                                        Dimensional = y.Film.Dimensional,
                                        Size = y.Film.Size
                                    }
                                });
                                // Appends each child's names to the parent's film in the order of
                                // `ThroughList`, building the combined title and code.
                                film.ShortName = film.ShortName + "+" + y.Film.ShortName;
                                film.FilmCode = film.FilmCode + y.Film.FilmCode;
                            });
                            // Removes only trailing '+' characters. These appear when the last
                            // child's `ShortName` is empty.
                            film.ShortName = film.ShortName.TrimEnd('+');
                        }
                        // The parent always gets a list for `ThroughList`. It is empty rather than
                        // null when the response has no children.
                        schedules.Add(new Contract.Models.Ticket.ScheduleModel
                        {
                            ScheduleId = x.ScheduleId,
                            CinemaLinkId = x.CinemaLinkId,
                            ShowDateTime = x.ShowDateTime,
                            SaleEndDateTime = x.StopSellingTime == default(DateTime) ? x.ShowDateTime : x.StopSellingTime,
                            HallCode = x.HallCode,
                            HallName = x.HallName,
                            HallSeatCount = x.HallSeatCount,
                            StandardPrice = x.StandardPrice / 100,
                            LeastPrice = x.LeastPrice / 100,
                            ThroughStatus = x.ThroughStatus == "Y" ? true : false,
                            SaleStatus = x.SaleStatus == "Y" ? true : false,
                            SaleCount = x.SaleCount,
                            ThroughList = throughList,
                            Film = film,
                            ScheduleKey = x.ScheduleKey,
                            BlockBookingFlag = x.BlockBookingFlag == "Y" ? true : false,
                            BlockBookingPrice = x.BlockBookingPrice == null
                                ? null
                                : new Contract.Models.Ticket.ScheduleModel.BlockBookingPriceModel
                                {
                                    PriceType = x.BlockBookingPrice.PriceType,
                                    TicketTypeId = x.BlockBookingPrice.TicketTypeId,
                                    SchedulePrice = x.BlockBookingPrice.SchedulePrice / 100,
                                    StandardShowPrice = x.BlockBookingPrice.StandardShowPrice / 100,
                                    ServiceFee = x.BlockBookingPrice.ServiceFee / 100
                                }
                        });
                    });
                    // Stored under the same key that was read above, so later calls for this
                    // cinema and date skip the request while the entry lasts.
                    CacheHelper.Set(cinemaLinkId + "-" + showDateStr, schedules, 10);
                }
            }
            return schedules;
        }

        /// <summary>
        /// 获取已售票座位
        /// </summary>
        /// <param name="scheduleId">计划ID</param>
        /// <param name="scheduleKey">计划Key</param>
        /// <param name="throughFlag">是否穿版场次</param>
        public List<SoldSeatStatusModel> GetSoldSeatStatusList(string scheduleId, string scheduleKey, bool throughFlag)
        {
            // The cinema id and account come straight from `_userModel`. Unlike `GetSchedules`,
            // this method does not call `GetCinemaPosInfo` first.
            var cinemaLinkId = _userModel.CinemaLinkId;
            // The account decides whether a sold seat counts as sold by this user or by another
            // user at the same channel.
            var account = _userModel.Account;
            var request = new GetScheduleSoldSeatsRequest
            {
                CinemaLinkId = cinemaLinkId,
                ScheduleId = scheduleId,
                ScheduleKey = scheduleKey,
                ThroughFlag = throughFlag ? "Y" : "N"
            };
            //获取计划已售的座位列表
            var response =
                HttpHelper.SendRequest<List<GetScheduleSoldSeatsResponse>>(request, 10);
            // Created before the null check, so a failed request returns an empty list rather than
            // null.
            var soldSeatStatusModels = new List<SoldSeatStatusModel>();
            if (response == null)
            {
                return soldSeatStatusModels;
            }
            response.ForEach(x =>
            {
                // "R" and any status code not listed in the switch both leave the seat as
                // `Normal`.
                var seatStatus = SeatStatus.Normal;
                switch (x.Status)
                {
                    case "R":
                        seatStatus = SeatStatus.Normal;
                        break;
                    case "L":
                        seatStatus = SeatStatus.Lock;
                        break;
                    case "S":
                        // "S" splits by sales channel. An empty channel or "POS" counts as this
                        // system's own sale. Any other channel is treated as an outside channel.
                        if (string.IsNullOrEmpty(x.ChannelType) || x.ChannelType == "POS")
                        {
                            // A sale with no creator counts as the current account's own. The
                            // account comparison is an exact, case-sensitive string match.
                            if (string.IsNullOrEmpty(x.CreateUser) || x.CreateUser == account)
                            {
                                seatStatus = SeatStatus.Sold;
                            }
                            else
                            {
                                seatStatus = SeatStatus.SoldOther;
                            }
                        }
                        else
                        {
                            // For outside channels, a printed ticket shows as `SoldOtherChannel`
                            // and an unprinted one as `OrderOtherChannel`.
                            if (x.IsPrint)
                            {
                                seatStatus = SeatStatus.SoldOtherChannel;
                            }
                            else
                            {
                                seatStatus = SeatStatus.OrderOtherChannel;
                            }
                        }
                        break;
                    case "B":
                        seatStatus = SeatStatus.Reserved;
                        break;
                }
                // `OrderId` takes the lock order id from the response, and `IsPrinted` is copied
                // whatever the status is.
                soldSeatStatusModels.Add(new SoldSeatStatusModel
                {
                    SeatCode = x.SeatCode,
                    SeatStatus = seatStatus,
                    OrderId = x.LockOrderId,
                    IsPrinted = x.IsPrint
                });
            });
            return soldSeatStatusModels;
        }

        /// <summary>
        /// 锁座
        /// </summary>
        /// <param name="lockOrderId">锁座订单号</param>
        /// <param name="outLockId">外部锁座ID</param>
        /// <param name="scheduleId">计划ID</param>
        /// <param name="throughFlag">是否穿版计划</param>
        /// <param name="scheduleKey">计划key</param>
        /// <param name="seatList">座位CODE</param>
        public LockSeatsModel LockSeats(string lockOrderId, string outLockId, string scheduleId, bool throughFlag, string scheduleKey, List<string> seatList)
        {
            // `ThroughFlag` is sent as "Y" or "N", and the operator is the logged-in account.
            var request = new LockSeatsRequest
            {
                LockOrderId = lockOrderId,
                OutLockId = outLockId,
                CinemaLinkId = _userModel.CinemaLinkId,
                ScheduleId = scheduleId,
                ThroughFlag = throughFlag ? "Y" : "N",
                ScheduleKey = scheduleKey,
                OperatorUserId = _userModel.Account,
                SeatCodes = seatList
            };
            // On a null response this fresh model is returned with no response data copied into
            // it. Callers see failure only as unset fields.
            var model = new LockSeatsModel();
            var response = HttpHelper.SendRequest<LockSeatsResponse>(request, 10);
            if (response == null)
            {
                return model;
            }
            // `Seats` is filled only when the response lists seats. Otherwise it keeps the model's
            // default.
            if (response.Seats != null)
            {
                // Keeps only each seat's code, in the order the response lists them.
                model.Seats = response.Seats.Select(x => { return x.SeatCode; }).ToList();
            }
            // `LockOrderId` and `OutLockId` are the ids that `ReleaseSeats` takes, along with the
            // same schedule, through flag, key and seat codes.
            model.LockOrderId = response.LockOrderId;
            model.OutLockId = response.OutLockId;
            return model;
        }

        /// <summary>
        /// 解锁座位
        /// </summary>
        /// <param name="lockOrderId">锁座订单号</param>
        /// <param name="outLockId">外部锁座ID</param>
        /// <param name="scheduleId">计划ID</param>
        /// <param name="throughFlag">是否穿版计划</param>
        /// <param name="scheduleKey">计划key</param>
        /// <param name="seatList">座位CODE</param>
        public bool ReleaseSeats(string lockOrderId, string outLockId, string scheduleId, bool throughFlag, string scheduleKey, List<string> seatList)
        {
            // Carries the same fields as the `LockSeats` request, so a release repeats the values
            // used to lock.
            var request = new ReleaseSeatsRequest
            {
                LockOrderId = lockOrderId,
                OutLockId = outLockId,
                CinemaLinkId = _userModel.CinemaLinkId,
                ScheduleId = scheduleId,
                ThroughFlag = throughFlag ? "Y" : "N",
                ScheduleKey = scheduleKey,
                OperatorUserId = _userModel.Account,
                SeatCodes = seatList
            };
            // Any non-null response counts as success. Nothing inside the response is checked.
            var response = HttpHelper.SendRequest<ReleaseSeatsResponse>(request, 10);
            if (response == null)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// 获取计划信息
        /// </summary>
        /// <param name="scheduleId">计划ID</param>
        /// <param name="throughFlag">是否穿版计划</param>
        public ScheduleInfoModel GetScheduleInfo(string scheduleId, bool throughFlag)
        {
            //获取影院信息
            this.GetCinemaPosInfo(true);
            // As in `GetSchedules`, the cinema id is read after `GetCinemaPosInfo(true)` has run.
            var cinemaLinkId = _userModel.CinemaLinkId;
            var request = new GetScheduleInfoRequest
            {
                CinemaLinkId = cinemaLinkId,
                ScheduleId = scheduleId,
                ThroughFlag = throughFlag ? "Y" : "N"
            };

            // The key is the request's `Api` value plus the schedule id. `throughFlag` is not in
            // the key, so a model cached by a call with the other flag is returned as is.
            var model = CacheHelper.Get<ScheduleInfoModel>(request.Api + "-" + scheduleId);
            if (model == null)
            {
                var response =
                 HttpHelper.SendRequest<GetScheduleInfoResponse>(request, 10);
                if (response != null)
                {
                    // These three lists start empty, so the model always holds lists. They stay
                    // empty when the response leaves the matching field null.
                    var ticketTypePriceModels = new List<TicketTypePriceModel>();
                    var areaPriceModels = new List<AreaPriceModel>();
                    var serviceFeeModels = new List<ServiceFeeModel>();
                    if (response.TicketTypePrices != null)
                    {
                        response.TicketTypePrices.ForEach(x =>
                        {
                            ticketTypePriceModels.Add(new TicketTypePriceModel
                            {
                                TicketTypeId = x.TicketTypeId,
                                TicketTypeName = x.TicketTypeName,
                                TicketTypePrice = x.TicketTypePrice / 100
                            });
                        });
                    }
                    if (response.AreaPrices != null)
                    {
                        response.AreaPrices.ForEach(x =>
                        {
                            areaPriceModels.Add(new AreaPriceModel
                            {
                                AreaPrice = x.AreaPrice / 100,
                                AreaTypeId = x.AreaTypeId
                            });
                        });
                    }
                    if (response.ServiceFees != null)
                    {
                        response.ServiceFees.ForEach(x =>
                        {
                            serviceFeeModels.Add(new ServiceFeeModel
                            {
                                AreaServiceFee = x.AreaServiceFee / 100,
                                AreaTypeId = x.AreaTypeId
                            });
                        });
                    }
                    // `ScheduleId` falls back to the caller's id when the response gives a blank
                    // one. `ThroughStatus` comes from the `throughFlag` argument, not from the
                    // response.
                    model = new ScheduleInfoModel
                    {
                        ScheduleId = string.IsNullOrWhiteSpace(response.ScheduleId) ? scheduleId : response.ScheduleId,
                        ScheduleKey = response.ScheduleKey,
                        CinemaLinkId = response.CinemaLinkId,
                        ShowDateTime = response.ShowDateTime,
                        SaleEndDateTime = response.StopSellingTime == default(DateTime) ? response.ShowDateTime : response.StopSellingTime,
                        HallCode = response.HallCode,
                        HallName = response.HallName,
                        StandardPrice = response.StandardPrice/100,
                        LeastPrice = response.LeastPrice/100,
                        SaleStatus = response.SaleStatus == "Y" ? true : false,
                        Film = new FilmModel
                        {
                            Name = response.Film.Name,
                            ShortName = response.Film.ShortName,
                            FilmCode = response.Film.FilmCode,
                            Language = response.Film.Language,
                            Duration = response.Film.Duration,
                            Dimensional = response.Film.Dimensional,
                            Size = response.Film.Size
                        },
                        TicketTypePrices = ticketTypePriceModels,
                        AreaPrices = areaPriceModels,
                        ServiceFees = serviceFeeModels,
                        ThroughStatus = throughFlag,
                        BlockBookingFlag = response.BlockBookingFlag == "Y" ? true : false,
                        LeastPriceFlag = response.LeastPriceFlag == "Y" ? true : false
                    };
                    // For a through-play schedule with children, the film is replaced by a
                    // combined one and the hall comes from the first child. Without children, the
                    // plain response values stay.
                    if (throughFlag)
                    {
                        //穿版计划，检查子计划
                        if (response.ThroughList != null && response.ThroughList.Count > 0)
                        {
                            //改变当前计划中的影片信息
                            var film = new FilmModel();
                            // Each child adds "+" and its `ShortName`, and appends its `FilmCode`
                            // with no separator, in list order.
                            response.ThroughList.ForEach(x =>
                            {
                                film.ShortName = film.ShortName + "+" + x.Film.ShortName;
                                film.FilmCode = film.FilmCode + x.Film.FilmCode;
                            });
                            // Only `Name` and `Duration` come from the parent film. The combined
                            // film's other fields, such as `Language`, keep the new `FilmModel`'s
                            // defaults.
                            film.Name = response.Film.Name;
                            film.Duration = response.Film.Duration;
                            film.ShortName = film.ShortName.TrimEnd('+');
                            model.Film = film;
                            //设置影厅信息
                            var firstSchedule = response.ThroughList.First();
                            model.HallCode = firstSchedule.HallCode;
                            model.HallName = firstSchedule.HallName;
                        }
                    }
                    // Caches the finished model, including the through-play changes, under the key
                    // read above.
                    CacheHelper.Set(request.Api + "-" + scheduleId, model, 10);
                }
            }
            
            // Null when the cache missed and the response was null.
            return model;
        }

        /// <summary>
        /// 获取计划详情与区域布局信息
        /// </summary>
        /// <param name="scheduleId">计划id</param>
        public List<SectionAreaModel> GetSectionAreaList(string scheduleId)
        {
            // Unlike the schedule list, this request sends no date and no through flag.
            var request = new GetScheduleAreaSeatsRequest
            {
                CinemaLinkId = _userModel.CinemaLinkId,
                ScheduleId = scheduleId
            };
            // The key holds the request's `Api` value and the schedule id, but not the cinema id.
            var sectionAreaModels = CacheHelper.Get<List<SectionAreaModel>>(request.Api + "-" + scheduleId);
            if (sectionAreaModels == null)
            {
                var response = HttpHelper.SendRequest<GetScheduleAreaSeatsResponse>(request, 10);
                if (response != null)
                {
                    sectionAreaModels = new List<SectionAreaModel>();
                    // Rebuilds the layout as three levels: sections, then area types inside each
                    // section, then seats inside each area type.
                    response.SectionAreas.ForEach(x =>
                    {
                        var areaDetailModels = new List<AreaDetailModel>();
                        x.AreaDetails.ForEach(y =>
                        {
                            var seatModels = new List<SeatModel>();
                            y.Seats.ForEach(m =>
                            {
                                // Each seat keeps only its column, row and code. Prices and status
                                // come from other methods.
                                seatModels.Add(new SeatModel
                                {
                                    ColNum = m.ColNum,
                                    RowNum = m.RowNum,
                                    SeatCode = m.SeatCode
                                });
                            });
                            areaDetailModels.Add(new AreaDetailModel
                            {
                                AreaTypeId = y.AreaTypeId,
                                AreaTypeName = y.AreaTypeName,
                                AreaTypeColor = y.AreaTypeColor,
                                Seats = seatModels
                            });
                        });
                        sectionAreaModels.Add(new SectionAreaModel
                        {
                            SectionCode = x.SectionCode,
                            AreaDetails = areaDetailModels
                        });
                    });
                    // Stored only after a non-null response, so a failed fetch is retried on the
                    // next call.
                    CacheHelper.Set(request.Api + "-" + scheduleId, sectionAreaModels, 10);
                }
            }
            // Null when the cache missed and the response was null.
            return sectionAreaModels;
        }

        #endregion

        #region 退票相关

        /// <summary>
        /// 退票
        /// </summary>
        /// <param name="isReturnBack">true表示完善其他渠道未审核申请</param>
        public bool RefundOrder(DateTime showDate, string scheduleId, bool isPlayThrough, string outId, string orderNo, decimal amount, bool isReturnBack,
            List<Contract.Models.Pay.PaymentWayModel> paymentWays, string reason, List<string> ticketNoList)
        {
            // Always a list, so the request sends an empty payment list when `paymentWays` is null
            // or empty.
            var paymentWayList = new List<PaymentWay>();
            if (paymentWays != null && paymentWays.Count > 0)
            {
                paymentWays.ForEach(x =>
                {
                    paymentWayList.Add(new PaymentWay
                    {
                        PaymentMethodCode = x.PaymentMethodCode.ToString(),
                        PaymentMethodName = x.PaymentMethodName,
                        PayAmount = (int) (x.PayAmount*100)
                    });
                });
            }
            var request = new RefundOrderRequest()
            {
                ScheduleId = scheduleId,
                OrderNo = orderNo,
                OutId = outId,
                OperatorUserId = _userModel.Account,
                Amount = (int)(amount * 100),
                CinemaLinkId = _userModel.CinemaLinkId,
                IsReturnBack = isReturnBack,
                PaymentList = paymentWayList,
                Reason = reason,
                TicketNoList = ticketNoList,
                IsPlayThrough = isPlayThrough,
                WorkstationName = _workstationModel == null ? "" : _workstationModel.WorkstationName,
                WorkstationId = _workstationModel == null ? "" : _workstationModel.Id
            };
            var response = HttpHelper.SendRequest<RefundOrderResponse>(request, 10);
            ClearSchedulesCache(showDate);
            // The schedules cache is cleared before the response is read, so sold counts refresh
            // even when the call returned nothing; a null response then returns false here.
            if (response == null)
            {
                return false;
            }
            // The result is the service's `IsNeedApply` flag. So false comes back both for a null
            // response and for a response whose flag is false.
            return response.IsNeedApply;
        }

        /// <summary>
        /// 获取已经申请的退票列表
        /// </summary>
        /// <param name="showDateFrom">演出日期起始（格式:YYYY-MM-DD）</param>
        /// <param name="showDataTo">演出日期结束（格式:YYYY-MM-DD）</param>
        /// <param name="hallCode">厅ID</param>
        /// <param name="status">状态（审核中：fail 审核中 ed 已审核）</param>
        public List<RefundTicketApplyModel> GetAppliedRefundOrderList(DateTime showDateFrom, DateTime showDataTo, string hallCode, string status)
        {
            // Unlike `GetSchedules`, the dates are passed as `DateTime` values, and the status
            // text goes to the service unchanged.
            var request = new GetRefundApplyListRequest()
            {
                CinemaLinkId = _userModel.CinemaLinkId,
                ShowDateFrom = showDateFrom,
                ShowDataTo = showDataTo,
                HallCode = hallCode,
                ApplyStatus = status,
                OperatorUserId = _userModel.Account
            };
            // A null response gives an empty list rather than null.
            var response = HttpHelper.SendRequest<List<GetRefundApplyListResponse>>(request, 10);
            var refundTicketApplyModels = new List<RefundTicketApplyModel>();
            if (response == null)
            {
                return refundTicketApplyModels;
            }
            // Each apply record is mapped with its amounts divided by 100. A null `TicketList` or
            // payment list stays null rather than becoming empty.
            response.ForEach(x =>
            {
                refundTicketApplyModels.Add(new RefundTicketApplyModel
                {
                    CinemaLinkId = x.CinemaLinkId,
                    RefundApplyNo = x.RefundApplyNo,
                    ApplyNo = x.ApplyNo,
                    HallCode = x.HallCode,
                    HallName = x.HallName,
                    FilmLinkId = x.FilmLinkId,
                    FilmName = x.FilmName,
                    StartDateTime = x.StartDateTime,
                    Amount = x.Amount / 100,
                    CreateUser = x.CreateUser,
                    // A status that is not an ApplyManageStatus name makes Enum.Parse throw.
                    Status = (ApplyManageStatus)Enum.Parse(typeof(ApplyManageStatus), x.ApplyStatus),
                    ApplyTime = x.ApplyTime,
                    TicketBaseInfoList = x.TicketList == null ? null : x.TicketList.Select(t => new TicketInfo
                    {
                        TicketNo = t.TicketNo,
                        RowName = t.RowName,
                        ColName = t.ColName,
                        TicketTypeName = t.TicketTypeName,
                        Price = t.Price / 100,
                        PaymentList = t.PaymentList == null ? null : t.PaymentList.Select(p => new Contract.Models.Pay.PaymentWayModel { PaymentMethodCode = p.PaymentMethodCode, PaymentMethodName = p.PaymentMethodName, PayAmount = p.PayAmount / 100 }).ToList(),
                        RefundPaymentList = t.RefundPaymentList == null ? null : t.RefundPaymentList.Select(p => new Contract.Models.Pay.PaymentWayModel { PaymentMethodCode = p.PaymentMethodCode, PaymentMethodName = p.PaymentMethodName, PayAmount = p.PayAmount / 100 }).ToList()
                    }).ToList()
                });
            });
            return refundTicketApplyModels;
        }

        /// <summary>
        /// 重新推送退票审批
        /// </summary>
        public void ResendRefundOrder(string refundApplyNo)
        {
            // The refund apply number identifies the request to resend. The cinema and operator
            // come from `_userModel` as elsewhere.
            var request = new ResendRefundOrderRequest
            {
                CinemaLinkId = _userModel.CinemaLinkId,
                RefundApplyNo = refundApplyNo,
                OperatorUserId = _userModel.Account
            };
            // The response is discarded, so the caller gets no sign of whether the resend worked.
            HttpHelper.SendRequest<ResendRefundOrderResponse>(request, 10);
        }

        #endregion
    }
}
