/*
 * Code-behind for a login window that builds its XAML content, then puts keyboard focus in the
 * account ID box once loaded.
 */
using System.Windows;
using System.Windows.Input;
using SolnoVo.Infrastructure.Controls;

namespace SolnoVo.Modules.Login.View
{
    /// <summary>
    /// Interaction logic for AuthorizationView.xaml
    /// </summary>
    public partial class AuthorizationView : LantatoWindow
    {
        public AuthorizationView()
        {
            InitializeComponent();
        }

        private void LantatoWindow_Loaded(object sender, RoutedEventArgs e)
        {
            // Focusing here rather than in the constructor means the field exists and is shown
            // when focus is set.
            Keyboard.Focus(txtAccountID);
        }

    }
}
