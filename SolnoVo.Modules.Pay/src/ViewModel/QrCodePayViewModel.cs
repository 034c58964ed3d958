/*
 * Runs a payment dialog for three wallet channel pairs: Ali, WeChat and Suning. Each pair has a
 * scan-code channel, which records an entered barcode, and a static QR channel. The host sets
 * ShowType first, which sets the title and the wallet flags. It then sets PayGroupType, which
 * loads the configured payment methods and checks which channels exist and the saved ThirdPayType
 * setting. From that it shows the barcode box, leaves the choice open, or completes the QR path at
 * once. Both completion paths fill the caller's PaymentWayModel, set Result to true and close the
 * window.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SolnoVo.Contract.Models.Pay;
using SolnoVo.Contract.Interface.DataService;
using static SolnoVo.Contract.Global;
using GalaSoft.MvvmLight.CommandWpf;
using System.Windows.Input;
using SolnoVo.Infrastructure.Helper;
using System.Windows;
using SolnoVo.Infrastructure.LantatoViewModel;
using SolnoVo.Modules.Pay.Model;
using SolnoVo.Contract.Models.More;

namespace SolnoVo.Modules.Pay.ViewModel
{
    internal class QrCodePayViewModel : LantatoViewModelBase
    {
             private string _barCode;
             private string _paymentMethodName;
             /// <summary>
             /// Written as PayAmount by whichever channel block matches. Set it before
             /// PayGroupType, because that setter can complete the QR path and close the dialog at
             /// once.
             /// </summary>
             private decimal _receivableMoney;
             private bool _isShowBarTextBox;
             private bool _isWeChatPay;
             private string _title;
             /// <summary>
             /// Read by the PayGroupType setter to choose which channel pair to inspect, so
             /// ShowType must be assigned before PayGroupType. The default 0 selects the Ali pair.
             /// </summary>
             private int _showType;
             private bool _isSuningPay;
             
        /// <summary>
        /// Starts Collapsed. Only ShowType 2 makes it Visible, and nothing in this class collapses
        /// it again.
        /// </summary>
        private Visibility _twoPaymentVisibility = Visibility.Collapsed;
        public QrCodePayViewModel()
        {
        }

        public ICommand ComfirmCommand
        {
            get
            {
                // Each read builds a new RelayCommand. OnComfirmCommand runs only while
                // OnCanComfirmCommand returns true.
                return new RelayCommand(OnComfirmCommand, OnCanComfirmCommand);
            }
        }

        private bool OnCanComfirmCommand()
        {
            // A null, empty or whitespace-only barcode keeps confirm disabled, so this command
            // never records a blank PayCode.
            return !string.IsNullOrWhiteSpace(BarCode);
        }

        public ICommand BarPayCommand
        {
            get
            {
                return new RelayCommand(OnBarPayCommand);
            }
        }

        public ICommand QrCodePayCommand
        {
            get
            {
                return new RelayCommand(OnQrCodePayCommand);
            }
        }




        public ICommand ChangeQrCodeCommand
        {
            get
            {
                return new RelayCommand(OnChangeQrCodeCommand);
            }
        }


        private void OnChangeQrCodeCommand()
        {
            // The user setting is read, changed and written back before the QR path runs, so the
            // choice is saved even though the dialog then closes. Later PayGroupType assignments
            // that find both Ali or both WeChat channels will then skip the choice and go straight
            // to the QR path.
            var userSettingAggregateRoot = Container.GetExportedValue<IDataService>().GetUserSettingModel(true);
            userSettingAggregateRoot.ThirdPayType = (int)OpenPayWayEnum.StaticQrCode;
            Container.GetExportedValue<IDataService>().SetUserSettingModel(userSettingAggregateRoot);
            OnQrCodePayCommand();


        }

        private void OnBarPayCommand()
        {
            // Only reveals the barcode box. Payment completes later through ComfirmCommand, once
            // BarCode holds text.
            IsShowBarTextBox = true;
        }

        /// <summary>
        /// Fills the payment record from the static QR channels (OpenAliPay, OpenWeChatPay,
        /// SuningYeePay, or the checkout's codes for them) for each flag that is set. If several flags are true, the last matching
        /// block wins. When no configured entry matches, PaymentWayModel keeps its previous values,
        /// yet Result is still set and the window closes.
        /// </summary>
        private void OnQrCodePayCommand()
        {
       

            // PaymentWayModels must already be loaded through PayGroupType, and PaymentWayModel
            // must be assigned. Otherwise the lookup or the assignments below throw.
            if (IsAliPay)
            {


                // FirstOrDefault takes the first entry coded OpenAliPay or its checkout alias
                // AlipayScan. When both forms are configured, list order decides which
                // PaymentConfigId is used.
                var paymentWayModelAliPay =
                    PaymentWayModels.FirstOrDefault(
                        x => IsChannel(x, PaymentWayCode.OpenAliPay));

                if (paymentWayModelAliPay != null)
                {
                    PaymentWayModel.PaymentMethodCode = paymentWayModelAliPay.PaymentMethodCode;
                    PaymentWayModel.PaymentConfigId = paymentWayModelAliPay.PaymentConfigId;
                    PaymentWayModel.PayAmount = ReceivableMoney;
                    // The display name comes from a resource key, not from the matched entry, so
                    // it stays the same whichever alias matched.
                    PaymentWayModel.PaymentMethodName = ResourceHelper.ToResourceString("支付宝");
                }

            }
            if (IsWeChatPay)
            {


                var paymentWayModelAliPay =
                    PaymentWayModels.FirstOrDefault(
                        x => IsChannel(x, PaymentWayCode.OpenWeChatPay));
                if (paymentWayModelAliPay != null)
                {
                    PaymentWayModel.PaymentMethodCode = paymentWayModelAliPay.PaymentMethodCode;
                    PaymentWayModel.PaymentConfigId = paymentWayModelAliPay.PaymentConfigId;
                    PaymentWayModel.PayAmount = ReceivableMoney;
                    PaymentWayModel.PaymentMethodName = ResourceHelper.ToResourceString("微信");
                }
            }

            if (IsSuningPay)
            {


                var paymentWayModelSuning =
                    PaymentWayModels.FirstOrDefault(
                        x => IsChannel(x, PaymentWayCode.SuningYeePay));
                if (paymentWayModelSuning != null)
                {
                    PaymentWayModel.PaymentMethodCode = paymentWayModelSuning.PaymentMethodCode;
                    PaymentWayModel.PaymentConfigId = paymentWayModelSuning.PaymentConfigId;
                    PaymentWayModel.PayAmount = ReceivableMoney;
                    PaymentWayModel.PaymentMethodName = ResourceHelper.ToResourceString("易支付");
                }
            }

            Result = true;
            // Result is set before CloseWindow so that code waiting on the window sees the
            // outcome.
            CloseWindow();

        }

        /// <summary>
        /// Same as the QR path, but it uses the scan-code channels (AliMicroPay, WeChatPay,
        /// SuningPay, or the checkout's codes for them) and also records the scanned code.
        /// </summary>
        private void OnComfirmCommand()
        {

            if (IsAliPay)
            {

              
                // The scan path matches AliMicroPay or its alias Alipay, never the QR codes used
                // by OnQrCodePayCommand.
                var paymentWayModelAliPay =
                    PaymentWayModels.FirstOrDefault(
                        x => IsChannel(x, PaymentWayCode.AliMicroPay));

                if (paymentWayModelAliPay != null)
                {
                    PaymentWayModel.PaymentMethodCode = paymentWayModelAliPay.PaymentMethodCode;
                    PaymentWayModel.PaymentConfigId = paymentWayModelAliPay.PaymentConfigId;
                    PaymentWayModel.PayAmount = ReceivableMoney;
                    PaymentWayModel.PaymentMethodName = ResourceHelper.ToResourceString("支付宝");
                }

            }
            if (IsWeChatPay)
            {
             

                var paymentWayModelAliPay =
                    PaymentWayModels.FirstOrDefault(
                        x => IsChannel(x, PaymentWayCode.WeChatPay));
                if (paymentWayModelAliPay != null)
                {
                    PaymentWayModel.PaymentMethodCode = paymentWayModelAliPay.PaymentMethodCode;
                    PaymentWayModel.PaymentConfigId = paymentWayModelAliPay.PaymentConfigId;
                    PaymentWayModel.PayAmount = ReceivableMoney;
                    PaymentWayModel.PaymentMethodName = ResourceHelper.ToResourceString("微信");
                }
            }
            if (IsSuningPay)
            {


                var paymentWayModelSuning =
                    PaymentWayModels.FirstOrDefault(
                        x => IsChannel(x, PaymentWayCode.SuningPay));
              
                if (paymentWayModelSuning != null)
                {
                    PaymentWayModel.PaymentMethodCode = paymentWayModelSuning.PaymentMethodCode;
                    PaymentWayModel.PaymentConfigId = paymentWayModelSuning.PaymentConfigId;
                    PaymentWayModel.PayAmount = ReceivableMoney;
                    PaymentWayModel.PaymentMethodName = ResourceHelper.ToResourceString("易支付");
                }
                 
            }


            // Written after all the channel blocks, so the barcode is recorded even when no
            // channel matched and the other fields keep their earlier values.
            PaymentWayModel.PayCode = BarCode;


            Result = true;
            CloseWindow();

        }



        private bool _isAliPay=true;

        /// <summary>
        /// In this class only the two completion paths set it to true. It stays false if the window
        /// closes any other way.
        /// </summary>
        public bool Result { get;set; }



        /// <summary>
        /// 标题名称
        /// </summary>
        public string Title
        {
            get { return _title; }
            set
            {
                // The equality check means PropertyChanged fires only on a real change; the other
                // setters below follow the same pattern.
                if (_title != value)
                {
                    _title = value;
                    RaisePropertyChanged(() => Title);
                }
            }
        }




        public Visibility TwoPaymentVisibility
        {
            get { return _twoPaymentVisibility; }
            set
            {
                if (_twoPaymentVisibility != value)
                {
                    _twoPaymentVisibility = value;
                    RaisePropertyChanged(() => TwoPaymentVisibility);
                }
            }
        }

        /// <summary>
        /// Sets the title and the matching wallet flag before storing the value. IsAliPay starts
        /// true and is cleared for the WeChat and Suning types. Values outside 0 to 3 change
        /// nothing but _showType.
        /// </summary>
        public int ShowType
         {
             get { return _showType; }
             set
             {

                 // The switch never clears IsWeChatPay or IsSuningPay. Assigning ShowType 1 and
                 // then 3 therefore leaves both flags set, and the Suning block runs last in each
                 // completion path.
                 switch (value)
                 {
                     case 0:
                         Title = ResourceHelper.ToResourceString("支付宝支付");
                         IsAliPay = true;
                         break;
                     case 1:
                         Title = ResourceHelper.ToResourceString("微信支付");
                         IsWeChatPay = true;
                         IsAliPay = false;
                         break;
                     case 2:
                         Title = ResourceHelper.ToResourceString("支付宝微信支付"); 
                     
                         // Type 2 sets only IsAliPay; it is the only type that makes
                         // TwoPaymentVisibility visible.
                         TwoPaymentVisibility=Visibility.Visible;
                         IsAliPay = true;
                         break;
                                                                                 
                     case 3:
                         Title = ResourceHelper.ToResourceString("易支付");
                         IsSuningPay = true;
                         IsAliPay = false;
                         break;        
                 }


                 // There is no equality check and no change notification for ShowType itself.
                 // Assigning the same value again re-runs the title and flag updates.
                 _showType = value;
             }
         }




        /// <summary>
        /// Null until PayGroupType loads it, and replaced on every PayGroupType assignment.
        /// </summary>
        public List<PaymentWayModel> PaymentWayModels { get; set; }

        /// <summary>
        /// The checkout's merged wallet buttons name the same channels with these server codes.
        /// </summary>
        private static readonly Dictionary<PaymentWayCode, PaymentWayCode> CheckoutCodes = new Dictionary<PaymentWayCode, PaymentWayCode>
        {
            { PaymentWayCode.AliMicroPay, PaymentWayCode.Alipay },
            { PaymentWayCode.WeChatPay, PaymentWayCode.WechatPayMicro },
            { PaymentWayCode.SuningPay, PaymentWayCode.EpayMicro },
            { PaymentWayCode.OpenAliPay, PaymentWayCode.AlipayScan },
            { PaymentWayCode.OpenWeChatPay, PaymentWayCode.WechatPayScan },
            { PaymentWayCode.SuningYeePay, PaymentWayCode.EpayScan }
        };

        private static bool IsChannel(PaymentWayModel paymentWayModel, PaymentWayCode channel)
        {
            // The comparison is ordinal and case-sensitive, against the enum member name or its
            // alias. For example, an entry coded "EpayScan" matches SuningYeePay because
            // CheckoutCodes maps SuningYeePay to EpayScan, and "SuningYeePay" itself also matches.
            // The indexer throws KeyNotFoundException for a channel outside the six keys; every
            // call in this class passes one of them.
            return paymentWayModel.PaymentMethodCode == channel.ToString()
                || paymentWayModel.PaymentMethodCode == CheckoutCodes[channel].ToString();
        }

        /// <summary>
        /// Write-only: assigning it loads the payment method group and runs the whole channel
        /// decision.
        /// </summary>
        public int PayGroupType
        {
            set
            {
          

              // The lookup depends on _showType, ReceivableMoney and PaymentWayModel already being
              // set, since several branches below call OnQrCodePayCommand.
              PaymentWayModels = Container.GetExportedValue<IDataService>().GetPaymentMethodGroup(value);

              var userSettingAggregateRoot = Container.GetExportedValue<IDataService>().GetUserSettingModel(true);

              switch (_showType)
              {
                  case 0:

                      // The count exceeds 1 when both a scan and a QR Ali entry exist, and also
                      // with two entries of the same channel. For example, [AliMicroPay,
                      // AlipayScan] gives 2 and takes this branch, while [Alipay] gives 1 and
                      // falls to the single-entry branch.
                      if (PaymentWayModels.Count(x => (IsChannel(x, PaymentWayCode.AliMicroPay)) || ( IsChannel(x, PaymentWayCode.OpenAliPay)))>1)
                      {
                          IsShowBarTextBox = false;
                          // ShowPayMethod leaves the dialog open with the box hidden, so
                          // BarPayCommand or QrCodePayCommand decides. StaticQrCode completes
                          // immediately. Any other ThirdPayType falls through to break with the
                          // box hidden.
                          if (userSettingAggregateRoot.ThirdPayType == (int)OpenPayWayEnum.ShowPayMethod)
                          {
                              //显示是否
                              return;

                          }
                          else if (userSettingAggregateRoot.ThirdPayType == (int)OpenPayWayEnum.StaticQrCode)
                          {
                              //直接调起二维码
                              OnQrCodePayCommand();
                              return;
                          }
                      }
                      else
                      {
                          //只存在一种
                          if (PaymentWayModels.Count(x => IsChannel(x, PaymentWayCode.AliMicroPay)) > 0)
                          {
                              // Only the scan channel exists, so the barcode box is shown and
                              // ComfirmCommand finishes the payment.
                              IsShowBarTextBox = true;
                              return;
                          }
                          else if (PaymentWayModels.Count(x => IsChannel(x, PaymentWayCode.OpenAliPay)) > 0)
                          {
                              // Only the QR channel exists, so the payment completes without user
                              // input.
                              IsShowBarTextBox = false;
                              OnQrCodePayCommand();
                              return;
                          }
                      }
                      // Reached when no Ali channel is configured, or when both exist with an
                      // unhandled ThirdPayType. The dialog stays open.
                      break;
                  case 1:
                      // Mirrors case 0, using WeChatPay for scan and OpenWeChatPay for QR.
                      if (PaymentWayModels.Count(x =>(IsChannel(x, PaymentWayCode.WeChatPay)) || ( IsChannel(x, PaymentWayCode.OpenWeChatPay))) > 1)
                      {
                          IsShowBarTextBox = false;
                          if (userSettingAggregateRoot.ThirdPayType == (int)OpenPayWayEnum.ShowPayMethod)
                          {
                              //显示是否
                              return;

                          }
                          else if (userSettingAggregateRoot.ThirdPayType == (int)OpenPayWayEnum.StaticQrCode)
                          {
                              //直接调起二维码
                              OnQrCodePayCommand();
                              return;
                          }
                      }
                      else
                      {
                          //只存在一种
                          if (PaymentWayModels.Count(x => IsChannel(x, PaymentWayCode.WeChatPay)) > 0)
                          {
                              IsShowBarTextBox = true;
                              return;
                          }
                          else if (PaymentWayModels.Count(x => IsChannel(x, PaymentWayCode.OpenWeChatPay)) > 0)
                          {
                              IsShowBarTextBox = false;
                              OnQrCodePayCommand();
                              return;
                          }
                      }
                      break;
                  case 2:
                      // Only Ali channels are counted here. The single-entry branch acts only on
                      // AliMicroPay, so a lone OpenAliPay entry reaches break with the dialog
                      // still open.
                      if (PaymentWayModels.Count(x => (IsChannel(x, PaymentWayCode.AliMicroPay)) || (IsChannel(x, PaymentWayCode.OpenAliPay))) > 1)
                      {
                          IsShowBarTextBox = false;
                          if (userSettingAggregateRoot.ThirdPayType == (int)OpenPayWayEnum.ShowPayMethod)
                          {
                              //显示是否
                              return;

                          }
                          else if (userSettingAggregateRoot.ThirdPayType == (int)OpenPayWayEnum.StaticQrCode)
                          {
                              //直接调起二维码
                              OnQrCodePayCommand();
                              return;
                          }
                      }
                      else
                      {
                          //只存在一种
                          if (PaymentWayModels.Count(x => IsChannel(x, PaymentWayCode.AliMicroPay)) > 0)
                          {
                              IsShowBarTextBox = true;
                              return;
                          }
                      }
                      break;
                  case 3:
                      // Suning ignores ThirdPayType. With both channels present it only hides the
                      // box and waits, so the setting saved by OnChangeQrCodeCommand has no effect
                      // for this type.
                      if (PaymentWayModels.Count(x => (IsChannel(x, PaymentWayCode.SuningYeePay)) || (IsChannel(x, PaymentWayCode.SuningPay))) > 1)
                      {
                          IsShowBarTextBox = false;
                          return;

                      }
                      else if (PaymentWayModels.Count(x => IsChannel(x, PaymentWayCode.SuningPay)) > 0)
                      {
                          IsShowBarTextBox = true;
                          return;
                      }
                      else if (PaymentWayModels.Count(x => IsChannel(x, PaymentWayCode.SuningYeePay)) > 0)
                      {
                          IsShowBarTextBox = false;
                         // A lone Suning QR entry completes at once. Falling to break instead of
                         // returning has the same effect.
                         OnQrCodePayCommand();
                      }
                      break;


              }

            }
        }

        public bool IsAliPay
        {
            // Read by both completion paths to decide whether the Ali block runs.
            get { return _isAliPay; }
            set
            {
                if (_isAliPay != value)
                {
                    _isAliPay = value;
                    RaisePropertyChanged(() => IsAliPay);
                }
            }
        }


        public bool IsWeChatPay
        {
            get { return _isWeChatPay; }
            set
            {
                if (_isWeChatPay != value)
                {
                    _isWeChatPay = value;
                    RaisePropertyChanged(() => IsWeChatPay);
                }
            }
        }


        public bool IsSuningPay
        {
          get { return _isSuningPay; }
            set
            {
                if (_isSuningPay != value)
                {
                    _isSuningPay = value;
                    RaisePropertyChanged(() => IsSuningPay);
                }
            }
        }

        public bool IsShowBarTextBox
        {
            // Set by the PayGroupType decision and by OnBarPayCommand. Nothing in this class hides
            // it again after BarPayCommand shows it.
            get { return _isShowBarTextBox; }
            set
            {
                if (_isShowBarTextBox != value)
                {
                    _isShowBarTextBox = value;
                    RaisePropertyChanged(() => IsShowBarTextBox);
                }
            }
        }



        /// <summary>
        /// 本次付款
        /// </summary>
        public decimal ReceivableMoney
        {
            get { return _receivableMoney; }
            set
            {
                // Compared by decimal value, so 10.0 and 10.00 count as equal and raise no
                // notification.
                if (_receivableMoney != value)
                {
                    _receivableMoney = value;
                    RaisePropertyChanged(() => ReceivableMoney);
                }
            }
        }


        public string PaymentMethodName
        {
            get { return _paymentMethodName; }
            set
            {
                if (_paymentMethodName != value)
                {
                    _paymentMethodName = value;
                    RaisePropertyChanged(() => PaymentMethodName);
                }
            }
        }

        public string BarCode
        {
            // Its text gates OnCanComfirmCommand and becomes PaymentWayModel.PayCode on confirm.
            get { return _barCode; }
            set
            {
                if (_barCode != value)
                {
                    _barCode = value;
                    RaisePropertyChanged(() => BarCode);
                }
            }
        }


        /// <summary>
        /// Supplied by the caller and changed in place by the completion paths, which makes it the
        /// dialog's output together with Result. It must be non-null before any completion path
        /// runs, including those started by PayGroupType.
        /// </summary>
        public PaymentWayModel PaymentWayModel { get; set; }



        public PaymentWayObservableModel PaymentWay { get; set; }
    }
}
