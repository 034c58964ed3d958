/*
 * Persists application settings and wraps front-desk cash pull, shift handover, sales report and
 * card-authorisation calls to the server. System settings go into the static ApiParameter values
 * and an XML file. Product and user settings are read from XML files and kept in CacheHelper under
 * fixed keys. The server calls build a request from the logged-in _userModel (account, cinema link
 * id, lease code, shift number) plus caller arguments. Each goes through HttpHelper.SendRequest
 * with the arguments 10, 1, true. Money is multiplied by 100 on the way out and divided by 100 on
 * the way back.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Globalization;
using System.IO;
using System.Linq;
using SolnoVo.Contract;
using SolnoVo.Contract.Interface.DataService;
using SolnoVo.Contract.Models.More;
using SolnoVo.Infrastructure.Extensions;
using SolnoVo.Infrastructure.Helper;
using SolnoVo.Modules.DataService.Helper;
using SolnoVo.Modules.DataService.Parameter;
using SolnoVo.Modules.DataService.Request;
using SolnoVo.Modules.DataService.Request.More;
using SolnoVo.Modules.DataService.Response;
using SolnoVo.Modules.DataService.Response.More;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Linq;
using BasicUserModel = SolnoVo.Contract.Models.Basic.UserModel;



namespace SolnoVo.Modules.DataService
{
    public partial class DataService : IDataService
    {
        /// <summary>
        /// 保存系统配置文件
        /// </summary>
        /// <param name="settingModel">配置信息</param>
        public void SetSettingModel(Contract.Models.More.SystemSettingModel settingModel)
        {
            // The static ApiParameter values are set before anything is written, so later requests
            // use the new settings even if the file save below throws.
            ApiParameter.CinemaLinkId = settingModel.CinemaLinkId;
            ApiParameter.AppKey = settingModel.AppKey;
            ApiParameter.ChannelCode = settingModel.ChannelCode;
            ApiParameter.ApplyEnviorment(settingModel.Enviorment, settingModel.ServiceAddress);

            // Only the DES-encrypted form of the app key is meant to reach the file; the
            // encryption key constant is defined elsewhere in the class.
            settingModel.AppKeyEncrypt = CryptographyHelper.DESEncryptor(APP_KEY, settingModel.AppKey);
            var plainAppKey = settingModel.AppKey;
            // The plain key is blanked just for the save and then restored, so the file holds only
            // AppKeyEncrypt while the caller's object keeps the usable key afterwards.
            settingModel.AppKey = null;
            ConfigHelper.SaveToFile("SystemSettingConfig.xml", settingModel);
            settingModel.AppKey = plainAppKey;
        }

        public Contract.Models.More.ProductConfigModel GetProductSettingModel()
        {
            // A cached instance is returned as is, so changes to ProductConfig.xml are not seen
            // until the "productConfig" entry is gone.
            var result = CacheHelper.Get<Contract.Models.More.ProductConfigModel>("productConfig");
            if (result != null)
                return result;
            // When the file does not exist, a default-constructed model is used. It is cached like
            // a loaded one, so a file created later is not read while that entry stays cached.
            result = new Contract.Models.More.ProductConfigModel();
            var fileName = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ProductConfig.xml");
            if (File.Exists(fileName))
            {
                result = ConfigHelper.LoadFromFile<Contract.Models.More.ProductConfigModel>("ProductConfig.xml");
            }
            CacheHelper.Set("productConfig", result);
            return result;
        }

        public void SetServiceAddress(string serviceAddress)
        {
            ApiParameter.ServiceAddress = serviceAddress;
        }

        /// <summary>
        /// 返回服务器地址的Host部分内容
        /// </summary>
        /// <returns>服务器Host</returns>
        public string GetServiceAddressHost()
        {
            // The stored address must be an absolute URI; the Uri constructor throws on a relative
            // or malformed string. For an address with scheme, port and path, only the host name
            // is returned.
            var uri = new Uri(ApiParameter.ServiceAddress);
            return uri.Host;
        }

        public UserSettingModel GetUserSettingModel(bool isUseCache = true)
        {
            UserSettingModel model = null;
            // Passing false skips the cache and rereads UserSettingConfig.xml, then overwrites the
            // cached copy with what was read.
            if (isUseCache)
            {
                model = CacheHelper.Get<UserSettingModel>("UserSettingModel");
                if (model != null)
                    return model;
            }
            model = ConfigHelper.LoadFromFile<UserSettingModel>(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "UserSettingConfig.xml"));
            CacheHelper.Set("UserSettingModel", model);
            return model;
        }

        public void SetUserSettingModel(UserSettingModel userSettingModel)
        {
            // The cache entry is removed before saving rather than replaced, so the next
            // GetUserSettingModel call reloads the model from the file just written.
            CacheHelper.Clear("UserSettingModel");
            ConfigHelper.SaveToFile(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "UserSettingConfig.xml"), userSettingModel);
        }


        public decimal GetPosMoneyTotal()
        {
            GetPosMoneyTotalRequest request = new GetPosMoneyTotalRequest
            {
                LoginId = _userModel.Account
            };
            // Returns 0 when no response comes back; otherwise the server's PullAmount divided by
            // 100.
            var result = HttpHelper.SendRequest<GetPosMoneyTotalResponse>(request,10,1,true);
            if (result != null)
                return result.PullAmount / 100;
            return 0;
        }

        /// <summary>
        /// 前台机拉款订单列表
        /// </summary>
        /// <returns>拉款订单列表</returns>
        public List<PullMoneyModel> GetPosMoneyList()
        {
            GetPullMoneyListRequest request = new GetPullMoneyListRequest
            {
                LoginId = _userModel.Account,
            };
            var result = HttpHelper.SendRequest<List<GetPullMoneyListResponse>>(request,10,1,true);
            // Stays null when the request returns nothing, so callers can tell "no response" apart
            // from an empty list.
            List<PullMoneyModel> pullMoneyModels = null;
            if (result != null)
            {
                pullMoneyModels = new List<PullMoneyModel>();
                // Records are sorted newest first, and SequenceNumber is taken from the list's
                // current count before each Add. The latest pull therefore gets 1, the next 2, and
                // so on.
                result.OrderByDescending(x => x.PullTime).ToList().ForEach(x =>
                {
                    pullMoneyModels.Add(new PullMoneyModel
                    {
                        SequenceNumber = pullMoneyModels.Count + 1,
                        PullAmount = x.PullAmount / 100,
                        PullEmpName = x.PullEmpName,
                        PullTime = x.PullTime
                    });
                });
            }
            return pullMoneyModels;
        }

        /// <summary>
        /// 前台拉款
        /// </summary>
        /// <param name="pullNo">拉款编号</param>
        /// <param name="pullAccount">拉款人账号</param>
        /// <param name="pullPassword">拉款人密码</param>
        /// <param name="devicePrint">机器码</param>
        /// <param name="totalMoney">应存总额（现金）</param>
        /// <param name="pullMoney">拉款金额</param>
        public void PosAddPullMoney(string pullNo, string pullAccount, string pullPassword, string devicePrint, decimal totalMoney, decimal pullMoney)
        {
            // The puller's password is sent only as an MD5 hash, and both amounts are scaled by
            // 100 into whole-number longs.
            PosAddPullMoneyRequest request = new PosAddPullMoneyRequest
            {
                CinemaLinkId = _userModel.CinemaLinkId,
                LoginId = _userModel.Account,
                PullAccount = pullAccount,
                PullNo = pullNo,
                PullPassword = CryptographyHelper.MD5(pullPassword),
                DevicePrint = devicePrint,
                TotalMoney = long.Parse((totalMoney * 100).ToString(), NumberStyles.Any),
                PullMoney = long.Parse((pullMoney * 100).ToString(), NumberStyles.Any)
            };
            HttpHelper.SendRequest<PosAddPullMoneyResponse>(request,10,1,true);
        }

        public ShiftInfoModel GetShiftInfo()
        {
            GetShiftInfoResquest request = new GetShiftInfoResquest
            {
                LeaseCode = _userModel.LeaseCode,
                ShiftNo = _userModel.ShiftNo
            };
            // A null response yields a null model. A non-null response always gets a model with
            // ShiftNo set; any of its three lists that came back null stays unset.
            var result = HttpHelper.SendRequest<GetShiftInfoResponse>(request, 10, 1, true);
            ShiftInfoModel model = null;
            if (result != null)
            {
                model = new ShiftInfoModel();
                model.ShiftNo = result.ShiftNo;
                // The fund, physical coupon and goods lists are mapped field for field in the same
                // way into ShiftUseInfo. Only category, type and unit data are copied.
                if (result.FundList != null)
                    model.FundList = result.FundList.Select(x => new ShiftInfoModel.ShiftUseInfo
                    {
                        ItemCategoryCode = x.ItemCategoryCode,
                        ItemCategoryName = x.ItemCategoryName,
                        ItemTypeCode = x.ItemTypeCode,
                        ItemTypeName = x.ItemTypeName,
                        ItemUnit = x.ItemUnit
                    }).ToList();
                if (result.PhysicalCouponList != null)
                    model.PhysicalCouponList = result.PhysicalCouponList.Select(x => new ShiftInfoModel.ShiftUseInfo
                    {
                        ItemCategoryCode = x.ItemCategoryCode,
                        ItemCategoryName = x.ItemCategoryName,
                        ItemTypeCode = x.ItemTypeCode,
                        ItemTypeName = x.ItemTypeName,
                        ItemUnit = x.ItemUnit
                    }).ToList();
                if (result.GoodsList != null)
                    model.GoodsList = result.GoodsList.Select(x => new ShiftInfoModel.ShiftUseInfo
                    {
                        ItemCategoryCode = x.ItemCategoryCode,
                        ItemCategoryName = x.ItemCategoryName,
                        ItemTypeCode = x.ItemTypeCode,
                        ItemTypeName = x.ItemTypeName,
                        ItemUnit = x.ItemUnit
                    }).ToList();
            }
            return model;
        }

        public void SaveShiftBlindSettlement(ShiftInfoModel shiftInfo, string remarks, string devicePrint)
        {
            SaveShiftBlindSettlementRequest request = new SaveShiftBlindSettlementRequest
            {
                LeaseCode = _userModel.LeaseCode,
                ShiftNo = shiftInfo.ShiftNo,
                Remarks = remarks,
                DevicePrint = devicePrint
            };
            // UseItems is created before any list is checked, so the request carries an empty list
            // rather than null when the shift has no items.
            request.UseItems = new List<SaveShiftBlindSettlementRequest.ShiftBlind>();
            if (shiftInfo.FundList.IsNotNullOrEmpty())
            {
                // Fund counts are parsed as decimals, multiplied by 100 and truncated by the long
                // cast. For example, "12.345" becomes 1234.5, then 1234, then "1234".
                // decimal.Parse throws on a null or non-numeric ReturnCount.
                request.UseItems.AddRange(shiftInfo.FundList.Select(x => new SaveShiftBlindSettlementRequest.ShiftBlind
                {
                    ItemCategoryCode = x.ItemCategoryCode,
                    ItemTypeCode = x.ItemTypeCode,
                    ItemTypeName = x.ItemTypeName,
                    ReturnCount = ((long)(decimal.Parse(x.ReturnCount) * 100)).ToString(),
                    Extension = x.Extension
                }));
            }
            if (shiftInfo.PhysicalCouponList.IsNotNullOrEmpty())
            {
                // Unlike fund items, coupon and goods ReturnCount strings are passed through
                // unchanged.
                request.UseItems.AddRange(shiftInfo.PhysicalCouponList.Select(x => new SaveShiftBlindSettlementRequest.ShiftBlind
                {
                    ItemCategoryCode = x.ItemCategoryCode,
                    ItemTypeCode = x.ItemTypeCode,
                    ItemTypeName = x.ItemTypeName,
                    ReturnCount = x.ReturnCount,
                    Extension = x.Extension
                }));
            }
            if (shiftInfo.GoodsList.IsNotNullOrEmpty())
            {
                request.UseItems.AddRange(shiftInfo.GoodsList.Select(x => new SaveShiftBlindSettlementRequest.ShiftBlind
                {
                    ItemCategoryCode = x.ItemCategoryCode,
                    ItemTypeCode = x.ItemTypeCode,
                    ItemTypeName = x.ItemTypeName,
                    ReturnCount = x.ReturnCount,
                    Extension = x.Extension
                }));
            }
            HttpHelper.SendRequest<SaveShiftBlindSettlementResponse>(request, 10, 1, true);
        }

        public SalesStatusModel GetSalesStatus(DateTime beginTime, DateTime endTime)
        {
            GetSalesStatusRequest request = new GetSalesStatusRequest
            {
                CinemaLinkId = _userModel.CinemaLinkId,
                OperatorUserId = _userModel.Account,
                BeginTime = beginTime,
                EndTime = endTime
            };
            // Returns null on no response. Every amount is cast to decimal before dividing by 100,
            // so fractions survive: 1234 becomes 12.34.
            var result = HttpHelper.SendRequest<GetSalesStatusResponse>(request,10,1,true);
            if (result == null)
                return null;
            return new SalesStatusModel
            {
                TicketAmount = (decimal)result.TicketIncome / 100,//小票票务
                SaleCount = result.SaleCount,
                RefundCount = result.RefundCount,
                TicketRefundAmount = (decimal)result.TicketRefund / 100,
                GoodAmount = (decimal)result.GoodsIncome / 100,
                GoodRefundAmount = (decimal)result.GoodsRefund / 100,
                PaymentItems = !result.PayMethodAmountRsps.IsNotNullOrEmpty() ? null : result.PayMethodAmountRsps.Select(p => new SalesPaymentDetialModel
                {
                    PaymentName = p.PaymentMethodName,
                    Amount = (decimal)p.PayAmount / 100
                }).ToList()
            };
        }

        public GoodSalesStatusModel GetGoodSalesStatus(DateTime beginTime, DateTime endTime)
        {
            GetGoodSalesDetailsRequest request = new GetGoodSalesDetailsRequest
            {
                CinemaLinkId = _userModel.CinemaLinkId,
                OperatorUserId = _userModel.Account,
                BeginTime = beginTime,
                EndTime = endTime
            };
            // Same shape as GetSalesStatus. A null response gives null, totals are divided by 100,
            // and GoodItems is null when the per-goods list is null or empty.
            var result = HttpHelper.SendRequest<GetGoodSalesStatusResponse>(request,10,1,true);
            if (result == null)
                return null;
            return new GoodSalesStatusModel
            {
                GoodSaleCount = result.SaleCount,
                RefundCount = result.RefundCount,
                TotalAmount = (decimal)result.Amount / 100,
                GoodItems = !result.GoodsCountRptRsps.IsNotNullOrEmpty() ? null : result.GoodsCountRptRsps.Select(g => new GoodSalesDetailModel
                {
                    GoodCode = g.GoodsCode,
                    GoodName = g.GoodsName,
                    SaleCount = g.SaleCount,
                    RefundCount = g.RefundCount,
                    SaleAmount = (decimal)g.PayAmount / 100
                }).ToList()
            };
        }

        #region 强制交接班

        /// <summary>
        /// Sends the current shift number and lease code together with the caller's device print,
        /// so the server can log out other sessions on that shift.
        /// </summary>
        public void ForceLogoutOtherPosAccount(string devicePrint)
        {
            ForceLogoutOtherPosAccountRequest request = new ForceLogoutOtherPosAccountRequest
            {
                ShiftNo = _userModel.ShiftNo,
                LeaseCode = _userModel.LeaseCode,
                DevicePrint = devicePrint
            };
            HttpHelper.SendRequest<ForceLogoutOtherPosAccountResponse>(request, 10, 1, true);
        }

        public string ExistOtherAccountPosOnline(string devicePrint)
        {
            ExistOtherAccountPosOnlineRequest request = new ExistOtherAccountPosOnlineRequest
            {
                ShiftNo = _userModel.ShiftNo,
                LeaseCode = _userModel.LeaseCode,
                DevicePrint = devicePrint
            };
            // Both a missing response and Exist being false give an empty string. A non-empty
            // result therefore holds the names of the other online workstations, in whatever form
            // the server sends them.
            var result = HttpHelper.SendRequest<ExistOtherAccountPosOnlineResponse>(request,10,1,true);
            if (result == null)
                return "";
            return result.Exist ? result.WorkStationNames : "";
        }
        #endregion

        #region 结算卡授权员工
        public List<BindEmployeeCardMode> QueryCardAuths(string account, string realName, string authStatus)
        {
            QueryCardAuthRequest request = new QueryCardAuthRequest
            {
                CinemaLinkId = _userModel.CinemaLinkId,
                Account = account,
                RealName = realName,
                AuthStatus = authStatus
            };
            // Returns null when no response arrives; otherwise one BindEmployeeCardMode per
            // returned record, with AuthStatus copied into BindingStaus.
            var result = HttpHelper.SendRequest<List<QueryCardAuthResponse>>(request,10,1,true);
            if (result == null)
                return null;
            return result.Select(r => new BindEmployeeCardMode
            {
                BindingDate = r.BindingDate,
                BindingStaus = r.AuthStatus,
                AccountId = r.AccountId,
                RealName = r.RealName
            }).ToList();
        }

        /// <summary>
        /// opType and cardChip are forwarded without checks; their meaning is decided by the
        /// server.
        /// </summary>
        public void BindingCardAuth(string accountId, string cardChip, string opType)
        {
            BindingCardAuthRequest request = new BindingCardAuthRequest
            {
                CinemaLinkId = _userModel.CinemaLinkId,
                AccountId = accountId,
                OpType = opType,
                CardChip = cardChip
            };
            HttpHelper.SendRequest<BindingCardAuthResponse>(request, 10, 1, true);
        }

        public bool QueryAuthCardSet()
        {
            // A cached response answers without a request. Only non-null responses are cached, so
            // after a failed call this returns false and tries the server again next time.
            var result = CacheHelper.Get<QueryAuthCardSetResponse>("QueryAuthCardSet");
            if (result != null)
                return result.NeedPassword;
            QueryAuthCardSetRequest request = new QueryAuthCardSetRequest { CinemaLinkId = _userModel.CinemaLinkId };
            var response = HttpHelper.SendRequest<QueryAuthCardSetResponse>(request, 10, 1, true);
            if (response == null)
                return false;
            CacheHelper.Set("QueryAuthCardSet", response);
            return response.NeedPassword;
        }
        #endregion
    }
}
