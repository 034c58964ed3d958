/*
 * Represents one line of the goods shopping cart, which can be a single item or a package built
 * from GoodPackageInfo entries, and works out its price and total for binding. Three flags pick
 * the pricing mode: CardPrivilege, then IsMarketing, then IsMemberPoint. DisplayPrice,
 * DisplayPromoName and TotalMoney are computed on every read from these flags together with
 * RealPrice, OriginalPrice and ItemQuantity. Because they have no backing fields, each setter that
 * changes an input raises PropertyChanged for the computed values that depend on it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SolnoVo.Contract.Models.Good;
using SolnoVo.Infrastructure.Helper;
using GalaSoft.MvvmLight;

namespace SolnoVo.Modules.Pay.Model
{
    /// <summary>
    ///  商品购物车Model
    /// </summary>
    public class GoodShoppingCartModel : ObservableObject
    {
        #region 属性 
        /// <summary>
        /// Raised after ItemQuantity actually changes, with this line as sender and null event
        /// args, so listeners can recompute values across the whole cart.
        /// </summary>
        public event EventHandler ItemQuantityChanged;
        /// <summary>
        /// 商品分类Id
        /// </summary>
        public string CategoryId { get; set; }
        /// <summary>
        /// 商品编码
        /// </summary>
        public string ItemCode { get; set; }
        /// <summary>
        /// 商品名称
        /// </summary>
        public string ItemName { get; set; }
        /// <summary>
        /// 商品类型
        /// </summary>
        public GoodsType ItemType { get; set; }
        /// <summary>
        /// 商品原价
        /// </summary>
        public decimal ItemPrice
        {
            get { return _itemPrice; }
            set
            {
                // Only ItemPrice itself is announced here. Bindings to OriginalPrice, DisplayPrice
                // or TotalMoney pick up a new ItemPrice only when another setter raises them.
                if (_itemPrice != value)
                {
                    _itemPrice = value;
                    RaisePropertyChanged(() => ItemPrice);
                }
            }
        }

        /// <summary>
        /// Unit price before promotions. After a manual price edit the edited RealPrice takes its
        /// place, so TotalMoney and DisplayPrice use the edited value in the plain case too.
        /// </summary>
        public decimal OriginalPrice
        {
            get
            {
                if (IsManualModify)
                {
                    return RealPrice;
                }
                return OriginalestPrice;
            }
        }

        public decimal OriginalestPrice
        {
            get 
            {
                decimal originalPrice = new decimal(0);
                if (GoodPackageInfoList != null)
                {
                    // Each package entry adds ExtraMoney times its quantity, and only the entry
                    // with SortNo 0 also adds InitialPrice. Example: {SortNo 0, InitialPrice 50,
                    // ExtraMoney 0, qty 1} and {SortNo 1, ExtraMoney 5, qty 2} give 50 + 10 = 60.
                    // An empty list gives 0.
                    originalPrice = GoodPackageInfoList.Sum(x => x.ExtraMoney * x.ItemQuantity + (x.SortNo == 0 ? x.InitialPrice : new decimal(0)));
                }
                else
                {
                    // A line without a package list is priced from ItemPrice.
                    originalPrice = ItemPrice;
                }
                return originalPrice;
            }
        }

        /// <summary>
        /// 是否手动修改金额
        /// </summary>
        public bool IsManualModify
        {
            get { return _isManualModify; }
            // Raises notifications on every assignment, even when the value is unchanged. It does
            // not announce IsManualModify or OriginalPrice themselves.
            set
            {
                _isManualModify = value;
                RaisePropertyChanged(() => DisplayPrice);
                RaisePropertyChanged(() => DisplayPromoName);
                RaisePropertyChanged(() => TotalMoney);
            }
        }

        /// <summary>
        /// 商品实价
        /// </summary>
        public decimal RealPrice
        {
            get { return _realPrice; }
            set
            {
                // TotalMoney is raised even when the value is unchanged. RealPrice and
                // DisplayPrice are not announced from here.
                if (_realPrice != value)
                {
                    _realPrice = value;
                }
                RaisePropertyChanged(() => TotalMoney);
            }
        }
        /// <summary>
        /// 是否应用卡权益
        /// </summary>
        public bool CardPrivilege
        {
            get { return _cardPrivilege; }
            // CardPrivilege outranks IsMarketing and IsMemberPoint in DisplayPrice,
            // DisplayPromoName and TotalMoney, so all three are refreshed on every assignment.
            set
            {
                _cardPrivilege = value;
                RaisePropertyChanged(() => TotalMoney);
                RaisePropertyChanged(() => CardPrivilege);
                RaisePropertyChanged(() => DisplayPrice);
                RaisePropertyChanged(() => DisplayPromoName);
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
                RaisePropertyChanged(() => TotalMoney);
                RaisePropertyChanged(() => DisplayPrice);
                RaisePropertyChanged(() => DisplayPromoName);
            }
        }
        /// <summary>
        /// 物品ID
        /// </summary>
        public string MerchandiseId { get; set; }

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
                RaisePropertyChanged(() => TotalMoney);
                RaisePropertyChanged(() => DisplayPrice);
                RaisePropertyChanged(() => DisplayPromoName);
            }
        }

        /// <summary>
        /// 会员标识，是否是会员
        /// </summary>
        public bool MemberFlag { get; set; }
        /// <summary>
        /// 显示金额
        /// </summary>
        public decimal DisplayPrice
        {
            get
            {
                var displayPrice = new decimal(0);
                if (CardPrivilege)
                {
                    // Under card privilege RealPrice holds the whole line amount, so it is divided
                    // back to a unit price and rounded to a whole number. Example: 100 / 3 = 33.33
                    // gives 33, and 2.5 gives 3. An ItemQuantity of 0 throws
                    // DivideByZeroException.
                    displayPrice = Math.Round((RealPrice / ItemQuantity), MidpointRounding.AwayFromZero);
                }
                else
                {

                    // Outside card privilege RealPrice is a unit price. IsMemberPoint has no
                    // effect on the displayed price and falls through to OriginalPrice.
                    if (IsMarketing)
                    {
                        return RealPrice;
                    }
                    return OriginalPrice;
                }
                return displayPrice;
            }
        }
        /// <summary>
        ///  显示会员价格名称
        /// </summary>
        public string DisplayPromoName
        {
            get
            {
                // Labels are checked in priority order: member price, then the activity name, then
                // points. When no mode is set the label is an empty string.
                if (CardPrivilege)
                {
                    return ResourceHelper.ToResourceString("会员价");
                }
                if (IsMarketing)
                {
                    return ActivityName;
                }
                if (IsMemberPoint)
                {
                    return ResourceHelper.ToResourceString("积分");
                }
                return "";
            }

            // The getter does not read the stored value, so the label always comes from the flags.
            set
            {
                _displayPromoName = value;
            }
        }

        /// <summary>
        /// 是否参加营销活动
        /// </summary>
        public bool IsMarketing
        {
            get { return _isMarketing; }
            set
            {
                _isMarketing = value;
                RaisePropertyChanged(() => DisplayPrice);
                RaisePropertyChanged(() => DisplayPromoName);
                RaisePropertyChanged(() => TotalMoney);
            }
        }
        /// <summary>
        /// 活动编号
        /// </summary>
        public string ActivityCode { get; set; }
        /// <summary>
        /// 活动名
        /// </summary>
        public string ActivityName
        {
            get { return _activityName; }

            set
            {
                _activityName = value;
                RaisePropertyChanged(() => DisplayPromoName);
            }
        }

        /// <summary>
        /// 总金额
        /// </summary>
        public decimal TotalMoney
        {
            get
            {
                // Card privilege returns RealPrice unchanged because it already holds the line
                // amount. Marketing and points multiply a unit RealPrice. Example: RealPrice 20
                // with quantity 3 under marketing gives 60.
                if (CardPrivilege)
                {
                    return RealPrice;
                }
                if (IsMarketing || IsMemberPoint)
                {
                    return RealPrice * ItemQuantity;
                }
                // When IsManualModify is set, OriginalPrice is RealPrice, so the plain case also
                // totals the edited price.
                return OriginalPrice * ItemQuantity;
            }
        }

        /// <summary>
        /// 商品数量
        /// </summary>
        public int ItemQuantity
        {
            get { return _itemQuantity; }
            set
            {
                // Notifications and ItemQuantityChanged fire only on a real change, and the event
                // fires after TotalMoney has been announced. DisplayPrice is not raised here,
                // although under card privilege it divides by this quantity.
                if (_itemQuantity != value)
                {
                    _itemQuantity = value;
                    RaisePropertyChanged(() => ItemQuantity);
                    RaisePropertyChanged(() => TotalMoney);
                    if (ItemQuantityChanged != null)
                    {
                        ItemQuantityChanged(this, null);
                    }
                }
            }

        }

        /// <summary>
        /// 套餐的编码
        /// </summary>
        public string PackageCode
        {
            // Builds a key that is the same for the same package choices in any list order.
            // Entries are sorted by GroupId, ItemCode and ItemQuantity, then GroupId, ItemCode and
            // quantity are concatenated. Example: (G2, A, 1) and (G1, B, 2) give "G1B2G2A1". A
            // null list gives null and an empty list gives "".
            get
            {
                if (GoodPackageInfoList != null)
                {
                    var code = "";
                    GoodPackageInfoList.OrderBy(x => x.GroupId).ThenBy(x => x.ItemCode).ThenBy(x => x.ItemQuantity).ToList().ForEach(x => { code = code + x.GroupId + x.ItemCode + x.ItemQuantity; });
                    return code;
                }
                return null;
            }
        }
        /// <summary>
        /// 套餐信息列表
        /// </summary>
        public List<GoodPackageInfo> GoodPackageInfoList { get; set; }
        #region 相关私有字段
        /// <summary>
        /// Defaults are 0, false and null, so a new line starts with quantity 0 and no pricing mode
        /// until its setters run.
        /// </summary>
        private int _itemQuantity;
        private decimal _itemPrice;
        private bool _cardPrivilege;
        private decimal _realPrice;
        private string _displayPromoName;
        private bool _isMarketing;
        private string _activityName;
        private bool _isMemberPoint;
        private int _ponitNum;
        private bool _isManualModify;
        #endregion
        #region 内嵌类
        /// <summary>
        /// 套餐的信息
        /// </summary>
        public class GoodPackageInfo : ObservableObject
        {
            public int SortNo { get; set; }
            public string GroupId { get; set; }

            public string GroupName { get; set; }

            public bool RequiredFlag { get; set; }

            public decimal InitialPrice { get; set; }

            public GoodsType ItemType { get; set; }

            public string ItemCode { get; set; }

            public string ItemName { get; set; }

            private int _itemQuantity;

            public int ItemQuantity
            {
                get { return _itemQuantity; }
                set
                {
                    // Announces only its own change. The owning cart line's OriginalestPrice and
                    // TotalMoney are not raised from here.
                    if (_itemQuantity != value)
                    {
                        _itemQuantity = value;
                        RaisePropertyChanged(() => ItemQuantity);
                    }
                }
            }

            public decimal ExtraMoney { get; set; }
        }
        #endregion
        #endregion

    }

}
