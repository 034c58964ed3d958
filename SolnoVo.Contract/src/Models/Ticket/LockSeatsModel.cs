/*
 * Result of locking seats: lock order id, outer lock id, lock end time as text, and the locked
 * seats as strings.
 */
using System.Collections.Generic;

namespace SolnoVo.Contract.Models.Ticket
{
    public class LockSeatsModel
    {
        public string LockOrderId { get; set; }

        public string OutLockId { get; set; }

        public string LockEndTime { get; set; }

        public List<string> Seats { get; set; }
    }
}
