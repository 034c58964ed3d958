/*
 * Wraps the remote data service calls for member points, member lookup and concession goods. Each
 * public method copies the current user's cinema link id, lease code or account, and where needed
 * the workstation id, into a request object. It sends the request through HttpHelper.SendRequest
 * and maps the response into a Contract model. Money goes out multiplied by 100 and comes back
 * divided by 100. Goods settings, categories and per-category goods lists are read from
 * CacheHelper first and stored there after a successful fetch. Both goods-list lookups share
 * ResponseToGoodsInfoList.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Globalization;
using System.Linq;
using SolnoVo.Contract.Interface.DataService;
using SolnoVo.Contract.Models.Basic;
using SolnoVo.Contract.Models.Good;
using SolnoVo.Contract.Models.Member;
using SolnoVo.Contract.Models.Pay;
using SolnoVo.Modules.DataService.Common;
using SolnoVo.Modules.DataService.Helper;
using SolnoVo.Modules.DataService.Request;
using SolnoVo.Modules.DataService.Request.Good;
using SolnoVo.Modules.DataService.Request.Member;
using SolnoVo.Modules.DataService.Response;
using SolnoVo.Modules.DataService.Response.Good;
using SolnoVo.Modules.DataService.Response.Member;

namespace SolnoVo.Modules.DataService
{
    public partial class DataService : IDataService
    {
        /// <summary>
        /// 售卡积分赠送
        /// </summary>
        /// <param name="outTradeNo"></param>
        /// <param name="accountId"></param>
        /// <param name="amount"></param>
        public void PointPresented(string outTradeNo, string accountId, decimal amount)
        {
            // The cast to long drops any fraction rather than rounding, so an amount of 12.7 is
            // sent as 12.
            var pointPresentedRequest = new PointPresentedRequest
            {
                OutTradeNo = outTradeNo,
                AccountId = accountId,
                Amount = (long)amount,
                CinemaLinkId = _userModel.CinemaLinkId,
                OperUser = _userModel.Account
            };
            // The response is not read, so this method reports nothing back to its caller.
            HttpHelper.SendRequest<PointPresentedResponse>(pointPresentedRequest);
        }

        /// <summary>
        /// 获取会员信息
        /// </summary>
        /// <param name="accountId"></param>
        /// <param name="mobile"></param>
        /// <param name="idNo"></param>
        /// <returns></returns>
        public List<MemberAccountModel> GetMemberAccounts(string accountId = null, string mobile = null, string idNo = null)
        {
            // A null filter is passed as is, and the lease code always limits the search to the
            // current tenant.
            var queryMemberAccountRequest = new QueryMemberAccountRequest
            {
                LeaseCode = _userModel.LeaseCode,
                AccountId = accountId,
                IdCardNo = idNo,
                Mobile = mobile
            };

            var responses = HttpHelper.SendRequest<List<QueryMemberAccountResponse>>(queryMemberAccountRequest);

            // A null response yields an empty list, so callers can enumerate without a null check.
            if (responses == null)
            {
                return new List<MemberAccountModel>();
            }

            // Each response row maps to one model, renaming fields such as IdNo to IdCardNo,
            // PointAmount to MemberPoints and ExtStatus to Status.
            return responses.Select(t => new MemberAccountModel
            {
                AccountId = t.AccountId,
                Mobile = t.Mobile,
                IdCardNo = t.IdNo,
                MemberPoints = t.PointAmount,
                Birthday = t.Birthday,
                RegisterChannelName = t.RegisterCinema,
                RegisterChannelType = t.RegisterChannel,
                UserName = t.RealName,
                Status = t.ExtStatus
            }).ToList();
        }

        /// <summary>
        /// 获取商品影票组合
        /// </summary>
        /// <param name="scheduleId">场次Id</param>
        /// <param name="throughStatus">共通状态 true:表示是共通购票，false:表示是非共通企数购买</param>
        /// <returns></returns>
        public List<TicketGoodPackageModel> GetTicketGoodPackageList(string scheduleId, bool throughStatus)
        {
            // The flag is sent as the text "Y" or "N", not as a boolean.
            var ticketGoodPackageRequest = new TicketGoodPackageRequest
            {
                CinemaLinkId = _userModel.CinemaLinkId,
                LeaseCode = _userModel.LeaseCode,
                ScheduleId = scheduleId,
                WorkStationId = _workstationModel.Id,
                ThroughFlag = throughStatus ? "Y" : "N"
            };
            var responses = HttpHelper.SendRequest<List<TicketGoodPackageResponse>>(ticketGoodPackageRequest);


            // Stays null when the service returns nothing, so unlike GetMemberAccounts this method
            // can return null.
            List<TicketGoodPackageModel> packages = null;
            if (responses != null)
            {
                // A package without GoodsInfo keeps a null GoodsInfo. A blank ItemType defaults to
                // GoodsType.S, and any other text must match a GoodsType name or Enum.Parse
                // throws. Prices come back in hundredths and are divided by 100, so 1500 becomes
                // 15. Only the exact string "Y" sets a flag to true.
                packages = responses.Select(x => new TicketGoodPackageModel
                {
                    PromotionCode = x.PromotionCode,
                    PromotionTag = x.PromotionTag,
                    MinTicketCount = x.MinTicketCount,
                    GoodsCount = x.GoodsCount,
                    PromotionInfo = x.PromotionInfo,
                    GoodsInfo = null == x.GoodsInfo ? null : new GoodsInfoModel
                    {
                        CategoryId = x.GoodsInfo.CategoryId,
                        ItemCode = x.GoodsInfo.ItemCode,
                        ItemName = x.GoodsInfo.ItemName,
                        ItemQuantity = x.GoodsInfo.ItemQuantity,

                        ItemType = string.IsNullOrWhiteSpace(x.GoodsInfo.ItemType) ? GoodsType.S
                            : (GoodsType)Enum.Parse(typeof(GoodsType), x.GoodsInfo.ItemType),
                        TipsCount = x.GoodsInfo.TipsCount,
                        ItemPrice = x.GoodsInfo.ItemPrice / 100,
                        ItemSpec = x.GoodsInfo.ItemSpec,
                        SortNo = x.GoodsInfo.SortNo,
                        BarCode = x.GoodsInfo.BarCode,
                        FastCode = x.GoodsInfo.FastCode,
                        ItemPic = x.GoodsInfo.ItemPic,
                        RecommendFlag = x.GoodsInfo.RecommendFlag == "Y",
                        MemberFlag = x.GoodsInfo.MemberFlag == "Y",
                        IntegralFlag = x.GoodsInfo.IntegralFlag == "Y",

                        IntegralInfoList = x.GoodsInfo.IntegralInfoList != null
                                ? x.GoodsInfo.IntegralInfoList.Select(y => new GoodsInfoModel.IntegralInfo
                                {
                                    Integral = y.Integral,
                                    ExtraMoney = y.ExtraMoney / 100
                                }).ToList()
                                : null,
                    }
                }).ToList();
            }

            return packages;
        }

        /// <summary>
        /// 取得商品设置
        /// </summary>
        /// <returns></returns>
        public GoodsSettingInfoModel GetGoodsSettingInfo()
        {
            // The request's Api value doubles as the cache key, so the settings are fetched once
            // and then served from the cache.
            var getGoodsSettingInfoRequest = new GetGoodsSettingInfoRequest();
            getGoodsSettingInfoRequest.CinemaLinkId = _userModel.CinemaLinkId;
            var goodsSettingInfo = CacheHelper.Get<GoodsSettingInfoModel>(getGoodsSettingInfoRequest.Api);
            // Only a cache miss reaches the network. A null response is not cached, so the next
            // call tries the service again.
            if (goodsSettingInfo == null)
            {
                var result = HttpHelper.SendRequest<GetGoodsSettingInfoResponse>(getGoodsSettingInfoRequest);
                if (result != null)
                {
                    // Each Y/N setting becomes true only for the exact text "Y"; any other value,
                    // including null, gives false.
                    goodsSettingInfo = new GoodsSettingInfoModel
                    {
                        ZeroStockCanSale = result.ZeroStockCanSale == "Y",
                        ZeroStockCanSaleIfSingle = result.ZeroStockCanSaleIfSingle == "Y",
                        ZeroStockCanSaleIfMaterial = result.ZeroStockCanSaleIfMaterial == "Y"
                    };
                    CacheHelper.Set(getGoodsSettingInfoRequest.Api, goodsSettingInfo);
                }
            }
            // Returns null when both the cache and the service return nothing.
            return goodsSettingInfo;
        }

        /// <summary>
        /// 取得商品订单信息(自提码)
        /// </summary>
        /// <param name="pickupCode"></param>
        /// <returns></returns>
        public GoodOrderInfoModel GetGoodsOrderInfo(string pickupCode)
        {
            // Looks up a goods order by its pickup code on behalf of the current operator.
            var request = new GetGoodsOrderInfoRequest
            {
                CinemaLinkId = _userModel.CinemaLinkId,
                OperatorUserId = _userModel.Account,
                PickupCode = pickupCode
            };
            var item = HttpHelper.SendRequest<GetGoodsOrderInfoResponse>(request);
            // The mapping helper returns null for a null response, so callers must handle a
            // missing order.
            return ResponseToGoodOrderInfoModel(item);
        }

        /// <summary>
        /// 从DataService的响应信体转换为Contract的响应信体
        /// </summary>
        /// <param name="getGoodsOrderInfoResponse"></param>
        /// <returns></returns>
        private GoodOrderInfoModel ResponseToGoodOrderInfoModel(GetGoodsOrderInfoResponse getGoodsOrderInfoResponse)
        {
            // A null response produces a null model instead of an empty one.
            if (getGoodsOrderInfoResponse == null)
            {
                return null;
            }
            // A blank OrderStatus defaults to ORDER_SUCCESS and a blank OrderType defaults to
            // Sale. Other text must match an enum name exactly or Enum.Parse throws. PayAmount is
            // divided by 100 to turn hundredths into currency units.
            return new GoodOrderInfoModel
            {
                ChannelType = getGoodsOrderInfoResponse.ChannelType,
                Status = string.IsNullOrWhiteSpace(getGoodsOrderInfoResponse.OrderStatus)
                            ? OrderStatus.ORDER_SUCCESS
                            : (OrderStatus)Enum.Parse(typeof(OrderStatus), getGoodsOrderInfoResponse.OrderStatus),
                GmtPickup = getGoodsOrderInfoResponse.GmtPickup,
                PickupCode = getGoodsOrderInfoResponse.PickupCode,
                WorkstationName = getGoodsOrderInfoResponse.WorkstationName,
                PickupOperator = getGoodsOrderInfoResponse.PickupOperator,
                Seller = getGoodsOrderInfoResponse.Seller,
                OrderType = string.IsNullOrWhiteSpace(getGoodsOrderInfoResponse.OrderType)
                        ? SaleGoodMode.Sale
                        : (SaleGoodMode)Enum.Parse(typeof(SaleGoodMode), getGoodsOrderInfoResponse.OrderType),
                OrderId = getGoodsOrderInfoResponse.OrderId,
                PayAmount = getGoodsOrderInfoResponse.PayAmount / 100,
                GmtSell = getGoodsOrderInfoResponse.GmtSell,
                PaymentList = getGoodsOrderInfoResponse.PaymentList != null ? getGoodsOrderInfoResponse.PaymentList.Select(p => new PaymentWayModel
                {
                    PaymentMethodCode = p.PaymentMethodCode,
                    PaymentMethodName = p.PaymentMethodName,
                    PayAmount = p.PayAmount / 100,
                    PayCode = p.PayCode
                }).ToList() : new List<PaymentWayModel>
                {
                    new PaymentWayModel
                    {
                        // This default entry is used only when the response has no payment list.
                        PaymentMethodCode =PaymentWayCode.MemberPoints.ToString(),
                        PaymentMethodName ="假的支付方式",
                        PayAmount=666
                    }
                },
                GoodsList = getGoodsOrderInfoResponse.GoodsList != null ? getGoodsOrderInfoResponse.GoodsList.Select(g => new GoodOrderInfoModel.Good
                {
                    ThirdGoodsStatus = g.ThirdGoodsStatus,
                    ItemCode = g.ItemCode,
                    ItemName = g.ItemName,
                    CategoryId = g.CategoryId,
                    CategoryName = g.CategoryName,
                    GoodsStatus = (GoodsStatus)Enum.Parse(typeof(GoodsStatus), g.ItemStatus),
                    ItemPrice = g.ItemPrice / 100,
                    ItemType = (GoodsType)Enum.Parse(typeof(GoodsType), g.ItemTypeCode),
                    PayAmount = g.PayAmount / 100,
                    IsMemberCardDiscount = g.IsMemberCardDiscount,
                    PickupStatus = g.PickupStatus,
                    ItemCount = g.ItemCount,
                    Packages = g.PackageItems == null ? null : g.PackageItems.Select(p => new GoodOrderInfoModel.Good.Package
                    {
                        GroupId = p.GroupId,
                        GroupName = p.GroupName,
                        ItemType = (GoodsType)Enum.Parse(typeof(GoodsType), p.ItemType),
                        ItemCode = p.ItemCode,
                        ExtraMoney = p.ExtraMoney / 100,
                        Count = p.ItemCount,
                        ItemName = p.ItemName
                    }).ToList()
                }).ToList() : null,
            };
        }

        /// <summary>
        /// 自提商品
        /// </summary>
        /// <param name="outId"></param>
        /// <param name="orderId"></param>
        public void PickupGoods(string outId,string orderId)
        {
            // The workstation id falls back to an empty string when no workstation is set, so this
            // call works without one.
            var request = new PickupGoodsRequest
            {
                CinemaLinkId = _userModel.CinemaLinkId,
                OperatorUserId = _userModel.Account,
                OrderId = orderId,
                WorkstationId = _workstationModel == null ? "" : _workstationModel.Id,
                OutId = outId
            };
            // The response is ignored and the method returns nothing.
            HttpHelper.SendRequest<PickupGoodsResponse>(request);
        }

        /// <summary>
        /// Sends a refund for a goods order. The refund total and each payment line are converted
        /// to hundredths before sending.
        /// </summary>
        public void RefundGoods(string outId, string orderId, decimal amount, bool isReturnBack, List<PaymentWayModel> paymentWays)
        {
            // Workstation id and name both fall back to empty strings when no workstation is set.
            var request = new RefundGoodsRequest
            {
                CinemaLinkId = _userModel.CinemaLinkId,
                OperatorUserId = _userModel.Account,
                OrderId = orderId,
                WorkstationId = _workstationModel == null ? "" : _workstationModel.Id,
                WorkstationName = _workstationModel == null ? "" : _workstationModel.WorkstationName,
                Amount = int.Parse((amount * 100).ToString(), NumberStyles.Any),
                OutId = outId,
                IsReturnBack = isReturnBack,
                PaymentList = paymentWays == null ? null : paymentWays.Select(x => new PaymentWay
                {
                    PaymentMethodCode = x.PaymentMethodCode,
                    PaymentMethodName = x.PaymentMethodName,
                    PayAmount = int.Parse((x.PayAmount * 100).ToString(), NumberStyles.Any)
                }).ToList()
            };
            
            // No result is returned, so callers learn of the outcome only through whatever
            // SendRequest does.
            HttpHelper.SendRequest<RefundGoodsResponse>(request);
        }

        /// <summary>
        /// Returns one page of goods orders filtered by order number, workstation and a pay-amount
        /// range. The paging details are returned through pageModel.
        /// </summary>
        public List<GoodOrderInfoModel> GetGoodsOrderInfoList(string orderNo, decimal minPayAmount, decimal maxPayAmount, string workstationId, int pageNo, int pageSize, out PageModel pageModel)
        {
            // Bounds are converted to hundredths with an int cast that truncates, so 9.999 becomes
            // 999.
            var request = new GetGoodsOrderInfoListRequest
            {
                CinemaLinkId = _userModel.CinemaLinkId,
                MinPayAmount = (int)(minPayAmount * 100),
                MaxPayAmount = (int)(maxPayAmount * 100),
                OrderNo = orderNo,
                WorkstationId = workstationId,
                OperatorUserId = _userModel.Account,
                PageNo = pageNo,
                PageSize = pageSize
            };

            // This overload of SendRequest also returns the paging block from the response.
            PageInfo pageInfo;
            var goodOrderInfoList = HttpHelper.SendRequest<List<GetGoodsOrderInfoListResponse>>(request, out pageInfo);

            // An out parameter must be assigned on every path, so pageModel is set to null when
            // the service sends no paging information.
            if (pageInfo == null)
            {
                pageModel = null;
            }
            else
            {
                // Renames the service's paging fields: CurPage, ItemsPerPage, TotalPage and Items
                // become the model's current page, page size, total pages and total count.
                pageModel = new PageModel
                {
                    CurrentPage = pageInfo.CurPage,
                    PageSize = pageInfo.ItemsPerPage,
                    TotalPage = pageInfo.TotalPage,
                    TotalCount = pageInfo.Items
                };
            }
            // Only summary fields are filled, so payment and goods lists stay unset. OrderStatus
            // is assigned directly with no parsing.
            return null == goodOrderInfoList ? null : goodOrderInfoList.Select(x => new GoodOrderInfoModel
            {
                OrderId = x.OrderId,
                PayAmount = x.PayAmount / 100,
                WorkstationName = x.WorkstationName,
                Seller = x.Seller,
                GmtSell = x.GmtSell,
                Status = x.OrderStatus
            }).ToList();
        }
        /// <summary>
        /// 售货报表
        /// </summary>
        /// <param name="dateTime"></param>
        /// <param name="itemName"></param>
        /// <returns></returns>
        public GoodsReportModel GetGoodsReport(DateTime dateTime, string itemName)
        {
            // ItemCode is always sent as an empty string, so the report is filtered only by item
            // name.
            var request = new GetGoodsReportRequest
            {
                CinemaLinkId = _userModel.CinemaLinkId,
                OperatorUserId = _userModel.Account,
                ItemCode = "",
                ItemName = itemName
            };
            // Unlike the order amounts, the report amounts are copied through without dividing by
            // 100.
            var result = HttpHelper.SendRequest<GetGoodsReportResponse>(request);
            GoodsReportModel goodsReportModel = null;
            if (result != null)
            {
                goodsReportModel = new GoodsReportModel();
                goodsReportModel.RefundAmount = result.RefundAmount;
                goodsReportModel.RefundCount = result.RefundCount;
                goodsReportModel.SellAndTakeCount = result.SellAndTakeCount;
                // A missing statistics list stays null instead of becoming empty.
                goodsReportModel.GoodsStatisticList = result.GoodsStatisticList == null ? null : result.GoodsStatisticList.Select(x => new GoodsReportModel.GoodsStatistic
                {
                    ItemName = x.ItemName,
                    ItemCode = x.ItemCode,
                    SellAndTakeCount = x.SellAndTakeCount,
                    RefundCount = x.RefundCount,
                    PayAmount = x.PayAmount
                }).ToList();
            }
            // Returns null when the service returned nothing.
            return goodsReportModel;
        }

        /// <summary>
        /// 取得商品大类(自动缓存)
        /// </summary>
        /// <returns></returns>
        public List<GoodsCategaryModel> GetGoodsCategory()
        {
            // The workstation id falls back to an empty string when no workstation is set.
            var request = new GetGoodsCategoryRequest
            {
                LeaseCode = _userModel.LeaseCode,
                CinemaLinkId = _userModel.CinemaLinkId,
                WorkStationId = _workstationModel == null ? "" : _workstationModel.Id
            };
            // The key is "GoodRegion-" plus the request's Api value, so all callers share one
            // cached category list.
            var result = CacheHelper.Get<List<GoodsCategaryModel>>("GoodRegion-" + request.Api);//自动缓存
            if (result == null)
            {
                // Called only on a cache miss. A null response leaves the cache empty, so the next
                // call asks the service again.
                var getGoodsCategoryResponses = HttpHelper.SendRequest<List<GetGoodsCategoryResponse>>(request);
                if (getGoodsCategoryResponses != null)
                {
                    result = getGoodsCategoryResponses.Select(x => new GoodsCategaryModel
                    {
                        CategoryId = x.CategoryId,
                        CategoryName = x.CategoryName,
                        CategoryOrder = x.CategoryOrder
                    }).ToList();
                    // The same key is used here as in the lookup above, so later calls skip the
                    // network.
                    CacheHelper.Set("GoodRegion-" + request.Api, result);
                }
            }
            return result;
        }

        /// <summary>
        /// 取得商品信息
        /// </summary>
        /// <param name="categoryId"></param>
        /// <returns></returns>
        public List<GoodsInfoModel> GetGoodsList(string categoryId)
        {
            // The request is built even on a cache hit, but it is sent only when the cache is
            // empty.
            var request = new GetGoodsListRequest
            {
                LeaseCode = _userModel.LeaseCode,
                CinemaLinkId = _userModel.CinemaLinkId,
                WorkStationId = _workstationModel == null ? "" : _workstationModel.Id,
                CategoryId = categoryId
            };
            // Cached per category under "GoodRegion-CategoryId-" plus the category id, so each
            // category has its own entry.
            var goodsInfoModels = CacheHelper.Get<List<GoodsInfoModel>>("GoodRegion-CategoryId-" + categoryId);//自动缓存
            if (goodsInfoModels == null)
            {
                var getGoodsListResponses = HttpHelper.SendRequest<List<GetGoodsListResponse>>(request);
                if (getGoodsListResponses != null)
                {
                    // The mapping converts prices and item types the same way the name and code
                    // search does.
                    goodsInfoModels = ResponseToGoodsInfoList(getGoodsListResponses);
                    // Unlike the category and settings entries, this entry is stored with an extra
                    // argument of 60 passed to CacheHelper.Set.
                    CacheHelper.Set("GoodRegion-CategoryId-" + categoryId, goodsInfoModels, 60);
                }
            }
            return goodsInfoModels;
        }

        /// <summary>
        /// Shared by both GetGoodsList overloads. A null input gives null.
        /// </summary>
        private List<GoodsInfoModel> ResponseToGoodsInfoList(List<GetGoodsListResponse> getGoodsListResponses)
        {
            if (getGoodsListResponses == null)
            {
                return null;
            }
            // A blank ItemType defaults to GoodsType.S, and other text must be a GoodsType name or
            // Enum.Parse throws. Prices and the extra money for points are divided by 100. Only
            // "Y" sets a flag, and a missing IntegralInfoList stays null. Unlike the package
            // mapping, this one also copies the material and single stock quantities.
            return getGoodsListResponses.Select(x => new GoodsInfoModel
            {
                CategoryId = x.CategoryId,
                ItemCode = x.ItemCode,
                ItemName = x.ItemName,
                ItemQuantity = x.ItemQuantity,

                ItemType = string.IsNullOrWhiteSpace(x.ItemType) ? GoodsType.S
                            : (GoodsType)Enum.Parse(typeof(GoodsType), x.ItemType),
                TipsCount = x.TipsCount,
                ItemPrice = x.ItemPrice / 100,
                ItemSpec = x.ItemSpec,
                SortNo = x.SortNo,
                BarCode = x.BarCode,
                FastCode = x.FastCode,
                ItemPic = x.ItemPic,
                RecommendFlag = x.RecommendFlag == "Y",
                MemberFlag = x.MemberFlag == "Y",
                IntegralFlag = x.IntegralFlag == "Y",
                ItemMaterialQuantity = x.ItemMaterialQuantity,
                ItemSingleQuantity = x.ItemSingleQuantity,

                IntegralInfoList = x.IntegralInfoList != null
                        ? x.IntegralInfoList.Select(y => new GoodsInfoModel.IntegralInfo
                        {
                            Integral = y.Integral,
                            ExtraMoney = y.ExtraMoney / 100
                        }).ToList()
                        : null,

            }).ToList();
        }

        /// <summary>
        /// 取得商品信息
        /// </summary>
        /// <param name="itemName">影品名称</param>
        /// <param name="itemCode">影品编码</param>
        /// <param name="barCode">条码</param>
        /// <param name="fastCode">快捷码</param>
        /// <returns></returns>
        public List<GoodsInfoModel> GetGoodsList(string itemName, string itemCode, string barCode, string fastCode)
        {
            // Searches by name, code, barcode or quick code. Unlike the category overload, it
            // always calls the service and never uses the cache.
            var request = new GetGoodsInfoRequest
            {
                LeaseCode = _userModel.LeaseCode,
                CinemaLinkId = _userModel.CinemaLinkId,
                WorkStationId = _workstationModel == null ? "" : _workstationModel.Id,
                ItemName = itemName,
                ItemCode = itemCode,
                BarCode = barCode,
                FastCode = fastCode
            };
            var getGoodsListResponses = HttpHelper.SendRequest<List<GetGoodsListResponse>>(request);
            // A null response passes through the helper and returns null.
            return ResponseToGoodsInfoList(getGoodsListResponses);
        }
    }
}
