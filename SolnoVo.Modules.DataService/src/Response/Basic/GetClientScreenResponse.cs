/*
 * Maps a client screen configuration: the hall id and name, timing values for pay and screensaver
 * adverts, the display mode, a background, the cinema logo and three picture lists. Each picture
 * is a nested Picture holding type, name and URL strings. PaySwitchingTime, ScreensaverTime and
 * ScreensaverSwitchingTime are ints, so absent keys leave 0, and no unit is set here.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace SolnoVo.Modules.DataService.Response.Basic
{
    /// <summary>
    /// 获取影厅列表
    /// </summary>
    internal class GetClientScreenResponse
    {
        /// <summary>
        /// 影厅编码
        /// </summary>
        [JsonProperty(PropertyName = "id")]
        public string Id { get; set; }

        /// <summary>
        /// 影厅名称
        /// 用于打印
        /// </summary>
        [JsonProperty(PropertyName = "clientScreenName")]
        public string ClientScreenName { get; set; }

        /// <summary>
        /// 支付广告切换时间
        /// </summary>
        [JsonProperty(PropertyName = "paySwitchingTime")]
        public int PaySwitchingTime { get; set; }

        /// <summary>
        /// 待机界面开启等待时间
        /// </summary>
        [JsonProperty(PropertyName = "screensaverTime")]
        public int ScreensaverTime { get; set; }
        
        /// <summary>
        /// 展示方式
        /// </summary>
        [JsonProperty(PropertyName = "displayMode")]
        public string DisplayMode { get; set; }

        ///<summary>
        /// 待机广告切换时间
        /// </summary>
        [JsonProperty(PropertyName = "screensaverSwitchingTime")]
        public int ScreensaverSwitchingTime { get; set; }

        /// <summary>
        /// 影厅背景图
        /// </summary>
        [JsonProperty(PropertyName = "background")]
        public string Background { get; set; }

        /// <summary>
        /// 影城logo图
        /// </summary>
        [JsonProperty(PropertyName = "cinemaLogo")]
        public Picture CinemaLogo { get; set; }

        /// <summary>
        /// 轮播图片
        /// </summary>
        [JsonProperty(PropertyName = "carouselBannerPics")]
        public List<Picture> CarouselBannerPics { get; set; }

        /// <summary>
        /// 支付广告图片
        /// </summary>
        [JsonProperty(PropertyName = "payAdPics")]
        public List<Picture> PayAdPics { get; set; }

        /// <summary>
        /// 待机广告图片
        /// </summary>
        [JsonProperty(PropertyName = "screensaverAdPics")]
        public List<Picture> ScreensaverAdPics { get; set; }

        /// <summary>
        /// The constructor does nothing, so the lists stay null until the JSON reader fills them. A
        /// reply without "payAdPics" leaves PayAdPics null, not empty.
        /// </summary>
        public GetClientScreenResponse()
        {
        }

        /// <summary>
        /// This Picture is its own type, separate from GetFilmDetailResponse.Picture even though
        /// the fields match, so one cannot be assigned to the other without copying. It is public
        /// but reachable only inside the assembly through the internal outer class.
        /// </summary>
        public class Picture
        {
            /// <summary>
            /// 图片类型
            /// </summary>
            [JsonProperty(PropertyName = "picType")]
            public string PicType { get; set; }
            
            /// <summary>
            /// 图片名称
            /// </summary>
            [JsonProperty(PropertyName = "picName")]
            public string PicName { get; set; }

            /// <summary>
            /// 图片地址
            /// </summary>
            [JsonProperty(PropertyName = "url")]
            public string Url { get; set; }
        }
    }
    
}
