/*
 * Declares what modules ask of the main window: showing it, filling its left, right, other or
 * whole region, and setting pay state, menu status, reader type and settings, plus logout on
 * session timeout.
 */
using SolnoVo.Contract.Interface.CardReaderService;
using SolnoVo.Contract.Models.More;

namespace SolnoVo.Contract.Interface.Modules
{
    public interface IMainModule
    {
        void ShowMainWindow();

        void SetLeftView(object view);

        void SetRightView(object view);

        void SetOtherView(object view);

        void SetIsPaying(bool isPaying);

        void SetWholeView(object view);

        string GetVersion();

        //返回上一级模块的管理界面（如存在多级转单（多个模块之间进行转单的执行）操作时，需要用到该方法）
        void GoBackView();

        void SetMenuButtonStatus(int type);

        void SetMediaType(ReaderType type);

        void SetUserSettingModel(UserSettingModel userSettingModel);

        void LogoutBySessionTimeout();
    }
}
