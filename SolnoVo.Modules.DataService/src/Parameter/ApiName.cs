/*
 * Lists the remote method names as public static strings, one field per operation, grouped loosely
 * into seats, schedules, orders, member cards, goods, finance, access control and reports. Every
 * value except the one behind YKSE_COMMON_GETTIMESTAMP shares the same dotted prefix followed by
 * an area and an operation. The fields are static and not readonly, so any code can reassign one
 * at run time, and that new value is then seen everywhere in the process.
 */
namespace SolnoVo.Modules.DataService.Parameter
{
    /// <summary>
    /// Field names only roughly follow their values. YKSE_SOLNOVO_ORDER_GETORDERINFOBYORDERNO holds
    /// getOrderInfoByOrderId, YKSE_SOLNOVO_ORDER_GETORDERINFOBYTAKENO holds
    /// getOrderInfoByPrintCode, and TAOBAO_SOLNOVO_ORDER_SUBMITFREECOUPONORDER holds
    /// submitpresentcouponorder. Casing also varies: some values are all lower case, others
    /// camelCase. Copy a value exactly rather than rebuilding it from its field name. Close pairs
    /// differ by one letter and map to different operations, such as
    /// YKSE_SOLNOVO_SEAT_GETRESERVESEAT and YKSE_SOLNOVO_SEAT_GETRESERVESEATS, and the BOOKINGSEAT
    /// pair. YKSE_SOLNOVO_CARD_GETMOBILEUSER and YKSE_SOLNOVO_CARD_GETCARDSBYMOBILE share a
    /// description but hold different values.
    /// </summary>
    public class ApiName
    {
        /// <summary>
        /// An instance holds no state, because every member is static. Constructing one gives
        /// nothing that the class name does not already reach.
        /// </summary>
        public ApiName()
        {

        }

        /// <summary>
        /// 获取座位信息 
        /// </summary>
        public static string YKSE_SOLNOVO_SEAT_GETSEATS = "taobao.lantato.pos.seat.getSeats";

        /// <summary>
        /// 查询场次列表
        /// </summary>
        public static string YKSE_SOLNOVO_SCHEDULE_GETSCHEDULES = "taobao.lantato.pos.schedule.getSchedules";

        /// <summary>
        /// 获取场次信息
        /// </summary>
        public static string YKSE_SOLNOVO_SCHEDULE_GETSCHEDULEINFO = "taobao.lantato.pos.schedule.getScheduleInfo";

        /// <summary>
        /// 获取场次座位列表
        /// </summary>
        public static string YKSE_SOLNOVO_SCHEDULE_GETSCHEDULEAREASEATS = "taobao.lantato.pos.schedule.getScheduleAreaSeats";

        /// <summary>
        /// 获取场次已售座位列表 
        /// </summary>
        public static string YKSE_SOLNOVO_SEAT_GETSCHEDULESOLDSEATS = "taobao.lantato.pos.seat.getScheduleSoldSeats";

        /// <summary>
        /// 根据影院编码查询影片列表
        /// </summary>
        public static string YKSE_SOLNOVO_BASEDATA_GETFILMDIMENSIONALLIST = "taobao.lantato.pos.basedata.getFilmDimensionalList";

        /// <summary>
        /// 分厅查询 
        /// </summary>
        public static string YKSE_SOLNOVO_HALL_GETHALLS = "taobao.lantato.pos.hall.getHalls";

        /// <summary>
        /// 查询退票原因配置列表
        /// </summary>
        public static string YKSE_SOLNOVO_BASEDATA_GETTICKETREFUNDREASONLIST = "taobao.lantato.pos.basedata.getTicketRefundReasonList"; 

        /// <summary>
        /// 查询影票类型配置
        /// </summary>
        public static string YKSE_SOLNOVO_BASEDATA_GETTICKETTYPELIST = "taobao.lantato.pos.basedata.getTicketTypeList";

        /// <summary>
        /// 选座（上锁座位）
        /// </summary>
        public static string YKSE_SOLNOVO_SEAT_LOCKSEATS = "taobao.lantato.pos.seat.lockSeats";

        /// <summary>
        /// 释放座位
        /// </summary>
        public static string YKSE_SOLNOVO_SEAT_RELEASESEATS = "taobao.lantato.pos.seat.releaseseats";

        /// <summary>
        /// 出票订单 
        /// </summary>
        public static string YKSE_SOLNOVO_ORDER_SUBMITORDER = "taobao.lantato.pos.order.submitTicketOrder";

