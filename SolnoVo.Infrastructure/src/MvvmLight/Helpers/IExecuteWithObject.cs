/*
 * Exposes a target, a call taking one object, and deletion marking.
 */
namespace SolnoVo.Infrastructure.MvvmLight.Helpers
{
    public interface IExecuteWithObject
    {
        object Target { get; }

        void ExecuteWithObject(object parameter);

        void MarkForDeletion();
    }
}
