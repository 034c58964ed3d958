/*
 * Wraps the remote data API and a local cache for the logged-in user, whose cinema, lease and
 * account values, held in _userModel, go into each request. Most getters build a request object,
 * look in CacheHelper under a key built from the request's Api, and only on a miss call
 * HttpHelper.SendRequest and map the response into contract models. The clear methods remove cache
 * entries by exact key or by pattern, and ClearMainCache combines them, including the keys
 * prefixed with the cinema link id that ClearSeatSectionsCache and ClearSchedulesCache target one
 * at a time. UpdateItemCount adjusts cached goods stock after a sale, and GetAliMeUrl builds a
 * time-stamped, signed link from the account.
 */
using SolnoVo.Contract.Interface.DataService;
using SolnoVo.Contract.Models.Basic;
using SolnoVo.Contract.Models.Good;
using SolnoVo.Contract.Models.Frame;
using SolnoVo.Contract.Models.Priter;
using SolnoVo.Contract.Models.Ticket;
using SolnoVo.Contract.Models.More;
using SolnoVo.Modules.DataService.Helper;
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel.Composition;
using SolnoVo.Modules.DataService.Parameter;
using SolnoVo.Modules.DataService.Request.Basic;
using SolnoVo.Modules.DataService.Response.Basic;
using SolnoVo.Modules.DataService.Request.Ticket;
using SolnoVo.Modules.DataService.Response;
using SolnoVo.Modules.DataService.Response.More;
using SolnoVo.Modules.DataService.Response.Ticket;
using SolnoVo.Modules.DataService.Request.More;

namespace SolnoVo.Modules.DataService
{
    public partial class DataService : IDataService
    {
        #region 缓存
        /// <summary>
        /// 清理基础缓存
        /// </summary>
        public void ClearMainCache()
        {
            // The cinema link id plus "-" is the prefix shared by the per-hall seat-section keys
            // and the per-day schedule keys, so this one pattern clear covers both kinds of entry.
            CacheHelper.ClearLike(_userModel.CinemaLinkId + "-");
            // Schedule info and area-seat entries are keyed by their API names, so each is cleared
            // by its own pattern rather than by the cinema prefix.
            CacheHelper.ClearLike(ApiName.YKSE_SOLNOVO_SCHEDULE_GETSCHEDULEINFO);
            CacheHelper.ClearLike(ApiName.YKSE_SOLNOVO_SCHEDULE_GETSCHEDULEAREASEATS);
            ClearGoodCache();
            ClearTicketLayoutCache();
        }

        /// <summary>
        /// 清理影厅播放的座位图缓存
        /// </summary>
        /// <param name="hallCode">影厅编码</param>
        public void ClearSeatSectionsCache(string hallCode)
        {
            // Builds the same key shape as the prefix cleared in ClearMainCache, for example
            // "C1-H3" for cinema link id "C1" and hall code "H3", and removes only that one entry.
            CacheHelper.Clear(_userModel.CinemaLinkId + "-" + hallCode);
        }

        /// <summary>
        /// 清理场次缓存
        /// </summary>
        /// <param name="showDate">营业日期</param>
        public void ClearSchedulesCache(DateTime showDate)
        {
            // The business date is written as yyyy-MM-dd after the cinema prefix, so only the
            // schedules of that one day are dropped. The key must match the format used when the
            // entry was stored, or nothing is cleared.
            CacheHelper.Clear(_userModel.CinemaLinkId + "-" + showDate.ToString("yyyy-MM-dd"));
        }

        /// <summary>
        /// 清理商品缓存
        /// </summary>
        public void ClearGoodCache()
        {
            // Every goods-related entry starts with "GoodRegion-", covering both the per-category
            // lists and the package info entries that UpdateItemCount touches.
            CacheHelper.ClearLike("GoodRegion-");
        }

