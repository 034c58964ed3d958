/*
 * Implements the member-card operations of the data service by building a request object for each
 * call, sending it through Helper.HttpHelper.SendRequest and mapping any response back onto
 * contract models. Most requests carry the lease code, cinema link id and operator account held in
 * _userModel, and order submissions also take the workstation id from _workstationModel when one
 * is set. Every password that is sent is DES-encrypted first with PASSWORD_PRIVATE_KEY over its
 * UTF-8 bytes. Money crosses the boundary as whole cents: outgoing decimals are multiplied by 100
 * and truncated, and incoming integers are divided by 100 as decimals. The paged queries return an
 * empty list rather than null, and fill their out page model only when paging data comes back.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using SolnoVo.Modules.DataService.Request.Member;

namespace SolnoVo.Modules.DataService
{
    /// <summary>
    /// 接口服務
    /// </summary>
    public partial class DataService: Contract.Interface.DataService.IDataService
    {
        /// <summary>
        /// 验证密码
        /// </summary>
        /// <param name="password">卡密码</param>
        /// <param name="cardNo">卡号</param>
        /// <param name="chipNo">芯片号</param>
        /// <param name="mediaType">媒介类型</param>
        /// <returns>验证结果</returns>
        public Contract.Models.Member.ValidateResultModel ValidatePassword(string password, string cardNo = null, string chipNo = null, string mediaType = null)
        {
            // The card can be named by card number, chip code or media type; all three are
            // optional and are copied into the request as given, including null. The password is
            // sent only in encrypted form, using the same key and UTF-8 encoding as every other
            // method here that sends a password, so all of them must change together.
            var req = new Request.Member.ValidatePasswordRequest
            {
                LeaseCode = _userModel.LeaseCode,
                CinemaLinkId = _userModel.CinemaLinkId,
                CardNo = cardNo,
                ChipCode = chipNo,
                MediaType = mediaType,
                Password = Helper.CryptographyHelper.DESEncryptor(PASSWORD_PRIVATE_KEY, password, System.Text.Encoding.UTF8),
                Operator = _userModel.Account
            };

            // A null response gives a null result, so callers have to read null as a failed
            // validation. A non-null response is reduced to its CardAccessToken alone; nothing
            // else in it is passed on.
            var res = Helper.HttpHelper.SendRequest<Response.Member.VaildatePasswordResponse>(req);
            if (res == null)
            {
                //验证失败
                return null;
            }

            //验证成功
            return new Contract.Models.Member.ValidateResultModel
            {
                Token = res.CardAccessToken
            };
        }

        /// <summary>
        /// 挂失卡
        /// </summary>
        /// <param name="freezeFlag">是否挂失</param>
        /// <param name="cardNo">卡号</param>
        /// <param name="chipNo">芯片号</param>
        /// <param name="mediaType">媒介类型</param>
        /// <param name="freezeReason">挂失原因</param>
        public void CardFreeze(bool freezeFlag, string cardNo = null,
            string chipNo = null, string mediaType = null, string freezeReason = null)
        {
            // One request type both sets and clears the freeze, depending on freezeFlag. The
            // reason goes into the FreezeReson field and may be null; no part of the request is
            // checked before it is sent.
            var req = new FreezeRequest
            {
                LeaseCode = _userModel.LeaseCode,
                CinemaLinkId = _userModel.CinemaLinkId,
                CardNo = cardNo,
                ChipCode = chipNo,
                MediaType = mediaType,
                FreezeFlag = freezeFlag,
                FreezeReson = freezeReason,
                Operator = _userModel.Account
            };
            // The response is typed but never read, and the method returns nothing, so nothing
            // from the reply reaches the caller.
            Helper.HttpHelper.SendRequest<Response.Member.FreezeResponse>(req);

        }

        /// <summary>
        /// 修改卡密码
        /// </summary>
        /// <param name="oldPassword">旧密码</param>
        /// <param name="newPassword">新密码</param>
        /// <param name="cardNo">卡号</param>
        /// <param name="chipNo">芯片号</param>
        /// <param name="mediaType">媒介类型</param>
        public void ModifyCardPossword(string newPassword, string oldPassword = null,
            string cardNo = null, string chipNo = null, string mediaType = null)
        {
            // Both the old and the new password are encrypted with the shared key and encoding.
            // oldPassword defaults to null and is passed to the encryptor as it stands.
            var req = new ModifyCardPasswordRequest
            {
                LeaseCode = _userModel.LeaseCode,
                CinemaLinkId = _userModel.CinemaLinkId,
                CardNo = cardNo,
                ChipCode = chipNo,
                MediaType = mediaType,
                OldPassword = Helper.CryptographyHelper.DESEncryptor(PASSWORD_PRIVATE_KEY, oldPassword, System.Text.Encoding.UTF8),
                NewPassword = Helper.CryptographyHelper.DESEncryptor(PASSWORD_PRIVATE_KEY, newPassword, System.Text.Encoding.UTF8),
                Operator = _userModel.Account
            };
            // The typed response is discarded, so the caller gets no data back from the service.
            Helper.HttpHelper.SendRequest<Response.Member.ModifyCardPasswordResponse>(req);
        }

        /// <summary>
        /// 卡电子化
        /// </summary>
        public void CardLoss(bool lossFlag, string cardNo = null,
            string chipNo = null, string mediaType = null)
        {
            // Built like the CardFreeze request, but with LossRequest, the lossFlag value as
            // given, and no reason field.
            var req = new Request.Member.LossRequest
            {
                LeaseCode = _userModel.LeaseCode,
                CinemaLinkId = _userModel.CinemaLinkId,
                CardNo = cardNo,
                ChipCode = chipNo,
                MediaType = mediaType,
                LossFlag = lossFlag,
                Operator = _userModel.Account
            };
            // As in the other void operations here, the response is not read.
            Helper.HttpHelper.SendRequest<Response.Member.LossResponse>(req);
        }

        /// <summary>
        /// 获取会员交易记录
        /// </summary>
        /// <param name="cardNo">卡号</param>
        /// <param name="pageNo">页号</param>
        /// <param name="pageSize">页大小</param>
        /// <param name="pageModel">页信息</param>
        /// <returns>交易记录</returns>
        public List<Contract.Models.Member.RechargeRecordModel> GetRechargeRecords(string cardNo,
            int pageNo, int pageSize, out Contract.Models.Basic.PageModel pageModel)
        {
            // pageNo and pageSize are forwarded unchanged, with no range check here, so the
            // service decides how pages are numbered and what happens to a zero or negative size.
            var req = new Request.Member.GetRechargesRequest
            {
                LeaseCode = _userModel.LeaseCode,
                CinemaLinkId = _userModel.CinemaLinkId,
                PageNo = pageNo,
                PageSize = pageSize,
                CardNo = cardNo
            };
            Response.PageInfo pageInfo;
            // This SendRequest overload also returns paging data through pageInfo, alongside the
            // list itself.
            var res = Helper.HttpHelper.SendRequest<List<Response.Member.GetRechargesResponse>>(req, out pageInfo);
            // The out parameter is assigned on both branches because C# requires an out parameter
            // to be set before the method returns. A missing pageInfo gives a null pageModel, even
            // when records did come back.
            if (pageInfo == null)
            {
                pageModel = null;
            }
            else
            {
                // The page fields are copied one to one, and Items is converted to the 64-bit
                // TotalCount. For example, CurPage 2, ItemsPerPage 20, TotalPage 5 and Items 93
                // give a model of page 2, size 20, 5 pages and 93 records.
                pageModel = new Contract.Models.Basic.PageModel
                {
                    CurrentPage = pageInfo.CurPage,
                    PageSize = pageInfo.ItemsPerPage,
                    TotalPage = pageInfo.TotalPage,
                    TotalCount = Convert.ToInt64(pageInfo.Items)
                };
            }

            // A null list becomes an empty one, so callers can iterate without a null check.
            // pageModel has already been set by then, whatever the list turned out to be.
            if (res == null)
            {
                return new List<Contract.Models.Member.RechargeRecordModel>();
            }
            // Amounts arrive in cents. Each one is cast to decimal before the division so the
            // fraction is kept: PayAmount 5050 gives 50.50, where integer division would give 50.
            // TradeTime is formatted down to the minute, so seconds are dropped.
            return res.Select(r => new Contract.Models.Member.RechargeRecordModel
            {
                TradeTime = r.TradeTime.ToString("yyyy-MM-dd HH:mm"),
                Cinema = r.CinemaName,
                RechargeAmount = (decimal)r.PayAmount / 100,
                AfterBalance = (decimal)r.CardAmount / 100,
                BeforeBalance = (decimal)r.BeforeBalance / 100,
                OrderId = r.OrderNo,
                PaymentWayName = r.PayMethodName,
                RefundFlag = r.Refund,
                RechargeExpireMonth = r.ChargeDays,
                ExpireDate = r.ExpireDate,
                PayCode = r.PayCode,
                ItemType = r.ItemType,
                ItemTypeName = r.ItemTypeName,
            })
            .ToList();
        }

        /// <summary>
        /// 获取会员积分记录
        /// </summary>
        /// <param name="cardNo">卡号</param>
        /// <param name="pageNo">页号</param>
        /// <param name="pageSize">页大小</param>
        /// <param name="pageModel">页信息</param>
        /// <returns>会员积分记录</returns>
        public List<Contract.Models.Member.MemberPointRecordModel> GetMemberPointRecords(string cardNo,
            int pageNo, int pageSize, out Contract.Models.Basic.PageModel pageModel)
        {
            // Unlike the other paged queries, this request carries no lease code or cinema link
            // id, and the card number goes into AccountId.
            var req = new Request.Member.QueryPointDetailRequest
            {
                AccountId = cardNo,
                PageNo = pageNo,
                PageSize = pageSize,
            };
            Response.PageInfo pageInfo;
            // Uses the same paging overload as GetRechargeRecords. The null checks that follow
            // give the same results: a null pageModel and an empty list.
            var res = Helper.HttpHelper.SendRequest<List<Response.Member.QueryPointDetailResponse>>(req, out pageInfo);
            if (pageInfo == null)
            {
                pageModel = null;
            }
            else
            {
                pageModel = new Contract.Models.Basic.PageModel
                {
                    CurrentPage = pageInfo.CurPage,
                    PageSize = pageInfo.ItemsPerPage,
                    TotalPage = pageInfo.TotalPage,
                    TotalCount = Convert.ToInt64(pageInfo.Items)
                };
            }

            // An empty list stands in for a missing response, so the caller never gets null back.
            if (res == null)
            {
                return new List<Contract.Models.Member.MemberPointRecordModel>();
            }
            // Amount is converted with Convert.ToDecimal but not divided by 100, so points keep
            // their own units, unlike the money fields elsewhere in this class. GmtCreate uses the
            // same minute-level format as the recharge records.
            return res.Select(r => new Contract.Models.Member.MemberPointRecordModel
            {
                ChannelCode = r.ChannelCode,
                ChannelName = r.ChannelName,
                OrderFromRemark = r.OutOrderFromRemark,
                CinemaName = r.CinemaName,
                GoodsName = r.OutDescription,
                MemberPoints = Convert.ToDecimal(r.Amount),
                OperationDate = r.GmtCreate.ToString("yyyy-MM-dd HH:mm"),
                OrderId = r.TradeOrderId
            }).ToList();
        }

        /// <summary>
        /// 提交换卡订单
        /// </summary>
        /// <param name="outId">单号</param>
        /// <param name="order">订单</param>
        /// <param name="member">会员信息</param>
        /// <param name="paymentWays">支付方式</param>
        /// <returns>售卡结果</returns>
        public Contract.Models.Member.CardChangeResultModel SubmitCardChangeOrder(string outId,
            Contract.Models.Member.CardChangeOrderModel order, Contract.Models.Member.MemberInfoModel member,
            List<Contract.Models.Pay.PaymentWayModel> paymentWays)
        {
            // outId is the caller's own order number, sent as OutOrderId. Each decimal amount
            // becomes cents by multiplying and then casting to long, which truncates: 19.999
            // becomes 1999.9 and then 1999. WorkStation is an empty string when no workstation is
            // set. order.Token goes both on the request and on each payment line. A null order,
            // member or paymentWays fails while this object is being built, before any request is
            // sent.
            var req = new SubmitCardChangeOrderRequest
            {
                OutOrderId = outId,
                LeaseCode = _userModel.LeaseCode,
                CinemaLinkId = _userModel.CinemaLinkId,
                OrderAmount = (long)(order.OrderAmount * 100),
                PayAmount = (long)(order.PayAmount * 100),
                Operator = _userModel.Account,
                WorkStation = _workstationModel == null ? "" : _workstationModel.Id,
                CardNo = order.CardNo,
                CardCost = (long)(order.CardCost * 100),
                CardAmount = (long)(order.CardAmount * 100),
                Remark = order.Remark,
                Password = Helper.CryptographyHelper.DESEncryptor(PASSWORD_PRIVATE_KEY, order.Password, System.Text.Encoding.UTF8),
                Token = order.Token,
                OldCardNo = order.OldCardNo,
                ChangeType = order.ChangeType,
                MemberCard = new SubmitCardChangeOrderRequest.MemberInfo
                {
                    IdCardType = member.IdCardType,
                    Mobile = member.Mobile,
                    Name = member.Name,
                    IdCardNo = member.IdCardNo,
                    Birthday = member.Birthday
                },
                PaymentList = new List<Common.PaymentWay>(
                    paymentWays.Select(t => new Common.PaymentWay
                    {
                        PayAmount = (long)(t.PayAmount * 100),
                        PaymentMethodCode = t.PaymentMethodCode.ToString(),
                        PaymentMethodName = t.PaymentMethodName,
                        PayCode = t.PayCode,
                        PaymentConfigId = t.PaymentConfigId,
                        Token = order.Token,
                        QrCode = t.QrCode
                    }))
            };

            // A null response gives a null result. Callers have to check for it before reading the
            // order id or status.
            var res = Helper.HttpHelper.SendRequest<Response.Member.SubmitCardChangeOrderResponse>(req);
            if (res == null)
            {
                return null;
            }
            // A blank status maps to INIT. Any other value goes through Enum.Parse, which matches
            // member names case-sensitively, also accepts numeric strings, and throws
            // ArgumentException for anything else, so a new status from the service needs a
            // matching enum member.
            return new Contract.Models.Member.CardChangeResultModel
            {
                ChannelCode = res.ChannelCode,
                CinemaLinkId = res.CinemaLinkId,
                OrderId = res.OrderId,
                OrderStatus = string.IsNullOrWhiteSpace(res.OrderStatus) ? Contract.Models.Pay.OrderStatus.INIT : (Contract.Models.Pay.OrderStatus)Enum.Parse(typeof(Contract.Models.Pay.OrderStatus), res.OrderStatus),//未确认(交易环境下线状态为：交易正常)
                PayCode = res.PayCode,
            };
        }

        /// <summary>
        /// 退卡
        /// </summary>
        /// <param name="order">退卡订单</param> 
        /// <param name="paymentWays">支付方式</param>
        public void RefundCard(Contract.Models.Member.RefundCardOrderModel order, IEnumerable<Contract.Models.Pay.PaymentWayModel> paymentWays)
        {

            // The refund amount, the card amount, the cost amount and DestroyFee are each
            // converted to cents by multiplying and truncating. paymentWays is an IEnumerable and
            // is enumerated once, by the Select inside the list constructor. Unlike the change
            // order, the payment lines carry no token and no QR code here.
            var req = new RefundCardOrderRequest
            {
                LeaseCode = _userModel.LeaseCode,
                CinemaLinkId = _userModel.CinemaLinkId,
                Operator = _userModel.Account,
                WorkStation = _workstationModel == null ? "" : _workstationModel.Id,
                CardNo = order.CardNo,
                RefundCardAmount = (long)(order.RefundCardAmount * 100),
                RefundCostAmount = (long)(order.RefundCostAmount * 100),
                RefundAmount = (long)(order.RefundAmount * 100),
                Reason = order.Reason,
                Token = order.Token,
                DestroyFee = (long)(order.DestroyFee * 100),
                PaymentList = new List<Common.PaymentWay>(
                    paymentWays.Select(t => new Common.PaymentWay
                    {
                        PayAmount = (int)(t.PayAmount * 100),
                        PaymentMethodCode = t.PaymentMethodCode.ToString(),
                        PaymentMethodName = t.PaymentMethodName,
                        PayCode = t.PayCode,
                        PaymentConfigId = t.PaymentConfigId
                    }))
            };

            // The response is discarded, so the method ends without handing anything back.
            Helper.HttpHelper.SendRequest<Response.RefundCardOrderResponse>(req);

        }

        /// <summary>
        /// 获取交易记录
        /// </summary>
        /// <param name="cardNo">卡号</param>
        /// <param name="pageNo">页号</param>
        /// <param name="pageSize">页大小</param>
        /// <param name="pageModel">页信息</param>
        /// <returns>交易记录</returns>
        public List<Contract.Models.Member.PayLogModel> GetPayLogs(string cardNo,
            int pageNo, int pageSize, out Contract.Models.Basic.PageModel pageModel)
        {
            // Built like GetRechargeRecords, with the same tenant fields, the same paging values
            // forwarded unchanged and the same card filter.
            var req = new Request.Member.GetPayLogsRequest
            {
                LeaseCode = _userModel.LeaseCode,
                CinemaLinkId = _userModel.CinemaLinkId,
                PageNo = pageNo,
                PageSize = pageSize,
                CardNo = cardNo

            };
            Response.PageInfo pageInfo;
            // Uses the same paging overload and the same null handling as the other paged queries.
            var res = Helper.HttpHelper.SendRequest<List<Response.Member.GetPayLogsResponse>>(req, out pageInfo);
            if (pageInfo == null)
            {
                pageModel = null;
            }
            else
            {
                pageModel = new Contract.Models.Basic.PageModel
                {
                    CurrentPage = pageInfo.CurPage,
                    PageSize = pageInfo.ItemsPerPage,
                    TotalPage = pageInfo.TotalPage,
                    TotalCount = Convert.ToInt64(pageInfo.Items)
                };
            }

            // An empty list stands in for a missing response.
            if (res == null)
            {
                return new List<Contract.Models.Member.PayLogModel>();
            }
            // TradeTime is copied as it comes, without the minute-level formatting used in
            // GetRechargeRecords. The three amounts are cast to decimal before dividing by 100, so
            // 1234 becomes 12.34.
            return res.Select(r => new Contract.Models.Member.PayLogModel
            {
                TradeTime = r.TradeTime,
                CinemaName = r.CinemaName,
                PayAmount = (decimal)r.PayAmount / 100,
                CardAmount = (decimal)r.CardAmount / 100,
                RefundAmount = (decimal)r.RefundAmount / 100,
            }).ToList();
        }

        /// <summary>
        /// 获取卡信息
        /// </summary>
        /// <param name="cardNo">卡号</param>
        /// <returns>卡信息</returns>
        public Contract.Models.Member.CardInfoModel GetCard(string cardNo)
        {
            // Looks the card up by card number only, together with the current lease code and
            // cinema link id.
            var req = new GetCardRequest
            {
                LeaseCode = _userModel.LeaseCode,
                CinemaLinkId = _userModel.CinemaLinkId,
                CardNo = cardNo
            };
            var res = Helper.HttpHelper.SendRequest<Response.Member.GetCardResponse>(req);
            // A null response gives a null CardInfoModel, which callers must handle as "card not
            // returned".
            if (res == null)
            {
                return null;
            }
            else
            {
                // The service's CardRuleCode becomes CardPolicyID and its CardName becomes
                // CardPolicy. The money fields are cast to decimal and divided by 100. DestroyFee
                // is divided by the decimal literal 100M, which forces decimal division, so 250
                // gives 2.5. A null CandOperTypeList is replaced with an empty list, so
                // CanOperTypeList is never null. MemberPoints is copied without scaling.
                return new Contract.Models.Member.CardInfoModel
                {
                    CardNo = res.CardNo,
                    CardPolicyID = res.CardRuleCode,
                    CardPolicy = res.CardName,
                    Balance = (decimal)res.Amount / 100,
                    CardType = res.CardType,
                    CardTypeName = res.CardTypeName,
                    ExpireDate = res.ExpireDate,
                    MinRecharge = (decimal)res.MinRecharge / 100,
                    IDNo = res.IDNo,
                    Mobile = res.Mobile,
                    Name = res.UserName,
                    CardCost = (decimal)res.CardCost / 100,
                    MemberPoints = res.MemberPoints,
                    Birthday = res.Birthday,
                    CanOperTypeList = res.CandOperTypeList ?? new List<string>(),
                    CardStatus = res.CardStatus,
                    CardStatusName = res.CardStatusName,
                    RechargeExpireMonth = res.RechargeExpireMonth,
                    PhotoLink = res.PhotoLink,
                    FreezeReason = res.FreezeReason,
                    UsefulBenTickets = res.UsefulBenTickets,
                    CashReplenish = res.CashReplenish,
                    DestroyFee = res.DestroyFee / 100M,
                    AccountId = res.AccountId
                };
            }
        }

        /// <summary>
        /// 发送验证码
        /// </summary>
        /// <param name="phone">手机号</param>
        public void SendCaptcha(string phone)
        {
            // Only the mobile number is sent, with no lease code, cinema link id or operator.
            var req = new SendVerificationCodeRequest
            {
                Mobile = phone
            };
            // The response is not read, and the method returns nothing to its caller.
            Helper.HttpHelper.SendRequest<Response.Member.SendVerificationCodeResponse>(req);
        }

        /// <summary>
        /// 验证验证码
        /// </summary>
        /// <param name="phone">手机</param>
        /// <param name="captcha">验证码</param>
        public void VerifyCaptcha(string phone, string captcha)
        {
            // Sends the phone and code as given. The method returns nothing, so no data from the
            // response reaches the caller.
            var req = new VerifyCaptchaRequest
            {
                Mobile = phone,
                Captcha = captcha
            };
            Helper.HttpHelper.SendRequest<Response.Member.VerifyCodeResponse>(req);
        }

        /// <summary>
        /// 发送更改密码验证码
        /// </summary>
        /// <param name="phone">手机</param>
        public void SendUpdatePassswordCaptcha(string phone)
        {
            // Uses a separate request type from SendCaptcha, although the only field set is again
            // the mobile number.
            var req = new SendUpdatePasswordVerificationCodeRequest
            {
                Mobile = phone
            };
            Helper.HttpHelper.SendRequest<Response.Member.SendUpdatePasswordVerificationCodeResponse>(req);
        }

        /// <summary>
        /// 重设密码
        /// </summary>
        /// <param name="phone">手机</param>
        /// <param name="captcha">验证码</param>
        /// <param name="cardNo">卡号</param>
        /// <param name="password">密码</param>
        public void ResetCardPassword(string phone, string captcha, string cardNo, string password)
        {
            // Combines the mobile number, the captcha and the card number with the new password,
            // which is encrypted like every other password here. No old password is part of this
            // request.
            var req = new ResetCasdPasswordRequest
            {
                LeaseCode = _userModel.LeaseCode,
                CinemaLinkId = _userModel.CinemaLinkId,
                Operator = _userModel.Account,
                Mobile = phone,
                Captcha = captcha,
                CardNo = cardNo,
                Password = Helper.CryptographyHelper.DESEncryptor(PASSWORD_PRIVATE_KEY, password, System.Text.Encoding.UTF8)
            };
            // The typed response is discarded, so the method gives its caller nothing back.
            Helper.HttpHelper.SendRequest<Response.Member.ResetCardPasswordResponse>(req);
        }

        /// <summary>
        /// 根据卡类型获取卡活动
        /// </summary>
        /// <param name="pageNo">页号</param>
        /// <param name="pageSize">页大小</param>
        /// <param name="pageModel">页信息</param>
        /// <returns>卡活动</returns>
        public List<Contract.Models.Member.MemberActivityModel> GetMemberActivities(int pageNo, int pageSize, out Contract.Models.Basic.PageModel pageModel)
        {
            // The request holds only the paging values and the tenant fields. No card or card-type
            // value is passed, so whatever filtering happens is done by the service.
            var req = new Request.Member.GetCardActivitiesRequest
            {
                PageNo = pageNo,
                PageSize = pageSize,
                LeaseCode = _userModel.LeaseCode,
                CinemaLinkId = _userModel.CinemaLinkId
            };
            Response.PageInfo pageInfo;
            // Uses the same paging overload as the other list queries. pageModel is null when
            // paging data is missing, and the list is empty when records are missing.
            var res = Helper.HttpHelper.SendRequest<List<Response.Member.GetCardActivitiesResponse>>(req, out pageInfo);
            if (pageInfo == null)
            {
                pageModel = null;
            }
            else
            {
                pageModel = new Contract.Models.Basic.PageModel
                {
                    CurrentPage = pageInfo.CurPage,
                    PageSize = pageInfo.ItemsPerPage,
                    TotalPage = pageInfo.TotalPage,
                    TotalCount = Convert.ToInt64(pageInfo.Items)
                };
            }

            if (res == null)
            {
                return new List<Contract.Models.Member.MemberActivityModel>();
            }
            // CardRuleName maps to CardPolicy and the service's Exhauted flag maps to
            // IsAlreadyFull. No other fields are carried over.
            return res.Select(r => new Contract.Models.Member.MemberActivityModel
            {
                CardPolicy = r.CardRuleName,
                ActivityName = r.ActivityName,
                ActivityDescription = r.ActivityDesc,
                IsAlreadyFull = r.Exhauted
            }).ToList();
        }


        /// <summary>
        /// 绑卡
        /// </summary>
        /// <param name="cardNo">卡号</param>
        /// <param name="captcha">验证码</param>
        /// <param name="mobile">手机</param>
        /// <param name="password">密码</param>
        /// <returns>卡id</returns>
        public string BindCard(string cardNo, string captcha, string mobile, string password)
        {
            // Sends the card number, captcha, mobile number and encrypted password together with
            // the tenant and operator fields.
            var req = new BindCardRequest
            {
                LeaseCode = _userModel.LeaseCode,
                CinemaLinkId = _userModel.CinemaLinkId,
                Operator = _userModel.Account,
                CardNo = cardNo,
                Captcha = captcha,
                Mobile = mobile,
                Password = Helper.CryptographyHelper.DESEncryptor(PASSWORD_PRIVATE_KEY, password, System.Text.Encoding.UTF8)
            };
            var res = Helper.HttpHelper.SendRequest<Response.Member.BindCardResponse>(req);
            // The result is the AccountId from the response, or null when the response itself is
            // null.
            return res == null ? null : res.AccountId;
        }

        /// <summary>
        /// 根据卡政策code获取售卡信息
        /// </summary>
        /// <param name="policyCode">policy code</param>
        /// <returns>开卡信息</returns>
        public Contract.Models.Member.OpenCardInfoModel GetOpenCardInfoByPolicyCode(long policyCode)
        {
            // The policy code is sent as the sale rule's RuleId.
            var req = new GetCardSaleRuleByRuleIdRequest
            {
                LeaseCode = _userModel.LeaseCode,
                CinemaLinkId = _userModel.CinemaLinkId,
                RuleId = policyCode
            };
            var res = Helper.HttpHelper.SendRequest<Response.Member.GetCardSaleRuleByRuleIdResponse>(req);
            // A null response gives a null model, before any mapping is tried.
            if (res == null)
            {
                return null;
            }
            // The money fields are cast to decimal and divided by 100: CardCost 2000 becomes
            // 20.00. FaceValue comes from the response's CardAmount, and ExpireDate from
            // ExprieDate.
            var model = new Contract.Models.Member.OpenCardInfoModel
            {
                CardPolicy = res.CardName,
                PolicyCode = res.RuleCode,
                CardCost = (decimal)res.CardCost / 100,
                CardRequire = res.CardReqire,
                CardType = res.CardType,
                ExpireDate = res.ExprieDate,
                MinRecharge = (decimal)res.MinRecharge / 100,
                FaceValue = (decimal)res.CardAmount / 100,
                CardTypeName = res.CardTypeName,
                RechargeExpireMonth = res.RechargeExpireMonth,
                MembershipFee = res.MembershipFee / 100
            };
            // Promo is set only when the response has one; otherwise the model keeps its own
            // default for that property. PromoType is set to 1 whenever a promo is copied.
            if (res.Promo != null)
            {
                model.Promo = new Contract.Models.Member.PromoInfoModel
                {
                    //卡活动
                    PromoType = 1,
                    ActivityCode = res.Promo.ActivityCode,
                    ActivityName = res.Promo.ActivityName,
                    ActivityDesc = res.Promo.ActivityDesc,
                };
            }
            return model;
        }

        /// <summary>
        /// Submits a new-card sale. The sale rule comes from order.PolicyCode, and the activity
        /// code, membership fee and member photo link are sent with the order. Amounts become cents
        /// by multiplying and truncating. Null order, member info or payment arguments fail while
        /// the request is being built. The result comes back as a CardSoldResultModel built from
        /// the reply.
        /// </summary>
        public Contract.Models.Member.CardSoldResultModel SubmitCardOrder(string outId, Contract.Models.Member.CardSoldOrderModel order, Contract.Models.Member.MemberInfoModel memberInfo,
            List<Contract.Models.Pay.PaymentWayModel> paymentWays)
        {
            // Unlike SubmitCardChangeOrder, there is no old card number, change type or token, and
            // the payment lines carry a QR code but no token.
            var req = new SubmitCardOrderRequest
            {
                OutOrderId = outId,
                LeaseCode = _userModel.LeaseCode,
                CinemaLinkId = _userModel.CinemaLinkId,
                OrderAmount = (long)(order.OrderAmount * 100),
                PayAmount = (long)(order.PayAmount * 100),
                Operator = _userModel.Account,
                WorkStation = _workstationModel == null ? "" : _workstationModel.Id,
                RuleId = order.PolicyCode,
                CardCost = (long)(order.CardCost * 100),
                CardAmount = (long)(order.CardAmount * 100),
                Remark = order.Remark,
                ActivityCode = order.ActivityCode,
                MembershipFee = (long)(order.MembershipFee * 100),
                Password = Helper.CryptographyHelper.DESEncryptor(PASSWORD_PRIVATE_KEY, order.Password, System.Text.Encoding.UTF8),
                MemberCard = new SubmitCardOrderRequest.MemberInfo
                {
                    IdCardType = memberInfo.IdCardType,
                    Mobile = memberInfo.Mobile,
                    Name = memberInfo.Name,
                    IdCardNo = memberInfo.IdCardNo,
                    Birthday = memberInfo.Birthday,
                    PhotoLink = memberInfo.PhotoLink
                },
                PaymentList = new List<Common.PaymentWay>(
                    paymentWays.Select(t => new Common.PaymentWay
                    {
                        PayAmount = (int)(t.PayAmount * 100),
                        PaymentMethodCode = t.PaymentMethodCode.ToString(),
                        PaymentMethodName = t.PaymentMethodName,
                        PayCode = t.PayCode,
                        PaymentConfigId = t.PaymentConfigId,
                        QrCode = t.QrCode
                    }))
            };
            // A null response gives a null result, before any field is read.
            var res = Helper.HttpHelper.SendRequest<Response.Member.SubmitCardOrderResponse>(req);
            if (res == null)
            {
                return null;
            }
            // The status is mapped as in SubmitCardChangeOrder: blank gives INIT, and anything
            // else must parse as an OrderStatus member name or number, or Enum.Parse throws.
            return new Contract.Models.Member.CardSoldResultModel
            {
                ChannelCode = res.ChannelCode,
                CinemaLinkId = res.CinemaLinkId,
                OrderId = res.OrderId,
                OrderStatus = string.IsNullOrWhiteSpace(res.OrderStatus) ? Contract.Models.Pay.OrderStatus.INIT : (Contract.Models.Pay.OrderStatus)Enum.Parse(typeof(Contract.Models.Pay.OrderStatus), res.OrderStatus),//未确认(交易环境下线状态为：交易正常)
                PayCode = res.PayCode,
            };
        }
    }
}
