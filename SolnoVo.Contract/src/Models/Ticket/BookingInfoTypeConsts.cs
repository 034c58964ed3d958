/*
 * String keys for three booking identifier kinds: memory number, mobile phone and card number.
 */
namespace SolnoVo.Contract.Models.Ticket
{
    public class BookingInfoTypeConsts
    {
        public const string MemoryNumber = "memoryNo";

        public const string MobilePhone = "phoneNo";

        public const string CardNo = "cardNo";
    }
}
