/*
 * Appends log lines to text files, one folder per log category, exported through MEF as the
 * ILogService implementation. Each Write method builds the path
 * Logs\<Category>\yyyyMM\yyyyMMdd.txt under the application base directory, so every month gets
 * its own folder and every day its own file. It then appends one comma-separated UTF-8 line that
 * starts with a millisecond timestamp. Most categories add the contract assembly version, which
 * the cached _versionStr property supplies. A failed append is retried once after 200 ms and then
 * dropped silently, so logging never throws from the write itself.
 */
using System;
using System.ComponentModel.Composition;
using System.IO;
using System.Reflection;
using System.Text;
using System.Threading;

namespace SolnoVo.Modules.LogService
{
    [Export(typeof(Contract.Interface.LogService.ILogService))]
    public class LogService: Contract.Interface.LogService.ILogService
    {
        /// <summary>
        /// Root of every category folder. It is built from the AppDomain base directory, not the
        /// current directory, so it does not change with the working folder.
        /// </summary>
        private readonly string _baseLogFilepath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Logs");

        /// <summary>
        /// Holds the version string after its first lookup. Both the real version and the fallback
        /// "Null" are non-empty, so the lookup runs at most once per instance unless concurrent
        /// first calls race.
        /// </summary>
        private string _versionStrCahce { get; set; }

        private string _versionStr
        {
            get
            {
                if (!string.IsNullOrEmpty(_versionStrCahce))
                {
                    return _versionStrCahce;
                }
                // A bare file name, so GetAssemblyName resolves it as a file path relative to the
                // process's current directory and reads only its metadata without loading it.
                var assemblyName = "SolnoVo.Contract.dll";
                try
                {
                    _versionStrCahce = AssemblyName.GetAssemblyName(assemblyName).Version.ToString();
                }
                catch
                {
                    // Any failure, such as a missing file, is recorded as the literal text "Null"
                    // in the version column rather than stopping the log write.
                    _versionStrCahce = "Null";
                }

                return _versionStrCahce;
            }
        }

