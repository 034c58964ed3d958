/*
 * Recharge order request: order and paid amounts, card number, amount credited to the card, remark
 * and activity codes.
 */
using System;
using System.Collections.Generic;


namespace SolnoVo.Contract.Models.Member
{
    public class CardRechargeOrderModel
    {
        public Decimal OrderAmount { get; set; }
        public Decimal PayAmount { get; set; }
        public string CardNo { get; set; }
        public Decimal CardAmount { get; set; }
        public string Remark { get; set; }
        public List<string> ActivityCodes { get; set; }
    }
}
