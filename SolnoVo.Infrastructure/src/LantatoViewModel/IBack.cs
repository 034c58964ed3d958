namespace SolnoVo.Infrastructure.LantatoViewModel
{
    /// <summary>
    /// 当后退时执行的方法
    /// </summary>
    public interface IBack
    {
        /// <summary>
        /// 后退时执行
        /// </summary>
        void ExecuteWhenGoBackFromOtherView();
    }
}
