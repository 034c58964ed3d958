/*
 * Issues free coupons from a chosen activity to a customer. The constructor fills a two-entry
 * coupon type list and calls InitData, which loads the activity list on a background task while
 * IsBusy is set. GetAccountCommand looks up a member card or account and fills AccountId, Name and
 * Phone. The selected coupon type and whether AccountId is empty then decide IsEdit and whether
 * ConfirmCommand is enabled. OnConfirmCommand checks authorization and submits the order on a
 * background task, sending _outId as its identifier. _outId is replaced after every submission
 * attempt and whenever the form is cleared.
 */
using System;
using System.Collections.Generic;
using SolnoVo.Contract;
using SolnoVo.Contract.CustomException;
using SolnoVo.Contract.Interface.DataService;
using SolnoVo.Contract.Interface.LogService;
using SolnoVo.Contract.Interface.Modules;
using SolnoVo.Contract.Models.Frame;
using SolnoVo.Contract.Models.Member;
using SolnoVo.Contract.Models.More;
using SolnoVo.Contract.Models.Pay;
using SolnoVo.Infrastructure.Controls;
using SolnoVo.Infrastructure.Helper;
using SolnoVo.Infrastructure.LantatoViewModel;
using GalaSoft.MvvmLight.CommandWpf;
using GalaSoft.MvvmLight.Threading;
using SolnoVo.Modules.Login.More.View;

namespace SolnoVo.Modules.Login.More.ViewModel
{
    /// <summary>
    /// Holds the form state for one coupon being issued. IsBusy is shared by the activity load and
    /// the submit, so neither runs on top of the other.
    /// </summary>
    internal class GiftCouponViewModel : LantatoViewModelBase
    {
        /// <summary>
        /// Identifier sent with each SubmitFreeCouponOrder call: a new GUID in "N" format, which is
        /// 32 hex digits with no hyphens. It is replaced in the submit's finally block and in
        /// OnClearCommand, so a retry after a failed submit goes out under a fresh value.
        /// </summary>
        private string _outId = Guid.NewGuid().ToString("N");

        private List<KeyValueModel<int, string>> _couponTypeList;
        private KeyValueModel<int, string> _selectedCouponType;
        private string _name;
        private string _phone;
        private bool _isGetAccount;
        private CardInfoModel _cardInfoModel;
        private bool _isEdit;
        private List<FreeCouponActivityModel> _freeCouponActivityModels;
        private FreeCouponActivityModel _selectedFreeCouponActivity;



        public GiftCouponViewModel()
        {
            // Key is the coupon type code sent to SubmitFreeCouponOrder, and Value is display text
            // looked up through ResourceHelper. Key 0 is the only type that allows a hand-typed
            // name and phone; see IsEdit and OnCanConfirmCommand.
            CouponTypeList = new List<KeyValueModel<int, string>>
            {
                new KeyValueModel<int, string>
                {
                    Key = 1, Value = ResourceHelper.ToResourceString("电子券")
                },
                new KeyValueModel<int, string>
                {
                    Key = 0, Value = ResourceHelper.ToResourceString("实体券")
                }
            };

            // Called from the constructor, so the activity list starts loading as soon as the view
            // model is created.
            InitData();
        }

        public void InitData()
        {
            // Set before the task starts and cleared in finally, so the busy state ends whether
            // the load succeeds or throws.
            IsBusy = true;

            System.Threading.Tasks.Task.Factory.StartNew(() =>
            {
                try
                {
                    // Assigned from the worker thread. The setter raises PropertyChanged only when
                    // the list reference changes.
                    FreeCouponActivityModels = Global.Container.GetExportedValue<IDataService>()
                            .GetFreeCouponActivityList();

                }
                catch (ApiException exception)
                {
                    // API errors are only shown to the user. Any other exception is shown and also
                    // written to the system error log.
                    LantatoDialog.ShowApiMessage(exception);
                }
                catch (Exception exception)
                {
                    LantatoDialog.ShowExceptionMessage(exception);
                    Global.Container.GetExportedValue<ILogService>().WriteSystemErrorLog(exception);
                }
                finally
                {
                    IsBusy = false;
                }
            });
        }

        /// <summary>
        /// Each read of a command property builds a new RelayCommand. OnCanConfirmCommand decides
        /// whether Confirm is enabled.
        /// </summary>
        public System.Windows.Input.ICommand ConfirmCommand
        {
            get
            {
                return new RelayCommand(OnConfirmCommand, OnCanConfirmCommand);
            }
        }
        public System.Windows.Input.ICommand BackCommand
        {
            get
            {
                return new RelayCommand(OnBackCommand);
            }
        }
        public System.Windows.Input.ICommand ClearCommand
        {
            get
            {
                return new RelayCommand(OnClearCommand);
            }
        }

        public System.Windows.Input.ICommand GetAccountCommand
        {
            get
            {
                return new RelayCommand(OnGetAccountCommand);
            }
        }

