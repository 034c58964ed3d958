/*
 * Declares a single parameterless Cleanup method for implementers to provide.
 */
namespace SolnoVo.Infrastructure.MvvmLight
{
    public interface ICleanup
    {
        void Cleanup();
    }
}
