/*
 * Checks that the POS service is exported once and hands out one QuanMing and one Lakala POS
 * object each. The QuanMing driver path is taken from the user settings when that POS object is
 * created. The settings are reset and the saved file deleted afterwards, so later tests start from
 * defaults.
 */
using System;
using System.IO;
using System.Reflection;
using SolnoVo.Contract.Interface.DataService;
using SolnoVo.Contract.Interface.PosService;
using SolnoVo.Contract.Models.More;
using SolnoVo.Modules.PosService.LakalaPay;
using SolnoVo.Modules.PosService.QuanMingPay;
using Xunit;
using static SolnoVo.Contract.Global;

namespace SolnoVo.Tests.PosService
{
    [Collection("Global")]
    public class PosServiceTests
    {
        [Fact]
        public void PosService_IsExportedAndHandsOutOneOfEachPos()
        {
            PosServiceTerminal.UseContainer();
            // A folder that is never created, so only the stored path is checked and no driver
            // loads.
            var driver = Path.Combine(Path.GetTempPath(), "SolnoVoNoPosDriver");
            // Saved before the service is first asked for its POS, because the path is read from
            // the settings.
            Container.GetExportedValue<IDataService>().SetUserSettingModel(new UserSettingModel { QuanMingPayPosDriver = driver });
            try
            {
                var posService = Container.GetExportedValue<IPosService>();
                // Shared creation: the container returns the same service object on every request.
                Assert.Same(posService, Container.GetExportedValue<IPosService>());

                var quanMing = posService.GetQuanMingPayPos();
                Assert.IsType<QuanMingPayPos>(quanMing);
                // The same POS object is returned on repeated calls.
                Assert.Same(quanMing, posService.GetQuanMingPayPos());
                Assert.Equal(driver, typeof(QuanMingPayPos).GetField("_driverPath", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(quanMing));

                var lakala = posService.GetLakalaPayPos();
                Assert.IsType<LakalaPayPos>(lakala);
                Assert.Same(lakala, posService.GetLakalaPayPos());
            }
            finally
            {
                // Resets the in-memory settings and removes the file, so other tests do not
                // inherit the driver path.
                Container.GetExportedValue<IDataService>().SetUserSettingModel(new UserSettingModel());
                File.Delete(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "UserSettingConfig.xml"));
            }
        }
    }
}
