/*
 * Edits how many coupons of one third-party coupon template are applied to a payment. Setting
 * ThirdCouponObservableModel fills Name, Number and MaxNumber for the view.
 * ThirdCouponPayViewModel must also be set before confirming. On confirm, a background task builds
 * a template-code-to-count list for every coupon in the pay view model, putting the edited Number
 * in for the chosen template. It asks the pay view model to recalculate, and only after that
 * succeeds writes the count back to the coupon and closes.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using SolnoVo.Contract.CustomException;
using static SolnoVo.Contract.Global;
using SolnoVo.Contract.Interface.LogService;
using SolnoVo.Contract.Models.Frame;
using SolnoVo.Infrastructure.Controls;
using SolnoVo.Infrastructure.LantatoViewModel;
using GalaSoft.MvvmLight.CommandWpf;
using SolnoVo.Modules.Pay.Model;

namespace SolnoVo.Modules.Pay.ViewModel
{
    internal class ThirdCouponChangeNumberViewModel : LantatoViewModelBase
    {
        public ThirdCouponPayViewModel ThirdCouponPayViewModel { get; set; }

        /// <summary>
        /// Each read returns a new RelayCommand with no CanExecute, so the command can always run.
        /// </summary>
        public ICommand ComfirmCommand
        {
            get
            {
                return new RelayCommand(OnComfirmCommand);
            }
        }

        private void OnComfirmCommand()
        {
            // Runs off the UI thread. IsBusy stays true from the start of the task until the
            // finally block, whatever the outcome.
            Task.Factory.StartNew(() =>
            {
                IsBusy = true;
                try
                {
                    var collectionList = ThirdCouponPayViewModel.CouponObservableModels.Select(x =>
                    {
                        var number = x.Number;
                        // Matches by TemplateCode, so every entry sharing the edited template gets
                        // the new count. For example, counts A=1 and B=2 with A edited to 3 become
                        // A=3, B=2. All other entries keep their current Number.
                        if (x.ThirdCouponModel.TemplateCode == ThirdCouponObservableModel.ThirdCouponModel.TemplateCode)
                        {
                            number = Number;
                        }

                        return new KeyValueModel<string, int>
                        {
                            Key = x.ThirdCouponModel.TemplateCode,
                            Value = number
                        };
                    }).ToList();
                    // If recalculation throws, the next two lines are skipped. The coupon keeps
                    // its old Number, the window stays open and an error is shown.
                    ThirdCouponPayViewModel.PromoCalculateCore(collectionList);
                    ThirdCouponObservableModel.Number = Number;
                    CloseWindow();
                }
                catch (ApiException ex)
                {
                    // API errors are only shown to the user. Other exceptions are shown and also
                    // written to the system error log.
                    LantatoDialog.ShowApiMessage(ex);
                }
                catch (Exception ex)
                {
                    LantatoDialog.ShowExceptionMessage(ex);
                    Container.GetExportedValue<ILogService>().WriteSystemErrorLog(ex);
                }
                finally
                {
                    IsBusy = false;
                }
            });
        }

        #region 属性

        private ThirdCouponObservableModel _thirdCouponObservableModel;

        public ThirdCouponObservableModel ThirdCouponObservableModel
        {
            get { return _thirdCouponObservableModel; }
            set
            {
                // Sets no change notification for itself and has no null check. Copying the values
                // into the bindable properties means edits to Number do not reach the coupon model
                // until a confirm succeeds.
                _thirdCouponObservableModel = value;
                Name = _thirdCouponObservableModel.ThirdCouponModel.TemplateName;
                Number = _thirdCouponObservableModel.Number;
                MaxNumber = _thirdCouponObservableModel.MaxCount;
            }
        }

        #region Name

        /// <summary>
        /// Name属性
        /// </summary>
        private string _name;
        /// <summary>
        /// Name属性
        /// </summary>
        public string Name
        {
            get { return _name; }
            set
            {
                if (_name != value)
                {
                    _name = value;
                    RaisePropertyChanged(() => Name);
                }
            }
        }

        #endregion

        #region MaxNumber

        /// <summary>
        /// MaxNumber属性
        /// </summary>
        private int _maxNumber;
        /// <summary>
        /// MaxNumber属性
        /// </summary>
        public int MaxNumber
        {
            get { return _maxNumber; }
            set
            {
                if (_maxNumber != value)
                {
                    _maxNumber = value;
                    RaisePropertyChanged(() => MaxNumber);
                }
            }
        }

        #endregion

        #region Number

        /// <summary>
        /// Number属性
        /// </summary>
        private int _number;
        /// <summary>
        /// Number属性
        /// </summary>
        public int Number
        {
            // Holds the edited count. It is sent to recalculation and then written to
            // ThirdCouponObservableModel.Number only after that call returns normally.
            get { return _number; }
            set
            {
                if (_number != value)
                {
                    _number = value;
                    RaisePropertyChanged(() => Number);
                }
            }
        }

        #endregion
        #endregion
    }
}