        /// <summary>
        /// 日志 - 用户操作日志
        /// </summary>
        /// <param name="function">功能</param>
        /// <param name="operation">操作</param>
        public void WriteUserOperationLog(string function, string operation)
        {
            // DateTime.Now is read separately for the folder, the file name and the timestamp. The
            // month folder is created on the first write of each month.
            string compositeLogFilepath = Path.Combine(_baseLogFilepath, "UserOperationLog", DateTime.Now.ToString("yyyyMM"));
            if (!Directory.Exists(compositeLogFilepath))
            {
                // Directory creation sits outside the try, so a failure here reaches the caller
                // instead of being retried.
                Directory.CreateDirectory(compositeLogFilepath);
            }

            string compositeLogFilename = $"{DateTime.Now.ToString("yyyyMMdd")}.txt";
            try
            {
                // Values are written as given, so a comma or line break inside function or
                // operation adds columns or lines to the entry. Column order is timestamp,
                // version, function, operation.
                File.AppendAllText(Path.Combine(compositeLogFilepath, compositeLogFilename),
                    $"{DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss fff")},{_versionStr},{function},{operation}" + Environment.NewLine, Encoding.UTF8);
            }
            catch (Exception ex)
            {
                try
                {
                    // The pause gives another writer time to release the same day file before the
                    // single retry. If the retry also fails, the entry is lost without notice.
                    Thread.Sleep(200);
                    File.AppendAllText(Path.Combine(compositeLogFilepath, compositeLogFilename),
                        $"{DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss fff")},{_versionStr},{function},{operation}" + Environment.NewLine, Encoding.UTF8);
                }
                catch (Exception ex1)
                {

                }

            }
        }

        /// <summary>
        /// 日志 - ApiRunTimeLog
        /// </summary>
        /// <param name="requestId"></param>
        /// <param name="runtime"></param>
        /// <param name="apiName"></param>
        /// <param name="apiCode"></param>
        /// <param name="apiMessage"></param>
        public void WriteApiRunTimeLog(string requestId, long runtime, string apiName, string apiCode, string apiMessage)
        {
            // Uses the same steps and retry as the user operation log, but writes to its own
            // ApiRunTimeLog category folder.
            string compositeLogFilepath = Path.Combine(_baseLogFilepath, "ApiRunTimeLog", DateTime.Now.ToString("yyyyMM"));
            if (!Directory.Exists(compositeLogFilepath))
            {
                Directory.CreateDirectory(compositeLogFilepath);
            }

            string compositeLogFilename = $"{DateTime.Now.ToString("yyyyMMdd")}.txt";
            try
            {
                // Column order is timestamp, version, requestId, runtime, apiName, apiCode,
                // apiMessage. runtime is written as a plain integer with no unit.
                File.AppendAllText(Path.Combine(compositeLogFilepath, compositeLogFilename),
                    $"{DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss fff")},{_versionStr},{requestId},{runtime},{apiName},{apiCode},{apiMessage}" + Environment.NewLine, Encoding.UTF8);
            }
            catch (Exception ex)
            {
                try
                {
                    Thread.Sleep(200);
                    File.AppendAllText(Path.Combine(compositeLogFilepath, compositeLogFilename),
                        $"{DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss fff")},{_versionStr},{requestId},{runtime},{apiName},{apiCode},{apiMessage}" + Environment.NewLine, Encoding.UTF8);
                }
                catch (Exception ex1)
                {
                }
            }
        }

        /// <summary>
        /// 日志 - ApiInfoLog
        /// </summary>
        /// <param name="requestId"></param>
        /// <param name="apiName"></param>
        /// <param name="requestString"></param>
        /// <param name="responseString"></param>
        public void WriteApiInfoLog(string requestId, string apiName, string requestString, string responseString)
        {
            // Request and response bodies are written whole, so one line here can be large.
            string compositeLogFilepath = Path.Combine(_baseLogFilepath, "ApiInfoLog", DateTime.Now.ToString("yyyyMM"));
            if (!Directory.Exists(compositeLogFilepath))
            {
                Directory.CreateDirectory(compositeLogFilepath);
            }

            string compositeLogFilename = $"{DateTime.Now.ToString("yyyyMMdd")}.txt";
            try
            {
                // Column order is timestamp, version, requestId, apiName, requestString,
                // responseString.
                File.AppendAllText(Path.Combine(compositeLogFilepath, compositeLogFilename),
                    $"{DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss fff")},{_versionStr},"
                        + $"{requestId},{apiName},{requestString},{responseString}" + Environment.NewLine, Encoding.UTF8);
            }
            catch (Exception ex)
            {
                try
                {
                    Thread.Sleep(200);
                    File.AppendAllText(Path.Combine(compositeLogFilepath, compositeLogFilename),
                        $"{DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss fff")},{_versionStr}," 
                            + $"{requestId},{apiName},{requestString},{responseString}" + Environment.NewLine, Encoding.UTF8);
                }
                catch (Exception ex1)
                {
                }
            }
        }

        /// <summary>
        /// 日志 - ApiErrorLog
        /// </summary>
        /// <param name="requestId"></param>
        /// <param name="apiName"></param>
        /// <param name="apiCode"></param>
        /// <param name="apiMessage"></param>
        public void WriteApiErrorLog(string requestId, long runtime, string apiName, string apiCode, string apiMessage)
        {
            // Writes the same seven columns as WriteApiRunTimeLog, but to the ApiErrorLog folder,
            // so the two logs can be read with one parser.
            string compositeLogFilepath = Path.Combine(_baseLogFilepath, "ApiErrorLog", DateTime.Now.ToString("yyyyMM"));
            if (!Directory.Exists(compositeLogFilepath))
            {
                Directory.CreateDirectory(compositeLogFilepath);
            }

            string compositeLogFilename = $"{DateTime.Now.ToString("yyyyMMdd")}.txt";
            try
            {
                File.AppendAllText(Path.Combine(compositeLogFilepath, compositeLogFilename),
                    $"{DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss fff")},{_versionStr},{requestId},{runtime},{apiName},{apiCode},{apiMessage}" + Environment.NewLine, Encoding.UTF8);
            }
            catch (Exception ex)
            {
                try
                {
                    Thread.Sleep(200);
                    File.AppendAllText(Path.Combine(compositeLogFilepath, compositeLogFilename),
                        $"{DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss fff")},{_versionStr},{requestId},{runtime},{apiName},{apiCode},{apiMessage}" + Environment.NewLine, Encoding.UTF8);
                }
                catch (Exception ex1)
                {
                }
            }
        }

        /// <summary>
        /// 写系统错误日志
        /// </summary>
        /// <param name="ex"></param>
        public void WriteSystemErrorLog(Exception ex)
        {
            // Writes the exception's type, message, source and stack trace.
            string compositeLogFilepath = Path.Combine(_baseLogFilepath, "SystemErrorLog", DateTime.Now.ToString("yyyyMM"));
            if (!Directory.Exists(compositeLogFilepath))
            {
                Directory.CreateDirectory(compositeLogFilepath);
            }

            string compositeLogFilename = $"{DateTime.Now.ToString("yyyyMMdd")}.txt";
            try
            {
                // StackTrace usually spans several lines, so one entry here can cover many lines
                // of the file. If ex is null, building the line throws in both attempts and
                // nothing is written.
                File.AppendAllText(Path.Combine(compositeLogFilepath, compositeLogFilename),
                    $"{DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss fff")},{_versionStr},{ex.GetType()},{ex.Message},{ex.Source},{ex.StackTrace}" + Environment.NewLine, Encoding.UTF8);
            }
            catch (Exception ex1)
            {
                try
                {
                    Thread.Sleep(200);
                    File.AppendAllText(Path.Combine(compositeLogFilepath, compositeLogFilename),
                        $"{DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss fff")},{_versionStr},{ex.GetType()},{ex.Message},{ex.Source},{ex.StackTrace}" + Environment.NewLine, Encoding.UTF8);
                }
                catch (Exception ex2)
                {
                }
            }
        }

        /// <summary>
        /// 日志 - ApiErrorInfoLog
        /// </summary>
        /// <param name="apiName"></param>
        /// <param name="requestString"></param>
        /// <param name="responseString"></param>
        public void WriteApiErrorInfoLog(string apiName, string requestString, string responseString)
        {
            // Like WriteApiInfoLog but without a requestId column: timestamp, version, apiName,
            // requestString, responseString.
            string compositeLogFilepath = Path.Combine(_baseLogFilepath, "ApiErrorInfoLog", DateTime.Now.ToString("yyyyMM"));
            if (!Directory.Exists(compositeLogFilepath))
            {
                Directory.CreateDirectory(compositeLogFilepath);
            }

            string compositeLogFilename = $"{DateTime.Now.ToString("yyyyMMdd")}.txt";
            try
            {
                File.AppendAllText(Path.Combine(compositeLogFilepath, compositeLogFilename),
                    $"{DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss fff")},{_versionStr},"
                    + $"{apiName},{requestString},{responseString}" + Environment.NewLine, Encoding.UTF8);
            }
            catch (Exception ex)
            {
                try
                {
                    Thread.Sleep(200);
                    File.AppendAllText(Path.Combine(compositeLogFilepath, compositeLogFilename),
                        $"{DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss fff")},{_versionStr}," 
                        + $"{apiName},{requestString},{responseString}" + Environment.NewLine, Encoding.UTF8);
                }
                catch (Exception ex1)
                {
                }
            }
        }

        /// <summary>
        /// 日志 - 埋点日志
        /// </summary>
        /// <param name="module"></param>
        /// <param name="method"></param>
        /// <param name="detail"></param>
        public void WriteBuriedPointLog(string module, string method, string detail)
        {
            // User settings are fetched from the MEF container on every call, before any file
            // work. An exception from that lookup is not caught here and reaches the caller.
            var userSetting = Contract.Global.Container.GetExportedValue<Contract.Interface.DataService.IDataService>().GetUserSettingModel(true);
            if (userSetting == null)
                return;
            // A null settings model or a false IsWriteBuriedPointLog flag writes nothing and
            // creates no folder.
            if (!userSetting.IsWriteBuriedPointLog)
                return;

            string compositeLogFilepath = Path.Combine(_baseLogFilepath, "BuriedPointLog", DateTime.Now.ToString("yyyyMM"));
            if (!Directory.Exists(compositeLogFilepath))
            {
                Directory.CreateDirectory(compositeLogFilepath);
            }

            string compositeLogFilename = $"{DateTime.Now.ToString("yyyyMMdd")}.txt";
            try
            {
                // Column order is timestamp, version, module, method, detail.
                File.AppendAllText(Path.Combine(compositeLogFilepath, compositeLogFilename),
                    $"{DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss fff")},{_versionStr},{module},{method},{detail}" + Environment.NewLine, Encoding.UTF8);
            }
            catch (Exception ex)
            {
                try
                {
                    Thread.Sleep(200);

                    File.AppendAllText(Path.Combine(compositeLogFilepath, compositeLogFilename),
                        $"{DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss fff")},{_versionStr},{module},{method},{detail}" + Environment.NewLine, Encoding.UTF8);
                }
                catch(Exception ex1)
                {
                }
            }
        }

        /// <summary>
        /// 日志 - 系统日志
        /// </summary>
        /// <param name="module"></param>
        /// <param name="className"></param>
        /// <param name="message"></param>
        public void WriteSystemInfoLog(string module, string className, string message)
        {
            // Column order is timestamp, version, module, className, message. Otherwise it uses
            // the same folder, file and retry steps as the other categories.
            string compositeLogFilepath = Path.Combine(_baseLogFilepath, "SystemInfoLog", DateTime.Now.ToString("yyyyMM"));
            if (!Directory.Exists(compositeLogFilepath))
            {
                Directory.CreateDirectory(compositeLogFilepath);
            }

            string compositeLogFilename = $"{DateTime.Now.ToString("yyyyMMdd")}.txt";
            try
            {
                File.AppendAllText(Path.Combine(compositeLogFilepath, compositeLogFilename),
                    $"{DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss fff")},{_versionStr},{module},{className},{message}" + Environment.NewLine, Encoding.UTF8);
            }
            catch (Exception ex)
            {
                try
                {
                    Thread.Sleep(200);
                    File.AppendAllText(Path.Combine(compositeLogFilepath, compositeLogFilename),
                        $"{DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss fff")},{_versionStr},{module},{className},{message}" + Environment.NewLine, Encoding.UTF8);
                }
                catch (Exception ex1)
                {
                }
            }
        }

        /// <summary>
        /// Transaction log for the UmsLog category. Unlike the others it has no version column, and
        /// the trace value carries a literal "trace：" prefix with a full-width colon.
        /// </summary>
        public void WriteUmsTranLog(string bussiness, string tranId, string trace, decimal tranAmt, string message, string outId)
        {
            string compositeLogFilepath = Path.Combine(_baseLogFilepath, "UmsLog", DateTime.Now.ToString("yyyyMM"));
            if (!Directory.Exists(compositeLogFilepath))
            {
                Directory.CreateDirectory(compositeLogFilepath);
            }

            string compositeLogFilename = $"{DateTime.Now.ToString("yyyyMMdd")}.txt";
            try
            {
                // tranAmt is formatted by string interpolation with the current culture, so its
                // decimal separator follows the machine's settings.
                File.AppendAllText(Path.Combine(compositeLogFilepath, compositeLogFilename),
                    $"{DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss fff")},{bussiness},{tranId},trace：{trace},{tranAmt},{message},{outId}" + Environment.NewLine, Encoding.UTF8);
            }
            catch (Exception ex)
            {
                try
                {
                    Thread.Sleep(200);
                    File.AppendAllText(Path.Combine(compositeLogFilepath, compositeLogFilename),
                        $"{DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss fff")},{bussiness},{tranId},trace：{trace},{tranAmt},{message},{outId}" + Environment.NewLine, Encoding.UTF8);
                }
                catch (Exception ex1)
                {

                }
            }
        }

        /// <summary>
        /// Same line format and retry as WriteUmsTranLog, written to the LakalaLog category folder
        /// instead.
        /// </summary>
        public void WriteLakalaTranLog(string bussiness, string tranId, string trace, decimal tranAmt, string message, string outId)
        {
            string compositeLogFilepath = Path.Combine(_baseLogFilepath, "LakalaLog", DateTime.Now.ToString("yyyyMM"));
            if (!Directory.Exists(compositeLogFilepath))
            {
                Directory.CreateDirectory(compositeLogFilepath);
            }

            string compositeLogFilename = $"{DateTime.Now.ToString("yyyyMMdd")}.txt";
            try
            {
                File.AppendAllText(Path.Combine(compositeLogFilepath, compositeLogFilename),
                    $"{DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss fff")},{bussiness},{tranId},trace：{trace},{tranAmt},{message},{outId}" + Environment.NewLine, Encoding.UTF8);
            }
            catch (Exception ex)
            {
                try
                {
                    Thread.Sleep(200);
                    File.AppendAllText(Path.Combine(compositeLogFilepath, compositeLogFilename),
                        $"{DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss fff")},{bussiness},{tranId},trace：{trace},{tranAmt},{message},{outId}" + Environment.NewLine, Encoding.UTF8);
                }
                catch (Exception ex1)
                {

                }
            }
        }

    }
}
