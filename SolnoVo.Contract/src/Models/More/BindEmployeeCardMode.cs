/*
 * Bindable state of an employee account's card binding: account id, real name, binding date and a
 * status code. Setting BindingStaus derives four action flags, CanBinding, CanUnBinding, CanFreeze
 * and CanUnFreeze, whose setters are private, so they change only through the status. Every
 * property with a backing field goes through the base class Set helper.
 */
using System;

using SolnoVo.Infrastructure.LantatoViewModel;
using System.ComponentModel.Composition;

namespace SolnoVo.Contract.Models.More
{
    public class BindEmployeeCardMode : LantatoViewModelBase
    {
        /// <summary>
        /// 员工账户号
        /// </summary>
        public string AccountId { get; set; }
        /// <summary>
        /// 真实姓名
        /// </summary>
        public string RealName { get; set; }

        private DateTime? _bindingDate;
        /// <summary>
        /// 绑定日期
        /// </summary>
        public DateTime? BindingDate
        {
            get { return _bindingDate; }
            set { Set(() => BindingDate, ref _bindingDate, value); }
        }

        private int _bindingStaus;
        /// <summary>
        /// 状态
        /// </summary>
        public int BindingStaus
        {
            get { return _bindingStaus; }
            set
            {
                // The flags are recomputed only when Set returns true; a false result leaves them
                // as they were.
                if (Set(() => BindingStaus, ref _bindingStaus, value))
                {
                    // The int is cast to BindEmployeeCardStatus; a value matching none of the
                    // three cases leaves all four flags at their previous values, and a new
                    // instance starts with all four false.
                    switch ((BindEmployeeCardStatus)_bindingStaus)
                    {
                        //未绑定
                        case BindEmployeeCardStatus.UnBinding:
                            // Unbound: only binding is offered.
                            CanBinding = true;
                            CanUnBinding = false;
                            CanFreeze = false;
                            CanUnFreeze = false;
                            break;
                        //正常
                        case BindEmployeeCardStatus.Binding:
                            // Bound: can unbind or freeze.
                            CanBinding = false;
                            CanUnBinding = true;
                            CanFreeze = true;
                            CanUnFreeze = false;
                            break;
                        //冻结
                        case BindEmployeeCardStatus.Freezed:
                            // Frozen: can unbind or unfreeze, but not bind or freeze again.
                            CanBinding = false;
                            CanUnBinding = true;
                            CanFreeze = false;
                            CanUnFreeze = true;
                            break;
                    }
                }
            }
        }

        private bool _canBinding;
        /// <summary>
        /// 是否可绑定
        /// </summary>
        public bool CanBinding
        {
            get { return _canBinding; }
            private set { Set(() => CanBinding, ref _canBinding, value); }
        }

        private bool _canUnBinding;
        /// <summary>
        /// 是否可解绑
        /// </summary>
        public bool CanUnBinding
        {
            get { return _canUnBinding; }
            private set { Set(() => CanUnBinding, ref _canUnBinding, value); }
        }

        private bool _canFreeze;
        /// <summary>
        /// 是否可冻结
        /// </summary>
        public bool CanFreeze
        {
            get { return _canFreeze; }
            private set { Set(() => CanFreeze, ref _canFreeze, value); }
        }

        private bool _canUnFreeze;
        /// <summary>
        /// 是否可解冻
        /// </summary>
        public bool CanUnFreeze
        {
            get { return _canUnFreeze; }
            private set { Set(() => CanUnFreeze, ref _canUnFreeze, value); }
        }
    }
}
