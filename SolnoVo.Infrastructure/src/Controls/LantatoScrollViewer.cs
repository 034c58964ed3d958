/*
 * A ScrollViewer that, when IsSlide is true, lets the user pan its content by dragging with the
 * left mouse button. OnApplyTemplate hooks preview mouse handlers onto the template's content
 * presenter: button down records the start point and sets _isMoving, mouse move pans while
 * _isMoving is set, and button up or leaving the control clears it. The static constructor
 * registers IsSlide and makes the control look up a default style keyed by its own type.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace SolnoVo.Infrastructure.Controls
{
    public class LantatoScrollViewer : ScrollViewer
    {
        public static readonly DependencyProperty IsSlideProperty;

        static LantatoScrollViewer()
        {
            // Registered without metadata, so IsSlide defaults to false and dragging stays off
            // until it is set.
            IsSlideProperty = DependencyProperty.Register("IsSlide", typeof(bool), typeof(LantatoScrollViewer));
            DefaultStyleKeyProperty.OverrideMetadata(typeof(LantatoScrollViewer), new FrameworkPropertyMetadata(typeof(LantatoScrollViewer)));
        }

        public LantatoScrollViewer()
        {
            // Leaving the control ends a drag, since a button release outside it would not reach
            // the presenter's handler.
            this.MouseLeave += new MouseEventHandler(LantatoScrollViewer_MouseLeave);
        }

        #region 是否滑动的辅助属性

        /// <summary>
        /// 是否滑动的辅助属性
        /// </summary>
        public bool IsSlide
        {
            get { return (bool)GetValue(IsSlideProperty); }
            set { SetValue(IsSlideProperty, value); }
        }

        #endregion

        #region 初始化事件处理器

        /// <summary>
        /// 初始化事件处理器
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            // If the template has no part with this name, no handlers are attached and dragging
            // does nothing.
            var scp = GetTemplateChild("PART_ScrollContentPresenter") as ScrollContentPresenter;
            if (scp != null)
            {
                scp.PreviewMouseLeftButtonDown += LantatoScrollViewer_PreviewMouseLeftButtonDown;
                scp.PreviewMouseLeftButtonUp += LantatoScrollViewer_PreviewMouseLeftButtonUp;
                scp.PreviewMouseMove += LantatoScrollViewer_MouseMove;
            }
        }

        #endregion

        #region Control事件

        /// <summary>
        /// Presenter-relative position from which the next pan delta is measured.
        /// </summary>
        private Point _startPoint;

        /// <summary>
        /// True from a left-button press until release or mouse leave, and only while IsSlide was
        /// set at the press.
        /// </summary>
        private bool _isMoving;

        private void LantatoScrollViewer_MouseLeave(object sender, MouseEventArgs e)
        {
            _isMoving = false;
        }

        #endregion

        #region ScrollContentPresenter事件

        private void LantatoScrollViewer_MouseMove(object sender, MouseEventArgs e)
        {
            if (IsSlide)
            {
                var scp = (ScrollContentPresenter)sender;

                // With no press recorded, moves are ignored.
                if (_isMoving)
                {
                    double toVertical;
                    var nowPoint = e.GetPosition(scp);
                    toVertical = nowPoint.Y - _startPoint.Y;
                    double toHorizontal = (e.GetPosition(scp).X - _startPoint.X);

                    //控制鼠标移动的灵敏度
                    if (Math.Abs(toVertical) > 5 || Math.Abs(toHorizontal) > 5)
                    {
                        // Pan scales the raw pointer delta by viewport / (extent + actual size),
                        // so the content moves less than the pointer. Example: a 10 px drag with
                        // extent 1000, actual 200 and viewport 200 shifts the offset by
                        // 10/1200*200 ≈ 1.67. The start point then moves to the current position,
                        // so each step applies only the movement since the last one.
                        scp.SetVerticalOffset(scp.VerticalOffset - toVertical / (scp.ExtentHeight + scp.ActualHeight) * ViewportHeight);
                        scp.SetHorizontalOffset(scp.HorizontalOffset - toHorizontal / (scp.ExtentWidth + scp.ActualWidth) * ViewportWidth);
                        _startPoint = nowPoint;
                    }
                }
            }
        }

        /// <summary>
        /// Preview events fire before children handle the click and are not marked handled, so a
        /// drag can start over child controls without blocking their clicks.
        /// </summary>
        private void LantatoScrollViewer_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (IsSlide)
            {
                var scp = (ScrollContentPresenter)sender;
                _isMoving = true;
                _startPoint = e.GetPosition(scp);
            }
        }

        private void LantatoScrollViewer_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (IsSlide)
            {
                var scp = (ScrollContentPresenter)sender;
                _isMoving = false;
            }
        }

        #endregion
    }
}
