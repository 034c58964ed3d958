/*
 * Holds the seats chosen for one schedule's ticket order and totals their prices for a bindable
 * view. Each seat keeps its list of ticket-type price options and one selected option, and reports
 * a change of that selection through a plain event rather than property notifications. The cart's
 * total properties recompute on every read by summing over the seats' selected options, so a view
 * sees new totals only when something raises change notifications for those properties.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using SolnoVo.Contract.Models.Ticket;
using GalaSoft.MvvmLight;

namespace SolnoVo.Modules.Pay.Model
{
    public class TicketShoppingCartModel : ObservableObject
    {
        private bool _isChecked;

        public TicketShoppingCartModel()
        {
            this.ShoppingCartSeatModels = new ObservableCollection<ShoppingCartSeatModel>();
        }

        public bool IsChecked
        {
            get { return _isChecked; }
            set
            {
                // Notification fires only on an actual change, so setting the same value twice
                // raises no PropertyChanged.
                if (_isChecked != value)
                {
                    _isChecked = value;
                    this.RaisePropertyChanged(() => this.IsChecked);
                }
            }
        }

        public string LockOrderId { get; set; }
        public ScheduleInfoModel ScheduleInfoModel { get; set; }
        public ObservableCollection<ShoppingCartSeatModel> ShoppingCartSeatModels { get; set; }
        /// <summary>
        /// Like the other totals, this sums on every read and raises no notification itself; an
        /// empty seat collection gives 0, and each seat needs a non-null selected price option
        /// before it is read.
        /// </summary>
        public decimal TotalTicketPrice
        {
            get
            {
                return ShoppingCartSeatModels.Sum(x => x.SelectedTicketTypePriceModel.TicketTypePrice);
            }
        }
        public decimal TotalAreaPrice
        {
            get
            {
                return ShoppingCartSeatModels.Sum(x => x.SelectedTicketTypePriceModel.AreaPrice);
            }
        }
        public decimal TotalAreaServicePrice
        {
            get
            {
                return ShoppingCartSeatModels.Sum(x => x.SelectedTicketTypePriceModel.AreaServiceFee);
            }
        }
        /// <summary>
        /// A manually modified option contributes its RealPrice alone; otherwise the three fee
        /// parts are added, e.g. one manual seat with RealPrice 30 plus one seat at 40 + 5 + 2
        /// gives 30 + 47 = 77.
        /// </summary>
        public decimal TotalPrice
        {
            get
            {
                return ShoppingCartSeatModels.Sum(x => x.SelectedTicketTypePriceModel.IsManualModify?x.SelectedTicketTypePriceModel.RealPrice: x.SelectedTicketTypePriceModel.TicketTypePrice + x.SelectedTicketTypePriceModel.AreaPrice + x.SelectedTicketTypePriceModel.AreaServiceFee);
            }
        }

        public decimal TotalPormoPrice
        {
            get
            {
                return ShoppingCartSeatModels.Sum(x => x.SelectedTicketTypePriceModel.TotalFee);
            }
        }

        private decimal _pormoPrice;
        public decimal PormoPrice
        {
            get { return _pormoPrice; }
            set
            {
                // Besides its own notification, a change here also raises one for TotalPormoPrice,
                // so bindings re-read that sum.
                if (_pormoPrice != value)
                {
                    _pormoPrice = value;
                    this.RaisePropertyChanged(() => this.PormoPrice);
                    this.RaisePropertyChanged(() => this.TotalPormoPrice);
                }
            }
        }
    }

    public class ShoppingCartSeatModel
    {
        public List<ShoppingCartTicketTypePriceModel> ShoppingCartTicketTypePriceModels { get; set; }
        private ShoppingCartTicketTypePriceModel _selectedTicketTypePriceModel;
        public event EventHandler SelectedTicketTypePriceChanged;
        public ShoppingCartTicketTypePriceModel SelectedTicketTypePriceModel
        {
            get
            {
                return this._selectedTicketTypePriceModel;
            }
            set
            {
                // The event fires only when the new option differs from the current one, and it is
                // raised with null event arguments.
                if (this._selectedTicketTypePriceModel != value)
                {
                    this._selectedTicketTypePriceModel = value;
                    if (this.SelectedTicketTypePriceChanged != null)
                    {
                        SelectedTicketTypePriceChanged(this, null);
                    }
                }
            }
        }

        public string AreaTypeId { get; set; }
        public string AreaTypeName { get; set; }
        public string AreaTypeColor { get; set; }
        public string SectionCode { get; set; }
        public string SectionName { get; set; }
        public decimal AreaPrice { get; set; }
        public decimal AreaServiceFee { get; set; }
        public string SeatCode { get; set; }
        public string ColName { get; set; }
        public string RowName { get; set; }

    }
}
