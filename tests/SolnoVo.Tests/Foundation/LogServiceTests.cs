/*
 * Checks the log service's file output: which lines are written, where they land, and how a locked
 * file and old days are handled. Logs go under Logs/<category>/<yyyyMM>/<yyyyMMdd>.txt. The
 * buried-point category is gated by the user setting at write time. When the log module
 * initializes, it moves day folders from past months into a zip under LogZips and deletes them.
 * Each test runs in a new container that holds the log and data services.
 */
using SolnoVo.Contract;
using SolnoVo.Contract.Interface.DataService;
using SolnoVo.Contract.Interface.Frame;
using SolnoVo.Contract.Interface.LogService;
using SolnoVo.Contract.Models.More;
using SolnoVo.Modules.LogService;
using System;
using System.ComponentModel.Composition.Hosting;
using System.IO;
using System.IO.Packaging;
using System.Linq;
using System.Threading;
using Xunit;

namespace SolnoVo.Tests.Foundation
{
    /// <summary>
    /// Shares the Global collection because the tests replace Global.Container and write the
    /// settings file.
    /// </summary>
    [Collection("Global")]
    public class LogServiceTests
    {
        /// <summary>
        /// Today's user-operation file, for example Logs/UserOperationLog/&lt;year and
        /// month&gt;/&lt;year, month and day&gt;.txt under the program folder.
        /// </summary>
        private static readonly string TodayFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Logs", "UserOperationLog",
            DateTime.Now.ToString("yyyyMM"), DateTime.Now.ToString("yyyyMMdd") + ".txt");

        public LogServiceTests()
        {
            // The data service is included because the log service reads the buried-point setting
            // through it.
            Global.Container = new CompositionContainer(new AggregateCatalog(new AssemblyCatalog(typeof(LogService).Assembly),
                new AssemblyCatalog(typeof(SolnoVo.Modules.DataService.DataServiceModule).Assembly)));
        }

        [Fact]
        public void Buried_points_are_written_only_when_the_user_setting_asks()
        {
            var dataService = Global.Container.GetExportedValue<IDataService>();
            var logService = Global.Container.GetExportedValue<ILogService>();
            var file = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Logs", "BuriedPointLog",
                DateTime.Now.ToString("yyyyMM"), DateTime.Now.ToString("yyyyMMdd") + ".txt");
            var on = Guid.NewGuid().ToString("N");
            var off = Guid.NewGuid().ToString("N");
            try
            {
                // The setting is switched between the two writes, so the second write shows the
                // check happens on every call, not once.
                dataService.SetUserSettingModel(new UserSettingModel { IsWriteBuriedPointLog = true });
                logService.WriteBuriedPointLog("Ticket", on, "detail");
                dataService.SetUserSettingModel(new UserSettingModel { IsWriteBuriedPointLog = false });
                logService.WriteBuriedPointLog("Ticket", off, "detail");
            }
            finally
            {
                File.Delete(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "UserSettingConfig.xml"));
            }

            var lines = File.ReadAllLines(file);
            // A written line ends with the category, function and detail joined by commas, after
            // whatever prefix the service adds.
            Assert.Contains(lines, x => x.EndsWith(",Ticket," + on + ",detail"));
            Assert.DoesNotContain(lines, x => x.Contains(off));
        }

        [Fact]
        public void A_log_line_lands_in_its_category_day_file()
        {
            // A new GUID per run tells this line apart from lines that earlier runs left in the
            // same day file.
            var function = Guid.NewGuid().ToString("N");
            Global.Container.GetExportedValue<ILogService>().WriteUserOperationLog(function, "售票");

            var line = File.ReadAllLines(TodayFile).Single(x => x.Contains(function));
            Assert.EndsWith("," + function + ",售票", line);
        }

        [Fact]
        public void A_write_that_finds_the_file_locked_is_retried()
        {
            var function = Guid.NewGuid().ToString("N");
            Directory.CreateDirectory(Path.GetDirectoryName(TodayFile));
            // FileShare.None blocks the service's write until the thread releases the lock after
            // about 50 ms. The write has to retry rather than fail or drop the line.
            var locked = new FileStream(TodayFile, FileMode.Append, FileAccess.Write, FileShare.None);
            new Thread(() => { Thread.Sleep(50); locked.Dispose(); }).Start();

            Global.Container.GetExportedValue<ILogService>().WriteUserOperationLog(function, "retry");

            Assert.Contains(File.ReadAllLines(TodayFile), x => x.Contains(function));
        }

        [Fact]
        public void Past_days_are_zipped_into_the_month_archive_and_removed()
        {
            var folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            var oldDay = Path.Combine(folder, "Logs", "ApiInfoLog", "202001");
            Directory.CreateDirectory(oldDay);
            File.WriteAllText(Path.Combine(oldDay, "20200115.txt"), "old line");
            var todayDir = Path.Combine(folder, "Logs", "ApiInfoLog", DateTime.Now.ToString("yyyyMM"));
            Directory.CreateDirectory(todayDir);
            var today = Path.Combine(todayDir, DateTime.Now.ToString("yyyyMMdd") + ".txt");
            File.WriteAllText(today, "today");
            var currentDirectory = Environment.CurrentDirectory;
            try
            {
                // The module resolves Logs and LogZips against the current directory, so the test
                // points it at a temp folder.
                Environment.CurrentDirectory = folder;
                var module = Global.Container.GetExportedValues<IModule>().Single(x => x is LogServiceModule);
                // An empty string is success. The archiving finishes later, so the loop below
                // polls for up to 100 × 50 ms, about 5 s.
                Assert.Equal("", module.Initialize());
                for (int i = 0; i < 100 && Directory.Exists(oldDay); i++)
                    Thread.Sleep(50);

                Assert.False(Directory.Exists(oldDay));
                Assert.True(File.Exists(today));
                // The zip is named after the current month, not after the archived month.
                var zip = Path.Combine(folder, "LogZips", DateTime.Today.ToString("yyyyMM") + ".zip");
                using (var package = Package.Open(zip, FileMode.Open, FileAccess.Read))
                {
                    // Exactly one part: today's folder stays out of the archive, and the old day's
                    // file is stored under its own name.
                    var part = package.GetParts().Single();
                    Assert.EndsWith("/20200115.txt", part.Uri.ToString());
                    using (var reader = new StreamReader(part.GetStream()))
                        Assert.Equal("old line", reader.ReadToEnd());
                }
            }
            finally
            {
                Environment.CurrentDirectory = currentDirectory;
                Directory.Delete(folder, true);
            }
        }
    }
}
