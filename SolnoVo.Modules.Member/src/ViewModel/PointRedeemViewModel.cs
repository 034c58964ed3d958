/*
 * Shows point-redeemable goods, searched by name, and the redemption records of the current member
 * card. Setting Card, from the constructor or a card read, reloads the records, while Search
 * refreshes the goods list on its own. Redeem takes the first goods-type node of an item, opens
 * its package selection and adds the chosen line to the pay module.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using GalaSoft.MvvmLight.CommandWpf;
using GalaSoft.MvvmLight.Threading;
using SolnoVo.Contract.Interface.DataService;
using SolnoVo.Contract.Interface.Modules;
using SolnoVo.Contract.Models.Basic;
using SolnoVo.Contract.Models.Member;
using SolnoVo.Infrastructure.Extensions;
using SolnoVo.Infrastructure.LantatoViewModel;
using static SolnoVo.Contract.Global;

namespace SolnoVo.Modules.Member.ViewModel
{
    /// <summary>
    /// 积分兑换:可兑换品(按名称查询)与会员的兑换记录
    /// </summary>
    public class PointRedeemViewModel : LantatoViewModelBase
    {
        /// <summary>
        /// Only the first page of this size is fetched for both goods and records; the returned
        /// page info is not used.
        /// </summary>
        private const int PAGE_SIZE = 50;
        private readonly IDataService _dataService = Container.GetExportedValue<IDataService>();
        private CardInfoModel _card;
        private string _goodName;

        public PointRedeemViewModel(CardInfoModel card)
        {
            Goods = new ObservableCollection<PointGoodModel>();
            Records = new ObservableCollection<PointRedeemRecordModel>();
            // Set through the property so the records for the given card load at once.
            Card = card;
            Search();
        }

        public ObservableCollection<PointGoodModel> Goods { get; private set; }
        public ObservableCollection<PointRedeemRecordModel> Records { get; private set; }

        public CardInfoModel Card
        {
            get { return _card; }
            set
            {
                // Records reload only when Set reports a change; assigning the same card does
                // nothing.
                if (Set(() => Card, ref _card, value))
                {
                    LoadRecords();
                }
            }
        }

        public string GoodName
        {
            get { return _goodName; }
            set { Set(() => GoodName, ref _goodName, value); }
        }

        /// <summary>
        /// Whatever the card read returns replaces Card; a null result clears the records.
        /// </summary>
        public ICommand ReadCardCommand { get { return new RelayCommand(() => Card = Container.GetExportedValue<IMemberModule>().GetCardInfo(true)); } }
        public ICommand SearchCommand { get { return new RelayCommand(Search); } }
        public ICommand BackCommand { get { return new RelayCommand(() => Container.GetExportedValue<IMainModule>().GoBackView()); } }
        public ICommand RedeemCommand { get { return new RelayCommand<PointGoodModel>(Redeem); } }

        /// <summary>
        /// 卖品兑换品:选好套餐内容后放入购物车,结账时用积分兑换支付
        /// </summary>
        private void Redeem(PointGoodModel good)
        {
            // Only a goods-type node can be redeemed here; items without one are ignored.
            var target = good == null || good.GoodsNode == null ? null : good.GoodsNode.FirstOrDefault(x => x.Type == PointGoodModel.GOOD_TYPE_GOODS);
            if (target == null) return;
            try
            {
                var line = Container.GetExportedValue<IGoodModule>().ShowGoodPackageInfoView(target.Id, true);
                // When no line comes back from the package view, nothing is added.
                if (line != null) Container.GetExportedValue<IPayModule>().AddGood(line);
            }
            catch (Exception ex)
            {
                MemberModule.ShowException(ex);
            }
        }

        private void Search()
        {
            // A blank name means no name filter; otherwise it is trimmed.
            var name = string.IsNullOrWhiteSpace(_goodName) ? null : _goodName.Trim();
            this.RunBusy(() =>
            {
                PageModel page;
                var goods = _dataService.GetPointGoodsList(null, null, name, null, null, out page, 1, PAGE_SIZE);
                Goods.Fill(goods);
            });
        }

        private void LoadRecords()
        {
            // Cleared first so a changed or removed card never shows the old card's records.
            Records.Clear();
            var card = _card;
            if (card == null) return;
            this.RunBusy(() =>
            {
                PageModel page;
                var records = _dataService.GetPointRedeemRecords(card.AccountId, out page, 1, PAGE_SIZE);
                DispatcherHelper.UIDispatcher.Invoke(new Action(() =>
                {
                    // Added on the UI dispatcher; a null list leaves the records empty.
                    if (records != null) Records.AddRange(records);
                }));
            });
        }
    }
}
