/*
 * Drives a WPF window on the first non-primary monitor as a customer-facing display, exported
 * through MEF both as a generic module and as the double-screen module. ShowDoubleScreenView
 * builds the window and its view model on the UI dispatcher and keeps both in fields, and every
 * other method works through those fields. Most of them return at once unless the window exists
 * and is visible, so they do nothing before it is opened or after it is closed. Seat calls and
 * goods calls share one item list, where Type 0 marks a seat and Type 1 marks goods. Pages are
 * switched by writing CurrentIndex: 3 is the price/deduction page, 4 the seat map, 5 the member
 * card, 6 the payment QR code, and 7 to 12 the member record pages.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Windows.Media.Imaging;
using System.ComponentModel.Composition;
using SolnoVo.Contract.Interface.Frame;
using SolnoVo.Contract.Interface.Modules;
using SolnoVo.Contract.Models.Good;
using SolnoVo.Contract.Models.Member;
using SolnoVo.Contract.Models.Ticket;
using SolnoVo.Infrastructure.Controls;
using SolnoVo.Infrastructure.Helper;
using GalaSoft.MvvmLight.Threading;
using SolnoVo.Modules.DoubleScreen.Model;
using SolnoVo.Modules.DoubleScreen.View;
using SolnoVo.Modules.DoubleScreen.ViewModel;

namespace SolnoVo.Modules.DoubleScreen
{
    /// <summary>
    /// 第二屏组件
    /// </summary>
    [Export(typeof (IModule))]
    [Export(typeof (IDoubleScreenModule))]
    public class DoubleScreenModule : IModule, IDoubleScreenModule
    {
        /// <summary>
        /// Both fields are set together when the window opens and cleared together by
        /// CloseDoubleScreenView; if the fields are non-null but the window is not visible, the
        /// display counts as not shown.
        /// </summary>
        private DoubleScreenView _doubleScreenView;
        private DoubleScreenViewModel _doubleScreenViewModel;

        /// <summary>
        /// 显示第二屏窗体
        /// </summary>
        public void ShowDoubleScreenView()
        {
            //查找第二屏幕
            var secondaryScreen = System.Windows.Forms.Screen.AllScreens.FirstOrDefault(x => !x.Primary);
            // With several extra monitors, the first non-primary entry in Screen.AllScreens is
            // used; with only the primary screen, a localized message is shown and no window is
            // created.
            if (secondaryScreen == null)
            {
                LantatoDialog.ShowMessage("不存在第二屏幕".ToResourceString());
                return;
            }
            //加载到第二屏幕
            DispatcherHelper.UIDispatcher.Invoke(new Action(() =>
            {
                // The same call toggles: if the window is already showing it is closed, its view
                // model disposed and both fields cleared, and nothing else happens.
                if (_doubleScreenView != null && _doubleScreenView.IsVisible)
                {
                    CloseDoubleScreenView();
                    return;
                }
                // A new window and a new view model are built on every open, so items, schedules
                // and member data from an earlier session are not carried over.
                _doubleScreenView = new DoubleScreenView();
                _doubleScreenViewModel = new DoubleScreenViewModel();
                _doubleScreenView.DataContext = _doubleScreenViewModel;
                // The window's top-left corner is placed at the origin of the secondary screen's
                // bounds; for example, bounds starting at X 1920, Y 0 put it just right of a
                // 1920-wide primary screen.
                _doubleScreenView.Left = secondaryScreen.Bounds.X;
                _doubleScreenView.Top = secondaryScreen.Bounds.Y;
                _doubleScreenView.Show();
            }));
        }

        /// <summary>
        /// 关闭第二屏窗体
        /// </summary>
        public void CloseDoubleScreenView()
        {
            if (_doubleScreenView == null)
            {
                return;
            }
            // The window is closed before the view model is disposed, and both fields are then
            // nulled, so IsShowDoubleScreen returns false and the guarded setters do nothing until
            // the next ShowDoubleScreenView.
            _doubleScreenView.Close();
            if (_doubleScreenViewModel != null)
            {
                _doubleScreenViewModel.Dispose();
                _doubleScreenViewModel = null;
            }
            _doubleScreenView = null;
        }

        /// <summary>
        /// 判断第二屏是否显示
        /// </summary>
        /// <returns></returns>
        public bool IsShowDoubleScreen()
        {
            // Needs both a window that was created and not cleared, and WPF reporting that window
            // as visible.
            return _doubleScreenView != null && _doubleScreenView.IsVisible;
        }

        /// <summary>
        /// 设置影前广告排期
        /// </summary>
        /// <param name="scheduleModels">排期信息</param>
        /// <param name="type"></param>
        public void SetSchedule(List<ScheduleModel> scheduleModels, int type)
        {
            if (!IsShowDoubleScreen())
            {
                return;
            }
            // Each type replaces one whole schedule list on the view model; any type other than 0,
            // 1 or 2 is ignored.
            switch (type)
            {
                case 0://影院广告排期
                    _doubleScreenViewModel.FilmScheduleModelList = scheduleModels;
                    break;
                case 1://影厅广告排期
                    _doubleScreenViewModel.HallScheduleModelList = scheduleModels;
                    break;
                case 2://广告排期
                    _doubleScreenViewModel.TimeScheduleModelList = scheduleModels;
                    break;
            }
        }

        /// <summary>
        /// 添加选座
        /// </summary>
        /// <param name="scheduleInfoModel">排期信息</param>
        /// <param name="seatInfoModel">已选座位信息</param>
        public void AddTicket(ScheduleInfoModel scheduleInfoModel, SeatInfoModel seatInfoModel)
        {
            if (!IsShowDoubleScreen())
            {
                return;
            }
            // The shared item list is created lazily, here or in AddGood, whichever runs first.
            if (_doubleScreenViewModel.ItemObservableModels == null)
            {
                _doubleScreenViewModel.ItemObservableModels =
                    new System.Collections.ObjectModel.ObservableCollection<ItemObservableModel>();
            }
            // The schedule is updated even when seatInfoModel is null, so a null seat only
            // refreshes the shown schedule and leaves the item list untouched.
            _doubleScreenViewModel.ScheduleInfoModel = scheduleInfoModel;
            if (seatInfoModel != null)
            {
                ItemObservableModel itemObservableModel =
                    _doubleScreenViewModel.ItemObservableModels.FirstOrDefault(
                        x => x.Id == seatInfoModel.SeatCode);
                // A seat already listed with the same SeatCode is replaced at its old position, so
                // re-adding it refreshes its price without reordering; a new seat goes in at index
                // 0, so the latest seat appears first.
                int insert = 0;
                if (itemObservableModel != null)
                {
                    insert = _doubleScreenViewModel.ItemObservableModels.IndexOf(itemObservableModel);
                    _doubleScreenViewModel.ItemObservableModels.Remove(itemObservableModel);
                }
                // Price adds ticket type price, area price and area service fee, e.g. 35 + 5 + 2 =
                // 42; Name joins the row name, the localized row word, the column name and the
                // localized seat word. Number is fixed at 1, so TotalPrice equals Price.
                _doubleScreenViewModel.ItemObservableModels.Insert(insert, new ItemObservableModel
                {
                    Id = seatInfoModel.SeatCode,
                    Name = seatInfoModel.RowName + "排".ToResourceString() + seatInfoModel.ColName +
                           "座".ToResourceString(),
                    Number = 1,
                    Type = 0,
                    Price = seatInfoModel.TicketTypePriceModel.TicketTypePrice +
                            seatInfoModel.AreaPrice +
                            seatInfoModel.AreaServiceFee,
                    SeatInfoModel = seatInfoModel
                });
            }
        }

        /// <summary>
        /// 删除提示价格
        /// </summary>
        /// <param name="seatCode"></param>
        public void RemoveTicket(string seatCode)
        {
            // Unlike the setters, this checks only that a view model exists, not that the window
            // is visible; an unknown seat code changes nothing.
            if (_doubleScreenViewModel == null || _doubleScreenViewModel.ItemObservableModels == null)
            {
                return;
            }
            ItemObservableModel itemObservableModel =
                _doubleScreenViewModel.ItemObservableModels.FirstOrDefault(y => y.Id == seatCode);
            if (itemObservableModel != null)
            {
                _doubleScreenViewModel.ItemObservableModels.Remove(itemObservableModel);
            }
        }

        /// <summary>
        /// 清空提示价格
        /// </summary>
        public void ClearAllTicket()
        {
            if (_doubleScreenViewModel == null || _doubleScreenViewModel.ItemObservableModels == null)
            {
                return;
            }
            // Removal runs over a ToList snapshot because removing from an ObservableCollection
            // while enumerating it directly throws; only seats (Type 0) are removed and goods
            // stay.
            _doubleScreenViewModel.ItemObservableModels.ToList()
                .ForEach(x =>
                {
                    if (x.Type == 0)
                    {
                        _doubleScreenViewModel.ItemObservableModels.Remove(x);
                    }
                });
        }

        /// <summary> 
        /// 添加卖品     
        /// </summary>
        /// <param name="shoppingGoodsInfoModels">购物车卖品</param>
        public void AddGood(List<ShoppingGoodsInfoModel> shoppingGoodsInfoModels)
        {
            if (!IsShowDoubleScreen())
            {
                return;
            }
            //卖品列表为空
            if (shoppingGoodsInfoModels == null)
            {
                // A null list only switches to the price page and leaves existing goods entries in
                // place.
                _doubleScreenViewModel.CurrentIndex = 3;
                return;
            }
            // The seat map page (4) stays if it is showing; from any other page, including the QR
            // code or member pages, the display moves to the price page.
            if (_doubleScreenViewModel.CurrentIndex != 4)
            {
                _doubleScreenViewModel.CurrentIndex = 3;
            }
            if (_doubleScreenViewModel.ItemObservableModels == null)
            {
                _doubleScreenViewModel.ItemObservableModels =
                    new System.Collections.ObjectModel.ObservableCollection<ItemObservableModel>();
            }
            // Goods are replaced wholesale: every existing Type 1 entry is removed from a
            // snapshot, then each cart entry is appended after the seats. Passing the full cart
            // each time keeps the list in step, and an empty list clears all goods.
            _doubleScreenViewModel.ItemObservableModels.ToList()
                .ForEach(x =>
                {
                    if (x.Type == 1)
                    {
                        _doubleScreenViewModel.ItemObservableModels.Remove(x);
                    }
                });
            shoppingGoodsInfoModels.ForEach(shoppingGoodsInfoModel =>
            {
                // Goods keep the cart's quantity and unit price, so TotalPrice is quantity times
                // price, e.g. 2 × 15 = 30.
                _doubleScreenViewModel.ItemObservableModels.Add(new ItemObservableModel
                {
                    Id = shoppingGoodsInfoModel.ItemCode,
                    Name = shoppingGoodsInfoModel.ItemName,
                    Number = shoppingGoodsInfoModel.ItemQuantity,
                    Type = 1,
                    Price = shoppingGoodsInfoModel.ItemPrice,
                    GoodPackageInfoList = shoppingGoodsInfoModel.GoodPackageInfoList
                });
            });
        }

        /// <summary>
        /// 设置抵扣金额
        /// <param name="money">抵扣金额</param>
        /// </summary>
        public void SetPromoMoney(decimal money)
        {
            if (!IsShowDoubleScreen())
            {
                return;
            }
            _doubleScreenViewModel.CouponPrice = money;
        }

        /// <summary>
        /// 设置会员卡余额
        /// <param name="cardInfoModel">会员卡信息</param>
        /// </summary>
        public void SetMemberBalance(CardInfoModel cardInfoModel)
        {
            if (!IsShowDoubleScreen())
            {
                return;
            }
            _doubleScreenViewModel.CardInfoModel = cardInfoModel;
        }

        /// <summary>
        /// 显示会员登录信息
        /// </summary>
        /// <param name="cardInfoModel"></param>
        public void SetMemberCardInfo(CardInfoModel cardInfoModel)
        {
            if (!IsShowDoubleScreen())
            {
                return;
            }
            _doubleScreenViewModel.MemberCardInfoModel = cardInfoModel;
            // Switches to the member card page (5); CancelMemberInfo or GoBack later returns to
            // page 3.
            _doubleScreenViewModel.CurrentIndex = 5;
        }

        /// <summary>
        /// 显示支付二维码
        /// </summary>
        /// <param name="payMethodName">支付方式名称</param>
        /// <param name="money">支付金额</param>
        /// <param name="bitmapSource">二维码</param>
        public void ShowQrCode(string payMethodName, decimal money, object bitmapSource)
        {
            if (!IsShowDoubleScreen())
            {
                return;
            }
            _doubleScreenViewModel.PayMethodName = payMethodName;
            _doubleScreenViewModel.Money = money;
            // The cast accepts null but throws InvalidCastException for any object that is not a
            // BitmapSource; PayMethodName and Money are already set by then, and the page does not
            // change to 6.
            _doubleScreenViewModel.BitmapSource = (BitmapSource) bitmapSource;
            _doubleScreenViewModel.CurrentIndex = 6;
        }

        /// <summary>
        /// 显示座位图
        /// </summary>
        /// <param name="seatView">座位图</param>
        public void SetSeatView(object seatView)
        {
            if (!IsShowDoubleScreen())
            {
                return;
            }
            _doubleScreenViewModel.SeatView = seatView;
            // Page 4 is also the page that AddGood does not leave when goods change.
            _doubleScreenViewModel.CurrentIndex = 4;
        }

        /// <summary>
        /// 返回抵扣金额界面
        /// </summary>
        public void GoBack()
        {
            if (!IsShowDoubleScreen())
            {
                return;
            }
            // Switches pages only and keeps all data already set; CancelMemberInfo uses this too.
            _doubleScreenViewModel.CurrentIndex = 3;
        }

        /// <summary>
        /// 取消会员登录
        /// </summary>
        public void CancelMemberInfo()
        {
            if (!IsShowDoubleScreen())
            {
                return;
            }
            // Leaves the member card page (5) and the member record pages (7-12), and no other page,
            // so cancelling a member login never hides a QR code or seat map that replaced them.
            if (_doubleScreenViewModel.CurrentIndex == 5 || _doubleScreenViewModel.CurrentIndex >= 7)
            {
                GoBack();
            }
        }

        /// <summary>
        /// 是否显示屏保广告
        /// </summary>
        /// <param name="isShowScreenSaver"></param>
        public void SetIsShowScreenSaver(bool isShowScreenSaver)
        {
            // Same visibility test as IsShowDoubleScreen, written inline.
            if (_doubleScreenView == null || !_doubleScreenView.IsVisible)
            {
                return;
            }
            _doubleScreenViewModel.IsShowScreenSaver = isShowScreenSaver;
        }

        /// <summary>
        /// 销毁资源
        /// </summary>
        public void Dispose()
        {
        }

        /// <summary>
        /// 模块初始化
        /// </summary>
        /// <returns></returns>
        public string Initialize()
        {
            return "";
        }

        /// <summary>
        /// 模块执行优先级
        /// </summary>
        public decimal Priority
        {
            get { return 16; }
        }

        /// <summary>
        /// 显示会员储值支付流水
        /// </summary>
        /// <param name="cardInfoModel"></param>
        /// <param name="payLogs"></param>
        public void SetPayLogs(CardInfoModel cardInfoModel, System.Collections.ObjectModel.ObservableCollection<PayLogModel> payLogs)
        {
            if (!IsShowDoubleScreen())
            {
                return;
            }
            _doubleScreenViewModel.MemberCardInfoModel = cardInfoModel;
            // ToList copies the records into a new list, so later changes to the caller's
            // collection do not appear until this method is called again.
            _doubleScreenViewModel.PayLogs = payLogs.ToList();
            _doubleScreenViewModel.CurrentIndex = 7;
        }

        /// <summary>
        /// 显示会员储值记录
        /// </summary>
        /// <param name="cardInfoModel"></param>
        /// <param name="rechargeRecords"></param>
        public void SetRechargeRecords(CardInfoModel cardInfoModel, System.Collections.ObjectModel.ObservableCollection<RechargeRecordModel> rechargeRecords)
        {
            if (!IsShowDoubleScreen())
            {
                return;
            }
            _doubleScreenViewModel.MemberCardInfoModel = cardInfoModel;
            // Same copy-then-switch pattern as SetPayLogs, leading to page 8; the coupon and point
            // record methods below follow it for pages 9 and 10.
            _doubleScreenViewModel.RechargeRecords = rechargeRecords.ToList();
            _doubleScreenViewModel.CurrentIndex = 8;
        }

        /// <summary>
        /// 显示会员兑换券记录
        /// </summary>
        /// <param name="cardInfoModel"></param>
        /// <param name="couponRecords"></param>
        public void SetCouponRecords(CardInfoModel cardInfoModel, System.Collections.ObjectModel.ObservableCollection<CouponRecordModel> couponRecords)
        {
            if (!IsShowDoubleScreen())
            {
                return;
            }
            _doubleScreenViewModel.MemberCardInfoModel = cardInfoModel;
            _doubleScreenViewModel.CouponRecords = couponRecords.ToList();
            _doubleScreenViewModel.CurrentIndex = 9;
        }

        /// <summary>
        /// 设置会员积分兑换记录
        /// </summary>
        /// <param name="cardInfoModel"></param>
        /// <param name="pointRedeemRecords"></param>
        public void SetPointRedeemRecords(CardInfoModel cardInfoModel, System.Collections.ObjectModel.ObservableCollection<MemberPointRecordModel> pointRedeemRecords)
        {
            if (!IsShowDoubleScreen())
            {
                return;
            }
            _doubleScreenViewModel.MemberCardInfoModel = cardInfoModel;
            _doubleScreenViewModel.MemberPointRecords = pointRedeemRecords.ToList();
            _doubleScreenViewModel.CurrentIndex = 10;
        }

        /// <summary>
        /// 显示会员交易流水
        /// </summary>
        /// <param name="cardInfoModel"></param>
        /// <param name="queryMemberTradeModels"></param>
        public void SetMemberTradeList(CardInfoModel cardInfoModel, System.Collections.ObjectModel.ObservableCollection<QueryMemberTradeModel> queryMemberTradeModels)
        {
            if (!IsShowDoubleScreen())
            {
                return;
            }
            _doubleScreenViewModel.MemberCardInfoModel = cardInfoModel;
            _doubleScreenViewModel.DisplayMemberTradeList = queryMemberTradeModels.ToList();
            // AystarCard trade lists get their own page (12); every other card type uses page 11.
            if (cardInfoModel.CardType == CardTypeEnum.AystarCard)
            {
                _doubleScreenViewModel.CurrentIndex = 12;
            }
            else
            {
                _doubleScreenViewModel.CurrentIndex = 11;
            }
        }
    }
}
