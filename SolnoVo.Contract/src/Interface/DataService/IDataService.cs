/*
 * Declares the one data contract the point-of-sale client uses for back-end work. It covers cache
 * resets; schedules, hall layouts and seat status; locking, releasing, reserving and booking
 * seats; refunds and past-show sales; login and rights checks; settings, cash pulls and shifts;
 * ticket, goods, coupon and card orders; member card and account operations; and goods lookups.
 * The signatures share keys rather than state: a schedule id plus a through flag names one
 * showing, a schedule key goes with seat locking and sale-status calls, and many submit and refund
 * calls take a caller-supplied out id. Paged queries take pageNo and pageSize and return paging
 * details through an out PageModel.
 */
using SolnoVo.Contract.Models.Basic;
using SolnoVo.Contract.Models.Frame;
using SolnoVo.Contract.Models.Good;
using SolnoVo.Contract.Models.Member;
using SolnoVo.Contract.Models.More;
using SolnoVo.Contract.Models.Pay;
using SolnoVo.Contract.Models.Priter;
using SolnoVo.Contract.Models.Ticket;
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;

namespace SolnoVo.Contract.Interface.DataService
{
    /// <summary>
    /// With MEF's InheritedExport on the interface, every class that implements IDataService is
    /// exported under this contract without an Export attribute of its own. If more than one
    /// implementing class is in the catalog, a single-valued import of IDataService becomes
    /// ambiguous.
    /// </summary>
    [InheritedExport]
    public interface IDataService
    {
        #region 缓存数据

        /// <summary>
        /// Takes and returns nothing, so the implementation alone decides what it drops; it is one
        /// of several separate resets, beside the ticket-layout, seat-section, schedule and goods
        /// cache clears.
        /// </summary>
        void ClearMainCache();

        /// <summary>
        /// Reset for ticket print layouts, the kind of data GetAvaliableTicketLayout returns per
        /// printer type.
        /// </summary>
        void ClearTicketLayoutCache();

        /// <summary>
        /// Grouped with the cache resets, it takes a goods order and returns nothing, so any
        /// item-count change it makes lands in held state rather than in a result.
        /// </summary>
        void UpdateItemCount(SubmitGoodsOrderModel submitGoodsOrderModel);

        #endregion

        #region 票务接口

        /// <summary>
        /// 清理影厅布局缓存
        /// </summary>
        void ClearSeatSectionsCache(string hallCode);

        /// <summary>
        /// 清理放映计划缓存
        /// </summary>
        void ClearSchedulesCache(DateTime showDate);

        /// <summary>
        /// 赠票补票
        /// </summary>
        /// <param name="couponCodes">兑换券码集合</param>
        /// <param name="uniqueCode">提货码</param>
        /// <param name="orderId">交易单号</param>
        void CouponReissue(List<string> couponCodes, string uniqueCode, string orderId);

        /// <summary>
        /// 赠票券兑换券查询
        /// </summary>
        /// <param name="couponCodes">兑换券码集合</param>
        List<PromoCalculateModel.PromoCouponInfo> QueryCouponInfoList(List<string> couponCodes);

        #region 预留票

        /// <summary>
        /// 座席预留票管理查询
        /// </summary>
        List<ReserveSeatInfoModel> GetReserveSeatList(string identifier);

        /// <summary>
        /// 座席预留票管理对预留票预留
        /// </summary>
        void ReserveSeats(string lockOrderId, string remark, int seatNum, string phone);

        /// <summary>
        /// 获取预订的座席信息(不锁定座位)
        /// </summary>
        ReserveSeatInfoModel GetReserveSeat(string scheduleId, bool throughFlag, string seatCode);

        /// <summary>
        /// 解锁预留票座席
        /// </summary>
        void ReleaseReserveSeats(string scheduleId, bool throughFlag, List<string> seatCodes, string reserveOrderId);

        /// <summary>
        /// 解锁场次预留座席
        /// </summary>
        void ReleaseScheduleReserveSeats(string scheduleId, bool throughFlag);

        /// <summary>
        /// 购买预留票锁座接口
        /// </summary>
        LockSeatsModel LockReserveSeats(string lockOrderId, string outLockId, string scheduleId, bool throughFlag, string scheduleKey, List<string> seatList);

        #endregion

        /// <summary>
        /// 获取影厅布局
        /// </summary>
        List<SectionModel> GetSeatSections(string hallCode);

        /// <summary>
        /// 获取放映计划(所有场次)
        /// </summary>
        /// <param name="showDate">指定日期(空为当天)</param>
        List<ScheduleModel> GetSchedules(DateTime showDate);

