/*
 * Code-behind for a user control whose constructor only calls InitializeComponent, so the view's
 * layout and behaviour come from its markup and whatever gets bound to it.
 */
using System.Windows;
using System.Windows.Controls;
using SolnoVo.Contract.Interface.Modules;
using SolnoVo.Infrastructure.Controls;
using static SolnoVo.Contract.Global;
using System.ComponentModel.Composition;
using SolnoVo.Modules.Good.ViewModel;
using SolnoVo.Infrastructure.Extensions;
using SolnoVo.Contract.Models.Good;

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