        /// <summary>
        /// 排片出票(post) 
        /// </summary>
        public static string YKSE_SOLNOVO_ORDER_SUBMITSCHEDULEORDER = "taobao.lantato.pos.order.submitScheduleOrder";

        /// <summary>
        /// 根据订单号查询影票订单详细 
        /// </summary>
        public static string YKSE_SOLNOVO_ORDER_GETORDERINFOBYORDERNO = "taobao.lantato.pos.order.getOrderInfoByOrderId";

        /// <summary>
        /// 根据外部编号查询影票订单详细 
        /// </summary>
        public static string YKSE_SOLNOVO_ORDER_GETORDERINFOBYOUTID = "taobao.lantato.pos.order.getOrderInfoByOutId";

        /// <summary>
        /// 根据取票码 
        /// </summary>
        public static string YKSE_SOLNOVO_ORDER_GETORDERINFOBYTAKENO = "taobao.lantato.pos.order.getOrderInfoByPrintCode";

        /// <summary>
        /// 根据座位信息查询订单
        /// </summary>
        public static string YKSE_SOLNOVO_ORDER_GETORDERINFOBYSEATINFO = "taobao.lantato.pos.order.getorderinfobyseatinfo";

        /// <summary>
        /// 出优惠券订单
        /// </summary>
        public static string YKSE_SOLNOVO_ORDER_SUBMITCOUPONORDER = "taobao.lantato.pos.order.submitCouponOrder";

        /// <summary>
        /// 根据影票号查询影票以及演出信息
        /// </summary>
        public static string YKSE_SOLNOVO_ORDER_GETORDERINFOBYTICKETNO = "taobao.lantato.pos.order.getOrderInfoByTicketNo";

        /// <summary>
        /// 申请退票 
        /// </summary>
        public static string YKSE_SOLNOVO_ORDER_REFUNDORDER = "taobao.lantato.pos.order.refundOrder";

        /// <summary>
        /// 已申请退票列表 
        /// </summary>
        public static string YKSE_SOLNOVO_ORDER_GETAPPLIEDREFUNDORDERLIST = "taobao.lantato.pos.order.getAppliedRefundOrderList";

        /// <summary>
        /// 重推退票单 
        /// </summary>
        public static string YKSE_SOLNOVO_ORDER_RESENDREFUNDORDERAPPLY = "taobao.lantato.pos.order.resendRefundOrderApply";

        /// <summary>
        /// 影票核销
        /// </summary>
        public static string YKSE_SOLNOVO_TICKET_VERIFYTICKET = "taobao.lantato.pos.ticket.verifyTicket";

        /// <summary>
        /// 过销售订单
        /// </summary>
        public static string YKSE_SOLNOVO_ORDER_PASTSALE = "taobao.lantato.pos.order.pastSale";

        /// <summary>
        /// 查询过销售申请 
        /// </summary>
        public static string YKSE_SOLNOVO_ORDER_GETPASTSALEAPPLY = "taobao.lantato.pos.order.getPastSaleApply";

        /// <summary>
        /// 重推过销售单
        /// </summary>
        public static string YKSE_SOLNOVO_ORDER_RESENDPASTSALEAPPLY = "taobao.lantato.pos.order.resendpastsaleapply";

        /// <summary>
        /// 系统登录
        /// </summary>
        public static string YKSE_SOLNOVO_ACL_LOGIN = "taobao.lantato.pos.acl.login";

        /// <summary>
        /// 检查用户当日是否已登录班次
        /// </summary>
        public static string YKSE_SOLNOVO_FINANCE_CHECKEMPHASEFFECTIVESHIFTINBUSINESSDAY = "taobao.lantato.pos.finance.checkEmpHasEffectiveShiftInBusinessDay";

        /// <summary>
        /// 检查自动创建班次 
        /// </summary>
        public static string YKSE_SOLNOVO_FINANCE_CHECKANDCREATEEMPSHIFTIFHASAUTOCREATERIGHT = "taobao.lantato.pos.finance.createshiftifautocreate";

        /// <summary>
        /// 授权
        /// </summary>
        public static string YKSE_SOLNOVO_ACL_AUTH = "taobao.lantato.pos.acl.auth";

        /// <summary>
        /// 读卡授权
        /// </summary>
        public static string YKSE_SOLNOVO_ACL_BINDCARDAUTH = "taobao.lantato.pos.acl.bindCardAuth";

        /// <summary>
        /// 影票打印成功累加打印次数
        /// </summary>
        public static string YKSE_SOLNOVO_TICKET_ADDTICKETPRINTCOUNT = "taobao.lantato.pos.ticket.addTicketPrintCount";

