/*
 * Code-behind only; the constructor loads the layout declared in XAML.
 */
namespace SolnoVo.Modules.Member.View
{
    /// <summary>
    /// 业务结果界面
    /// </summary>
    public partial class ResultView
    {
        public ResultView()
        {
            InitializeComponent();
        }
    }
}
