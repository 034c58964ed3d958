/*
 * Checks the QuanMing POS: the request records it sends, how it reads the terminal's fixed-width
 * replies, and how it follows up a payment whose result is unclear. A record starts with a
 * 2-character card type, then at offset 18 a transaction code, then a 12-digit fen amount, with
 * further fields at fixed offsets. A reply has a status at offset 0, a message at 48, and trace,
 * time and reference fields that make up the result's UUID. Each test attaches a terminal whose
 * reply is built from the request it receives.
 */
using System;
using System.Linq;
using SolnoVo.Modules.PosService.QuanMingPay;
using SolnoVo.Modules.PosService.QuanMingPay.Requests;
using Xunit;

namespace SolnoVo.Tests.PosService
{
    [Collection("Global")]
    public class QuanMingPayTests
    {
        // A success reply that echoes the request's LRC (record 58-60) at 149, as the terminal does.
        static byte[] Success(string request, string message)
        {
            // Fields by offset: status 0, trace 30, message 48, then values at 88 and 103, a
            // second trace at 111, month-day-time at 117 and the reference at 127. The request's
            // characters 58 to 60 are copied to 149.
            return PosServiceTerminal.Reply(300, 0, "00", 30, "000123", 48, message, 88, "898440154110001",
                103, "10000001", 111, "000001", 117, "0315142530", 127, "000012345678", 149, request.Substring(58, 3));
        }

        [Fact]
        public void BankCardPay_SendsCardRecordAndBuildsUuidFromReply()
        {
            PosServiceTerminal.UseContainer();
            // An empty driver path; the attached terminal takes the place of the driver's entry
            // points.
            var pos = new QuanMingPayPos("");
            var terminal = PosServiceTerminal.Attach(pos, request => Success(request, "交易成功"));

            var result = pos.BankCardPay("ORDER1", 35.5m);

            var record = terminal.Requests.Single();
            // A 161-character record with card type 01, code 00, the amount 35.5 yuan written as
            // 3550 fen, and the order id at offset 61 padded to 50 characters.
            Assert.Equal(161, record.Length);
            Assert.Equal("01", record.Substring(0, 2));
            Assert.Equal("00", record.Substring(18, 2));
            Assert.Equal("000000003550", record.Substring(20, 12));
            Assert.Equal("ORDER1", record.Substring(61, 50).TrimEnd());
            Assert.True(result.IsSuccess);
            // The message is the status and the reply text joined by a colon.
            Assert.Equal("00:交易成功", result.Message);
            // The reply's time has no year, so the current year is put in front. Then come the
            // reference and the fields at offsets 88 and 103, joined by dashes.
            Assert.Equal(DateTime.Now.Year + "0315142530-000012345678-898440154110001-10000001", result.UUID);
            Assert.Equal("000123", result.Trace);
        }

        [Fact]
        public void BankCardPay_UnclearResultIsQueriedAndCancelIsNot()
        {
            PosServiceTerminal.UseContainer();
            var pos = new QuanMingPayPos("");
            // Status "98" on the payment makes the POS send a query (code 04) for the same order,
            // and the query's success becomes the payment's result.
            var terminal = PosServiceTerminal.Attach(pos, request =>
                request.Substring(18, 2) == "04" ? Success(request, "") : PosServiceTerminal.Reply(300, 0, "98"));

            var result = pos.BankCardPay("ORDER2", 1m);

            Assert.Equal(2, terminal.Requests.Count);
            Assert.Equal("04", terminal.Requests[1].Substring(18, 2));
            Assert.Equal("ORDER2", terminal.Requests[1].Substring(61, 50).TrimEnd());
            Assert.True(result.IsSuccess);
            Assert.Equal("00:交易成功", result.Message);

            // Status "FK" is a plain failure: no query follows and only one request is sent.
            terminal = PosServiceTerminal.Attach(pos, request => PosServiceTerminal.Reply(300, 0, "FK", 48, "用户取消"));
            result = pos.BankCardPay("ORDER3", 1m);

            Assert.Single(terminal.Requests);
            Assert.False(result.IsSuccess);
            Assert.Equal("FK:用户取消", result.Message);
        }

        [Fact]
        public void Revoke_SendsOriginalTrace()
        {
            PosServiceTerminal.UseContainer();
            var pos = new QuanMingPayPos("");
            var terminal = PosServiceTerminal.Attach(pos, request => Success(request, "撤销成功"));

            // Revoke sends card type 00 and code 01, with the trace "123" zero-padded to six
            // digits at offset 52.
            var result = pos.Revoke("123");

            var record = terminal.Requests.Single();
            Assert.Equal("00", record.Substring(0, 2));
            Assert.Equal("01", record.Substring(18, 2));
            Assert.Equal("000123", record.Substring(52, 6));
            Assert.True(result.IsSuccess);
            Assert.Equal("撤销成功", result.Message);
        }

        [Fact]
        public void QrCodeAndRefundRecords()
        {
            // A QR payment uses card type 02 but the same code 00 as a card payment, and 12.345
            // yuan again rounds to 1235 fen.
            var qrCode = new string(new QuanMingPayEPayConsumeRequest { Amount = 12.345m, OutId = "ORDER4" }.ToRequest());
            Assert.Equal("02", qrCode.Substring(0, 2));
            Assert.Equal("00", qrCode.Substring(18, 2));
            Assert.Equal("000000001235", qrCode.Substring(20, 12));

            // Refund reads the original date and reference from the payment's UUID parts 0 and 1.
            var refund = new string(new QuanMingPaySalesReturnRequest
            {
                OiginalDate = new DateTime(2024, 3, 15, 14, 25, 30),
                OiginalReference = "12345678",
                ReturnAmount = 10m,
                OutId = "ORDER4"
            }.ToRequest());
            // The refund uses card type 00 and code 02, with the date as yyyyMMdd at offset 32 and
            // the reference padded to 12 digits at offset 40.
            Assert.Equal("00", refund.Substring(0, 2));
            Assert.Equal("02", refund.Substring(18, 2));
            Assert.Equal("000000001000", refund.Substring(20, 12));
            Assert.Equal("20240315", refund.Substring(32, 8));
            Assert.Equal("000012345678", refund.Substring(40, 12));
        }

        [Fact]
        public void RefusedReply_GivesStatusTextAndSwallowsParseErrorsOnlyForFailures()
        {
            var response = new QuanMingPayResponse();
            // Status 51 with an unreadable value at offset 36: the parse error is ignored because
            // the reply is a failure, and the message comes from the status table.
            response.FillResponseData(PosServiceTerminal.Reply(300, 0, "51", 36, "BADAMOUNT"));

            Assert.False(response.IsSuccess);
            Assert.Equal("51:可用余额不足", response.ToString());

            // The same unreadable field under status "00" raises a FormatException out of
            // FillResponseData.
            Assert.ThrowsAny<FormatException>(() => new QuanMingPayResponse().FillResponseData(PosServiceTerminal.Reply(300, 0, "00", 36, "BADAMOUNT")));
        }
    }
}
