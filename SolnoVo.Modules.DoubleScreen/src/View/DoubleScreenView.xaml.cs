using System.Windows;

namespace SolnoVo.Modules.DoubleScreen.View
{
    /// <summary>
    /// 第二屏窗体(顾客显示屏)。LantatoWindow.ShowStandardDialog找对话框的父窗体时按类名跳过它。
    /// </summary>
    public partial class DoubleScreenView : Window
    {
        public DoubleScreenView()
        {
            InitializeComponent();
            // Maximized only once shown at the Left/Top the module set, so it fills the second
            // screen rather than the primary one.
            Loaded += (sender, e) => WindowState = WindowState.Maximized;
        }
    }
}
