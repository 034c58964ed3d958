/*
 * Hands out one shared instance per POS kind. Each is created lazily on its first request and then
 * reused for as long as this shared export lives.
 */
using System;
using System.ComponentModel.Composition;
using SolnoVo.Contract.Interface.DataService;
using SolnoVo.Contract.Interface.PosService;
using SolnoVo.Modules.PosService.LakalaPay;
using SolnoVo.Modules.PosService.QuanMingPay;
using static SolnoVo.Contract.Global;

namespace SolnoVo.Modules.PosService
{
    /// <summary>
    /// POS服务：每种POS只创建一个实例；全民付的驱动目录取自用户设置
    /// </summary>
    [PartCreationPolicy(CreationPolicy.Shared)]
    [Export(typeof(IPosService))]
    public class PosService : IPosService
    {
        /// <summary>
        /// The QuanMingPay driver path is read from the user settings only when the instance is
        /// first built, so a later settings change does not reach it.
        /// </summary>
        private readonly Lazy<IPos> _quanMingPayPos = new Lazy<IPos>(() => new QuanMingPayPos(Container.GetExportedValue<IDataService>().GetUserSettingModel(true).QuanMingPayPosDriver));

        private readonly Lazy<IPos> _lakalaPayPos = new Lazy<IPos>(() => new LakalaPayPos());

        public IPos GetQuanMingPayPos()
        {
            return _quanMingPayPos.Value;
        }

        public IPos GetLakalaPayPos()
        {
            return _lakalaPayPos.Value;
        }
    }
}
