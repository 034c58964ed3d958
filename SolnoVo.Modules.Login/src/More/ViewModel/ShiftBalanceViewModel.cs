/*
 * Records what an operator hands in at the end of a shift and saves it. QueryShiftBalance must run
 * first to load ShiftInfo, and its result tells the caller whether there is anything to settle. On
 * confirm, every fund, physical coupon and goods line's ReturnCount text is validated and bad
 * lines are flagged through IsInputError. Only when all lines pass is the data saved on a
 * background task together with Remarks and the MAC address. That task then sets Result and closes
 * the window.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows.Input;
using SolnoVo.Contract.CustomException;
using static SolnoVo.Contract.Global;
using SolnoVo.Contract.Interface.DataService;
using SolnoVo.Contract.Interface.LogService;
using SolnoVo.Contract.Models.More;
using SolnoVo.Infrastructure.Controls;
using SolnoVo.Infrastructure.Helper;
using SolnoVo.Infrastructure.LantatoViewModel;
using GalaSoft.MvvmLight.CommandWpf;

namespace SolnoVo.Modules.Login.More.ViewModel
{
    /// <summary>
    /// 下班结余:操作员按班次信息逐项填写上交数量(盲结),确认后保存
    /// </summary>
    public class ShiftBalanceViewModel : LantatoViewModelBase
    {
        private string _remarks;

        /// <summary>
        /// 本班次信息
        /// </summary>
        public ShiftInfoModel ShiftInfo { get; private set; }

        public string Remarks
        {
            get { return _remarks; }
            set { Set(() => Remarks, ref _remarks, value); }
        }

        /// <summary>
        /// 结余已保存
        /// </summary>
        public bool Result { get; private set; }

        public ICommand ConfirmCommand
        {
            get { return new RelayCommand(OnConfirmCommand); }
        }

        public ICommand CancelCommand
        {
            get { return new RelayCommand(CloseWindow); }
        }

        /// <summary>
        /// 查询本班次信息;没有班次信息时无须结余
        /// </summary>
        public bool QueryShiftBalance()
        {
            ShiftInfo = Container.GetExportedValue<IDataService>().GetShiftInfo();
            // False when the data service has no shift information; the confirm logic reads
            // ShiftInfo and relies on this call having filled it.
            return ShiftInfo != null;
        }

        private void OnConfirmCommand()
        {
            // 现金按金额(最多两位小数)填写,实物券和卖品按数量填写
            var hasError = false;
            foreach (var item in Items(ShiftInfo.FundList))
            {
                decimal amount;
                // Uses the current culture's number format. Example: "12.50" passes. "12.505"
                // fails because rounding to two places gives 12.50, which differs. "-3" fails the
                // sign check, and empty or non-numeric text fails parsing.
                item.IsInputError = !decimal.TryParse(item.ReturnCount, NumberStyles.Number, CultureInfo.CurrentCulture, out amount)
                    || amount < 0 || decimal.Round(amount, 2) != amount;
                // The loop does not stop at the first error, so every bad line is flagged in one
                // pass before the toast appears.
                hasError |= item.IsInputError;
            }
            foreach (var item in Items(ShiftInfo.PhysicalCouponList).Concat(Items(ShiftInfo.GoodsList)))
            {
                int count;
                // Coupon and goods counts must be whole, non-negative numbers: "1.5", "-1" and
                // empty text all fail int.TryParse or the sign check.
                item.IsInputError = !int.TryParse(item.ReturnCount, out count) || count < 0;
                hasError |= item.IsInputError;
            }
            if (hasError)
            {
                LantatoDialog.ShowToastMessage(ResourceHelper.ToResourceString("请正确填写结余数量"), LantatoDialogIcon.Fail);
                return;
            }

            // IsBusy stays true while the save runs off the UI thread; the finally block resets it
            // on success and failure alike.
            IsBusy = true;
            System.Threading.Tasks.Task.Factory.StartNew(() =>
            {
                try
                {
                    Container.GetExportedValue<IDataService>().SaveShiftBlindSettlement(ShiftInfo, Remarks, ManagementHelper.GetMacAddress());
                    // Result is set before CloseWindow so the caller sees it once the window is
                    // gone.
                    Result = true;
                    CloseWindow();
                }
                catch (ApiException exception)
                {
                    // Server-reported errors are only shown; other exceptions are also logged. In
                    // both cases the window stays open for another attempt.
                    LantatoDialog.ShowApiMessage(exception);
                }
                catch (Exception exception)
                {
                    LantatoDialog.ShowExceptionMessage(exception);
                    Container.GetExportedValue<ILogService>().WriteSystemErrorLog(exception);
                }
                finally
                {
                    IsBusy = false;
                }
            });
        }

        private static IEnumerable<ShiftInfoModel.ShiftUseInfo> Items(List<ShiftInfoModel.ShiftUseInfo> list)
        {
            // A null list counts as empty, so a category without data neither fails validation nor
            // throws.
            return list ?? Enumerable.Empty<ShiftInfoModel.ShiftUseInfo>();
        }
    }
}
