/*
 * Asks the remote service which merchandise applies to a screening's seats and to sale items, and
 * converts the reply into a MerchandiseInfoModel. The request is built from the caller's arguments
 * plus the cinema, lease and workstation identifiers held on this partial class. The reply's three
 * lists are each projected independently, with the same price rules applied to the seat-keyed and
 * item-keyed entries. A missing reply yields null, while a reply whose lists are absent yields an
 * empty model.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SolnoVo.Contract.Interface.DataService;
using SolnoVo.Contract.Models.Pay;
using SolnoVo.Modules.DataService.Helper;
using SolnoVo.Modules.DataService.Request.Pay;
using SolnoVo.Modules.DataService.Response.Pay;

namespace SolnoVo.Modules.DataService
{
    public partial class DataService:IDataService
    {
        /// <summary>
        /// Builds a single request, sends it through HttpHelper and maps the response; the method
        /// returns null only when no response object comes back.
        /// </summary>
        public MerchandiseInfoModel QueryMerchandiseInfo(string scheduleId, string scheduleKey, bool throughFlag, List<string> seatCodes,
            List<string> itemCodes)
        {
            // The boolean flag is sent as the string "Y" or "N". Seat and item code lists are
            // passed on as given, null included.
            var request = new QueryMerchandiseInfoRequest
            {
                CinemaLinkId = _userModel.CinemaLinkId,
                LeaseCode = _userModel.LeaseCode,
                ScheduleId = scheduleId,
                ScheduleKey = scheduleKey,
                ThroughFlag = throughFlag?"Y":"N",
                WorkStationId = _workstationModel.Id,
                SeatCodes = seatCodes,
                ItemCodes = itemCodes
            };

            // Stays null unless a response arrives, so callers must distinguish "no reply" from
            // "reply with nothing in it".
            MerchandiseInfoModel result = null;

            var response = HttpHelper.SendRequest<QueryMerchandiseInfoResponse>(request, 10, 1, true);

            if (response != null)
            {
                // Created as soon as any response exists, so each list below is set only when the
                // matching response list is non-null and otherwise keeps the model's default.
                result = new MerchandiseInfoModel();

                if (response.TicketRelHitInfoList != null)
                {
                    // Each seat entry keeps its nested lists as null when the response has null
                    // there, rather than turning them into empty lists. A blank price type is read
                    // as UseCount; any other text goes through Enum.Parse, which throws if it
                    // names no MerchandisePriceType member. Prices are divided by 1 for UseCount
                    // or blank types and by 100 otherwise, so a non-UseCount price of 1500 becomes
                    // 15.
                    result.TicketRelHitInfoList = response.TicketRelHitInfoList.Select(x => new MerchandiseInfoModel.IstoreTicketHitInfo
                    {
                        SeatCode = x.SeatCode,
                        BaseMerchandise =
                            x.BaseMerchandise == null
                                ? null
                                : x.BaseMerchandise.Select(y => new MerchandiseInfoModel.Merchandise
                                {
                                    MerchandiseId = y.MerchandiseId,
                                    MerchandiseName = y.MerchandiseName,
                                    IstorePriceInfoList =
                                        y.IstorePriceInfoList == null
                                            ? null
                                            : y.IstorePriceInfoList.Select(
                                                m => new MerchandiseInfoModel.Merchandise.IstorePriceInfo
                                                {
                                                    MerchandisePriceType =
                                                        string.IsNullOrWhiteSpace(m.MerchandisePriceType)
                                                            ? MerchandisePriceType.UseCount
                                                            : (MerchandisePriceType)
                                                                Enum.Parse(typeof (MerchandisePriceType),
                                                                    m.MerchandisePriceType),
                                                    Price = m.Price / ((string.IsNullOrWhiteSpace(m.MerchandisePriceType) || m.MerchandisePriceType == MerchandisePriceType.UseCount.ToString()) ? 1 : 100)
                                                }).ToList()
                                }).ToList()
                    }).ToList();
                }

                // Item-keyed entries follow exactly the same null handling, price-type parsing and
                // divide-by-100 rule as the seat-keyed list above, so a change to one should be
                // matched in the other.
                if (response.ItemRelHitInfoList != null)
                {
                    result.ItemRelHitInfoList = response.ItemRelHitInfoList.Select(x => new MerchandiseInfoModel.IstoreGoodsHitInfo
                    {
                        ItemCode = x.ItemCode,
                        BaseMerchandise =
                            x.BaseMerchandise == null
                                ? null
                                : x.BaseMerchandise.Select(y => new MerchandiseInfoModel.Merchandise
                                {
                                    MerchandiseId = y.MerchandiseId,
                                    MerchandiseName = y.MerchandiseName,
                                    IstorePriceInfoList =
                                        y.IstorePriceInfoList == null
                                            ? null
                                            : y.IstorePriceInfoList.Select(
                                                m => new MerchandiseInfoModel.Merchandise.IstorePriceInfo
                                                {
                                                    MerchandisePriceType =
                                                        string.IsNullOrWhiteSpace(m.MerchandisePriceType)
                                                            ? MerchandisePriceType.UseCount
                                                            : (MerchandisePriceType)
                                                                Enum.Parse(typeof (MerchandisePriceType),
                                                                    m.MerchandisePriceType),
                                                    Price =  m.Price / ((string.IsNullOrWhiteSpace(m.MerchandisePriceType) || m.MerchandisePriceType == MerchandisePriceType.UseCount.ToString()) ? 1 : 100)   
                                                }).ToList()
                                }).ToList()
                    }).ToList();
                }

                // A merchandise entry with no maximum count is given 9999999, so every mapped
                // entry carries a concrete number.
                if (response.BaseMerchandiseList != null)
                {
                    result.BaseMerchandiseList = response.BaseMerchandiseList.Select(x => new MerchandiseInfoModel.MerchandiseMaxUseCount
                    {
                        MerchandiseId = x.MerchandiseId,
                        MerchandiseMaxCount = x.MerchandiseMaxCount ?? 9999999
                    }).ToList();
                }
            }

            return result;
        }

      
    }
}
