/*
 * Offers four member-area navigation commands to a WPF view; every property read builds a fresh
 * MvvmLight RelayCommand with no CanExecute check, so all four are always enabled, and executing
 * one calls the matching method of the shared member module.
 */
using static SolnoVo.Contract.Global;
using SolnoVo.Contract.Interface.Modules;
using SolnoVo.Infrastructure.LantatoViewModel;
using GalaSoft.MvvmLight.CommandWpf;
using System.Windows.Input;

namespace SolnoVo.Modules.Member.ViewModel
{
    public class MemberViewModel : LantatoViewModelBase
    {
        /// <summary>
        /// Resolved from the global container once, when the view model is constructed, so
        /// IMemberModule must already be exported by then; all four commands share this instance.
        /// </summary>
        private IMemberModule _memberModule = Container.GetExportedValue<IMemberModule>();

        /// <summary>
        /// 订制与预设
        /// </summary>
        public ICommand CustonMadeAndPresetCommand { get { return new RelayCommand(GoCustonMadeAndPresetView); } }
        /// <summary>
        /// 开卡
        /// </summary>
        public ICommand OpenCardCommand { get { return new RelayCommand(GoOpenCardView); } }
        /// <summary>
        /// 充值
        /// </summary>
        public ICommand RechargeCommand { get { return new RelayCommand(GoRechargeView); } }
        /// <summary>
        /// 会员卡管理
        /// </summary>
        public ICommand CardManageCommand { get { return new RelayCommand(GoCardManageView); } }

        /// <summary>
        /// 跳转到订制与预设界面
        /// </summary>
        private void GoCustonMadeAndPresetView()
        {
            _memberModule.GoCustomMadeAndPresetView();
        }

        /// <summary>
        /// 跳转到开卡界面
        /// </summary>
        private void GoOpenCardView()
        {
            _memberModule.GoOpenCardView();
        }

        /// <summary>
        /// 跳转到充值界面
        /// </summary>
        private void GoRechargeView()
        {
            _memberModule.GoRechargeView();
        }

        /// <summary>
        /// 跳转到会员卡管理界面
        /// </summary>
        private void GoCardManageView()
        {
            // Like the three methods above, this only delegates, and the module decides which view
            // opens.
            _memberModule.GoCardManageView();
        }
    }
}
