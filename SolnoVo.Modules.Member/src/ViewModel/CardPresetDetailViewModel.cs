/*
 * Drives the card preset detail screen, where card numbers are either preset for the first time
 * (mode 0) or preset again (mode 1). The constructor splits the supplied model into observable
 * lists of unpreset, preset and re-preset card numbers, plus a private sold list. The UI binds
 * medium, card type, policy and single or batch mode to properties whose setters keep the
 * selection, visibility and policy list in step. Choosing a card type loads its policies on a
 * background task. The preset command validates the inputs, picks card numbers by position in the
 * relevant list, opens a separate preset dialog for them, and afterwards moves the numbers that
 * dialog reports as finished or covered between the lists.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using SolnoVo.Contract.CustomException;
using static SolnoVo.Contract.Global;
using SolnoVo.Contract.Interface.CardReaderService;
using SolnoVo.Contract.Interface.DataService;
using SolnoVo.Contract.Interface.LogService;
using SolnoVo.Contract.Interface.Modules;
using SolnoVo.Contract.Models.Frame;
using SolnoVo.Contract.Models.Member;
using SolnoVo.Infrastructure.Controls;
using SolnoVo.Infrastructure.Extensions;
using SolnoVo.Infrastructure.Helper;
using SolnoVo.Infrastructure.LantatoViewModel;
using GalaSoft.MvvmLight.CommandWpf;
using SolnoVo.Modules.Member.View;
using GalaSoft.MvvmLight.Threading;
using System;
using System.Windows;
using System.Windows.Input;


namespace SolnoVo.Modules.Member.ViewModel
{
    public class CardPresetDetailViewModel: LantatoViewModelBase
    {
        /// <summary>
        /// Sold card numbers are kept apart from the bound lists. In mode 1 they block
        /// re-presetting, while in mode 0 the constructor has already merged them into
        /// PresetedCardNos, so there they count as unavailable.
        /// </summary>
        private List<string> _soldCardNos; 
        /// <summary>
        /// 0 or 1 0代表预制 1代表重预制
        /// </summary>
        private int _mode;

        private long _presetId;
        private string _prefixion;
        private string _start;
        private string _end;
        private int _availableCount;
        private string _mediaType;
        private string _cardType;
        private string _cardPolicy;
        private string _presetMode;


        /// <summary>
        /// Mode must be assigned before PresetMode, because the PresetMode setter reads _mode to
        /// decide which list becomes selectable. Setting PresetMode to the batch label always runs
        /// that setter's change branch here, since _presetMode starts null. MediaType is
        /// preselected from the configured reader type when a reader exists; otherwise it stays
        /// empty and Preset asks for it.
        /// </summary>
        public CardPresetDetailViewModel(CardPresetDetailModel model,int mode = 0)
        {
            Mode = mode;
            CardPolicySource=new ObservableCollection<CardPolicyModel>();
            PresetId = model.PresetId;
            Prefixion = model.Prefixion;
            Start = model.Start;
            End = model.End;
            // This is the count of unpreset numbers at construction; nothing in this class updates
            // it after presets finish.
            AvailableCount = model.UnpresetCarNos.Count;
            UnpresetCardNos = new ObservableCollection<string>(model.UnpresetCarNos);
            // For first-time presetting, sold numbers are merged into the preset list and sorted,
            // so both kinds are rejected as already preset. For example, preset [A3,A1] and sold
            // [A2] give [A1,A2,A3].
            if (mode == 0)
            {
                var presetedandsold = new List<string>(model.PresetedCardNos);
                presetedandsold.AddRange(model.SoldCardNos);
                presetedandsold.Sort();
                PresetedCardNos = new ObservableCollection<string>(presetedandsold);
            }
            else
            {
                // For re-presetting, only previously preset numbers are candidates; sold numbers
                // are checked separately against _soldCardNos.
                PresetedCardNos = new ObservableCollection<string>(model.PresetedCardNos);
            }
            AgainPresetCardNos=new ObservableCollection<string>();
            _soldCardNos=new List<string>(model.SoldCardNos);
            PresetMode = BATCH_MODE;
            var reader = _cardReaderService.GetCardReader();
            if (reader != null)
            {
                MediaType = reader.ReaderType.ToString();
            }
        }

        #region Properties

        public long PresetId
        {
            get { return _presetId; }
            set { Set(() => PresetId, ref _presetId, value); }
        }

        public string Prefixion
        {
            get { return _prefixion; }
            set { Set(() => Prefixion, ref _prefixion, value); }
        }

        public string Start
        {
            get { return _start; }
            set { Set(() => Start, ref _start, value); }
        }

        public string End
        {
            get { return _end; }
            set { Set(() => End, ref _end, value); }
        }

        public int AvailableCount
        {
            get { return _availableCount; }
            set { Set(() => AvailableCount, ref _availableCount, value); }
        }

        private ObservableCollection<string> _unpresetCardNos;
        /// <summary>
        /// The setters of the three card-number lists raise no change notification, so the view
        /// only sees changes made to the existing collection instances, such as the moves after a
        /// preset run.
        /// </summary>
        public ObservableCollection<string> UnpresetCardNos
        {
            get { return _unpresetCardNos; }
            set { _unpresetCardNos = value; }
        }

        private ObservableCollection<string> _presetedCardNos;
        public ObservableCollection<string> PresetedCardNos
        {
            get { return _presetedCardNos; }
            set { _presetedCardNos = value; }
        }

        private ObservableCollection<string> _againPresetCardNos;
        public ObservableCollection<string> AgainPresetCardNos
        {
            get { return _againPresetCardNos; }
            set { _againPresetCardNos = value; }
        }

        private ObservableCollection<CardPolicyModel> _cardPolicySource;
        /// <summary>
        /// GetCardPolicy clears and refills this list on the UI dispatcher whenever CardType
        /// changes to a non-blank value.
        /// </summary>
        public ObservableCollection<CardPolicyModel> CardPolicySource
        {
            get { return _cardPolicySource; }
            set { _cardPolicySource = value; }
        }

        /// <summary>
        /// 单张预制卡
        /// </summary>
        private static readonly string SINGLE_MODE = ResourceHelper.ToResourceString("单张制卡");

        /// <summary>
        /// 批量预制卡
        /// </summary>
        private static readonly string BATCH_MODE = ResourceHelper.ToResourceString("批量制卡");

        /// <summary>
        /// 卡介质源
        /// </summary>
        public List<string> MediaTypeSource
        {
            get
            {
                // A new list is built on every read. Preset compares the chosen entry with the
                // reader type's string form and throws when they differ.
                return new List<string> { "IC","ID" };
            }
        }

        /// <summary>
        /// 卡类型源
        /// </summary>
        public List<KeyValueModel> CardTypeSource
        {
            get
            {
                return SolnoVo.Modules.Member.Model.CardType.CardTypeSource;
            }
        }

        /// <summary>
        /// 方式源
        /// </summary>
        public List<string> PresetModeSource
        {
            get
            {
                // Batch is listed first and is the mode the constructor sets.
                return new List<string> { BATCH_MODE, SINGLE_MODE };
            }
        }

        /// <summary>
        /// 卡介质
        /// </summary>
        public string MediaType
        {
            get { return _mediaType; }
            set
            {
                Set(() => MediaType, ref _mediaType, value);
            }
        }

        /// <summary>
        /// 卡类型
        /// </summary>
        public string CardType
        {
            get { return _cardType; }
            set
            {
                // Policies reload only when the value actually changes; the current CardPolicy
                // selection is not cleared here.
                if(Set(() => CardType, ref _cardType, value))
                 GetCardPolicy();
            }
        }

        /// <summary>
        /// 卡政策
        /// </summary>
        public string CardPolicy
        {
            get { return _cardPolicy; }
            set
            {
                Set(() => CardPolicy, ref _cardPolicy, value);
            }
        }

        /// <summary>
        /// 预制方式
        /// </summary>
        public string PresetMode
        {
            get { return _presetMode; }
            set
            {
                // Switching modes clears the selection and allows picking from a list only in
                // single mode: the unpreset list in mode 0, the preset list in mode 1. The
                // end-number box is hidden in single mode because only the start number is used
                // there.
                if (Set(() => PresetMode, ref _presetMode, value))
                {
                    EndTextBoxVisibility = string.Equals(_presetMode, SINGLE_MODE)
                        ? Visibility.Collapsed
                        : Visibility.Visible;

                    IsShowWaterMark = string.Equals(_presetMode, BATCH_MODE);

                    SelectedCardNo = null;
                    if (_mode == 0)
                        IsCanSelect = string.Equals(_presetMode, SINGLE_MODE);
                    else
                        IsPresetedCanSelect = string.Equals(_presetMode, SINGLE_MODE);
                }
            }
        }


        public int Mode
        {
            get
            {
                return _mode;
            }
            set
            {
                Set(() => Mode, ref _mode, value);
            }
        }

        private string _appointedCardNoStart;
        /// <summary>
        /// 指定卡号起始号
        /// </summary>
        public string AppointedCardNoStart
        {
            get { return _appointedCardNoStart; }
            set
            {
                // In single mode, a typed start number selects the matching list entry, or clears
                // the selection when the number is not in the list. SelectedCardNo writes back
                // into this property, and the cycle ends because Set returns false once the value
                // is unchanged. For example, selecting X sets this to X, which sets SelectedCardNo
                // to X again, and that call stops.
                if (Set(() => AppointedCardNoStart, ref _appointedCardNoStart, value))
                {
                    if (_presetMode == SINGLE_MODE)
                    {
                        if (_mode == 0)
                        {
                            SelectedCardNo = UnpresetCardNos.Contains(_appointedCardNoStart) ? _appointedCardNoStart : null;
                        }
                        else
                        {
                            SelectedCardNo = PresetedCardNos.Contains(_appointedCardNoStart) ? _appointedCardNoStart : null;
                        }
                    }
                }
            }
        }

        private string _appointedCardNoEnd;
        /// <summary>
        /// 指定卡号结束号
        /// </summary>
        public string AppointedCardNoEnd
        {
            get { return _appointedCardNoEnd; }
            set
            {
                Set(() => AppointedCardNoEnd, ref _appointedCardNoEnd, value);
            }
        }

        private Visibility _endTextBoxVisibility;
        public Visibility EndTextBoxVisibility
        {
            get { return _endTextBoxVisibility; }
            set { Set(() => EndTextBoxVisibility, ref _endTextBoxVisibility, value); }
        }

        private bool _isShowWaterMark=true;
        public bool IsShowWaterMark
        {
            get { return _isShowWaterMark; }
            set { Set(() => IsShowWaterMark, ref _isShowWaterMark, value); }
        }

        private string _selectedCardNo;
        public string SelectedCardNo
        {
            get { return _selectedCardNo; }
            set
            {
                // A null selection never clears AppointedCardNoStart, so a typed number that is
                // not in the list stays in the box.
                if(!Set(() => SelectedCardNo, ref _selectedCardNo, value)) return;
                if (_selectedCardNo != null) SetCardNo();
            }
        }

        private bool _isCanSelect;
        public bool IsCanSelect
        {
            get { return _isCanSelect; }
            set { Set(() => IsCanSelect, ref _isCanSelect, value); }
        }

        private bool _isPresetedCanSelect;
        public bool IsPresetedCanSelect
        {
            get { return _isPresetedCanSelect; }
            set { Set(() => IsPresetedCanSelect, ref _isPresetedCanSelect, value); }
        }

        /// <summary>
        /// Each read of these command properties creates a new RelayCommand.
        /// </summary>
        public ICommand BackCommand
        {
            get { return new RelayCommand(Back); }
        }

        public ICommand PresetCommand
        {
            get { return new RelayCommand(Preset); }
        }

        /// <summary>
        /// Validation runs in a fixed order: medium chosen, reader configured, medium matching the
        /// reader, policy chosen, then the card numbers. Plain validation failures show a titled
        /// message and return. Reader problems throw and are shown and logged by the catch below.
        /// The lists change only after the preset dialog has run.
        /// </summary>
        private void Preset()
        {
            try
            {
                var cardNos=new List<string>();
                if (string.IsNullOrWhiteSpace(_mediaType))
                {
                    ShowFailMessage("请选择卡介质");
                    return;
                }

                var reader = Container.GetExportedValue<ICardReaderService>().GetCardReader();
                if (reader == null)
                    throw new Exception(ResourceHelper.ToResourceString("请正确配置读卡器"));
                if (!string.Equals(_mediaType, reader.ReaderType.ToString()))
                    throw new Exception(ResourceHelper.ToResourceString("卡介质类型与当前配置的读卡器类型不一致"));

                if (string.IsNullOrWhiteSpace(_cardPolicy))
                {
                    ShowFailMessage("请选择卡政策");
                    return;
                }

                // Single mode works on the start number alone. In mode 0 the preset check comes
                // first, so a sold number (merged into PresetedCardNos) is reported as already
                // preset. A blank number fails the range check.
                if (_presetMode == SINGLE_MODE)
                {
                    //预制
                    if (_mode == 0)
                    {
                        if (PresetedCardNos.Contains(_appointedCardNoStart))
                        {
                            ShowFailMessage("指定卡号已进行预制,不能再次进行预制");
                            return;
                        }
                        if (!UnpresetCardNos.Contains(_appointedCardNoStart))
                        {
                            ShowFailMessage("指定卡号不在可预制号段范围内");
                            return;
                        }
                    }
                    //重预制
                    else
                    {
                        if (_soldCardNos.Contains(_appointedCardNoStart))
                        {
                            ShowFailMessage("指定卡号已进行过开卡销售,不能进行重预制");
                            return;
                        }
                        if (!PresetedCardNos.Contains(_appointedCardNoStart))
                        {
                            ShowFailMessage("指定卡号不在可重预制号段范围内");
                            return;
                        }
                    }
                    cardNos.Add(_appointedCardNoStart);
                }
                else
                {
                    List<string> numberPart;
                    // Batch ranges are positions in the list, not numeric card ranges. With
                    // UnpresetCardNos [A,B,C,D] in mode 0: no start or end takes all four; start B
                    // alone gives GetRange(1,3) = B,C,D; end C alone gives GetRange(0,3) = A,B,C;
                    // start B with end C gives GetRange(1,2) = B,C.
                    if (string.IsNullOrWhiteSpace(_appointedCardNoStart) && string.IsNullOrWhiteSpace(_appointedCardNoEnd))
                    {
                        numberPart = _mode == 0
                            ? new List<string>(UnpresetCardNos)
                            : new List<string>(PresetedCardNos);
                    }
                    else if (!string.IsNullOrWhiteSpace(_appointedCardNoStart) && string.IsNullOrWhiteSpace(_appointedCardNoEnd))
                    {
                        int start;
                        if (!ValidateStartCardNO(out start)) return;
                        var source = _mode == 0
                            ? UnpresetCardNos.ToList()
                            : PresetedCardNos.ToList();
                        numberPart = source.GetRange(start, source.Count - start);
                    }
                    else if (string.IsNullOrWhiteSpace(_appointedCardNoStart) && !string.IsNullOrWhiteSpace(_appointedCardNoEnd))
                    {
                        int end;
                        if (!ValidateEndCardNo(out end)) return;
                        numberPart = _mode == 0
                            ? UnpresetCardNos.ToList().GetRange(0, end + 1)
                            : PresetedCardNos.ToList().GetRange(0, end + 1);
                    }
                    else
                    {
                        int start;
                        if (!ValidateStartCardNO(out start)) return;
                        int end;
                        if (!ValidateEndCardNo(out end)) return;
                        // This compares list positions, so list order, not the card number text,
                        // decides whether start comes after end.
                        if (end < start)
                        {
                            ShowFailMessage("开始卡号不能大于结束卡号");
                            return;
                        }
                        numberPart = _mode == 0
                            ? UnpresetCardNos.ToList().GetRange(start, end - start + 1)
                            : PresetedCardNos.ToList().GetRange(start , end - start + 1);
                    }
                    //过滤出可预制号段
                    var targetCardNos = _mode == 0
                            ? numberPart.Where(c => !PresetedCardNos.Contains(c)).ToList()
                            : numberPart.Where(c => !UnpresetCardNos.Contains(c)&&!_soldCardNos.Contains(c)).ToList();

                    cardNos.AddRange(targetCardNos);

                    if (cardNos.Count < 1)
                    {
                        ShowFailMessage(_mode == 0
                            ? "指定号段已进行预制,不能再次进行预制"
                            : "指定号段未进行预制或已开卡销售,不能进行重预制");
                        return;
                    }
                }

                // The preset dialog receives the id, medium, policy, chosen numbers and mode. Its
                // FinishedCardNos and CoveredCardNos are read once ShowStandardDialog returns.
                var cardPresetView = new CardPresetView();
                var cardPresetViewModel = new CardPresetViewModel(_presetId,_mediaType,_cardPolicy,cardNos,_mode);
                cardPresetView.DataContext = cardPresetViewModel;
                cardPresetView.ShowStandardDialog();

                var finishedCardNos = cardPresetViewModel.FinishedCardNos;
                var coveredCardNos = cardPresetViewModel.CoveredCardNos;

                // Mode 0 moves finished numbers from unpreset to preset. Mode 1 records finished
                // numbers as re-preset and removes both finished and covered numbers from the
                // preset list, so they cannot be picked again.
                if (_mode == 0)
                {
                    PresetedCardNos.AddRange(finishedCardNos);
                    UnpresetCardNos.RemoveRange(finishedCardNos);
                }
                else
                {
                    AgainPresetCardNos.AddRange(finishedCardNos);
                    PresetedCardNos.RemoveRange(finishedCardNos);
                    PresetedCardNos.RemoveRange(coveredCardNos);
                }
                // The success toast is skipped when the dialog reports Stop, but numbers finished
                // before stopping have still been moved above.
                if(!cardPresetViewModel.Stop)LantatoDialog.ShowToastMessage("已完成", LantatoDialogIcon.Success);
            }
            catch (Exception ex)
            {
                // Covers the reader errors thrown above and any failure from the dialog or list
                // updates; the message is shown before the error is logged.
                LantatoDialog.ShowMessage(ex.Message, "");
                _logService.WriteSystemErrorLog(ex);
            }
        }

        /// <summary>
        /// Returns, through start, the index of the start number in the mode's source list, which
        /// Preset passes to GetRange. An index of -1 (not found or blank) shows the failure and
        /// returns false.
        /// </summary>
        private bool ValidateStartCardNO(out int start)
        {
            start = _mode == 0? UnpresetCardNos.IndexOf(_appointedCardNoStart):PresetedCardNos.IndexOf(_appointedCardNoStart);
            if (start < 0)
            {
                if (_mode == 0)
                    ShowFailMessage("指定开始卡号不在可预制号段范围内");
                else
                    ShowFailMessage("指定开始卡号不在可重预制号段范围内");
                return false;
            }
            return true;

        }
        /// <summary>
        /// Same lookup for the end number. The index is inclusive, which is why the GetRange counts
        /// use end + 1 and end - start + 1.
        /// </summary>
        private bool ValidateEndCardNo(out int end)
        {
            end = _mode == 0? UnpresetCardNos.IndexOf(_appointedCardNoEnd) : PresetedCardNos.IndexOf(_appointedCardNoEnd);
            if (end < 0)
            {
                if (_mode == 0)
                    ShowFailMessage("指定结束卡号不在可预制号段范围内");
                else
                    ShowFailMessage("指定结束卡号不在可重预制号段范围内");
                return false;
            }
            return true;

        }

        /// <summary>
        /// Messages arrive as resource keys and are translated here; the title shows which
        /// operation failed.
        /// </summary>
        private void ShowFailMessage(string message)
        {
            var title = _mode == 0 ? ResourceHelper.ToResourceString("预制失败") : ResourceHelper.ToResourceString("重预制失败");
            LantatoDialog.ShowMutiMessage(title, ResourceHelper.ToResourceString(message), "", "",
                System.Windows.MessageBoxButton.OK, new[] {"确定"});
        }

        /// <summary>
        /// A selection is copied into the start number only in single mode; batch mode never does
        /// this.
        /// </summary>
        private void SetCardNo()
        {
            if (PresetMode != SINGLE_MODE) return;

            AppointedCardNoStart = _selectedCardNo;
        }

        private void Back()
        {
            var mainModule = Container.GetExportedValue<IMainModule>();
            mainModule.GoBackView();
        }

        /// <summary>
        /// A blank card type skips the request and keeps the current policies. The request runs on
        /// a background task, and the collection is replaced through the UI dispatcher. IsBusy is
        /// reset in finally, from the background thread, whatever the outcome. API errors get their
        /// own dialog; other errors are logged and shown.
        /// </summary>
        private void GetCardPolicy()
        {
            if (string.IsNullOrWhiteSpace(_cardType)) return;
            IsBusy = true;
            System.Threading.Tasks.Task.Factory.StartNew(() =>
            {
                try
                {
                    var result = _dataService.GetCardPolicyList(_cardType);
                    DispatcherHelper.UIDispatcher.Invoke(new Action(() =>
                    {
                        CardPolicySource.Clear();
                        CardPolicySource.AddRange(result);
                    }));
                }
                catch (ApiException ex)
                {
                    LantatoDialog.ShowApiMessage(ex);
                }
                catch (Exception ex)
                {
                    _logService.WriteSystemErrorLog(ex);
                    LantatoDialog.ShowMessage(ex.Message, "");
                }
                finally
                {
                    IsBusy = false;
                }
            });
        }
        

        #endregion

        /// <summary>
        /// Field initializers run before the constructor body, so _cardReaderService is already
        /// resolved when the constructor reads the reader.
        /// </summary>
        private readonly ILogService _logService = Container.GetExportedValue<ILogService>();
        private readonly IDataService _dataService = Container.GetExportedValue<IDataService>();
        private readonly ICardReaderService _cardReaderService = Container.GetExportedValue<ICardReaderService>();
    }
}
