using GalaSoft.MvvmLight;
using SolnoVo.Contract.Models.Ticket;

namespace SolnoVo.Modules.Ticket.Model
{
    /// <summary>
    /// One seat of the seat map: its place in the hall layout (TopPx/LeftPx), its area and price,
    /// and its status. SeatStatus notifies so the map redraws the seat when it changes.
    /// </summary>
    public class SeatMapInfoModel : ViewModelBase
    {
        private SeatStatus _seatStatus;

        public string SeatCode { get; set; }

        public string ColName { get; set; }

        public string RowName { get; set; }

        public int RowNum { get; set; }

        public int ColNum { get; set; }

        public decimal TopPx { get; set; }

        public decimal LeftPx { get; set; }

        public string SectionCode { get; set; }

        public string SectionName { get; set; }

        public string AreaTypeId { get; set; }

        public string AreaTypeName { get; set; }

        public string AreaTypeColor { get; set; }

        public decimal AreaPrice { get; set; }

        public decimal AreaServiceFee { get; set; }

        public bool Damaged { get; set; }

        public SeatTypes SeatType { get; set; }

        public SeatStatus SeatStatus
        {
            get { return _seatStatus; }
            set { Set(() => SeatStatus, ref _seatStatus, value); }
        }

        /// <summary>
        /// The seat as the cart and the data service take it.
        /// </summary>
        public SeatInfoModel ToSeatInfoModel()
        {
            return new SeatInfoModel
            {
                AreaTypeId = AreaTypeId,
                AreaTypeName = AreaTypeName,
                AreaTypeColor = AreaTypeColor,
                SectionCode = SectionCode,
                SectionName = SectionName,
                AreaPrice = AreaPrice,
                AreaServiceFee = AreaServiceFee,
                SeatTypeName = SeatType.ToString(),
                SeatCode = SeatCode,
                ColName = ColName,
                RowName = RowName,
                RowNum = RowNum,
                ColNum = ColNum
            };
        }
    }
}
