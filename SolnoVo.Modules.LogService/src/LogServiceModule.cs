/*
 * Runs once at module start-up and, on a background task, moves daily log files dated before today
 * into a monthly zip under LogZips. It then deletes the original files and any folder left without
 * files. Initialize returns as soon as the task is queued, so archiving overlaps the rest of
 * start-up. Failures inside the task go to the system error log, not to the caller.
 */
using SolnoVo.Modules.LogService.Helper;
using System;
using System.ComponentModel.Composition;
using System.IO;
using System.Linq;
using System.Threading.Tasks;

namespace SolnoVo.Modules.LogService
{
    [Export(typeof(Contract.Interface.Frame.IModule))]
    public class LogServiceModule: Contract.Interface.Frame.IModule, IDisposable
    {
        public void Dispose()
        { }

        public string Initialize()
        {
            Task.Factory.StartNew(() =>
            {
                try
                {
                    // "Logs" and "LogZips" are relative paths, resolved against the process's
                    // current directory rather than the application base directory that LogService
                    // writes to.
                    if (Directory.Exists("Logs"))
                    {
                        var files = Directory.EnumerateFiles("Logs", "*", SearchOption.AllDirectories);
                        foreach (string file in files)
                        {
                            var fileName = Path.GetFileNameWithoutExtension(file);
                            // Only file names that parse exactly in the yyyyMMdd format are
                            // handled; any other name is left in place.
                            if (DateTime.TryParseExact(fileName, "yyyyMMdd", System.Globalization.CultureInfo.CurrentCulture,
                                System.Globalization.DateTimeStyles.None, out DateTime date))
                            {
                                // Today's file is skipped, so the file still being appended to is
                                // never moved.
                                if (date < DateTime.Today)
                                {
                                    if (!Directory.Exists("LogZips"))
                                    {
                                        Directory.CreateDirectory("LogZips");
                                    }

                                    // The archive is named by the current month, not by the log's
                                    // date, so older days from a previous month land in this
                                    // month's zip.
                                    // The source is deleted only if CompressFile returned true;
                                    // a thrown error skips the delete and ends the whole
                                    // loop.
                                    if (ZipHelper.CompressFile(file, Path.Combine("LogZips", $"{DateTime.Today.ToString("yyyyMM")}.zip")))
                                    {
                                        File.Delete(file);
                                    }

                                    // The file's month folder is removed once no file remains
                                    // anywhere below it; the delete is not recursive.
                                    var directory = Path.GetDirectoryName(file);
                                    if (!string.IsNullOrWhiteSpace(directory))
                                    {
                                        var any = Directory.EnumerateFiles(directory, "*", SearchOption.AllDirectories);
                                        if (!any.Any())
                                        {
                                            Directory.Delete(directory);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    Contract.Global.Container.GetExportedValue<Contract.Interface.LogService.ILogService>().WriteSystemErrorLog(ex);
                }
            });

            return "";
        }

        public decimal Priority
        {
            get
            {
                // A fixed value of 20, returned on every read.
                return 20m;
            }
        }
    }
}
