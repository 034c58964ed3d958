namespace SolnoVo.Modules.DataService.Top.Api.Response
{
    using System.Xml.Serialization;
    using SolnoVo.Modules.DataService.Top.Api;

    /// <summary>
    /// TOP API: taobao.time.get response.
    /// 
    /// 获取淘宝当前时间
    /// </summary>
    public class TimeGetResponse : TopResponse
    {
		/// <summary>
        /// 服务器时间
		/// </summary>
        [XmlElement("time")]
        public string Time { get; set; }

        /// <summary>
        /// The override is empty, so logging this response writes nothing, not even the server
        /// time.
        /// </summary>
        public override void WriteLog(ITopLogger logger)
        {
        }
    }
}
