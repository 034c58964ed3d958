namespace SolnoVo.Contract.Interface.ResourceService
{
    /// <summary>
    /// Theme and language switching. Each setter returns whether the change was applied.
    /// </summary>
    public interface IResourceService
    {
        /// <summary>
        /// 设置程序主题
        /// </summary>
        /// <param name="theme">主题名（Black,Blue）</param>
        /// <returns></returns>
        bool SetTheme(string theme);

        /// <summary>
        /// 获取程序主题
        /// </summary>
        /// <returns>主题名（Black,Blue）</returns>
        string GetTheme();

        /// <summary>
        /// The parameter name is spelled as it stands; renaming it would break callers that use
        /// named arguments.
        /// </summary>
        bool SetLanguage(string lanauage);
    }
}
