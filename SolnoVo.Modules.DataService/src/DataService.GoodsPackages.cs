/*
 * Fetches the hot-sale goods list and a package's details from a remote service, reading each from
 * a cache first and storing a fresh result only when the request returns something. Both methods
 * build their request from the shared _userModel and the optional _workstationModel, so the user
 * fields must hold real values before calls go out. Package replies are mapped into nested group
 * and item models, with money fields divided by 100 and "Y" flags turned into booleans.
 */
using SolnoVo.Contract.Models.Priter;
using SolnoVo.Contract.Models.Good;
using SolnoVo.Contract.Models.Ticket;
using SolnoVo.Contract.Models.Pay;
using SolnoVo.Modules.DataService.Common;
using SolnoVo.Modules.DataService.Helper;
using SolnoVo.Modules.DataService.Request.Basic;
using SolnoVo.Modules.DataService.Request.More;
using SolnoVo.Modules.DataService.Request.Good;
using SolnoVo.Modules.DataService.Request.Pay;
using SolnoVo.Modules.DataService.Response.Pay;
using SolnoVo.Modules.DataService.Response.More;
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;

using System.Web.Hosting;
using System.Xml.Serialization;
using SolnoVo.Modules.DataService.Response.Basic;
using SolnoVo.Modules.DataService.Response.Good;
using SolnoVo.Modules.DataService.Response.Ticket;
using SolnoVo.Contract.Models.Basic;
using SolnoVo.Contract.Interface.DataService;
using SolnoVo.Contract.Models.More;
namespace SolnoVo.Modules.DataService
{
    ///<summary>
    ///数据服务.
    ///</summary>
    public partial class DataService : IDataService
    {
        /// <summary>
        /// 获取热销商品列表
        /// </summary>
        public List<GoodsInfoModel> GetHotSaleGoodsList()
        {
            // WorkStationId falls back to an empty string when no workstation model is set, rather
            // than dereferencing null.
            var request = new GetHotSaleGoodsListRequest()
            {
                LeaseCode = _userModel.LeaseCode,
                CinemaLinkId = _userModel.CinemaLinkId,
                WorkStationId = _workstationModel == null ? "" : _workstationModel.Id
            };
            // The key evaluates to "GoodRegion-CategoryId-0", so the hot-sale list shares the
            // cache slot of category 0.
            var key = "GoodRegion-CategoryId-" + 0;
            var goodsInfos = CacheHelper.Get<List<GoodsInfoModel>>(key);
            // On a miss the request is sent; if the reply is null nothing is cached and null is
            // returned, so the next call tries again.
            if (null == goodsInfos)
            {
                var response = HttpHelper.SendRequest<List<GetGoodsListResponse>>(request, 10, 1, true);
                if (null != response)
                {
                    goodsInfos = ResponseToGoodsInfoList(response);
                    // Each item is stamped with category "0" so the cached entries agree with the
                    // key they are stored under.
                    goodsInfos.ForEach(x => { x.CategoryId = "0"; });
                    CacheHelper.Set(key, goodsInfos, 60);
                }
            }
            return goodsInfos;
        }

        /// <summary>
        /// Returns the package for itemCode from the cache or the service, or null when neither
        /// yields one.
        /// </summary>
        public PackageInfoModel GetPackageInfo(string itemCode)
        {
            var request = new GetPackageInfoRequest()
            {
                LeaseCode = _userModel.LeaseCode,
                CinemaLinkId = _userModel.CinemaLinkId,
                WorkStationId = _workstationModel == null ? "" : _workstationModel.Id,
                ItemCode = itemCode
            };
            // There is one cache entry per item code; for example, itemCode "A1" is stored under
            // "GoodRegion-PackageInfo-A1".
            var key = "GoodRegion-PackageInfo-" + itemCode;
            var packageInfoModel = CacheHelper.Get<PackageInfoModel>(key);
            if (null == packageInfoModel)
            {
                var response = HttpHelper.SendRequest<GetPackageInfoResponse>(request, 10, 1, true);
                if (null != response)
                {
                    // Prices are divided by 100 into decimals, so a PackagePrice of 2550 becomes
                    // 25.50; any MemberFlag other than exactly "Y" gives false.
                    packageInfoModel = new PackageInfoModel
                    {
                        PackageCode = response.PackageCode,
                        PackageName = response.PackageName,
                        PackagePrice = response.PackagePrice / 100m,
                        MemberFlag = response.MemberFlag == "Y",
                        PackageGroupInfoList = new List<PackageInfoModel.PackageGroupInfo>()
                    };
                    // Null group or item lists in the reply leave empty lists rather than null, so
                    // callers can iterate without checks.
                    if (response.PackageGroupInfoList != null)
                        response.PackageGroupInfoList.ForEach(x =>
                        {
                            var packageGroupInfo = new PackageInfoModel.PackageGroupInfo
                            {
                                GroupId = x.GroupId,
                                GroupItemInfoList = new List<PackageInfoModel.PackageGroupInfo.GroupItemInfo>(),
                                GroupName = x.GroupName,
                                InitialPrice = x.InitialPrice / 100m,
                                RequiredFlag = x.RequiredFlag == "Y",
                                RequiredNum = x.RequiredNum,
                            };
                            if (x.GroupItemInfoList != null)
                                x.GroupItemInfoList.ForEach(y =>
                                {
                                    // A blank ItemType defaults to GoodsType.C; any other value
                                    // goes through Enum.Parse, which is case-sensitive and throws
                                    // on a name the enum lacks, aborting the whole mapping before
                                    // anything is cached.
                                    packageGroupInfo.GroupItemInfoList.Add(new PackageInfoModel.PackageGroupInfo.GroupItemInfo()
                                        {
                                            DefaultFlag = y.DefaultFlag == "Y",
                                            ExtraMoney = y.ExtraMoney / 100m,
                                            ItemCode = y.ItemCode,
                                            ItemName = y.ItemName,
                                            ItemQuantity = y.ItemQuantity,
                                            ItemType = string.IsNullOrWhiteSpace(y.ItemType) ? GoodsType.C : (GoodsType)Enum.Parse(typeof(GoodsType), y.ItemType),
                                            ItemMaterialQuantity = y.ItemMaterialQuantity,
                                            ItemSingleQuantity = y.ItemSingleQuantity
                                        });
                                });
                            packageInfoModel.PackageGroupInfoList.Add(packageGroupInfo);
                        });
                    CacheHelper.Set(key, packageInfoModel, 60);
                }
            }
            return packageInfoModel;
        }

        /// <summary>
        /// Starts as an empty model, so request building can read its fields without a null check
        /// before real values are assigned.
        /// </summary>
        private UserModel _userModel = new UserModel();
    }
}
