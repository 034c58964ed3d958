using System.Collections.Generic;

namespace SolnoVo.Contract.Models.Pay
{
    /// <summary>
    /// Order creation result; GoodOrderId identifies the concession part separately from OrderId.
    /// </summary>
    public class OrderResultModel
    {
        public string OrderId { get; set; }

        public string GoodOrderId { get; set; }

        public OrderStatus Status { get; set; }

        public List<string> PrintCodes { get; set; }

        public string PayCode { get; set; }

        public string PickupCode { get; set; }
    }
}
