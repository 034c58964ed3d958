/*
 * Backs a dialog for repricing the seats of one ticket cart entry. Assigning
 * TicketShoppingCartModel builds one row per seat, with its computed list price and any earlier
 * manual price. Apply sets one amount on every row, and Recovery clears every override. Confirm
 * asks for authorization when any row differs from its list price, then writes each row's price
 * back to the seats with the same seat code, sets Result and closes the window.
 */
using static SolnoVo.Contract.Global;
using SolnoVo.Contract.Interface.Modules;
using SolnoVo.Infrastructure.LantatoViewModel;
using GalaSoft.MvvmLight.CommandWpf;
using SolnoVo.Modules.Pay.Model;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace SolnoVo.Modules.Pay.ViewModel
{
    internal class ModifyTicketPriceViewModel : LantatoViewModelBase
    {
        private List<ModifyTicketPriceModel> _modifyTicketPriceModels;
        private TicketShoppingCartModel _ticketShoppingCartModel;
        private decimal? _allPrice;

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
        /// Needs only a non-null amount; unlike the goods dialog, there is no row selection to
        /// check.
        /// </summary>
        bool OnCanApplyCommand()
        {
            return AllPrice != null;
        }

        void OnApplyCommand()
        {
            // Overwrites the override on every row, since this dialog has no per-row selection.
            ModifyTicketPriceModels.ForEach(x =>
            {
                x.RealPrice = AllPrice;
            });
        }

        void OnRecoveryCommand()
        {
            ModifyTicketPriceModels.ForEach(x =>
            {
                x.RealPrice = null;
            });
        }

        public List<ModifyTicketPriceModel> ModifyTicketPriceModels
        {
            get
            {
                return _modifyTicketPriceModels;
            }
            set
            {
                _modifyTicketPriceModels = value;
                RaisePropertyChanged(() => ModifyTicketPriceModels);
            }
        }

        public ObservableCollection<GoodShoppingCartModel> GoodShoppingCartModelList { get; set; }

        public decimal LeastPrice { get; set; }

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

        public TicketShoppingCartModel TicketShoppingCartModel
        {
            get
            {
                return _ticketShoppingCartModel;
            }
            set
            {
                // There is no equality guard, so every assignment rebuilds the rows; when the
                // model or its seat list is null, the previous rows stay in place.
                _ticketShoppingCartModel = value;
                if (TicketShoppingCartModel != null && TicketShoppingCartModel.ShoppingCartSeatModels != null)
                {
                    var rows = new List<ModifyTicketPriceModel>();
                    TicketShoppingCartModel.ShoppingCartSeatModels.ToList().ForEach(x =>
                    {
                        // The list price is ticket type price plus area price plus area service
                        // fee, for example 80 + 10 + 5 = 95. An earlier manual TotalFee shows as
                        // the override only when IsManualModify is set, and LeastPrice is copied
                        // from the schedule.
                        rows.Add(new ModifyTicketPriceModel() {
                            AreaTypeId = x.AreaTypeId,
                            AreaTypeName = x.AreaTypeName,
                            SectionCode = x.SectionCode,
                            SectionName = x.SectionName,
                            SeatCode = x.SeatCode,
                            ColName = x.ColName,
                            RowName = x.RowName,
                            TicketTypeId = x.SelectedTicketTypePriceModel.TicketTypeId,
                            TicketTypeName = x.SelectedTicketTypePriceModel.TicketTypeName,
                            RealPrice = x.SelectedTicketTypePriceModel.IsManualModify ? x.SelectedTicketTypePriceModel.TotalFee : new decimal?(),
                            Price = x.SelectedTicketTypePriceModel.TicketTypePrice + x.SelectedTicketTypePriceModel.AreaPrice + x.SelectedTicketTypePriceModel.AreaServiceFee,
                            LeastPrice = TicketShoppingCartModel.ScheduleInfoModel.LeastPrice
                        });
                    });

                    ModifyTicketPriceModels = rows;
                }
            }
        }

        public bool Result { get; set; }

        void OnConfirmCommand()
        {
            // A row counts as changed only when its override differs from the list price, so
            // confirming without edits needs no authorization.
            var hasChangedPrice = ModifyTicketPriceModels.Exists(x => x.RealPrice != null && x.Price != x.RealPrice.Value);

            if (hasChangedPrice)
            {
                var isSuccess = Container.GetExportedValue<ILoginModule>().CheckAuthorization("POS_TICKET_CHANGEPRICE_AUTH");

                if (!isSuccess)
                {
                    return;
                }
            }

            Result = true; 
            ModifyTicketPriceModels.ForEach(x =>
            {
                // Seats are matched by SeatCode alone, so every seat sharing a code receives this
                // row's price. A row without an override restores the list price and clears the
                // manual flag.
                TicketShoppingCartModel.ShoppingCartSeatModels.Where(y => y.SeatCode == x.SeatCode).ToList().ForEach(
                    y =>
                    {
                        y.SelectedTicketTypePriceModel.RealPrice = x.RealPrice ?? x.Price;
                        y.SelectedTicketTypePriceModel.IsManualModify = x.RealPrice != null && x.Price != x.RealPrice.Value;
                    });
            });
            CloseWindow();
        }
    }
}
