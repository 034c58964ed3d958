/*
 * Carries the fields for deleting one card preset, written by Newtonsoft.Json under the camelCase
 * keys named in each JsonProperty attribute; the constructor binds the instance to its endpoint
 * before any field is filled.
 */
using SolnoVo.Modules.DataService.Parameter;
using Newtonsoft.Json;

namespace SolnoVo.Modules.DataService.Request.Member
{
    /// <summary>
    /// 删除卡预设请求体
    /// </summary>
   public class DeleteCardPresetRequest:RequestBase
    {
       /// <summary>
       /// Sets no data fields, so PresetId, being a non-nullable long, holds 0 until a caller
       /// assigns it.
       /// </summary>
       public DeleteCardPresetRequest()
       {
           this.Api = ApiName.YKSE_SOLNOVO_CARD_DELCARDPRESET;
       }

       /// <summary>
       /// 顶权码
       /// </summary>
       [JsonProperty(PropertyName = "leaseCode")]
       public string LeaseCode { get; set; }

       /// <summary>
       /// 影院编号
       /// </summary>
       [JsonProperty(PropertyName = "cinemaLinkId")]
       public string CinemaLinkId { get; set; }

       /// <summary>
       /// 操作人
       /// </summary>
       [JsonProperty(PropertyName = "operator")]
       public string Operator { get; set; }

       /// <summary>
       /// 卡预设ID号
       /// </summary>
       [JsonProperty(PropertyName = "presetId")]
       public long PresetId { get; set; }

    }
}
