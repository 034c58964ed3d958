/*
 * Groups one schedule's seats by section and then by seat area type, as read from JSON.
 * SectionAreas lists the sections, each section lists its AreaDetails, and each area detail lists
 * its Seats. Each level has its own nested type, so the Seat here is distinct from the seat in
 * GetSeatsResponse and holds only a code and a grid position.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace SolnoVo.Modules.DataService.Response.Ticket
{
    /// <summary>
    /// ScheduleId names the schedule whose seats are grouped. An empty sectionAreas array yields an
    /// empty list, and a missing key yields a null SectionAreas.
    /// </summary>
    class GetScheduleAreaSeatsResponse
    {
        /// <summary>
        /// 场次ID
        /// </summary>
        [JsonProperty(PropertyName = "scheduleId")]
        public string ScheduleId { get; set; }

        /// <summary>
        /// 区域集合
        /// </summary>
        [JsonProperty(PropertyName = "sectionAreas")]
        public List<SectionArea> SectionAreas { get; set; }

        /// <summary>
        /// SectionCode uses the same sectionCode key as GetSeatsResponse's Section.
        /// </summary>
        public class SectionArea
        {
            /// <summary>
            /// 区域编码
            /// </summary>
            [JsonProperty(PropertyName = "sectionCode")]
            public string SectionCode { get; set; }

            /// <summary>
            /// 分区详情
            /// </summary>
            [JsonProperty(PropertyName = "areaDetails")]
            public List<AreaDetail> AreaDetails { get; set; }

            /// <summary>
            /// AreaTypeId shares its key with AreaPriceResponse, and AreaTypeColor is a raw string
            /// kept as the payload gives it.
            /// </summary>
            public class AreaDetail
            {
                /// <summary>
                /// 选座图中分区类型标识
                /// </summary>
                [JsonProperty(PropertyName = "areaTypeId")]
                public string AreaTypeId { get; set; }

                /// <summary>
                /// 座位分区类型名称
                /// </summary>
                [JsonProperty(PropertyName = "areaTypeName")]
                public string AreaTypeName { get; set; }

                /// <summary>
                /// 座位分区背景色
                /// </summary>
                [JsonProperty(PropertyName = "areaTypeColor")]
                public string AreaTypeColor { get; set; }

                /// <summary>
                /// 分区座位集合
                /// </summary>
                [JsonProperty(PropertyName = "seats")]
                public List<Seat> Seats { get; set; }

                /// <summary>
                /// Reads only seatCode, rowNum and colNum; any other seat keys in the payload are
                /// ignored.
                /// </summary>
                public class Seat
                {
                    /// <summary>
                    /// 座位编码
                    /// </summary>
                    [JsonProperty(PropertyName = "seatCode")]
                    public string SeatCode { get; set; }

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
                }
            }
        }
    }
}
