/*
 * Code-behind with no logic; the constructor only loads the XAML layout.
 */
namespace SolnoVo.Modules.Member.View
{
    /// <summary>
    /// 开卡成功
    /// </summary>
    public partial class OpenCardSuccessView
    {
        public OpenCardSuccessView()
        {
            InitializeComponent();
        }
    }
}