        /// <summary>
        /// 更新商品缓存中的商品库存
        /// </summary>
        /// <param name="submitGoodsOrderModel"></param>
        public void UpdateItemCount(SubmitGoodsOrderModel submitGoodsOrderModel)
        {
            // Each ordered line is handled on its own, so a category that holds several ordered
            // items is looked up once per item.
            submitGoodsOrderModel.GoodsList.ForEach((x) =>
            {
                // Goods are cached per category under "GoodRegion-CategoryId-" plus the category
                // id. A category that is not cached is skipped and no request is sent.
                var goods = CacheHelper.Get<List<GoodsInfoModel>>("GoodRegion-CategoryId-" + x.CategoryId);
                if (goods != null)
                {
                    var goodsInfoModel = goods.FirstOrDefault(y => y.ItemCode == x.ItemCode);
                    if (goodsInfoModel != null)
                    {
                        // The stock on the list returned from the cache is reduced in place by the
                        // ordered count, for example ItemQuantity 10 with Count 3 becomes 7. No
                        // cache Set follows this change.
                        goodsInfoModel.ItemQuantity -= x.Count;
                        // The single and material quantities are nullable and are only reduced
                        // when they already have a value, so a null quantity stays null.
                        if (goodsInfoModel.ItemSingleQuantity != null)
                        {
                            goodsInfoModel.ItemSingleQuantity -= x.Count;
                        }
                        if (goodsInfoModel.ItemMaterialQuantity != null)
                        {
                            goodsInfoModel.ItemMaterialQuantity -= x.Count;
                        }
                    }
                }
                // This runs whether or not the category list was cached. Package items of type P
                // have their package info entry removed instead of being adjusted.
                if (x.ItemType == GoodsType.P)
                {
                    CacheHelper.Clear("GoodRegion-PackageInfo-" + x.ItemCode);
                }
            });
        }

        /// <summary>
        /// 清理电影票票样缓存
        /// </summary>
        public void ClearTicketLayoutCache()
        {
            // Ticket layouts are cached under their API name plus the printer type, so a pattern
            // on the API name clears the layouts of every printer type.
            CacheHelper.ClearLike(ApiName.YKSE_SOLNOVO_BASEDATA_GETAVALIABLETICKETLAYOUT);
        }
        #endregion

        #region 阿里妙算
        /// <summary>
        /// 获取跳转链接
        /// </summary>
        /// <returns></returns>
        public string GetAliMeUrl()
        {
            // Gets the Unix epoch converted to local time, so subtracting it from local
            // DateTime.Now gives the elapsed seconds since the epoch.
            DateTime epochStart = TimeZone.CurrentTimeZone.ToLocalTime(new System.DateTime(1970, 1, 1, 0, 0, 0, 0));
            // Ticks are 100 ns units, so dividing by 10,000,000 gives whole seconds. These are
            // written as at least eight lowercase hex digits, for example 1,700,000,000 seconds
            // becomes "6553f100".
            var currentTimeStamp = ((DateTime.Now.Ticks - epochStart.Ticks) / 10000000).ToString("x8").ToLower();
            // The account is placed after a fixed prefix to form the user id that is both signed
            // and sent in the query.
            var userForeignId = string.Format("GALLATRO-{0}", _userModel.Account);
            var url = "http://portal.service.example/page.html";
            var accessSecret = "YOUR_ACCESS_SECRET";
            var accessKey = "YOUR_ACCESS_KEY";
            // The string to sign joins the secret, the hex timestamp and the user id with "&". The
            // order must match what the receiving side recomputes.
            var stringsToSign = string.Format("{0}&{1}&{2}", accessSecret, currentTimeStamp, userForeignId);
            // The MD5 of the joined string is sent in the accessSecret query parameter, while the
            // secret itself only goes into the signature. The t parameter carries the same
            // timestamp that was signed.
            var signature = CryptographyHelper.MD5(stringsToSign);

            return string.Format("{0}?userForeignId={1}&accessKey={2}&accessSecret={3}&t={4}", url, userForeignId, accessKey, signature, currentTimeStamp);
        }
        #endregion

