namespace SolnoVo.Modules.Login.More.View
{
    public partial class AddPullMoneyView
    {
        public AddPullMoneyView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// PasswordBox.Password can't be bound, so it is copied into the view model.
        /// </summary>
        private void OnPasswordChanged(object sender, System.Windows.RoutedEventArgs e)
        {
            ((ViewModel.AddPullMoneyViewModel)DataContext).PullPassword = PullPasswordBox.Password;
        }
    }
}
