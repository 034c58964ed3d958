namespace SolnoVo.Modules.Login.More.View
{
    public partial class ModifyPasswordView
    {
        public ModifyPasswordView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// PasswordBox.Password can't be bound, so the three boxes are copied into the view model.
        /// </summary>
        private void OnPasswordChanged(object sender, System.Windows.RoutedEventArgs e)
        {
            var viewModel = (ViewModel.ModifyPasswordViewModel)DataContext;
            viewModel.OldPassword = OldPasswordBox.Password;
            viewModel.NewPassword = NewPasswordBox.Password;
            viewModel.NewSamePassword = NewSamePasswordBox.Password;
        }
    }
}
