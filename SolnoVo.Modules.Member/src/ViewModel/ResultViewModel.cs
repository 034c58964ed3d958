/*
 * Backs a generic completion screen. The caller supplies the title, the name/value lines, a
 * follow-up action and that action's button text. One command returns to the member home; the
 * other runs the action.
 */
using System;
using System.Collections.Generic;
using System.Windows.Input;
using GalaSoft.MvvmLight.CommandWpf;
using SolnoVo.Contract.Interface.Modules;
using SolnoVo.Contract.Models.Frame;
using SolnoVo.Infrastructure.LantatoViewModel;
using static SolnoVo.Contract.Global;

namespace SolnoVo.Modules.Member.ViewModel
{
    /// <summary>
    /// 业务完成后的结果界面:各行(名称,值),回会员首页或继续同一业务
    /// </summary>
    public class ResultViewModel : LantatoViewModelBase
    {
        private readonly Action _next;

        public ResultViewModel(string title, List<KeyValueModel> lines, Action next, string nextText)
        {
            Title = title;
            Lines = lines;
            _next = next;
            NextText = nextText;
        }

        public string Title { get; private set; }
        public List<KeyValueModel> Lines { get; private set; }
        public string NextText { get; private set; }

        public ICommand GoMemberHomeCommand
        {
            get { return new RelayCommand(() => Container.GetExportedValue<IMemberModule>().GoMemberView()); }
        }

        public ICommand NextCommand
        {
            // next is invoked with no null check and no can-execute test, so the constructor must
            // be given an action.
            get { return new RelayCommand(() => _next()); }
        }
    }
}
