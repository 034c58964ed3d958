using SolnoVo.Contract.Interface.PosService;
using static SolnoVo.Contract.Global;

namespace SolnoVo.Modules.Pay.ViewModel
{
    /// <summary>
    /// Starts a Lakala payment: mode 0 QR code, otherwise bank card.
    /// </summary>
    public class LakalaPosPayViewModel : UmsPosPayViewModel
    {
        public LakalaPosPayViewModel(int mode, decimal payAmount, string title)
            : base(mode, payAmount, title)
        {
        }

        protected override IPos Pos
        {
            get { return Container.GetExportedValue<IPosService>().GetLakalaPayPos(); }
        }
    }
}
