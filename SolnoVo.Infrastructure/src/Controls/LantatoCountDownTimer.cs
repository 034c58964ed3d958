using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;

namespace SolnoVo.Infrastructure.Controls
{
    /// <summary>
    /// CountDownTimer计时器状态
    /// </summary>
    public enum CountDownTimerState
    {
        /// <summary>
        /// Stop is the zero value, so a state that was never set reads as stopped.
        /// </summary>
        Stop,//停止
        CountDowning,//正在计时
    }
    /// <summary>
    /// CountDownTimer计时器动作
    /// </summary>
    public enum CountDownTimerAction
    {
        /// <summary>
        /// Values run from Stop=0 to Restart=3 in declared order.
        /// </summary>
        Stop,//停止
        Start,//开始
        Reset,//复位
        Restart,//重新开始

    }

}
