/*
 * Base view model for payment screens. The confirm button's state is computed again from the
 * subclass's CheckCanPay on every read.
 */
namespace SolnoVo.Infrastructure.LantatoViewModel
{
    /// <summary>
    /// 需要付款的界面:确认(付款)按钮是否可用由子类的CheckCanPay决定
    /// </summary>
    public abstract class PayableViewModel : LantatoViewModelBase
    {
        /// <summary>
        /// 输入是否已满足付款条件
        /// </summary>
        protected abstract bool CheckCanPay();

        /// <summary>
        /// 确认按钮是否可用;子类在输入变化后通知它
        /// </summary>
        public bool IsConfirmEnabled
        {
            get { return CheckCanPay(); }
        }
    }
}
