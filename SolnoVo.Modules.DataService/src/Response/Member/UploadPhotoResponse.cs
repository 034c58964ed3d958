/*
 * Carries the photoLink string returned for an uploaded photo.
 */
using SolnoVo.Modules.DataService.Common;
using Newtonsoft.Json;
namespace SolnoVo.Modules.DataService.Response.Member
{
    public class UploadPhotoResponse
    {
        [JsonProperty("photoLink")]
        public string photoLink { get; set; }
    }
}
