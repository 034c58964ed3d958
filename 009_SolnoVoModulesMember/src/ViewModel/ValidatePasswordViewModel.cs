using System;
using System.Windows.Input;
using GalaSoft.MvvmLight.CommandWpf;
using SolnoVo.Contract.CustomException;
using SolnoVo.Contract.Interface.DataService;
using SolnoVo.Contract.Interface.LogService;
using SolnoVo.Infrastructure.Controls;
using SolnoVo.Infrastructure.LantatoViewModel;
using static SolnoVo.Contract.Global;

namespace SolnoVo.Modules.Member.ViewModel
{
    /// <summary>
    /// 校验会员卡密码,通过后得到消费用的Token
    /// </summary>
    public class ValidatePasswordViewModel : LantatoViewModelBase
    {
        private readonly string _cardNo;
        private string _password;

        public ValidatePasswordViewModel(string cardNo)
        {
            _cardNo = cardNo;
        }

        public string CardNo { get { return _cardNo; } }

        public string Password
        {
            get { return _password; }
            set { Set(() => Password, ref _password, value); }
        }

        public bool Result { get; private set; }
        public string Token { get; private set; }

        public ICommand ConfirmCommand { get { return new RelayCommand(Confirm); } }
        public ICommand CancelCommand { get { return new RelayCommand(CloseWindow); } }

        private void Confirm()
        {
            try
            {
                var result = Container.GetExportedValue<IDataService>().ValidatePassword(Password, _cardNo, null, null);
                Token = result == null ? null : result.Token;
                Result = true;
                CloseWindow();
            }
            catch (ApiException ex)
            {
                LantatoDialog.ShowApiMessage(ex);
            }
            catch (Exception ex)
            {
                Container.GetExportedValue<ILogService>().WriteSystemErrorLog(ex);
                LantatoDialog.ShowExceptionMessage(ex);
            }
        }
    }
}
