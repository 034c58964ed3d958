/*
 * Holds one seat's chosen ticket type and the parts of its price, and derives TotalFee from them.
 * Any setter that can change TotalFee raises it too, so bound seat amounts refresh. Those setters
 * raise on every assignment, even when the value is unchanged.
 */
using GalaSoft.MvvmLight;

namespace SolnoVo.Modules.Pay.Model
{
    /// <summary>
    /// 购物车座位票类型价格Model
    /// </summary>
    public class ShoppingCartTicketTypePriceModel : ObservableObject
    {
        private decimal _realPrice;
        private bool _isManualModify;
        private bool _cardPrivilege;
        private bool _isMarketing;
        private bool _isMemberPoint;
        private int _ponitNum;
        private string _activityName;

        public string TicketTypeId { get; set; }
        public string TicketTypeName { get; set; }
        /// <summary>
        /// These three price parts are plain auto-properties with no notification, so changing them
        /// after binding doesn't refresh TotalFee.
        /// </summary>
        public decimal TicketTypePrice { get; set; }
        public decimal AreaPrice { get; set; }
        public decimal AreaServiceFee { get; set; }

        /// <summary>
        /// 实价
        /// </summary>
        public decimal RealPrice
        {
            get { return _realPrice; }
            set
            {
                // TotalFee returns RealPrice whenever an override flag is set, so RealPrice raises
                // TotalFee as well.
                _realPrice = value;
                RaisePropertyChanged(() => RealPrice);
                RaisePropertyChanged(() => TotalFee);
            }
        }

        /// <summary>
        /// 是否手动修改金额
        /// </summary>
        public bool IsManualModify
        {
            get { return _isManualModify; }
            set
            {
                _isManualModify = value;
                RaisePropertyChanged(() => IsManualModify);
                RaisePropertyChanged(() => TotalFee);
            }
        }

        /// <summary>
        /// 是否应用卡权益
        /// </summary>
        public bool CardPrivilege
        {
            get { return _cardPrivilege; }
            set
            {
                _cardPrivilege = value;
                RaisePropertyChanged(() => CardPrivilege);
                RaisePropertyChanged(() => TotalFee);
            }
        }

        /// <summary>
        /// 是否使用优惠券
        /// </summary>
        public bool CouponPromo { get; set; }

        /// <summary>
        /// 是否参加营销活动
        /// </summary>
        public bool IsMarketing
        {
            get { return _isMarketing; }
            set
            {
                _isMarketing = value;
                RaisePropertyChanged(() => IsMarketing);
                RaisePropertyChanged(() => TotalFee);
            }
        }

        public string ActivityCode { get; set; }

        public string ActivityName
        {
            get { return _activityName; }
            set
            {
                _activityName = value;
                // ActivityName doesn't enter TotalFee, so only its own change is raised.
                RaisePropertyChanged(() => ActivityName);
            }
        }

        /// <summary>
        /// 是否使用积分兑换
        /// </summary>
        public bool IsMemberPoint
        {
            get { return _isMemberPoint; }
            set
            {
                _isMemberPoint = value;
                RaisePropertyChanged(() => IsMemberPoint);
                RaisePropertyChanged(() => TotalFee);
            }
        }

        /// <summary>
        /// 需要积分数量
        /// </summary>
        public int PonitNum
        {
            get { return _ponitNum; }
            set
            {
                _ponitNum = value;
                RaisePropertyChanged(() => PonitNum);
            }
        }

        /// <summary>
        /// 物品ID
        /// </summary>
        public string MerchandiseId { get; set; }

        /// <summary>
        /// 座位金额:手动改价、卡权益、营销活动或积分兑换时为实价,否则为票价+区域价+服务费
        /// </summary>
        public decimal TotalFee
        {
            get
            {
                // Any one flag switches to RealPrice. With price 40, area 5 and fee 3, the seat
                // normally costs 48, but under a card privilege with RealPrice 30 it costs 30.
                // CouponPromo is not one of these flags.
                if (IsManualModify || CardPrivilege || IsMarketing || IsMemberPoint)
                {
                    return RealPrice;
                }
                return TicketTypePrice + AreaPrice + AreaServiceFee;
            }
        }
    }
}
