/*
 * Lists two printer kinds with fixed values zero and one.
 */
namespace SolnoVo.Contract.Models.Priter
{
    public enum PrinterType
    {
        Drive = 0,
        Order = 1
    }
}
