/*
 * Declares the More menu: its index view, and dialogs for settings, password, shift balance, sales
 * status and cash pulls.
 */
namespace SolnoVo.Contract.Interface.Modules
{
    public interface IMoreModule
    {
        object GetMoreIndexView();

        void ShowSettingViewView();

        void ShowModifyPasswordView();

        bool ShowShiftBalanceView();

        void ShowSalesStatusView();

        void ShowPullMoneyView();
    }
}
