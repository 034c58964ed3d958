/*
 * A RepeatButton subclass that looks up its default style by its own type. It adds
 * NonSealBorderThickness, a Thickness property for templates to bind to, registered without
 * metadata, so it defaults to a zero Thickness.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace SolnoVo.Infrastructure.Controls
{
    /// <summary>
    /// LantatoRepeatButton
    /// </summary>
    public class LantatoRepeatButton : RepeatButton
    {
        public static readonly DependencyProperty NonSealBorderThicknessProperty =
            DependencyProperty.Register("NonSealBorderThickness", typeof(Thickness), typeof(LantatoRepeatButton));

        public Thickness NonSealBorderThickness
        {
            get { return (Thickness)GetValue(NonSealBorderThicknessProperty); }
            set { SetValue(NonSealBorderThicknessProperty, value); }
        }
        static LantatoRepeatButton()
        {
            // Without this override the control would keep using the base RepeatButton style and
            // never pick up its own template.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(LantatoRepeatButton), new FrameworkPropertyMetadata(typeof(LantatoRepeatButton)));
        }
    }
}
