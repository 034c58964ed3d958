namespace SolnoVo.Modules.Member.View
{
    public partial class RefundCardView
    {
        /// <summary>
        /// The LantatoWindow base class comes from the XAML root element.
        /// </summary>
        public RefundCardView()
        {
            InitializeComponent();
        }
    }
}
