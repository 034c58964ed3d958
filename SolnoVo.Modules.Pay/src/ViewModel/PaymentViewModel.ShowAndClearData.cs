/*
 * Builds the list of payment methods offered for the current cart and resets the payment screen
 * between orders. ShowPaymentWay works out a scene from which carts hold items and asks the data
 * service for that scene's methods. It merges the paired variants of three channels into one entry
 * each, then publishes the result to PaymentWayModels. ClearData drops token, promotion, card,
 * password, member and cart state. The cart and collection resets run on the UI dispatcher,
 * followed by CountAllMoney, so totals are recomputed after the carts are gone.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows.Threading;
using SolnoVo.Contract;
using static SolnoVo.Contract.Global;
using SolnoVo.Contract.Interface.DataService;
using SolnoVo.Contract.Interface.LogService;
using SolnoVo.Contract.Models.Good;
using SolnoVo.Contract.Models.Member;
using SolnoVo.Contract.Models.Pay;
using SolnoVo.Contract.Models.Ticket;
using SolnoVo.Infrastructure.Controls;
using SolnoVo.Infrastructure.Helper;
using SolnoVo.Infrastructure.LantatoViewModel;
using GalaSoft.MvvmLight.Threading;
using SolnoVo.Modules.Pay.Model;

namespace SolnoVo.Modules.Pay.ViewModel
{
    public partial class PaymentViewModel : LantatoViewModelBase
    {
        #region 展示支付方式
        /// <summary>
        /// 展示支付方式
        /// </summary>
        public void ShowPaymentWay()
        {
            // Stays 0 when both carts are null or empty, and 0 is then passed to the service
            // unchanged.
            int ticketOrGoodsType = 0;
            if (this.DisplayGoodShoppingCartModelList != null && this.DisplayGoodShoppingCartModelList.Count > 0 && this.TicketShoppingCartModels != null && this.TicketShoppingCartModels.Count > 0)
            {
                ticketOrGoodsType = (int)ShowQrCodeScene.TicketAndGood;
            }
            else
            {
                // Reached only when the carts are not both filled, so at most one of these two
                // checks matches: tickets only give TicketNoCinema, goods only give Good.
                if (this.TicketShoppingCartModels != null && this.TicketShoppingCartModels.Count > 0)
                {
                    ticketOrGoodsType = (int)ShowQrCodeScene.TicketNoCinema;
                }
                if (this.DisplayGoodShoppingCartModelList != null && this.DisplayGoodShoppingCartModelList.Count > 0)
                {
                    ticketOrGoodsType = (int)ShowQrCodeScene.Good;
                }
            }
            try
            {
                // A service failure here leaves PaymentWayModels holding its previous value,
                // because the handlers below only report.
                List<PaymentWayModel> list = Container.GetExportedValue<IDataService>().GetPaymentMethodGroup(ticketOrGoodsType);
                List<PaymentWayModel> temPaymentWayModels = new List<PaymentWayModel>();
                if (list != null)
                {
                    // Service order decides which variant survives: for a list of AlipayScan then
                    // Alipay, only AlipayScan's code and config id are kept, under the resource
                    // name for Alipay.
                    list.ForEach(delegate(PaymentWayModel x)
                    {
                        if (x.PaymentMethodCode == PaymentWayCode.Alipay.ToString() || x.PaymentMethodCode == PaymentWayCode.AlipayScan.ToString())
                        {
                            // Once either variant of this channel is in the result, later variants
                            // are skipped, so each channel appears at most once.
                            if (temPaymentWayModels.Exists((PaymentWayModel y) => y.PaymentMethodCode == PaymentWayCode.Alipay.ToString() || y.PaymentMethodCode == PaymentWayCode.AlipayScan.ToString()))
                            {
                                return;
                            }
                            temPaymentWayModels.Add(new PaymentWayModel
                            {
                                PaymentMethodCode = x.PaymentMethodCode,
                                PaymentMethodName = "支付宝".ToResourceString(),
                                PaymentConfigId = x.PaymentConfigId
                            });
                            return;
                        }
                        else if (x.PaymentMethodCode == PaymentWayCode.WechatPayMicro.ToString() || x.PaymentMethodCode == PaymentWayCode.WechatPayScan.ToString())
                        {
                            // Same merging rule for the WechatPayMicro and WechatPayScan pair.
                            if (temPaymentWayModels.Exists((PaymentWayModel y) => y.PaymentMethodCode == PaymentWayCode.WechatPayMicro.ToString() || y.PaymentMethodCode == PaymentWayCode.WechatPayScan.ToString()))
                            {
                                return;
                            }
                            temPaymentWayModels.Add(new PaymentWayModel
                            {
                                PaymentMethodCode = x.PaymentMethodCode,
                                PaymentMethodName = "微信".ToResourceString(),
                                PaymentConfigId = x.PaymentConfigId
                            });
                            return;
                        }
                        else if (x.PaymentMethodCode == PaymentWayCode.EpayMicro.ToString() || x.PaymentMethodCode == PaymentWayCode.EpayScan.ToString())
                        {
                            // Same merging rule for the EpayMicro and EpayScan pair.
                            if (temPaymentWayModels.Exists((PaymentWayModel y) => y.PaymentMethodCode == PaymentWayCode.EpayMicro.ToString() || y.PaymentMethodCode == PaymentWayCode.EpayScan.ToString()))
                            {
                                return;
                            }
                            temPaymentWayModels.Add(new PaymentWayModel
                            {
                                PaymentMethodCode = x.PaymentMethodCode,
                                PaymentMethodName = "易支付".ToResourceString(),
                                PaymentConfigId = x.PaymentConfigId
                            });
                            return;
                        }
                        else
                        {
                            // Any other method is copied one-for-one, with its own name, so
                            // duplicates from the service are kept.
                            temPaymentWayModels.Add(new PaymentWayModel
                            {
                                PaymentMethodCode = x.PaymentMethodCode,
                                PaymentMethodName = x.PaymentMethodName,
                                PaymentConfigId = x.PaymentConfigId,
                                CustomPays = ((x.CustomPays == null) ? null : (from c in x.CustomPays
                                                                               select new CustomPayModel
                                                                               {
                                                                                   CustomPayId = c.CustomPayId,
                                                                                   CustomPayName = c.CustomPayName
                                                                               }).ToList<CustomPayModel>())
                            });
                            return;
                        }
                    });
                }
                // In a mixed ticket-and-goods cart the CaptchaValidate method is dropped; if none
                // exists, FirstOrDefault gives null and Remove leaves the list unchanged.
                if (ticketOrGoodsType == (int)ShowQrCodeScene.TicketAndGood)
                {
                    // Only the first CaptchaValidate entry is removed, because other methods are
                    // not merged.
                    temPaymentWayModels.Remove(temPaymentWayModels.FirstOrDefault((PaymentWayModel x) => x.PaymentMethodCode == PaymentWayCode.CaptchaValidate.ToString()));
                }
                // The property gets the whole new list at once rather than being edited in place.
                this.PaymentWayModels = temPaymentWayModels;
            }
            catch (SolnoVo.Contract.CustomException.ApiException ex)
            {
                // API errors are shown to the user but not written to the system error log.
                LantatoDialog.ShowApiMessage(ex);
            }
            catch (Exception ex)
            {
                // Any other exception is both displayed and logged.
                LantatoDialog.ShowExceptionMessage(ex);
                Container.GetExportedValue<ILogService>().WriteSystemErrorLog(ex);
            }
        }
        #endregion

        #region 清空数据
        /// <summary>
        /// 清空数据
        /// </summary>
        public void ClearData()
        {
            this.OldPaymentWayList = null;
            this.Token = null;
            this.IsManualModify = false;
            ExcludePromoCodeList = null;
            this.PaymentWayModels = new List<PaymentWayModel>();
            // Sets the backing field directly instead of going through a property.
            this._selectedMarketingPromotionInfo = null;
            this.PayMode = 0;
            this.PromoCalculateModel = null;
            this.CardInfoModel = null;
            this.Password = null;
            // Invoke blocks until the delegate finishes on the UI thread, so the reset of the
            // member fields below happens only after the carts are cleared.
            DispatcherHelper.UIDispatcher.Invoke(new Action(delegate
            {
                this.PromoCouponInfoObservableModels = null;
                this.TicketShoppingCartModels = null;
                this.GoodShoppingCartModelList = null;
                this.DisplayGoodShoppingCartModelList = null;
                // Clear needs the collection instance created by the field initializer, because
                // nothing here sets it to null.
                this.PaymentWayObservableModels.Clear();
                // Called last in the block so it runs against the carts that were just set to
                // null.
                this.CountAllMoney();
            }), new object[0]);
            this.InputMobilePhone = string.Empty;
            // The backing field is reset as well as the bound InputMobilePhone value.
            this._memberMobile = string.Empty;
            this.MemberAccountModel = null;
            // Matches the field default, so the phone input is visible again as on a fresh screen.
            this.ShowInputMobilePhone = true;
        }
        #endregion
        #region 成员变量

        /// <summary>
        /// Created with the object so ClearData can always call Clear on it.
        /// </summary>
        private ObservableCollection<PaymentWayObservableModel> _paymentWayObservableModels = new ObservableCollection<PaymentWayObservableModel>();

        private bool _showInputMobilePhone = true;

        /// <summary>
        /// The resource lookup runs once, when the view model is constructed.
        /// </summary>
        private string _sendCaptchaButtonText = "发送验证码".ToResourceString();
        #endregion
    }
}
