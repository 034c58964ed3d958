/*
 * Checks that ConfigHelper loads a missing file as a new default model, and that a saved model
 * comes back from disk with its text fields intact. The saved file is written as UTF-16.
 */
using SolnoVo.Contract.Models.More;
using SolnoVo.Infrastructure.Helper;
using System;
using System.IO;
using System.Text;
using Xunit;

namespace SolnoVo.Tests.Foundation
{
    public class ConfigHelperTests
    {
        [Fact]
        public void A_missing_file_loads_as_a_new_model()
        {
            // A random file name makes sure no such file exists.
            var model = ConfigHelper.LoadFromFile<SystemSettingModel>(Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".xml"));
            Assert.NotNull(model);
            Assert.Null(model.ServiceAddress);
        }

        [Fact]
        public void A_saved_model_loads_back_from_its_utf16_file()
        {
            var file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".xml");
            try
            {
                ConfigHelper.SaveToFile(file, new SystemSettingModel { ServiceAddress = "http://127.0.0.1:8080/router/rest", CinemaLinkId = "影城1" });

                // Reading the file as UTF-16 and finding "utf-16" shows that the XML declaration
                // names that encoding.
                Assert.Contains("utf-16", File.ReadAllText(file, Encoding.Unicode));
                var model = ConfigHelper.LoadFromFile<SystemSettingModel>(file);
                Assert.Equal("http://127.0.0.1:8080/router/rest", model.ServiceAddress);
                Assert.Equal("影城1", model.CinemaLinkId);
            }
            finally
            {
                File.Delete(file);
            }
        }
    }
}
