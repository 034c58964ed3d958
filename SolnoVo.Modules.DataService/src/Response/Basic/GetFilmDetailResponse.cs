using System.Collections.Generic;
using Newtonsoft.Json;

namespace SolnoVo.Modules.DataService.Response.Basic
{
    /// <summary>
    /// 获取影片详情响应类
    /// </summary>
    internal class GetFilmDetailResponse
    {
        /// <summary>
        /// 影片中文名称
        /// </summary>
        [JsonProperty(PropertyName = "filmName")]
        public string FilmName { get; set; }

        /// <summary>
        /// 影片描述
        /// </summary>
        [JsonProperty(PropertyName = "introduction")]
        public string Introduction { get; set; }

        /// <summary>
        /// 1、普通票
        /// 2、学生票
        /// 3、半价票
        /// 4、折扣票
        /// 5、兑换票
        /// 6、优惠票
        /// 7、通兑票
        /// 8、套票
        /// 9、影史同兑
        /// 10、优惠兑换票
        /// </summary>
        [JsonProperty(PropertyName = "filmType")]
        public string FilmType { get; set; }

        /// <summary>
        /// 影片英文名称
        /// </summary>
        [JsonProperty(PropertyName = "filmNameEn")]
        public string FilmNameEn { get; set; }

        /// <summary>
        /// 影片别名
        /// </summary>
        [JsonProperty(PropertyName = "filmAnotherName")]
        public string FilmAnotherName { get; set; }

        /// <summary>
        /// 导演
        /// </summary>
        [JsonProperty(PropertyName = "director")]
        public string Director { get; set; }

        /// <summary>
        /// 主演
        /// </summary>
        [JsonProperty(PropertyName = "mainactor")]
        public string Mainactor { get; set; }

        /// <summary>
        /// "生产国家/地区
        /// 中国/美国/法国等”
        /// </summary>
        [JsonProperty(PropertyName = "country")]
        public string Country { get; set; }

        /// <summary>
        /// 海报图
        /// </summary>
        [JsonProperty(PropertyName = "poster")]
        public List<Picture> Poster { get; set; }
        
        /// <summary>
        /// 横向海报
        /// </summary>
        [JsonProperty(PropertyName = "horizontalPoster")]
        public List<Picture> HorizontalPoster { get; set; }

        /// <summary>
        /// 人物
        /// </summary>
        [JsonProperty(PropertyName = "mainactorPhoto")]
        public List<Picture> MainactorPhoto { get; set; }

        /// <summary>
        /// 片源Logo
        /// </summary>
        [JsonProperty(PropertyName = "filmLogoList")]
        public List<Picture> FilmLogoList { get; set; }

        /// <summary>
        /// FilmType documents ticket kinds 1 to 10, yet it is named as a film type; it is kept as a
        /// string, so the value is passed through unchecked. All image lists may be null when
        /// absent.
        /// </summary>
        public GetFilmDetailResponse()
        {
        }

        /// <summary>
        /// PicType codes: 0 poster, 1 portrait, 2 trailer, 3 window ad, 4 source logo, 9 hall
        /// background.
        /// </summary>
        public class Picture
        {
            /// <summary>
            /// 图片类型
            /// 
            /// 0=影片海报图
            /// 1=人物头像图
            /// 2=预告片
            /// 3=橱窗广告图
            /// 4=片源logo图
            /// 9=影厅背景图
            /// </summary>
            [JsonProperty(PropertyName = "picType")]
            public string PicType { get; set; }

            /// <summary>
            /// 图片名称
            /// </summary>
            [JsonProperty(PropertyName = "picName")]
            public string PicName { get; set; }

            /// <summary>
            /// 图片URL
            /// </summary>
            [JsonProperty(PropertyName = "url")]
            public string Url { get; set; }
        }
    }
}