        /// <summary>
        /// 根据放映计划Id获取场次信息
        /// </summary>
        ScheduleInfoModel GetScheduleInfo(string scheduleId, bool throughFlag);

        /// <summary>
        /// 获取当前场次座席区域（需要根据接口返回结果重新设置实体Code属性）
        /// </summary>
        /// <returns></returns>
        List<SectionAreaModel> GetSectionAreaList(string scheduleId);

        /// <summary>
        /// 获取座席售票状态列表
        /// </summary>
        List<SoldSeatStatusModel> GetSoldSeatStatusList(string scheduleId, string scheduleKey, bool throughFlag);

        /// <summary>
        /// 锁定座位
        /// </summary>
        LockSeatsModel LockSeats(string orderId, string outOrderId, string scheduleId, bool throughFlag, string scheduleKey, List<string> seatList);

        /// <summary>
        /// 解锁座位
        /// </summary>
        bool ReleaseSeats(string orderId, string outOrderId, string scheduleId, bool throughFlag, string scheduleKey, List<string> seatList);

        /// <summary>
        /// 退票
        /// </summary>
        /// <param name="showDate">放映时间</param>
        /// <param name="scheduleId">放映计划ID</param>
        /// <param name="isPlayThrough">是否连场</param>
        /// <param name="outId">退票唯一ID</param>
        /// <param name="orderNo">退票订单ID</param>
        /// <param name="amount">退款金额</param>
        /// <param name="isReturnBack">是否含退服务费</param>
        /// <param name="reason">退款原因</param>
        /// <returns></returns>
        bool RefundOrder(DateTime showDate, string scheduleId, bool isPlayThrough, string outId, string orderNo, decimal amount,
            bool isReturnBack, List<PaymentWayModel> paymentWays, string reason, List<string> ticketNoList);

        /// <summary>
        /// 获取已经申请的退票订单列表
        /// </summary>
        /// <param name="showDateFrom">影院日期范围起始时间</param>
        /// <param name="showDataTo">影院日期范围结束时间</param>
        /// <param name="hallCode">放映厅</param>
        /// <param name="status">退款申请状态</param>
        /// <returns></returns>
        List<RefundTicketApplyModel> GetAppliedRefundOrderList(DateTime showDateFrom, DateTime showDataTo, string hallCode, string status);

        /// <summary>
        /// 重发退票申请
        /// </summary>
        void ResendRefundOrder(string refundApplyNo);

        /// <summary>
        /// 电影票验票状态查询
        /// </summary>
        /// <param name="ticketNo">票号</param>
        /// <param name="ticketInfoData">票内容</param>
        VerifyTicketModel VerifyTicket(string ticketNo, string ticketInfoData);

        /// <summary>
        /// 过往场售票
        /// </summary>
        /// <param name="showDate">放映时间</param>
        /// <param name="outId">出票指示单号</param>
        /// <param name="scheduleKey">放映计划Key</param>
        /// <param name="isPlayThrough">是否连场</param>
        /// <param name="ticketType">票种代码</param>
        /// <param name="ticketTypeName">票种名</param>
        /// <param name="soldCount">销售数量</param>
        /// <param name="amount">金额</param>
        /// <returns></returns>
        bool PastSale(DateTime showDate,
            string outId, string scheduleId, string scheduleKey, bool isPlayThrough,
            string ticketType, string ticketTypeName, int soldCount, decimal amount);

        /// <summary>
        /// 获取过往场售票申请记录
        /// </summary>
        List<PastSaleApplyManageModel> GetPastSaleApplyList(DateTime applyDateFrom, DateTime applyDateTo, string status);

        /// <summary>
        /// 重发过往场售票申请
        /// </summary>
        void ResendPastSaleApply(string applyNo);

        #region 预约票

        /// <summary>
        /// 座席预约票管理查询
        /// 取列表中第一个订单ORDERID识别订单，并点亮订单包含的座位
        /// </summary>
        List<BookingSeatInfoModel> GetBookingSeatList(string identifierType, string identifier);

        /// <summary>
        /// 座席预约票管理对预约票预约
        /// </summary>
        void BookingSeats(string lockOrderId, string remark, int seatNum, string identifierType, string identifier,
            string scheduleId, bool throughFlag);

        /// <summary>
        /// 获取预约的座席信息(不锁定座位)
        /// </summary>
        BookingSeatInfoModel GetBookingSeat(string scheduleId, bool throughFlag, string seatCode);

