/*
 * Wraps the member-card, card-preset, card-sale and recharge backend calls for the shared
 * DataService. Each method builds a request object from its arguments plus the signed-in user's
 * LeaseCode, CinemaLinkId and Account held in _userModel. It sends the request through
 * HttpHelper.SendRequest and maps the response into a contract model. Money crosses the wire in
 * hundredths: it is divided by 100M on the way in and multiplied by 100M and cast to an integer on
 * the way out. List queries turn a null response into an empty list, and single-result queries
 * return null. Only CheckNoCardConfig caches its response and catches exceptions; the other
 * methods have no try/catch, so anything SendRequest throws reaches the caller.
 */
using SolnoVo.Contract.Models.Basic;
using SolnoVo.Contract.Models.Good;
using SolnoVo.Contract.Models.Member;
using SolnoVo.Infrastructure.Controls;
using SolnoVo.Modules.DataService.Common;
using SolnoVo.Modules.DataService.Helper;
using SolnoVo.Modules.DataService.Request.Member;
using SolnoVo.Modules.DataService.Response.Member;
using SolnoVo.Modules.DataService.Response;
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using System.Text;
using SolnoVo.Contract.Interface.DataService;
using SolnoVo.Contract.CustomException;
using static SolnoVo.Contract.Global;
using SolnoVo.Contract.Interface.LogService;
using SolnoVo.Contract.Models.Pay;
using SolnoVo.Infrastructure.Extensions;

namespace SolnoVo.Modules.DataService
{
    public partial class DataService : IDataService
    {
        /// <summary>
        /// 查会员卡交易记录
        /// </summary>
        /// <param name="cardNo">卡号</param>
        /// <param name="cardType">卡类型</param>
        /// <param name="chargeType">充值类型</param>
        /// <param name="pageNo">页码</param>
        /// <param name="pageSize">页大小</param>
        /// <param name="pageModel">页信息</param>
        /// <returns>记录列表</returns>
        public List<QueryMemberTradeModel> QueryMemberTradeList(string cardNo, CardTypeEnum cardType, int chargeType, int pageNo, int pageSize, out PageModel pageModel)
        {
            // Filled by the out parameter of SendRequest with the paging block of the response; it
            // stays null when the response carries none.
            PageInfo pageInfo;
            // cardType is not part of the request; the server filters only by card number and
            // charge type, and cardType is stamped onto each returned row below.
            var result = HttpHelper.SendRequest<List<QueryMemberTradeResponse>>(new QueryMemberTradeRequest
            {
                LeaseCode = _userModel.LeaseCode,
                CardNo = cardNo,
                ChargeType = chargeType,
                PageNo = pageNo,
                PageSize = pageSize,
                CinemaLinkId = _userModel.CinemaLinkId
            }, out pageInfo);
            // pageModel is an out parameter, so both branches must assign it; callers get null
            // rather than an empty PageModel when the server sends no paging data.
            if (pageInfo == null)
            {
                pageModel = null;
            }
            else
            {
                // Copies the server's paging fields under their model names: CurPage becomes
                // CurrentPage, ItemsPerPage becomes PageSize and Items becomes TotalCount.
                pageModel = new PageModel
                {
                    CurrentPage = pageInfo.CurPage,
                    PageSize = pageInfo.ItemsPerPage,
                    TotalPage = pageInfo.TotalPage,
                    TotalCount = pageInfo.Items
                };
            }
            // pageModel is already set at this point, so a null data list still reports paging
            // while callers get an empty list they can iterate without a null check.
            if (result == null)
            {
                return new List<QueryMemberTradeModel>();
            }
            // The three amounts arrive in hundredths and become decimals, e.g. PayAmount 1250
            // becomes 12.50 and CardBalanceBeforeTrade 0 stays 0; every row gets the caller's
            // cardType because the server response does not supply one.
            return result.Select(x => new QueryMemberTradeModel
            {
                CinemaLinkId = x.CinemaLinkId,
                CinemaName = x.CinemaName,
                TradeTime = x.TradeTime,
                OrderNo = x.OrderNo,
                ItemType = x.ItemType,
                ItemTypeText = x.ItemTypeText,
                PayAmount = x.PayAmount / 100M,
                CardAmount = x.CardAmount / 100M,
                CardBalanceBeforeTrade = x.CardBalanceBeforeTrade / 100M,
                PayMethodName = x.PayMethodName,
                ChargeDays = x.ChargeDays,
                ExpireDate = x.ExpireDate,
                CardType = cardType
            }).ToList();
        }
        
