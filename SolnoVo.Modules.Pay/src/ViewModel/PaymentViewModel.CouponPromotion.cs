/*
 * Filters a promotion result's coupons by member eligibility, then rebuilds the selectable coupon
 * collection from what remains, keeping one unchecked entry per coupon code.
 */
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using SolnoVo.Contract.CustomException;
using static SolnoVo.Contract.Global;
using SolnoVo.Contract.Interface.EnumerationMapping;
using SolnoVo.Contract.Interface.LogService;
using SolnoVo.Contract.Interface.MessageCenter;
using SolnoVo.Contract.Interface.Mis;
using SolnoVo.Contract.Interface.PosService;
using SolnoVo.Contract.Interface.WebApi;
using SolnoVo.Contract.Models.Frame;
using SolnoVo.Contract.Models.Members;
using SolnoVo.Contract.Models.MessageCenter;
using SolnoVo.Contract.Models.Mis;
using SolnoVo.Contract.Models.Pay;
using SolnoVo.Contract.Models.Pos;
using SolnoVo.Contract.Models.Printer;
using SolnoVo.Contract.Models.Suspend;
using SolnoVo.Infrastructure.Controls;
using SolnoVo.Infrastructure.Event;
using SolnoVo.Infrastructure.Helper;
using SolnoVo.Infrastructure.LantatoEvents;
using SolnoVo.Infrastructure.LantatoViewModel;
using GalaSoft.MvvmLight.CommandWpf;
using SolnoVo.Modules.Pay.Model;

using MessageBoxResult = System.Windows.MessageBoxResult;

namespace SolnoVo.Modules.Pay.ViewModel
{
    public partial class PaymentViewModel : LantatoViewModelBase
    {
        
        #region 优惠劵处理

        /// <summary>
        /// 手机优惠劵处理
        /// </summary>
        /// <param name="memberFlag">1不限 2只限会员 3只限非会员</param>
        public void PromoHandleAdd(PromoCalculateModel promoCalculate, int memberFlag)
        {
            // Collects each coupon once; the collection becomes the coupons offered for selection.
            var tmpCoupon = new ObservableCollection<PromoCouponInfoObservableModel>();
            // Keeps coupons whose UserType is 1 (no restriction) or equals memberFlag. For
            // example, memberFlag 2 keeps types 1 and 2 and drops 3. The filtered list replaces
            // PrevilegeInfoList on the passed model, so the caller also sees only eligible coupons
            // afterwards.
            promoCalculate.PrevilegeInfoList = promoCalculate.PrevilegeInfoList.Where(x => x.UserType == 1 || x.UserType == memberFlag).ToList();
            promoCalculate.PrevilegeInfoList.ForEach(y =>
            {
                // Dedupes by CouponCode, so a later entry with a code already collected is skipped
                // and the first in list order wins. The collection is copied to a list on every
                // check, so the cost grows with the square of the coupon count.
                if (!tmpCoupon.ToList().Exists(x => x.PromoCouponInfo != null &&
                                                    x.PromoCouponInfo.CouponCode == y.CouponCode))
                {
                    tmpCoupon.Add(new PromoCouponInfoObservableModel() { IsChecked = false, PromoCouponInfo = y });
                }
            });
            // Swaps in the whole new collection once, after the loop, instead of filling the bound
            // collection item by item.
            PromoCouponInfoObservableModels = tmpCoupon;

        }

        #endregion
    }
}
