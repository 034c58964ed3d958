using System.Windows;
using System.Windows.Media.Animation;
using System.Windows.Controls;

namespace SolnoVo.Infrastructure.Controls
{
    public class LantatoDatePicker : DatePicker
    {
        /// <summary>
        /// Defaults to DatePickerStyle.TextBox, so plain text entry applies unless a screen sets
        /// another mode.
        /// </summary>
        public static readonly DependencyProperty DisplayModeProperty =
            DependencyProperty.Register("DisplayMode", typeof(DatePickerStyle), typeof(LantatoDatePicker), new FrameworkPropertyMetadata(DatePickerStyle.TextBox));

        /// <summary>
        /// No metadata is given, so IsReadOnly defaults to false.
        /// </summary>
        public static readonly DependencyProperty IsReadOnlyProperty =
            DependencyProperty.Register("IsReadOnly", typeof(bool), typeof(LantatoDatePicker));

        static LantatoDatePicker()
        {
            // Points the default style lookup at this type, so the theme's style keyed to
            // LantatoDatePicker applies instead of the base DatePicker style; without it the control
            // renders as a plain DatePicker.
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(LantatoDatePicker),
                new FrameworkPropertyMetadata(typeof(LantatoDatePicker)));
        }

        public DatePickerStyle DisplayMode
        {
            get { return (DatePickerStyle)GetValue(DisplayModeProperty); }
            set { SetValue(DisplayModeProperty, value); }
        }

        public bool IsReadOnly
        {
            get { return (bool)GetValue(IsReadOnlyProperty); }
            set { SetValue(IsReadOnlyProperty, value); }
        }
    }
}
