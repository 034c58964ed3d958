/*
 * Card member's personal data: name, mobile, ID document type and number, birthday, and photo data
 * or photo link.
 */
namespace SolnoVo.Contract.Models.Member
{
    public class MemberInfoModel
    {
        public string Name { get; set; }
        public string Mobile { get; set; }
        public int IdCardType { get; set; }
        public string IdCardNo { get; set; }
        public string Birthday { get; set; }
        public string Photo { get; set; }
        public string PhotoLink { get; set; }
    }
}