        #region 基础
        /// <summary>
        /// 获取挂账列表
        /// </summary>
        /// <returns></returns>
        public List<KeyValueModel> GetArrearsList()
        {
            // The arrears list is requested for the user's lease code with DebtPayFlag "Y".
            GetArrearsListRequest request = new GetArrearsListRequest();
            request.LeaseCode = _userModel.LeaseCode;
            request.DebtPayFlag = "Y";
            // The cache is read under the request's Api alone. On a miss the response entries are
            // mapped to Code/Name key-value pairs. A null response leaves the result null.
            var arrearsList = CacheHelper.Get<List<KeyValueModel>>(request.Api);
            if (arrearsList == null)
            {
                var arrearsListResponse = HttpHelper.SendRequest<List<GetArrearsListResponse>>(request);
                if (arrearsListResponse != null)
                {
                    arrearsList = arrearsListResponse.Select(x =>
                    {
                        return new KeyValueModel()
                        {
                            Key = x.Code,
                            Value = x.Name
                        };
                    }).ToList();
                }
            }
            return arrearsList;
        }

        /// <summary>
        /// 获取打印模板设置
        /// </summary>
        /// <returns></returns>
        public PrintSetModel GetPrintSetModel(PrintBillType printBillType)
        {
            // All print settings for the cinema come back in one list, which is cached under the
            // request's Api and then searched per bill type.
            QueryPrintSetRequest request = new QueryPrintSetRequest();
            request.CinemaLinkId = _userModel.CinemaLinkId;
            var queryPrintSetResponse = CacheHelper.Get<List<QueryPrintSetResponse>>(request.Api);
            if (queryPrintSetResponse == null)
            {
                queryPrintSetResponse = HttpHelper.SendRequest<List<QueryPrintSetResponse>>(request);
                // The fetched list is stored even when SendRequest returned null.
                CacheHelper.Set(request.Api, queryPrintSetResponse);
            }

            QueryPrintSetResponse response = null;
            if (queryPrintSetResponse != null)
            {
                // Each bill type maps to one BizPrintType under the "PosPrintSetting" group, and
                // the first matching entry wins. Any bill type not listed in this switch leaves
                // response null.
                switch (printBillType)
                {
                    case PrintBillType.Ticket:
                        response = queryPrintSetResponse.FirstOrDefault(x =>
                        {
                            return x.BizBigType == "PosPrintSetting" && x.BizPrintType == "buyTicketPrint";
                        });
                        break;
                    case PrintBillType.RefundTicket:
                        response = queryPrintSetResponse.FirstOrDefault(x =>
                        {
                            return x.BizBigType == "PosPrintSetting" && x.BizPrintType == "returnTicketPrint";
                        });
                        break;
                    case PrintBillType.Good:
                        response = queryPrintSetResponse.FirstOrDefault(x =>
                        {
                            return x.BizBigType == "PosPrintSetting" && x.BizPrintType == "goodsSalePrint";
                        });
                        break;
                    case PrintBillType.PickGood:
                        response = queryPrintSetResponse.FirstOrDefault(x =>
                        {
                            return x.BizBigType == "PosPrintSetting" && x.BizPrintType == "goodsTakePrint";
                        });
                        break;
                    case PrintBillType.RefundGood:
                        response = queryPrintSetResponse.FirstOrDefault(x =>
                        {
                            return x.BizBigType == "PosPrintSetting" && x.BizPrintType == "goodsReturnPrint";
                        });
                        break;
                    case PrintBillType.Card:
                        response = queryPrintSetResponse.FirstOrDefault(x =>
                        {
                            return x.BizBigType == "PosPrintSetting" && x.BizPrintType == "cardSalePrint";
                        });
                        break;
                    case PrintBillType.OpenCard:
                        response = queryPrintSetResponse.FirstOrDefault(x =>
                        {
                            return x.BizBigType == "PosPrintSetting" && x.BizPrintType == "cardActivatePrint";
                        });
                        break;
                    case PrintBillType.RefundCard:
                        response = queryPrintSetResponse.FirstOrDefault(x =>
                        {
                            return x.BizBigType == "PosPrintSetting" && x.BizPrintType == "cardBackPrint";
                        });
                        break;
                    case PrintBillType.ChargeCard:
                        response = queryPrintSetResponse.FirstOrDefault(x =>
                        {
                            return x.BizBigType == "PosPrintSetting" && x.BizPrintType == "cardAddMoneyPrint";
                        });
                        break;
                    case PrintBillType.WeiXinPay:
                        response = queryPrintSetResponse.FirstOrDefault(x =>
                        {
                            return x.BizBigType == "PosPrintSetting" && x.BizPrintType == "weixinPay";
                        });
                        break;
                    case PrintBillType.AliPay:
                        response = queryPrintSetResponse.FirstOrDefault(x =>
                        {
                            return x.BizBigType == "PosPrintSetting" && x.BizPrintType == "aliPay";
                        });
                        break;
                }
            }
            // A setting is returned only when a match was found. PrintFlag "Y" becomes IsPrintFlag
            // true, and any other value becomes false.
            if (response != null)
            {
                return new PrintSetModel()
                {
                    BillType = printBillType,
                    PrintCount = response.PrintCount,
                    IsPrintFlag = response.PrintFlag == "Y"
                };
            }
            // Callers get null when the list could not be fetched, when the bill type has no case
            // here, or when no setting matched.
            return null;
        }

