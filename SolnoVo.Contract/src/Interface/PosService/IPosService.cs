/*
 * Exposes two factory methods, each returning an IPos payment terminal.
 */
using SolnoVo.Contract.Models.Pos;

namespace SolnoVo.Contract.Interface.PosService
{
    public interface IPosService
    {
        IPos GetQuanMingPayPos();

        IPos GetLakalaPayPos();
    }
}
