/*
 * Declares a model class that has no members.
 */
using SolnoVo.Contract.Models.Ticket;

namespace SolnoVo.Modules.Ticket.Model
{
    public class RightScheduleModel
    {
    }
}