        /// <summary>
        /// 检验无卡操作配置是否启用
        /// </summary>
        /// <param name="noCardConfig">无卡操作配置</param>
        /// <returns>启用结果</returns>
        public bool CheckNoCardConfig(NoCardConfigEnum noCardConfig)
        {
            // Everything from the cache lookup to the flag checks runs inside this try, so a
            // failed call never propagates; the user sees a dialog and the method falls through to
            // return false.
            try
            {
                // Only the lease code is sent; the cache entry below is keyed by the request's Api
                // value, so whatever that value contains decides which calls share one cached
                // answer.
                var request = new NoCardConfigRequest { LeaseCode = _userModel.LeaseCode };
                // A cache hit skips the HTTP call entirely, so the configuration is fetched from
                // the server only on a miss.
                var result = CacheHelper.Get<NoCardConfigResponse>(request.Api);
                if (result == null)
                {
                    // Reached only when the cache has no entry; if this also yields null, the
                    // whole flag check is skipped and the method returns false.
                    result = HttpHelper.SendRequest<NoCardConfigResponse>(request);
                }
                if (result != null)
                {
                    // Runs on both cache hits and fresh fetches, so the same entry is written back
                    // on every successful check.
                    CacheHelper.Set(request.Api, result);
                    // NocardPermit acts as a master switch: when it is false every operation
                    // reports disabled, whatever its own flag says.
                    if (!result.NocardPermit)
                    {
                        return false;
                    }
                    //解挂自助机
                    if (noCardConfig == NoCardConfigEnum.CancelLoss)
                    {
                        // Each per-operation flag is a string, and only exactly "1" counts as
                        // enabled; "0", null, an empty string or any other text yield false. The
                        // same rule applies to every branch below.
                        return result.CancelLoss == "1";
                    }
                    //激活卡自助机
                    if (noCardConfig == NoCardConfigEnum.Activate)
                    {
                        return result.Activate == "1";
                    }
                    //卡片整合自助机
                    if (noCardConfig == NoCardConfigEnum.CardCombine)
                    {
                        return result.CardCombine == "1";
                    }
                    //卡片转换自助机
                    if (noCardConfig == NoCardConfigEnum.ChangeCard)
                    {
                        return result.ChangeCard == "1";
                    }
                    //消费
                    if (noCardConfig == NoCardConfigEnum.Consume)
                    {
                        return result.Consume == "1";
                    }
                    //挂失
                    if (noCardConfig == NoCardConfigEnum.Freeze)
                    {
                        return result.Freeze == "1";
                    }
                    //修改卡策略
                    if (noCardConfig == NoCardConfigEnum.ModifyCardRule)
                    {
                        return result.ModifyCardRule == "1";
                    }
                    //修改资料
                    if (noCardConfig == NoCardConfigEnum.ModifyData)
                    {
                        return result.ModifyData == "1";
                    }
                    //修改密码
                    if (noCardConfig == NoCardConfigEnum.ModifyPassword)
                    {
                        return result.ModifyPassword == "1";
                    }
                    //自助开卡
                    if (noCardConfig == NoCardConfigEnum.OpenCard)
                    {
                        return result.OpenCard == "1";
                    }
                    //充值
                    if (noCardConfig == NoCardConfigEnum.Recharge)
                    {
                        return result.Recharge == "1";
                    }
                    //负额充值
                    if (noCardConfig == NoCardConfigEnum.RechargeNegative)
                    {
                        return result.RechargeNegative == "1";
                    }
                    //退卡
                    if (noCardConfig == NoCardConfigEnum.ReturnCard)
                    {
                        return result.ReturnCard == "1";
                    }
                    //退款
                    if (noCardConfig == NoCardConfigEnum.ReturnMoney)
                    {
                        return result.ReturnMoney == "1";
                    }
                    //赠送积分
                    if (noCardConfig == NoCardConfigEnum.SendScore)
                    {
                        // An enum value matched by none of these branches falls out of the if
                        // block and ends at the final return false.
                        return result.SendScore == "1";
                    }
                }
            }
            catch (ApiException e)
            {
                // An ApiException is only shown to the user through the API message dialog; unlike
                // the general catch below, it is not written to the error log.
                LantatoDialog.ShowApiMessage(e);
            }
            catch (Exception e)
            {
                // Any other exception is logged through the ILogService taken from the MEF
                // Container before the dialog is shown, so the failure is recorded even if the
                // user dismisses it.
                Container.GetExportedValue<ILogService>().WriteSystemErrorLog(e);
                LantatoDialog.ShowExceptionMessage(e);
            }
            // Shared result for a null configuration, an unmatched enum value and every caught
            // exception, so callers cannot tell "disabled" from "failed".
            return false;
        }
        
