/*
 * Keeps one refundable ticket's seat, ticket type, area, price, payments and promotions as plain
 * auto-properties. Only the selection and the status go through MvvmLight's Set, so only those two
 * raise PropertyChanged.
 */
using System.Collections.Generic;
using GalaSoft.MvvmLight;
using SolnoVo.Contract.Models.Pay;
using SolnoVo.Contract.Models.Ticket;

namespace SolnoVo.Modules.Ticket.Model
{
    /// <summary>
    /// One ticket row of the refund screen, taken from the order's TicketInfo. IsChecked and
    /// Status notify: the row's check box binds to IsChecked and the refund sets Status.
    /// </summary>
    public class RefundTicketInfoModel : ViewModelBase
    {
        private bool _isChecked;
        private TicketStatus _status;

        public string TicketNo { get; set; }

        public string SectionCode { get; set; }

        public string SectionName { get; set; }

        public string SeatCode { get; set; }

        public string RowName { get; set; }

        public string ColName { get; set; }

        public int RowNum { get; set; }

        public int ColNum { get; set; }

        public SeatTypes SeatTypeCode { get; set; }

        public string TicketTypeId { get; set; }

        public string TicketTypeName { get; set; }

        public string AreaTypeId { get; set; }

        public string AreaTypeName { get; set; }

        public decimal Price { get; set; }

        /// <summary>
        /// No initializer, so the list is null until whoever builds the row assigns it.
        /// </summary>
        public List<PaymentWayModel> PaymentList { get; set; }

        public List<TicketInfo.PromotionInfo> PromotionList { get; set; }

        public bool IsPrinted { get; set; }

        public TicketStatus Status
        {
            get { return _status; }
            // Set compares with the current value and raises PropertyChanged only when the status
            // really changes, so assigning the same status twice does not notify the row again.
            set { Set(() => Status, ref _status, value); }
        }

        public bool IsChecked
        {
            get { return _isChecked; }
            set { Set(() => IsChecked, ref _isChecked, value); }
        }
    }
}
