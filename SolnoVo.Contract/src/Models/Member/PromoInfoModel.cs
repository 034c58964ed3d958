/*
 * Promotion activity details: numeric promotion type, activity code, name and description.
 */
using System.ComponentModel.Composition;

namespace SolnoVo.Contract.Models.Member
{
    public class PromoInfoModel
    {
        public int PromoType { get; set; }
        public string ActivityCode { get; set; }
        public string ActivityName { get; set; }
        public string ActivityDesc { get; set; }
    }
}
