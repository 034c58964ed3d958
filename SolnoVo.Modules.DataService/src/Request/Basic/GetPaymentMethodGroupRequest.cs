/*
 * Requests payment method groups; a set CinemaLinkId replaces the common cinemaLinkId value that
 * HttpHelper.Send puts in every form.
 */
using Newtonsoft.Json;
using SolnoVo.Modules.DataService.Parameter;

namespace SolnoVo.Modules.DataService.Request.Basic
{
    class GetPaymentMethodGroupRequest : RequestBase
    {
        public GetPaymentMethodGroupRequest()
        {
            Api = ApiName.YKSE_LANTATO_INTERNALCHANNEL_LARKPORTAL_GETPAYMENTMETHODGROUP;
        }

        [JsonProperty(PropertyName = "cinemaLinkId")]
        public string CinemaLinkId { get; set; }
    }
}
