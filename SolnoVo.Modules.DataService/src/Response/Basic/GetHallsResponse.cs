namespace SolnoVo.Modules.DataService.Response.Basic
{
    using System.Collections.Generic;
    using Newtonsoft.Json;

    /// <summary>
    /// 影院大厅资料下载接口响应实体
    /// </summary>
    internal class GetHallsResponse
    {
        /// <summary>
        /// 放映厅编码
        /// </summary>
        [JsonProperty(PropertyName = "hallCode")]
        public string HallCode { get; set; }

        /// <summary>
        /// 放映厅名称
        /// </summary>
        [JsonProperty(PropertyName = "hallName")]
        public string HallName { get; set; }

        /// <summary>
        /// 影院编号
        /// </summary>
        [JsonProperty(PropertyName = "cinemaLinkId")]
        public string CinemaLinkId { get; set; }

        /// <summary>
        /// 是否可用
        /// </summary>
        [JsonProperty(PropertyName = "used")]
        public string Used { get; set; }

        /// <summary>
        /// 放映厅别名
        /// </summary>
        [JsonProperty(PropertyName = "hallAnotherName")]
        public string HallAnotherName { get; set; }

        /// <summary>
        /// 放映厅类型编号
        /// </summary>
        [JsonProperty(PropertyName = "hallTypeCode")]
        public string HallTypeCode { get; set; }

        /// <summary>
        /// 放映厅类型
        /// </summary>
        [JsonProperty(PropertyName = "hallTypeName")]
        public string HallTypeName { get; set; }

        /// <summary>
        /// 宽屏银幕类型
        /// </summary>
        [JsonProperty(PropertyName = "filmDimensionalCode")]
        public string FilmDimensionalCode { get; set; }

        /// <summary>
        /// 放映立体
        /// </summary>
        [JsonProperty(PropertyName = "stereoTypeCode")]
        public string StereoTypeCode { get; set; }

        /// <summary>
        /// 放映立体描述
        /// </summary>
        [JsonProperty(PropertyName = "stereoTypeName")]
        public string StereoTypeName { get; set; }

        /// <summary>
        /// 排序
        /// </summary>
        [JsonProperty(PropertyName = "sortNo")]
        public string SortNo { get; set; }

        /// <summary>
        /// 座位数量
        /// </summary>
        [JsonProperty(PropertyName = "seatCount")]
        public string SeatCount { get; set; }

        /// <summary>
        /// 创建人
        /// </summary>
        [JsonProperty(PropertyName = "CreateUser")]
        public string CreateUser { get; set; }

        /// <summary>
        /// 放映厅区域集合
        /// </summary>
        [JsonProperty(PropertyName = "hallSectionList")]
        public List<HallSection> HallSectionList { get; set; }

        /// <summary>
        /// 放映厅区域
        /// </summary>
        public class HallSection
        {
            /// <summary>
            /// 区域编码
            /// </summary>
            [JsonProperty(PropertyName = "sectionCode")]
            public string SectionCode { get; set; }

            /// <summary>
            /// 区域名称
            /// </summary>
            [JsonProperty(PropertyName = "sectionName")]
            public string SectionName { get; set; }
        }
    }
}
