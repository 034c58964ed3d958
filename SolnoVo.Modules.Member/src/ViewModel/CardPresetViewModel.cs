/*
 * Runs a card-preset pass over a list of card numbers, one card at a time. A background task polls
 * the card reader for each card number, links the chip it reads to that card number through the
 * data service, and then moves on until the list runs out. The constructor sets the first display
 * state and starts the pass. Skip and the window-closing handler pause it by cancelling the
 * current token source, then start a new task from CurrentIndex. The finished-chip, finished-card
 * and covered-card lists keep growing across these restarts and are published when the window
 * closes. Mode 0 links cards for the first time; any other mode re-links them.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using SolnoVo.Contract;
using SolnoVo.Contract.Interface.CardReaderService;
using SolnoVo.Contract.Interface.DataService;
using SolnoVo.Contract.Interface.LogService;
using SolnoVo.Contract.Models.Member;
using SolnoVo.Infrastructure.Controls;
using SolnoVo.Infrastructure.Helper;
using SolnoVo.Infrastructure.LantatoViewModel;
using GalaSoft.MvvmLight.CommandWpf;

namespace SolnoVo.Modules.Member.ViewModel
{
    public class CardPresetViewModel : LantatoViewModelBase
    {
        /// <summary>
        /// Each run opens the reader at its start and closes it when its loop ends, including runs
        /// that were cancelled.
        /// </summary>
        private ICardReader _cardReader;
        private IDataService _dataService = Global.Container.GetExportedValue<IDataService>();
        private ILogService _logService = Global.Container.GetExportedValue<ILogService>();
        private List<string> _cardNoList;
        /// <summary>
        /// A new source replaces this one on every RunCardPresetTask call, so PausedCardPresetTask
        /// cancels only the run started with the current source.
        /// </summary>
        private CancellationTokenSource _cancellationTokenSource = new CancellationTokenSource();
        /// <summary>
        /// Chips already used while this window is open; a chip read a second time is refused
        /// instead of being linked to another card number.
        /// </summary>
        private List<string> _finishedChipNos = new List<string>();
        private List<string> _finishCardNos = new List<string>();
        /// <summary>
        /// Card numbers that AgainRelateCard reported as covered; a number is removed again once it
        /// is itself preset.
        /// </summary>
        private List<string> _coveredCardNos = new List<string>();
        private long _presetId;
        private string _mediaType;
        private string _policyCode;
        /// <summary>
        /// True once the run ended normally or the user confirmed interruption; when true, the
        /// closing handler closes without asking.
        /// </summary>
        private bool _stop;
        /// <summary>
        /// Set by RaiseGetIDChipNoSuccessEvent and used by the next poll instead of reading the
        /// reader.
        /// </summary>
        private bool _isGetIDChipNoSuccess;
        private string _idChipNo;
        private int _mode;
        /// <summary>
        /// The last run started; the next run waits for it so the reader is not reopened while the
        /// old run may still be using it.
        /// </summary>
        private Task _presetTask;
        /// <summary>
        /// Assigned only in the closing handler, so this and CoveredCardNos stay null until the
        /// window starts closing.
        /// </summary>
        public List<string> FinishedCardNos
        {
            get;
            private set;
        }

        public List<string> CoveredCardNos
        {
            get;
            private set;
        }

        /// <summary>
        /// Becomes true only when the user confirms interruption; a run that finishes normally
        /// leaves it false, because the closing handler returns before setting it.
        /// </summary>
        public bool Stop
        {
            get;
            private set;
        }

        public ICommand SkipCommand
        {
            get
            {
                return new RelayCommand(this.Skip);
            }
        }

        public ICommand CountDownFinishedCommand
        {
            get
            {
                return new RelayCommand(this.ShowReaderTips);
            }
        }

        private string _cardNo;
        public string CardNo
        {
            get
            {
                return this._cardNo;
            }
            set
            {
                this.Set<string>(() => this.CardNo, ref this._cardNo, value);
            }
        }

        private string _nextCardNo;
        public string NextCardNo
        {
            get
            {
                return this._nextCardNo;
            }
            set
            {
                this.Set<string>(() => this.NextCardNo, ref this._nextCardNo, value);
            }
        }

        private int _finishedCount;
        public int FinishedCount
        {
            get
            {
                return this._finishedCount;
            }
            set
            {
                this.Set<int>(() => this.FinishedCount, ref this._finishedCount, value);
            }
        }

        private int _totalCount;
        public int TotalCount
        {
            get
            {
                return this._totalCount;
            }
            set
            {
                this.Set<int>(() => this.TotalCount, ref this._totalCount, value);
            }
        }

        /// <summary>
        /// 1-based position of the card being preset, or 0 for an empty list; it can go past
        /// TotalCount after the last card is skipped.
        /// </summary>
        private int _currentIndex;
        public int CurrentIndex
        {
            get
            {
                return this._currentIndex;
            }
            set
            {
                this.Set<int>(() => this.CurrentIndex, ref this._currentIndex, value);
            }
        }

        private Visibility _nextCardNoVisibility;
        public Visibility NextCardNoVisibility
        {
            get
            {
                return this._nextCardNoVisibility;
            }
            set
            {
                if (this._nextCardNoVisibility == value)
                    return;
                this._nextCardNoVisibility = value;
                this.RaisePropertyChanged<Visibility>(() => this.NextCardNoVisibility);
            }
        }

        private Visibility _countDownVisibility;
        public Visibility CountDownVisibility
        {
            get
            {
                return this._countDownVisibility;
            }
            set
            {
                this.Set<Visibility>(() => this.CountDownVisibility, ref this._countDownVisibility, value);
            }
        }

        private Visibility _tipsVisibility;
        public Visibility TipsVisibility
        {
            get
            {
                return this._tipsVisibility;
            }
            set
            {
                this.Set<Visibility>(() => this.TipsVisibility, ref this._tipsVisibility, value);
            }
        }

        private string _tips;
        public string Tips
        {
            get
            {
                return this._tips;
            }
            set
            {
                this.Set<string>(() => this.Tips, ref this._tips, value);
            }
        }

        private CountDownTimerAction _timerAction;
        public CountDownTimerAction TimerAction
        {
            get
            {
                return this._timerAction;
            }
            set
            {
                this.Set<CountDownTimerAction>(() => this.TimerAction, ref this._timerAction, value);
            }
        }

        public CardPresetViewModel(long presetId, string mediaType, string policyCode, List<string> cardNoList, int mode = 0)
        {
            this._cardReader = Global.Container.GetExportedValue<ICardReaderService>().GetCardReader();
            // Construction fails when the card reader service returns no reader.
            if (this._cardReader == null)
                throw new Exception(ResourceHelper.ToResourceString("请正确配置读卡器"));
            this._presetId = presetId;
            this._mediaType = mediaType;
            this._policyCode = policyCode;
            this._cardNoList = cardNoList;
            this.FinishedCount = 0;
            // Example: ["A","B","C"] gives TotalCount 3, CurrentIndex 1, CardNo "A" and a visible
            // NextCardNo "B"; a one-item list hides the next card number.
            this.TotalCount = this._cardNoList.Count;
            this.CurrentIndex = this.TotalCount > 0 ? 1 : 0;
            this.CardNo = this._cardNoList.Count > 0 ? this._cardNoList[0] : string.Empty;
            this.NextCardNo = this._cardNoList.Count > 1 ? this._cardNoList[1] : string.Empty;
            this.NextCardNoVisibility = cardNoList.Count <= 1 ? Visibility.Hidden : Visibility.Visible;
            this.TipsVisibility = Visibility.Collapsed;
            this._mode = mode;
            // Hooked before the first run starts, so every close goes through the confirmation
            // logic.
            this.WindowClosing += new CancelEventHandler(this.CardPresetViewModel_WindowClosing);
            this.RunCardPresetTask();
        }

        private void RunCardPresetTask()
        {
            this._stop = false;
            this._cancellationTokenSource = new CancellationTokenSource();
            var token = this._cancellationTokenSource.Token;
            // The new token source is created before this early return; with an empty list no run
            // starts and the reader is never opened.
            if (this.CurrentIndex < 1)
                return;
            var previousTask = this._presetTask;
            // StartNew is given the token, so a run cancelled before it begins never executes; the
            // next run's Wait then throws AggregateException, which is swallowed.
            this._presetTask = Task.Factory.StartNew(() =>
            {
                // An earlier cancelled run is allowed to close the reader before it is opened again.
                if (previousTask != null)
                {
                    try
                    {
                        previousTask.Wait();
                    }
                    catch (AggregateException)
                    {
                    }
                }
                this._cardReader.Open();
                // Resumes from CurrentIndex. For three cards, i=3 shows list[2] and hides the next
                // card number because i equals Count.
                int i = this.CurrentIndex;
                while (i <= this._cardNoList.Count)
                {
                    if (token.IsCancellationRequested)
                    {
                        break;
                    }
                    this.ShowCountDown();
                    this.TimerAction = CountDownTimerAction.Start;
                    this.CardNo = this._cardNoList[i - 1];
                    this.NextCardNo = i >= this._cardNoList.Count ? string.Empty : this._cardNoList[i];
                    this.NextCardNoVisibility = i >= this._cardNoList.Count ? Visibility.Hidden : Visibility.Visible;
                    while (!token.IsCancellationRequested)
                    {
                        // Polls once a second, and checks for cancellation after the sleep so no
                        // card is read once a pause has been requested.
                        Thread.Sleep(1000);
                        if (token.IsCancellationRequested)
                        {
                            break;
                        }
                        string chipNo = this.GetChipNo();
                        if (string.IsNullOrWhiteSpace(chipNo))
                        {
                            // With no card present, polling continues while the countdown runs;
                            // its finished command can switch to the reader tip.
                            continue;
                        }
                        this.TimerAction = CountDownTimerAction.Stop;
                        this._cardReader.Beep();
                        // Clearing the flag means an ID-supplied chip number is used for one read
                        // only.
                        this._isGetIDChipNoSuccess = false;
                        this._idChipNo = string.Empty;
                        // For a duplicate chip, the tip shows for two seconds and the countdown
                        // restarts; the same card left on the reader is refused again on each
                        // poll.
                        if (this._finishedChipNos.Contains(chipNo))
                        {
                            this.ShowTips(ResourceHelper.ToResourceString("该卡在本次操作中已进行过预制，请换卡重试"));
                            Thread.Sleep(2000);
                            this.ShowCountDown();
                            this.TimerAction = CountDownTimerAction.Start;
                            continue;
                        }
                        bool success = this.CardPreset(chipNo);
                        if (success)
                        {
                            break;
                        }
                        // HandleException has already reported the failure; the same card number
                        // waits for another chip.
                        this.ShowCountDown();
                        this.TimerAction = CountDownTimerAction.Start;
                    }
                    if (token.IsCancellationRequested)
                    {
                        break;
                    }
                    // CurrentIndex moves forward here only after a successful preset.
                    this.CurrentIndex = i + 1;
                    i++;
                }
                this._cardReader.Close();
                // _stop marks a normal end, which lets the closing handler skip its confirmation;
                // both it and CloseWindow are set only when the run was not cancelled.
                if (!token.IsCancellationRequested)
                {
                    // Setting _stop before CloseWindow lets the closing handler close without
                    // showing the interruption dialog.
                    this._stop = true;
                    this.CloseWindow();
                }
            }, token);
        }

        /// <summary>
        /// Every reader type is polled directly (an ID reader gives its card number through
        /// GetChipNo too); a chip stored by RaiseGetIDChipNoSuccessEvent is taken first.
        /// </summary>
        private string GetChipNo()
        {
            if (this._isGetIDChipNoSuccess)
                return this._idChipNo;
            else
                return this._cardReader.GetChipNo();
        }

        public void RaiseGetIDChipNoSuccessEvent(string chipNo)
        {
            this._idChipNo = chipNo;
            this._isGetIDChipNoSuccess = true;
        }

        /// <summary>
        /// Mode 0 calls RelateCard and gets no result; other modes use AgainRelateCard's result to
        /// record the card it covered. The bookkeeping runs only if the call does not throw, so a
        /// failure leaves the lists and FinishedCount unchanged and returns false.
        /// </summary>
        private bool CardPreset(string chipNo)
        {
            try
            {
                AgainPresetResultModel result = null;
                if (this._mode == 0)
                    this._dataService.RelateCard(this._presetId, this._mediaType, this._policyCode, this.CardNo, chipNo);
                else
                    result = this._dataService.AgainRelateCard(this._presetId, this._mediaType, this._policyCode, this.CardNo, chipNo);
                // A card number covered by an earlier re-link comes off the covered list once it
                // has been preset itself.
                this._coveredCardNos.Remove(CardNo);
                this._finishedChipNos.Add(chipNo);
                this._finishCardNos.Add(this.CardNo);
                if (result != null && !string.IsNullOrWhiteSpace(result.CoveredCardNo))
                    this._coveredCardNos.Add(result.CoveredCardNo);
                this.FinishedCount += 1;
                return true;
            }
            catch (Exception ex)
            {
                this.HandleException(ex);
                return false;
            }
        }

        private void HandleException(Exception ex)
        {
            string message;
            if (ex is Contract.CustomException.ApiException)
            {
                // ApiException messages containing ApiResultCode_ are treated as resource keys and
                // localized; other ApiException messages get a period appended. Only non-Api
                // exceptions are written to the error log.
                message = ex.Message.Contains("ApiResultCode_") ? ResourceHelper.ToResourceString(ex.Message) : ex.Message + ".";
            }
            else
            {
                message = ex.Message;
                this._logService.WriteSystemErrorLog(ex);
            }
            // The dialog title depends on mode, matching the service call CardPreset used.
            var title = this._mode == 0 ? ResourceHelper.ToResourceString("预制失败") : ResourceHelper.ToResourceString("重预制失败");
            LantatoDialog.ShowMutiMessage(title, message, "", "", MessageBoxButton.OK, new string[] { ResourceHelper.ToResourceString("确定") });
        }

        private void ShowCountDown()
        {
            this.CountDownVisibility = Visibility.Visible;
            this.TipsVisibility = Visibility.Collapsed;
        }

        private void ShowTips(string message)
        {
            this.Tips = message;
            this.TipsVisibility = Visibility.Visible;
            this.CountDownVisibility = Visibility.Collapsed;
        }

        private void Skip()
        {
            // The run is paused before the dialog; choosing Cancel restarts it on the same card.
            this.PausedCardPresetTask();
            string message = this._mode == 0 ? ResourceHelper.ToResourceString("跳过后，本次预制将不能预制该卡号") : ResourceHelper.ToResourceString("跳过后，本次重预制将不能重预制该卡号");
            var result = LantatoDialog.ShowMutiMessage(ResourceHelper.ToResourceString("跳过该卡号"), message, "", "", MessageBoxButton.OKCancel, new string[] { ResourceHelper.ToResourceString("跳过"), ResourceHelper.ToResourceString("取消") });
            if (result == MessageBoxResult.OK)
            {
                // Skipping the last card puts CurrentIndex above the list count, so the new run's
                // loop does nothing, closes the reader, sets _stop and closes the window.
                this.CurrentIndex += 1;
            }
            this.RunCardPresetTask();
        }

        private void CardPresetViewModel_WindowClosing(object sender, CancelEventArgs e)
        {
            // These are the same list instances the run keeps adding to, so presets made after a
            // declined close still show up in them.
            this.FinishedCardNos = this._finishCardNos;
            this.CoveredCardNos = this._coveredCardNos;
            if (this._stop)
            {
                return;
            }
            var result = this.GetStopPresetResult();
            // Declining resumes the run from CurrentIndex and cancels the close.
            if (result != MessageBoxResult.OK)
            {
                this._stop = false;
                this.RunCardPresetTask();
                e.Cancel = true;
            }
            else
            {
                this._stop = true;
                this.Stop = this._stop;
            }
        }

        private MessageBoxResult GetStopPresetResult()
        {
            // The run stays paused while the dialog is open; the closing handler restarts it if
            // the user declines.
            this.PausedCardPresetTask();
            string title = this._mode == 0 ? ResourceHelper.ToResourceString("中断制卡？") : ResourceHelper.ToResourceString("中断重制卡？");
            string message = this._mode == 0 ? ResourceHelper.ToResourceString("关闭后将中断制卡，是否继续中断？") : ResourceHelper.ToResourceString("关闭后将中断重制卡，是否继续中断？");
            string messageSub = this._mode == 0 ? ResourceHelper.ToResourceString("中断后不影响已制会员卡") : ResourceHelper.ToResourceString("中断后不影响已重制会员卡");
            return LantatoDialog.ShowMutiMessage(title, message, messageSub, "", MessageBoxButton.OKCancel
                , new string[] { ResourceHelper.ToResourceString("中断"), ResourceHelper.ToResourceString("取消") });
        }

        private void ShowReaderTips()
        {
            // Replaces the countdown with a tip asking for a card; ShowCountDown switches back the
            // next time the loop restarts the countdown.
            this.ShowTips(ResourceHelper.ToResourceString("未识别到卡信息 请将卡片放置于读卡器上"));
        }

        private void PausedCardPresetTask()
        {
            // Cancel does not wait for the run to stop; the run notices at its next check, and the
            // next RunCardPresetTask waits for it to finish.
            this._cancellationTokenSource.Cancel();
            this.TimerAction = CountDownTimerAction.Stop;
        }
    }
}
