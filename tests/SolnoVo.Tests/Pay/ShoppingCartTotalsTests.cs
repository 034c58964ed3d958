using SolnoVo.Modules.Pay.Model;
using Xunit;

namespace SolnoVo.Tests.Pay
{
    public class ShoppingCartTotalsTests
    {
        static ShoppingCartSeatModel Seat(decimal ticketPrice)
        {
            // As the cart builds a seat: ticket type price plus the seat's area price and service fee.
            var price = new ShoppingCartTicketTypePriceModel { TicketTypeId = "T1", TicketTypeName = "成人", TicketTypePrice = ticketPrice, AreaPrice = 5, AreaServiceFee = 2 };
            return new ShoppingCartSeatModel { SelectedTicketTypePriceModel = price, AreaPrice = 5, AreaServiceFee = 2 };
        }

        [Fact]
        public void SeatPaysRealPriceOnlyUnderPromotionPointsOrManualPrice()
        {
            var cart = new TicketShoppingCartModel();
            var plain = Seat(30);
            var privilege = Seat(30);
            var manual = Seat(30);
            var coupon = Seat(30);
            cart.ShoppingCartSeatModels.Add(plain);
            cart.ShoppingCartSeatModels.Add(privilege);
            cart.ShoppingCartSeatModels.Add(manual);
            cart.ShoppingCartSeatModels.Add(coupon);

            privilege.SelectedTicketTypePriceModel.RealPrice = 20;
            privilege.SelectedTicketTypePriceModel.CardPrivilege = true;
            manual.SelectedTicketTypePriceModel.RealPrice = 25;
            manual.SelectedTicketTypePriceModel.IsManualModify = true;
            // A coupon is paid as its own payment row, so the seat keeps its full price.
            coupon.SelectedTicketTypePriceModel.RealPrice = 10;
            coupon.SelectedTicketTypePriceModel.CouponPromo = true;

            Assert.Equal(37 + 20 + 25 + 37, cart.TotalPormoPrice);
            // The order's own total counts only the manual price change.
            Assert.Equal(37 + 37 + 25 + 37, cart.TotalPrice);

            privilege.SelectedTicketTypePriceModel.CardPrivilege = false;
            privilege.SelectedTicketTypePriceModel.IsMemberPoint = true;
            Assert.Equal(37 + 20 + 25 + 37, cart.TotalPormoPrice);
            privilege.SelectedTicketTypePriceModel.IsMemberPoint = false;
            Assert.Equal(37 + 37 + 25 + 37, cart.TotalPormoPrice);
        }
    }
}
