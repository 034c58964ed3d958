/*
 * Code-behind whose constructor does nothing beyond loading its XAML layout.
 */
namespace SolnoVo.Modules.Member.View
{
    /// <summary>
    /// 开卡(含无实体卡开卡)
    /// </summary>
    public partial class OpenCardView
    {
        public OpenCardView()
        {
            InitializeComponent();
        }
    }
}