        /// <summary>
        /// 重置芯片
        /// </summary>
        /// <param name="cardNo">卡号</param>
        /// <param name="chipCode">芯片号</param>
        /// <param name="mediaType">媒介类型</param>
        /// <param name="accessTokener">接触者</param>
        public void ResetChipCode(string cardNo, string chipCode, string mediaType, string accessTokener)
        {
            // The response value is never read and the method returns nothing; a caller learns of
            // failure only through an exception that escapes SendRequest.
            HttpHelper.SendRequest<ResetChipCodeResponse>(new ResetChipCodeRequest
            {
                CinemaLinkId = _userModel.CinemaLinkId,
                Account = _userModel.Account,
                CardNo = cardNo,
                ChipCode = chipCode,
                MediaType = mediaType,
                AccessTokener = accessTokener
            });
        }

        /// <summary>
        /// 获取卡预设列表（分页）
        /// </summary>
        /// <param name="pageNo">页码</param>
        /// <param name="pageSize">页大小</param>
        /// <param name="pageModel">卡预设页信息</param>
        /// <param name="presetId">预设id</param>
        /// <param name="cardNo">卡号</param>
        /// <returns>卡预设列表</returns>
        public List<CardPresetModel> GetCardPresetList(int pageNo, int pageSize, out PageModel pageModel, long? presetId = null, string cardNo = null)
        {
            // presetId and cardNo are optional filters and are sent as null when the caller omits
            // them.
            var request = new GetCardPresetListRequest
            {
                LeaseCode = _userModel.LeaseCode,
                CinemaLinkId = _userModel.CinemaLinkId,
                PageNo = pageNo,
                PageSize = pageSize,
                PresetId = presetId,
                CardNo = cardNo
            };
            // Receives the paging block of the response through the out argument on the next line;
            // null when the server sends none.
            PageInfo pageInfo;
            var result = HttpHelper.SendRequest<List<GetCardPresetListResponse>>(request, out pageInfo);
            // Same paging rule as QueryMemberTradeList: pageModel is null when the response has no
            // paging and is otherwise copied field by field.
            if (pageInfo == null)
            {
                pageModel = null;
            }
            else
            {
                pageModel = new PageModel
                {
                    CurrentPage = pageInfo.CurPage,
                    PageSize = pageInfo.ItemsPerPage,
                    TotalPage = pageInfo.TotalPage,
                    TotalCount = pageInfo.Items
                };
            }
            // A null data list becomes an empty list, while pageModel keeps whatever was set
            // above.
            if (result == null)
            {
                return new List<CardPresetModel>();
            }
            // Renames the server fields: CardNoPre becomes Prefixion, CardNoBegin and CardNoEnd
            // become Start and End, and the Enables, Relates and Solds counts become available,
            // preset and sold counts, passed through unchanged.
            return result.Select(r => new CardPresetModel
            {
                PresetId = r.PresetId,
                Prefixion = r.CardNoPre,
                Start = r.CardNoBegin,
                End = r.CardNoEnd,
                AvailableCount = r.Enables,
                PresetedCount = r.Relates,
                SoldCount = r.Solds
            }).ToList();
        }