        /// <summary>
        /// 获取Pos机信息 
        /// </summary>
        public static string YKSE_SOLNOVO_CHANNEL_GETCINEMAPOSINFO = "taobao.lantato.pos.channel.getCinemaPosInfo";

        /// <summary>
        /// 根据影院LinkId获取影院会员卡预设编码 
        /// </summary>
        public static string YKSE_SOLNOVO_CARD_GETCARDPRESETS = "taobao.lantato.pos.card.getCardPresets";

        /// <summary>
        /// 影院会员卡规则列表 
        /// </summary>
        public static string YKSE_SOLNOVO_CARD_GETCARDRULES = "taobao.lantato.pos.card.getCardRules";

        /// <summary>
        /// 根据影院LinkId和编码获取影院会员卡预设编码信息
        /// </summary>
        public static string YKSE_SOLNOVO_CARD_GETCARDPRESET = "taobao.lantato.pos.card.getCardPreset";

        /// <summary>
        /// 添加影院会员卡预设编码 
        /// </summary>
        public static string YKSE_SOLNOVO_CARD_ADDCARDPRESET = "taobao.lantato.pos.card.addCardPreset";

        /// <summary>
        /// 删除影院会员卡预设编码
        /// </summary>
        public static string YKSE_SOLNOVO_CARD_DELCARDPRESET = "taobao.lantato.pos.card.delCardPreset";

        /// <summary>
        /// 根据条件关联会员卡
        /// </summary>
        public static string YKSE_SOLNOVO_CARD_RELATECARD = "taobao.lantato.pos.card.relateCard";

        /// <summary>
        /// 查询影院会员卡会员卡售价规则 
        /// </summary>
        public static string YKSE_SOLNOVO_CARD_GETCARDSALERULE = "taobao.lantato.pos.card.getCardSaleRule";

        /// <summary>
        /// 出会员卡订单 
        /// </summary>
        public static string YKSE_SOLNOVO_ORDER_SUBMITCARDSOLDORDER = "taobao.lantato.pos.order.submitCardSoldOrder";

        /// <summary>
        /// 重新关联会员卡与手机号 
        /// </summary>
        public static string YKSE_SOLNOVO_CARD_AGAINRELATECARD = "taobao.lantato.pos.card.againRelateCard";

        /// <summary>
        /// 根据手机查询手机号所关联的会员卡 
        /// </summary>
        public static string YKSE_SOLNOVO_CARD_GETMOBILEUSER = "taobao.lantato.pos.card.getMobileUser";

        /// <summary>
        /// 查询会员卡列表 
        /// </summary>
        public static string YKSE_SOLNOVO_CARD_GETCARDS = "taobao.lantato.pos.card.getCards";

        /// <summary>
        /// 出会员卡充值订单 
        /// </summary>
        public static string YKSE_SOLNOVO_ORDER_SUBMITCARDRECHARGEORDER = "taobao.lantato.pos.order.submitCardRechargeOrder";

        /// <summary>
        /// 根据卡顾问口令获取点餐appkey
        /// </summary>
        public static string YKSE_SOLNOVO_CARD_GETCARDACCESSTOKEN = "taobao.lantato.pos.card.getCardAccessToken";

        #region 会员卡冻结、解冻、密码重置、挂失

        /// <summary>
        /// 会员卡冻结、解冻
        /// </summary>
        public static string YKSE_SOLNOVO_CARD_FREEZE = "taobao.lantato.pos.card.freeze";
        /// <summary>
        /// 修改会员卡密码
        /// </summary>
        public static string YKSE_SOLNOVO_CARD_MODIFYCARDPASSWORD = "taobao.lantato.pos.card.modifyCardPassword";
        /// <summary>
        /// 会员卡挂失
        /// </summary>
        public static string YKSE_SOLNOVO_CARD_REPORTLOSS = "taobao.lantato.pos.card.reportLoss";

        #endregion 会员卡冻结、解冻、密码重置、挂失

        /// <summary>
        /// 查询影院会员卡会员卡充值规则 
        /// </summary>
        public static string YKSE_SOLNOVO_CARD_GETRECHARGES = "taobao.lantato.pos.card.getRecharges";

        /// <summary>
        /// 查询影院会员卡消费明细 
        /// </summary>
        public static string YKSE_SOLNOVO_CARD_GETPAYLOGS = "taobao.lantato.pos.card.getPayLogs";

        /// <summary>
        /// 出会员卡替换订单 
        /// </summary>
        public static string YKSE_SOLNOVO_ORDER_SUBMITCARDCHANGEORDER = "taobao.lantato.pos.order.submitCardChangeOrder";

