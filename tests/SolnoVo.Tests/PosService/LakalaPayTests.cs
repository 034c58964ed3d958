/*
 * Checks the fixed-width request records that the Lakala POS classes build, and the revoke round
 * trip through a terminal attached by PosServiceTerminal. Each record has 16 leading spaces, a
 * 2-character transaction code at offset 16 and a 12-digit amount in fen at offset 18. The later
 * fields depend on the request type. Revoke replies are read for a 2-character status at offset 0
 * and a message at offset 2.
 */
using System;
using System.Linq;
using SolnoVo.Modules.PosService.LakalaPay;
using SolnoVo.Modules.PosService.LakalaPay.Requests;
using Xunit;

namespace SolnoVo.Tests.PosService
{
    [Collection("Global")]
    public class LakalaPayTests
    {
        [Fact]
        public void RequestRecords()
        {
            // 12.345 yuan is 1234.5 fen, which is written as 000000001235. The order id is padded
            // to 44 characters at offset 62.
            var qrCode = new string(new LakalaPayEPayConsumeRequest { Amount = 12.345m, OutId = "ORDER1" }.ToRequest());
            Assert.Equal(106, qrCode.Length);
            Assert.Equal(new string(' ', 16), qrCode.Substring(0, 16));
            Assert.Equal("40", qrCode.Substring(16, 2));
            Assert.Equal("000000001235", qrCode.Substring(18, 12));
            Assert.Equal("ORDER1".PadRight(44), qrCode.Substring(62, 44));

            // 0.005 yuan is half a fen, which is written as 1. So a half fen rounds up, and the
            // amount is never truncated to zero.
            var bankCard = new string(new LakalaPayBankCardConsumeRequest { Amount = 0.005m }.ToRequest());
            Assert.Equal("00", bankCard.Substring(16, 2));
            Assert.Equal("000000000001", bankCard.Substring(18, 12));

            var refund = new string(new LakalaSalesReturnRequest
            {
                AppType = "1",
                OiginalDate = new DateTime(2024, 3, 15, 14, 25, 30),
                OiginalReference = "12345678",
                ReturnAmount = 10m
            }.ToRequest());
            // A refund carries code 02, the original date as yyyyMMdd at offset 30, and the
            // original reference zero-padded to 12 digits at offset 38.
            Assert.Equal("02", refund.Substring(16, 2));
            Assert.Equal("000000001000", refund.Substring(18, 12));
            Assert.Equal("20240315", refund.Substring(30, 8));
            Assert.Equal("000012345678", refund.Substring(38, 12));
        }

        [Fact]
        public void Revoke_SendsTraceOrOrderNumberAndParsesReply()
        {
            // The POS logs through services taken from Global.Container, so the container has to
            // exist before the call.
            PosServiceTerminal.UseContainer();
            var pos = new LakalaPayPos();
            // A 191-byte reply with status "00" at offset 0 reads as success, and the text at
            // offset 2 becomes the message.
            var terminal = PosServiceTerminal.Attach(pos, request => PosServiceTerminal.Reply(191, 0, "00", 2, "撤销成功"));

            // App type "1" sends code 01 with a blank amount, and the trace zero-padded to 12
            // digits at offset 50.
            var result = pos.Revoke("00001234", "1");

            var record = terminal.Requests.Single();
            Assert.Equal("01", record.Substring(16, 2));
            Assert.Equal(new string(' ', 12), record.Substring(18, 12));
            Assert.Equal("000000001234", record.Substring(50, 12));
            Assert.True(result.IsSuccess);
            Assert.Equal("撤销成功", result.Message);

            terminal = PosServiceTerminal.Attach(pos, request => PosServiceTerminal.Reply(191, 0, "01", 2, "订单不存在"));
            // App type "9" sends code 41, leaves the trace field blank and passes the order number
            // as JSON through the extended entry point. Status "01" reads as failure.
            result = pos.Revoke("QR20240315001", "9");

            record = terminal.Requests.Single();
            Assert.Equal("41", record.Substring(16, 2));
            Assert.Equal(new string(' ', 12), record.Substring(50, 12));
            Assert.Equal("{\"order_no\":\"QR20240315001\"}", terminal.Externals.Single());
            Assert.False(result.IsSuccess);
            Assert.Equal("订单不存在", result.Message);
        }
    }
}
