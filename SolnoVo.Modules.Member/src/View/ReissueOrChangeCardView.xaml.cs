namespace SolnoVo.Modules.Member.View
{
    /// <summary>
    /// 补卡/换卡回调界面
    /// </summary>
    public partial class ReissueOrChangeCardView
    {
        /// <summary>
        /// The LantatoWindow base class comes from the XAML root element.
        /// </summary>
        public ReissueOrChangeCardView()
        {
            InitializeComponent();
        }
    }
}
