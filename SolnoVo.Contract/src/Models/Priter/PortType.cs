namespace SolnoVo.Contract.Models.Priter
{
    /// <summary>
    /// 0 and 1 are the values expected by the portType argument of the printer factories.
    /// </summary>
    public enum PortType
    {
        /// <summary>
        /// Parallel port.
        /// </summary>
        LPT = 0,
        /// <summary>
        /// Serial port, which uses the baudRate argument.
        /// </summary>
        COM = 1,
        /// <summary>
        /// USB port.
        /// </summary>
        USB = 2
    }
}
