/*
 * A mobile user's name, certificate number and birthday, which may be null.
 */
using System;

namespace SolnoVo.Contract.Models.Member
{
    public class MobileUserModel
    {
        public string Mobile { get; set; }
        public string UserName { get; set; }
        public string CertificateNo { get; set; }
        public DateTime? Birthday { get; set; }
    }
}
