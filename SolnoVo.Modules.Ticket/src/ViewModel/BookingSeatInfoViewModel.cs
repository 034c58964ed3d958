/*
 * Backs a dialog for one booked ticket order, where staff can pick the order up by locking its
 * seats for sale, or release the whole order or a single seat. Each command's CanExecute checks a
 * user right through the data service. Each handler first returns if IsBusy is set. It then runs
 * any confirmation or identity check on the calling thread, does the server work in a background
 * task, and clears IsBusy in finally. On success the window closes, and both release paths hand
 * the current schedule back to SeatViewModel.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using SolnoVo.Contract;
using SolnoVo.Contract.CustomException;
using SolnoVo.Contract.Interface.DataService;
using SolnoVo.Contract.Interface.LogService;
using SolnoVo.Contract.Interface.Modules;
using SolnoVo.Contract.Models.Member;
using SolnoVo.Contract.Models.Ticket;
using SolnoVo.Infrastructure.Controls;
using SolnoVo.Infrastructure.Helper;
using SolnoVo.Infrastructure.LantatoViewModel;
using GalaSoft.MvvmLight.CommandWpf;
using SolnoVo.Modules.Ticket.Model;
using SolnoVo.Modules.Ticket.View;

namespace SolnoVo.Modules.Ticket.ViewModel
{
    /// <summary>
    /// The caller must set ScheduleInfoModel, BookingSeatInfoModel, SeatViewModel and the seat
    /// properties before any command runs, because the handlers use them without null checks.
    /// </summary>
    public class BookingSeatInfoViewModel : LantatoViewModelBase
    {
        #region 命令

        #region OnReleaseSeatCommand
        public ICommand ReleaseSeatCommand
        {
            // A new RelayCommand is built on every get, so each read of the property returns a
            // fresh instance wrapping the same handlers.
            get { return new RelayCommand(OnReleaseSeatCommand, OnCanReleaseSeatCommand); }
        }

        public ICommand ReleaseOrderCommand
        {
            get { return new RelayCommand(OnReleaseOrderCommand, OnCanReleaseOrderCommand); }
        }

        public ICommand LockOrderSeatCommand
        {
            get { return new RelayCommand(OnLockOrderSeatCommand, OnCanLockOrderSeatCommand); }
        }

        #endregion

        #region Method
        private bool OnCanLockOrderSeatCommand()
        {
            // Because && short-circuits, the rights lookup runs only when SaleStatus is true, and
            // both must hold before pickup is allowed.
            return SaleStatus && Global.Container.GetExportedValue<IDataService>().CheckUserRights("POS_TICKET_BOOKING_PICK");
        }
        private bool OnCanReleaseOrderCommand()
        {
            // Releasing the whole order and releasing a single seat share this same right.
            return Global.Container.GetExportedValue<IDataService>().CheckUserRights("POS_TICKET_BOOKING_RELEASE");
        }
        private bool OnCanReleaseSeatCommand()
        {
            return Global.Container.GetExportedValue<IDataService>().CheckUserRights("POS_TICKET_BOOKING_RELEASE");
        }
        /// <summary>
        /// Shows a message and returns false for FROZEN, DESTROY, LOSS or TIMEOUT_DISABLE cards.
        /// Any other status, including values not listed here, passes.
        /// </summary>
        private bool CheckCardStatus(CardInfoModel cardInfoModel)
        {
            if (cardInfoModel.CardStatus == CardStatusEnum.FROZEN)
            {
                LantatoDialog.ShowMessage(ResourceHelper.ToResourceString("该会员卡已冻结"));
                return false;
            }
            if (cardInfoModel.CardStatus == CardStatusEnum.DESTROY)
            {
                LantatoDialog.ShowMessage(ResourceHelper.ToResourceString("该会员卡已注销"));
                return false;
            }
            if (cardInfoModel.CardStatus == CardStatusEnum.LOSS)
            {
                LantatoDialog.ShowMessage(ResourceHelper.ToResourceString("该会员卡已挂失"));
                return false;
            }
            if (cardInfoModel.CardStatus == CardStatusEnum.TIMEOUT_DISABLE)
            {
                LantatoDialog.ShowMessage(ResourceHelper.ToResourceString("该会员卡已过期"));
                return false;
            }
            return true;
            
        }
        private void OnLockOrderSeatCommand()
        {
            // Ignores repeated clicks while a lock or release task is still running.
            if (IsBusy)
            {
                return;
            }
          
            // Card bookings are verified by reading a member card. Every other identifier type
            // goes through the verification dialog instead.
            if (BookingSeatInfoModel.IdentifierType == "cardNo")
            {
                CardInfoModel cardInfoModel = Global.Container.GetExportedValue<IMemberModule>().GetCardInfo(true);
                // A null result ends the handler silently, with no message shown.
                if (cardInfoModel == null)
                {
                    return;
                }
                // The card read must match the number the booking was made under; for example, a
                // booking under card 12345 cannot be picked up by presenting card 67890.
                if (cardInfoModel.CardNo != BookingSeatInfoModel.Identifier)
                {
                    LantatoDialog.ShowMessage(ResourceHelper.ToResourceString("取票验证会员卡不通过"));
                    return;
                }

                if(!CheckCardStatus(cardInfoModel))
                {
                    return;
                }
            }
            else
            {
                // Shown modally, so execution continues only after the dialog closes, and its
                // Result decides whether to proceed.
                VerifyBookingInfoViewModel viewModel = new VerifyBookingInfoViewModel(
                BookingSeatInfoModel.IdentifierType, BookingSeatInfoModel.Identifier);
                VerifyBookingInfoView view = new VerifyBookingInfoView();
                view.DataContext = viewModel;
                view.ShowStandardDialog();
                if (!viewModel.Result)
                {
                    return;
                }
            }
            

            // Set only after all checks pass, so leaving at any of the earlier returns never
            // leaves the view stuck busy.
            IsBusy = true;
            Task.Factory.StartNew(() =>
            {
                try
                {
                    // The mode is switched before locking, so SeatViewModel handles these seats as
                    // a booking pickup.
                    SeatViewModel.SetSaleTicketMode(SaleTicketMode.Booking);
                    // When LockSeats returns false, the window stays open and nothing more happens
                    // here. Exceptions fall through to the catches below.
                    if (SeatViewModel.LockSeats(SeatMapInfoModels, LockSeatTypeEnums.Booking))
                    {
                        if (BookingSeatInfoModel.IdentifierType == "cardNo")
                        {
                            // For card bookings, the pay module is also given the booking's card
                            // number.
                            Global.Container.GetExportedValueOrDefault<IPayModule>().SetBookingCard(BookingSeatInfoModel.Identifier);
                        }
                        CloseWindow();
                    }
                }
                catch (ApiException ex)
                {
                    LantatoDialog.ShowApiMessage(ex);
                }
                catch (Exception ex)
                {
                    LantatoDialog.ShowMessage(ex.Message);
                    Global.Container.GetExportedValue<ILogService>().WriteSystemErrorLog(ex);                    
                }
                finally
                {
                    // Runs on success, on failure and on exception alike, so the commands become
                    // usable again.
                    IsBusy = false;
                }
            });
        }

        private void OnReleaseOrderCommand()
        {
            if (IsBusy)
            {
                return;
            }
            // Unlike the pickup path, IsBusy is raised before the confirmation prompt, which is
            // why the cancel branch below must clear it.
            IsBusy = true;

            // Any result other than OK cancels the release.
            if (LantatoDialog.ShowMessage(ResourceHelper.ToResourceString("释放订票整单座位二次确认提示"), "", MessageBoxButton.OKCancel, new string[] { ResourceHelper.ToResourceString("释放"), ResourceHelper.ToResourceString("取消") }) != MessageBoxResult.OK)
            {
                IsBusy = false;
                return;
            }
            Task.Factory.StartNew(() =>
            {
                try
                {

                        // The null seat list is what separates this whole-order release from
                        // OnReleaseSeatCommand, which passes one seat code under the same order
                        // id.
                        Global.Container.GetExportedValue<IDataService>().ReleaseBookingSeats(ScheduleInfoModel.ScheduleId, ScheduleInfoModel.ThroughStatus, null, BookingSeatInfoModel.BookingOrderId);

                        LantatoDialog.ShowToastMessage(ResourceHelper.ToResourceString("释放成功"), LantatoDialogIcon.Success);
                        // Re-applies the currently selected schedule to SeatViewModel after the
                        // release, before the window closes.
                        SeatViewModel.ChangeSelectedScheduleModel(SeatViewModel.SelectedScheduleModel);
                        CloseWindow();
                    
                }
                catch (ApiException ex)
                {
                    LantatoDialog.ShowApiMessage(ex);
                }
                catch (Exception ex)
                {
                    LantatoDialog.ShowMessage(ex.Message);
                    Global.Container.GetExportedValue<ILogService>().WriteSystemErrorLog(ex);
                }
                finally
                {
                    // Cleared whether the release succeeded or threw.
                    IsBusy = false;
                }
            });
        }

        private void OnReleaseSeatCommand()
        {
            if (IsBusy)
            {
                return;
            }
            IsBusy = true;
            // Same confirmation flow as the whole-order release, with IsBusy already raised and
            // reset on cancel.
            if (LantatoDialog.ShowMessage(ResourceHelper.ToResourceString("释放订票单个座位二次确认提示"), "", MessageBoxButton.OKCancel, new string[] { ResourceHelper.ToResourceString("释放"), ResourceHelper.ToResourceString("取消") }) != MessageBoxResult.OK)
            {
                IsBusy = false;
                return;
            }
            Task.Factory.StartNew(() =>
                {
                    try
                    {

                        // Only the seat held in SeatMapInfoModel is sent, as a one-element list.
                        Global.Container.GetExportedValue<IDataService>().ReleaseBookingSeats(ScheduleInfoModel.ScheduleId,ScheduleInfoModel.ThroughStatus, new List<string> { SeatMapInfoModel.SeatCode }, BookingSeatInfoModel.BookingOrderId);

                        LantatoDialog.ShowToastMessage(ResourceHelper.ToResourceString("释放成功"), LantatoDialogIcon.Success);
                        SeatViewModel.ChangeSelectedScheduleModel(SeatViewModel.SelectedScheduleModel);
                        // The window closes only if the release call returns without throwing. On
                        // an exception it stays open with the error shown.
                        CloseWindow();
                    }
                    catch (ApiException ex)
                    {
                        LantatoDialog.ShowApiMessage(ex);
                    }
                    catch (Exception ex)
                    {
                        LantatoDialog.ShowMessage(ex.Message);
                        Global.Container.GetExportedValue<ILogService>().WriteSystemErrorLog(ex);
                    }
                    finally
                    {
                        IsBusy = false;
                    }
                });
        } 
        #endregion

        #endregion

        #region 属性

        /// <summary>
        /// 班次
        /// </summary>
        public ScheduleInfoModel ScheduleInfoModel { get; set; }
        /// <summary>
        /// 订票信息
        /// </summary>
        public BookingSeatInfoModel BookingSeatInfoModel { get; set; }

        /// <summary>
        /// 订票的座位列表
        /// </summary>
        public List<SeatMapInfoModel> SeatMapInfoModels { get; set; }

        /// <summary>
        /// 判断取票是否可用
        /// </summary>
        public bool SaleStatus { get; set; }

        /// <summary>
        /// Prefixes the identifier with a literal label chosen by IdentifierType. For example, type
        /// "cardNo" with identifier "12345" gives the card-number label followed by "12345". An
        /// unrecognised type gives an empty string.
        /// </summary>
        public string DisplayBookingInfo
        {
            get
            {
                switch (BookingSeatInfoModel.IdentifierType)
                {
                    case "memoryNo":
                        return string.Format("{0}{1}", "记忆号", BookingSeatInfoModel.Identifier);
                    case "cardNo":
                        return string.Format("{0}{1}", "会员卡号", BookingSeatInfoModel.Identifier);
                    case "phoneNo":
                        return string.Format("{0}{1}", "手机号", BookingSeatInfoModel.Identifier);
                    default:
                        return "";
                }
            }
        }

        /// <summary>
        /// Seat-map view model used to lock seats on pickup and to re-apply the schedule after a
        /// release.
        /// </summary>
        public SeatViewModel SeatViewModel { get; set; }

        public bool Result { get; set; }

        /// <summary>
        /// The single seat targeted by ReleaseSeatCommand, whereas SeatMapInfoModels holds the
        /// seats locked on pickup.
        /// </summary>
        public SeatMapInfoModel SeatMapInfoModel { get; set; }

        #endregion
    }
}
