/*
 * Reply of the card lookup by mobile number, with the inherited CandOperTypeList also readable as
 * the JSON-ignored CanOperTypeList.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace SolnoVo.Modules.DataService.Response.Member
{
    /// <summary>
    /// 与 GetCardsResponse 同形
    /// </summary>
    class GetCardsByMobileResponse : GetCardsResponse
    {
        [JsonIgnore]
        public List<string> CanOperTypeList
        {
            get { return CandOperTypeList; }
        }
    }
}