        /// <summary>
        /// 获取卡策略列表
        /// </summary>
        /// <param name="cardType">卡类型</param>
        /// <returns>卡策略列表</returns>
        public List<CardPolicyModel> GetCardPolicyList(string cardType)
        {
            // Unlike QueryMemberTradeList, the card type is taken and sent as a plain string here.
            var result = HttpHelper.SendRequest<List<GetCardRuleListResponse>>(new GetCardRuleListRequest
            {
                LeaseCode = _userModel.LeaseCode,
                CinemaLinkId = _userModel.CinemaLinkId,
                CardType = cardType
            });
            // A null response becomes an empty list so callers can bind or iterate it directly.
            if (result == null)
            {
                return new List<CardPolicyModel>();
            }
            // The server's rule code and rule name are exposed to callers as policy code and
            // policy name; RelateCard and AgainRelateCard send the code back as RuleCode.
            return result.Select(r => new CardPolicyModel
            {
                PolicyCode = r.RuleCode,
                PolicyName = r.RuleName
            }).ToList();
        }

        /// <summary>
        /// 获取卡预设明细
        /// </summary>
        /// <param name="presetId">卡预设id</param>
        /// <returns>卡预设明细</returns>
        public CardPresetDetailModel GetCardPresetDetail(long presetId)
        {
            var request = new GetCardPresetDetailRequest
            {
                LeaseCode = _userModel.LeaseCode,
                CinemaLinkId = _userModel.CinemaLinkId,
                PresetId = presetId
            };
            // A single detail object is expected, not a list, so there is no paging here.
            var result = HttpHelper.SendRequest<GetCardPresetDetailResponse>(request);
            // Callers must check for null, because a missing response produces no empty detail
            // object.
            if (result == null)
            {
                return null;
            }
            // Null number lists are replaced with empty lists so the Sort calls below never run on
            // null; non-null lists are the response's own instances, so the sorts change those
            // lists too.
            var detail = new CardPresetDetailModel
            {
                PresetId = result.PresetId,
                Prefixion = result.CardNoPre,
                Start = result.CardNoBegin,
                End = result.CardNoEnd,
                UnpresetCarNos = result.Unrelates ?? new List<string>(0),
                PresetedCardNos = result.Relates ?? new List<string>(0),
                SoldCardNos = result.Solds ?? new List<string>(0)
            };
            // The lists are sorted as strings with the default string comparer, so numbers of
            // unequal length do not sort numerically: "A100" comes before "A99". Numbers of equal
            // width sort in numeric order.
            detail.UnpresetCarNos.Sort();
            detail.PresetedCardNos.Sort();
            detail.SoldCardNos.Sort();
            return detail;
        }

        /// <summary>
        /// 卡预设
        /// </summary>
        /// <param name="model">卡预设模型</param>
        /// <returns>卡预设结果</returns>
        public AddCardPresetResultModel AddCardPreset(AddCardPresetModel model)
        {
            // The card number range is sent as prefix, start and end; SkipNos is passed through as
            // given, and the model's LastOnly flag is sent as EndWithSkip.
            var request = new AddCardPresetRequest
            {
                LeaseCode = _userModel.LeaseCode,
                CinemaLinkId = _userModel.CinemaLinkId,
                Operator = _userModel.Account,
                CardNoPre = model.Prefixion,
                CardNoBegin = model.Start,
                CardNoEnd = model.End,
                SkipNos = model.SkipNos,
                EndWithSkip = model.LastOnly
            };
            // The preset is created by the server; this side only reports the counts it returns.
            var result = HttpHelper.SendRequest<AddCardPresetResponse>(request);
            if (result == null)
            {
                // A null response gives null rather than a result with zero counts, so callers
                // must check for it.
                return null;
            }
            // The server's Enables count is reported as SucceedCount and Disables as FailCount.
            return new AddCardPresetResultModel
            {
                SucceedCount = result.Enables,
                FailCount = result.Disables
            };
        }

