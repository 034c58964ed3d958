/*
 * Wraps a member card record for display by copying its values from a given card into a new
 * instance of the same base model, then adds a settable command for the selected action. The copy
 * is made once, in the constructor.
 */
using SolnoVo.Contract.Models.Member;

namespace SolnoVo.Modules.Member.Model
{
    /// <summary>
    /// 会员卡信息显示模型
    /// </summary>
    public class CardInfoDispayModel : SolnoVo.Contract.Models.Member.CardInfoModel
    {
        #region Constructs
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="cardInfo">会员卡信息</param>
        public CardInfoDispayModel(SolnoVo.Contract.Models.Member.CardInfoModel cardInfo)
        {
            // Values are copied one property at a time from the passed card, so a null cardInfo
            // fails on this first read. Only the properties assigned here are carried over; any
            // other base property keeps its default.
            this.Balance = cardInfo.Balance;
            this.Birthday = cardInfo.Birthday;
            this.CardCost = cardInfo.CardCost;
            this.CardNo = cardInfo.CardNo;
            this.CardPolicy = cardInfo.CardPolicy;
            this.CardType = cardInfo.CardType;
            this.CardTypeName = cardInfo.CardTypeName;
            this.ExpireDate = cardInfo.ExpireDate;
            this.IDNo = cardInfo.IDNo;
            this.MemberPoints = cardInfo.MemberPoints;
            this.MinRecharge = cardInfo.MinRecharge;
            this.Mobile = cardInfo.Mobile;
            this.Name = cardInfo.Name;

            this.CanOperTypeList = cardInfo.CanOperTypeList;
            this.CardStatus = cardInfo.CardStatus;
            this.CardStatusName = cardInfo.CardStatusName;
        }

        #endregion

        #region Properities
        /// <summary>
        /// Stays null until a caller assigns a command, so anything bound to SelectedCommand gets
        /// no command until then.
        /// </summary>
        private System.Windows.Input.ICommand  _selectedCommand;
        /// <summary>
        /// 选择命令
        /// </summary>
        public System.Windows.Input.ICommand SelectedCommand
        {
            get { return this._selectedCommand; }
            set { this._selectedCommand = value; }
        }
        #endregion

    }
}
