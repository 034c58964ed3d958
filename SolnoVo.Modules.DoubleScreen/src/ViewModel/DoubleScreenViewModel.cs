/*
 * Holds what the customer-facing second screen shows, as bindable properties of an MvvmLight
 * ViewModelBase: advertisement schedules, cart lines, the chosen screening, payment amounts and QR
 * image, member card data and member record lists, plus the current page and a screen-saver flag.
 * Every setter stores the new value and raises PropertyChanged, so bound controls refresh on each
 * assignment. Dispose clears the seat view, QR image and cart lines through those setters and then
 * calls Cleanup.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows.Media.Imaging;
using GalaSoft.MvvmLight;
using SolnoVo.Contract.Models.Member;
using SolnoVo.Contract.Models.Ticket;
using SolnoVo.Modules.DoubleScreen.Model;

namespace SolnoVo.Modules.DoubleScreen.ViewModel
{
    /// <summary>
    /// 第二屏视图模型。DoubleScreenModule写入这些属性并切换CurrentIndex,
    /// DoubleScreenView每页显示其中一部分。
    /// </summary>
    internal class DoubleScreenViewModel : ViewModelBase, IDisposable
    {
        /// <summary>
        /// The schedule lists are plain List&lt;T&gt;, so only assigning a new list notifies
        /// bindings; adding to or removing from the current list raises no change.
        /// </summary>
        private List<ScheduleModel> _filmScheduleModelList;
        /// <summary>
        /// 影院广告排期
        /// </summary>
        public List<ScheduleModel> FilmScheduleModelList
        {
            get { return _filmScheduleModelList; }
            set
            {
                _filmScheduleModelList = value;
                RaisePropertyChanged(() => FilmScheduleModelList);
            }
        }

        private List<ScheduleModel> _hallScheduleModelList;
        /// <summary>
        /// 影厅广告排期
        /// </summary>
        public List<ScheduleModel> HallScheduleModelList
        {
            get { return _hallScheduleModelList; }
            set
            {
                _hallScheduleModelList = value;
                RaisePropertyChanged(() => HallScheduleModelList);
            }
        }

        /// <summary>
        /// Assigning the same list again still raises PropertyChanged, since the setter does not
        /// compare old and new values.
        /// </summary>
        private List<ScheduleModel> _timeScheduleModelList;
        /// <summary>
        /// 广告排期
        /// </summary>
        public List<ScheduleModel> TimeScheduleModelList
        {
            get { return _timeScheduleModelList; }
            set
            {
                _timeScheduleModelList = value;
                RaisePropertyChanged(() => TimeScheduleModelList);
            }
        }

        /// <summary>
        /// An ObservableCollection, unlike the schedule lists, so adding or removing cart lines
        /// updates bound controls without reassigning the property.
        /// </summary>
        private ObservableCollection<ItemObservableModel> _itemObservableModels;
        /// <summary>
        /// 购物车提示(座位和卖品)
        /// </summary>
        public ObservableCollection<ItemObservableModel> ItemObservableModels
        {
            get { return _itemObservableModels; }
            set
            {
                _itemObservableModels = value;
                RaisePropertyChanged(() => ItemObservableModels);
            }
        }

        /// <summary>
        /// Replacing ScheduleInfoModel notifies; changes to its members notify only if
        /// ScheduleInfoModel raises its own change events, which this class does not do for it.
        /// </summary>
        private ScheduleInfoModel _scheduleInfoModel;
        /// <summary>
        /// 所选排期
        /// </summary>
        public ScheduleInfoModel ScheduleInfoModel
        {
            get { return _scheduleInfoModel; }
            set
            {
                _scheduleInfoModel = value;
                RaisePropertyChanged(() => ScheduleInfoModel);
            }
        }

        /// <summary>
        /// The setter stores any int as given, with no range check against the page numbers listed
        /// above.
        /// </summary>
        private int _currentIndex;
        /// <summary>
        /// 当前页(0-2排期,3购物车,4座位图,5会员,6支付二维码,7-12会员记录)
        /// </summary>
        public int CurrentIndex
        {
            get { return _currentIndex; }
            set
            {
                _currentIndex = value;
                RaisePropertyChanged(() => CurrentIndex);
            }
        }

        /// <summary>
        /// CouponPrice and Money are separate decimals; nothing here derives one from the other.
        /// </summary>
        private decimal _couponPrice;
        /// <summary>
        /// 抵扣金额
        /// </summary>
        public decimal CouponPrice
        {
            get { return _couponPrice; }
            set
            {
                _couponPrice = value;
                RaisePropertyChanged(() => CouponPrice);
            }
        }

        private decimal _money;
        /// <summary>
        /// 支付金额
        /// </summary>
        public decimal Money
        {
            get { return _money; }
            set
            {
                _money = value;
                RaisePropertyChanged(() => Money);
            }
        }

        /// <summary>
        /// CardInfoModel and MemberCardInfoModel share a type but are set independently, so
        /// assigning a balance card does not change the logged-in card, and the reverse.
        /// </summary>
        private CardInfoModel _cardInfoModel;
        /// <summary>
        /// 会员卡余额
        /// </summary>
        public CardInfoModel CardInfoModel
        {
            get { return _cardInfoModel; }
            set
            {
                _cardInfoModel = value;
                RaisePropertyChanged(() => CardInfoModel);
            }
        }

        private CardInfoModel _memberCardInfoModel;
        /// <summary>
        /// 登录的会员卡
        /// </summary>
        public CardInfoModel MemberCardInfoModel
        {
            get { return _memberCardInfoModel; }
            set
            {
                _memberCardInfoModel = value;
                RaisePropertyChanged(() => MemberCardInfoModel);
            }
        }

        private string _payMethodName;
        /// <summary>
        /// 支付方式名称
        /// </summary>
        public string PayMethodName
        {
            get { return _payMethodName; }
            set
            {
                _payMethodName = value;
                RaisePropertyChanged(() => PayMethodName);
            }
        }

        /// <summary>
        /// The property is named like its type; C# resolves BitmapSource to the type in
        /// declarations and to the property in expressions, as in Dispose.
        /// </summary>
        private BitmapSource _bitmapSource;
        /// <summary>
        /// 支付二维码
        /// </summary>
        public BitmapSource BitmapSource
        {
            get { return _bitmapSource; }
            set
            {
                _bitmapSource = value;
                RaisePropertyChanged(() => BitmapSource);
            }
        }

        /// <summary>
        /// Typed as object, so the setter accepts any value without checking its type.
        /// </summary>
        private object _seatView;
        /// <summary>
        /// 座位图
        /// </summary>
        public object SeatView
        {
            get { return _seatView; }
            set
            {
                _seatView = value;
                RaisePropertyChanged(() => SeatView);
            }
        }

        /// <summary>
        /// Defaults to false, so no screen saver shows until it is set.
        /// </summary>
        private bool _isShowScreenSaver;
        /// <summary>
        /// 是否显示屏保
        /// </summary>
        public bool IsShowScreenSaver
        {
            get { return _isShowScreenSaver; }
            set
            {
                _isShowScreenSaver = value;
                RaisePropertyChanged(() => IsShowScreenSaver);
            }
        }

        /// <summary>
        /// The four record lists and DisplayMemberTradeList are plain lists too, notifying only
        /// when a new list is assigned.
        /// </summary>
        private List<PayLogModel> _payLogs;
        /// <summary>
        /// 储值支付流水
        /// </summary>
        public List<PayLogModel> PayLogs
        {
            get { return _payLogs; }
            set
            {
                _payLogs = value;
                RaisePropertyChanged(() => PayLogs);
            }
        }

        private List<RechargeRecordModel> _rechargeRecords;
        /// <summary>
        /// 储值记录
        /// </summary>
        public List<RechargeRecordModel> RechargeRecords
        {
            get { return _rechargeRecords; }
            set
            {
                _rechargeRecords = value;
                RaisePropertyChanged(() => RechargeRecords);
            }
        }

        private List<CouponRecordModel> _couponRecords;
        /// <summary>
        /// 兑换券记录
        /// </summary>
        public List<CouponRecordModel> CouponRecords
        {
            get { return _couponRecords; }
            set
            {
                _couponRecords = value;
                RaisePropertyChanged(() => CouponRecords);
            }
        }

        private List<MemberPointRecordModel> _memberPointRecords;
        /// <summary>
        /// 积分兑换记录
        /// </summary>
        public List<MemberPointRecordModel> MemberPointRecords
        {
            get { return _memberPointRecords; }
            set
            {
                _memberPointRecords = value;
                RaisePropertyChanged(() => MemberPointRecords);
            }
        }

        private List<QueryMemberTradeModel> _displayMemberTradeList;
        /// <summary>
        /// 交易流水
        /// </summary>
        public List<QueryMemberTradeModel> DisplayMemberTradeList
        {
            get { return _displayMemberTradeList; }
            set
            {
                _displayMemberTradeList = value;
                RaisePropertyChanged(() => DisplayMemberTradeList);
            }
        }

        /// <summary>
        /// Lets go of what the closed window showed: the seat map, which belongs to the main
        /// window's view and must be free to be shown again, the QR code and the cart lines.
        /// </summary>
        public void Dispose()
        {
            // Setting through the properties rather than the fields raises PropertyChanged, so
            // bound controls let go of the seat view, image and cart at once.
            SeatView = null;
            BitmapSource = null;
            ItemObservableModels = null;
            // Cleanup comes from MvvmLight's ViewModelBase and unregisters this instance from the
            // default Messenger; the schedule and record lists and other values are left as they
            // are, and a second Dispose repeats the same steps.
            Cleanup();
        }
    }
}
