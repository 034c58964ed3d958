/*
 * Declares a rights check, with an optional hide flag and owner view model, and a logout.
 */
using SolnoVo.Infrastructure.LantatoViewModel;

namespace SolnoVo.Contract.Interface.Modules
{
    public interface ILoginModule
    {
        bool CheckAuthorization(string userRight, bool isHide = false, LantatoViewModelBase owner = null);

        void Logout();
    }
}
