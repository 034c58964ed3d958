/*
 * Uploads a member face photo as a Base64 string, keyed by cinema and outside member id;
 * PhtotBase64 is written to JSON as "photoBase64", so the C# name and the wire key differ.
 */
using SolnoVo.Modules.DataService.Parameter;
using Newtonsoft.Json;

namespace SolnoVo.Modules.DataService.Request.Member
{
    /// <summary>
    /// 会员人脸照片上传请求体
    /// </summary>
    public class UploadPhotoRequest : RequestBase
    {
        public UploadPhotoRequest()
        {
            // Fixes the endpoint to the photo upload API at construction.
            this.Api = ApiName.YKSE_SOLNOVO_CARD_UPLOADPHOTO;
        }

        /// <summary>
        /// 影院编号
        /// </summary>
        [JsonProperty("cinemaLinkId")]
        public string CinemaLinkId { get; set; }

        /// <summary>
        /// 外部会员Id
        /// </summary>
        [JsonProperty("outId")]
        public string OutId { get; set; }

        /// <summary>
        /// 头像照片base64编码
        /// </summary>
        [JsonProperty("photoBase64")]
        public string PhtotBase64 { get; set; }



    }
}
