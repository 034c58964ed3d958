using SolnoVo.Contract.Models.Good;
using SolnoVo.Contract.Models.Pay;
using SolnoVo.Contract.Models.Pos;
using SolnoVo.Contract.Models.Ticket;
using System.Collections.Generic;

namespace SolnoVo.Contract.Interface.Modules
{
    /// <summary>
    /// 购物车方法接口
    /// </summary>
    public interface IPayModule
    {
        #region 刷新生成页面数据
        /// <summary>
        /// 获取购物车界面
        /// </summary>
        /// <returns>购物车界面</returns>
        object GetShoppingCartView();

        /// <summary>
        /// 增加一条电影票信息
        /// </summary>
        /// <param name="scheduleInfoModel">场次信息</param>
        /// <param name="shoppingCartSeatModels">电影票座位信息</param>
        /// <param name="ticketTypePriceModels">票类型费用</param>
        /// <param name="selectTicketTypePriceModel">当前选中的票类型费用</param>
        /// <param name="lockOrderId">锁票唯一标识</param>
        void AddTicket(ScheduleInfoModel scheduleInfoModel, List<SeatInfoModel> shoppingCartSeatModels, List<TicketTypePriceModel> ticketTypePriceModels, TicketTypePriceModel selectTicketTypePriceModel, string lockOrderId);

        /// <summary>
        /// 设置选择商品模式
        /// </summary>
        /// <param name="saleGoodMode"></param>
        void SetSaleGoodMode(SaleGoodMode saleGoodMode);

        /// <summary>
        /// 增加商品信息
        /// </summary>
        /// <param name="shoppingGoodsInfoModel"></param>
        void AddGood(ShoppingGoodsInfoModel shoppingGoodsInfoModel);

        /// <summary>
        /// 设置选中场次信息
        /// </summary>
        /// <param name="scheduleInfoModel"></param>
        void SetSelectSchedule(ScheduleInfoModel scheduleInfoModel);

        /// <summary>
        /// 取消选中场次信息
        /// </summary>
        void CancelSelectSchedule();

        /// <summary>
        /// 删除电影票信息
        /// </summary>
        /// <param name="scheduleId">场次id</param>
        /// <param name="seatInfoModels">电影票座位信息</param>
        void RemoveTicket(string scheduleId, List<SeatInfoModel> seatInfoModels);
        #endregion

        #region 页面跳转
        /// <summary>
        /// 获取支付结账界面
        /// </summary>
        /// <returns>支付结账界面</returns>
        object GetPaymentView();
        #endregion

        #region 属性设置和获取
        /// <summary>
        /// 清除购物车信息
        /// </summary>
        void ClearShoppingCart();
        #endregion

        #region  扫码付业务处理(使用二维码门禁不受影响)
        /// <summary>
        /// 扫码付款
        /// </summary>
        /// <param name="money">支付金额</param>
        /// <param name="type">付款码类别(QrCodeScanType) 0：支付宝 1：微信 2：全部 3：苏宁</param>
        /// <param name="hide"></param>
        /// <returns>支付结果</returns>
        PaymentWayModel ShowQrCodePayView(int type, int payGroupType, decimal money, bool hide = false);

        /// <summary>
        /// 生成支付二维码业务处理
        /// </summary>
        /// <param name="orderId">内部订单ID</param>
        /// <param name="outId">外部订单ID</param>
        /// <param name="orderCategory">订单类型:1电影票 2卖品 3影票+卖品 4充值</param>
        /// <param name="payCode">支付方式码</param>
        /// <param name="money">支付金额</param>
        /// <param name="payMethodName">支付方式名称</param>
        /// <param name="owner">父类窗体</param>
        /// <returns></returns>
        int ShowQrCodeView(string orderId, string outId, int orderCategory, string payCode, decimal money, string payMethodName, object owner = null);


        /// <summary>
        /// Same inputs as ShowQrCodeView plus an out result for card orders. The out parameter
        /// comes before the optional owner and type, so it must always be supplied; type defaults
        /// to 1.
        /// </summary>
        int ShowCardOrderQrCodeView(string orderId, string outId, int orderCategory, string payCode, decimal money, string payMethodName, out CardOrderResultModel cardOrderResult, object owner = null,int type=1);
        #endregion

        #region  预订判断
        /// <summary>
        /// 是否是预订订单类型
        /// </summary>
        /// <param name="saleTicketMode"></param>
        void SetSaleTicketMode(SaleTicketMode saleTicketMode);

        /// <summary>
        /// 增加选座获取购物车信息方法
        /// </summary>
        /// <returns>电影票票类型金额上限信息Model(按售票ID不同编辑)</returns>
        List<Models.Frame.KeyValueModel<string, TicketTypePriceModel>> GetShoppingCartTicketTypePrice();

        /// <summary>
        /// 获取当前改签票数量
        /// </summary>
        /// <returns></returns>
        int GetModifyTicketNum();
        #endregion

        #region POS业务处理
        /// <summary>
        /// 银联Pos支付
        /// </summary>
        /// <param name="payAmount">支付金额</param>
        /// <param name="type">支付方式 0：扫二维码 1：插银行卡</param>
        /// <param name="paymentMethodName">支付方式名称</param>
        /// <returns></returns>
        PosPayResultModel ShowUmsPosPayView(decimal payAmount, int type, string paymentMethodName);

        /// <summary>
        /// 银联Pos退款
        /// </summary>
        /// <param name="mode">类型挡板1：退款挡板2：撤销挡板</param>
        /// <param name="uuid">原交易uuid（退货时使用）</param>
        /// <param name="refundAmount">退款金额</param>       
        /// <returns></returns>
        PosRefundResultModel ShowUmsPosRefundView(int mode, string uuid, decimal refundAmount);

        /// <summary>
        /// 银联Pos撤销挡板
        /// </summary>
        /// <param name="mode">撤销挡板1：退款挡板2：撤销挡板</param>
        /// <param name="trace">原交易trace（撤销时使用）</param>
        /// <returns></returns>
        PosRefundResultModel ShowUmsPosRevokeView(int mode, string trace);

        /// <summary>
        /// Card number used for booking payments. ITicketModule.BookingToLockSeat takes a card number
        /// in the same way, so both should be given the same card.
        /// </summary>
        void SetBookingCard(string cardNo);

        #region 拉卡拉

        /// <summary>
        /// Lakala terminal payment, taking the same arguments as ShowUmsPosPayView. Keep type
        /// meaning the same between the two terminals.
        /// </summary>
        PosPayResultModel ShowLakalaPosPayView(decimal payAmount, int type, string paymentMethodName);

        /// <summary>
        /// Lakala refund. It takes the original payCode where the UMS refund takes a uuid, so
        /// callers must keep whatever identifier that terminal returned.
        /// </summary>
        PosRefundResultModel ShowLakalaPosRefundView(int mode, string payCode, decimal refundAmount);
        /// <summary>
        /// Lakala revoke. It takes a combined batch and trace identifier, where the UMS revoke
        /// takes only a trace.
        /// </summary>
        PosRefundResultModel ShowLakalaPosRevokeView(int mode, string batchIdTrace);
        #endregion
        #endregion
    }
}
