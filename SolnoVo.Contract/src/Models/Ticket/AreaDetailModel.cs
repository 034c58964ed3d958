/*
 * One seat area type with its id, name and colour text, and the seats belonging to it.
 */
using System.Collections.Generic;

namespace SolnoVo.Contract.Models.Ticket
{
    public class AreaDetailModel
    {
        public string AreaTypeId { get; set; }

        public string AreaTypeName { get; set; }

        public string AreaTypeColor { get; set; }

        public List<SeatModel> Seats { get; set; }
    }
}
