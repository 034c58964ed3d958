/*
 * String names of the two themes, Default and Yellow.
 */
namespace SolnoVo.Contract.Models.Basic
{
    public class ThemeConstants
    {
        public const string DEFAULT = "Default";
        public const string YELLOW = "Yellow";
    }
}