        /// <summary>
        /// 获取电影详情
        /// </summary>
        /// <returns></returns>
        public FilmDetailModel GetFilmDetail(string filmCode)
        {
            GetFilmDetailRequest request = new GetFilmDetailRequest();
            request.FilmCode = filmCode;
            // Film details are cached per film under the API name, "-" and the film code.
            var filmDetailModel = CacheHelper.Get<FilmDetailModel>(request.Api + "-" + filmCode);
            if (filmDetailModel == null)
            {
                var response = HttpHelper.SendRequest<GetFilmDetailResponse>(request);
                if (response != null)
                {
                    filmDetailModel = new FilmDetailModel();
                    filmDetailModel.FilmName = response.FilmName;
                    filmDetailModel.Introduction = response.Introduction;
                    filmDetailModel.Country = response.Country;
                    filmDetailModel.FilmType = response.FilmType;
                    filmDetailModel.Director = response.Director;
                    filmDetailModel.Mainactor = response.Mainactor;
                    filmDetailModel.FilmAnotherName = response.FilmAnotherName;
                    filmDetailModel.FilmNameEn = response.FilmNameEn;
                    // A null poster list stays null rather than becoming an empty list.
                    filmDetailModel.Poster = response.Poster != null ? response.Poster.Select(x =>
                    {
                        return new PictureModel()
                        {
                            PicName = x.PicName,
                            PicType = x.PicType,
                            Url = x.Url
                        };
                    }).ToList() : null;
                    CacheHelper.Set(request.Api + "-" + filmCode, filmDetailModel);
                }
                else
                {
                    // When the request fails, an empty FilmDetailModel is cached. This call still
                    // returns null, but later calls for the same film find the empty model and
                    // return it without sending a new request.
                    CacheHelper.Set(request.Api + "-" + filmCode, new FilmDetailModel());
                }
            }
            return filmDetailModel;
        }

