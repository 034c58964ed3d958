/*
 * Code-behind for a user control whose constructor only loads its XAML-defined content through
 * InitializeComponent.
 */
using System.Windows;
using SolnoVo.Infrastructure.Controls;


namespace SolnoVo.Modules.Good.View
{
    /// <summary>
    /// GoodSaleInfoView.xaml 的交互逻辑
    /// </summary>
    public partial class GoodSaleInfoView : LantatoUserControl
    {
        public GoodSaleInfoView()
        {
            InitializeComponent();
        }
    }
}
