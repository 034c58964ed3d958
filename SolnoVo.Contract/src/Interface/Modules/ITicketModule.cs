using SolnoVo.Contract.Models.Ticket;
using System.Collections.Generic;

namespace SolnoVo.Contract.Interface.Modules
{
    /// <summary>
    /// 选座出票方法接口
    /// </summary>
    public interface ITicketModule
    {
        #region 影片订单-页面数据
        /// <summary>
        ///  刷新场次信息
        /// </summary>
        void RefleshSchedule();
        /// <summary>
        /// 刷新放映厅场次座位信息
        /// </summary>
        /// <param name="scheduleModel"></param>
        void RefleshScheduleSeat(ScheduleModel scheduleModel);
        #endregion

        #region 业务流程跳转
        /// <summary>
        /// 获取影片查询首页界面
        /// </summary>
        object GetTicketIndexView();
        
        /// <summary>
        /// 跳转到选择场次界面
        /// </summary>
        void GoScheduleView();

        /// <summary>
        /// 切换其他影院影片选择界面
        /// </summary>
        void SwitchScheduleView();

        /// <summary>
        /// 跳转选座界面
        /// </summary>
        void GoSeatView();
        /// <summary>
        /// 跳转到选座界面
        /// </summary>
        /// <param name="scheduleModel">场次信息(座位布局和座位信息为空时会查询组织接口)</param>
        void GoSeatView(ScheduleModel scheduleModel);
        #endregion

        #region 释放座位和场次
        /// <summary>
        /// 释放场次指定座位
        /// </summary>
        /// <param name="scheduleId"></param>
        void ReleaseScheduleSeats(string scheduleId);

        /// <summary>
        /// 释放xml文件中的所有场次指定座位
        /// </summary>
        void ReleaseScheduleSeatsByXml();

        /// <summary>
        /// 释放已被购买手机端锁定的座位
        /// </summary>
        /// <param name="scheduleId"></param>
        /// <param name="outLockId"></param>
        void DeleteLockScheduleSeats(string scheduleId, string outLockId);

        /// <summary>
        /// 释放放映厅所有已锁定座位
        /// </summary>
        void ReleaseAllScheduleSeats();
        #endregion

        #region 交易及服务区业务操作-界面获取
        /// <summary>
        /// 取票界面
        /// </summary>
        /// <param name="isFromTicketView">是否来源售票主界面</param>
        /// <param name="takeNo">取票号</param>
        /// <returns>取票界面</returns>
        object GetPickTicketView(bool isFromTicketView, string takeNo);

        /// <summary>
        /// 退票界面
        /// </summary>
        /// <param name="ticketNo">取票码(可为空)</param>
        /// <returns>退票主界面</returns>
        object GetRefundTicketView(string ticketNo);

        /// <summary>
        /// 退票申请界面
        /// </summary>
        /// <returns>退票申请界面</returns>
        object GetRefundTicketApplyView();

        /// <summary>
        /// 影票验证界面
        /// </summary>
        /// <returns>影票验证界面</returns>
        object GetVerifyTicketView();

        /// <summary>
        /// 往日票补录界面
        /// </summary>
        /// <returns>往日票补录界面</returns>
        object GetPastSaleApplyView();

        /// <summary>
        /// 往日票补录审核界面
        /// </summary>
        /// <returns>往日票补录审核界面</returns>
        object GetPastSaleApplyManageView();
        #endregion

        #region 属性设置和获取
        /// <summary>
        /// 清除场次和座位(用于重新选择影院)
        /// </summary>
        void ClearSeatData();

        /// <summary>
        /// 获取选座界面
        /// </summary>
        /// <returns>选座界面</returns>
        object GetSeatView();

        /// <summary>
        /// 获取场次界面
        /// </summary>
        /// <returns>场次界面</returns>
        object GetScheduleView();

        /// <summary>
        /// 设置售票模式
        /// </summary>
        /// <param name="saleTicketMode"></param>
        void SetSaleTicketMode(SaleTicketMode saleTicketMode);

        /// <summary>
        /// 获取票预订查询界面
        /// </summary>
        /// <returns></returns>
        object GetQueryReservedSeatView();
        /// <summary>
        /// Query view for booking-mode seats, the counterpart of GetQueryReservedSeatView for
        /// SaleTicketMode.Booking.
        /// </summary>
        object GetQueryBookingSeatView();
        /// <summary>
        /// Turns seats held as reserved for the given schedule into locked seats so they can be
        /// sold; the seats list belongs to that schedule.
        /// </summary>
        void ReservedToLockSeat(ScheduleModel scheduleModel, List<SeatInfoModel> seats);
        /// <summary>
        /// Turns booked seats into locked seats. cardNo defaults to an empty string, so callers
        /// that have no member card can leave it out.
        /// </summary>
        void BookingToLockSeat(ScheduleModel scheduleModel, List<SeatInfoModel> seats,string cardNo="");
        #endregion

        #region 影票套餐-页面数据
        /// <summary>
        /// 获取影票套餐商品条码扫描数据
        /// </summary>
        void ShowTicketGoodPackage();
        /// <summary>
        /// Shows film details for a schedule. dimensionalLanguages is passed as a separate string
        /// next to the schedule model.
        /// </summary>
        void ShowFilmInfoView(string dimensionalLanguages, Models.Ticket.ScheduleModel scheduleModel);
        #endregion
    }
}