        /// <summary>
        /// 获取客显信息
        /// </summary>
        /// <returns></returns>
        public ClientScreenInfo GetClientScreen(string devicePrint)
        {
            GetClientScreenRequest request = new GetClientScreenRequest();
            // Colons are stripped from the device print to form the POS code, for example
            // "AA:BB:CC" becomes "AABBCC".
            request.PosCode = devicePrint.Replace(":", "");
            request.CinemaLinkId = _userModel.CinemaLinkId;
            // The cache key is the request's Api only, without the POS code, so once an entry is
            // stored it is returned for any devicePrint passed in.
            var clientScreenInfo = CacheHelper.Get<ClientScreenInfo>(request.Api);
            if (clientScreenInfo == null)
            {
                var response = HttpHelper.SendRequest<GetClientScreenResponse>(request);
                if (response != null)
                {
                    clientScreenInfo = new ClientScreenInfo();
                    // Background is sent as a "Y"/other flag and becomes a bool. Null logo and
                    // picture lists stay null after mapping.
                    clientScreenInfo.Background = response.Background == "Y";
                    clientScreenInfo.Id = response.Id;
                    clientScreenInfo.ClientScreenName = response.ClientScreenName;
                    clientScreenInfo.PaySwitchingTime = response.PaySwitchingTime;
                    clientScreenInfo.ScreensaverTime = response.ScreensaverTime;
                    clientScreenInfo.DisplayMode = response.DisplayMode;
                    clientScreenInfo.ScreensaverSwitchingTime = response.ScreensaverSwitchingTime;
                    clientScreenInfo.CinemaLogo = response.CinemaLogo != null ? new PictureModel() { PicName = response.CinemaLogo.PicName, PicType = response.CinemaLogo.PicType, Url = response.CinemaLogo.Url } : null;
                    clientScreenInfo.CarouselBannerPics = response.CarouselBannerPics != null ? response.CarouselBannerPics.Select(x =>
                    {
                        return new PictureModel()
                        {
                            PicName = x.PicName,
                            PicType = x.PicType,
                            Url = x.Url
                        };
                    }).ToList() : null;
                    clientScreenInfo.PayAdPics = response.PayAdPics != null ? response.PayAdPics.Select(x =>
                    {
                        return new PictureModel()
                        {
                            PicName = x.PicName,
                            PicType = x.PicType,
                            Url = x.Url
                        };
                    }).ToList() : null;
                    clientScreenInfo.ScreensaverAdPics = response.ScreensaverAdPics != null ? response.ScreensaverAdPics.Select(x =>
                    {
                        return new PictureModel()
                        {
                            PicName = x.PicName,
                            PicType = x.PicType,
                            Url = x.Url
                        };
                    }).ToList() : null;
                    // Only a successful response is cached. A null response returns null and
                    // leaves the next call to try again.
                    CacheHelper.Set(request.Api, clientScreenInfo);
                }
            }
            return clientScreenInfo;
        }

        /// <summary>
        /// 获取可用票样列表
        /// </summary>
        /// <returns></returns>
        public List<TicketLayoutModel> GetAvaliableTicketLayout(string printerType)
        {
            GetAvaliableTicketLayoutRequest request = new GetAvaliableTicketLayoutRequest();
            request.CinemaLinkId = _userModel.CinemaLinkId;
            request.PrinterType = printerType;
            // The layout is cached per printer type by appending the type directly to the API
            // name. This matches the pattern used by ClearTicketLayoutCache.
            var avaliableTicketLayout = CacheHelper.Get<List<TicketLayoutModel>>(request.Api + printerType);
            if (avaliableTicketLayout == null)
            {
                var response = HttpHelper.SendRequest<GetAvaliableTicketLayoutResponse>(request);
                // A failed request or a response without elements yields an empty list, and that
                // empty list is cached like a real layout.
                avaliableTicketLayout = new List<TicketLayoutModel>();
                if (response != null && response.Elements != null)
                {
                    // Each element name is parsed into the TicketLayoutElement enum, and
                    // Enum.Parse throws on a name the enum does not define. The "Y" flags become
                    // bools.
                    avaliableTicketLayout = response.Elements.Select(x =>
                     {
                         return new TicketLayoutModel()
                         {
                             Element = (TicketLayoutElement)Enum.Parse(typeof(TicketLayoutElement), x.TicketLayoutElement),
                             X = x.X,
                             Y = x.Y,
                             Width = x.Width,
                             Height = x.Height,
                             Font = x.Font,
                             FontSize = x.FontSize,
                             FontBold = x.FontBold == "Y",
                             ElementValue = x.TicketLayoutElementValue,
                             PrinterElementName = x.PrinterElementName == "Y",
                             Italic = x.Italic == "Y"
                         };
                     }).ToList();
                }
                CacheHelper.Set(request.Api + printerType, avaliableTicketLayout);
            }
            if (avaliableTicketLayout != null)
            {
                // Callers fill ElementValue in place, so each call hands out copies of the cached
                // elements.
                avaliableTicketLayout = avaliableTicketLayout.Select(x => x.CloneJson()).ToList();
            }
            return avaliableTicketLayout;
        }

