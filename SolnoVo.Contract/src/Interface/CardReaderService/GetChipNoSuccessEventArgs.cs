/*
 * Event data that carries one chip number string, set in the constructor and settable later.
 */
namespace SolnoVo.Contract.Interface.CardReaderService
{
    using System;
    public class GetChipNoSuccessEventArgs : EventArgs
    {
        public GetChipNoSuccessEventArgs(string chipNo)
        {
            ChipNo = chipNo;
        }
        public string ChipNo { get; set; }
    }
}