        /// <summary>
        /// 删除卡预设
        /// </summary>
        /// <param name="presetId">卡预设id</param>
        public void DeleteCardPreset(long presetId)
        {
            // Besides the preset id, the request carries the signed-in account as Operator.
            var request = new DeleteCardPresetRequest
            {
                LeaseCode = _userModel.LeaseCode,
                CinemaLinkId = _userModel.CinemaLinkId,
                Operator = _userModel.Account,
                PresetId = presetId
            };
            // The response is not read and nothing is returned; failure surfaces only as an
            // exception from SendRequest.
            HttpHelper.SendRequest<DeleteCardPresetResponse>(request);
        }

        /// <summary>
        /// 开卡（先绑卡）
        /// </summary>
        /// <param name="presetId">卡预设id</param>
        /// <param name="mediaType">媒介类型</param>
        /// <param name="policyCode">策略代碼</param>
        /// <param name="cardNo">卡号</param>
        /// <param name="chipCode">芯片号</param>
        public void RelateCard(long presetId, string mediaType, string policyCode, string cardNo, string chipCode)
        {
            // Binds a physical card, given by media type, chip code and card number, to a preset
            // under the chosen policy; policyCode is sent as RuleCode, the same code
            // GetCardPolicyList exposes as PolicyCode.
            var request = new RelateCardRequest
            {
                LeaseCode = _userModel.LeaseCode,
                CinemaLinkId = _userModel.CinemaLinkId,
                Operator = _userModel.Account,
                PresetId = presetId,
                MediaType = mediaType,
                RuleCode = policyCode,
                CardNo = cardNo,
                ChipCode = chipCode
            };
            // As with DeleteCardPreset, the response is discarded and the method returns normally
            // unless SendRequest throws.
            HttpHelper.SendRequest<RelateCardResponse>(request);
        }

        /// <summary>
        /// 获取可开卡信息
        /// </summary>
        /// <param name="mediaType">媒介类型</param>
        /// <param name="chipNo">芯片号</param>
        /// <param name="cardNo">卡号</param>
        /// <returns>开卡信息</returns>
        public OpenCardInfoModel GetOpenCardInfo(string mediaType, string chipNo, string cardNo)
        {
            // The chip number argument is sent as ChipCode; the card is found by media type, chip
            // and card number together.
            var request = new GetCardSaleRuleRequest
            {
                LeaseCode = _userModel.LeaseCode,
                CinemaLinkId = _userModel.CinemaLinkId,
                MediaType = mediaType,
                ChipCode = chipNo,
                CardNo = cardNo
            };
            // A single sale-rule response describes the card that can be opened.
            var result = HttpHelper.SendRequest<GetCardSaleRuleResponse>(request);
            if (result == null)
            {
                return null;
            }
            // Every money field is divided by 100M, e.g. CardCost 2000 becomes 20.00 and
            // MinRecharge 5000 becomes 50.00; the ticket limit and the recharge expiry in months
            // are counts and are copied unchanged.
            var openInfo = new OpenCardInfoModel
            {
                CardNo = result.CardNo,
                CardPolicy = result.CardName,
                CardCost = result.CardCost / 100M,
                CardRequire = result.CardReqire,
                CardType = result.CardType,
                ExpireDate = result.ExprieDate,
                MinRecharge = result.MinRecharge / 100M,
                FaceValue = result.CardAmount / 100M,
                CardTypeName = result.CardTypeName,
                RechargeExpireMonth = result.RechargeExpireMonth,
                ChangeCost = result.ChangeCost / 100M,
                MembershipFee = result.MembershipFee / 100M,
                CardMaxTickets = result.CardMaxTickets
            };
            //疑似有赠送规则
            if (result.Promo != null)
            {
                // PromoType is set to 1 for the promotion attached to opening a card, whereas
                // GetCards marks each card's promotions with 2.
                openInfo.Promo = new PromoInfoModel
                {
                    PromoType = 1,
                    ActivityCode = result.Promo.ActivityCode,
                    ActivityName = result.Promo.ActivityName,
                    ActivityDesc = result.Promo.ActivityDesc
                };
            }
            return openInfo;
        }

