/*
 * A countdown control that counts down from Total once per second on a System.Threading.Timer and
 * writes the remaining count into a template TextBlock. Callers drive it through the Action
 * property: Start, Reset and Restart map to the private methods, and any other value stops it. The
 * remaining count lives in _remian. The timer thread decrements it, and all UI and
 * dependency-property work is sent through Dispatcher.Invoke. When the count runs out, the control
 * stops, runs the specified-time and finished commands, reloads the count from Total and sets
 * Action back to Stop. Dispose releases the timer.
 */
using System;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace SolnoVo.Infrastructure.Controls
{
    /// <summary>
    /// LantatoCountTimer
    /// </summary>
    [TemplatePart(Name = PART_RemainTextBlock, Type = typeof(TextBlock))]
    public class LantatoCountDownTimer : Control,IDisposable
    {
        private const string PART_RemainTextBlock = "PART_RemainTextBlock";

        private System.Threading.Timer _timer;
        private TextBlock _remainTextBlock;
        /// <summary>
        /// The remaining count. Stop does not reset it, so Start after Stop resumes from where the
        /// count paused.
        /// </summary>
        private int _remian;

        static LantatoCountDownTimer()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(LantatoCountDownTimer), new FrameworkPropertyMetadata(typeof(LantatoCountDownTimer)));
        }

        /// <summary>
        /// LantatoCountTimer
        /// </summary>
        public LantatoCountDownTimer()
        {
            // A timer created with only a callback has infinite due time and period, so it stays
            // idle until Start calls Change.
            _timer = new Timer(TimerCallBack);
        }

        /// <summary>
        /// 应用模板
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            _remainTextBlock = Template.FindName(PART_RemainTextBlock, this) as TextBlock;
            // Shows Total rather than _remian when the template arrives.
            SetRemainText(this.Total);
        }

        /// <summary>
        /// TotalProperty
        /// </summary>
        public static readonly DependencyProperty TotalProperty =
            DependencyProperty.Register("Total", typeof(int), typeof(LantatoCountDownTimer), new PropertyMetadata(0, OnTotalPropertyChanged));

        /// <summary>
        /// 总时间
        /// </summary>
        public int Total
        {
            get { return (int)GetValue(TotalProperty); }
            set { SetValue(TotalProperty, value); }
        }

        private static void OnTotalPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            (d as LantatoCountDownTimer).OnTotalPropertyChanged(e);
        }

        private void OnTotalPropertyChanged(DependencyPropertyChangedEventArgs e)
        {
            // Changing Total reloads the remaining count immediately, even during a countdown. The
            // timer keeps running.
            _remian = (int)e.NewValue;
            SetRemainText((int)e.NewValue);
        }

        /// <summary>
        /// ActionProperty
        /// </summary>
        public static readonly DependencyProperty ActionProperty =
            DependencyProperty.Register("Action", typeof(CountDownTimerAction), typeof(LantatoCountDownTimer), new PropertyMetadata(CountDownTimerAction.Stop, OnActionPropertyChanged));

        /// <summary>
        /// 动作
        /// </summary>
        public CountDownTimerAction Action
        {
            get { return (CountDownTimerAction)GetValue(ActionProperty); }
            set { SetValue(ActionProperty, value); }
        }

        private static void OnActionPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            (d as LantatoCountDownTimer).OnActionPropertyChanged(e);
        }

        private void OnActionPropertyChanged(DependencyPropertyChangedEventArgs e)
        {
            var action = (CountDownTimerAction)e.NewValue;
            // The callback runs only when Action actually changes, so assigning the same value
            // twice does nothing. That is why the finished branch sets Action back to Stop: the
            // next Start is then seen as a change.
            switch (action)
            {
                case CountDownTimerAction.Start:
                    this.Start();
                    break;
                case CountDownTimerAction.Reset:
                    this.Reset();
                    break;
                case CountDownTimerAction.Restart:
                    this.Restart();
                    break;
                default:
                    this.Stop();
                    break;
            }
        }

        /// <summary>
        /// CountDonwFinishedCommandProperty
        /// </summary>
        public static readonly DependencyProperty CountDonwFinishedCommandProperty =
            DependencyProperty.Register("CountDonwFinishedCommand", typeof(ICommand), typeof(LantatoCountDownTimer), new PropertyMetadata(null));

        /// <summary>
        /// 倒数结束命令
        /// </summary>
        public ICommand CountDonwFinishedCommand
        {
            get { return (ICommand)GetValue(CountDonwFinishedCommandProperty); }
            set { SetValue(CountDonwFinishedCommandProperty, value); }
        }

        /// <summary>
        /// CountDownStartCommandProperty
        /// </summary>
        public static readonly DependencyProperty CountDownStartCommandProperty =
            DependencyProperty.Register("CountDownStartCommand", typeof(ICommand), typeof(LantatoCountDownTimer), new PropertyMetadata(null));

        /// <summary>
        /// 倒数开始命令
        /// </summary>
        public ICommand CountDownStartCommand
        {
            get { return (ICommand)GetValue(CountDownStartCommandProperty); }
            set { SetValue(CountDownStartCommandProperty, value); }
        }

        /// <summary>
        /// StateProperty
        /// </summary>
        public static readonly DependencyProperty StateProperty =
            DependencyProperty.Register("State", typeof(CountDownTimerState), typeof(LantatoCountDownTimer), new PropertyMetadata(CountDownTimerState.Stop));

        /// <summary>
        /// 状态
        /// </summary>
        public CountDownTimerState State
        {
            get { return (CountDownTimerState)GetValue(StateProperty); }
            private set { SetValue(StateProperty, value); }
        }

        /// <summary>
        /// SpecifiedTimeCommandProperty
        /// </summary>
        public static readonly DependencyProperty SpecifiedTimeCommandProperty =
            DependencyProperty.Register("SpecifiedTimeCommand", typeof(SpecifiedTimeCommand), typeof(LantatoCountDownTimer), new PropertyMetadata(null));

        /// <summary>
        /// 时间到了执行的命令
        /// </summary>
        public SpecifiedTimeCommand SpecifiedTimeCommand
        {
            get { return (SpecifiedTimeCommand)GetValue(SpecifiedTimeCommandProperty); }
            set { SetValue(SpecifiedTimeCommandProperty, value); }
        }

        private void Start()
        {
            SetRemainText(_remian);
            // The first tick comes one second after Start, then one every second.
            _timer.Change(1000, 1000);
            State = CountDownTimerState.CountDowning;
        }

        private void Stop()
        {
            // Here -1 is Timeout.Infinite, which disables the timer without disposing it.
            _timer.Change(-1, -1);
            State = CountDownTimerState.Stop;
        }

        private void Reset()
        {
            // Reset stops the countdown and reloads the count but does not start it again.
            Stop();
            _remian = Total;
            SetRemainText(_remian);
        }

        private void Restart()
        {
            // Restart reloads the count before starting, unlike Start, which resumes.
            _remian = Total;
            Start();
        }

        /// <summary>
        /// 释放计时器
        /// </summary>
        public void Dispose()
        {
            _timer.Dispose();
        }

        private void TimerCallBack(object state)
        {
            // Trace for a Total of 3 started at t=0, which shows 3: t=1 shows 2, t=2 shows 1, t=3
            // shows 0, and at t=4 the count is already 0, so the finished branch runs.
            if (_remian > 0)
            {
                _remian -= 1;
                // Invoke blocks the timer thread until the UI work finishes, because the TextBlock
                // and the dependency properties may only be touched on the dispatcher thread.
                Dispatcher.Invoke(new Action(() =>
                {
                    // The specified-time command is checked against the count after it is
                    // decremented, so a SpecifiedTime of 3 fires on the tick that shows 3.
                    // A SpecifiedTime of 0 is left to the finished branch below.
                    if (_remian > 0)
                    {
                        ExcuteSpecifiedTimeCommand();
                    }
                    SetRemainText(_remian);
                }));

                return;
            }

            // Here _remian is 0, so the specified-time command matches only a SpecifiedTime of 0.
            // The finished command receives a null parameter.
            Dispatcher.Invoke(new Action(() =>
            {
                Stop();
                ExcuteSpecifiedTimeCommand();

                if (this.CountDonwFinishedCommand != null)
                {
                    this.CountDonwFinishedCommand.Execute(null);
                }

                _remian = Total;
                // Setting Action to Stop calls Stop once more through OnActionPropertyChanged when
                // Action held a different value.
                this.Action = CountDownTimerAction.Stop;
            }));
        }

        /// <summary>
        /// 设置Text
        /// </summary>
        /// <param name="value"></param>
        private void SetRemainText(int value)
        {
            // Before the template is applied there is no TextBlock. The count is still kept, but
            // nothing is shown.
            if (_remainTextBlock != null)
            {
                _remainTextBlock.Text = value.ToString();
            }
        }

        // 执行指定时间命令
        private void ExcuteSpecifiedTimeCommand()
        {
            // Compared with the current count, checks happen only after a decrement or at zero.
            // For a countdown from Total, only values 0 through Total - 1 can ever match.
            if (this.SpecifiedTimeCommand != null && _remian == this.SpecifiedTimeCommand.SpecifiedTime && this.SpecifiedTimeCommand.Command != null)
            {
                this.SpecifiedTimeCommand.Command.Execute(null);
            }
        }
    }

    /// <summary>
    /// 指定时间命令
    /// </summary>
    public class SpecifiedTimeCommand
    {
        /// <summary>
        /// SpecifiedTimeCommand
        /// </summary>
        public SpecifiedTimeCommand()
        { }

        /// <summary>
        /// SpecifiedTimeCommand
        /// </summary>
        /// <param name="specifiedTime"></param>
        /// <param name="command"></param>
        public SpecifiedTimeCommand(int specifiedTime, ICommand command)
        {
            // A plain holder that pairs a count with the command to run when the countdown reaches
            // it.
            this.SpecifiedTime = specifiedTime;
            this.Command = command;
        }

        /// <summary>
        /// SpecifiedTime
        /// </summary>
        public int SpecifiedTime { get; set; }

        /// <summary>
        /// Command
        /// </summary>
        public ICommand Command { get; set; }
    }
}