        /// <summary>
        /// 解锁预约票座席
        /// </summary>
        void ReleaseBookingSeats(string scheduleId, bool throughFlag, List<string> seatCodes, string bookingOrderId);

        /// <summary>
        /// 购买预约票锁座接口
        /// </summary>
        LockSeatsModel LockBookingSeats(string lockOrderId, string outLockId, string scheduleId, bool throughFlag,
            string scheduleKey, List<string> seatList);

        #endregion

        #endregion

        #region 基础接口

        /// <summary>
        /// Returns a URL string without any input, so the value comes from the implementation's own
        /// configuration or service rather than from the caller.
        /// </summary>
        string GetAliMeUrl();

        /// <summary>
        /// 获取跑单经理列表
        /// </summary>
        List<KeyValueModel> GetArrearsList();

        /// <summary>
        /// Returns print settings for one bill type; the PrintBillType argument selects which
        /// printed bill the settings apply to.
        /// </summary>
        PrintSetModel GetPrintSetModel(PrintBillType printBillType);

        /// <summary>
        /// 通过影片Code获取影片详细信息
        /// </summary>
        /// <returns></returns>
        FilmDetailModel GetFilmDetail(string filmCode);

        /// <summary>
        /// Looks up screen information for the client named by devicePrint, the same device
        /// identifier that Auth, Login, Logout, the pull-money and shift calls take.
        /// </summary>
        ClientScreenInfo GetClientScreen(string devicePrint);

        /// <summary>
        /// Filters ticket layouts by a printer type string; the result is a list, so one printer
        /// type can offer several layouts.
        /// </summary>
        List<TicketLayoutModel> GetAvaliableTicketLayout(string printerType);

        #endregion

        #region 登入接口

        /// <summary>
        /// 修改自己的密码
        /// </summary>
        /// <returns></returns>
        bool ModifySelfPassword(string newPassword, string originPassword);

        /// <summary>
        /// Checks an account and password against a userRight on this device; it returns nothing,
        /// so the caller learns of a refusal through an exception or later state, not a return
        /// value.
        /// </summary>
        void Auth(string account, string password, string devicePrint, string userRight);

        /// <summary>
        /// Card-chip counterpart of Auth for the same userRight check; unlike Auth, it hands a
        /// string back to the caller.
        /// </summary>
        string CardAuth(string cardChip, string devicePrint, string userRight);

        /// <summary>
        /// 检查当前人员是否有某个功能的操作权限（无配置权限组则默认授权）
        /// </summary>
        /// <param name="userRight"></param>
        /// <returns></returns>
        bool CheckUserRights(string userRight);

        /// <summary>
        /// 获取补贴类型
        /// </summary>
        /// <returns></returns>
        List<KeyValueModel> GetSubsidyPartyList();

        /// <summary>
        /// Returns the payment ways of an integer group type; PaymentWayModel lists of this type
        /// are what the submit and refund calls take as paymentWays.
        /// </summary>
        List<PaymentWayModel> GetPaymentMethodGroup(int type);

        /// <summary>
        /// 判断支付方式是否存在
        /// </summary>
        /// <param name="paymentWays"></param>
        /// <returns></returns>
        bool PaymentWaysIsExist(string[] paymentWays);

        /// <summary>
        /// Takes no argument, so the workstation it returns depends on state the implementation
        /// already holds.
        /// </summary>
        WorkstationModel GetCurrentWorkstationModel();

        /// <summary>
        /// 获取当前可用的工作站列表
        /// </summary>
        List<KeyValueModel> GetAvaliableWorkstationList();

        /// <summary>
        /// isUseCache defaults to true, so callers get the cached cinema POS info unless they pass
        /// false to force a fresh read.
        /// </summary>
        CinemaPosInfo GetCinemaPosInfo(bool isUseCache = true);

        /// <summary>
        /// Parameterless getter for the current user, as opposed to Login, which produces a
        /// UserModel from credentials.
        /// </summary>
        UserModel GetUserModel();

        /// <summary>
        /// 登录
        /// </summary>
        UserModel Login(string account, string password, string devicePrint);

        /// <summary>
        /// 退出登录
        /// </summary>
        void Logout(string devicePrint);

        /// <summary>
        /// 检查当前员工在当前工作站营业日下是否存在未经交接的班次
        /// </summary>
        void CheckEmpHasEffectiveShiftInBusinessDay(string leaseCode, string loginId);

        #endregion

        #region 基础信息接口

        /// <summary>
        /// 获取维度列表
        /// </summary>
        /// <returns></returns>
        List<KeyValueModel> GetFilmDimensionalList();

