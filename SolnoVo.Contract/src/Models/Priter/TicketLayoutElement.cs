/*
 * Enumerates the 31 elements a ticket layout can place, from cinema and hall names through prices,
 * fees, show times and a QR code, each pinned to an explicit number.
 */
using System;

namespace SolnoVo.Contract.Models.Priter
{
    public enum TicketLayoutElement
    {
        CinemaName = 0,
        CinemaShortName = 1,
        HallName = 2,
        FilmName = 3,
        SeatCode = 4,
        TicketNo = 5,
        OnlineFee = 6,
        HallSection = 7,
        TicketSeller = 8,
        TicketPrice = 9,
        ServiceFee = 10,
        CounterFee = 11,
        TicketMessageNo = 12,
        ShowDate = 13,
        ShowTime = 14,
        SellingTime = 15,
        TicketType = 16,
        SeatAccording = 17,
        SeatType = 18,
        OtherFee = 19,
        SaleChannel = 20,
        Instruction = 21,
        Payment = 22,
        RePrint=23,
        TicketOrderNumber = 24,
        Version =25,
        PlayTime = 26,
        PayServiceFee = 27,
        SerialNo = 28,
        QRCode = 29,
        /// <summary>
        /// Values run without gaps from 0; FilmDimensional, at 30, is the highest.
        /// </summary>
        FilmDimensional = 30
    }
}
