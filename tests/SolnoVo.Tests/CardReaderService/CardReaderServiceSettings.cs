using System;
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using System.IO;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using SolnoVo.Contract.Interface.DataService;
using SolnoVo.Contract.Models.More;
using SolnoVo.Infrastructure.Helper;

namespace SolnoVo.Tests.CardReaderService
{
    /// <summary>
    /// Test stand-in for the user-settings part of 004's DataService, which is not in this build yet:
    /// it keeps UserSettingConfig.xml beside the program with ConfigHelper, as DataService does.
    /// Any other IDataService member throws.
    /// </summary>
    class CardReaderServiceSettings : RealProxy
    {
        public static readonly string File = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "UserSettingConfig.xml");

        CardReaderServiceSettings() : base(typeof(IDataService)) { }

        /// <summary>
        /// The parts' container as the program builds it, over the given parts and the log service.
        /// </summary>
        public static void UseContainer(params Type[] parts)
        {
            var catalog = new AggregateCatalog(new AssemblyCatalog(typeof(Modules.LogService.LogService).Assembly));
            foreach (var part in parts)
                catalog.Catalogs.Add(new AssemblyCatalog(part.Assembly));
            var container = new CompositionContainer(catalog);
            container.ComposeExportedValue((IDataService)new CardReaderServiceSettings().GetTransparentProxy());
            Contract.Global.Container = container;
        }

        public override IMessage Invoke(IMessage msg)
        {
            var call = (IMethodCallMessage)msg;
            object result = null;
            if (call.MethodName == "GetUserSettingModel")
                result = ConfigHelper.LoadFromFile<UserSettingModel>(File);
            else if (call.MethodName == "SetUserSettingModel")
                ConfigHelper.SaveToFile(File, (UserSettingModel)call.InArgs[0]);
            else
                throw new NotSupportedException(call.MethodName);
            return new ReturnMessage(result, null, 0, call.LogicalCallContext, call);
        }
    }
}