        /// <summary>
        /// 获取放影厅列表
        /// </summary>
        /// <returns></returns>
        List<KeyValueModel> GetHallsList();

        /// <summary>
        /// 退票原因
        /// </summary>
        /// <returns></returns>
        List<KeyValueModel> GetTicketRefundReasonList();

        /// <summary>
        /// 获取票种列表
        /// </summary>
        /// <returns></returns>
        List<KeyValueModel> GetTicketTypeList();

        #endregion

        /// <summary>
        /// Takes every ticket number printed in one batch together with one out id, so the print
        /// count is recorded against those tickets under that id.
        /// </summary>
        void AddTicketPrintCount(List<string> ticketNos, string outId);

        /// <summary>
        /// Returns the service's clock as a DateTime, so callers can date business actions by
        /// server time rather than by the local machine.
        /// </summary>
        DateTime GetServiceTime();

        /// <summary>
        /// 检查当前营业日是否正确
        /// </summary>
        /// <returns></returns>
        bool CheckBussinessDate();

        /// <summary>
        /// Issues coupons for one free-coupon activity to one account; activityCode names an
        /// activity of the kind GetFreeCouponActivityList returns, and couponIssueType is an int
        /// choice of issue type.
        /// </summary>
        OrderResultModel SubmitFreeCouponOrder(string outOrderId, string activityCode, int couponIssueType, string accountId,
            string mobile, string username);

        /// <summary>
        /// Lists the free-coupon activities that SubmitFreeCouponOrder can be called with.
        /// </summary>
        List<FreeCouponActivityModel> GetFreeCouponActivityList();

        /// <summary>
        /// Sets the back-end address at run time; GetServiceAddressHost reads back only its host.
        /// </summary>
        void SetServiceAddress(string serviceAddress);

        /// <summary>
        /// Returns only the host of the service address, not the whole address given to
        /// SetServiceAddress.
        /// </summary>
        string GetServiceAddressHost();



        #region 更多接口

        /// <summary>
        /// Reads system settings; SetSettingModel writes back a whole SystemSettingModel, so a
        /// change means read, edit, then set.
        /// </summary>
        SystemSettingModel GetSettingModel();

        /// <summary>
        /// Replaces the system settings with the given model as a whole; there is no per-field
        /// setter here.
        /// </summary>
        void SetSettingModel(SystemSettingModel settingModel);

        /// <summary>
        /// 获取产品配置
        /// </summary>
        ProductConfigModel GetProductSettingModel();

        /// <summary>
        /// User settings come from cache by default; pass false to read them fresh.
        /// </summary>
        UserSettingModel GetUserSettingModel(bool isUseCache = true);

        /// <summary>
        /// Writes the whole user settings model; IMainModule has a method with the same name and
        /// argument type.
        /// </summary>
        void SetUserSettingModel(UserSettingModel userSettingModel);

        /// <summary>
        /// 获取当前pos上的现金余额
        /// </summary>
        /// <returns></returns>
        decimal GetPosMoneyTotal();

        /// <summary>
        /// Lists this POS's pull-money records, the kind of entry PosAddPullMoney adds.
        /// </summary>
        List<PullMoneyModel> GetPosMoneyList();

        /// <summary>
        /// Sends the drawer total and the pulled amount together with the puller's account,
        /// password and device, so the server receives both the pull and who authorised it in one
        /// call.
        /// </summary>
        void PosAddPullMoney(string pullNo, string pullAccount, string pullPassword, string devicePrint,
            decimal totalMoney, decimal pullMoney);

        /// <summary>
        /// 获取本班次信息
        /// </summary>
        /// <returns></returns>
        ShiftInfoModel GetShiftInfo();

        /// <summary>
        /// 保存班次结算
        /// </summary>
        void SaveShiftBlindSettlement(ShiftInfoModel shiftInfo, string remarks, string devicePrint);

        /// <summary>
        /// 获取当前工作站的销售状况
        /// </summary>
        /// <returns></returns>
        SalesStatusModel GetSalesStatus(DateTime beginTime, DateTime endTime);

        /// <summary>
        /// 获取当前工作站当前班次的商品销售情况
        /// </summary>
        GoodSalesStatusModel GetGoodSalesStatus(DateTime beginTime, DateTime endTime);

        /// <summary>
        /// Counterpart of ExistOtherAccountPosOnline: that call checks for another account on the
        /// device, and this one ends such sessions.
        /// </summary>
        void ForceLogoutOtherPosAccount(string devicePrint);

