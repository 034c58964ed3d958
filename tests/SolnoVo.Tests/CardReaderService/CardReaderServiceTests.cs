/*
 * Checks that the card reader service builds its reader from the reader type saved in the user
 * settings. The settings are written through the data service, as the settings screen writes them.
 * Each test gets a fresh container over the card reader, data and log assemblies, and Dispose
 * resets the settings and deletes the saved file.
 */
using System;
using System.ComponentModel.Composition.Hosting;
using System.IO;
using System.Runtime.Serialization;
using SolnoVo.Contract.Interface.CardReaderService;
using SolnoVo.Contract.Interface.DataService;
using SolnoVo.Contract.Models.More;
using SolnoVo.Modules.CardReaderService;
using Xunit;
using static SolnoVo.Contract.Global;

namespace SolnoVo.Tests.CardReaderService
{
    /// <summary>
    /// Tests in one xUnit collection never run in parallel. That matters here because they all
    /// replace Global.Container and share UserSettingConfig.xml.
    /// </summary>
    [Collection("Global")]
    public class CardReaderServiceTests : IDisposable
    {
        public CardReaderServiceTests()
        {
            // xUnit builds a new instance for each test, so every test starts with its own
            // container and fresh shared exports.
            Container = new CompositionContainer(new AggregateCatalog(
                new AssemblyCatalog(typeof(Modules.CardReaderService.CardReaderService).Assembly),
                new AssemblyCatalog(typeof(Modules.DataService.DataService).Assembly),
                new AssemblyCatalog(typeof(Modules.LogService.LogService).Assembly)));
        }

        // Saved as the settings screen saves them: DataService writes UserSettingConfig.xml beside
        // the program (ConfigHelper) and drops its cached copy.
        static void SetReaderType(ReaderTypeValue type)
        {
            // A fresh model, so every other setting keeps its default and only the reader type
            // changes between the calls below.
            var setting = new UserSettingModel();
            setting.CardReader.Type = (int)type;
            Container.GetExportedValue<IDataService>().SetUserSettingModel(setting);
        }

        public void Dispose()
        {
            // Resets the data service's in-memory settings as well as deleting the file, so the
            // next test does not see this reader type.
            Container.GetExportedValue<IDataService>().SetUserSettingModel(new UserSettingModel());
            File.Delete(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "UserSettingConfig.xml"));
        }

        [Fact]
        public void GetCardReader_TakesTheReaderKindFromUserSettings()
        {
            // The constructor only fills the settings screen's lists, through ResourceHelper, which
            // needs WPF (absent under Mono); so do the chip-card readers' names, so those aren't built here.
            var service = (ICardReaderService)FormatterServices.GetUninitializedObject(typeof(Modules.CardReaderService.CardReaderService));

            SetReaderType(ReaderTypeValue.ID读卡器);
            var idReader = service.GetCardReader();
            Assert.IsType<IDCardReader>(idReader);
            Assert.Equal(IDCardReaderType.ID, idReader.IDCardReaderType);
            // Each call builds a new reader rather than caching the first one.
            Assert.NotSame(idReader, service.GetCardReader());

            SetReaderType(ReaderTypeValue.RFID读卡器);
            var rfidReader = service.GetCardReader();
            Assert.IsType<RFIDCardReader>(rfidReader);
            // The RFID reader reports ID as its ReaderType and is told apart only by
            // IDCardReaderType.
            Assert.Equal(ReaderType.ID, rfidReader.ReaderType);
            Assert.Equal(IDCardReaderType.RFID, rfidReader.IDCardReaderType);

            // Casting 99 to the enum gives a value the service does not recognise, and that maps
            // to no reader.
            SetReaderType((ReaderTypeValue)99);
            Assert.Null(service.GetCardReader());
        }
    }
}
