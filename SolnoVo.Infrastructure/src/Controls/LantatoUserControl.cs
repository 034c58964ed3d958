/*
 * A UserControl base that looks up a default style keyed by its own type and exposes IsBusy and
 * BusyContent for that style to show. IsBusy is kept in two-way sync with an IsBusy property on
 * the current DataContext, and is rebound each time DataContext changes.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace SolnoVo.Infrastructure.Controls
{
    /// <summary>
    /// 基本的控件,使用默认样式
    /// </summary>
    public class LantatoUserControl : UserControl
    {
        public static readonly DependencyProperty IsBusyProperty;
        public static readonly DependencyProperty BusyContentProperty;

        static LantatoUserControl()
        {
            // IsBusy defaults to false. BusyContent is registered without metadata, so it defaults
            // to null and can hold any object as the busy display.
            IsBusyProperty = DependencyProperty.Register("IsBusy", typeof(bool), typeof(LantatoUserControl), new PropertyMetadata(false));
            BusyContentProperty = DependencyProperty.Register("BusyContent", typeof(object), typeof(LantatoUserControl));
            // Points the default style key at this type, so the control uses a style keyed by
            // LantatoUserControl rather than the plain UserControl style.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(LantatoUserControl), new FrameworkPropertyMetadata(typeof(LantatoUserControl)));
        }

        public LantatoUserControl()
        {
            DataContextChanged += LantatoUserControl_DataContextChanged;
        }

        /// <summary>
        /// Clearing first drops the binding to the previous DataContext. The explicit Source ties
        /// the new binding to the new object rather than the old one, and TwoWay lets the control
        /// write IsBusy back to it.
        /// </summary>
        void LantatoUserControl_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            BindingOperations.ClearBinding(this, IsBusyProperty);
            var b = new Binding
            {
                Source = DataContext,
                Path = new PropertyPath("IsBusy"),
                Mode = BindingMode.TwoWay
            };
            SetBinding(IsBusyProperty, b);
        }

        public object BusyContent
        {
            get { return GetValue(BusyContentProperty); }
            set { SetValue(BusyContentProperty, value); }
        }

        public bool IsBusy
        {
            get { return (bool)GetValue(IsBusyProperty); }
            set { SetValue(IsBusyProperty, value); }
        }
    }
}
