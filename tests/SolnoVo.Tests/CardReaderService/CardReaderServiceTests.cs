using System;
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
    [Collection("Global")]
    public class CardReaderServiceTests : IDisposable
    {
        static void SetReaderType(ReaderTypeValue type)
        {
            var setting = new UserSettingModel();
            setting.CardReader.Type = (int)type;
            Container.GetExportedValue<IDataService>().SetUserSettingModel(setting);
        }

        public void Dispose()
        {
            Container.GetExportedValue<IDataService>().SetUserSettingModel(new UserSettingModel());
            File.Delete(CardReaderServiceSettings.File);
        }

        [Fact]
        public void GetCardReader_TakesTheReaderKindFromUserSettings()
        {
            CardReaderServiceSettings.UseContainer(typeof(Modules.CardReaderService.CardReaderService));
            // The constructor only fills the settings screen's lists, through ResourceHelper, which
            // needs WPF (absent under Mono); so are the chip-card readers' names, so those aren't built here.
            var service = (ICardReaderService)FormatterServices.GetUninitializedObject(typeof(Modules.CardReaderService.CardReaderService));

            SetReaderType(ReaderTypeValue.ID读卡器);
            var idReader = service.GetCardReader();
            Assert.IsType<IDCardReader>(idReader);
            Assert.Equal(IDCardReaderType.ID, idReader.IDCardReaderType);
            Assert.NotSame(idReader, service.GetCardReader());

            SetReaderType(ReaderTypeValue.RFID读卡器);
            var rfidReader = service.GetCardReader();
            Assert.IsType<RFIDCardReader>(rfidReader);
            Assert.Equal(ReaderType.ID, rfidReader.ReaderType);
            Assert.Equal(IDCardReaderType.RFID, rfidReader.IDCardReaderType);

            SetReaderType((ReaderTypeValue)99);
            Assert.Null(service.GetCardReader());
        }
    }
}
