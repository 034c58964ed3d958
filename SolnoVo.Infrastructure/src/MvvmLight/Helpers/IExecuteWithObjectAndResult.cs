/*
 * Declares one method that takes an object argument and returns an object.
 */
namespace SolnoVo.Infrastructure.MvvmLight.Helpers
{
    public interface IExecuteWithObjectAndResult
    {
        object ExecuteWithObject(object parameter);
    }
}
