/*
 * Exception that holds only a message, with no result code.
 */
namespace SolnoVo.Contract.CustomException
{
    using System;
    public class CardReaderException : Exception
    {
        public CardReaderException(string message) : base(message) { }
    }
}
