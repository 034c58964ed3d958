/*
 * Backs a list of ticket-and-goods packages filtered by minimum ticket count. Assigning
 * TicketGoodPackageModels rebuilds the filter options: "All" with key 0, then one option per
 * distinct MinTicketCount in descending order. It then selects "All". Each selection recomputes
 * DisplayTicketGoodPackageModels from the full list, sorted by ticket count and then goods count,
 * both descending. Choosing a package forwards its goods and count to GoodViewModel.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using SolnoVo.Contract.Models;
using SolnoVo.Contract.Models.Frame;
using SolnoVo.Contract.Models.Good;
using SolnoVo.Infrastructure.Helper;
using SolnoVo.Infrastructure.LantatoViewModel;
using GalaSoft.MvvmLight.CommandWpf;

namespace SolnoVo.Modules.Good.ViewModel
{
    class TicketGoodPackageViewModel:LantatoViewModelBase
    {
        /// <summary>
        /// Bound value; this class only stores it and raises a change notice.
        /// </summary>
        private int _isNegativeStock;
        private List<TicketGoodPackageModel> _ticketGoodPackageModels;
        private List<KeyValueModel<int, string>> _keyValueModels;
        private KeyValueModel<int, string> _selectedKeyValueModel;
        /// <summary>
        /// The filtered, sorted subset the view shows, recomputed on every assignment of
        /// SelectedKeyValueModel.
        /// </summary>
        private List<TicketGoodPackageModel> _displayTicketGoodPackageModels;
        #region 数据绑定
        /// <summary>
        /// 链接到单品列表
        /// </summary>
        public ICommand SelectedGoodInfoCommand
        {
            get { return new RelayCommand<TicketGoodPackageModel>(OnSelectedGoodInfoCommand); }
        }
        #endregion

        #region 方法

        private void OnSelectedGoodInfoCommand(TicketGoodPackageModel ticketGoodPackageModel)
        {
            // Requires GoodViewModel to be assigned by the owner; the quantity passed is the
            // package's GoodsCount.
            GoodViewModel.SelectedGoodInfoChanged(ticketGoodPackageModel.GoodsInfo, ticketGoodPackageModel.GoodsCount);
        }
        #endregion
        #region 属性绑定

        /// <summary>
        /// 套票模型
        /// </summary>
        public List<TicketGoodPackageModel> TicketGoodPackageModels
        {
            get { return _ticketGoodPackageModels; }
            set
            {
                if (_ticketGoodPackageModels != value)
                {
                    _ticketGoodPackageModels = value;
                    RaisePropertyChanged(() => TicketGoodPackageModels);
                    // Shows the unfiltered list at once; selecting "All" below then replaces it
                    // with the sorted list.
                    DisplayTicketGoodPackageModels = _ticketGoodPackageModels;
                    //赋值KeyValue下拉框
                    List<KeyValueModel<int, string>> keyValueModels = new List<KeyValueModel<int, string>>();
                    // Key 0 stands for no filter; the selection setter treats key 0 as "show all".
                    keyValueModels.Add(new KeyValueModel<int, string>()
                    {
                        Key = 0,
                        Value = ResourceHelper.ToResourceString("全部")
                    });
                    if (_ticketGoodPackageModels != null)
                    {
                        // For example, packages with MinTicketCount 1, 2, 2 and 4 give the options
                        // All, 4, 2 and 1, each labelled with its count and the resource string.
                        var ticketCountGroups = _ticketGoodPackageModels.GroupBy(x => x.MinTicketCount).ToList();
                        var sortedTicketCountGroups = ticketCountGroups.OrderByDescending(x => x.Key).ToList();
                        sortedTicketCountGroups.ForEach(x => keyValueModels.Add(new KeyValueModel<int, string>()
                        {
                            Key = x.Key,
                            Value = x.Key + ResourceHelper.ToResourceString("张影票")
                        }));
                    }

                    KeyValueModels = keyValueModels;
                    // A new list holds new option objects, so this assignment always counts as a
                    // change and always refreshes the displayed list.
                    SelectedKeyValueModel = KeyValueModels.First();
                }
            }
        }

        public List<TicketGoodPackageModel> DisplayTicketGoodPackageModels
        {
            get { return _displayTicketGoodPackageModels; }
            set
            {
                if (_displayTicketGoodPackageModels != value)
                {
                    _displayTicketGoodPackageModels = value;
                    RaisePropertyChanged(() => DisplayTicketGoodPackageModels);
                }
            }
        }


        public List<KeyValueModel<int, string>> KeyValueModels
        {
            get { return _keyValueModels; }
            set
            {
                if (_keyValueModels != value)
                {
                    _keyValueModels = value;
                    RaisePropertyChanged(() => KeyValueModels);
                }
            }
        }

        public KeyValueModel<int, string> SelectedKeyValueModel
        {
            get { return _selectedKeyValueModel; }
            set
            {
                // The change notice fires only for a different option, but the filtering below
                // runs on every assignment. A null selection leaves the displayed list as it is.
                if (_selectedKeyValueModel != value)
                {
                    _selectedKeyValueModel = value;
                    RaisePropertyChanged(() => SelectedKeyValueModel);
                }
                //根据选择的影票数进行条目过滤
                if (_selectedKeyValueModel != null && TicketGoodPackageModels == null)
                {
                    // Without packages there is nothing to filter, so the display list is cleared.
                    DisplayTicketGoodPackageModels = null;
                }
                else if (_selectedKeyValueModel != null)
                {

                    // Key 0 means All: every package, sorted by ticket count and then goods count,
                    // both descending.
                    if (_selectedKeyValueModel.Key == 0)
                    {
                        DisplayTicketGoodPackageModels = TicketGoodPackageModels.OrderByDescending(x => x.MinTicketCount).ThenByDescending(x => x.GoodsCount).ToList();
                    }
                    else
                    {
                        // Only packages whose MinTicketCount equals the key are kept. Since they
                        // share one count, the effective order is by GoodsCount, largest first.
                        DisplayTicketGoodPackageModels =
                            TicketGoodPackageModels.Where(x => x.MinTicketCount == _selectedKeyValueModel.Key)
                                .OrderByDescending(x => x.MinTicketCount).ThenByDescending(x=>x.GoodsCount).ToList();
                    }
                }
            }
        }

        /// <summary>
        /// 商品ViewModel
        /// </summary>
        public GoodViewModel GoodViewModel { get; set; }

        /// <summary>
        /// 支持负库存
        /// </summary>
        public int IsNegativeStock
        {
            get { return _isNegativeStock; }
            set
            {
                if (_isNegativeStock != value)
                {
                    _isNegativeStock = value;
                    RaisePropertyChanged(() => IsNegativeStock);
                }
            }
        }
        #endregion

    }
}
