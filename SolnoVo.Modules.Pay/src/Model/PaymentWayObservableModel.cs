/*
 * Represents one payment method in the payment list, with its codes, amount and an attached
 * Object. DisplayMoney formats the amount for display: meter cards show a count, and the integral
 * payment way shows the number before the amount. Changing Money raises both Money and
 * DisplayMoney.
 */
using System.Linq.Expressions;
using SolnoVo.Contract.Models.Member;
using SolnoVo.Contract.Models.Pay;
using SolnoVo.Infrastructure.Helper;
using GalaSoft.MvvmLight;

namespace SolnoVo.Modules.Pay.Model
{
    /// <summary>
    ///     支付方式Model
    /// </summary>
    public class PaymentWayObservableModel : ObservableObject
    {
        /// <summary>
        ///     关键字,用于区分不同的支付方式
        /// </summary>
        public string Key { get; set; }

        /// <summary>
        ///     系统支付方式代号
        /// </summary>
        public string PaymentWayCode { get; set; }

        /// <summary>
        ///     支付配置ID
        /// </summary>
        public string PaymentConfigId { get; set; }

        /// <summary>
        ///     支付方式名称
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        ///     支付方式面额
        /// </summary>
        public decimal Money
        {
            get { return _money; }
            set
            {
                // Raises notifications only on a real change. DisplayMoney is raised as well
                // because it is computed from Money.
                if (_money != value)
                {
                    _money = value;
                    RaisePropertyChanged(() => Money);
                    RaisePropertyChanged(() => DisplayMoney);
                }
            }
        }

        /// <summary>
        ///     显示支付方式面额
        /// </summary>
        public string DisplayMoney
        {
            get
            {
                //次卡显示次数，积分抵值
                var displayTest = (string)Object;
                var result = "";
                // Example: Number 2 and Money 10 give "2", the localized count unit, then "(" and
                // 10 in C2 form and ")".
                if (displayTest == CardTypeEnum.METER.ToString())
                {
                    result = Number + ResourceHelper.ToResourceString(@"次") + @"(" + Money.ToString(@"C2") + @")";
                }
                else
                {
                    result = Money.ToString(@"C2");
                }
                // Runs last, so for the integral payment way this result replaces the meter or
                // plain text.
                if (PaymentWayCode == SolnoVo.Contract.Models.Pay.PaymentWayCode.Integral.ToString())
                {
                    result = Number + @"(" + Money.ToString(@"C2") + @")";
                }
                return result;
            }
        }

        /// <summary>
        ///     支付次数
        /// </summary>
        public int Number
        {
            // Number raises no notification, so DisplayMoney is announced only when Money changes.
            get { return _number; }
            set { _number = value; }
        }

        /// <summary>
        ///     支付方式附加对象
        /// </summary>
        public object Object { get; set; }

        /// <summary>
        ///     支付面额
        /// </summary>
        public string PayCode { get; set; }

        /// <summary>
        ///     卡券名称
        /// </summary>
        public string CustomPaymentName { get; set; }

        /// <summary>
        ///     券是否使用门店级优惠
        /// </summary>
        public int CouponApply { get; set; }

        /// <summary>
        /// 二维码
        /// </summary>
        public string QrCode { get; set; }

        #region 相关私有变量

        private decimal _money;
        private int _number;

        #endregion
    }
}
