/*
 * Asks for the result of a scan consume with code 49, carrying OutId. Execute parses the reply as
 * a plain LakalaPayResponse.
 */
using SolnoVo.Modules.PosService.LakalaPay.Responses;

namespace SolnoVo.Modules.PosService.LakalaPay.Requests
{
    class LakalaPayEpayQueryRequest : LakalaPayRequestBase<LakalaPayResponse>
    {
        protected override string InternelAppType
        {
            get
            {
                return "";
            }
        }

        protected override string InternelTrans
        {
            get
            {
                return TRANS_SCAN_QUERY;
            }
        }
    }
}
