/*
 * A WPF window base whose template supplies a close button and a keyboard button, and which
 * connects itself to the view model held in DataContext. Whenever DataContext changes, it rebinds
 * IsCloseWindow, IsBusy, WindowState, IsShowMark and Visibility to properties of the same names on
 * the new object, so the view model can close, busy, resize, overlay or hide the window. Load and
 * closing events are passed on to the view model when it derives from LantatoViewModelBase.
 * ShowStandardDialog picks an owner and raises that owner's IsShowMark overlay for the length of
 * the modal call. It relies on the counter in the IsShowMark setter, so nested dialogs over one
 * owner keep the overlay until the last one closes.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using SolnoVo.Infrastructure.Helper;
using SolnoVo.Infrastructure.LantatoViewModel;
using System.ComponentModel;

namespace SolnoVo.Infrastructure.Controls
{
    [TemplatePart(Name = PART_CloseWindowButton, Type = typeof(Button))]
    [TemplatePart(Name = PART_KeyboardButton, Type = typeof(Button))]
    public class LantatoWindow : Window
    {
        public static DependencyProperty IsShowCloseButtonProperty;
        public static DependencyProperty IsShowMarkProperty;
        public static DependencyProperty CaptionHeightProperty;
        public static DependencyProperty CaptionProperty;
        public static readonly DependencyProperty IsShowCaptionProperty;
        public static readonly DependencyProperty IsBusyProperty;
        public static DependencyProperty IsCloseWindowProperty;
        public static DependencyProperty IsShowKeyboardButtonProperty;
        public static readonly DependencyProperty BusyContentProperty;
        public static readonly DependencyProperty PreviewKeyDownCommandProperty;
        public static readonly DependencyProperty PreviewKeyDownCommandParameterProperty;
        /// <summary>
        /// Nesting count for IsShowMark. Each true set through the property adds one and each false
        /// subtracts one, and the mark is only cleared once the count falls to zero or below.
        /// </summary>
        private int _depth = 0;
        private const string PART_CloseWindowButton = "PART_CloseWindowButton";
        private const string PART_KeyboardButton = "PART_KeyboardButton";

        static LantatoWindow()
        {
            // Defaults: the close button, caption and keyboard button are shown, and the mark and
            // busy state are off. The caption band is 48 units tall, and that band is also the
            // drag area tested in the mouse handler.
            IsShowCloseButtonProperty = DependencyProperty.Register("IsShowCloseButton", typeof(bool), typeof(LantatoWindow), new FrameworkPropertyMetadata(true));
            IsShowMarkProperty = DependencyProperty.Register("IsShowMark", typeof(bool), typeof(LantatoWindow), new FrameworkPropertyMetadata(false));
            CaptionHeightProperty = DependencyProperty.Register("CaptionHeight", typeof(double), typeof(LantatoWindow), new FrameworkPropertyMetadata(48d));
            CaptionProperty = DependencyProperty.Register("Caption", typeof(object), typeof(LantatoWindow));
            IsShowCaptionProperty = DependencyProperty.Register("IsShowCaption", typeof(bool), typeof(LantatoWindow), new FrameworkPropertyMetadata(true));
            IsBusyProperty = DependencyProperty.Register("IsBusy", typeof(bool), typeof(LantatoWindow), new FrameworkPropertyMetadata(false));
            // This metadata only carries the change callback, so the default is false and the
            // window closes when the value changes to true.
            IsCloseWindowProperty = DependencyProperty.Register("IsCloseWindow", typeof(bool), typeof(LantatoWindow), new FrameworkPropertyMetadata(OnIsCloseWindowChanged));
            IsShowKeyboardButtonProperty = DependencyProperty.Register("IsShowKeyboardButton", typeof(bool), typeof(LantatoWindow), new FrameworkPropertyMetadata(true));
            BusyContentProperty = DependencyProperty.Register("BusyContent", typeof(object), typeof(LantatoWindow));
            PreviewKeyDownCommandProperty = DependencyProperty.Register("PreviewKeyDownCommand", typeof(ICommand), typeof(LantatoWindow), new PropertyMetadata(null, null));
            PreviewKeyDownCommandParameterProperty = DependencyProperty.Register("PreviewKeyDownCommandParameter", typeof(object), typeof(LantatoWindow), new PropertyMetadata(null, null));
            // Points the default style key at this type, so the window uses a style keyed by
            // LantatoWindow instead of the plain Window style.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(LantatoWindow), new FrameworkPropertyMetadata(typeof(LantatoWindow)));
        }

        public LantatoWindow()
        {
            // The handlers are attached per instance in the constructor, so they are in place
            // before any DataContext assignment, load or close can happen.
            MouseLeftButtonDown += LantatoWindow_MouseLeftButtonDown;
            DataContextChanged += LantatoWindow_DataContextChanged;
            Loaded += LantatoWindow_Loaded;
            Closing += LantatoWindow_Closing;
        }

        /// <summary>
        /// Forwards only when the DataContext at load time is a LantatoViewModelBase; any other
        /// DataContext gets no notice.
        /// </summary>
        void LantatoWindow_Loaded(object sender, RoutedEventArgs e)
        {
            LantatoViewModelBase vm = DataContext as LantatoViewModelBase;
            if (vm != null)
            {
                vm.RaiseLoaded(sender, e);
            }
        }

        /// <summary>
        /// The view model receives the same CancelEventArgs the window raises, so setting Cancel on
        /// them keeps the window open. A DataContext that is not a LantatoViewModelBase is ignored.
        /// </summary>
        void LantatoWindow_Closing(object sender, CancelEventArgs e)
        {
            LantatoViewModelBase vm = DataContext as LantatoViewModelBase;
            if (vm != null)
            {
                vm.RaiseWindowClosing(sender, e);
            }
        }

        /// <summary>
        /// Each binding is cleared and recreated with an explicit Source, so it follows the new
        /// DataContext object and not the previous one. A DataContext that lacks one of these
        /// properties only leaves that binding unresolved.
        /// </summary>
        void LantatoWindow_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // OneWay: only the view model drives closing, and the window never writes
            // IsCloseWindow back.
            BindingOperations.ClearBinding(this, IsCloseWindowProperty);
            var binding = new Binding
            {
                Source = DataContext,
                Path = new PropertyPath("IsCloseWindow"),
                Mode = BindingMode.OneWay
            };
            SetBinding(IsCloseWindowProperty, binding);

            // TwoWay bindings for busy state, window state, mark and visibility let changes made
            // on the window side flow back into the view model. For example, when the user
            // maximizes the window, the view model's WindowState is updated.
            BindingOperations.ClearBinding(this, IsBusyProperty);
            var binding2 = new Binding
            {
                Source = DataContext,
                Path = new PropertyPath("IsBusy"),
                Mode = BindingMode.TwoWay
            };
            SetBinding(IsBusyProperty, binding2);

            BindingOperations.ClearBinding(this, WindowStateProperty);
            var binding3 = new Binding
            {
                Source = DataContext,
                Path = new PropertyPath("WindowState"),
                Mode = BindingMode.TwoWay
            };
            SetBinding(WindowStateProperty, binding3);

            // A binding sets IsShowMark through SetValue directly, so values coming from the view
            // model bypass the _depth counter in the CLR setter.
            BindingOperations.ClearBinding(this, IsShowMarkProperty);
            var binding4 = new Binding
            {
                Source = DataContext,
                Path = new PropertyPath("IsShowMark"),
                Mode = BindingMode.TwoWay
            };
            SetBinding(IsShowMarkProperty, binding4);

            // Binding Visibility lets the view model hide and show the window without closing it.
            BindingOperations.ClearBinding(this, VisibilityProperty);
            var binding5 = new Binding
            {
                Source = DataContext,
                Path = new PropertyPath("Visibility"),
                Mode = BindingMode.TwoWay
            };
            SetBinding(VisibilityProperty, binding5);
        }

        void LantatoWindow_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // A drag starts only for presses inside the caption band at the top. With the default
            // CaptionHeight of 48, a press at Y = 30 drags the window and one at Y = 60 is
            // ignored. A maximized window is never dragged.
            if (e.GetPosition(this).Y > CaptionHeight || WindowState == WindowState.Maximized)
            {
                return;
            }

            // DragMove needs the left button to be down, and this handler only runs on a
            // left-button press.
            DragMove();
        }

        public object BusyContent
        {
            get
            {
                return GetValue(BusyContentProperty);
            }
            set
            {
                SetValue(BusyContentProperty, value);
            }
        }

        /// <summary>
        /// Wires the template's close and keyboard buttons. A template that lacks either part, or
        /// uses a non-Button element for it, gets no handler for that part.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();


            if (GetTemplateChild(PART_CloseWindowButton) is Button)
            {
                (GetTemplateChild(PART_CloseWindowButton) as Button).Click += (o, args) => Close();
            }

            // The keyboard button passes this window to ManagementHelper.CallSystemKeyboard.
            if (GetTemplateChild(PART_KeyboardButton) is Button)
            {
                (GetTemplateChild(PART_KeyboardButton) as Button).Click += (o, args) => ManagementHelper.CallSystemKeyboard(this);
            }
        }

        /// <summary>
        /// Closes only on a change to true, and a change back to false does nothing. Because the
        /// callback runs only on changes, a view model that leaves IsCloseWindow true must reset it
        /// to false before it can trigger another close.
        /// </summary>
        private static void OnIsCloseWindowChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var window = (LantatoWindow)d;
            var newValue = (bool)e.NewValue;
            if (newValue)
            {
                if (window != null)
                    window.Close();
            }
        }


        /// <summary>
        /// Typed as object, so the caption can be text or any other content.
        /// </summary>
        public object Caption
        {
            get
            {
                return GetValue(CaptionProperty);
            }
            set
            {
                SetValue(CaptionProperty, value);
            }
        }

        public bool IsShowKeyboardButton
        {
            get
            {
                return (bool)GetValue(IsShowKeyboardButtonProperty);
            }
            set
            {
                SetValue(IsShowKeyboardButtonProperty, value);
            }
        }

        public bool IsShowCaption
        {
            get
            {
                return (bool)GetValue(IsShowCaptionProperty);
            }
            set
            {
                SetValue(IsShowCaptionProperty, value);
            }
        }

        /// <summary>
        /// 是否显示窗体关闭按钮
        /// </summary>
        public bool IsShowCloseButton
        {
            get
            {
                return (bool)GetValue(IsShowCloseButtonProperty);
            }
            set
            {
                SetValue(IsShowCloseButtonProperty, value);
            }
        }

        public bool IsBusy
        {
            get
            {
                return (bool)GetValue(IsBusyProperty);
            }
            set
            {
                SetValue(IsBusyProperty, value);
            }
        }

        /// <summary>
        /// 自定义头部区域Height
        /// </summary>
        public double CaptionHeight
        {
            get
            {
                return (double)GetValue(CaptionHeightProperty);
            }
            set
            {
                SetValue(CaptionHeightProperty, value);
            }
        }

        public bool IsShowMark
        {
            get
            {
                return (bool)GetValue(IsShowMarkProperty);
            }
            // Example: two dialogs over this window each set true, bringing the count to 2.
            // Closing the first sets false, the count drops to 1 and the mark stays. Closing the
            // second drops the count to 0 and the mark is cleared. A true value is always written.
            set
            {
                if (value)
                {
                    _depth++;
                }
                else
                {
                    _depth--;
                    if (_depth > 0)
                        return;
                }
                SetValue(IsShowMarkProperty, value);
            }
        }

        public bool IsCloseWindow
        {
            get
            {
                return (bool)GetValue(IsCloseWindowProperty);
            }
            set
            {
                SetValue(IsCloseWindowProperty, value);
            }
        }

        public ICommand PreviewKeyDownCommand
        {
            get { return (ICommand)GetValue(PreviewKeyDownCommandProperty); }
            set { SetValue(PreviewKeyDownCommandProperty, value); }
        }

        public object PreviewKeyDownCommandParameter
        {
            get { return GetValue(PreviewKeyDownCommandParameterProperty); }
            set { SetValue(PreviewKeyDownCommandParameterProperty, value); }
        }

        /// <summary>
        /// Centers on the main window and makes it the owner, replacing any owner set earlier,
        /// unless this window is itself the main window or there is no Application. Unlike
        /// ShowStandardDialog, it raises no overlay mark on the owner.
        /// </summary>
        public bool? ShowDialogHideSelf()
        {
            WindowStartupLocation = WindowStartupLocation.CenterOwner;
            if (Application.Current != null && Application.Current.MainWindow != this)
            {
                this.Owner = Application.Current.MainWindow;
            }

            return ShowDialog();
        }

        /// <summary>
        /// 弹出窗体,值显示窗体
        /// </summary>
        /// <returns></returns>
        public bool? ShowStandardDialog()
        {
            WindowStartupLocation = WindowStartupLocation.CenterOwner;

            // Keeps an owner the caller set; otherwise scans from the end of the application's
            // window list for a visible LantatoWindow with content, skipping this window and any
            // named DoubleScreenView, then falls back to the main window.
            if (Owner == null && Application.Current != null && Application.Current.MainWindow != this)
            {
                for (int i = Application.Current.Windows.Count - 1; i >= 0; i--)
                {
                    LantatoWindow w = Application.Current.Windows[i] as LantatoWindow;
                    if (w != null && w != this && w.Content != null && w.GetType().Name != "DoubleScreenView" && w.IsVisible)
                    {
                        Owner = w;
                        break;
                    }
                }

                if (Owner == null)
                {
                    Owner = Application.Current.MainWindow;
                }
            }

            // An owner that is not a LantatoWindow gets no overlay.
            LantatoWindow lw = Owner as LantatoWindow;
            // The owner's mark is raised before the modal call and lowered in finally. This keeps
            // the IsShowMark count balanced even if ShowDialog throws, so nested dialogs over one
            // owner keep the overlay until the last one returns.
            if (lw != null)
            {
                lw.IsShowMark = true;
            }

            try
            {
                // ShowDialog blocks until this window closes and then returns its DialogResult.
                return ShowDialog();
            }
            finally
            {
                if (lw != null)
                {
                    lw.IsShowMark = false;
                }
            }
        }

        /// <summary>
        /// 如果传入键盘处理Command去处理
        /// </summary>
        /// <param name="e"></param>
        protected override void OnPreviewKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            // The KeyEventArgs themselves are the parameter for both CanExecute and Execute. The
            // command can therefore inspect the key and set Handled, which stops the matching
            // KeyDown from being raised.
            if (PreviewKeyDownCommand != null)
            {
                if (PreviewKeyDownCommand.CanExecute(e))
                {
                    PreviewKeyDownCommand.Execute(e);
                }
            }
        }


    }
}