        /// <summary>
        /// Checks whether another account is online for the device; the answer comes back as a
        /// string, not a bool.
        /// </summary>
        string ExistOtherAccountPosOnline(string devicePrint);

        /// <summary>
        /// Searches employee card bindings by account, real name and auth status.
        /// </summary>
        List<BindEmployeeCardMode> QueryCardAuths(string account, string realName, string authStatus);

        /// <summary>
        /// One entry point for card-binding changes: opType picks the operation applied to the
        /// account and card chip.
        /// </summary>
        void BindingCardAuth(string accountId, string cardChip, string opType);

        /// <summary>
        /// Returns a bool about the card-authorisation setup, taking no argument.
        /// </summary>
        bool QueryAuthCardSet();

        #endregion

        #region 订单相关接口

        /// <summary>
        /// 查询商品信息
        /// </summary>
        MerchandiseInfoModel QueryMerchandiseInfo(string scheduleId, string scheduleKey, bool throughFlag, List<string> seatCodes, List<string> itemCodes);

        /// <summary>
        /// 查询第三方优惠券
        /// </summary>
        List<ThirdCouponModel> ThirdCouponQuery(SubmitTicketsOrderModel submitTicketsOrderModel, SubmitGoodsOrderModel submitGoodsOrderModel);

        /// <summary>
        /// Cancels by server order id, not by the caller's out id used at submission.
        /// </summary>
        void CancelOrder(string orderId);

        /// <summary>
        /// 计算优惠信息
        /// </summary>
        PromoCalculateModel PromoCalculate(string cardNo, SubmitTicketsOrderModel submitTicketsOrderModel, SubmitGoodsOrderModel submitGoodsOrderModel,
            List<KeyValueModel<string, int>> couponCodes, List<KeyValueModel<string, int>> thirdCouponCodes);

        /// <summary>
        /// Reads an order's status by the caller-supplied out id; orderCategory is an int here,
        /// while GetOrderInfoByOutId takes it as a string.
        /// </summary>
        OrderStatus GetOrderStatusInfo(string outId, int orderCategory);

        /// <summary>
        /// Same status lookup, keyed by the server order id instead of the out id.
        /// </summary>
        OrderStatus GetOrderStatusInfoByOrderId(string orderId, int orderCategory);

        /// <summary>
        /// Submits tickets and goods as one order, with the payment ways, the promotions (of the
        /// type PromoCalculate's result nests) and a mobile number; the out order id is a key
        /// GetOrderStatusInfo accepts.
        /// </summary>
        OrderResultModel SubmitOrder(string outOrderId, SubmitTicketsOrderModel submitTicketsOrderModel,
            SubmitGoodsOrderModel submitGoodsOrderModel, List<PaymentWayModel> paymentWays,
            List<PromoCalculateModel.PromotionInfo> promotionInfos, string mobile);

        /// <summary>
        /// Like SubmitOrder, but it adds a ticketTypeId and has no mobile argument.
        /// </summary>
        OrderResultModel SubmitScheduleOrder(string outOrderId, string ticketTypeId,
            SubmitTicketsOrderModel submitTicketsOrderModel,
            SubmitGoodsOrderModel submitGoodsOrderModel, List<PaymentWayModel> paymentWays,
            List<PromoCalculateModel.PromotionInfo> promotionInfos);

        /// <summary>
        /// One of several lookups returning TicketOrderInfo, each with its own key: ticket number
        /// here; order number, take number, or schedule plus seat below.
        /// </summary>
        TicketOrderInfo GetOrderInfoByTicketNo(string ticketNo);

        /// <summary>
        /// Goods-only submission: no ticket model and no promotion list, just the goods order and
        /// the payment ways.
        /// </summary>
        OrderResultModel SubmitGoodsOrder(string outOrderId, SubmitGoodsOrderModel submitGoodsOrderModel,
            List<PaymentWayModel> paymentWays);

        /// <summary>
        /// 提交电影票订单
        /// </summary>
        OrderResultModel SubmitTicketOrder(CreateOrderModel createOrderModel);

        /// <summary>
        /// Finds ticket order info by order number.
        /// </summary>
        TicketOrderInfo GetOrderInfoByOrderNo(string orderNo);

        /// <summary>
        /// Finds ticket order info by take number.
        /// </summary>
        TicketOrderInfo GetOrderInfoByTakeNo(string takeNo);

        /// <summary>
        /// Finds the order holding one seat of one showing, named by schedule id, seat code and the
        /// through flag.
        /// </summary>
        TicketOrderInfo GetOrderInfoBySeatInfo(string scheduleId, string seatCode, bool isPlayThrough);

