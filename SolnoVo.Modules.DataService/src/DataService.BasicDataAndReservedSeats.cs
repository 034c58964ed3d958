/*
 * Fetches basic lists, user rights, server time, reserved seats, coupons and seat maps from the
 * server and maps them into contract models. Most methods build a request carrying the current
 * user's CinemaLinkId, Account or LeaseCode from _userModel, send it through
 * HttpHelper.SendRequest, and copy the response fields into a model; mapping methods return null
 * when the response is null. Halls, refund reasons and seat sections are read from CacheHelper
 * first and written back only after a non-null response. GetServiceTime keeps _serviceDateTime and
 * _startDateTime as shared state, and CheckBussinessDate depends on it. Server money amounts are
 * divided by 100 when mapped.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SolnoVo.Contract.Interface.DataService;
using SolnoVo.Contract.Models.Frame;
using SolnoVo.Contract.Models.Pay;
using SolnoVo.Contract.Models.Ticket;
using SolnoVo.Modules.DataService.Helper;
using SolnoVo.Modules.DataService.Request;
using SolnoVo.Modules.DataService.Request.Basic;
using SolnoVo.Modules.DataService.Request.Pay;
using SolnoVo.Modules.DataService.Request.Ticket;
using SolnoVo.Modules.DataService.Response;
using SolnoVo.Modules.DataService.Response.Basic;
using SolnoVo.Modules.DataService.Response.Ticket;
namespace SolnoVo.Modules.DataService
{
    public partial class DataService : IDataService
    {
        #region 基础数据

        /// <summary>
        /// Returns the cached list stored under request.Api if there is one; otherwise fetches the
        /// halls, maps each to Key = HallCode and Value = HallName, and caches the result.
        /// </summary>
        public List<KeyValueModel> GetHallsList()
        {
            var request = new GetHallsRequest();
            request.CinemaLinkId = _userModel.CinemaLinkId;
            var data = CacheHelper.Get<List<KeyValueModel>>(request.Api);
            if (data != null)
                return data;
            var response = HttpHelper.SendRequest<List<GetHallsResponse>>(request);
            if (response != null)
            {
                data = new List<KeyValueModel>();
                // Sorts numerically rather than as text, first by SortNo and then by HallCode, so
                // "10" comes after "9"; a value that cannot be converted to a decimal makes
                // Convert.ToDecimal throw.
                response.OrderBy(o => Convert.ToDecimal(o.SortNo)).ThenBy(o => Convert.ToDecimal(o.HallCode)).ToList()
                    .ForEach(x => { data.Add(new KeyValueModel {Key = x.HallCode, Value = x.HallName}); });
                // Only a non-null response is cached, so a failed fetch returns null and the next
                // call tries again; an empty response is cached as an empty list.
                CacheHelper.Set(request.Api, data);
            }
            return data;
        }


        /// <summary>
        /// Uses the same cache-then-fetch pattern as GetHallsList, keyed by request.Api, but keeps
        /// the server's order with Key = RefundReasonCode and Value = Description.
        /// </summary>
        public List<KeyValueModel> GetTicketRefundReasonList()
        {
            var request = new GetTicketRefundReasonListRequest();
            request.CinemaLinkId = _userModel.CinemaLinkId;
            var data = CacheHelper.Get<List<KeyValueModel>>(request.Api);
            if (data != null)
                return data;
            var response = HttpHelper.SendRequest<List<GetTicketRefundReasonListResponse>>(request);
            if (response != null)
            {
                data = new List<KeyValueModel>();
                response.ForEach(x => { data.Add(new KeyValueModel {Key = x.RefundReasonCode, Value = x.Description}); });
                CacheHelper.Set(request.Api, data);
            }
            return data;
        }
        #endregion

        #region 用户权限

        /// <summary>
        /// A user whose UserRights is null has no rights, so every check returns false instead of
        /// throwing.
        /// </summary>
        public bool CheckUserRights(string userRight)
        {
            if(_userModel.UserRights == null)
                return false;
            return _userModel.UserRights.Contains(userRight);
        }

        #endregion

        #region 服务器端时间

        /// <summary>
        /// The first successful call stores the server time in _serviceDateTime and the local start
        /// moment in _startDateTime; later calls add the local seconds elapsed since then to the
        /// stored server time. For example, if the server reported 10:00:00 and 90 local seconds
        /// have passed, the result is 10:01:30.
        /// </summary>
        public DateTime GetServiceTime()
        {
            var time = DateTime.Now;
            // On the first call, time stays at the local DateTime.Now even when the server request
            // succeeds; server-based time is returned only from the second call on.
            if (!_serviceDateTime.HasValue)//第一次加载时 请求获取服务器时间 之后的时间都经过计算的到
            {
                // The start moment is taken before the request is sent, so the request's
                // round-trip time is included in every later elapsed-time calculation.
                _startDateTime = DateTime.Now;
                try
                {
                    var request = new GetServiceTimeRequest();
                    var response = HttpHelper.SendRequest<GetServiceTimeResponse>(request);//请求服务器时间
                    DateTime startTime = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1)); // 当地时区
                    _serviceDateTime = response.Time;
                }
                catch
                {
                    // Any failure, including a null response, leaves _serviceDateTime unset, so
                    // the next call tries the server again and this call falls back to the local
                    // clock.
                    time = DateTime.Now;
                }
            }
            else
            {
                time = _serviceDateTime.Value.AddSeconds((DateTime.Now - _startDateTime).TotalSeconds);
            }
            return time;
        }

        /// <summary>
        /// Treats a business day as running from 06:00 to 05:59 the next morning and reports
        /// whether the login and the current server time fall in the same business day.
        /// </summary>
        public bool CheckBussinessDate()
        {
            // "HHmm" turns 05:59 into 559, which is below 600, so that login counts toward the
            // previous calendar date; 06:00 gives 600 and counts toward its own date.
            DateTime loginDateTime =
                int.Parse(_userModel.LoginDateTime.ToString("HHmm")) < 600
                    ? _userModel.LoginDateTime.Date.AddDays(-1)
                    : _userModel.LoginDateTime.Date;//默认登陆时间

            // Because GetServiceTime returns local time on its first call, the first check
            // compares against the local clock.
            var serviceDateTime = GetServiceTime(); //当前服务器时间
            // A login at 05:30 on day D belongs to day D-1, and a server time of 23:00 on day D-1
            // also belongs to day D-1, so the method returns true.
            DateTime nowBussinessTime = int.Parse(serviceDateTime.ToString("HHmm")) >= 600
                ? serviceDateTime.Date
                : serviceDateTime.Date.AddDays(-1);//当前
            return loginDateTime == nowBussinessTime;
        }

        #endregion

        #region 订座票

        /// <summary>
        /// Looks up reservations for an identifier under the current cinema and maps each one,
        /// including its schedule and seats, into a ReserveSeatInfoModel.
        /// </summary>
        public List<ReserveSeatInfoModel> GetReserveSeatList(string identifier)
        {
            var request = new GetReserveSeatListRequest {Identifier = identifier, CinemaLinkId = _userModel.CinemaLinkId};
            var response = HttpHelper.SendRequest<List<GetReserveSeatListResponse>>(request);
            if (response == null)
                return null;
            // GetCinemaPosInfo(true) is called only after a non-null response and before the
            // mapping.
            GetCinemaPosInfo(true);
            // When Schedule is present, Schedule.Film is read without a null check, so it must be
            // non-null; prices are divided by 100, and "Y" flags become true while anything else
            // becomes false.
            return response.Select(x => new ReserveSeatInfoModel
            {
                ReserveOrderId = x.ReserveOrderId,
                Remark = x.Remark,
                ReserveDate = x.ReserveDate,
                ReserveUser = x.ReserveUser,
                Identifier = x.Identifier,
                SeatNum = x.SeatNum,
                Schedule = x.Schedule == null
                    ? null
                    : new ScheduleInfoModel
                    {
                        ScheduleId = x.Schedule.ScheduleId,
                        ScheduleKey = x.Schedule.ScheduleKey,
                        CinemaLinkId = x.Schedule.CinemaLinkId,
                        ShowDateTime = x.Schedule.ShowDateTime,
                        SaleEndDateTime = x.Schedule.StopSellingTime,
                        HallCode = x.Schedule.HallCode,
                        HallName = x.Schedule.HallName,
                        StandardPrice = x.Schedule.StandardPrice/100,
                        LeastPrice = x.Schedule.LeastPrice/100,
                        SaleStatus = x.Schedule.SaleStatus == "Y",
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
                        ThroughStatus = x.Schedule.ThroughStatus == "Y",
                        BlockBookingFlag = x.Schedule.BlockBookingFlag =="Y"
                    },
                Seats = x.Seats == null
                    ? null
                    : x.Seats.Select(y => new SeatInfoModel
                    {
                        SeatCode = y.SeatCode,
                        RowNum = y.RowNum,
                        RowName = y.RowName,
                        ColNum = y.ColNum,
                        ColName = y.ColName
                    }).ToList()
            }).ToList();
        }

        /// <summary>
        /// The identifier sent with the reservation is the phone number, and the response is not
        /// read, so the caller gets no result back.
        /// </summary>
        public void ReserveSeats(string lockOrderId, string remark, int seatNum, string phone)
        {
            var request = new ReserveSeatsRequest()
            {
                CinemaLinkId = _userModel.CinemaLinkId,
                OperatorUserId = _userModel.Account,
                LockOrderId = lockOrderId,
                Remark = remark,
                SeatNum = seatNum,
                Identifier = phone,
            };
            HttpHelper.SendRequest<ReserveSeatsResponse>(request);
        }

        /// <summary>
        /// ThroughFlag is sent as "Y" or "N"; the returned model fills in the reservation details
        /// and seats but leaves Schedule unset.
        /// </summary>
        public ReserveSeatInfoModel GetReserveSeat(string scheduleId, bool throughFlag, string seatCode)
        {
            var response = HttpHelper.SendRequest<GetReserveSeatResponse>(new GetReserveSeatRequest
            {
                CinemaLinkId = _userModel.CinemaLinkId,
                ScheduleId = scheduleId,
                ThroughFlag = throughFlag ? "Y" : "N",
                SeatCode = seatCode
            });
            if (response == null)
                return null;
            return new ReserveSeatInfoModel
            {
                ReserveOrderId = response.ReserveOrderId,
                Remark = response.Remark,
                ReserveDate = response.ReserveDate,
                ReserveUser = response.ReserveUser,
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

        /// <summary>
        /// Releases only the listed seat codes of one reservation, recording the current account as
        /// operator.
        /// </summary>
        public void ReleaseReserveSeats(string scheduleId, bool throughFlag, List<string> seatCodes,string reserveOrderId)
        {
            HttpHelper.SendRequest<ReleaseReserveSeatsResponse>(new ReleaseReserveSeatsRequest
            {
                CinemaLinkId = _userModel.CinemaLinkId,
                ThroughFlag = throughFlag ? "Y" : "N",
                SeatCodes = seatCodes,
                ScheduleId = scheduleId,
                OperatorUserId = _userModel.Account,
                ReserveOrderId = reserveOrderId
            });
        }

        /// <summary>
        /// Releases reserved seats for the whole schedule: no seat codes or order id are sent, only
        /// the schedule and its through flag.
        /// </summary>
        public void ReleaseScheduleReserveSeats(string scheduleId, bool throughFlag)
        {
            HttpHelper.SendRequest<ReleaseScheduleReserveSeatsResponse>(new ReleaseScheduleReserveSeatsRequest
            {
                CinemaLinkId = _userModel.CinemaLinkId,
                ThroughFlag = throughFlag ? "Y" : "N",
                ScheduleId = scheduleId,
                OperatorUserId = _userModel.Account
            });
        }

        /// <summary>
        /// Locks reserved seats under the given lock ids and returns the seat codes the server
        /// reports, together with its LockOrderId and OutLockId.
        /// </summary>
        public LockSeatsModel LockReserveSeats(string lockOrderId, string outLockId,string scheduleId,
            bool throughFlag, string scheduleKey, List<string> seatList)
        {
            var response = HttpHelper.SendRequest<LockReserveSeatsResponse>(new LockReserveSeatsRequest
            {
                CinemaLinkId = _userModel.CinemaLinkId,
                OperatorUserId = _userModel.Account,
                ScheduleId = scheduleId,
                ThroughFlag = throughFlag ? "Y" : "N",
                ScheduleKey = scheduleKey,
                LockOrderId = lockOrderId,
                OutLockId =outLockId,
                SeatCodes = seatList
            });
            if (response == null)
                return null;
            var result = new LockSeatsModel();
            // When the response has no Seats, result.Seats keeps the default value set by the
            // LockSeatsModel constructor.
            if (response.Seats != null)
            {
                result.Seats = response.Seats.Select(x => x.SeatCode).ToList();
            }
            result.LockOrderId = response.LockOrderId;
            result.OutLockId = response.OutLockId;
            return result;
        }
        #endregion

        #region 优惠券

        /// <summary>
        /// Every coupon code is put into a single ReissueCoupon entry together with the user's
        /// lease code, account and order id; the response is not read.
        /// </summary>
        public void CouponReissue(List<string> couponCodes, string uniqueCode, string orderId)
        {
            HttpHelper.SendRequest<CouponReissueResponse>(new CouponReissueRequest
            {
                ReissueCouponList = new List<CouponReissueRequest.ReissueCoupon>
                {
                    new CouponReissueRequest.ReissueCoupon
                    {
                        CouponCodes = couponCodes,
                        LeaseCode = _userModel.LeaseCode,
                        OperateUser = _userModel.Account,
                        OrderId = orderId
                    }
                },
                UniqueCode = uniqueCode
            });
        }

        /// <summary>
        /// Queries coupon details under the user's lease code; Value and RealPrice are divided by
        /// 100, so 1500 becomes 15.
        /// </summary>
        public List<PromoCalculateModel.PromoCouponInfo> QueryCouponInfoList(List<string> couponCodes)
        {
            var result = HttpHelper.SendRequest<List<QueryCouponInfoListResponse>>(new QueryCouponInfoListRequest
            {
                LeaseCode = _userModel.LeaseCode,
                CouponCodes = couponCodes
            });
            if (result == null)
                return null;
            return result.Select(x => new PromoCalculateModel.PromoCouponInfo
            {
                CouponCode = x.CouponCode,
                CouponName = x.CouponName,
                Value = x.Value / 100,
                State = x.State,
                StateName = x.StateName,
                ProductType = x.ProductType,
                ProductTypeName = x.ProductTypeName,
                TemplateCode = x.TemplateCode,
                TemplateType = x.TemplateType,
                TemplateTypeName = x.TemplateTypeName,
                RealPrice = x.RealPrice / 100
            }).ToList();
        }
        #endregion

        #region 座位图

        /// <summary>
        /// Cached under "cinemaLinkId-hallCode" rather than under the request's Api, so each hall
        /// of each cinema gets its own entry.
        /// </summary>
        public List<SectionModel> GetSeatSections(string hallCode)
        {
            var cinemaId = _userModel.CinemaLinkId;
            var request = new GetSeatsRequest();
            request.CinemaLinkId = cinemaId;
            request.HallCode = hallCode;
            var key = cinemaId + "-" + hallCode;
            var seatSections = CacheHelper.Get<List<SectionModel>>(key);
            if (seatSections != null)
                return seatSections;
            var response = HttpHelper.SendRequest<GetSeatsResponse>(request);
            if (response != null)
            {
                seatSections = new List<SectionModel>();
                // Picks the plan with the latest EffectiveDate that is not after now; with plans
                // effective last month and next week, last month's plan is used.
                var seatPlan =
                       response.SeatPlans.Where(x => x.EffectiveDate <= DateTime.Now)
                                .OrderByDescending(x => x.EffectiveDate)
                                .FirstOrDefault();
                // If no plan is in effect yet, an empty list is still cached and returned.
                if (seatPlan != null)
                    seatPlan.Sections.ForEach(x =>
                    {
                        var seats = new List<SeatModel>();
                        x.Seats.ForEach(y=>
                        {
                            // Seats whose SeatTypeCode is "GD" are left out of the section's seat
                            // list.
                            if(y.SeatTypeCode=="GD")
                                return;
                            seats.Add(new SeatModel
                            {
                                SeatCode = y.SeatCode,
                                ColName = y.ColName,
                                RowName = y.RowName,
                                RowNum = y.RowNum,
                                ColNum = y.ColNum,
                                TopPx = y.TopPx,
                                LeftPx = y.LeftPx,
                                SeatTypeCode =y.SeatTypeCode,
                                Damaged = y.Damaged =="Y"
                            });
                        });
                        seatSections.Add(new SectionModel
                        {
                            DamagedSeatsCount = x.DamagedSeatsCount,
                            SeatLength = x.SeatLength,
                            SeatMode = x.SeatMode,
                            SeatSectionId = x.SeatSectionId,
                            SeatWide = x.SeatWide,
                            SectionCode = x.SectionCode,
                            SectionName = x.SectionName,
                            TotalSeatsCount = x.TotalSeatsCount,
                            Seats = seats
                        });
                    });
                // The seat map is cached with a lifetime argument of 60, while the hall and
                // refund-reason lists use the helper's default.
                CacheHelper.Set(key, seatSections,60);
            }
            return seatSections;
        }
        #endregion
    }
}