        /// <summary>
        /// 会员卡退卡 
        /// </summary>
        public static string YKSE_SOLNOVO_ORDER_REFUNDCARDORDER = "taobao.lantato.pos.order.refundCardOrder";

        /// <summary>
        /// 获取会员卡信息 
        /// </summary>
        public static string YKSE_SOLNOVO_CARD_GETCARD = "taobao.lantato.pos.card.getCard";

        /// <summary>
        /// 换绑会员卡 
        /// </summary>
        public static string YKSE_SOLNOVO_CARD_BINDCARD = "taobao.lantato.pos.card.bindCard";

        /// <summary>
        /// 会员卡积分兑劵下单接口-POST
        /// </summary>
        public static string YKSE_SOLNOVO_ORDER_SUBMITCARDORDER = "taobao.lantato.pos.order.submitCardOrder";

        /// <summary>
        /// 根据条件查询营销活动
        /// </summary>
        public static string YKSE_SOLNOVO_MARKETING_GETCARDACTIVITIES = "taobao.lantato.pos.marketing.getCardActivities";

        /// <summary>
        /// 根据会员卡规则Id查询会员卡售价规则
        /// </summary>
        public static string YKSE_SOLNOVO_CARD_GETCARDSALERULEBYRULEID = "taobao.lantato.pos.card.getCardSaleRuleByRuleId";

        /// <summary>
        /// 会员卡修改绑定手机号，发送验证码
        /// </summary>
        public static string YKSE_SOLNOVO_CARD_SENDUPDATEPWDCAPTCHA = "taobao.lantato.pos.card.sendUpdatePwdCaptcha";

        /// <summary>
        /// 会员卡发送绑定手机号验证码
        /// </summary>
        public static string YKSE_SOLNOVO_CARD_SENDMOBILEVERIFYCAPTCHA = "taobao.lantato.pos.card.sendMobileVerifyCaptcha";

        /// <summary>
        /// 会员卡绑定手机验证码
        /// </summary>
        public static string YKSE_SOLNOVO_CARD__VERIFYMOBILECAPTCHA = "taobao.lantato.pos.card.verifyMobileCaptcha";

        /// <summary>
        /// 会员卡充值订单退款
        /// </summary>
        public static string YKSE_SOLNOVO_ORDER_REFUNDRECHARGEORDER = "taobao.lantato.pos.order.refundRechargeOrder";

        /// <summary>
        /// 会员卡上传照片
        /// </summary>
        public static string YKSE_SOLNOVO_CARD_UPLOADPHOTO = "taobao.lantato.pos.card.uploadPhoto";

        /// <summary>
        /// 会员卡重置（需要huabu上传照片）
        /// </summary>
        public static string YKSE_SOLNOVO_CARD_RESETANYWAY = "taobao.lantato.pos.card.resetAnyway";


        /// <summary>
        /// 查询商超商品列表 
        /// </summary>
        public static string YKSE_SOLNOVO_ISTOR_GETMERCHANDISELIST = "taobao.lantato.pos.istore.getMerchandiseList";



        /// <summary>
        /// 查询商品类目
        /// </summary>
        public static string YKSE_LANTATO_TICKETDS_GOODS_GETGOODSCATEGORY = "taobao.lantato.pos.goods.getgoodscategory";
        /// <summary>
        /// 查询商品列表
        /// </summary>
        public static string YKSE_LANTATO_TICKETDS_GOODS_GETGOODSLIST = "taobao.lantato.pos.goods.getgoodslist";
        /// <summary>
        /// 查询商品详情
        /// </summary>
        public static string YKSE_LANTATO_TICKETDS_GOODS_GETGOODSINFO = "taobao.lantato.pos.goods.getgoodsinfo";
        /// <summary>
        /// 查询固定规格商品详情
        /// </summary>
        public static string YKSE_LANTATO_TICKETDS_GOODS_GETGOODSSETTINGINFO = "taobao.lantato.pos.goods.getgoodssettinginfo";
        /// <summary>
        /// 根据指定的组合商品套餐ID，查询组合商品详情
        /// </summary>
        public static string YKSE_LANTATO_TICKETDS_GOODS_GETPACKAGEINFO = "taobao.lantato.pos.goods.getpackageinfo";
        /// <summary>
        /// 查询热销商品列表
        /// </summary>
        public static string YKSE_LANTATO_TICKETDS_GOODS_GETHOTSALEGOODSLIST = "taobao.lantato.pos.goods.gethotsalegoodslist";

