/*
 * Lists card-number preset segments page by page with an optional card-number filter. It adds a
 * segment from the prefix, start, end and skip-digit inputs, and deletes a segment after the user
 * confirms. It also opens the preset detail screen in one of two modes. Every add and delete is
 * followed by Load, so the list and TotalPage are refreshed from the service after each change.
 * The paging commands only move PageNo within 1..TotalPage before reloading. SearchCommand resets
 * to page 1, so a new filter never starts on a page beyond its result.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Input;
using GalaSoft.MvvmLight.CommandWpf;
using GalaSoft.MvvmLight.Threading;
using SolnoVo.Contract.Interface.DataService;
using SolnoVo.Contract.Interface.Modules;
using SolnoVo.Contract.Models.Basic;
using SolnoVo.Contract.Models.Member;
using SolnoVo.Infrastructure.Controls;
using SolnoVo.Infrastructure.Helper;
using SolnoVo.Infrastructure.LantatoViewModel;
using static SolnoVo.Contract.Global;

namespace SolnoVo.Modules.Member.ViewModel
{
    /// <summary>
    /// 订制与预制:号段列表,新增、删除号段,进入预制/重预制
    /// </summary>
    public class CardPresetListViewModel : LantatoViewModelBase
    {
        /// <summary>
        /// Page size sent to GetCardPresetList; the returned page model's TotalPage is counted
        /// against it.
        /// </summary>
        private const int PAGE_SIZE = 20;
        private readonly IDataService _dataService = Container.GetExportedValue<IDataService>();
        /// <summary>
        /// 1-based page index, kept between 1 and TotalPage by the paging commands.
        /// </summary>
        private int _pageNo = 1;
        private int _totalPage = 1;
        private string _searchCardNo;
        private string _prefixion;
        private string _start;
        private string _end;
        private string _skipNos;
        private bool _lastOnly;

        public CardPresetListViewModel()
        {
            Presets = new ObservableCollection<CardPresetModel>();
            // The first page is loaded at construction, so the list shows data before any search.
            Load();
        }

        public ObservableCollection<CardPresetModel> Presets { get; private set; }

        public int PageNo
        {
            get { return _pageNo; }
            set { Set(() => PageNo, ref _pageNo, value); }
        }

        public int TotalPage
        {
            get { return _totalPage; }
            set { Set(() => TotalPage, ref _totalPage, value); }
        }

        public string SearchCardNo
        {
            get { return _searchCardNo; }
            set { Set(() => SearchCardNo, ref _searchCardNo, value); }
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

        /// <summary>
        /// 跳过的数字,如"4"
        /// </summary>
        public string SkipNos
        {
            get { return _skipNos; }
            set { Set(() => SkipNos, ref _skipNos, value); }
        }

        /// <summary>
        /// 只跳过末位
        /// </summary>
        public bool LastOnly
        {
            get { return _lastOnly; }
            set { Set(() => LastOnly, ref _lastOnly, value); }
        }

        /// <summary>
        /// Search resets to page 1 before loading, because the filtered result may have fewer pages
        /// than the current PageNo.
        /// </summary>
        public ICommand SearchCommand { get { return new RelayCommand(() => { PageNo = 1; Load(); }); } }
        /// <summary>
        /// On page 1 this does nothing, and NextPage likewise does nothing on the last page, so
        /// PageNo never leaves 1..TotalPage.
        /// </summary>
        public ICommand PreviousPageCommand { get { return new RelayCommand(() => { if (PageNo > 1) { PageNo--; Load(); } }); } }
        public ICommand NextPageCommand { get { return new RelayCommand(() => { if (PageNo < TotalPage) { PageNo++; Load(); } }); } }
        public ICommand AddCommand { get { return new RelayCommand(Add); } }
        public ICommand DeleteCommand { get { return new RelayCommand<CardPresetModel>(Delete); } }
        /// <summary>
        /// Preset passes mode 0 and AgainPreset passes mode 1 to the detail view; both fetch the
        /// same detail first.
        /// </summary>
        public ICommand PresetCommand { get { return new RelayCommand<CardPresetModel>(p => GoDetail(p, 0)); } }
        public ICommand AgainPresetCommand { get { return new RelayCommand<CardPresetModel>(p => GoDetail(p, 1)); } }
        public ICommand BackCommand { get { return new RelayCommand(() => Container.GetExportedValue<IMainModule>().GoBackView()); } }

        private void Load()
        {
            this.RunBusy(() =>
            {
                PageModel page;
                // Blank search text becomes null, so the service gets no card filter; otherwise it
                // is trimmed, e.g. " 1001 " becomes "1001".
                var cardNo = string.IsNullOrWhiteSpace(_searchCardNo) ? null : _searchCardNo.Trim();
                var list = _dataService.GetCardPresetList(_pageNo, PAGE_SIZE, out page, null, cardNo);
                // A missing page model or a count below 1 is clamped to 1, so an empty result
                // still reads as page 1 of 1 and NextPage stays idle.
                TotalPage = page == null || page.TotalPage < 1 ? 1 : page.TotalPage;
                Presets.Fill(list);
            });
        }

        private void Add()
        {
            // Only the start and end numbers are required; prefix and skip digits may be empty and
            // are passed as they are.
            if (string.IsNullOrWhiteSpace(_start) || string.IsNullOrWhiteSpace(_end))
            {
                LantatoDialog.ShowMessage("请输入开始卡号和结束卡号".ToResourceString());
                return;
            }
            this.RunBusy(() =>
            {
                var result = _dataService.AddCardPreset(new AddCardPresetModel
                {
                    Prefixion = _prefixion,
                    Start = _start,
                    End = _end,
                    SkipNos = _skipNos,
                    LastOnly = _lastOnly
                });
                // A null result shows no toast, but the list is still reloaded.
                if (result != null)
                {
                    LantatoDialog.ShowToastMessage(string.Format("成功{0}张,失败{1}张".ToResourceString(), result.SucceedCount, result.FailCount), LantatoDialogIcon.Success);
                }
                Load();
            });
        }

        private void Delete(CardPresetModel preset)
        {
            if (preset == null) return;
            // Only an explicit OK proceeds; Cancel leaves the segment untouched.
            if (LantatoDialog.ShowMessage("确定删除该号段?".ToResourceString(), "", MessageBoxButton.OKCancel) != MessageBoxResult.OK) return;
            this.RunBusy(() =>
            {
                _dataService.DeleteCardPreset(preset.PresetId);
                // Reloads the current page after the delete, without changing PageNo.
                Load();
            });
        }

        private void GoDetail(CardPresetModel preset, int mode)
        {
            if (preset == null) return;
            this.RunBusy(() =>
            {
                var detail = _dataService.GetCardPresetDetail(preset.PresetId);
                // No detail found means no navigation and no message.
                if (detail == null) return;
                // The view change is marshalled to the UI dispatcher, as WPF views must be changed
                // on the UI thread.
                DispatcherHelper.UIDispatcher.Invoke(new Action(() =>
                    Container.GetExportedValue<IMemberModule>().GoCardPresetDetailView(detail, mode)));
            });
        }
    }
}
