/*
 * Holds a hall's seat maps as read from JSON. The top level names the cinema and hall, SeatPlans
 * lists maps each tagged with the date it takes effect, each map splits into Sections, and each
 * section lists its Seats. Nothing here chooses which map is current, so when SeatPlans has
 * several entries a caller has to pick one by EffectiveDate. The innermost
 * GetSeatsResponse.SeatPlan.Section.Seat type is reused as the seat list of the booking and
 * reserve responses, so a field added to it is also read from those payloads. Missing keys leave
 * null lists, zero numbers and DateTime.MinValue.
 */
using System;
using Newtonsoft.Json;
using System.Collections.Generic;

namespace SolnoVo.Modules.DataService.Response
{
    /// <summary>
    /// Each seat carries two kinds of position. RowNum and ColNum are integer grid indices, RowName
    /// and ColName are display labels held as strings, and nothing here requires the two to match.
    /// TopPx and LeftPx are decimal offsets, and SeatLength and SeatWide are decimal sizes per
    /// section. TotalSeatsCount is decimal while DamagedSeatsCount is int, so comparing them
    /// converts the int to decimal implicitly. Damaged and SeatMode stay raw strings whose meaning
    /// rests on text codes that callers compare. The seatCode key read into SeatCode also appears
    /// in the sold-seat, lock and area-seat responses.
    /// </summary>
    class GetSeatsResponse
    {
        /// <summary>
        /// 影院ID
        /// </summary>
        [JsonProperty(PropertyName = "cinemaLinkId")]
        public string CinemaLinkId { get; set; }

        /// <summary>
        /// 影厅编号
        /// </summary>
        [JsonProperty(PropertyName = "hallCode")]
        public string HallCode { get; set; }

        /// <summary>
        /// 一个影厅关联的所有座位图
        /// </summary>
        [JsonProperty(PropertyName = "seatPlanList")]
        public List<SeatPlan> SeatPlans { get; set; }

        /// <summary>
        /// 座位图
        /// </summary>
        public class SeatPlan
        {
            /// <summary>
            /// 座位图生效日期
            /// </summary>
            [JsonProperty(PropertyName = "effectiveDate")]
            public DateTime EffectiveDate { get; set; }

            /// <summary>
            /// 座位图上的区域信息
            /// </summary>
            [JsonProperty(PropertyName = "sections")]
            public List<Section> Sections { get; set; }

            /// <summary>
            /// 座位图上的区域
            /// </summary>
            public class Section
            {
                /// <summary>
                ///损坏座位数量
                /// </summary>
                [JsonProperty(PropertyName = "damagedSeatsCount")]
                public int DamagedSeatsCount { get; set; }

                /// <summary>
                /// 座位长度（单位米）
                /// </summary>
                [JsonProperty(PropertyName = "seatLength")]
                public decimal SeatLength { get; set; }

                /// <summary>
                /// 座位图标
                /// </summary>
                [JsonProperty(PropertyName = "seatMode")]
                public string SeatMode { get; set; }

                /// <summary>
                /// 座位图区域Id
                /// </summary>
                [JsonProperty(PropertyName = "seatSectionId")]
                public string SeatSectionId { get; set; }

                /// <summary>
                /// 座位宽度
                /// </summary>
                [JsonProperty(PropertyName = "seatWide")]
                public decimal SeatWide { get; set; }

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

                /// <summary>
                /// 座位总数
                /// </summary>
                [JsonProperty(PropertyName = "totalSeatsCount")]
                public decimal TotalSeatsCount { get; set; }

                /// <summary>
                /// 座位集合
                /// </summary>
                [JsonProperty(PropertyName = "seats")]
                public List<Seat> Seats { get; set; }


                /// <summary>
                /// 座位
                /// </summary>
                public class Seat
                {
                    /// <summary>
                    /// 座位编码
                    /// </summary>
                    [JsonProperty(PropertyName = "seatCode")]
                    public string SeatCode { get; set; }

                    /// <summary>
                    /// 列名
                    /// </summary>
                    [JsonProperty(PropertyName = "colName")]
                    public string ColName { get; set; }

                    /// <summary>
                    /// 行名
                    /// </summary>
                    [JsonProperty(PropertyName = "rowName")]
                    public string RowName { get; set; }

                    /// <summary>
                    /// 行数
                    /// </summary>
                    [JsonProperty(PropertyName = "rowNum")]
                    public int RowNum { get; set; }

                    /// <summary>
                    /// 列数
                    /// </summary>
                    [JsonProperty(PropertyName = "colNum")]
                    public int ColNum { get; set; }

                    /// <summary>
                    /// 座位顶部位置
                    /// </summary>
                    [JsonProperty(PropertyName = "topPx")]
                    public decimal TopPx { get; set; }

                    /// <summary>
                    ///座位左边位置
                    /// </summary>
                    [JsonProperty(PropertyName = "leftPx")]
                    public decimal LeftPx { get; set; }

                    /// <summary>
                    /// 座位类型编码
                    /// </summary>
                    [JsonProperty(PropertyName = "seatTypeCode")]
                    public string SeatTypeCode { get; set; }

                    /// <summary>
                    /// 是否损坏
                    /// </summary>
                    [JsonProperty(PropertyName = "damaged")]
                    public string Damaged { get; set; }
                }
            }
        }
    }
}