        /// <summary>
        /// 商品+直销券混合出票（POST）
        /// </summary>
        public static string YKSE_SOLNOVO_ORDER_SUBMITMIXORDER = "taobao.lantato.pos.order.submitMixOrder";
        /// <summary>
        /// 提交商品直销下单,订单完成（SUCCESS）状态算最终结果。
        /// </summary>
        public static string YKSE_SOLNOVO_ORDER_SUBMITGOODSORDER = "taobao.lantato.pos.order.submitGoodsOrder";
        /// <summary>
        /// 根据订单号查询订单信息
        /// </summary>
        public static string YKSE_SOLNOVO_ORDER_GETGOODSORDERINFO = "taobao.lantato.pos.order.getGoodsOrderInfo";
        /// <summary>
        /// 申请商品退单,订单完成（SUCCESS）状态算最终结果。
        /// </summary>
        public static string YKSE_SOLNOVO_ORDER_REFUNDGOODS = "taobao.lantato.pos.order.refundGoods";
        /// <summary>
        /// 商品提货,订单完成（SUCCESS）状态算最终结果。
        /// </summary>
        public static string YKSE_SOLNOVO_ORDER_PICKUPGOODS = "taobao.lantato.pos.order.pickupGoods";
        /// <summary>
        /// 根据订单查询影院销售的商品和直销券订单列表
        /// </summary>
        public static string YKSE_SOLNOVO_ORDER_GETGOODSORDERINFOLIST = "taobao.lantato.pos.order.getgoodsorderinfolistpage";

        /// <summary>
        /// 查询商品订单统计
        /// </summary>
        public static string YKSE_SOLNOVO_ORDER_GETGOODSREPORT = "taobao.lantato.pos.order.getGoodsReport";

        /// <summary>
        /// 查询工作站列表
        /// </summary>
        public static string YKSE_SOLNOVO_BASEDATA_GETWORKSTATIONLIST = "taobao.lantato.pos.basedata.getWorkstationList";

        /// <summary>
        /// 统计pos机交易金额
        /// </summary>
        public static string YKSE_SOLNOVO_FINANCE_GETPOSMONEYTOTAL = "taobao.lantato.pos.finance.getposmoneytotal";

        /// <summary>
        /// 查询取款记录
        /// </summary>
        public static string YKSE_SOLNOVO_FINANCE_GETPULLMONEYLIST = "taobao.lantato.pos.finance.getPullMoneyList";


        /// <summary>
        /// POS添加提款记录
        /// </summary>
        public static string YKSE_SOLNOVO_FINANCE_POSADDPULLMONEY = "taobao.lantato.pos.finance.posAddPullMoney";
        /// <summary>
        /// 查询订单状态信息
        /// </summary>
        public static string YKSE_SOLNOVO_ORDER_GETORDERSTATUSINFO = "taobao.lantato.pos.order.getOrderStatusInfo";
        /// <summary>
        /// 营销活动调用计算
        /// </summary>
        public static string YKSE_SOLNOVO_ORDER_PROMOCALCULATE = "taobao.lantato.pos.order.promoCalculate";
        /// <summary>
        /// 取消订单发起在未知时修改订单状态为失败。
        /// </summary>
        public static string YKSE_SOLNOVO_ORDER_CANCELORDER = "taobao.lantato.pos.order.cancelorder";
        /// <summary>
        /// 确认会员卡订单
        /// </summary>
        public static string YKSE_SOLNOVO_CARD_CONFIRMSALEORDER = "taobao.lantato.pos.card.confirmSaleOrder";
        /// <summary>
        /// 确认会员卡充值订单
        /// </summary>
        public static string YKSE_SOLNOVO_CARD_CONFIRMCHARGEORDER = "taobao.lantato.pos.card.confirmChargeOrder";
        /// <summary>
        /// 确认会员卡充值退款订单
        /// </summary>
        public static string YKSE_SOLNOVO_CARD_CONFIRMREFUNDCHARGEORDER = "taobao.lantato.pos.card.confirmRefundChargeOrder";
        /// <summary>
        /// 收银台获取支付方式分组
        /// </summary>
        public static string YKSE_LANTATO_INTERNALCHANNEL_LARKPORTAL_GETPAYMENTMETHODGROUP = "taobao.lantato.pos.larkportal.getpaymentmethodgroup";
        /// <summary>
        /// 查询补贴方列表
        /// </summary>
        public static string YKSE_SOLNOVO_BASEDATA_GETSUBSIDYPARTYLIST = "taobao.lantato.pos.basedata.getSubsidyPartyList";

