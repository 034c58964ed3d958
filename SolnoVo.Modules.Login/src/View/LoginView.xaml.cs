/*
 * Code-behind for a LantatoWindow; the constructor only runs InitializeComponent.
 */
using SolnoVo.Infrastructure.Controls;

namespace SolnoVo.Modules.Login.View
{
    public partial class LoginView : LantatoWindow
    {
        public LoginView()
        {
            InitializeComponent();
        }
    }
}
