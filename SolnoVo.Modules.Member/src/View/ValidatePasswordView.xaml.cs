/*
 * Code-behind for the window that checks the operator's login password; its load handler puts
 * keyboard focus in the password box.
 */
using System.Windows;

namespace SolnoVo.Modules.Member.View
{
    /// <summary>
    /// 验证的是操作员的登录密码
    /// </summary>
    public partial class ValidatePasswordView
    {
        /// <summary>
        /// 验证操作员密码界面 构造函数
        /// </summary>
        public ValidatePasswordView()
        {
            // Builds the controls declared in XAML, so LantatoPasswordBox exists before the load
            // handler focuses it.
            InitializeComponent();
        }

        /// <summary>
        /// 窗口加载完成后，使光标显示在密码输入框中
        /// </summary>
        private void ValidatePasswordView_OnLoaded(object sender, RoutedEventArgs e)
        {
            LantatoPasswordBox.Focus();
        }
    }
}
