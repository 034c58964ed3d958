/*
 * Obtains a member card for the caller, either by polling a card reader in the background or, when
 * querying is allowed, from a typed card number or mobile number. After the window closes, the
 * caller reads the outcome from ChipNo, MediaType, CardInfo, AccountInfo or IsBackPassword. The
 * background loop runs until window closing cancels the shared token, and once the reader is
 * opened it is closed on every exit. A single matching card closes the window at once, several are
 * listed in Cards for selection, and none updates the tip.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Input;
using GalaSoft.MvvmLight.CommandWpf;
using SolnoVo.Contract.Interface.CardReaderService;
using SolnoVo.Contract.Interface.DataService;
using SolnoVo.Contract.Models.Member;
using SolnoVo.Infrastructure.Helper;
using SolnoVo.Infrastructure.LantatoViewModel;
using static SolnoVo.Contract.Global;

namespace SolnoVo.Modules.Member.ViewModel
{
    /// <summary>
    /// 读卡:轮询读卡器取芯片号,或(可查询时)输入卡号/手机号查找会员卡
    /// </summary>
    public class ReadCardViewModel : LantatoViewModelBase
    {
        private readonly IDataService _dataService = Container.GetExportedValue<IDataService>();
        private readonly bool _chipOnly;
        private readonly bool _isConsume;
        /// <summary>
        /// Cancelled when the window closes, which ends the polling loop.
        /// </summary>
        private readonly CancellationTokenSource _cancellation = new CancellationTokenSource();
        private ICardReader _cardReader;
        private string _queryText;
        private string _tips;

        /// <param name="isCanQuery">可输入卡号或手机号查询</param>
        /// <param name="chipOnly">只取芯片号,不查卡</param>
        /// <param name="isConsume">消费:手机号可查到无卡会员账户</param>
        /// <param name="canBackPassword">授权时可改用密码授权</param>
        public ReadCardViewModel(bool isCanQuery, bool chipOnly = false, bool isConsume = false, bool canBackPassword = false)
        {
            IsCanQuery = isCanQuery;
            _chipOnly = chipOnly;
            _isConsume = isConsume;
            CanBackPassword = canBackPassword;
            Cards = new ObservableCollection<CardInfoModel>();
            Tips = "请将卡片放置于读卡器上".ToResourceString();
            // Closing the window cancels polling, letting the loop exit and close the reader.
            WindowClosing += (sender, e) => _cancellation.Cancel();
            // Polling starts right away on a separate task, so the constructor returns without
            // waiting for a card.
            Task.Factory.StartNew(PollReader);
        }

        public bool IsCanQuery { get; private set; }
        public bool CanBackPassword { get; private set; }

        /// <summary>
        /// 输入的卡号或手机号
        /// </summary>
        public string QueryText
        {
            get { return _queryText; }
            set { Set(() => QueryText, ref _queryText, value); }
        }

        public string Tips
        {
            get { return _tips; }
            set { Set(() => Tips, ref _tips, value); }
        }

        /// <summary>
        /// 一个手机号查到多张卡时供选择
        /// </summary>
        public ObservableCollection<CardInfoModel> Cards { get; private set; }

        public string ChipNo { get; private set; }
        public string MediaType { get; private set; }
        public CardInfoModel CardInfo { get; private set; }
        public MemberAccountModel AccountInfo { get; private set; }

        /// <summary>
        /// 授权时选择了改用密码
        /// </summary>
        public bool IsBackPassword { get; private set; }

        public ICommand QueryCommand { get { return new RelayCommand(Query); } }
        public ICommand SelectCardCommand { get { return new RelayCommand<CardInfoModel>(SelectCard); } }
        public ICommand BackPasswordCommand { get { return new RelayCommand(BackPassword); } }
        public ICommand CancelCommand { get { return new RelayCommand(CloseWindow); } }

        private void PollReader()
        {
            var token = _cancellation.Token;
            try
            {
                _cardReader = Container.GetExportedValue<ICardReaderService>().GetCardReader();
                if (_cardReader == null)
                {
                    // Without a configured reader only manual query remains, and the tip says so.
                    Tips = "请正确配置读卡器".ToResourceString();
                    return;
                }
                MediaType = _cardReader.ReaderType.ToString();
                _cardReader.Open();
                try
                {
                    while (!token.IsCancellationRequested)
                    {
                        // The reader is checked every 500 ms.
                        Thread.Sleep(500);
                        var chipNo = _cardReader.GetChipNo();
                        // No card, or a cancel during the read, skips to the next poll without a
                        // beep.
                        if (string.IsNullOrWhiteSpace(chipNo) || token.IsCancellationRequested)
                        {
                            continue;
                        }
                        _cardReader.Beep();
                        // In chip-only mode the chip number is returned without any card lookup.
                        if (_chipOnly)
                        {
                            ChipNo = chipNo;
                            CloseWindow();
                            return;
                        }
                        try
                        {
                            // One card found sets CardInfo, closes the window and ends polling;
                            // zero or several cards keep polling.
                            if (Find(() => _dataService.GetCards(null, chipNo, MediaType)))
                            {
                                ChipNo = chipNo;
                                return;
                            }
                        }
                        catch (Exception ex)
                        {
                            // Lookup errors are shown and polling continues.
                            MemberModule.ShowException(ex);
                        }
                        // 同一张卡留在读卡器上时不重复查询
                        while (!token.IsCancellationRequested && _cardReader.GetChipNo() == chipNo)
                        {
                            Thread.Sleep(500);
                        }
                    }
                }
                finally
                {
                    // Runs whenever the loop ends after opening, including on cancellation and
                    // errors.
                    _cardReader.Close();
                }
            }
            catch (Exception ex)
            {
                MemberModule.ShowException(ex);
            }
        }

        private void Query()
        {
            var text = (QueryText ?? string.Empty).Trim();
            // Empty text, or a window without querying, does nothing.
            if (!IsCanQuery || text.Length == 0)
            {
                return;
            }
            this.RunBusy(() =>
            {
                // A mobile number searches by phone; any other text is treated as a card number.
                if (JudgeHelper.IsMobile(text))
                {
                    // In consume mode the first account for the phone is accepted even without a
                    // card, and CardInfo stays unset.
                    if (_isConsume)
                    {
                        var account = _dataService.GetMemberAccounts(null, text).FirstOrDefault();
                        if (account != null)
                        {
                            AccountInfo = account;
                            CloseWindow();
                            return;
                        }
                    }
                    // With no account found, it falls back to a card search by phone.
                    Find(() => _dataService.GetCards(null, null, null, text));
                }
                else
                {
                    Find(() => _dataService.GetCards(text));
                }
            });
        }

        /// <summary>
        /// 查到一张卡即关闭;多张卡时列出供选择;没有时提示
        /// </summary>
        private bool Find(Func<List<CardInfoModel>> lookup)
        {
            // A null list or null entries are dropped, so the count below is of real cards.
            var cards = (lookup() ?? new List<CardInfoModel>()).Where(c => c != null).ToList();
            if (cards.Count == 1)
            {
                SelectCard(cards[0]);
                return true;
            }
            // With zero or several cards the list is refreshed and the tip asks for a selection or
            // reports none found; false tells the poller to keep waiting.
            Cards.Fill(cards);
            Tips = cards.Count == 0 ? "未找到会员卡".ToResourceString() : "请选择会员卡".ToResourceString();
            return false;
        }

        private void SelectCard(CardInfoModel card)
        {
            if (card == null)
            {
                return;
            }
            CardInfo = card;
            CloseWindow();
        }

        private void BackPassword()
        {
            // The flag tells the caller, after close, that password authorization was chosen
            // instead of a card.
            IsBackPassword = true;
            CloseWindow();
        }
    }
}
