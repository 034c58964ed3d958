/*
 * Keeps process-wide settings as static members: identifying values such as the app key, channel
 * code, version, app code, token and cinema link id, plus a gateway address with its key, secret
 * and session values. Assigning Enviorment picks the address and the three keys together from a
 * code. ApplyEnviorment does the same, then may replace just the address. Because every member is
 * static and writable, the last assignment wins for all callers.
 */
namespace SolnoVo.Modules.DataService.Parameter
{
    public class ApiParameter
    {

        /// <summary>
        /// Static and not readonly, so an assignment anywhere replaces the key for the whole
        /// process.
        /// </summary>
        public static string AppKey = "YOUR_APP_KEY";

        /// <summary>
        /// 服务地址
        /// </summary>
        public static string ServiceAddress { get; internal set; }

        public static string CinemaLinkId { get; set; }

        /// <summary>
        /// 渠道编码
        /// </summary>
        public static string ChannelCode = "POS_000";
        /// <summary>
        /// 版本号
        /// </summary>
        public static string ApiVersion = "1.0";

        /// <summary>
        /// 应用编码
        /// </summary>
        public static string AppCode = "pos";

        /// <summary>
        /// 授权编码 TOKEN
        /// </summary>
        public static string Token { get; set; }

        /// <summary>
        /// The initializer does not run the Enviorment setter, so ServiceAddress and the Top keys
        /// stay null until Enviorment is first assigned.
        /// </summary>
        private static string _enviorment = "";

        /// <summary>
        /// 环境变量（本地，测试，灰度，生产）
        /// </summary>
        public static string Enviorment
        {
            get { return _enviorment; }
            set
            {
                _enviorment = value;
                // Every branch sets all four values, so switching environments never leaves a key
                // from the previous one.
                switch (_enviorment)
                {
                    // "1" and "D1" are aliases that select identical values, and the same holds
                    // for 2/D2 and 3/D3.
                    case "1":
                    case "D1":
                        ServiceAddress = "http://api.daily.taobao.net/router/rest";
                        TopAppKey = "test";
                        TopAppSecret = "test";
                        TopSessionKey = "test";
                        break;
                    case "2":
                    case "D2":
                        ServiceAddress = "http://100.69.169.96/router/rest";
                        TopAppKey = "test";
                        TopAppSecret = "test";
                        TopSessionKey = "test";
                        break;
                    case "3":
                    case "D3":
                        ServiceAddress = "http://gw.api.tbsandbox.com/router/rest";
                        TopAppKey = "test";
                        TopAppSecret = "test";
                        TopSessionKey = "test";
                        break;
                    // Unlike the earlier codes, "4" and "D4" are separate cases: they set
                    // different addresses but the same keys.
                    case "4":
                        ServiceAddress = "http://203.0.113.10/top/router/rest";
                        TopAppKey = "YOUR_DEMO_TOP_APP_KEY";
                        TopAppSecret = "YOUR_DEMO_TOP_APP_SECRET";
                        TopSessionKey = "test";
                        break;
                    case "D4":
                        ServiceAddress = "http://top-demo.ticketgateway.example";
                        TopAppKey = "YOUR_DEMO_TOP_APP_KEY";
                        TopAppSecret = "YOUR_DEMO_TOP_APP_SECRET";
                        TopSessionKey = "test";
                        break;
                    // "D0" sets the same values as the default branch. Any unlisted code,
                    // including null or an empty string, therefore behaves like "D0".
                    case "D0":
                        ServiceAddress = "http://gw.api.taobao.com/router/rest";
                        TopAppKey = "YOUR_TOP_APP_KEY";
                        TopAppSecret = "YOUR_TOP_APP_SECRET";
                        TopSessionKey = "test";
                        break;
                    default:
                        ServiceAddress = "http://gw.api.taobao.com/router/rest";
                        TopAppKey = "YOUR_TOP_APP_KEY";
                        TopAppSecret = "YOUR_TOP_APP_SECRET";
                        TopSessionKey = "test";
                        break;
                }
            }
        }

        /// <summary>
        /// Sets Enviorment; a set service address then points later calls at that gateway instead
        /// of the environment's.
        /// </summary>
        internal static void ApplyEnviorment(string enviorment, string serviceAddress)
        {
            Enviorment = enviorment;
            // A null, empty or whitespace address is ignored, so the address chosen by the
            // environment code stays in place.
            if (!string.IsNullOrWhiteSpace(serviceAddress))
                ServiceAddress = serviceAddress;
        }

        /// <summary>
        /// The private setters leave the Enviorment setter as the only way to change these three
        /// values.
        /// </summary>
        public static string TopAppKey { get; private set; }
        public static string TopAppSecret { get; private set; }
        public static string TopSessionKey { get; private set; }


        /// <summary>
        /// 线程标识
        /// </summary>
        public static string ProjectId { get; set; }
    }
}
