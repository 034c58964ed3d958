using System.Windows.Controls;
using SolnoVo.Infrastructure.Controls;
using SolnoVo.Modules.Good.ViewModel;

namespace SolnoVo.Modules.Good.View
{
    /// <summary>
    /// ReprintReceiptOrderInfoView.xaml 的交互逻辑
    /// </summary>
    public partial class ReprintReceiptOrderInfoView
    {
        public ReprintReceiptOrderInfoView()
        {
            // Loads the XAML markup; the base type LantatoWindow comes from that root element.
            InitializeComponent();
        }
    }
}