        /// <summary>
        /// 修改员工登录密码
        /// </summary>
        public static string YKSE_SOLNOVO_ACL_MODIFYSELFPWD = "taobao.lantato.pos.acl.modifySelfPwd";

        #region 预订相关操作

        /// <summary>
        /// 预订座位
        /// </summary>
        public static string YKSE_SOLNOVO_SEAT_RESERVESEATS = "taobao.lantato.pos.seat.reserveSeats";
        /// <summary>
        /// 根据预定号取预定座位信息
        /// </summary>
        public static string YKSE_SOLNOVO_SEAT_GETRESERVESEAT = "taobao.lantato.pos.seat.getReserveSeat";

        /// <summary>
        /// 释放预订座位
        /// </summary>
        public static string YKSE_SOLNOVO_SEAT_RELEASERESERVESEATS = "taobao.lantato.pos.seat.releaseReserveSeats";

        /// <summary>
        /// 释放场次锁定的预定座位
        /// </summary>
        public static string YKSE_SOLNOVO_SEAT_RELEASESCHEDULERESERVESEATS = "taobao.lantato.pos.seat.releaseScheduleReserveSeats";
        /// <summary>
        /// 上锁预定座位
        /// </summary>
        public static string YKSE_SOLNOVO_SEAT_LOCKRESERVESEATS = "taobao.lantato.pos.seat.lockReserveSeats";
        /// <summary>
        /// 查询有效的打印布局布局
        /// </summary>
        public static string YKSE_SOLNOVO_BASEDATA_GETAVALIABLETICKETLAYOUT = "taobao.lantato.pos.basedata.getAvaliableTicketLayout";

        /// <summary>
        /// 根据策略编号查询影院客显信息
        /// </summary>
        public static string YKSE_SOLNOVO_BASEDATA_GETCLIENTSCREEN = "taobao.lantato.pos.basedata.getClientScreen";

        /// <summary>
        /// 查询影片的详细信息
        /// </summary>
        public static string YKSE_SOLNOVO_BASEDATA_GETFILMDETAIL = "taobao.lantato.pos.basedata.getFilmDetail";

        #endregion

        /// <summary>
        /// 第三方发起的兑换券查询
        /// </summary>
        public static string YKSE_SOLNOVO_THIRDCOUPONQUERY = "taobao.lantato.pos.thirdCouponQuery";
        /// <summary>
        /// 查询订单返回地址
        /// </summary>
        public static string YKSE_SOLNOVO_ORDER_GETORDERDETAILBYORDERID = "taobao.lantato.pos.order.getOrderDetailByOrderId";
        /// <summary>
        /// 重置会会员卡芯片/磁条
        /// </summary>
        public static string YKSE_SOLNOVO_CARD_RESETCHIPCODE = "taobao.lantato.pos.card.resetChipCode";

        /// <summary>
        /// 查询兑换券信息 
        /// </summary>
        public static string YKSE_COUPON_QUERYCOUPONINFOLIST = "taobao.lantato.pos.coupon.queryCouponInfoList";

        /// <summary>
        /// 第三方发起兑换券重发
        /// </summary>
        public static string YKSE_COUPON_PARTNER_REISSUE = "taobao.lantato.pos.coupon.reissue";

        /// <summary>
        /// 查询账户基本信息 
        /// </summary>
        public static string YKSE_SOLNOVO_CARD_GETACCOUNTINFO = "taobao.lantato.pos.card.getAccountInfo";

        /// <summary>
        /// 修改账户备注
        /// </summary>
        public static string YKSE_SOLNOVO_CARD_UPDATEACCOUNTINFO = "taobao.lantato.pos.card.updateAccountInfo";

        /// <summary>
        /// 获取班次信息
        /// </summary>
        public static string YKSE_SOLNOVO_FINANCE_GETSHIFTINFO = "taobao.lantato.pos.finance.getShiftInfoByShiftNo";

        /// <summary>
        /// 盲结
        /// </summary>
        public static string YKSE_SOLNOVO_FINANCE_BLINDSETTLEMENT = "taobao.lantato.pos.finance.blindSettlement";

        /// <summary>
        /// 盲交班
        /// </summary>
        public static string YKSE_SOLNOVO_FINANCE_BLINDSHIFTSETTLEMENT = "taobao.lantato.pos.finance.blindShiftSettlement";

        /// <summary>
        /// 校准服务器时间
        /// </summary>
        public static string YKSE_COMMON_GETTIMESTAMP = "taobao.time.get";

        /// <summary>
        /// 退出登录
        /// </summary>
        public static string YKSE_SOLNOVO_ACL_LOGOUT = "taobao.lantato.pos.acl.logout";

