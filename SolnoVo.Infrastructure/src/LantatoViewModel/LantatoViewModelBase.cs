/*
 * Extends the MvvmLight ViewModelBase with state a view can bind to: a busy flag, a mask flag,
 * window state, visibility and a close request. Each setter stores the new value and raises
 * PropertyChanged only when it differs from the stored one, so assigning the same value again
 * sends no notification. RaiseLoaded and RaiseWindowClosing let a caller pass a Loaded or Closing
 * notification on to the subscribers of the matching events on this object. CloseWindow signals a
 * close by driving IsCloseWindow to true.
 */
using System.ComponentModel;
using System.Linq.Expressions;
using System.Windows;
using GalaSoft.MvvmLight;

namespace SolnoVo.Infrastructure.LantatoViewModel
{
    /// <summary>
    /// ViewModelBase
    /// </summary>
    public class LantatoViewModelBase : ViewModelBase
    {
        /// <summary>
        /// Works as a close signal: listeners react to the change notification when it becomes
        /// true, not to the value alone.
        /// </summary>
        private bool _isCloseWindow;
        public bool IsCloseWindow
        {
            get
            {
                return this._isCloseWindow;
            }
            set
            {
                if (this._isCloseWindow != value)
                {
                    this._isCloseWindow = value;
                    base.RaisePropertyChanged<bool>(() => this.IsCloseWindow);
                }
            }
        }

        private bool _isBusy;
        /// <summary>
        /// Starts as WindowState.Normal, the enum's zero value.
        /// </summary>
        private WindowState _windowState;
        private bool _isShowMark;
        /// <summary>
        /// Starts as Visibility.Visible, the enum's zero value.
        /// </summary>
        private Visibility _visibility;

        /// <summary>
        /// Invoked only through RaiseLoaded, which passes on the caller's sender and arguments
        /// unchanged.
        /// </summary>
        public event RoutedEventHandler Loaded;

        /// <summary>
        /// Backing delegate for WindowClosing, which the explicit accessors below combine and
        /// remove.
        /// </summary>
        private CancelEventHandler _windowClosing;
        public event CancelEventHandler WindowClosing
        {
            add { this._windowClosing += value; }
            remove { this._windowClosing -= value; }
        }

        /// <summary>
        /// 触发WindowClosing
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void RaiseWindowClosing(object sender, CancelEventArgs e)
        {
            // Skips the call when nobody has subscribed, because invoking a null delegate would
            // throw.
            if (this._windowClosing != null)
            {
                // Every subscriber receives the same CancelEventArgs, so any of them can set
                // Cancel and the caller can read it afterwards.
                this._windowClosing(sender, e);
            }
        }

        /// <summary>
        /// 触发Loaded
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void RaiseLoaded(object sender, RoutedEventArgs e)
        {
            if (Loaded != null)
            {
                Loaded(sender, e);
            }
        }

        /// <summary>
        /// 设置/获取是否显示遮罩
        /// </summary>
        public bool IsShowMark
        {
            get
            {
                return _isShowMark;
            }
            set
            {
                if (_isShowMark != value)
                {
                    _isShowMark = value;
                    this.RaisePropertyChanged<bool>(() => this.IsShowMark);
                }
            }
        }

        /// <summary>
        /// 窗体呈现状态(最大化，正常，最小化)
        /// </summary>
        public WindowState WindowState
        {
            get
            {
                return _windowState;
            }
            set
            {
                if (_windowState != value)
                {
                    _windowState = value;
                    RaisePropertyChanged(() => WindowState);
                }
            }
        }

        public Visibility Visibility
        {
            get
            {
                return _visibility;
            }
            set
            {
                if (_visibility != value)
                {
                    _visibility = value;
                    RaisePropertyChanged(() => Visibility);
                }
            }
        }
        /// <summary>
        /// 设置/获取ViewModel是否繁忙
        /// </summary>
        public bool IsBusy
        {
            get { return _isBusy; }
            set
            {
                if (_isBusy != value)
                {
                    _isBusy = value;
                    this.RaisePropertyChanged<bool>(() => this.IsBusy);
                }
            }
        }

        /// <summary>
        /// 关闭当前窗体
        /// </summary>
        public virtual void CloseWindow()
        {
            // Resets a true value first so the assignment below is a real change and raises
            // PropertyChanged again. For example, if the value is already true, it goes true,
            // false, true, and listeners get two notifications that end on true; without the reset
            // a second call would notify nothing.
            if (IsCloseWindow)
            {
                IsCloseWindow = false;
            }
            IsCloseWindow = true;

        }
    }
}
