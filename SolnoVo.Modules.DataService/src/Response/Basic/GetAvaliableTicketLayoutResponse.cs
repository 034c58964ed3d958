/*
 * Describes one ticket print layout: its id, name, printer type and cinema, plus the list of
 * elements to place on the ticket. Each nested TicketLayout element gives a position and size as
 * integers along with font and content settings. Newtonsoft.Json reads all of them under the given
 * names. The outer constructor creates no list, so Elements stays null when the reply omits
 * "elements".
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace SolnoVo.Modules.DataService.Response.Basic
{
    /// <summary>
    /// 获取印票模式列表
    /// </summary>
    internal class GetAvaliableTicketLayoutResponse
    {
        /// <summary>
        /// 印票模式编码
        /// </summary>
        [JsonProperty(PropertyName = "id")]
        public string Id { get; set; }

        /// <summary>
        /// 票模名称
        /// </summary>
        [JsonProperty(PropertyName = "ticketLayoutName")]
        public string TicketLayoutName { get; set; }

        /// <summary>
        /// 印票机类型
        /// </summary>
        [JsonProperty(PropertyName = "printerType")]
        public string PrinterType { get; set; }

        /// <summary>
        /// 购票方影院LinkId
        /// </summary>
        [JsonProperty(PropertyName = "cinemaLinkId")]
        public string CinemaLinkId { get; set; }

        /// <summary>
        /// 印票模式要素列表
        /// </summary>
        [JsonProperty(PropertyName = "elements")]
        public List<TicketLayout> Elements { get; set; }

        public GetAvaliableTicketLayoutResponse()
        {
        }

        /// <summary>
        /// One printable element of a layout. It is public but nested in an internal class, so it
        /// is written GetAvaliableTicketLayoutResponse.TicketLayout and cannot be used outside the
        /// assembly. X, Y, Width, Height and FontSize are ints, so a key missing from the reply
        /// leaves 0 rather than null. FontBold and Italic arrive as strings, not bools, so callers
        /// compare their text instead of testing a flag. FontType, Font and the element name fields
        /// are also plain strings with no defaults.
        /// </summary>
        public class TicketLayout
        {
            /// <summary>
            /// 字体类别
            /// </summary>
            [JsonProperty(PropertyName = "fontType")]
            public string FontType { get; set; }
            
            /// <summary>
            /// 字体粗细
            /// </summary>
            [JsonProperty(PropertyName = "fontBold")]
            public string FontBold { get; set; }

            /// <summary>
            /// x坐标
            /// </summary>
            [JsonProperty(PropertyName = "x")]
            public int X { get; set; }

            /// <summary>
            /// y坐标
            /// </summary>
            [JsonProperty(PropertyName = "y")]
            public int Y { get; set; }

            /// <summary>
            /// 宽度
            /// </summary>
            [JsonProperty(PropertyName = "width")]
            public int Width { get; set; }

            /// <summary>
            /// 高度
            /// </summary>
            [JsonProperty(PropertyName = "height")]
            public int Height { get; set; }

            /// <summary>
            /// 字体大小（applyDocId打印用）
            /// 不等于0时，其他印票要素会无效
            /// </summary>
            [JsonProperty(PropertyName = "fontSize")]
            public int FontSize { get; set; }

            /// <summary>
            /// 字符叠加类（amount打印用）
            /// </summary>
            [JsonProperty(PropertyName = "ticketLayoutElementValue")]
            public string TicketLayoutElementValue { get; set; }

            /// <summary>
            /// 内置要素名称
            /// </summary>
            [JsonProperty(PropertyName = "ticketLayoutElement")]
            public string TicketLayoutElement { get; set; }

            /// <summary>
            /// 打印机字段名称
            /// </summary>
            [JsonProperty(PropertyName = "printerElementName")]
            public string PrinterElementName { get; set; }

            /// <summary>
            /// 字体
            /// </summary>
            [JsonProperty(PropertyName = "font")]
            public string Font { get; set; }

            /// <summary>
            /// 是否斜体
            /// </summary>
            [JsonProperty(PropertyName = "italic")]
            public string Italic { get; set; }
        }
    }
}
