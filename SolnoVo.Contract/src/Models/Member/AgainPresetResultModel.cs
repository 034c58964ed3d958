/*
 * Result type that holds a single string field, CoveredCardNo.
 */
namespace SolnoVo.Contract.Models.Member
{
    public class AgainPresetResultModel
    {
        /// <summary>
        /// 被覆盖卡号，无则为空
        /// </summary>
        public string CoveredCardNo { get; set; }
    }
}
