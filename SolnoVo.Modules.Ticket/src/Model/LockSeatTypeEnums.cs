namespace SolnoVo.Modules.Ticket.Model
{
    /// <summary>
    /// How SeatViewModel.LockSeats takes the seats: a free seat for sale, a reserved seat picked
    /// up, or a booked seat picked up.
    /// </summary>
    public enum LockSeatTypeEnums
    {
        Sale,
        Reserved,
        Booking
    }
}
