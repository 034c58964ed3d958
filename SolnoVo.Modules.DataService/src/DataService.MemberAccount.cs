/*
 * Maps member-account operations onto remote requests. Each method copies its arguments into a
 * request object, adding the lease code, cinema link id and operator account from the shared
 * _userModel, and the workstation id from _workstationModel where one is used. It sends the
 * request through HttpHelper.SendRequest and turns the response into a client model. Amounts go
 * out multiplied by 100 and cast to whole numbers, and come back divided by 100. Paged queries
 * also fill an out PageModel from the page info returned with the data, and several update calls
 * ignore the response altogether.
 */
namespace SolnoVo.Modules.DataService
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel.Composition;
    using System.Linq;
    using Helper;
    using SolnoVo.Contract.Interface.DataService;
    using SolnoVo.Contract.Models.Basic;
    using SolnoVo.Contract.Models.Good;
    using SolnoVo.Contract.Models.Member;
    using SolnoVo.Contract.Models.More;
    using SolnoVo.Contract.Models.Pay;
    using SolnoVo.Infrastructure.Extensions;
    using Request.More;
    using Response.More;

    public partial class DataService : IDataService
    {
        #region Member.

        /// <summary>
        /// 提交退款充值订单
        /// </summary>
        public RefundChargeResultModel SubmitRefundRechargeOrder(string outRefundId, RefundChargeOrderModel order)
        {
            // Amounts are sent as whole hundredths, so a RefundAmount of 25.5 becomes 2550. The
            // cast drops anything below one hundredth, so 25.555 gives 2555. WorkStation falls
            // back to an empty string when no workstation model is set, so this method can run
            // without one.
            var request = new Request.Member.RefundRechargeOrderRequest
            {
                OutRefundId = outRefundId,
                LeaseCode = this._userModel.LeaseCode,
                CinemaLinkId = this._userModel.CinemaLinkId,
                OrderId = order.OrderId,
                CardNo = order.CardNo,
                RefundAmount = (long)(order.RefundAmount * 100),
                Reason = order.Reason,
                Operator = this._userModel.Account,
                WorkStation = this._workstationModel == null ? "" : this._workstationModel.Id,
                IsReturnBack = order.IsReturnBack,
                Token = order.Token,
            };

            // PaymentList is set only when the order carries at least one payment way, and
            // otherwise keeps whatever the request type starts with. Each PayAmount is scaled to
            // long hundredths the same way as RefundAmount.
            if (order.PaymentWays.IsNotNullOrEmpty())
            {
                request.PaymentList = order.PaymentWays.Select(p => new Common.PaymentWay
                {
                    PaymentConfigId = p.PaymentConfigId,
                    PaymentMethodCode = p.PaymentMethodCode,
                    PaymentMethodName = p.PaymentMethodName,
                    PayAmount = (long)(p.PayAmount * 100),
                    PayCode = p.PayCode,
                }).ToList();
            }

            var response = HttpHelper.SendRequest<Response.Member.SubmitRefundRechargeOrderResponse>(request);

            // A null response is passed on as a null result, so callers must check it before
            // reading the order status or refund id.
            if (response == null)
            {
                return null;
            }

            // An empty or blank OrderStatus maps to OrderStatus.INIT. Any other text must match an
            // OrderStatus member name exactly, because Enum.Parse is case-sensitive here and
            // throws on an unknown name.
            return new RefundChargeResultModel
            {
                ChannelCode = response.ChannelCode,
                OrderId = response.OrderId,
                RefundId = response.RefundId,
                CinemaLinkId = response.CinemaLinkId,
                OrderStatus = string.IsNullOrWhiteSpace(response.OrderStatus) ? OrderStatus.INIT : (OrderStatus)Enum.Parse(typeof(OrderStatus), response.OrderStatus),
                PayCode = response.PayCode
            };
        }

        /// <summary>
        /// 上传会员照片
        /// </summary>
        public string UploadPhoto(string outId, string image)
        {
            // The image text goes into the PhtotBase64 field unchanged, and only the cinema link
            // id is added from the user model.
            var response = HttpHelper.SendRequest<Response.Member.UploadPhotoResponse>(new Request.Member.UploadPhotoRequest
            {
                OutId = outId,
                PhtotBase64 = image,
                CinemaLinkId = this._userModel.CinemaLinkId,
            });

            // With no response the method gives null; otherwise it returns the photoLink reported
            // back.
            if (response == null)
            {
                return null;
            }

            return response.photoLink;
        }

        /// <summary>
        /// 下载会员照片
        /// </summary>
        public string DownloadPhoto(string url)
        {
            // The downloaded bytes are returned as a Base64 string, the same text form UploadPhoto
            // sends.
            var imageBytes = HttpHelper.DownloalImage(url);

            // A null download yields null rather than an empty string.
            if (imageBytes == null)
            {
                return null;
            }

            return Convert.ToBase64String(imageBytes);
        }

        /// <summary>
        /// 强制重置密码
        /// </summary>
        public void ForceResetPassword(string cardNo, string mobile, string password)
        {
            // The new password is not sent as given. It is first passed through
            // CryptographyHelper.DESEncryptor with PASSWORD_PRIVATE_KEY and UTF-8 encoding, and
            // both card number and mobile are sent alongside it.
            var request = new Request.Member.ResetAnywayRequest
            {
                LeaseCode = this._userModel.LeaseCode,
                CinemaLinkId = this._userModel.CinemaLinkId,
                Operator = this._userModel.Account,
                CardNo = cardNo,
                Mobile = mobile,
                Password = CryptographyHelper.DESEncryptor(PASSWORD_PRIVATE_KEY, password, System.Text.Encoding.UTF8),
            };
            // The response is discarded, so the caller gets no outcome from the return value.
            HttpHelper.SendRequest<Response.Member.ResetAnywayResponse>(request);
        }

        /// <summary>
        /// 获取会员账户信息
        /// </summary>
        public MemberAccountModel GetAccountInfo(string cardNo)
        {
            // Only the cinema link id and the card number identify the account.
            var request = new Request.Member.GetAccountInfoRequest
            {
                CinemaLinkId = this._userModel.CinemaLinkId,
                CardNo = cardNo,
            };
            var response = HttpHelper.SendRequest<Response.Member.GetAccountInfoResponse>(request);
            // A null response gives null, and otherwise each field is copied one-to-one into
            // MemberAccountModel.
            if (response == null)
            {
                return null;
            }

            return new MemberAccountModel
            {
                CardNo = response.CardNo,
                EditMobile = response.EditMobile,
                Birthday = response.Birthday,
                IdCardNo = response.IdCardNo,
                Mobile = response.Mobile,
                UserName = response.UserName,
                RegisterChannelName = response.RegisterChannelName,
                RegisterChannelType = response.RegisterChannelType,
                RegisterDate = response.RegisterDate,
            };
        }

        /// <summary>
        /// 更新会员账户信息
        /// </summary>
        public void UpdateAccountInfo(string token, MemberAccountModel account)
        {
            // Only UserName, Birthday, IdCardNo and Mobile are sent for update. Other
            // MemberAccountModel fields, such as EditMobile or the registration data read by
            // GetAccountInfo, are not included.
            var accountInfo = new Request.Member.UpdateAccountInfoRequest.AccountNode
            {
                UserName = account.UserName,
                Birthday = account.Birthday,
                IdCardNo = account.IdCardNo,
                Mobile = account.Mobile,
            };

            // The caller's token travels in the AccessTokener field, and the card number from the
            // account model selects the card.
            var request = new Request.Member.UpdateAccountInfoRequest
            {
                CinemaLinkId = this._userModel.CinemaLinkId,
                CardNo = account.CardNo,
                AccountInfo = accountInfo,
                AccessTokener = token
            };
            // The response is discarded, so nothing tells the caller whether the update took
            // effect.
            HttpHelper.SendRequest<Response.Member.UpdateAccountInfoResponse>(request);
        }

        /// <summary>
        /// 提交入会费订单
        /// </summary>
        public MembershipFeeOrderResultModel SubmitMembershipFeeOrder(string outId, MembershipFeeOrderModel order, List<PaymentWayModel> paymentWays)
        {
            // Amounts are scaled to hundredths and cast to int here, so an OrderAmount of 30.00
            // becomes 3000. The workstation id comes from the order itself rather than from
            // _workstationModel.
            var request = new Request.Member.SubmitMembershipFeeOrderRequest
            {
                OutOrderId = outId,
                LeaseCode = this._userModel.LeaseCode,
                CinemaLinkId = this._userModel.CinemaLinkId,

                CardNo = order.CardNo,
                MembershipFee = (int)(order.MemebershipFee * 100),
                PayAmount = (int)(order.PayAmount * 100),
                OperatorUserId = this._userModel.Account,
                OrderAmount = (int)(order.OrderAmount * 100),
                Remark = order.Remark,
                WorkstationId = order.WorkstationId,
                Token = order.Token,
            };

            // Payment ways are passed as a separate list, not read from the order. Each PayAmount
            // is scaled to int hundredths, and the list is left unset when null or empty.
            if (paymentWays.IsNotNullOrEmpty())
            {
                request.PaymentList = paymentWays.Select(p => new Common.PaymentWay
                {
                    PaymentConfigId = p.PaymentConfigId,
                    PaymentMethodCode = p.PaymentMethodCode,
                    PaymentMethodName = p.PaymentMethodName,
                    PayAmount = (int)(p.PayAmount * 100),
                    PayCode = p.PayCode,
                }).ToList();
            }

            var response = HttpHelper.SendRequest<Response.Member.SubmitMembershipFeeOrderResponse>(request);

            if (response == null)
            {
                return null;
            }

            // OrderStatus follows the same rule as in SubmitRefundRechargeOrder, where blank gives
            // INIT and other text must name an enum member. EffectiveDate is copied as returned.
            return new MembershipFeeOrderResultModel
            {
                ChannelCode = response.ChannelCode,
                OrderId = response.OrderId,
                CinemaLinkId = response.CinemaLinkId,
                OrderStatus = string.IsNullOrWhiteSpace(response.OrderStatus) ? OrderStatus.INIT : (OrderStatus)Enum.Parse(typeof(OrderStatus), response.OrderStatus),
                PayCode = response.PayCode,
                EffectiveDate = response.EffectiveDate,
            };
        }

        /// <summary>
        /// 获取会员已绑定的卡列表
        /// </summary>
        public List<CardInfoModel> GetCardsByMobile(string mobile)
        {
            var request = new Request.Member.GetCardsByMobileRequest
            {
                CinemaLinkId = this._userModel.CinemaLinkId,
                Mobile = mobile,
            };
            // The reply is read as a list, with one entry for each card bound to the mobile
            // number.
            var response = HttpHelper.SendRequest<List<Response.Member.GetCardsByMobileResponse>>(request);

            // Unlike most methods here, a null response yields an empty list, so callers can
            // iterate without a null check.
            if (response == null)
            {
                return new List<CardInfoModel>();
            }

            // Balance converts hundredths back to units, so an Amount of 12345 gives 123.45.
            // CardName feeds CardPolicy, UserName feeds Name and ValidateMobile feeds
            // MobileVerified. A null CanOperTypeList becomes an empty list.
            return response.Select(t => new CardInfoModel
                                        {
                                            CardNo = t.CardNo,
                                            CardPolicy = t.CardName,
                                            Balance = t.Amount / 100.0m,       //账户余额
                                            CardType = t.CardType,
                                            CardTypeName = t.CardTypeName,
                                            ExpireDate = t.ExpireDate,
                                            IDNo = t.IDNo,
                                            Mobile = t.Mobile,
                                            Name = t.UserName,
                                            Birthday = t.Birthday,
                                            CanOperTypeList = t.CanOperTypeList == null ? new List<string>() : t.CanOperTypeList,
                                            CardStatus = t.CardStatus,
                                            CardStatusName = t.CardStatusName,
                                            PhotoLink = t.PhotoLink,
                                            FreezeReason = t.FreezeReason,
                                            UsefulBenTickets = t.UsefulBenTickets,
                                            MobileVerified = t.ValidateMobile
                                        })
                              .ToList();
        }

        /// <summary>
        /// 查询兑换商品列表
        /// </summary>
        /// <param name="merchandiseTargetTypes">商品种类，逗号分隔</param>
        /// <param name="pageModel">导出分页信息</param>
        /// <param name="pageNo">查询页码，Default:1</param>
        /// <param name="pageSize">每页商品数(默认20)</param>
        public List<PointGoodModel> GetPointGoodsList(string merchandiseTargetTypes, string code, string name, int? priceFrom, int? priceTo, out PageModel pageModel, int pageNo = 1, int pageSize = 20)
        {
            // Code, name and the price bounds are sent as given, including nulls. pageNo and
            // pageSize choose the page requested.
            var request = new Request.Member.GetMerchandiseListRequest()
            {
                CinemaLinkId = this._userModel.CinemaLinkId,
                PageNo = pageNo,
                PageSize = pageSize,
                Code = code,
                NameLike = name,
                PriceFrom = priceFrom,
                PriceTo = priceTo,
                MerchandiseTargetTypes = merchandiseTargetTypes
            };

            Response.PageInfo page;
            // The page info comes back through the out parameter alongside the list.
            var response = HttpHelper.SendRequest<List<Response.Member.GetMerchandListResponse>>(request, out page);
            // pageModel is assigned before the response check, so it is set on every path. It is
            // null only when no page info came back, even if the list itself is null.
            if (page == null)
            {
                pageModel = null;
            }
            else
            {
                // CurPage maps to CurrentPage, ItemsPerPage to PageSize, TotalPage to TotalPage
                // and Items to TotalCount.
                pageModel = new PageModel
                {
                    CurrentPage = page.CurPage,
                    PageSize = page.ItemsPerPage,
                    TotalPage = page.TotalPage,
                    TotalCount = page.Items
                };
            }

            if (response == null)
            {
                return null;
            }


            // Entries with no targets are dropped, so the returned list can be shorter than the
            // page size reported in pageModel.
            return response.Where(r => r.Targets.IsNotNullOrEmpty())
                           .Select(r =>
                           {
                               // When CountLimit is "N", StockQuantity is null. Otherwise it is
                               // total minus locked minus sold, so 100, 5 and 20 give 75.
                               // PricesNode is null rather than an empty list when no prices are
                               // present.
                               return new PointGoodModel
                               {
                                   GoodCode = r.Id,
                                   GoodName = r.Name,
                                   Description = r.Description,
                                   StockQuantity = !r.CountLimit.Equals("N") ? r.TotalCount - r.LockedCount - r.SoldCount : null,
                                   GoodsNode = r.Targets.Select(t => new PointGoodModel.GoodsInfo
                                   {
                                       Id = t.TargetId,
                                       Name = t.TargetName,
                                       Type = t.TargetType,
                                       MerchandiseType = t.MerchandiseType
                                   })
                                                         .ToList(),
                                   PricesNode = r.Prices.IsNotNullOrEmpty() ? r.Prices.Select(t => new PointGoodModel.PriceInfo(t.PriceType, t.PriceTypeName, t.Price))
                                                                                      .ToList()
                                                                            : null
                               };
                           })
                           .ToList();
        }

        /// <summary>
        /// 根据会员账户ID查询所持有的优惠券
        /// </summary>
        public List<CouponRecordModel> GetCouponListByAccountId(string accountId, out PageModel pageModel, int pageNo = 1, int pageSize = 20)
        {
            // Only the lease code, account id and paging are sent. No cinema link id goes with
            // this request, unlike most others here.
            var request = new Request.Member.QueryCouponListByAccountIdRequest
            {
                LeaseCode = this._userModel.LeaseCode,
                AccoutId = accountId,
                PageNo = pageNo,
                PageSize = pageSize
            };

            Response.PageInfo page;
            var response = HttpHelper.SendRequest<List<Response.Member.QueryCouponListByAccountIdResponse>>(request, out page);

            // As in GetPointGoodsList, pageModel is set before the response check, so it is always
            // assigned.
            if (page == null)
            {
                pageModel = null;
            }
            else
            {
                pageModel = new PageModel
                {
                    CurrentPage = page.CurPage,
                    PageSize = page.ItemsPerPage,
                    TotalCount = page.Items,
                    TotalPage = page.TotalPage
                };
            }

            if (response == null)
            {
                return null;
            }



            // Start and end times become year-month-day text, which drops the time of day.
            return response.Select(r => new CouponRecordModel
            {
                TemplateName = r.TemplateName,
                TemplateTypeName = r.TemplateTypeName,
                ProductTypeName = r.ProductTypeName,
                StartTime = r.StartTime.ToString("yyyy-MM-dd"),
                EndTime = r.EndTime.ToString("yyyy-MM-dd"),
                StateName = r.StateName
            })
                           .ToList();
        }

        /// <summary>
        /// 查询兑现记录
        /// </summary>
        public List<PointRedeemRecordModel> GetPointRedeemRecords(string accountId, out PageModel pageModel, int pageNo = 1, int pageSize = 20)
        {
            // This request carries only the account id and paging, with no lease code or cinema
            // link id.
            var request = new Request.Member.GetMerchandiseOrderLIstRequest
            {
                AccountId = accountId,
                PageNo = pageNo,
                PageSize = pageSize
            };

            Response.PageInfo page;
            var response = HttpHelper.SendRequest<List<Response.Member.GetMerchandiseOrderListResponse>>(request, out page);
            // pageModel is filled from the returned page info, or set to null, whatever happens to
            // the list.
            if (page == null)
            {
                pageModel = null;
            }
            else
            {
                pageModel = new PageModel
                {
                    CurrentPage = page.CurPage,
                    PageSize = page.ItemsPerPage,
                    TotalCount = page.Items,
                    TotalPage = page.TotalPage
                };
            }

            if (response == null)
            {
                return null;
            }

            // Orders without prices, or without a price of type POINT, are skipped. RedeemPoints
            // takes the first POINT price, so an order with a POINT entry of 500 plus another
            // price type reports 500. The list may therefore hold fewer items than the page info
            // counts.
            return response.Where(r => r.Prices.IsNotNullOrEmpty()
                                       && r.Prices.Any(x => x.PriceType == "POINT"))
                           .Select(r => new PointRedeemRecordModel
                           {
                               OrderId = r.OrderId,
                               GoodsName = r.MerchandiseName,
                               RedeemTime = r.CreateTime,
                               CinemaName = r.CinemaName,
                               RedeemPoints = r.Prices.First(x => x.PriceType == "POINT").Price
                           })
                           .ToList();

        }

        /// <summary>
        /// 查询会员升级通知，主要判断有无自动升降级推送过来的消息，有，需要提醒操作员，帮助会员重置等级
        /// </summary>
        public CardRuleUpgradeNoticeModel GetCardRuleUpgradeNotice(string cardNo)
        {
            var request = new Request.Member.CardRuleUpgradeNoticeRequest
            {
                LeaseCode = this._userModel.LeaseCode,
                CardNo = cardNo
            };

            // The response may be null; the method still returns a model in that case.
            var response = HttpHelper.SendRequest<Response.Member.CardRuleUpgradeNoticeResponse>(request);

            // A model carrying the card number is always returned. When no response arrives, the
            // notice fields keep their defaults, so callers never get null here.
            var data = new CardRuleUpgradeNoticeModel
            {
                CardNo = cardNo
            };

            if (response != null)
            {
                // Each notice field is copied straight from the response, including ShowNoticePOS
                // and the old and new rule identifiers.
                data.ShowNoticePOS = response.ShowNoticePOS;
                data.UpgradeChangeCard = response.UpgradeChangeCard;
                data.UpgradeRuleName = response.UpgradeRuleName;
                data.GradeRuleId = response.GradeRuleId;
                data.RuleId = response.RuleId;
                data.RuleName = response.RuleName;
                data.GradeType = response.GradeType;
            }

            return data;
        }

        /// <summary>
        /// 提交换卡金转账金卡的订单
        /// </summary>
        public TransferCardResultModel SubmitTransferCardOrder(string outId, TransferCardOrderModel order, List<PaymentWayModel> paymentWays)
        {
            // _workstationModel is read directly here, so it must be set before calling, unlike
            // SubmitRefundRechargeOrder, which falls back to an empty string. The old card amount,
            // new card amount, order amount and pay amount are all sent as int hundredths.
            var request = new Request.Member.SubmitTransferCardOrderRequest
            {
                LeaseCode = this._userModel.LeaseCode,
                CinemaLinkId = this._userModel.CinemaLinkId,

                OutOrderId = outId,
                WorkstationId = this._workstationModel.Id,
                OperatorUserId = this._userModel.Account,
                OldCardNo = order.OldCardNo,
                OldCardAmount = (int)(order.OldCardAmount * 100),
                OldCardToken = order.OldCardToken,
                OrderAmount = (int)(order.OrderAmount * 100),
                NewCardAmount = (int)(order.NewCardAmount * 100),
                NewCardNo = order.NewCardNo,
                NewCardToken = order.NewCardToken,
                PayAmount = (int)(order.PayAmount * 100),
                Remark = order.Remark
            };

            // Payment ways are scaled and attached only when present, as in
            // SubmitMembershipFeeOrder.
            if (paymentWays.IsNotNullOrEmpty())
            {
                request.PaymentList = paymentWays.Select(p => new Common.PaymentWay
                {
                    PaymentConfigId = p.PaymentConfigId,
                    PaymentMethodCode = p.PaymentMethodCode,
                    PaymentMethodName = p.PaymentMethodName,
                    PayAmount = (int)(p.PayAmount * 100),
                    PayCode = p.PayCode
                }).ToList();
            }

            var response = HttpHelper.SendRequest<Response.Member.SubmitTransferCardOrderResponse>(request);

            if (response == null)
            {
                return null;
            }

            // CardNo comes from the order's NewCardNo, not from the response. Balance converts the
            // returned Amount from hundredths, so 8800 gives 88.00.
            return new TransferCardResultModel
            {
                CardNo = order.NewCardNo,
                OrderId = response.OrderId,
                OrderStatus = string.IsNullOrWhiteSpace(response.OrderStatus) ? OrderStatus.INIT : (OrderStatus)Enum.Parse(typeof(OrderStatus), response.OrderStatus),
                Balance = response.Amount / 100.0m
            };
        }

        /// <summary>
        /// 修改会员卡的积分规则
        /// </summary>
        public void ModifyCardRule(string cardNo, string oldRuleCode, string newRuleCode)
        {
            // Both the old and the new rule codes are sent, along with the operator account taken
            // from the user model.
            var request = new Request.Member.ModifyCardRuleRequest
            {
                LeaseCode = this._userModel.LeaseCode,
                CinemaLinkId = this._userModel.CinemaLinkId,
                Operator = this._userModel.Account,
                CardNo = cardNo,
                OldRuleCode = oldRuleCode,
                NewRuleCode = newRuleCode
            };

            // The response is discarded, and the method returns nothing.
            HttpHelper.SendRequest<Response.Member.ModifyCardRuleResponse>(request);
        }

        /// <summary>
        /// 修改会员卡的手机号码
        /// </summary>
        public string ModifyMobile(string accountId, string oldMobile, string newMobile, bool verification)
        {
            // CategoryCode is the lease code upper-cased, so LeaseCode must not be null when this
            // runs. Verification is passed through unchanged.
            var request = new Request.Member.ModifyMobileRequest
            {
                AccountId = accountId,
                CategoryCode = this._userModel.LeaseCode.ToUpper(),
                NewMobile = newMobile,
                OldMobile = oldMobile,
                OperUser = this._userModel.Account,
                Verification = verification
            };

            // The response list is not read.
            HttpHelper.SendRequest<List<Response.Member.ModifyMobileResponse>>(request);

            // An empty string is returned in every case, whatever the reply held.
            return "";
        }

        #endregion
    }
}
