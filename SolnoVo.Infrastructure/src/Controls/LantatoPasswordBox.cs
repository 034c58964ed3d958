/*
 * Wraps a templated PasswordBox and keeps its text in step with a bindable Password dependency
 * property in both directions. OnApplyTemplate finds the PART_PasswordBox part, seeds it from
 * Password and listens to its changes. The property's change callback pushes new values into the
 * part. Each side compares before writing, so an update does not bounce back as a second write.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace SolnoVo.Infrastructure.Controls
{
    /// <summary>
    /// 密码框:PasswordBox的Password不能绑定,这里用可绑定的Password转给模板中的PART_PasswordBox
    /// </summary>
    [TemplatePart(Name = "PART_PasswordBox", Type = typeof(PasswordBox))]
    public class LantatoPasswordBox : Control
    {
        /// <summary>
        /// Binds two-way by default, so a plain XAML binding sends typed text back to its source;
        /// the default is an empty string.
        /// </summary>
        public static readonly DependencyProperty PasswordProperty = DependencyProperty.Register("Password", typeof(string), typeof(LantatoPasswordBox),
            new FrameworkPropertyMetadata(string.Empty, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnPasswordChanged));

        private PasswordBox _passwordBox;

        static LantatoPasswordBox()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(LantatoPasswordBox), new FrameworkPropertyMetadata(typeof(LantatoPasswordBox)));
        }

        public string Password
        {
            get { return (string)GetValue(PasswordProperty); }
            set { SetValue(PasswordProperty, value); }
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            // A template can be applied again; unhooking the old part stops it from still writing
            // into Password.
            if (_passwordBox != null)
            {
                _passwordBox.PasswordChanged -= PasswordBox_PasswordChanged;
            }
            _passwordBox = GetTemplateChild("PART_PasswordBox") as PasswordBox;
            if (_passwordBox != null)
            {
                // Copies a value set before the template existed, with null shown as empty.
                _passwordBox.Password = Password ?? string.Empty;
                _passwordBox.PasswordChanged += PasswordBox_PasswordChanged;
            }
        }

        /// <summary>
        /// 焦点交给内部的密码框
        /// </summary>
        protected override void OnGotKeyboardFocus(KeyboardFocusChangedEventArgs e)
        {
            base.OnGotKeyboardFocus(e);
            // GotKeyboardFocus also bubbles up from the inner box, so focus is passed on only when
            // this control itself took it.
            if (_passwordBox != null && e.NewFocus == this)
            {
                _passwordBox.Focus();
            }
        }

        private void PasswordBox_PasswordChanged(object sender, RoutedEventArgs e)
        {
            if (Password != _passwordBox.Password)
            {
                Password = _passwordBox.Password;
            }
        }

        private static void OnPasswordChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var box = (LantatoPasswordBox)d;
            var text = (string)e.NewValue ?? string.Empty;
            if (box._passwordBox != null && box._passwordBox.Password != text)
            {
                box._passwordBox.Password = text;
            }
        }
    }
}