        /// <summary>
        /// 经营参考总览
        /// </summary>
        public static string YKSE_SOLNOVO_RPT_INCOME_OPERATING = "taobao.lantato.pos.rpt.income.operating";

        /// <summary>
        /// 商品销售统计
        /// </summary>
        public static string YKSE_SOLNOVO_RPT_GOODS_SALE = "taobao.lantato.pos.rpt.goods.sale";

        /// <summary>
        /// 会员费订单
        /// </summary>
        public static string YKSE_SOLNOVO_ORDER_SUBMITMEMBERSHIPFEEORDER = "taobao.lantato.pos.order.submitMembershipFeeOrder";

        /// <summary>
        /// 第三方提供的，查询会员账户下兑换券的查询接口
        /// </summary>
        public static string YKSE_SOLNOVO_COUPON_QUERYCOUPONLISTBYACCOUNTID = "taobao.lantato.pos.coupon.getcouponsbyaccountid";

        /// <summary>
        /// POS下单必参接口 
        /// </summary>
        public static string YKSE_SOLNOVO_ISTORE_GETMERCHANDISEORDERLIST = "taobao.lantato.pos.istore.getMerchandiseOrderList";

        /// <summary>
        /// 查询营销活动 
        /// </summary>
        public static string YKSE_SOLNOVO_MARKETING_QUERYPACKAGEACTIVITYLIST = "taobao.lantato.pos.marketing.queryPackageActivityList";

        /// <summary>
        /// 根据预定号详情查询预定座位信息
        /// </summary>
        public static string YKSE_SOLNOVO_SEAT_GETRESERVESEATS = "taobao.lantato.pos.seat.getReserveSeats";

        ///<summary>
        ///用户改价出票
        ///</summary>
        public static string YKSE_SOLNOVO_ORDER_SUBMITTICKETORDERCHANGEPRICE = "taobao.lantato.pos.order.submitTicketOrderChangePrice";

        /// <summary>
        /// 根据手机查询手机号所关联的会员卡 
        /// </summary>
        public static string YKSE_SOLNOVO_CARD_GETCARDSBYMOBILE = "taobao.lantato.pos.card.getCardsByMobile";

        /// <summary>
        /// 会员卡升级规则提示 
        /// </summary>
        public static string YKSE_SOLNOVO_CARD_GETCARDRULEGRADENOTICE = "taobao.lantato.pos.card.getCardRuleGradeNotice";

        /// <summary>
        /// 会员卡从装修版到匠心版的升级提示 
        /// </summary>
        public static string YKSE_SOLNOVO_CARD_GETCARDRULEUPGRADENOTICE = "taobao.lantato.pos.card.getCardRuleUpgradeNotice";

        /// <summary>
        /// 查询商品
        /// </summary>
        public static string YKSE_SOLNOVO_MARKETING_QUERYMERCHANDISEINFO = "taobao.lantato.pos.marketing.queryMerchandiseInfo";

        /// <summary>
        /// 转换规则订单
        /// </summary>
        public static string YKSE_SOLNOVO_ORDER_SUBMITTRANSFERCARDORDER = "taobao.lantato.pos.order.submitTransferCardOrder";

        /// <summary>
        /// 改价商品下单 
        /// </summary>
        public static string YKSE_SOLNOVO_ORDER_SUBMITGOODSORDERCHANGEPRICE = "taobao.lantato.pos.order.submitGoodsOrderChangePrice";

        /// <summary>
        ///混合改价订单
        /// </summary>
        public static string YKSE_SOLNOVO_ORDER_SUBMITMIXORDERCHANGEPRICE = "taobao.lantato.pos.order.submitMixOrderChangePrice";

        /// <summary>
        /// 修改会员卡规则
        /// </summary>
        public static string YKSE_SOLNOVO_CARD_MODIFYCARDRULE = "taobao.lantato.pos.card.modifyCardRule";

        /// <summary>
        /// 修改会员卡绑定手机
        /// </summary>
        public static string YKSE_SOLNOVO_CARD_MODIFYMOBILE = "taobao.lantato.pos.card.modifyMobile";

        /// <summary>
        /// 赠送积分 
        /// </summary>
        public static string YKSE_SOLNOVO_CIF_POINT_PRESENTED = "taobao.lantato.pos.cif.point.presented";
        /// <summary>
        /// 查询积分订单详情 
        /// </summary>
        public static string YKSE_SOLNOVO_CIF_POINT_ORDERDETAILQUERY = "taobao.lantato.pos.cif.point.orderDetailQuery";

