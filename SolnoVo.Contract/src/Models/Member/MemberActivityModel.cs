/*
 * Member activity entry tied to a card policy, with a name, a description and a fullness flag.
 */
namespace SolnoVo.Contract.Models.Member
{
    /// <summary>
    /// 会员活动model
    /// </summary>
    public class MemberActivityModel
    {
        public string CardPolicy { get; set; }
        public string ActivityName { get; set; }
        public string ActivityDescription { get; set; }
        /// <summary>
        /// 返回活动审核是否已报满
        /// </summary>
        public bool IsAlreadyFull { get; set; }
    }
}