        /// <summary>
        /// 提交开卡订单
        /// </summary>
        /// <param name="outId">自助订单Id</param>
        /// <param name="cardOrder">开卡订单信息</param>
        /// <param name="memberInfo">会员信息</param>
        /// <param name="paymentWays">支付方式</param>
        /// <returns>开卡结果</returns>
        public CardSoldResultModel SubmintCardSoldOrder(string outId, CardSoldOrderModel cardOrder, MemberInfoModel memberInfo, List<PaymentWayModel> paymentWays)
        {
            // Each decimal amount is multiplied by 100M and cast to long, which truncates toward
            // zero: 12.345 becomes 1234 and 12.50 becomes 1250. Each payment's amount is cast to
            // int instead. WorkStationId is an empty string when no workstation model is set. The
            // password is DES-encrypted with PASSWORD_PRIVATE_KEY before sending. memberInfo and
            // paymentWays are read without null checks, so both must be non-null.
            var request = new SubmitCardSoldOrderRequest
            {
                OutOrderId = outId,
                LeaseCode = _userModel.LeaseCode,
                CinemaLinkId = _userModel.CinemaLinkId,
                OrderAmount = (long)(cardOrder.OrderAmount * 100M),
                PayAmount = (long)(cardOrder.PayAmount * 100M),
                OperatorUserId = _userModel.Account,
                WorkStationId = _workstationModel == null ? "" : _workstationModel.Id,
                CardNo = cardOrder.CardNo,
                CardCost = (long)(cardOrder.CardCost * 100M),
                CardAmount = (long)(cardOrder.CardAmount * 100M),
                Remark = cardOrder.Remark,
                Password = CryptographyHelper.DESEncryptor(PASSWORD_PRIVATE_KEY, cardOrder.Password, Encoding.UTF8),
                ValidateMobile = cardOrder.IsVerified,
                ActivityCode = cardOrder.ActivityCode,
                MembershipFee = (long)(cardOrder.MembershipFee * 100M),
                MemberInfo = new SubmitCardSoldOrderRequest.MemberInfoNode
                {
                    IdCardType = memberInfo.IdCardType,
                    Mobile = memberInfo.Mobile,
                    Name = memberInfo.Name,
                    IdCardNo = memberInfo.IdCardNo,
                    Birthday = memberInfo.Birthday,
                    PhotoLink = memberInfo.PhotoLink
                },
                PaymentList = new List<PaymentWay>(paymentWays.Select(t =>new PaymentWay
                {
                    PayAmount = (int)(t.PayAmount * 100M),
                    PaymentMethodCode = t.PaymentMethodCode.ToString(),
                    PaymentMethodName = t.PaymentMethodName,
                    PayCode = t.PayCode,
                    PaymentConfigId = t.PaymentConfigId,
                    QrCode = t.QrCode
                }))
            };
            // The order is submitted in one call; payment status comes back in the response.
            var result = HttpHelper.SendRequest<SubmitCardSoldOrderResponse>(request);
            if (result == null)
            {
                // Callers must handle null, which means no order result came back.
                return null;
            }
            // A blank OrderStatus maps to INIT; otherwise Enum.Parse must find a matching
            // OrderStatus name or number, and it throws ArgumentException for any other text.
            return new CardSoldResultModel
            {
                ChannelCode = result.ChannelCode,
                CinemaLinkId = result.CinemaLinkId,
                OrderId = result.OrderId,
                OrderStatus = string.IsNullOrWhiteSpace(result.OrderStatus) ? OrderStatus.INIT : (OrderStatus)Enum.Parse(typeof(OrderStatus), result.OrderStatus),
                PayCode = result.PayCode
            };
        }

        /// <summary>
        /// 再次开卡（覆盖卡）
        /// </summary>
        /// <param name="presetId">卡预设id</param>
        /// <param name="mediaType">媒介类型</param>
        /// <param name="policyCode">策略代码</param>
        /// <param name="cardNo">卡号</param>
        /// <param name="chipCode">芯片号</param>
        public AgainPresetResultModel AgainRelateCard(long presetId, string mediaType, string policyCode, string cardNo, string chipCode)
        {
            // Carries the same fields as RelateCard; the response names the card number that this
            // binding replaced.
            var request = new AgainRelateCardRequest
            {
                LeaseCode = _userModel.LeaseCode,
                CinemaLinkId = _userModel.CinemaLinkId,
                Operator = _userModel.Account,
                PresetId = presetId,
                MediaType = mediaType,
                RuleCode = policyCode,
                CardNo = cardNo,
                ChipCode = chipCode
            };
            // Unlike RelateCard, the response is read here so the replaced card number can be
            // returned.
            var result = HttpHelper.SendRequest<AgainRelateCardResponse>(request);
            if (result == null)
            {
                // A null response gives null, so callers must check before reading CoveredCardNo.
                return null;
            }
            // Only the covered card number is taken from the response.
            return new AgainPresetResultModel
            {
                CoveredCardNo = result.CoveredCardNo
            };
        }

