using SolnoVo.Contract.Models.Pos;
using SolnoVo.Infrastructure.LantatoViewModel;

namespace SolnoVo.Modules.Pay.ViewModel
{
    /// <summary>
    /// 银行POS支付窗体VM基类:窗体加载后开始支付,结束后关闭窗体,调用方读取Result
    /// </summary>
    public abstract class MisPosPayBaseViewModel : LantatoViewModelBase
    {
        private string _title;

        protected MisPosPayBaseViewModel(int mode, decimal payAmount, string title)
        {
            Mode = mode;
            PayAmount = payAmount;
            _title = title;
            // The task closes the window when it ends, so it starts only once the window is shown.
            Loaded += (sender, e) => RunPosPayTask();
        }

        /// <summary>
        /// 支付方式 0：扫二维码 1：插银行卡
        /// </summary>
        public int Mode { get; private set; }

        public decimal PayAmount { get; private set; }

        public string Title
        {
            get { return _title; }
            set { Set(() => Title, ref _title, value); }
        }

        public PosPayResultModel Result { get; protected set; }

        protected abstract void RunPosPayTask();
    }
}
