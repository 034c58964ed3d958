/*
 * Reads the system settings through the exported data service and copies them into the static
 * ApiParameter values when the module initializes. Initialize returns an empty string if the
 * settings file is absent and null once the values are applied.
 */
using System;
using System.ComponentModel.Composition;
using static SolnoVo.Contract.Global;
using SolnoVo.Contract.Interface.DataService;
using SolnoVo.Contract.Interface.Frame;
using SolnoVo.Modules.DataService.Parameter;
using System.IO;
using SolnoVo.Contract.Models.More;

namespace SolnoVo.Modules.DataService
{
    /// <summary>
    /// 系统初始化模块
    /// </summary>
    [Export(typeof(IModule))]
    public class DataServiceModule : IModule, IDisposable
    {
        /// <summary>
        /// 业务初始化配置
        /// </summary>
        public string Initialize()
        {
            // The relative path resolves against the process's current working directory.
            if (!File.Exists("SystemSettingConfig.xml"))
                return "";
            // The data service comes from the shared container at call time, so it must already be
            // composed when Initialize runs.
            SystemSettingModel model = Container.GetExportedValue<IDataService>().GetSettingModel();
            
            ApiParameter.ApplyEnviorment(model.Enviorment, model.ServiceAddress);
            ApiParameter.AppKey = model.AppKey;
            ApiParameter.ChannelCode = model.ChannelCode;
            ApiParameter.CinemaLinkId = model.CinemaLinkId;
            ApiParameter.ProjectId = model.ProjectID;
            
            return null;
        }

        public decimal Priority
        {
            get { return 8; }    
        }

        /// <summary>
        /// 释放资源
        /// </summary>
        public void Dispose()
        {
            
        }
    }
}
