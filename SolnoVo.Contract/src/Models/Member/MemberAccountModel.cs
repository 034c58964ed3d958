namespace SolnoVo.Contract.Models.Member
{
    public class MemberAccountModel
    {
        public string AccountId { get; set; }
        public string CardNo { get; set; }
        public string Mobile { get; set; }
        public bool EditMobile { get; set; }
        public string UserName { get; set; }

        public string IdCardNo { get; set; }
        public string Birthday { get; set; }
        public string RegisterChannelName { get; set; }
        public string RegisterChannelType { get; set; }
        public string RegisterDate { get; set; }
        public long MemberPoints { get; set; }
        public int Status { get; set; }

        /// <summary>
        /// Orders accounts with Status 1 (disabled) before the others; two accounts with the same
        /// disabled state compare as zero. A null other throws NullReferenceException.
        /// </summary>
        public int CompareTo(MemberAccountModel other)
        {
            if ((Status == 1) == (other.Status == 1))
            {
                return 0;
            }
            if (other.Status == 1)//禁用
            {
                return 1;//大于
            }
            return -1;
        }
    }
}
