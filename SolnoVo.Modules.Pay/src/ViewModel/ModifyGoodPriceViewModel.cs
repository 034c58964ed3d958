/*
 * Backs a dialog for repricing goods in a shopping cart. Assigning GoodShoppingCartModelList
 * builds one editable row per cart line, holding the line's original price and any earlier manual
 * price. The user ticks rows, then applies either a percentage discount or one uniform price to
 * the ticked rows, or clears every override. Row check events keep CheckedNum and the select-all
 * flag in step, and CheckedNum gates the apply command. Confirming asks for authorization when any
 * row's price differs from its original, then writes prices back to the matching cart lines, sets
 * Result and closes the window.
 */
using static SolnoVo.Contract.Global;
using SolnoVo.Contract.Interface.LogService;
using SolnoVo.Contract.Interface.Modules;
using SolnoVo.Contract.Models.Frame;
using SolnoVo.Infrastructure.Controls;
using SolnoVo.Infrastructure.Helper;
using SolnoVo.Infrastructure.LantatoViewModel;
using GalaSoft.MvvmLight.CommandWpf;
using SolnoVo.Modules.Pay.Model;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace SolnoVo.Modules.Pay.ViewModel
{
    internal class ModifyGoodPriceViewModel : LantatoViewModelBase
    {
        /// <summary>
        /// Holds the editable rows, one per cart line at build time and in cart order; the whole
        /// list is replaced each time the cart list is reassigned.
        /// </summary>
        private List<ModifyGoodPriceObservableModel> _modifyGoodPriceList;
        private bool _isAllChecked = false;
        private ObservableCollection<GoodShoppingCartModel> _goodShoppingCartModelList;
        private int _checkedNum;
        private decimal? _allPrice;
        /// <summary>
        /// Whole-number percentage of the original price, so 85 keeps 85% of it; it is used only in
        /// mode Key 0.
        /// </summary>
        private int? _discount;
        private KeyValueModel<int, string> _selectedChangeMode;

        public ModifyGoodPriceViewModel()
        {
            // Mode Key 0 applies Discount and Key 1 applies AllPrice, and both OnCanApplyCommand
            // and OnApplyCommand branch on this key; the first entry, the discount mode, is
            // preselected.
            ChangeModeList = new List<KeyValueModel<int, string>>();
            ChangeModeList.Add(new KeyValueModel<int, string>() { Key = 0, Value = ResourceHelper.ToResourceString("折扣率") });
            ChangeModeList.Add(new KeyValueModel<int, string>() { Key = 1, Value = ResourceHelper.ToResourceString("统一改价") });
            SelectedChangeMode = ChangeModeList.FirstOrDefault();
        }

        public System.Windows.Input.ICommand ConfirmCommand
        {
            get { return new RelayCommand(OnConfirmCommand); }
        }

        public System.Windows.Input.ICommand RecoveryCommand
        {
            get { return new RelayCommand(OnRecoveryCommand); }
        }

        public System.Windows.Input.ICommand ApplyCommand
        {
            get { return new RelayCommand(OnApplyCommand, OnCanApplyCommand); }
        }

        /// <summary>
        /// Enables Apply only when the active mode has a usable value and at least one row is
        /// ticked. A discount must be above zero, while a uniform price of zero is accepted. With
        /// nothing ticked it returns false even if a value was entered.
        /// </summary>
        bool OnCanApplyCommand()
        {
            if (SelectedChangeMode.Key == 0)
            {
                if (Discount != null)
                {
                    if (Discount.Value > 0)
                    {
                        return CheckedNum > 0;
                    }
                }
            }
            else
            {
                if (AllPrice != null)
                {
                    if (AllPrice.Value >= 0)
                    {
                        return CheckedNum > 0;
                    }
                }
            }

            return false;
        }

        void OnConfirmCommand()
        {
            // A row counts as changed only when it carries an override that differs from its
            // original price, so an override equal to the original needs no authorization.
            var hasChangedPrice = ModifyGoodPriceList.Exists(x => x.RealPrice != null && x.Price != x.RealPrice.Value);

            if (hasChangedPrice)
            {
                var isSuccess = Container.GetExportedValue<ILoginModule>().CheckAuthorization("POS_GOODS_CHANGEPRICE_AUTH");

                // When authorization is refused, the window stays open, Result keeps its current
                // value and no cart line is touched.
                if (!isSuccess)
                {
                    return;
                }
            }

            Result = true;
            // Holds the cart lines already written in this pass, compared by reference so
            // identical-looking duplicates are still told apart. Since rows were built in cart
            // order, the nth row with a given key lands on the nth cart line with that key.
            var claimed = new List<GoodShoppingCartModel>();
            ModifyGoodPriceList.ForEach(x =>
            {
                // Cart lines are matched by item code, original price and package code, so one row
                // updates the first not yet updated cart line sharing all three.
                GoodShoppingCartModelList.Where(y => !claimed.Exists(c => ReferenceEquals(c, y)) &&
                    y.ItemCode == x.ItemCode &&
                    y.OriginalestPrice == x.Price &&
                    y.PackageCode == x.PackageCode).Take(1).ToList().ForEach(
                    y =>
                    {
                        claimed.Add(y);
                        // A row without an override reverts the line to its original price and
                        // clears the manual flag, so Recovery followed by Confirm undoes earlier
                        // manual prices.
                        y.RealPrice = x.RealPrice ?? y.OriginalestPrice;
                        y.IsManualModify = x.RealPrice != null && x.Price != x.RealPrice.Value;
                    });
            });
            CloseWindow();
        }

        /// <summary>
        /// Drops the override on every row, ticked or not; nothing reaches the cart until Confirm.
        /// </summary>
        void OnRecoveryCommand()
        {
            try
            {
                ModifyGoodPriceList.ForEach(x =>
                {
                    x.RealPrice = null;
                });
            }
            catch (System.Exception ex)
            {
                LantatoDialog.ShowExceptionMessage(ex);
                Container.GetExportedValue<ILogService>().WriteSystemErrorLog(ex);
            }
        }

        void OnApplyCommand()
        {
            if (SelectedChangeMode.Key == 0)
            {
                if (Discount != null)
                {
                    ModifyGoodPriceList.ForEach(x =>
                    {
                        // Rounds to one decimal, midpoint away from zero, with a floor of 0.01.
                        // For example, price 25.50 at 85 gives 21.675, stored as 21.7; price 0.05
                        // at 10 gives 0.005, which rounds to 0.0 and is raised to 0.01.
                        if (x.IsChecked)
                            x.RealPrice = System.Math.Round(x.Price * Discount.Value / 100, 1, System.MidpointRounding.AwayFromZero) < 0.01m
                                ? 0.01m
                                : System.Math.Round(x.Price * Discount.Value / 100, 1, System.MidpointRounding.AwayFromZero);
                    });
                }
            }
            else if (AllPrice != null)
            {
                // Sets each ticked row to the same amount whatever its original price; unticked
                // rows keep their current override.
                ModifyGoodPriceList.ForEach(x =>
                {
                    if (x.IsChecked)
                        x.RealPrice = AllPrice.Value;
                });
            }
        }

        public bool Result { get; set; }

        public bool IsAllChecked
        {
            get
            {
                return _isAllChecked;
            }
            set
            {
                if (_isAllChecked != value)
                {
                    _isAllChecked = value;
                    RaisePropertyChanged(() => IsAllChecked);
                    // Runs only through this setter, so every row receives the new value on a real
                    // change, but not when the check handler writes the backing field directly.
                    AllCheckedChanged();
                }
            }
        }

        void AllCheckedChanged()
        {
            ModifyGoodPriceList.ForEach(x =>
            {
                x.IsChecked = IsAllChecked;
            });
        }

        public ObservableCollection<GoodShoppingCartModel> GoodShoppingCartModelList
        {
            get
            {
                return _goodShoppingCartModelList;
            }
            set
            {
                if (_goodShoppingCartModelList != value)
                {
                    _goodShoppingCartModelList = value;
                    RaisePropertyChanged(() => GoodShoppingCartModelList);
                    if (_goodShoppingCartModelList != null)
                    {
                        var rows = new List<ModifyGoodPriceObservableModel>();

                        GoodShoppingCartModelList.ToList().ForEach(x =>
                        {
                            // RealPrice is carried over only for lines marked as manually
                            // modified, so an unmodified line starts with no override and shows
                            // its original price.
                            var model = new ModifyGoodPriceObservableModel()
                            {
                                ItemCode = x.ItemCode,
                                ItemName = x.ItemName,
                                ItemQuantity = x.ItemQuantity,
                                Price = x.OriginalestPrice,
                                PackageCode = x.PackageCode,
                                RealPrice = x.IsManualModify ? x.RealPrice : new decimal?(),
                            };
                            // Each row reports its tick changes here, which keeps CheckedNum and
                            // IsAllChecked current.
                            model.IsCheckChanged += modifyGoodPriceObservableModel_IsCheckChanged;
                            rows.Add(model);
                        });
                        ModifyGoodPriceList = rows;
                    }
                }
            }
        }

        void modifyGoodPriceObservableModel_IsCheckChanged(object sender, System.EventArgs e)
        {
            // Recounts all rows on every tick change instead of adjusting the count by one.
            CheckedNum = ModifyGoodPriceList.Sum(x => x.IsChecked ? 1 : 0);
            if (ModifyGoodPriceList.All(x => x.IsChecked))
            {
                // Writes the backing field instead of the setter, so AllCheckedChanged does not
                // run and reset every row; a partial selection leaves IsAllChecked at its previous
                // value.
                _isAllChecked = true;
                RaisePropertyChanged(() => IsAllChecked);
            }

            if (ModifyGoodPriceList.All(x => !x.IsChecked))
            {
                _isAllChecked = false;
                RaisePropertyChanged(() => IsAllChecked);
            }
        }

        public int CheckedNum
        {
            get
            {
                return _checkedNum;
            }
            set
            {
                if (_checkedNum != value)
                {
                    _checkedNum = value;
                    RaisePropertyChanged(() => CheckedNum);
                }
            }
        }

        public decimal? AllPrice
        {
            get
            {
                return _allPrice;
            }
            set
            {
                if (_allPrice != value)
                {
                    _allPrice = value;
                    RaisePropertyChanged(() => AllPrice);
                }
            }
        }

        public int? Discount
        {
            get
            {
                return _discount;
            }
            set
            {
                if (_discount != value)
                {
                    _discount = value;
                    RaisePropertyChanged(() => Discount);
                }
            }
        }

        /// <summary>
        /// 折扣率或统一改价模式列表
        /// </summary>
        public List<KeyValueModel<int, string>> ChangeModeList { get; set; }

        /// <summary>
        /// 选中的折扣率或统一改价模式
        /// </summary>
        public KeyValueModel<int, string> SelectedChangeMode
        {
            get { return _selectedChangeMode; }
            set
            {
                if (_selectedChangeMode != value)
                {
                    _selectedChangeMode = value;
                    RaisePropertyChanged(() => SelectedChangeMode);
                }
            }
        }

        public List<ModifyGoodPriceObservableModel> ModifyGoodPriceList
        {
            get
            {
                return _modifyGoodPriceList;
            }
            set
            {
                if (_modifyGoodPriceList != value)
                {
                    _modifyGoodPriceList = value;
                    RaisePropertyChanged(() => ModifyGoodPriceList);
                }
            }
        }
    }
}
