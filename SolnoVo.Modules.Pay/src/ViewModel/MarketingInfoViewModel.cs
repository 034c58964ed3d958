/*
 * Lets the user pick one promotion from a privilege list. SetData builds the rows and pre-checks
 * the one whose activity code matches the current choice. Confirm takes the first row that is both
 * checked and enabled, while cancel, or confirming with none, leaves the selection passed in.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using GalaSoft.MvvmLight.CommandWpf;
using SolnoVo.Contract.Models.Member;
using SolnoVo.Contract.Models.Pay;
using SolnoVo.Infrastructure.LantatoViewModel;
using SolnoVo.Modules.Pay.Model;

namespace SolnoVo.Modules.Pay.ViewModel
{
    /// <summary>
    /// 营销方案选择;取消时SelectedMarketingPromotionInfo保持传入的方案
    /// </summary>
    internal class MarketingInfoViewModel : LantatoViewModelBase
    {
        public ObservableCollection<PromoMarketingInfoObservableModel> PromoMarketingInfoObservableModels { get; private set; }

        public PromoCalculateModel.PrevilegeInfo SelectedMarketingPromotionInfo { get; private set; }

        public void SetData(PromoCalculateModel.PrevilegeInfo selected, List<PromoCalculateModel.PrevilegeInfo> previlegeInfos, CardInfoModel cardInfoModel)
        {
            SelectedMarketingPromotionInfo = selected;
            // A null list gives no rows. Member mode depends only on whether a card was passed.
            // Since matching is by ActivityCode, options that share a code all start checked.
            PromoMarketingInfoObservableModels = new ObservableCollection<PromoMarketingInfoObservableModel>(
                (previlegeInfos ?? new List<PromoCalculateModel.PrevilegeInfo>()).Select(x => new PromoMarketingInfoObservableModel
                {
                    MarketingPromotionInfo = x,
                    IsMemberMode = cardInfoModel != null,
                    IsChecked = selected != null && x.ActivityCode == selected.ActivityCode
                }));
        }

        public ICommand ConfirmCommand
        {
            get
            {
                return new RelayCommand(() =>
                {
                    // Checked rows that are disabled are ignored. If nothing qualifies, the
                    // selection stays as SetData set it, possibly null.
                    var checkedItem = PromoMarketingInfoObservableModels.FirstOrDefault(x => x.IsChecked && x.IsEnabled);
                    if (checkedItem != null)
                    {
                        SelectedMarketingPromotionInfo = checkedItem.MarketingPromotionInfo;
                    }
                    CloseWindow();
                });
            }
        }

        public ICommand CancelCommand
        {
            get { return new RelayCommand(CloseWindow); }
        }
    }
}
