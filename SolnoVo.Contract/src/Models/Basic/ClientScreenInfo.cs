/*
 * Settings for a client screen: its name, display mode, payment and screensaver switching times
 * and a background flag. It also holds picture sets for the cinema logo, the carousel banners, the
 * payment page and the screensaver ads.
 */
namespace SolnoVo.Contract.Models.Basic
{
    using System.Collections.Generic;
    public class ClientScreenInfo
    {
        public string Id { get; set; }
        public string ClientScreenName { get; set; }
        public int PaySwitchingTime { get; set; }
        public int ScreensaverTime { get; set; }
        /// <summary>
        /// DisplayMode is a free string, and no value is checked here.
        /// </summary>
        public string DisplayMode { get; set; }
        public int ScreensaverSwitchingTime { get; set; }
        public bool Background { get; set; }
        
        /// <summary>
        /// 影城LOGO
        /// </summary>
        public PictureModel CinemaLogo { get; set; }
        /// <summary>
        /// 轮播广告
        /// </summary>
        public List<PictureModel> CarouselBannerPics { get; set; }
        /// <summary>
        /// 支付页
        /// </summary>
        public List<PictureModel> PayAdPics { get; set; }
        /// <summary>
        /// 屏保广告
        /// </summary>
        public List<PictureModel> ScreensaverAdPics { get; set; }
    }
}