        /// <summary>
        /// 根据手机号获取会员信息
        /// </summary>
        /// <param name="mobile">手机号</param>
        /// <returns>会员信息</returns>
        public MobileUserModel GetMobileUser(string mobile)
        {
            // The lookup is scoped to the signed-in lease and cinema, with the mobile number as
            // the only search key.
            var request = new GetMobileUserRequest
            {
                LeaseCode = _userModel.LeaseCode,
                CinemaLinkId = _userModel.CinemaLinkId,
                Mobile = mobile
            };
            // A single member record is expected for the mobile number.
            var result = HttpHelper.SendRequest<GetMobileUserResponse>(request);
            if (result == null)
            {
                // Returns null when no member comes back, so callers must check before reading the
                // fields.
                return null;
            }
            // CertificateNo and Birthday are copied through as received.
            return new MobileUserModel
            {
                Mobile = result.Mobile,
                UserName = result.UserName,
                CertificateNo = result.CertificateNo,
                Birthday = result.Birthday
            };
        }

        /// <summary>
        /// 提交充值订单
        /// </summary>
        /// <param name="outId">自购买机订单id</param>
        /// <param name="order">充值订单信息</param>
        /// <param name="paymentWays">支付方式</param>
        /// <returns>充值结果</returns>
        public CardRechargeResultModel SubmitCardRechargeOrder(string outId, CardRechargeOrderModel order, IEnumerable<PaymentWayModel> paymentWays)
        {
            // Same amount scaling as SubmintCardSoldOrder: order, pay and card amounts are
            // multiplied by 100M and truncated to long, each payment amount to int. Here the
            // account and workstation go into fields named Operator and WorkStation, ActivityCodes
            // is passed as given, and paymentWays is enumerated once.
            var request = new SubmitCardRechargeOrderRequest
            {
                OutOrderId = outId,
                LeaseCode = _userModel.LeaseCode,
                CinemaLinkId = _userModel.CinemaLinkId,
                OrderAmount = (long)(order.OrderAmount * 100M),
                PayAmount = (long)(order.PayAmount * 100M),
                Operator = _userModel.Account,
                WorkStation = _workstationModel == null ? "" : _workstationModel.Id,
                CardNo = order.CardNo,
                CardAmount = (long)(order.CardAmount * 100M),
                Remark = order.Remark,
                ActivityCodes = order.ActivityCodes,
                PaymentList = new List<PaymentWay>(paymentWays.Select(t => new PaymentWay
                {
                    PayAmount = (int)(t.PayAmount * 100M),
                    PaymentMethodCode = t.PaymentMethodCode.ToString(),
                    PaymentMethodName = t.PaymentMethodName,
                    PayCode = t.PayCode,
                    PaymentConfigId = t.PaymentConfigId,
                    QrCode = t.QrCode
                }))
            };
            // Sends the recharge order and waits for the server's order result.
            var result = HttpHelper.SendRequest<SubmitCardRechargeOrderResponse>(request);
            if (result == null)
            {
                // A null response gives null rather than a result with an empty order id.
                return null;
            }
            // The returned CardAmount is converted back from hundredths, e.g. 10000 becomes
            // 100.00; OrderStatus uses the same blank-means-INIT and Enum.Parse rule as the card
            // sale order.
            return new CardRechargeResultModel
            {
                OrderId = result.OrderId,
                CardNo = result.CardNo,
                EffctiveDate = result.EffctiveDate,
                CardAmount = result.CardAmount / 100M,
                ChannelCode = result.ChannelCode,
                PayCode = result.PayCode,
                CinemaLinkId = result.CinemaLinkId,
                OrderStatus = string.IsNullOrWhiteSpace(result.OrderStatus) ? OrderStatus.INIT : (OrderStatus)Enum.Parse(typeof(OrderStatus), result.OrderStatus)
            };
        }