        /// <summary>
        /// 修改自身账户密码
        /// </summary>
        /// <param name="newPassword">新密码</param>
        /// <param name="originPassword">原始密码</param>
        /// <returns></returns>
        public bool ModifySelfPassword(string newPassword, string originPassword)
        {
            // Both passwords are sent as MD5 hashes.
            ModifySelfPasswordRequest request = new ModifySelfPasswordRequest();
            request.Account = _userModel.Account;
            request.NewPassword = CryptographyHelper.MD5(newPassword);
            request.OriginPassword = CryptographyHelper.MD5(originPassword);
            // The response is not examined. Once SendRequest returns, the in-memory user gets the
            // new plain and hashed password, and true is returned.
            var response = HttpHelper.SendRequest<ModifySelfPasswordResponse>(request);
            _userModel.Password = newPassword;
            _userModel.PasswordMd5 = request.NewPassword;
            return true;
        }

        /// <summary>
        /// 获取补贴方列表
        /// </summary>
        /// <returns></returns>
        public List<KeyValueModel> GetSubsidyPartyList()
        {
            // Subsidy parties are cached per API name. Only entries whose Used flag is "Y" are
            // kept, as Id/SubsidyName pairs.
            GetSubsidyPartyListRequest request = new GetSubsidyPartyListRequest();
            request.CinemaLinkId = _userModel.CinemaLinkId;
            var subsidyParties = CacheHelper.Get<List<KeyValueModel>>(request.Api);
            if (subsidyParties == null)
            {
                var response = HttpHelper.SendRequest<List<GetSubsidyPartyListResponse>>(request);
                // A null response leaves the result null and uncached, while a response with no
                // used entries is cached as an empty list.
                if (response != null)
                {
                    subsidyParties = new List<KeyValueModel>();
                    response.ForEach(x =>
                    {
                        if (x.Used == "Y")
                        {
                            subsidyParties.Add(new KeyValueModel()
                            {
                                Key = x.Id,
                                Value = x.SubsidyName
                            });
                        }
                    });
                    CacheHelper.Set(request.Api, subsidyParties);
                }
            }
            return subsidyParties;
        }

        /// <summary>
        /// 获取可选工作站列表
        /// </summary>
        /// <returns></returns>
        public List<KeyValueModel> GetAvaliableWorkstationList()
        {
            // Workstations come from GetWorkstationList, and only those whose State is true are
            // offered.
            var workstationModels = GetWorkstationList();
            List<KeyValueModel> keyValues = new List<KeyValueModel>();
            if (workstationModels != null)
            {
                workstationModels.ForEach(x =>
                {
                    if (x.State)
                    {
                        keyValues.Add(new KeyValueModel()
                        {
                            Key = x.Id,
                            Value = x.WorkstationName
                        });
                    }
                });
            }
            // The result is never null. If the workstation list is null or has no active entries,
            // an empty list is returned.
            return keyValues;
        }
        #endregion
    }
}
