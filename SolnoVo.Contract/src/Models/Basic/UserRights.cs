namespace SolnoVo.Contract.Models.Basic
{
    public class UserRights
    {
        
        /// <summary>
        /// POS票务选座权限
        /// </summary>
        public const string POS_TICKET_SEAT_PICKING = "POS_TICKET_SEAT_PICKING";
        
        /// <summary>
        /// POS商品销售权限
        /// </summary>
        public const string POS_GOODS_SALES = "POS_GOODS_SALES";
        
        /// <summary>
        /// POS商品预约权限
        /// </summary>
        public const string POS_GOODS_RESERVATIONS = "POS_GOODS_RESERVATIONS";
        
        /// <summary>
        /// POS会员开卡权限
        /// </summary>
        public const string POS_MEMBER_ACTIVATE = "POS_MEMBER_ACTIVATE";
        
        /// <summary>
        /// POS会员充值权限
        /// </summary>
        public const string POS_MEMBER_RECHARGE = "POS_MEMBER_RECHARGE";
        
        /// <summary>
        /// POS会员管理权限
        /// </summary>
        public const string POS_MEMBER_MANAGER = "POS_MEMBER_MANAGER";
        
        /// <summary>
        /// POS会员办理权限
        /// </summary>
        public const string POS_MEMBER_FORMULATE = "POS_MEMBER_FORMULATE";
        
        /// <summary>
        /// POS会员-修改会员信息-修改权限
        /// </summary>
        public const string POS_MEMBER_MODIFY_MEMBERINFO = "POS_MEMBER_MODIFY_MEMBERINFO";
        
        /// <summary>
        /// POS会员升级权限
        /// </summary>
        public const string POS_MEMBER_ACTIVATION = "POS_MEMBER_ACTIVATION";
        
        /// <summary>
        /// POS会员-修改会员费审核权限
        /// </summary>
        public const string POS_MEMBER_MODIFY_MEMBERFISPFEE_AUTH = "POS_MEMBER_MODIFY_MEMBERFISPFEE_AUTH";
        
        /// <summary>
        /// POS会员-无卡充值权限
        /// </summary>
        public const string POS_MEMBER_NO_CARD_RECHARGE = "POS_MEMBER_NO_CARD_RECHARGE";
        
        /// <summary>
        /// POS会员退款权限
        /// </summary>
        public const string POS_MEMBER_REFUND = "POS_MEMBER_REFUND";
        
        /// <summary>
        /// POS会员-退款审核权限
        /// </summary>
        public const string POS_MEMBER_REFUND_AUTH = "POS_MEMBER_REFUND_AUTH";
        
        /// <summary>
        /// POS其他功能-票务取票权限
        /// </summary>
        public const string POS_OTHERS_TICKET_PICK = "POS_OTHERS_TICKET_PICK";
        
        /// <summary>
        /// POS其他功能-票务查票权限
        /// </summary>
        public const string POS_OTHERS_TICKET_CHECK = "POS_OTHERS_TICKET_CHECK";
        
        /// <summary>
        /// POS其他功能-其他票务功能-退款权限
        /// </summary>
        public const string POS_OTHERS_TICKET_REFUND = "POS_OTHERS_TICKET_REFUND";
        
        /// <summary>
        /// POS其他功能-其他票务功能-退款审核权限
        /// </summary>
        public const string POS_OTHERS_TICKET_REFUND_AUTH = "POS_OTHERS_TICKET_REFUND_AUTH";
        
        /// <summary>
        /// POS票务改签权限
        /// </summary>
        public const string POS_OTHERS_TICKET_ACTUALIZAR = "POS_OTHERS_TICKET_ACTUALIZAR";
        
        /// <summary>
        /// POS商品取货权限
        /// </summary>
        public const string POS_OTHERS_GOODS_PICK = "POS_OTHERS_GOODS_PICK";
        
        /// <summary>
        /// POS其他功能-其他商品功能-退款权限
        /// </summary>
        public const string POS_OTHERS_GOODS_REFUND = "POS_OTHERS_GOODS_REFUND";
        
        /// <summary>
        /// POS其他功能-其他商品功能-退款审核权限
        /// </summary>
        public const string POS_OTHERS_GOODS_REFUND_AUTH = "POS_OTHERS_GOODS_REFUND_AUTH";
        
        /// <summary>
        /// POS其他功能-其他功能-重打权限
        /// </summary>
        public const string POS_OTHERS_AGAIN_PRINT = "POS_OTHERS_AGAIN_PRINT";

        #region 退款及改签审核
        
        /// <summary>
        /// 票務退款权限
        /// </summary>
        public const string POS_OTHERS_TICKET_REFUND_MANAGER = "POS_OTHERS_TICKET_REFUND_MANAGER";
        
        /// <summary>
        /// 票務改簽权限
        /// </summary>
        public const string POS_OTHERS_TICKET_ACTUALIZAR_MANAGER = "POS_OTHERS_TICKET_ACTUALIZAR_MANAGER";
        
        /// <summary>
        /// POS其他功能-拉支付权限
        /// </summary>
        public const string POS_OTHERS_PULL_MONEY = "POS_OTHERS_PULL_MONEY";
        
        /// <summary>
        /// POS其他功能-拉支付权限审核
        /// </summary>
        public const string POS_OTHERS_PULL_MONEY_AUTH = "POS_OTHERS_PULL_MONEY_AUTH";
        
        /// <summary>
        /// POS点击"设置-打印机"
        /// </summary>
        public const string POS_SETTING_PRINTER = "POS_SETTING_PRINTER";
        
        #endregion
        
          /// <summary>
        /// POS点击"读卡器"
        /// </summary>
        public const string POS_SETTING_CARDREADER = "POS_SETTING_CARDREADER";
        
        /// <summary>
        /// POS票务订票权限
        /// </summary>
        public const string POS_TICKET_RESERVATION = "POS_TICKET_RESERVATION";
        
        /// <summary>
        /// POS票务订票取票权限
        /// </summary>
        public const string POS_TICKET_RESERVATION_PICK = "POS_TICKET_RESERVATION_PICK";
        
        /// <summary>
        /// POS票务订票释放权限
        /// </summary>
        public const string POS_TICKET_RESERVATION_RELEASE = "POS_TICKET_RESERVATION_RELEASE";
        
        /// <summary>
        /// POS票务重打权限
        /// </summary>
        public const string POS_TICKET_AGAIN_PRINT = "POS_TICKET_AGAIN_PRINT";
        
        /// <summary>
        /// POS票务重打审核权限
        /// </summary>
        public const string POS_TICKET_AGAIN_PRINT_AUTH = "POS_TICKET_AGAIN_PRINT_AUTH";

        /// <summary>
        /// POS找回密码权限
        /// </summary>
        public const string POS_RETRIEVE_PASSWORD = "POS_RETRIEVE_PASSWORD";

        /// <summary>
        /// POS找回密码审核权限
        /// </summary>
        public const string POS_RETRIEVE_PASSWORD_AUTH = "POS_RETRIEVE_PASSWORD_AUTH";
        
        /// <summary>
        /// POS会员更换芯片权限
        /// </summary>
        public const string POS_MEMBER_CHIP = "POS_MEMBER_CHIP";
        
        /// <summary>
        /// POS会员更换芯片审核
        /// </summary>
        public const string POS_MEMBER_CHIP_AUTH = "POS_MEMBER_CHIP_AUTH";
        
        /// <summary>
        /// POS会员-修改会员信息-修改成本审核权限
        /// </summary>
        public const string POS_MEMBER_MODIFY_CHANGECOST_AUTH = "POS_MEMBER_MODIFY_CHANGECOST_AUTH";
        
        /// <summary>
        /// POS会员-修改会员信息-修改会员费审核权限
        /// </summary>
        public const string POS_MEMBER_MODIFY_MEMBERSHIPFEE_AUTH = "POS_MEMBER_MODIFY_MEMBERSHIPFEE_AUTH";
        
        /// <summary>
        /// POS班次允许自动创建班次权限
        /// </summary>
        public const string POS_SHFIT_ALLOW_AUTO_CREATE_SHIFT = "POS_SHFIT_ALLOW_AUTO_CREATE_SHIFT";
        
        /// <summary>
        /// POS班次管理-销售统计权限
        /// </summary>
        public const string POS_SHFIT_SALES_STATISTICS = "POS_SHFIT_SALES_STATISTICS";
        
        /// <summary>
        /// POS班次管理-销售商品明细权限
        /// </summary>
        public const string POS_SHFIT_SALES_GOODS_ITEM = "POS_SHFIT_SALES_GOODS_ITEM";
        
        /// <summary>
        /// POS会员-修改会员-修改会员费审核权限
        /// </summary>
        public const string POS_MEMBER_MODIFY_DESTROYFEE_AUTH = "POS_MEMBER_MODIFY_DESTROYFEE_AUTH";
        
        /// <summary>
        /// POS设置充值金额权限
        /// </summary>
        public const string POS_SETTING_RECHARGEAMOUNT = "POS_SETTING_RECHARGEAMOUNT";
        
        /// <summary>
        /// POS票务修改单价权限
        /// </summary>
        public const string POS_TICKET_CHANGEPRICE = "POS_TICKET_CHANGEPRICE";
        
        /// <summary>
        /// POS票务修改单价审核权限
        /// </summary>
        public const string POS_TICKET_CHANGEPRICE_AUTH = "POS_TICKET_CHANGEPRICE_AUTH";
        
        /// <summary>
        /// POS商品修改单价权限
        /// </summary>
        public const string POS_GOODS_CHANGEPRICE = "POS_GOODS_CHANGEPRICE";

        /// <summary>
        /// POS商品修改单价审核权限
        /// </summary>
        public const string POS_GOODS_CHANGEPRICE_AUTH = "POS_GOODS_CHANGEPRICE_AUTH";

        /// <summary>
        /// POS会员-卡合并
        /// </summary>
        public const string POS_MEMBER_MERGECARD = "POS_MEMBER_MERGECARD";
        
        /// <summary>
        /// POS会员退卡
        /// </summary>
        public const string POS_MEMBER_RETRIEVECARD = "POS_MEMBER_RETRIEVECARD";
        
        /// <summary>
        /// POS会员退卡审核权限
        /// </summary>
        public const string POS_MEMBER_RETURN_AUTH = "POS_MEMBER_RETURN_AUTH";

        /// <summary>
        /// POS会员-修改会员信息-修改审核权限
        /// </summary>
        public const string POS_MEMBER_MODIFY_MEMBERINFO_AUTH = "POS_MEMBER_MODIFY_MEMBERINFO_AUTH";
        
        /// <summary>
        /// POS会员-修改会员费审核权限
        /// </summary>
        public const string POS_MEMBER_MODIFY_MEMBERFEE_AUTH = "POS_MEMBER_MODIFY_MEMBERFEE_AUTH";
        
        /// <summary>
        /// POS会员-修改会员费权限
        /// </summary>
        public const string POS_MEMBER_MODIFY_MEMBERFEE = "POS_MEMBER_MODIFY_MEMBERFEE";
        
        /// <summary>
        /// POS其他功能-票务退款（只能原路退回）
        /// </summary>
        public const string POS_OTHERS_TICKET_ONLY_REFUNDBYORIGINAL = "POS_OTHERS_TICKET_ONLY_REFUNDBYORIGINAL";
        
        /// <summary>
        /// POS其他功能-商品退款（只能原路退回）
        /// </summary>
        public const string POS_OTHERS_GOODS_ONLY_REFUNDBYORIGINAL = "POS_OTHERS_GOODS_ONLY_REFUNDBYORIGINAL";
        
        /// <summary>
        /// POS会员-修改充送协议-修改审核权限
        /// </summary>
        public const string POS_MEMBER_MODIFY_POLICY_AUTH = "POS_MEMBER_MODIFY_POLICY_AUTH";
        
        /// <summary>
        /// POS会员-修改手机号-修改审核权限
        /// </summary>
        public const string POS_MEMBER_MODIFY_MOBILE_AUTH = "POS_MEMBER_MODIFY_MOBILE_AUTH";
        
        /// <summary>
        /// POS月会员送券权限
        /// </summary>
        public const string POS_MEMBER_GIVING_POINTS = "POS_MEMBER_GIVING_POINTS";
        
        /// <summary>
        /// POS月会员送券审核权限
        /// </summary>
        public const string POS_MEMBER_GIVING_POINTS_AUTH = "POS_MEMBER_GIVING_POINTS_AUTH";
        
        /// <summary>
        /// POS退会员充值审核权限
        /// </summary>
        public const string POS_MEMBER_REFURN_RECHARGE_AUTH = "POS_MEMBER_REFURN_RECHARGE_AUTH";

        
        /// <summary>
        /// POS禁止结算权限
        /// </summary>
        public const string POS_SHFIT_NOT_ALLOW_SETTLEMENT = "POS_SHFIT_NOT_ALLOW_SETTLEMENT";
        
        /// <summary>
        /// POS其他功能-绑定员工卡权限
        /// </summary>
        public const string POS_OTHERS_BINDING_EMPLOYEE_CARD = "POS_OTHERS_BINDING_EMPLOYEE_CARD";
        
        /// <summary>
        /// POS其他功能-绑定员工卡权限审核
        /// </summary>
        public const string POS_OTHERS_BINDING_EMPLOYEE_CARD_AUTH = "POS_OTHERS_BINDING_EMPLOYEE_CARD_AUTH";
        
        /// <summary>
        /// POS 票务订票权限
        /// </summary>
        public const string POS_TICKET_BOOKING = "POS_TICKET_BOOKING";

        /// <summary>
        /// POS 票务订票取票权限
        /// </summary>
        public const string POS_TICKET_BOOKING_PICK = "POS_TICKET_BOOKING_PICK";

        /// <summary>
        /// POS 票务订票释放权限
        /// </summary>
        public const string POS_TICKET_BOOKING_RELEASE = "POS_TICKET_BOOKING_RELEASE";
        
        /// <summary>
        /// POS其他功能-礼券权限
        /// </summary>
        public const string POS_OTHERS_GIFTCOUPON = "POS_OTHERS_GIFTCOUPON";
        
        /// <summary>
        /// POS其他功能-礼券审核权限
        /// </summary>
        public const string POS_OTHERS_GIFTCOUPON_AUTH = "POS_OTHERS_GIFTCOUPON_AUTH";
        
        /// <summary>
        /// POS允许0库存卖品售卖时，商品销售页目录点击操作权限
        /// </summary>
        public const string POS_GOODS_CHECKSTOCK="POS_GOODS_CHECKSTOCK";
    }
}