        /// <summary>
        /// 根据外部订单查询订单信息
        /// </summary>
        CardOrderInfoModel GetOrderInfoByOutId(string outId, string orderCategory);

        /// <summary>
        /// 卡销售确认
        /// </summary>
        CardOrderResultModel ConfirmSaleOrder(string orderId);

        /// <summary>
        /// 卡充值确认
        /// </summary>
        CardOrderResultModel ConfirmChargeOrder(string orderId);

        /// <summary>
        /// 确认退卡充值
        /// </summary>
        /// <param name="orderId"></param>
        /// <returns></returns>
        CardOrderResultModel ConfirmRefundChargeOrder(string orderId);

        /// <summary>
        /// Submits a list of coupon orders under a single out id, so one call carries every
        /// CouponOrderModel in the list.
        /// </summary>
        OrderResultModel SibmitCouponOrder(string outId, List<CouponOrderModel> orders);

        #endregion


        #region 会员接口

        /// <summary>
        /// 会员交易查询
        /// </summary>
        List<QueryMemberTradeModel> QueryMemberTradeList(string cardNo, CardTypeEnum cardType, int chargeType, int pageNo, int pageSize, out PageModel pageModel);

        /// <summary>
        /// 无卡会员售卡配置检查
        /// </summary>
        /// <param name="noCardConfig"></param>
        /// <returns></returns>
        bool CheckNoCardConfig(NoCardConfigEnum noCardConfig);

        /// <summary>
        /// 卡重置
        /// </summary>
        void ResetChipCode(string cardNo, string chipCode, string mediaType, string accessToken);

        /// <summary>
        /// 充值卡预制
        /// </summary>
        List<CardPresetModel> GetCardPresetList(int pageNo, int pageSize, out PageModel pageModel, long? presetId = null, string cardNo = null);

        /// <summary>
        /// 卡政策列表
        /// </summary>
        List<CardPolicyModel> GetCardPolicyList(string cardType);

        /// <summary>
        /// 预制卡信息
        /// </summary>
        CardPresetDetailModel GetCardPresetDetail(long presetId);

        /// <summary>
        /// 记录预制卡信息
        /// </summary>
        AddCardPresetResultModel AddCardPreset(AddCardPresetModel model);

        /// <summary>
        /// 删除预制卡
        /// </summary>
        void DeleteCardPreset(long presetId);

        /// <summary>
        /// 关联售卡预制
        /// </summary>
        void RelateCard(long presetId, string mediaType, string policyCode, string cardNo, string chipCode);

        /// <summary>
        /// 查询开卡信息(卡不存在)
        /// </summary>
        OpenCardInfoModel GetOpenCardInfo(string mediaType, string chipNo, string cardNo);

        /// <summary>
        /// 会员销售
        /// </summary>
        CardSoldResultModel SubmintCardSoldOrder(string outId, CardSoldOrderModel cardOrder, MemberInfoModel memberInfo, List<PaymentWayModel> paymentWays);

        /// <summary>
        /// 关联售卡预制(已存在)
        /// </summary>
        AgainPresetResultModel AgainRelateCard(long presetId, string mediaType, string policyCode, string cardNo, string chipCode);

        /// <summary>
        /// 获取会员信息
        /// </summary>
        MobileUserModel GetMobileUser(string mobile);

        /// <summary>
        /// 卡充值
        /// </summary>
        CardRechargeResultModel SubmitCardRechargeOrder(string outId, CardRechargeOrderModel order, IEnumerable<PaymentWayModel> paymentWays);

        /// <summary>
        /// 根据查询条件获取会员卡信息
        /// </summary>
        List<CardInfoModel> GetCards(string cardNo = null, string chipNo = null, string meidaType = null, string mobile = null, string name = null, string idNo = null);

        /// <summary>
        /// 校验会员卡密码
        /// </summary>
        ValidateResultModel ValidatePassword(string password, string cardNo = null, string chipNo = null, string mediaType = null);

        /// <summary>
        /// 挂失、挂失恢复
        /// </summary>
        void CardFreeze(bool freezeFlag, string cardNo = null, string chipNo = null, string mediaType = null, string freezeReason = null);

        /// <summary>
        /// 修改会员卡密码
        /// </summary>
        void ModifyCardPossword(string newPassword, string oldPassword = null, string cardNo = null, string chipNo = null, string mediaType = null);

