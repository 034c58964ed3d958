using System.Windows.Input;
using GalaSoft.MvvmLight.CommandWpf;
using SolnoVo.Contract.Models.Ticket;
using SolnoVo.Infrastructure.Controls;
using SolnoVo.Infrastructure.Helper;
using SolnoVo.Infrastructure.LantatoViewModel;

namespace SolnoVo.Modules.Ticket.ViewModel
{
    /// <summary>
    /// Asks the staff for the memory number or phone number of a booking before its seats are
    /// picked up. Result is true when the entry matches the booking's identifier.
    /// </summary>
    public class VerifyBookingInfoViewModel : LantatoViewModelBase
    {
        private readonly string _identifierType;
        private readonly string _expectedIdentifier;

        public VerifyBookingInfoViewModel(string identifierType, string identifier)
        {
            _identifierType = identifierType;
            _expectedIdentifier = identifier;
        }

        public string IdentifierTypeName
        {
            get
            {
                return ResourceHelper.ToResourceString(_identifierType == BookingInfoTypeConsts.MemoryNumber ? "请输入记忆号" : "请输入手机号");
            }
        }

        public string Identifier { get; set; }

        public bool Result { get; private set; }

        public ICommand ConfirmCommand
        {
            get { return new RelayCommand(OnConfirmCommand); }
        }

        private void OnConfirmCommand()
        {
            if (string.IsNullOrWhiteSpace(Identifier) || Identifier.Trim() != _expectedIdentifier)
            {
                LantatoDialog.ShowMessage(ResourceHelper.ToResourceString("取票验证不通过"));
                return;
            }
            Result = true;
            CloseWindow();
        }
    }
}
