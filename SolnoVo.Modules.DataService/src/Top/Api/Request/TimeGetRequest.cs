/*
 * Builds the request for the taobao.time.get API, which has no parameters of its own. Only
 * OtherParams are sent, when set, and Validate checks nothing.
 */
namespace SolnoVo.Modules.DataService.Top.Api.Request
{
    using System.Collections.Generic;
    using System.Xml.Serialization;
    using SolnoVo.Modules.DataService.Top.Api.Response;

    // <summary>
    // TOP API: taobao.time.get request
    // 
    // 获取淘宝当前时间
    // </summary>
    public class TimeGetRequest : BaseTopRequest
    {
        public override string GetApiName()
        {
            return "taobao.time.get";
        }

        public override IDictionary<string, string> GetParameters()
        {
            TopDictionary parameters = new TopDictionary();


            if (this.OtherParams != null)
            {
                parameters.AddAll(this.OtherParams);
            }

            return parameters;
        }

        public override void Validate()
        {
        }

        public override void WriteLog(ITopLogger logger)
        {
            // Logging stops here unless the logger reports info enabled, which DefaultTopLogger
            // never does.
            if (!logger.IsInfoEnabled)
            {
                return;
            }

            base.WriteLog(logger);
        }
    }
}
