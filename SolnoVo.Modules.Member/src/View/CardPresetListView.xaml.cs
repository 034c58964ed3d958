/*
 * Code-behind that only loads its XAML layout in the constructor.
 */
namespace SolnoVo.Modules.Member.View
{
    /// <summary>
    /// 订制与预制
    /// </summary>
    public partial class CardPresetListView
    {
        public CardPresetListView()
        {
            InitializeComponent();
        }
    }
}