        /// <summary>
        /// 会员卡挂失
        /// </summary>
        void CardLoss(bool lossFlag, string cardNo = null, string chipNo = null, string mediaType = null);

        /// <summary>
        /// 查询充值记录
        /// </summary>
        List<RechargeRecordModel> GetRechargeRecords(string cardNo, int pageNo, int pageSize, out PageModel pageModel);

        /// <summary>
        /// 查询积分明细
        /// </summary>
        List<MemberPointRecordModel> GetMemberPointRecords(string cardNo, int pageNo, int pageSize, out PageModel pageModel);

        /// <summary>
        /// 换卡
        /// </summary>
        CardChangeResultModel SubmitCardChangeOrder(string outId, CardChangeOrderModel order, MemberInfoModel member, List<PaymentWayModel> paymentWays);

        /// <summary>
        /// 退卡处理
        /// </summary>
        void RefundCard(RefundCardOrderModel order, IEnumerable<PaymentWayModel> paymentWays);

        /// <summary>
        /// Paged payment log for one card; pageModel returns the paging details alongside the
        /// records.
        /// </summary>
        List<PayLogModel> GetPayLogs(string cardNo, int pageNo, int pageSize, out PageModel pageModel);

        /// <summary>
        /// Single-card lookup by card number, as opposed to GetCards, which filters by several
        /// optional keys and returns a list.
        /// </summary>
        CardInfoModel GetCard(string cardNo);

        /// <summary>
        /// 发送验证码
        /// </summary>
        void SendCaptcha(string phone);

        /// <summary>
        /// 验证验证码
        /// </summary>
        void VerifyCaptcha(string phone, string captcha);

        /// <summary>
        /// 给会员发送修改卡密码验证码
        /// </summary>
        void SendUpdatePassswordCaptcha(string phone);

        /// <summary>
        /// 重置会员密码
        /// </summary>
        void ResetCardPassword(string phone, string verificationCode, string cardNo, string password);

        /// <summary>
        /// 查询会员活动
        /// </summary>
        List<MemberActivityModel> GetMemberActivities(int pageNo, int pageSize, out PageModel pageModel);

        /// <summary>
        /// 会员卡绑定
        /// </summary>
        string BindCard(string cardNo, string captcha, string mobile, string password);

        /// <summary>
        /// 查询开卡政策信息(未进账)
        /// </summary>
        OpenCardInfoModel GetOpenCardInfoByPolicyCode(long policyCode);

        /// <summary>
        /// 会员卡销售
        /// </summary>
        CardSoldResultModel SubmitCardOrder(string outId, CardSoldOrderModel order, MemberInfoModel memberInfo, List<PaymentWayModel> paymentWays);

        /// <summary>
        /// 会员充值退回
        /// </summary>
        RefundChargeResultModel SubmitRefundRechargeOrder(string outRefundId, RefundChargeOrderModel order);

        /// <summary>
        /// 会员头像上传
        /// </summary>
        /// <returns>图像数据</returns>
        string UploadPhoto(string outId, string image);

        /// <summary>
        /// 下载头像图片
        /// </summary>
        /// <param name="url">图像url</param>
        /// <returns>图像Base64码(bmp)</returns>
        string DownloadPhoto(string url);

        /// <summary>
        /// 强制重置会员密码
        /// </summary>
        void ForceResetPassword(string cardNo, string mobile, string password);

        /// <summary>
        /// 账户信息查询
        /// </summary>
        MemberAccountModel GetAccountInfo(string cardNo);

        /// <summary>
        /// 账户信息更新
        /// </summary>
        void UpdateAccountInfo(string token, MemberAccountModel account);

        /// <summary>
        /// 会员费提交
        /// </summary>
        MembershipFeeOrderResultModel SubmitMembershipFeeOrder(string outId, MembershipFeeOrderModel order, List<PaymentWayModel> paymentWays);

        /// <summary>
        /// 积分兑换品列表查询
        /// </summary>
        List<PointGoodModel> GetPointGoodsList(string merchandiseTargetTypes, string code, string name, int? priceFrom, int? priceTo,
           out PageModel pageModel, int pageNo = 1, int pageSize = 20);

        /// <summary>
        /// 根据手机查询会员卡
        /// </summary>
        List<CardInfoModel> GetCardsByMobile(string mobile);

        /// <summary>
        /// 电子券查询
        /// </summary>
        List<CouponRecordModel> GetCouponListByAccountId(string accountId, out PageModel pageModel, int pageNo = 1, int pageSize = 20);