        /// <summary>
        /// 获取卡信息
        /// </summary>
        /// <param name="cardNo">卡号</param>
        /// <param name="chipNo">芯片号</param>
        /// <param name="meidaType">媒介类型</param>
        /// <param name="mobile">手机号</param>
        /// <param name="name">会员姓名</param>
        /// <param name="idNo">身份证号</param>
        /// <returns>卡信息</returns>
        public List<CardInfoModel> GetCards(string cardNo = null, string chipNo = null, string meidaType = null, string mobile = null, string name = null, string idNo = null)
        {
            // Every filter is optional and sent as null when omitted; the server decides how the
            // given filters combine.
            var request = new GetCardsRequest
            {
                LeaseCode = _userModel.LeaseCode,
                CinemaLinkId = _userModel.CinemaLinkId,
                CardNo = cardNo,
                ChipCode = chipNo,
                MediaType = meidaType,
                Mobile = mobile,
                UserName = name,
                IdNo = idNo
            };
            // Several cards may match, so a list is returned.
            var result = HttpHelper.SendRequest<List<GetCardsResponse>>(request);
            if (result == null)
            {
                // No response gives an empty list, never null.
                return new List<CardInfoModel>();
            }
            return result.Select(t =>
            {
                // Built separately for each card; null entries in the server's list are skipped,
                // so this list may be shorter than the one received.
                var optTypelist = new List<CardInfoModel.OptTypesModel>();
                if (t.OptTypesList.IsNotNullOrEmpty())
                {
                    foreach (var optType in t.OptTypesList)
                    {
                        if (optType != null)
                        {
                            optTypelist.Add(new CardInfoModel.OptTypesModel
                            {
                                OptType = optType.OptType,
                                Enable = optType.Enable,
                                Message = optType.Message
                            });
                        }
                    }
                }
                // MinRecharge is clamped before conversion: any negative value becomes 0, and 5000
                // becomes 50.00. A null operation-type list becomes empty, each promotion gets
                // PromoType 2, and balance, cost, change, membership and destroy fees are divided
                // by 100M.
                return new CardInfoModel
                {
                    AccountId = t.AccountId,
                    CardNo = t.CardNo,
                    CardPolicyID = t.CardRuleCode,
                    CardPolicy = t.CardName,
                    Balance = t.Amount / 100M,
                    CardType = t.CardType,
                    CardTypeName = t.CardTypeName,
                    ExpireDate = t.ExpireDate,
                    IDNo = t.IDNo,
                    MinRecharge = t.MinRecharge < 0 ? 0 : t.MinRecharge / 100M,
                    Mobile = t.Mobile,
                    Name = t.UserName,
                    CardCost = t.CardCost / 100M,
                    MemberPoints = t.MemberPoints,
                    Birthday = t.Birthday,
                    CanOperTypeList = t.CandOperTypeList ?? new List<string>(0),
                    CardStatus = t.CardStatus,
                    CardStatusName = t.CardStatusName,
                    CinemaLinkId = t.CinemaLinkId,
                    CinemaName = t.CinemaName,
                    RechargeExpireMonth = t.RechargeExpireMonth,
                    PhotoLink = t.PhotoLink,
                    FreezeReason = t.FreezeReason,
                    ChangeCost = t.ChangeCost / 100M,
                    UsefulBenTickets = t.UsefulBenTickets,
                    PromoInfos = t.Promos == null ? new List<PromoInfoModel>() : t.Promos.Select(p => new PromoInfoModel
                    {
                        PromoType = 2,
                        ActivityCode = p.ActivityCode,
                        ActivityName = p.ActivityName,
                        ActivityDesc = p.ActivityDesc
                    }).ToList(),
                    MembershipFee = t.MembershipFee / 100M,
                    OptTypeList = optTypelist,
                    DestroyFee = t.DestroyFee / 100M,
                    CashReplenish = t.CashReplenish,
                    MobileVerified = t.ValidateMobile
                };
            }).ToList();
        }
    }
}
