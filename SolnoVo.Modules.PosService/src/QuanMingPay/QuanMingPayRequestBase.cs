/*
 * Serialises a terminal request into the fixed 161-character frame that QuanMingPayPos.Execute
 * passes to the native driver. Subclasses supply the app type and transaction code and fill the
 * Internel hooks. ToRequest copies each value to its fixed offset, and unset optional fields stay
 * as NUL characters.
 */
using System;
using SolnoVo.Modules.PosService.Helpers;
using SolnoVo.Modules.PosService.QuanMingPay.Responses;

namespace SolnoVo.Modules.PosService.QuanMingPay
{
    public abstract class QuanMingPayRequestBase<TResponse> where TResponse : QuanMingPayResponse, new()
    {
        protected const string APP_TYPE_COMMON = "00";
        protected const string APP_TYPE_BANK_CARD = "01";
        protected const string APP_TYPE_POSTONG = "02";
        protected const string APP_TYPE_SCAN = "05";
        protected const string TRANS_CONSUME = "00";
        protected const string TRANS_REPEAL = "01";
        protected const string TRANS_SALES_RETURN = "02";
        protected const string TRANS_DETAIL = "04";
        protected const string TRANS_SCAN = "05";
        
        protected abstract string InternelAppType { get; }
        protected abstract string InternelTrans { get; }

        private char[] ConverDateTime(DateTime date)
        {
            return date.ToString("yyyyMMdd").ToCharArray();
        }

        protected virtual decimal InternelAmount { get; set; }
        protected virtual DateTime? InternelOiginalDate { get; set; }
        protected virtual string InternelOiginalReference { get; set; }
        protected virtual string InternelOiginalTrace { get; set; }

        /// <summary>
        /// Execute compares the response LRC with LRC only while this is true; subclasses may
        /// override it to skip the check.
        /// </summary>
        public virtual bool VerifyLRC {
            get
            {
                return true;
            }
        }
        public string LRC { get; set; }

        public string Memo { get; set; }
        public string OutId { get; set; }
       


      

        /// <summary>
        /// Layout by offset: 0-1 app type, 2-17 left empty, 18-19 transaction code, 20-31 amount,
        /// 32-39 original date as yyyyMMdd, 40-51 original reference, 52-57 original trace, 58-60
        /// LRC, 61-110 OutId, 111-160 Memo. The amount is always written, even when it is 0, while
        /// the other optional fields are copied only when set.
        /// </summary>
        public char[] ToRequest()
        {
            char[] request = new char[161];

            Array.Copy(InternelAppType.ToCharArray(), request, 2);
            Array.Copy(InternelTrans.ToCharArray(), 0, request, 18, 2);
            Array.Copy(TranAmountHelper.ConverAmont(InternelAmount), 0, request, 20, 12);
            if (InternelOiginalDate.HasValue) Array.Copy(ConverDateTime((DateTime)InternelOiginalDate), 0, request, 32, 8);
            if (InternelOiginalReference != null) Array.Copy(StringHelper.PadNString(InternelOiginalReference, 12), 0, request, 40, 12);
            if (InternelOiginalTrace != null) Array.Copy(StringHelper.PadNString(InternelOiginalTrace, 6), 0, request, 52, 6);
            if (LRC != null) Array.Copy(StringHelper.PadANSString(LRC, 3), 0, request, 58, 3);
            if (OutId != null) Array.Copy(StringHelper.PadANString(OutId, 50), 0, request, 61, 50);
            if (Memo != null) Array.Copy(StringHelper.PadANString(Memo, 50), 0, request, 111, 50);
            return request;
        }
    }
}
