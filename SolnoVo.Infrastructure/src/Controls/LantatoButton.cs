/*
 * A Button subclass that adds a DisplayMode dependency property of type ButtonStyle, which is Main
 * unless it is set.
 */
using System.Windows;
using System.Windows.Controls;

namespace SolnoVo.Infrastructure.Controls
{
    public class LantatoButton : Button
    {
        public static readonly DependencyProperty DisplayModeProperty =
            DependencyProperty.Register("DisplayMode", typeof(ButtonStyle), typeof(LantatoButton), new FrameworkPropertyMetadata(ButtonStyle.Main));

        static LantatoButton()
        {
            // Makes WPF look up the theme style keyed by LantatoButton instead of the one keyed by
            // Button.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(LantatoButton), new FrameworkPropertyMetadata(typeof(LantatoButton)));
        }

        public ButtonStyle DisplayMode
        {
            get { return (ButtonStyle)GetValue(DisplayModeProperty); }
            set { SetValue(DisplayModeProperty, value); }
        }
    }
}
