/*
 * Lets the cashier pick a subsidy party for a payment. The constructor fetches the party list from
 * the data service once; on an ApiException the message is shown and SubsidyList stays null.
 * Confirm is enabled only while a party is selected and the base checks also pass.
 */
using System.Collections.Generic;
using SolnoVo.Contract.CustomException;
using SolnoVo.Contract.Interface.DataService;
using SolnoVo.Contract.Models.Frame;
using SolnoVo.Infrastructure.Controls;
using static SolnoVo.Contract.Global;

namespace SolnoVo.Modules.Pay.ViewModel
{
    /// <summary>
    /// 补贴支付:选择补贴方并录入金额
    /// </summary>
    public class SubsidyPaymentWayViewModel : CommonPaymentWayViewModel
    {
        private KeyValueModel _selectedSubsidy;

        public SubsidyPaymentWayViewModel()
        {
            try
            {
                SubsidyList = Container.GetExportedValue<IDataService>().GetSubsidyPartyList();
            }
            catch (ApiException ex)
            {
                LantatoDialog.ShowApiMessage(ex);
            }
        }

        public List<KeyValueModel> SubsidyList { get; private set; }

        public KeyValueModel SelectedSubsidy
        {
            get { return _selectedSubsidy; }
            set { Set(() => SelectedSubsidy, ref _selectedSubsidy, value); }
        }

        protected override bool OnCanConfirmCommand()
        {
            // With no party selected, the base check is not evaluated at all.
            return SelectedSubsidy != null && base.OnCanConfirmCommand();
        }
    }
}
