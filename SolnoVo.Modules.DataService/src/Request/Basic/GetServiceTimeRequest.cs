/*
 * Has no fields of its own, so the form holds only the common and gateway parameters.
 */
using SolnoVo.Modules.DataService.Parameter;

namespace SolnoVo.Modules.DataService.Request.Basic
{
    class GetServiceTimeRequest : RequestBase
    {
        public GetServiceTimeRequest()
        {
            Api = ApiName.YKSE_COMMON_GETTIMESTAMP;
        }
    }
}