        /// <summary>
        /// 分页会员积分兑换记录
        /// </summary>
        /// <param name="accountId">账户ID</param>
        List<PointRedeemRecordModel> GetPointRedeemRecords(string accountId, out PageModel pageModel, int pageNo = 1, int pageSize = 20);

        /// <summary>
        /// 会员卡权益升级提示
        /// </summary>
        CardRuleUpgradeNoticeModel GetCardRuleUpgradeNotice(string cardNo);

        /// <summary>
        /// 手机号码修改
        /// </summary>
        /// <param name="accountId">账户Id</param>
        /// <param name="oldMobile">旧手机</param>
        /// <param name="newMobile">新手机</param>
        /// <param name="verification">false:不需要验证码，true:需要</param>
        /// <returns>token:没有验证码时候使用（true）过期时间为3分钟</returns>
        string ModifyMobile(string accountId, string oldMobile, string newMobile, bool verification);

        /// <summary>
        /// 合卡
        /// </summary>
        TransferCardResultModel SubmitTransferCardOrder(string outId, TransferCardOrderModel order, List<PaymentWayModel> paymentWays);

        /// <summary>
        /// 会员卡权益升级（通过账户升级）
        /// </summary>
        /// <param name="cardNo">卡号</param>
        /// <param name="oldRuleCode">旧规则</param>
        /// <param name="newRuleCode">新规则</param>
        /// <exception cref="BusinessException"/>
        void ModifyCardRule(string cardNo, string oldRuleCode, string newRuleCode);

        /// <summary>
        /// 赠送积分（根据账户id赠送积分）
        /// </summary>
        void PointPresented(string outTradeNo, string accountId, decimal amount);

        /// <summary>
        /// All three keys default to null, so callers pass only the ones they have; the
        /// implementation decides which combinations it accepts.
        /// </summary>
        List<MemberAccountModel> GetMemberAccounts(string accountId = null, string mobile = null, string idNo = null);

        #endregion

        #region 商品接口

        /// <summary>
        /// Lists ticket-and-goods packages for one showing; throughStatus takes the place of the
        /// argument called throughFlag in the seat methods.
        /// </summary>
        List<TicketGoodPackageModel> GetTicketGoodPackageList(string scheduleId, bool throughStatus);

        /// <summary>
        /// Returns the goods settings; it takes no argument.
        /// </summary>
        GoodsSettingInfoModel GetGoodsSettingInfo();

        /// <summary>
        /// Goods-side cache reset, separate from ClearMainCache and the ticket-side cache clears.
        /// </summary>
        void ClearGoodCache();

        /// <summary>
        /// Records a goods pickup by pickup code, tagged with the caller's out id.
        /// </summary>
        void PickupGoods(string outId, string pickupCode);

        /// <summary>
        /// Refunds a goods order by server order id, with an amount and payment ways; isReturnBack
        /// is the same flag RefundOrder documents as including the service-fee refund.
        /// </summary>
        void RefundGoods(string outId, string orderId, decimal amount, bool isReturnBack, List<PaymentWayModel> paymentWays);

        /// <summary>
        /// Returns goods categories, the first step before listing goods by category id.
        /// </summary>
        List<GoodsCategaryModel> GetGoodsCategory();

        /// <summary>
        /// Overload that lists the goods of one category.
        /// </summary>
        List<GoodsInfoModel> GetGoodsList(string categoryId);

        /// <summary>
        /// Search overload taking item name, item code, bar code and fast code.
        /// </summary>
        List<GoodsInfoModel> GetGoodsList(string itemName, string itemCode, string barCode, string fastCode);

        /// <summary>
        /// Returns the hot-sale goods list, with no filter argument.
        /// </summary>
        List<GoodsInfoModel> GetHotSaleGoodsList();

        /// <summary>
        /// 查询套餐信息
        /// </summary>
        PackageInfoModel GetPackageInfo(string itemCode);

        /// <summary>
        /// Fetches one goods order by its take number.
        /// </summary>
        GoodOrderInfoModel GetGoodsOrderInfo(string takeNo);

        /// <summary>
        /// Paged goods-order search narrowed by order number, a pay amount range from minPayAmount
        /// to maxPayAmount, and a workstation.
        /// </summary>
        List<GoodOrderInfoModel> GetGoodsOrderInfoList(string orderNo, decimal minPayAmount, decimal maxPayAmount, string workstation, int pageNo, int pageSize, out PageModel pageModel);

        /// <summary>
        /// Builds a goods report for one date and item name.
        /// </summary>
        GoodsReportModel GetGoodsReport(DateTime dateTime, string itemName);

        #endregion
    }
}
