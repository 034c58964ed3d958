/*
 * Signs a point-of-sale user in and out, and loads cinema reference data (workstations, POS
 * settings, payment methods, ticket types, film structure codes). Login clears the session token,
 * posts an MD5 of the password, and stores the user in _userModel and the token in
 * ApiParameter.Token. It then checks the employee's shift and picks the workstation matching the
 * device; if anything in that stage fails, it logs out and rethrows. The lookups, Logout and the
 * auth calls read _userModel, so they need a successful Login first. Most lookups use request.Api
 * as the cache key, call the server only on a cache miss, and cache only non-null results.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using System.Web;
using System.Runtime.Caching;
using SolnoVo.Contract;
using static SolnoVo.Contract.Global;
using SolnoVo.Contract.Interface.DataService;
using SolnoVo.Contract.Models.Basic;
using SolnoVo.Contract.Models.Pay;
using SolnoVo.Contract.Models.Frame;
using SolnoVo.Contract.Models.More;
using SolnoVo.Contract.Models.Member;
using SolnoVo.Contract.Models.Ticket;
using SolnoVo.Contract.Models.Good;
using SolnoVo.Infrastructure.Extensions;
using SolnoVo.Infrastructure.Helper;
using SolnoVo.Modules.DataService.Helper;
using SolnoVo.Modules.DataService.Parameter;
using SolnoVo.Modules.DataService.Common;
using SolnoVo.Modules.DataService.Request;
using SolnoVo.Modules.DataService.Request.Basic;
using SolnoVo.Modules.DataService.Request.Ticket;
using SolnoVo.Modules.DataService.Request.Pay;
using SolnoVo.Modules.DataService.Request.Member;
using SolnoVo.Modules.DataService.Request.More;
using SolnoVo.Modules.DataService.Request.Good;
using SolnoVo.Modules.DataService.Response;
using SolnoVo.Modules.DataService.Response.Ticket;
using SolnoVo.Modules.DataService.Response.Basic;

namespace SolnoVo.Modules.DataService
{
    /// <summary>
    /// 数据服务类
    /// </summary>
    public partial class DataService : IDataService
    {
        #region 工作站信息

        /// <summary>
        /// 获取工作站信息
        /// </summary>
        /// <returns></returns>
        public WorkstationModel GetCurrentWorkstationModel()
        {
            // Holds the workstation chosen during Login; it is null before login or when no active
            // workstation's PosCode matched the device.
            return _workstationModel;
        }

        

        /// <summary>
        /// A null response is not cached, so the next call asks the server again, and this call
        /// returns null.
        /// </summary>
        public List<WorkstationModel> GetWorkstationList()
        {
            var request = new GetWorkstationListRequest();
            request.CinemaLinkId = _userModel.CinemaLinkId;
            

            var model = CacheHelper.Get<List<WorkstationModel>>(request.Api);
            if (model == null)
            {
                var list = HttpHelper.SendRequest<List<GetWorkstationListResponse>>(request);
                if (list != null)
                {
                    // Flags sent as "Y" become true; any other value, including null, becomes
                    // false.
                    model = list.Select(x => new WorkstationModel()
                    {
                        Id = x.Id,
                        WorkstationName = x.WorkstationName,
                        CinemaLinkId = x.CinemaLinkId,
                        PosCode = x.PosCode,
                        State = x.State == "Y",
                        UsageScenarios = x.UsageScenarios,
                        PlaceId = x.PlaceId,
                        DeductionPlaceType = x.DeductionPlaceType,
                        DeductionPlaceId = x.DeductionPlaceId,
                        AllowPrintTicket = x.AllowPrintTicket == "Y",
                        UseClientScreen = x.UseClientScreen == "Y",
                        ClientScreenId = x.ClientScreenId,
                        WorkstationDescription = x.WorkstationDescription,
                    }).ToList();
                    CacheHelper.Set(request.Api, model);
                }
            }
            return model;
        }

      

        #endregion

        #region 获取影城POS基础信息

        /// <summary>
        /// Passing false skips only the cache read; a non-null fresh result still overwrites the
        /// cached entry, so a forced refresh also updates later cached reads.
        /// </summary>
        public CinemaPosInfo GetCinemaPosInfo(bool isUseCache = true)
        {
            var request = new GetCinemaPosInfoRequest();
            request.CinemaLinkId = _userModel.CinemaLinkId;

            CinemaPosInfo model = null;
            if (isUseCache)
            {
                model = CacheHelper.Get<CinemaPosInfo>(request.Api);
            }
            if (model == null)
            {

                // Only a null response leaves the model null; it is returned as such and nothing
                // is cached.
                var data = HttpHelper.SendRequest<SolnoVo.Modules.DataService.Response.Ticket.GetCinemaPosInfoResponse>(request);
                if (data != null)
                {
                    model = new CinemaPosInfo
                    {
                        RefundTime = data.RefundTime,
                        SaleTime = data.SaleTime,
                        ReleaseBookingOrderTime = data.ReleaseBookingOrderTime,
                    };
                    CacheHelper.Set(request.Api, model);
                }
            }
            return model;
        }

        #endregion

        #region 获取当前登录用户信息

        /// <summary>
        /// 获取当前登录用户信息
        /// </summary>
        /// <returns></returns>
        public UserModel GetUserModel()
        {
            return _userModel;
        }

        #endregion

        #region 校验支付方式是否存在
        /// <summary>
        /// 校验支付方式是否存在
        /// </summary>
        /// <param name="paymentWays"></param>
        /// <returns></returns>
        public bool PaymentWaysIsExist(string[] paymentWays)
        {
            // Returns true as soon as any code in paymentWays appears in any group, checked in
            // order: ticket, goods, mixed, card. For example, with paymentWays {"X"} and X present
            // only in the card group, the first three searches return -1, the card search finds
            // it, and the result is true. If paymentWays is null, Enumerable.Contains throws once
            // a non-empty group is searched.
            var request = new GetPaymentMethodGroupRequest()
            {
                CinemaLinkId = _userModel.CinemaLinkId
            };
            // The whole response is cached under request.Api. GetPaymentMethodGroup keeps its
            // converted lists under request.Api plus "_" and the type, so the two caches are
            // filled separately.
            var data = CacheHelper.Get<GetPaymentMethodGroupResponse>(request.Api);
            if (data == null)
            {
                data = HttpHelper.SendRequest<GetPaymentMethodGroupResponse>(request);
            }
            // Nothing from the server and nothing cached means no method exists, so the result is
            // false; a cache hit is written back to the cache unchanged.
            if (data == null)
            {
                return false;
            }
            else
            {
                //缓存
                CacheHelper.Set(request.Api, data);
            }

            if (data.TicketPaymentWay.IsNotNullOrEmpty())
            {
                if (data.TicketPaymentWay.FindIndex(i => paymentWays.Contains(i.PaymentMethodCode)) >= 0)
                {
                    return true;
                }
            }
            if (data.GoodPaymentWay.IsNotNullOrEmpty())
            {
                if (data.GoodPaymentWay.FindIndex(i => paymentWays.Contains(i.PaymentMethodCode)) >= 0)
                {
                    return true;
                }
            }
            if (data.MixTicketGoodPaymentWay.IsNotNullOrEmpty())
            {
                if (data.MixTicketGoodPaymentWay.FindIndex(i => paymentWays.Contains(i.PaymentMethodCode)) >= 0)
                {
                    return true;
                }
            }
            if (data.CardPaymentWay.IsNotNullOrEmpty())
            {
                if (data.CardPaymentWay.FindIndex(i => paymentWays.Contains(i.PaymentMethodCode)) >= 0)
                {
                    return true;
                }
            }
            return false;
        }

        #endregion

        #region 获取支付方式组

        /// <summary>
        /// 获取支付方式组
        /// </summary>
        /// <param name="type">1表示获取影票支付方式列表，2表示获取卖品支付方式，3表示获取会员支付方式，4表示获取影票卖品混合支付方式</param>
        /// <returns></returns>
        public List<PaymentWayModel> GetPaymentMethodGroup(int type)
        {
            // Types 1–4 select ticket, goods, card and mixed ticket-and-goods methods. On a miss,
            // one request fills the cache key of every group the server returned, so later calls
            // for the other types are cache hits. For example, a first call with type 3 caches
            // keys _1 to _4 and returns the card list. A type outside 1–4 still fetches and caches
            // all groups but returns null. Its own key is never set, so every such call fetches
            // again; the same happens for a group the server sends as null.
            var request = new GetPaymentMethodGroupRequest();
            request.CinemaLinkId = _userModel.CinemaLinkId;

            // The key adds the type, e.g. request.Api + "_2" for goods methods.
            List<PaymentWayModel> list = CacheHelper.Get<List<PaymentWayModel>>(request.Api + "_" + type);
            if (list == null)
            {
                var data = HttpHelper.SendRequest<GetPaymentMethodGroupResponse>(request);
                if (data != null)
                {
                    if (data.TicketPaymentWay != null)
                    {
                        var ticketPayWay = data.TicketPaymentWay.Select(x => new PaymentWayModel
                        {
                            PaymentMethodCode = x.PaymentMethodCode,
                            PaymentMethodName = x.PaymentMethodName,
                            PaymentConfigId = x.PaymentConfigId,
                            CustomPays = x.CustomPays == null ? null : x.CustomPays.Select(c => new CustomPayModel()
                            {
                                CustomPayId = c.CustomPayId,
                                CustomPayName = c.CustomPayName
                            }).ToList()
                        }).ToList();
                        CacheHelper.Set(request.Api + "_1", ticketPayWay);
                        if (type == 1)
                            list = ticketPayWay;
                    }

                    if (data.GoodPaymentWay != null)
                    {
                        var goodPayWay = data.GoodPaymentWay.Select(x => new PaymentWayModel
                        {
                            PaymentMethodCode = x.PaymentMethodCode,
                            PaymentMethodName = x.PaymentMethodName,
                            PaymentConfigId = x.PaymentConfigId,
                            CustomPays = x.CustomPays == null ? null : x.CustomPays.Select(c => new CustomPayModel()
                            {
                                CustomPayId = c.CustomPayId,
                                CustomPayName = c.CustomPayName
                            }).ToList()
                        }).ToList();
                        CacheHelper.Set(request.Api + "_2", goodPayWay);
                        if (type == 2)
                            list = goodPayWay;
                    }

                    if (data.CardPaymentWay != null)
                    {
                        var cardPayWay = data.CardPaymentWay.Select(x => new PaymentWayModel
                        {
                            PaymentMethodCode = x.PaymentMethodCode,
                            PaymentMethodName = x.PaymentMethodName,
                            PaymentConfigId = x.PaymentConfigId,
                            CustomPays = x.CustomPays == null ? null : x.CustomPays.Select(c => new CustomPayModel()
                            {
                                CustomPayId = c.CustomPayId,
                                CustomPayName = c.CustomPayName
                            }).ToList()
                        }).ToList();
                        CacheHelper.Set(request.Api + "_3", cardPayWay);
                        if (type == 3)
                            list = cardPayWay;
                    }

                    if (data.MixTicketGoodPaymentWay != null)
                    {
                        var mixPayWay = data.MixTicketGoodPaymentWay.Select(x => new PaymentWayModel
                        {
                            PaymentMethodCode = x.PaymentMethodCode,
                            PaymentMethodName = x.PaymentMethodName,
                            PaymentConfigId = x.PaymentConfigId,
                            CustomPays = x.CustomPays == null ? null : x.CustomPays.Select(c => new CustomPayModel()
                            {
                                CustomPayId = c.CustomPayId,
                                CustomPayName = c.CustomPayName
                            }).ToList()
                        }).ToList();
                        CacheHelper.Set(request.Api + "_4", mixPayWay);
                        if (type == 4)
                            list = mixPayWay;
                    }
                }
            }

            return list;
        }

        #endregion

        #region 登录

        public UserModel Login(string account, string password, string devicePrint)
        {
            // The token is cleared first, so after a failed login no earlier session token remains
            // in ApiParameter.
            SolnoVo.Modules.DataService.Parameter.ApiParameter.Token = "";
            // CinemaLinkId comes from the settings because _userModel may not exist yet at this
            // point.
            var setting = GetSettingModel();
            //登录
            string passwordMd5 = CryptographyHelper.MD5(password);
            // Only the MD5 hash is sent; the user model keeps both the plain password and the
            // hash, and Logout later sends the hash.
            var request = new LoginRequest
            {
                Account = account,
                Password = passwordMd5,
                DevicePrint = devicePrint,
                Type = "NAME",
                CinemaLinkId = setting.CinemaLinkId
            };
            var response = HttpHelper.SendRequest<LoginResponse>(request);
            UserModel model = null;
            // A null response throws before _userModel is replaced, leaving the token empty.
            if (response != null)
            {
                model = new UserModel();
                model.CinemaLinkId = setting.CinemaLinkId;
                model.LeaseCode = response.LeaseCode;
                model.Account = response.Account;
                model.RealName = response.RealName;
                model.Password = password;
                model.PasswordMd5 = passwordMd5;
                model.CinemaName = response.CinemaName;
                model.CinemaId = response.CinemaId;
                model.LoginDateTime = DateTime.Now;
                model.ShortName = response.ShortName;
                // Missing rights become an empty list, so later rights lookups never see null.
                model.UserRights = response.UserRights ?? new List<string>();
                // The user and the token are stored before the shift check, because that check and
                // GetWorkstationList read _userModel.CinemaLinkId.
                _userModel = model;
                ApiParameter.Token = response.Token;
            }
            else
            {
                //登录失败，不让登录
                throw new Exception("登录失败，原因：登录接口返回空数据");
            }

            //员工当前工作日班次
            try
            {
                CheckEmpHasEffectiveShiftInBusinessDay(_userModel.LeaseCode, _userModel.Account);

                
                var workstationList = GetWorkstationList();
                
                // Colons are removed from the device print before matching PosCode, e.g.
                // "AA:BB:CC" becomes "AABBCC", and only workstations with State true count. No
                // match leaves _workstationModel null without an error. A null workstation list
                // makes FirstOrDefault throw, which goes to the logout path below.
                _workstationModel = workstationList.FirstOrDefault(x => x.PosCode == devicePrint.Replace(":", "") && x.State);
                
            }
            catch
            {
                // When the shift or workstation step fails after the server accepted the login,
                // the session is logged out through the container's IDataService, using this
                // machine's MAC address as device print. Errors from the logout are swallowed so
                // that the original exception is rethrown. _userModel stays set to the new user.
                try
                {
                    Container.GetExportedValue<IDataService>().Logout(ManagementHelper.GetMacAddress());
                    ApiParameter.Token = "";
                }
                catch
                {
                }
                throw;
            }
            return model;

        }

        #endregion

        #region 退出登录

        /// <summary>
        /// Reads _userModel for the account, cinema and password hash, so it needs a prior Login.
        /// The response is not used. The token is cleared only after the request, so the logout
        /// call still carries it.
        /// </summary>
        public void Logout(string devicePrint)
        {
            var setting = GetSettingModel();
            var request = new LogoutRequest
            {
                Account = _userModel.Account,
                DevicePrint = devicePrint,
                Type = "NAME",
                CinemaLinkId = _userModel.CinemaLinkId,
                Password = _userModel.PasswordMd5
            };
            HttpHelper.SendRequest<LogoutResponse>(request);
            ApiParameter.Token = "";
        }

        #endregion

        #region 校验是否存在当前工作日有效的班次
        /// <summary>
        /// 校验是否存在当前工作日有效的班次
        /// </summary>
        /// <param name="leaseCode"></param>
        /// <param name="loginId"></param>
        public void CheckEmpHasEffectiveShiftInBusinessDay(string leaseCode, string loginId)
        {
            #region 创建班次

            // The user's right to auto-create a shift is checked through the container's service
            // and passed on. The flag tells the server whether it may create a shift when none
            // exists for the business day.
            var hasCreateShiftRight = Container.GetExportedValue<IDataService>().CheckUserRights("POS_SHFIT_ALLOW_AUTO_CREATE_SHIFT");

            var request = new CheckEmpHasEffectiveShiftInBusinessDayRequest
            {
                LeaseCode = leaseCode,
                LoginId = loginId,
                HasAllowCreateShiftRight = hasCreateShiftRight,
                CinemaLinkId = _userModel.CinemaLinkId,
            };
            var response = HttpHelper.SendRequest<CheckEmpHasEffectiveShiftInBusinessDayResponse>(request);
            _userModel.ShiftNo = response.ShiftNo;

            // BeginTime is read as milliseconds since 1970-01-01. Appending "0000" multiplies it
            // by 10,000, which turns it into 100-nanosecond ticks for TimeSpan. For example,
            // "1500" becomes 15,000,000 ticks, i.e. 1.5 seconds after the epoch, which has been
            // shifted to local time. A non-numeric value makes long.Parse throw, and inside Login
            // that leads to logout and rethrow.
            DateTime start = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1));
            long beginTicks = long.Parse(response.BeginTime + "0000");
            TimeSpan sinceEpoch = new TimeSpan(beginTicks);
            _userModel.BeginTime = start.Add(sinceEpoch);

            #endregion
        }

        #endregion
         
        #region 用户授权

      

        /// <summary>
        /// Checks another user's credentials for one right code in the current cinema. The response
        /// is discarded and nothing is returned, so callers learn only what SendRequest itself
        /// raises.
        /// </summary>
        public void Auth(string account, string password, string devicePrint, string userRight)
        {
            string passwordMd5 = CryptographyHelper.MD5(password);
            var request = new AuthRequest
            {
                Account = account,
                Password = passwordMd5,
                DevicePrint = devicePrint,
                Type = "NAME",
                CinemaLinkId = _userModel.CinemaLinkId,
                RightCode = userRight
            };
            HttpHelper.SendRequest<AuthResponse>(request);
        }

        /// <summary>
        /// Returns the login id of the card holder authorised for the right, or an empty string
        /// when the server returns nothing.
        /// </summary>
        public string CardAuth(string cardChip, string devicePrint, string userRight)
        {
            var request = new CardAuthRequest
            {
                DevicePrint = devicePrint,
                CardChip = cardChip,
                CinemaLinkId = _userModel.CinemaLinkId,
                RightCode = userRight
            };
            var response = HttpHelper.SendRequest<CardAuthResponse>(request);
            return response != null ? response.LoginId : "";
        }

        #endregion

        #region 获取票种列表

        /// <summary>
        /// The request carries the lease code as well as the cinema. Each ticket type maps id to
        /// Key and name to Value. A null response is returned as null and not cached.
        /// </summary>
        public List<KeyValueModel> GetTicketTypeList()
        {
            #region 获取票种列表

            {
                var cinemaLinkId = _userModel.CinemaLinkId;
                var request = new GetTicketTypeListRequest();
                request.CinemaLinkId = cinemaLinkId;
                request.LeaseCode = _userModel.LeaseCode;
                var list = CacheHelper.Get<List<KeyValueModel>>(request.Api);
                if (list == null)
                {
                    var data = HttpHelper.SendRequest<List<GetTicketTypeListResponse>>(request);
                    if (data != null)
                    {
                        list = new List<KeyValueModel>();
                        data.ForEach(x =>
                        {
                            list.Add(new KeyValueModel
                            {
                                Key = x.TicketTypeId,
                                Value = x.TicketTypeName,
                            });
                        });
                        CacheHelper.Set(request.Api, list);
                    }
                }
                return list;
            }

            #endregion
        }

        #endregion

        #region 查询影片结构代码

        /// <summary>
        /// Each entry maps the structure code to Key and its description to Value. As with the
        /// other lookups, a null response yields null and leaves the cache empty.
        /// </summary>
        public List<KeyValueModel> GetFilmDimensionalList()
        {
            #region 查询影片结构代码

            {
                var request = new GetFilmDimensionalListRequest();
                request.CinemaLinkId = _userModel.CinemaLinkId;
                var list = CacheHelper.Get<List<KeyValueModel>>(request.Api);
                if (list == null)
                {
                    var data = HttpHelper.SendRequest<List<GetFilmDimensionalListResponse>>(request);
                    if (data != null)
                    {
                        list = new List<KeyValueModel>();
                        data.ForEach(x =>
                        {
                            list.Add(new KeyValueModel
                            {
                                Key = x.FilmDimensionalCode,
                                Value = x.Description,
                            });
                        });
                        CacheHelper.Set(request.Api, list);
                    }
                }
                return list;
            }

            #endregion
        }

        #endregion
    }
}
