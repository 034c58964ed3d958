/*
 * Code-behind for a window whose constructor only loads its XAML-defined content through
 * InitializeComponent.
 */
using System.Windows;
using SolnoVo.Infrastructure.Controls;

namespace SolnoVo.Modules.Good.View
{
    /// <summary>
    /// QueryGoodView.xaml 的交互逻辑
    /// </summary>
    public partial class QueryGoodView : LantatoWindow
    {
        public QueryGoodView()
        {
            InitializeComponent();
        }
    }
}
