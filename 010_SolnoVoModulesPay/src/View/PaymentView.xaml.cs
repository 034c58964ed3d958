using SolnoVo.Infrastructure.Controls;
using System.Windows;
using System.Windows.Controls;
using SolnoVo.Modules.Pay.ViewModel;

namespace SolnoVo.Modules.Pay.View
{
    public partial class PaymentView : LantatoUserControl
    {
        public PaymentView()
        {
            InitializeComponent();
        }

        private void PasswordBox_PasswordChanged(object sender, RoutedEventArgs e)
        {
            var viewModel = DataContext as PaymentViewModel;
            if (viewModel != null)
            {
                viewModel.Password = ((PasswordBox)sender).Password;
            }
        }
    }
}
