/*
 * Provides a templated WPF window that serves as a modal message box, an error box and a
 * self-hiding toast. The public static helpers all marshal onto the UI dispatcher, build a dialog,
 * attach a button set from GetButtons and either show it modally and return the clicked result, or
 * show it modelessly and hide it three seconds later. Each lazily created button carries its
 * MessageBoxResult in Tag, and its click handler copies that value into the dialog's result field
 * and DialogResult before closing. The static ToastMessageDialog field is shared by both toast
 * helpers, so a new toast closes the one before it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;

namespace SolnoVo.Infrastructure.Controls
{
    /// <summary>
    /// The template may supply a button under this part name, and OnApplyTemplate wires it to close
    /// the window.
    /// </summary>
    [TemplatePart(Name = PART_CloseWindowButton, Type = typeof(Button))]
    public class LantatoDialog : Window
    {
        #region Constructor

        static LantatoDialog()
        {
            // Makes WPF resolve the default style by this type, so the window's look comes from
            // the theme style keyed on LantatoDialog rather than the plain Window style.
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(LantatoDialog), new FrameworkPropertyMetadata(typeof(LantatoDialog)));
        }
        private const string PART_CloseWindowButton = "PART_CloseWindowButton";

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            // The part is optional: if the template has no button of that name, or it is not a
            // Button, the cast gives null and nothing is wired.
            Button currentCloseWindowButton = GetTemplateChild(PART_CloseWindowButton) as Button;
            if (currentCloseWindowButton != null)
            {
                // ShowCloseButton is read once here, with no change callback on the property, so
                // it must be set before the template is applied; setting it after the window is
                // shown does not update the button.
                currentCloseWindowButton.Visibility = this.ShowCloseButton ? Visibility.Visible : Visibility.Collapsed;

                if (ShowCloseButton)
                    currentCloseWindowButton.Click += (o, args) => this.Close();
            }
        }

        public LantatoDialog()
        {
            // Centers on the owner set just below; a window with no owner falls back to the
            // system's default placement.
            WindowStartupLocation = WindowStartupLocation.CenterOwner;
            // The default button set is the single Close button, which reports
            // MessageBoxResult.None. Toasts keep it, and the static helpers replace it through
            // GetButtons.
            Buttons = new LantatoButton[] { CloseButton };
            // Skips the main window itself, since a window cannot own itself, and guards against
            // hosts with no WPF Application object.
            if (Application.Current != null && !object.Equals(Application.Current.MainWindow, this))
            {
                Owner = Application.Current.MainWindow;
            }
            // Any left-button press on the window body starts a drag, so the borderless dialog can
            // be moved from anywhere on it.
            this.MouseLeftButtonDown += LantatoDialog_MouseLeftButtonDown;
        }
        private void LantatoDialog_Loaded(object sender, RoutedEventArgs e)
        {

        }

        void LantatoDialog_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // A maximized window is not dragged; DragMove only runs in the normal or minimized
            // state.
            if (this.WindowState == System.Windows.WindowState.Maximized)
            {
                return;
            }
            this.DragMove();
        }

        /// <summary>
        /// Builds one fixed-size result button (48×144, font 20, 8 units of side margin). The
        /// MessageBoxResult travels in Tag and is read back by the click handler, which sets both
        /// the dialog's own result and WPF's DialogResult.
        /// </summary>
        private LantatoButton CreateCloseDialogButton(string content, bool isDefault, bool isCancel, MessageBoxResult result)
        {
            var button = new LantatoButton()
            {
                Content = content,
                Tag = result,
                IsDefault = isDefault,
                IsCancel = isCancel,
                Height = 48,
                Width = 144,
                FontSize = 20,
                Margin = new Thickness(8, 0, 8, 0)
            };
            // OK and Yes get the Default style; every other result, None included for the Close
            // button, gets the Cancel style.
            button.DisplayMode = result == MessageBoxResult.OK || result == MessageBoxResult.Yes ? ButtonStyle.Default : ButtonStyle.Cancel;
            button.Click += (sender, e) =>
            {
                var currentButton = (LantatoButton)sender;

                // If Tag no longer holds a MessageBoxResult, the cast gives an empty nullable, the
                // stored result is left as it was, and the dialog is only closed.
                var currentResult = currentButton.Tag as MessageBoxResult?;
                if (currentResult.HasValue)
                {
                    this.messageBoxResult = currentResult.Value;
                    // Maps the result onto DialogResult, so ShowDialog callers get true for
                    // OK/Yes, false for Cancel/No, and null for None. For example, clicking No
                    // stores MessageBoxResult.No and sets DialogResult to false.
                    if (currentResult.Value == MessageBoxResult.OK || currentResult.Value == MessageBoxResult.Yes)
                        this.DialogResult = true;
                    else if (currentResult.Value == MessageBoxResult.Cancel || currentResult.Value == MessageBoxResult.No)
                        this.DialogResult = false;
                    else
                        this.DialogResult = null;
                }
                this.Close();
            };
            return button;
        }


        /// <summary>
        /// Each result button is created on first access and cached, so GetButtons and the template
        /// always see the same instance, and relabelling it changes the one button shown.
        /// </summary>
        public LantatoButton OkButton
        {
            get
            {
                if (okButton == null)
                    okButton = CreateCloseDialogButton("OK", true, false, MessageBoxResult.OK);
                return okButton;
            }

        }

        public LantatoButton CancelButton
        {
            get
            {
                if (cancelButton == null)
                    cancelButton = CreateCloseDialogButton("Cancel", false, true, MessageBoxResult.Cancel);
                return cancelButton;
            }

        }

        public LantatoButton YesButton
        {
            get
            {
                if (yesButton == null)
                    yesButton = CreateCloseDialogButton("Yes", true, false, MessageBoxResult.Yes);

                return yesButton;
            }

        }

        public LantatoButton NoButton
        {
            get
            {
                if (noButton == null)
                    noButton = CreateCloseDialogButton("No", false, true, MessageBoxResult.No);
                return noButton;
            }

        }

        public LantatoButton CloseButton
        {
            get
            {
                if (closeButton == null)
                    closeButton = CreateCloseDialogButton("Close", true, false, MessageBoxResult.None);
                return closeButton;
            }
        }

        #endregion

        #region Property & DP

        /// <summary>
        /// Arbitrary content the template can place behind the dialog body; it has no default
        /// value.
        /// </summary>
        public static readonly DependencyProperty BackgroundContentProperty = DependencyProperty.Register("BackgroundContent", typeof(object), typeof(LantatoDialog));

        public object BackgroundContent
        {
            get
            {
                return GetValue(BackgroundContentProperty);
            }
            set
            {
                SetValue(BackgroundContentProperty, value);
            }
        }
        /// <summary>
        /// The buttons the template displays; the constructor assigns the Close button as the
        /// default set.
        /// </summary>
        public static readonly DependencyProperty ButtonsProperty = DependencyProperty.Register("Buttons", typeof(IEnumerable<Button>), typeof(LantatoDialog));

        public IEnumerable<LantatoButton> Buttons
        {
            get
            {
                return (IEnumerable<LantatoButton>)GetValue(ButtonsProperty);
            }
            set
            {
                SetValue(ButtonsProperty, value);
            }
        }

        /// <summary>
        /// Selects the icon the template shows; defaults to None.
        /// </summary>
        public static readonly DependencyProperty LantatoDialogIconProperty = DependencyProperty.Register("LantatoDialogIcon", typeof(LantatoDialogIcon), typeof(LantatoDialog), new FrameworkPropertyMetadata(LantatoDialogIcon.None));

        public LantatoDialogIcon LantatoDialogIcon
        {
            get
            {
                return (LantatoDialogIcon)GetValue(LantatoDialogIconProperty);
            }
            set
            {
                SetValue(LantatoDialogIconProperty, value);
            }
        }
      
        /// <summary>
        /// Chooses the dialog's layout: Dialog by default, or ToastBox or MutiToastBox when set by
        /// the toast helpers.
        /// </summary>
        public static readonly DependencyProperty DialogTypeProperty = DependencyProperty.Register("DialogType", typeof(LantatoDialogType), typeof(LantatoDialog), new FrameworkPropertyMetadata(LantatoDialogType.Dialog));

        public LantatoDialogType DialogType
        {
            get
            {
                return (LantatoDialogType)GetValue(DialogTypeProperty);
            }
            set
            {
                SetValue(DialogTypeProperty, value);
            }
        }

     
        /// <summary>
        /// Defaults to true; the message helpers copy their showCloseButton argument into it before
        /// showing the dialog.
        /// </summary>
        public static readonly DependencyProperty ShowCloseButtonProperty = DependencyProperty.Register("ShowCloseButton", typeof(bool), typeof(LantatoDialog), new FrameworkPropertyMetadata(true));

 
        public bool ShowCloseButton
        {
            get
            {
                return (bool)GetValue(ShowCloseButtonProperty);
            }
            set
            {
                SetValue(ShowCloseButtonProperty, value);
            }
        }

        private LantatoButton okButton;

        private LantatoButton cancelButton;

        private LantatoButton yesButton;

        private LantatoButton noButton;

        private LantatoButton closeButton;

        /// <summary>
        /// Stays None unless a result button with a MessageBoxResult Tag is clicked; closing the
        /// window any other way reports None.
        /// </summary>
        private MessageBoxResult messageBoxResult;

        public MessageBoxResult MessageBoxResult
        {
            get
            {
                return this.messageBoxResult;
            }
        }


        /// <summary>
        /// Holds the most recent toast. It is shared by both toast helpers, and each new toast
        /// closes the one stored here before replacing it.
        /// </summary>
        public static LantatoDialog ToastMessageDialog = null;

        #endregion

        #region Static Method

        /// <summary>
        /// 显示一个Message
        /// </summary>
        public static MessageBoxResult ShowMessage(string text, string title = "", MessageBoxButton button = MessageBoxButton.OK, string[] buttonContents = null, Window owner = null, bool showCloseButton = true)
        {
            // Captured by the lambda below; Invoke is synchronous, so the value is written before
            // the method returns it.
            var messageBoxResult = MessageBoxResult.None;
            GalaSoft.MvvmLight.Threading.DispatcherHelper.UIDispatcher.Invoke(new Action(() =>
            {
                if (buttonContents == null)
                {
                    // The default label list holds one entry, a resource string looked up by that
                    // key, so only the OK button is relabelled by default. With YesNo, for
                    // example, a length of 1 fails the length check in GetButtons and the buttons
                    // keep "Yes" and "No".
                    buttonContents = new string[] { Helper.ResourceHelper.ToResourceString("确定") };
                }
                double minWidth = 0;
                if (button == MessageBoxButton.YesNoCancel)
                {
                    // Three buttons at 144 wide with 8 units of margin on each side need 3 × 160 =
                    // 480 units, so the YesNoCancel case is given a wider floor.
                    minWidth = 568;
                }
                LantatoDialog dialog = new LantatoDialog
                {
                    Title = title,
                    Content = text ?? "",
                    MinHeight = 0,
                    MinWidth = minWidth,
                    MaxHeight = 480,
                    MaxWidth = 640
                };
                if (owner != null)
                {
                    dialog.Owner = owner;
                }

                dialog.Buttons = GetButtons(dialog, button, buttonContents);
                // Set before ShowDialog so the value is already in place when OnApplyTemplate
                // reads it during the first layout.
                dialog.ShowCloseButton = showCloseButton;

                // Blocks until the dialog closes; the result is read from the private field rather
                // than from DialogResult, so the caller receives the full MessageBoxResult.
                dialog.ShowDialog();
                messageBoxResult = dialog.messageBoxResult;
            }));
            return messageBoxResult;
        }

        public static void ShowExceptionMessage(Exception ex)
        {
            GalaSoft.MvvmLight.Threading.DispatcherHelper.UIDispatcher.Invoke(new Action(() =>
            {
                string[] buttonContents = new string[] { Helper.ResourceHelper.ToResourceString("确定") };
                LantatoDialog dialog = new LantatoDialog
                {
                    Title = "",
                    Content = Helper.ExceptionToMessageConverter.NetExceptionToMessageConverter(ex),
                    MinHeight = 0,
                    MinWidth = 0,
                    MaxHeight = 480,
                    MaxWidth = 640
                };

                dialog.Buttons = GetButtons(dialog, MessageBoxButton.OK, buttonContents);

                dialog.ShowDialog();
            }));
        }

        public static void ShowApiMessage(Exception ex)
        {
            GalaSoft.MvvmLight.Threading.DispatcherHelper.UIDispatcher.Invoke(new Action(() =>
            {
                string[] buttonContents = new string[] { Helper.ResourceHelper.ToResourceString("确定") };
                LantatoDialog dialog = new LantatoDialog
                {
                    Title = "",
                    Content = ex.Message.Contains("ApiResultCode_") ? Helper.ResourceHelper.ToResourceString(ex.Message) : ex.Message,
                    MinHeight = 0,
                    MinWidth = 0,
                    MaxHeight = 480,
                    MaxWidth = 640
                };

                dialog.Buttons = GetButtons(dialog, MessageBoxButton.OK, buttonContents);

                dialog.ShowDialog();
            }));
        }


        public static void ShowToastMessage(string text, LantatoDialogIcon lantatoDialogIcon = LantatoDialogIcon.None)
        {
            GalaSoft.MvvmLight.Threading.DispatcherHelper.UIDispatcher.Invoke(new Action(() =>
            {
                // Only one toast is kept at a time; the previous one is closed even if it is still
                // visible.
                if (ToastMessageDialog != null)
                    ToastMessageDialog.Close();

                ToastMessageDialog = new LantatoDialog
                {
                    LantatoDialogIcon = lantatoDialogIcon,
                    DialogType = LantatoDialogType.ToastBox,
                    Content = text,
                    MinHeight = 120,
                    MinWidth = 320,
                    MaxHeight = 480,
                    MaxWidth = 640
                };

                // Show is modeless, so the method returns at once instead of waiting for the toast
                // to close.
                ToastMessageDialog.Show();
            }));
            // After 3000 ms a thread-pool task returns to the UI thread and hides the toast. The
            // toast is collapsed rather than closed, and it is only closed when the next toast
            // replaces it.
            Task.Factory.StartNew(() =>
            {
                System.Threading.Thread.Sleep(3000);
                GalaSoft.MvvmLight.Threading.DispatcherHelper.UIDispatcher.Invoke(new Action(() =>
                {
                    // The field is read when the timer fires, not when the toast was created, so
                    // it refers to whichever toast is current at that moment.
                    ToastMessageDialog.Visibility = Visibility.Collapsed;

                    // Clears the owner so the hidden window is no longer tied to the window that
                    // owned it.
                    ToastMessageDialog.Owner = null;
                }));
            });
        }

        /// <summary>
        /// Works like ShowToastMessage but uses the MutiToastBox layout with two extra text lines.
        /// It has no minimum size, where the single-line toast keeps a floor of 320×120.
        /// </summary>
        public static void ShowMutiToastMessage(string text, string subMessage1 = "", string subMessage2 = "", LantatoDialogIcon lantatoDialogIcon = LantatoDialogIcon.None)
        {
            GalaSoft.MvvmLight.Threading.DispatcherHelper.UIDispatcher.Invoke(new Action(() =>
            {
                if (ToastMessageDialog != null)
                    ToastMessageDialog.Close();

                ToastMessageDialog = new LantatoDialog
                {
                    LantatoDialogIcon = lantatoDialogIcon,
                    DialogType = LantatoDialogType.MutiToastBox,
                    Content = text,
                    SubMessage1 = subMessage1,
                    SubMessage2 = subMessage2,
                    MinHeight = 0,
                    MinWidth = 0,
                    MaxHeight = 480,
                    MaxWidth = 640
                };

                ToastMessageDialog.Show();
            }));
            Task.Factory.StartNew(() =>
            {
                System.Threading.Thread.Sleep(3000);
                GalaSoft.MvvmLight.Threading.DispatcherHelper.UIDispatcher.Invoke(new Action(() =>
                {
                    ToastMessageDialog.Visibility = Visibility.Collapsed;

                    ToastMessageDialog.Owner = null;
                }));
            });
        }

        /// <summary>
        /// 显示一个Message
        /// </summary>
        public static MessageBoxResult ShowMutiMessage(string text, string subMessage1 = "", string subMessage2 = "", string title = "", MessageBoxButton button = MessageBoxButton.OK, string[] buttonContents = null, Window owner = null, bool showCloseButton = true)
        {
            // Works like ShowMessage but adds two sub-message lines. Unlike ShowMessage, it passes
            // the text through unchanged and applies no extra width for YesNoCancel.
            var messageBoxResult = MessageBoxResult.None;
            GalaSoft.MvvmLight.Threading.DispatcherHelper.UIDispatcher.Invoke(new Action(() =>
            {
                if (buttonContents == null)
                {
                    buttonContents = new string[] { Helper.ResourceHelper.ToResourceString("确定") };
                }

                LantatoDialog dialog = new LantatoDialog
                {
                    Title = title,
                    Content = text,
                    SubMessage1 = subMessage1,
                    SubMessage2 = subMessage2,
                    MinHeight = 0,
                    MinWidth = 0,
                    MaxHeight = 480,
                    MaxWidth = 640
                };
                if (owner != null)
                {
                    dialog.Owner = owner;
                }

                dialog.Buttons = GetButtons(dialog, button, buttonContents);
                dialog.ShowCloseButton = showCloseButton;

                dialog.ShowDialog();
                messageBoxResult = dialog.messageBoxResult;
            }));
            return messageBoxResult;
        }

        /// <summary>
        /// Selects the cached buttons for the requested set and relabels them only when enough
        /// labels are supplied. For OKCancel, for example, the array needs at least 2 entries; with
        /// fewer, both buttons keep their built-in captions. As an iterator it runs lazily, so the
        /// relabelling happens when the sequence is enumerated and again on each later enumeration.
        /// </summary>
        private static IEnumerable<LantatoButton> GetButtons(LantatoDialog owner, MessageBoxButton button, string[] buttonContents)
        {
            if (button == MessageBoxButton.OK)
            {
                // OK needs only one label, so even the helpers' one-entry default array relabels
                // it.
                if (buttonContents != null && buttonContents.Length > 0)
                {
                    owner.OkButton.Content = buttonContents[0];
                }
                yield return owner.OkButton;
            }
            else if (button == MessageBoxButton.OKCancel)
            {
                if (buttonContents != null && buttonContents.Length > 1)
                {
                    owner.OkButton.Content = buttonContents[0];
                    owner.CancelButton.Content = buttonContents[1];
                }
                yield return owner.OkButton;
                yield return owner.CancelButton;
            }
            else if (button == MessageBoxButton.YesNo)
            {
                if (buttonContents != null && buttonContents.Length > 1)
                {
                    owner.YesButton.Content = buttonContents[0];
                    owner.NoButton.Content = buttonContents[1];
                }
                yield return owner.YesButton;
                yield return owner.NoButton;
            }
            else if (button == MessageBoxButton.YesNoCancel)
            {
                // All three labels are required; with two or fewer, none of the three buttons is
                // relabelled.
                if (buttonContents != null && buttonContents.Length > 2)
                {
                    owner.YesButton.Content = buttonContents[0];
                    owner.NoButton.Content = buttonContents[1];
                    owner.CancelButton.Content = buttonContents[2];
                }
                yield return owner.YesButton;
                yield return owner.NoButton;
                yield return owner.CancelButton;
            }
        }
        #endregion
       
        //副标题1属性
        public static readonly DependencyProperty SubMessage1Property = DependencyProperty.Register(
                "SubMessage1", typeof(string), typeof(LantatoDialog), new PropertyMetadata(default(string)));

        /// <summary>
        /// First extra line of text, used by the Muti dialog and toast layouts; defaults to null.
        /// </summary>
        public string SubMessage1
        {
            get
            {
                return (string)this.GetValue(SubMessage1Property);
            }
            set
            {
                this.SetValue(SubMessage1Property, value);
            }
        }

        //副标题2属性
        public static readonly DependencyProperty SubMessage2Property = DependencyProperty.Register(
                "SubMessage2", typeof(string), typeof(LantatoDialog), new PropertyMetadata(default(string)));

        /// <summary>
        /// Second extra line of text, used the same way as SubMessage1; defaults to null.
        /// </summary>
        public string SubMessage2
        {
            get
            {
                return (string)this.GetValue(SubMessage2Property);
            }
            set
            {
                this.SetValue(SubMessage2Property, value);
            }
        }
    }
}