        /// <summary>
        /// Returns true only when both a coupon type and an activity are selected. For type 0, a
        /// typed name with no AccountId is enough, and so is any AccountId. For type 1, an
        /// AccountId is required. Example: type 1 with Name "A" and no AccountId returns false,
        /// while type 0 with the same input returns true.
        /// </summary>
        private bool OnCanConfirmCommand()
        {
            if (SelectedCouponType != null && SelectedFreeCouponActivity != null)
            {
                if (SelectedCouponType.Key == 0 && !string.IsNullOrWhiteSpace(Name) && string.IsNullOrWhiteSpace(AccountId))
                {
                    return true;
                }
                else if (SelectedCouponType.Key == 0 && !string.IsNullOrWhiteSpace(AccountId))
                {
                    return true;
                }
                else if (SelectedCouponType.Key == 1 && !string.IsNullOrWhiteSpace(AccountId))
                {
                    return true;
                }
            }

            return false;
        }

        private void OnConfirmCommand()
        {
            // Stops a second submit while the activity load or an earlier submit is still running.
            if (IsBusy)
            {
                return;
            }

            // The authorization check runs on the calling thread, before IsBusy is set. A refusal
            // returns and leaves the form as it is.
            var authResult = Global.Container.GetExportedValue<ILoginModule>().CheckAuthorization("POS_OTHERS_GIFTCOUPON_AUTH");
            if (!authResult)
            {
                return;
            }

            IsBusy = true;

            System.Threading.Tasks.Task.Factory.StartNew(() =>
            {
                try
                {
                    // Start from the typed phone and name. Both are replaced below when an account
                    // is attached.
                    string accountId = "";
                    string phone = Phone;
                    string name = Name;
                    // The mobile-format check runs only for type 0 with no account, and only when
                    // a phone was typed; an empty phone passes. If the check fails, the task
                    // returns, and finally still replaces _outId and clears IsBusy.
                    if (SelectedCouponType.Key == 0)
                    {
                        if (string.IsNullOrWhiteSpace(AccountId))
                        {
                            if (!string.IsNullOrWhiteSpace(Phone))
                            {
                                if (!JudgeHelper.IsMobile(Phone))
                                {
                                    LantatoDialog.ShowToastMessage(ResourceHelper.ToResourceString("手机号格式不正确"), LantatoDialogIcon.Fail);
                                    return;
                                }
                            }
                        }
                    }
                    // When an account is attached, the account alone identifies the recipient.
                    // Phone and name are sent empty, so the "/" placeholders and the CoverWithChar
                    // phone text set by OnGetAccountCommand never reach the request.
                    if (!string.IsNullOrWhiteSpace(AccountId))
                    {
                        accountId = AccountId;
                        phone = "";
                        name = "";
                    }
                    var orderResultModel =
                        Global.Container.GetExportedValue<IDataService>()
                            .SubmitFreeCouponOrder(_outId, SelectedFreeCouponActivity.ActivityCode, SelectedCouponType.Key, accountId,
                                phone,
                                name);

                    // A null result, or any status other than ORDER_SUCCESS, is reported as a
                    // failure. On success the form is reset by calling OnClearCommand, which runs
                    // here on the worker thread.
                    if (orderResultModel != null && orderResultModel.Status == OrderStatus.ORDER_SUCCESS)
                    {
                        LantatoDialog.ShowToastMessage(ResourceHelper.ToResourceString("赠券成功"), LantatoDialogIcon.Success);
                        OnClearCommand();
                    }
                    else
                    {
                        LantatoDialog.ShowToastMessage(ResourceHelper.ToResourceString("赠券失败"), LantatoDialogIcon.Fail);
                    }
                }
                catch (ApiException exception)
                {
                    LantatoDialog.ShowApiMessage(exception);
                }
                catch (Exception exception)
                {
                    LantatoDialog.ShowExceptionMessage(exception);
                    Global.Container.GetExportedValue<ILogService>().WriteSystemErrorLog(exception);
                }
                finally
                {
                    // Replaced after every attempt, whether it succeeded or failed, so the next
                    // submit never reuses an identifier.
                    _outId = Guid.NewGuid().ToString("N");
                    IsBusy = false;
                }
            });
        }