        /// <summary>
        /// 同一工号在其他POS上登录，是否踢掉其他POS登录的状态
        /// </summary>
        public static string YKSE_SOLNOVO_FINANCE_FORCELOGOUTOTHERPOSACCOUNT = "taobao.lantato.pos.finance.forceLogoutOtherPosAccount";
        /// <summary>
        /// 检查该工号是否在其他POS机登录
        /// </summary>
        public static string YKSE_SOLNOVO_FINANCE_EXISTOTHERACCOUNTPOSONLINE = "taobao.lantato.pos.finance.exotheraccposonline";


        #region 分配读卡授权
        /// <summary>
        /// 获取 读卡授权码 列表
        /// </summary>
        public static string YKSE_SOLNOVO_ACL_QUERYCARDAUTHLIST = "taobao.lantato.pos.acl.queryCardAuthList";

        /// <summary>
        /// 提交分配  读卡授权码
        /// </summary>
        public static string YKSE_SOLNOVO_ACL_CARDAUTH = "taobao.lantato.pos.acl.cardAuth";
        #endregion


        #region 预售座位接口
        /// <summary>
        /// 预售下单，发送未出票预订单 
        /// </summary>
        public static string YKSE_SOLNOVO_SEAT_BOOKINGSEATS = "taobao.lantato.pos.seat.bookingSeats";
        /// <summary>
        /// 上锁预售座位 
        /// </summary>
        public static string YKSE_SOLNOVO_SEAT_LOCKBOOKINGSEATS = "taobao.lantato.pos.seat.lockBookingSeats";
        /// <summary>
        /// 释放预售座位
        /// </summary>
        public static string YKSE_SOLNOVO_SEAT_RELEASEBOOKINGSEATS = "taobao.lantato.pos.seat.releaseBookingSeats";
        /// <summary>
        /// 查询预售座位列表 
        /// </summary>
        public static string YKSE_SOLNOVO_SEAT_GETBOOKINGSEAT = "taobao.lantato.pos.seat.getBookingSeat";

        /// <summary>
        /// 查询预售方案详情 
        /// </summary>
        public static string YKSE_SOLNOVO_SEAT_GETBOOKINGSEATS = "taobao.lantato.pos.seat.getBookingSeats";
        #endregion

        /// <summary>
        /// 检查Token是否过期
        /// </summary>
        public static string YKSE_SOLNOVO_ACL_CHECKTOKEN = "taobao.lantato.pos.acl.checktoken";
        /// <summary>
        /// 重置会员卡密码
        /// </summary>
        public static string YKSE_SOLNOVO_CARD_RESETCARDPASSWORD = "taobao.lantato.pos.card.resetCardPassword";

        /// <summary>
        ///通过leaseCode查询PrintApp信息
        /// </summary>
        public static string TAOBAO_SOLNOVO_LARKPORTAL_GETDATAFLOWBYLEASECODE = "taobao.lantato.pos.larkportal.getdataflowbyleasecode";

        /// <summary>
        /// 查询影院打印配置
        /// </summary>
        public static string YKSE_SOLNOVO_LARKPORTAL_QUERYPRINTSET = "taobao.lantato.pos.larkportal.queryprintset";
        /// <summary>
        /// 查询赠送优惠券活动基本信息列表
        /// </summary>
        public static string TAOBAO_SOLNOVO_MARKETING_GETFREECOUPONACTIVITYLIST = "taobao.lantato.pos.marketing.getfreecouponactivitylist";
        /// <summary>
        /// 赠送优惠券下单(POST)
        /// </summary>
        public static string TAOBAO_SOLNOVO_ORDER_SUBMITFREECOUPONORDER = "taobao.lantato.pos.order.submitpresentcouponorder";
        /// <summary>
        /// 查询账户
        /// </summary>
        public static string TAOBAO_SOLNOVO_ACCOUNT_QUERYBYMOBILEORIDCARD = "taobao.lantato.pos.account.querybymobileoridcard";
        /// <summary>
        /// 查询会员卡卡表
        /// </summary>
        public static string TAOBAO_SOLNOVO_CARD_NOCARDCONFIGQUERY = "taobao.lantato.pos.card.posconfigquery";
        /// <summary>
        /// 查询读卡授权配置
        /// </summary>
        public static string TAOBAO_SOLNOVO_LARKPORTAL_QUERYAUTHCARDSET = "taobao.lantato.pos.larkportal.queryauthcardset";
        /// <summary>
        /// 查询会员卡订单
        /// </summary>
        public static string TAOBAO_SOLNOVO_CARD_GETORDERS = "taobao.lantato.pos.card.getorders";
    }
}
