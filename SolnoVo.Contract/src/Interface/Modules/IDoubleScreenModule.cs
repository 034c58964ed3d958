/*
 * Declares the calls the cashier side makes to mirror a sale on a second screen. They cover
 * showing that screen, schedules, added goods and tickets, the seat view, member card data, a
 * payment QR code, the promo amount and member history lists. Views and images pass as object.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using SolnoVo.Contract.Models.Good;
using SolnoVo.Contract.Models.Member;
using SolnoVo.Contract.Models.Ticket;

namespace SolnoVo.Contract.Interface.Modules
{
    public interface IDoubleScreenModule
    {
        bool IsShowDoubleScreen();

        void ShowDoubleScreenView();

        void SetSchedule(List<ScheduleModel> scheduleModels, int type);

        void AddGood(List<ShoppingGoodsInfoModel> shoppingGoodsInfoModels);

        void AddTicket(ScheduleInfoModel scheduleInfoModel, SeatInfoModel seatInfoModel);

        /// <summary>
        /// Removes a ticket by seat code alone, with no schedule argument.
        /// </summary>
        void RemoveTicket(string seatCode);

        void SetSeatView(object seatView);

        void SetMemberBalance(CardInfoModel cardInfoModel);

        void SetMemberCardInfo(CardInfoModel cardInfoModel);

        void GoBack();

        /// <summary>
        /// The image passes as object, so the contract itself names no imaging type.
        /// </summary>
        void ShowQrCode(string payMethodName, decimal money, object bitmapSource);

        void CancelMemberInfo();

        void SetIsShowScreenSaver(bool isShowScreenSaver);

        void ClearAllTicket();

        void SetPromoMoney(decimal money);

        /// <summary>
        /// The history setters take ObservableCollection, so the second screen can bind to the same
        /// collection the caller keeps changing.
        /// </summary>
        void SetPayLogs(CardInfoModel cardInfoModel, ObservableCollection<PayLogModel> payLogs);

        void SetRechargeRecords(CardInfoModel cardInfoModel, ObservableCollection<RechargeRecordModel> rechargeRecords);

        void SetCouponRecords(CardInfoModel cardInfoModel, ObservableCollection<CouponRecordModel> couponRecords);

        void SetPointRedeemRecords(CardInfoModel cardInfoModel, ObservableCollection<MemberPointRecordModel> pointRedeemRecords);

        void SetMemberTradeList(CardInfoModel cardInfoModel, ObservableCollection<QueryMemberTradeModel> queryMemberTradeModels);
    }
}