        /// <summary>
        /// Dispatcher.Invoke runs the member lookup synchronously on the UI thread and waits for it
        /// to finish. The out values land in locals captured by the lambda and are read once Invoke
        /// returns.
        /// </summary>
        private void OnGetAccountCommand()
        {
            CardInfoModel cardInfoModel = null;
            MemberAccountModel memberAccountInfo = null;
            var reslut = false;
            DispatcherHelper.UIDispatcher.Invoke((Action)(() =>
            {
                reslut = Global.Container.GetExportedValue<IMemberModule>()
                         .GetCardInfoForConsume(true, out cardInfoModel, out memberAccountInfo);
            }));

            // When both a card and a member account come back, the member account fields are
            // applied second and overwrite the card's. A blank name or mobile becomes "/". A
            // present mobile is passed through CoverWithChar(3, 4, '*').
            if (reslut)
            {
                if (cardInfoModel != null)
                {
                    AccountId = cardInfoModel.AccountId;
                    Name = string.IsNullOrWhiteSpace(cardInfoModel.Name) ? "/" : cardInfoModel.Name;
                    Phone = string.IsNullOrWhiteSpace(cardInfoModel.Mobile) ? "/" : cardInfoModel.Mobile.CoverWithChar(3, 4, '*');
                }

                if (memberAccountInfo != null)
                {
                    AccountId = memberAccountInfo.AccountId;
                    Name = string.IsNullOrWhiteSpace(memberAccountInfo.UserName) ? "/" : memberAccountInfo.UserName;
                    Phone = string.IsNullOrWhiteSpace(memberAccountInfo.Mobile) ? "/" : memberAccountInfo.Mobile.CoverWithChar(3, 4, '*');
                }

                // IsEdit is true only for type 0 with an empty AccountId. A lookup that returned a
                // non-empty AccountId therefore turns editing off.
                IsEdit = _selectedCouponType != null && _selectedCouponType.Key == 0 && string.IsNullOrWhiteSpace(AccountId);
            }
     
        }

        /// <summary>
        /// Resets the form for the next coupon and replaces _outId. Setting SelectedCouponType to
        /// null leaves IsEdit at its last value, because the SelectedCouponType setter recomputes
        /// IsEdit only for non-null values.
        /// </summary>
        private void OnClearCommand()
        {
            SelectedFreeCouponActivity = null;
            SelectedCouponType = null;
            Name = "";
            Phone = "";
            AccountId = null;
            _outId = Guid.NewGuid().ToString("N");
        }

        private void OnBackCommand()
        {
            Global.Container.GetExportedValue<IMainModule>().GoBackView();
        }

        public List<FreeCouponActivityModel> FreeCouponActivityModels
        {
            get
            {
                return _freeCouponActivityModels;
            }

            set
            {
                if (_freeCouponActivityModels != value)
                {
                    _freeCouponActivityModels = value;
                    RaisePropertyChanged(() => FreeCouponActivityModels);
                }
            }
        }

        public FreeCouponActivityModel SelectedFreeCouponActivity
        {
            get
            {
                return _selectedFreeCouponActivity;
            }

            set
            {
                if (_selectedFreeCouponActivity != value)
                {
                    _selectedFreeCouponActivity = value;
                    RaisePropertyChanged(() => SelectedFreeCouponActivity);
                }
            }
        }

        /// <summary>
        /// Plain storage with no change notification. OnGetAccountCommand uses its own local
        /// variable instead of this property.
        /// </summary>
        public CardInfoModel CardInfoModel
        {
            get
            {
                return _cardInfoModel;
            }

            set
            {
                _cardInfoModel = value;
            }
        }

        /// <summary>
        /// Setting AccountId raises no change notification. Its emptiness decides the Confirm rule
        /// and IsEdit, and whether phone and name are sent on submit.
        /// </summary>
        public string AccountId { get; set; }

        /// <summary>
        /// True when the name and phone may be typed by hand: coupon type 0 with no AccountId.
        /// </summary>
        public bool IsEdit
        {
            get
            {
                return _isEdit;
            }

            set
            {
                if (_isEdit != value)
                {
                    _isEdit = value;
                    RaisePropertyChanged(() => IsEdit);
                }
            }
        }

        public string Name
        {
            get
            {
                return _name;
            }

            set
            {
                if (_name != value)
                {
                    _name = value;
                    RaisePropertyChanged(() => Name);
                }
            }
        }

        public string Phone
        {
            get
            {
                return _phone;
            }

            set
            {
                if (_phone != value)
                {
                    _phone = value;
                    RaisePropertyChanged(() => Phone);
                }
            }
        }

            
        public List<KeyValueModel<int, string>> CouponTypeList
        {
            get
            {
                return _couponTypeList;
            }

            set
            {
                if (_couponTypeList != value)
                {
                    _couponTypeList = value;
                    RaisePropertyChanged(() => CouponTypeList);
                }
            }
        }

        public KeyValueModel<int, string> SelectedCouponType
        {
            get
            {
                return _selectedCouponType;
            }

            set
            {
                if (_selectedCouponType != value)
                {
                    _selectedCouponType = value;
                    RaisePropertyChanged(() => SelectedCouponType);
                    // Choosing type 1 turns editing off. Choosing type 0 turns it on only if no
                    // account is attached.
                    if (_selectedCouponType != null)
                    {
                        IsEdit = _selectedCouponType.Key == 0 && string.IsNullOrWhiteSpace(AccountId);
                    }
                }
            }
        }
    }
}
