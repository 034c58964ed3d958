/*
 * Tests for the data service that run it against a local gateway. Each test builds a fresh
 * composition container, writes a settings file carrying the gateway's address, logs in through
 * queued replies, calls one service method, then checks both the mapped result and the parameters
 * the gateway recorded. Recurring rules: money goes out in cents and comes back in yuan,
 * millisecond timestamps become local DateTime values, and each call is signed. Gateway failures
 * surface as ApiException.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition.Hosting;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using SolnoVo.Contract;
using SolnoVo.Contract.CustomException;
using SolnoVo.Contract.Interface.DataService;
using SolnoVo.Contract.Interface.Frame;
using SolnoVo.Contract.Models.Basic;
using SolnoVo.Contract.Models.Good;
using SolnoVo.Contract.Models.Member;
using SolnoVo.Contract.Models.More;
using SolnoVo.Contract.Models.Pay;
using SolnoVo.Contract.Models.Priter;
using SolnoVo.Contract.Models.Ticket;
using SolnoVo.Infrastructure.Helper;
using SolnoVo.Modules.DataService;
using SolnoVo.Modules.DataService.Helper;
using SolnoVo.Modules.DataService.Parameter;
using Newtonsoft.Json.Linq;
using Xunit;

namespace SolnoVo.Tests.DataService
{
    /// <summary>
    /// xUnit runs classes that share a collection name one after another, which matters here
    /// because the constructor replaces the static Global.Container and rewrites the settings file
    /// used by every test in the collection.
    /// </summary>
    [Collection("Global")]
    public class DataServiceTests : IDisposable
    {
        /// <summary>
        /// xUnit creates a new instance for each test, so every test gets its own gateway, and
        /// recorded Calls and queued replies never carry over between tests.
        /// </summary>
        private readonly DataServiceGateway _gateway = new DataServiceGateway();
        private readonly IDataService _service;

        /// <summary>
        /// The settings file is written and the cache cleared before the container is built and the
        /// module initialized, so the service starts from this test's gateway rather than anything
        /// left from an earlier test.
        /// </summary>
        public DataServiceTests()
        {
            // The program's settings file points the service at the test gateway.
            ConfigHelper.SaveToFile("SystemSettingConfig.xml", new SystemSettingModel { ServiceAddress = _gateway.Address, Enviorment = "1", CinemaLinkId = "C1" });
            CacheHelper.ClearLike("");
            // Both the data-service and the log-service assemblies go into the catalog so that
            // exports such as ILogService resolve alongside IDataService.
            Global.Container = new CompositionContainer(new AggregateCatalog(
                new AssemblyCatalog(typeof(DataServiceModule).Assembly),
                new AssemblyCatalog(typeof(SolnoVo.Modules.LogService.LogService).Assembly)));
            // Single() makes the constructor fail if the assembly exports no DataServiceModule or
            // more than one. Initialize is called here by hand before the service is resolved.
            Global.Container.GetExportedValues<IModule>().OfType<DataServiceModule>().Single().Initialize();
            _service = Global.Container.GetExportedValue<IDataService>();
        }

        /// <summary>
        /// Stops the gateway and deletes the settings file after each test.
        /// DeadGateway_IsAServiceError has already disposed the gateway, so for that test this is a
        /// second dispose.
        /// </summary>
        public void Dispose()
        {
            _gateway.Dispose();
            File.Delete("SystemSettingConfig.xml");
        }

        /// <summary>
        /// Converts epoch milliseconds the way the tests expect the service to. The epoch is first
        /// converted to local time and the milliseconds are added afterwards, so the offset applied
        /// is the one in effect at the epoch. For example, 1700000000000 adds 1,700,000,000 seconds
        /// to that local epoch.
        /// </summary>
        private static DateTime FromMilliseconds(long ms)
        {
            return TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1)).AddMilliseconds(ms);
        }

        /// <summary>
        /// Queues the three replies a login needs (login, shift check, workstation list) and logs
        /// in with this machine's MAC address.
        /// </summary>
        private UserModel Login()
        {
            var mac = ManagementHelper.GetMacAddress();
            _gateway.Data(ApiName.YKSE_SOLNOVO_ACL_LOGIN, "{\"account\":\"u1\",\"leaseCode\":\"L1\",\"deviceToken\":\"T1\",\"cinemaName\":\"Cinema\",\"userRights\":[]}");
            _gateway.Data(ApiName.YKSE_SOLNOVO_FINANCE_CHECKEMPHASEFFECTIVESHIFTINBUSINESSDAY, "{\"shiftNo\":\"S1\",\"beginTime\":\"1700000000000\"}");
            // The list holds two entries with this machine's MAC address, colons removed, one in
            // state N and one in state Y, plus an entry for another machine. The login test
            // expects W1, the matching entry in state Y.
            _gateway.Data(ApiName.YKSE_SOLNOVO_BASEDATA_GETWORKSTATIONLIST, "[{\"id\":\"W0\",\"posCode\":\"" + mac.Replace(":", "") + "\",\"state\":\"N\"},"
                + "{\"id\":\"W1\",\"posCode\":\"" + mac.Replace(":", "") + "\",\"state\":\"Y\"},{\"id\":\"W2\",\"posCode\":\"OTHER\",\"state\":\"Y\"}]");
            return _service.Login("u1", "pw", mac);
        }

        [Fact]
        public void Login_FillsUserTokenAndThisMachinesWorkstation()
        {
            var user = Login();

            Assert.Same(user, _service.GetUserModel());
            Assert.Equal("u1", user.Account);
            Assert.Equal("L1", user.LeaseCode);
            Assert.Equal("C1", user.CinemaLinkId);
            Assert.Equal("S1", user.ShiftNo);
            Assert.Equal(FromMilliseconds(1700000000000), user.BeginTime);
            Assert.Equal("T1", ApiParameter.Token);
            Assert.Equal("W1", _service.GetCurrentWorkstationModel().Id);
            var login = _gateway.Calls.First(x => x["method"] == ApiName.YKSE_SOLNOVO_ACL_LOGIN);
            // The password leaves as its MD5 hash. The device print is the raw MAC address, colons
            // included, whereas the workstation list compares against the form without colons.
            Assert.Equal(CryptographyHelper.MD5("pw"), login["password"]);
            Assert.Equal(ManagementHelper.GetMacAddress(), login["devicePrint"]);
        }

        [Fact]
        public void Calls_CarryTheRouterParametersAndTheSign()
        {
            Login();
            _service.GetCard("N1");

            var call = _gateway.Calls.Last();
            Assert.Equal(ApiName.YKSE_SOLNOVO_CARD_GETCARD, call["method"]);
            Assert.Equal("test", call["app_key"]);
            Assert.Equal("test", call["session"]);
            Assert.Equal("json", call["format"]);
            Assert.Equal("md5", call["sign_method"]);
            Assert.True(DateTime.TryParseExact(call["timestamp"], "yyyy-MM-dd HH:mm:ss", null, System.Globalization.DateTimeStyles.None, out _));
            Assert.Equal("T1", call["token"]);
            Assert.Equal("N1", call["cardNo"]);
            // secret + every other parameter sorted by name as name then value + secret, MD5, upper-case hex
            var text = "test" + string.Concat(call.Where(x => x.Key != "sign").OrderBy(x => x.Key, StringComparer.Ordinal).Select(x => x.Key + x.Value)) + "test";
            using (var md5 = MD5.Create())
            {
                Assert.Equal(string.Concat(md5.ComputeHash(Encoding.UTF8.GetBytes(text)).Select(b => b.ToString("X2"))), call["sign"]);
            }
        }

        [Fact]
        public void TicketLayouts_AreFetchedOnceAndAgainAfterClearMainCache()
        {
            Login();
            var api = ApiName.YKSE_SOLNOVO_BASEDATA_GETAVALIABLETICKETLAYOUT;
            _gateway.Data(api, "{\"elements\":[{\"ticketLayoutElement\":\"FilmName\",\"x\":10,\"y\":20,\"fontSize\":9,\"fontBold\":\"Y\",\"italic\":\"N\",\"ticketLayoutElementValue\":\"{0}\"}]}");

            var first = _service.GetAvaliableTicketLayout("N").Single();
            // Changing the returned element does not change what the next call hands back: the
            // second result still reads "{0}".
            first.ElementValue = "printed";
            var second = _service.GetAvaliableTicketLayout("N").Single();
            // A count of one proves the second result came from the cache and not from a second
            // request.
            Assert.Equal(1, _gateway.Count(api));
            Assert.Equal(TicketLayoutElement.FilmName, second.Element);
            Assert.Equal(20, second.Y);
            Assert.True(second.FontBold);
            Assert.False(second.Italic);
            Assert.Equal("{0}", second.ElementValue);

            _service.ClearMainCache();
            _service.GetAvaliableTicketLayout("N");
            Assert.Equal(2, _gateway.Count(api));
        }

        [Fact]
        public void PagedList_HandsBackItsPageInfo()
        {
            Login();
            _gateway.Page(ApiName.YKSE_SOLNOVO_ORDER_GETGOODSORDERINFOLIST, "[{\"orderId\":\"G1\",\"payAmount\":1250,\"orderStatus\":\"ORDER_SUCCESS\"}]",
                "{\"curPage\":2,\"itemsPerPage\":10,\"totalPage\":3,\"items\":25}");

            PageModel page;
            var orders = _service.GetGoodsOrderInfoList("", 0, 100, "W1", 2, 10, out page);

            Assert.Equal(12.5m, orders.Single().PayAmount);
            Assert.Equal(OrderStatus.ORDER_SUCCESS, orders.Single().Status);
            Assert.Equal(new long[] { 2, 10, 3, 25 }, new long[] { page.CurrentPage, page.PageSize, page.TotalPage, page.TotalCount });
            Assert.Equal("2", _gateway.Calls.Last()["pageNo"]);
        }

        [Fact]
        public void Schedules_JoinThroughFilmsAndPricesInYuan()
        {
            Login();
            _gateway.Data(ApiName.YKSE_SOLNOVO_SCHEDULE_GETSCHEDULES, "[{\"scheduleId\":\"P1\",\"startDateTime\":1700000000000,\"standardPrice\":4500,\"throughStatus\":\"Y\","
                + "\"film\":{\"shortName\":\"A\",\"filmCode\":\"F1\"},\"throughList\":[{\"scheduleId\":\"P2\",\"film\":{\"shortName\":\"B\",\"filmCode\":\"F2\"}}]}]");

            var schedule = _service.GetSchedules(new DateTime(2023, 11, 14)).Single();

            Assert.Equal("A+B", schedule.Film.ShortName);
            Assert.Equal("F1F2", schedule.Film.FilmCode);
            Assert.Equal(45m, schedule.StandardPrice);
            Assert.Equal(FromMilliseconds(1700000000000), schedule.ShowDateTime);
            Assert.Equal(schedule.ShowDateTime, schedule.SaleEndDateTime);
            Assert.True(schedule.ThroughStatus);
            Assert.Equal("P2", schedule.ThroughList.Single().ScheduleId);
            Assert.Equal("2023-11-14", _gateway.Calls.Last()["showDate"]);
        }

        [Fact]
        public void SoldSeats_MapToTheSeatStatusesTheSeatMapDraws()
        {
            Login();
            _gateway.Data(ApiName.YKSE_SOLNOVO_SEAT_GETSCHEDULESOLDSEATS, "[{\"seatCode\":\"1\",\"status\":\"L\"},{\"seatCode\":\"2\",\"status\":\"S\",\"createUser\":\"u1\"},"
                + "{\"seatCode\":\"3\",\"status\":\"S\",\"channelType\":\"POS\",\"createUser\":\"u2\"},{\"seatCode\":\"4\",\"status\":\"S\",\"channelType\":\"APP\",\"print\":true},"
                + "{\"seatCode\":\"5\",\"status\":\"S\",\"channelType\":\"APP\"},{\"seatCode\":\"6\",\"status\":\"B\"},{\"seatCode\":\"7\",\"status\":\"R\"}]");

            var seats = _service.GetSoldSeatStatusList("P1", "K1", false);

            Assert.Equal(new[] { SeatStatus.Lock, SeatStatus.Sold, SeatStatus.SoldOther, SeatStatus.SoldOtherChannel, SeatStatus.OrderOtherChannel, SeatStatus.Reserved, SeatStatus.Normal },
                seats.Select(x => x.SeatStatus).ToArray());
        }

        [Fact]
        public void SubmitOrder_WithADuplicateOuterIdLooksUpTheOrder()
        {
            Login();
            _gateway.Error(ApiName.YKSE_SOLNOVO_ORDER_SUBMITORDER, "40002", "duplicate");
            _gateway.Data(ApiName.YKSE_SOLNOVO_ORDER_GETORDERSTATUSINFO, "{\"orderId\":\"O1\",\"orderStatus\":\"ORDER_SUCCESS\",\"printCodes\":[\"PC\"]}");
            var tickets = new SubmitTicketsOrderModel
            {
                ScheduleList = new List<SubmitTicketsOrderModel.Schedule> { new SubmitTicketsOrderModel.Schedule { ScheduleId = "P1", TicketList = new List<SubmitTicketsOrderModel.Schedule.Seat>
                {
                    new SubmitTicketsOrderModel.Schedule.Seat { SeatCode = "1", TicketTypePrice = 35, AreaTypeFee = 5, ServiceFee = 2 }
                } } }
            };

            var result = _service.SubmitOrder("OUT1", tickets, null, new List<PaymentWayModel> { new PaymentWayModel { PaymentMethodCode = "Cash", PayAmount = 42 } }, null, "");

            Assert.Equal("O1", result.OrderId);
            Assert.Equal(OrderStatus.ORDER_SUCCESS, result.Status);
            var submit = _gateway.Calls.First(x => x["method"] == ApiName.YKSE_SOLNOVO_ORDER_SUBMITORDER);
            // The order price is the sum of the seat's parts in cents: (35 + 5 + 2) × 100 = 4200.
            Assert.Equal("4200", submit["orderPrice"]);
            Assert.Contains("\"seatCode\":\"1\"", submit["scheduleList"]);
            Assert.Equal("OUT1", _gateway.Calls.Last()["outId"]);

            // A price changed by hand in the second showing sends the order through the change-price call.
            _gateway.Data(ApiName.YKSE_SOLNOVO_ORDER_SUBMITTICKETORDERCHANGEPRICE, "{\"orderId\":\"O2\",\"orderStatus\":\"ORDER_SUCCESS\"}");
            // Adding a second showing with a manually changed seat price sends the order through
            // the change-price call. The payment of 72 is the earlier 42 plus the changed price of
            // 30.
            tickets.ScheduleList.Add(new SubmitTicketsOrderModel.Schedule { ScheduleId = "P2", TicketList = new List<SubmitTicketsOrderModel.Schedule.Seat>
            {
                new SubmitTicketsOrderModel.Schedule.Seat { SeatCode = "2", IsManualModify = true, ChangePrice = 30 }
            } });
            Assert.Equal("O2", _service.SubmitOrder("OUT2", tickets, null, new List<PaymentWayModel> { new PaymentWayModel { PaymentMethodCode = "Cash", PayAmount = 72 } }, null, "").OrderId);
        }

        [Fact]
        public void GoodsOrder_MapsItsGoodsPackagesAndPaymentsInYuan()
        {
            Login();
            _gateway.Data(ApiName.YKSE_SOLNOVO_ORDER_GETGOODSORDERINFO, "{\"orderId\":\"G1\",\"payAmount\":1800,\"paymentList\":[{\"paymentMethodCode\":\"Cash\",\"payAmount\":1800,\"payCode\":\"N1\"}],\"goodsList\":[{\"itemCode\":\"I1\",\"itemTypeCode\":\"P\","
                + "\"itemStatus\":\"ITEM_SUCCESS\",\"itemPrice\":1800,\"payAmount\":1800,\"itemCount\":1,\"pickupStatus\":1,"
                + "\"packageItems\":[{\"itemCode\":\"I2\",\"itemType\":\"S\",\"extraMoney\":100,\"itemCount\":2}]}]}");

            var order = _service.GetGoodsOrderInfo("PK1");

            Assert.Equal(OrderStatus.ORDER_SUCCESS, order.Status);
            Assert.Equal(SaleGoodMode.Sale, order.OrderType);
            Assert.Equal(18m, order.PaymentList.Single().PayAmount);
            Assert.Equal("N1", order.PaymentList.Single().PayCode);
            var good = order.GoodsList.Single();
            Assert.Equal(GoodsType.P, good.ItemType);
            Assert.Equal(GoodsStatus.ITEM_SUCCESS, good.GoodsStatus);
            Assert.Equal(18m, good.ItemPrice);
            Assert.Equal(1, good.PickupStatus);
            var package = good.Packages.Single();
            Assert.Equal(GoodsType.S, package.ItemType);
            Assert.Equal(1m, package.ExtraMoney);
            Assert.Equal(2, package.Count);
        }

        [Fact]
        public void PromoCalculate_ReadsGoodsPromotionsWithTextCouponCodesInYuan()
        {
            Login();
            _gateway.DataText(ApiName.YKSE_SOLNOVO_ORDER_PROMOCALCULATE, "{\"remainPrice\":800,\"itemPromotionList\":[{\"itemCode\":\"I1\",\"itemCount\":1,"
                + "\"goodsOriginalPrice\":1000,\"remainGoodsPrice\":800,\"merchandiseId\":\"M007\"}]}");

            var promo = _service.PromoCalculate(null, null, null, null, null);

            Assert.Equal(8m, promo.RemainPrice);
            Assert.Equal(8m, promo.ItemPromotionList.Single().RemainGoodsPrice);
        }

        [Fact]
        public void PasswordChange_IsWhatLogoutSendsAfterwards()
        {
            Login();

            _service.ModifySelfPassword("pw2", "pw");
            _service.Logout("MAC");

            Assert.Equal(CryptographyHelper.MD5("pw2"), _service.GetUserModel().PasswordMd5);
            var call = _gateway.Calls.Last();
            Assert.Equal(ApiName.YKSE_SOLNOVO_ACL_LOGOUT, call["method"]);
            Assert.Equal(CryptographyHelper.MD5("pw2"), call["password"]);
        }

        [Fact]
        public void SavingTheSettings_KeepsLaterCallsOnTheConfiguredGateway()
        {
            _service.SetSettingModel(new SystemSettingModel { ServiceAddress = _gateway.Address, Enviorment = "1", AppKey = "K1", CinemaLinkId = "C1" });

            // Checked before any call, so a lost address sends nothing to the environment's host.
            Assert.Equal(_gateway.Address, ApiParameter.ServiceAddress);
            Assert.Equal("u1", Login().Account);
        }

        [Fact]
        public void MemberCard_MapsAmountsInYuanAndItsType()
        {
            Login();
            _gateway.Data(ApiName.YKSE_SOLNOVO_CARD_GETCARD, "{\"cardNo\":\"N1\",\"amount\":10050,\"cardType\":\"GIFT\",\"cardStatus\":\"ENABLED\",\"cardCost\":2000}");

            var card = _service.GetCard("N1");

            Assert.Equal(100.5m, card.Balance);
            Assert.Equal(20m, card.CardCost);
            Assert.Equal(CardTypeEnum.GIFT, card.CardType);
            Assert.Equal(CardStatusEnum.ENABLED, card.CardStatus);
            Assert.Empty(card.CanOperTypeList);

            // A card opened by QR payment: the confirmed sale carries the card amount in cents.
            _gateway.Data(ApiName.YKSE_SOLNOVO_CARD_CONFIRMSALEORDER, "{\"cardNo\":\"N2\",\"cardAmount\":30025}");
            Assert.Equal(300.25m, _service.ConfirmSaleOrder("O1").CardAmount);
        }

        [Fact]
        public void ShiftMoney_ReadsTheTextEnvelopeNewestFirst()
        {
            Login();
            _gateway.DataText(ApiName.YKSE_SOLNOVO_FINANCE_GETPULLMONEYLIST, "[{\"pullAmount\":5000,\"pullEmpName\":\"A\",\"pullTime\":1700000000000},"
                + "{\"pullAmount\":2550,\"pullEmpName\":\"B\",\"pullTime\":1700000600000}]");
            _gateway.DataText(ApiName.YKSE_SOLNOVO_FINANCE_GETPOSMONEYTOTAL, "{\"pullAmount\":7550}");

            var pulls = _service.GetPosMoneyList();

            Assert.Equal(new[] { "B", "A" }, pulls.Select(x => x.PullEmpName));
            Assert.Equal(new[] { 25.5m, 50m }, pulls.Select(x => x.PullAmount));
            Assert.Equal(new[] { 1, 2 }, pulls.Select(x => x.SequenceNumber));
            Assert.Equal(75.5m, _service.GetPosMoneyTotal());
        }

        [Fact]
        public void GatewayAndEnvelopeFailures_BecomeApiExceptions()
        {
            Login();
            _gateway.Error(ApiName.YKSE_SOLNOVO_CARD_GETCARD, "41", "card missing");
            var error = Assert.Throws<ApiException>(() => _service.GetCard("N1"));
            // The gateway's error code 41 comes back prefixed as ApiResultCode_41, and
            // IsServiceError stays false because the gateway did answer.
            Assert.Equal("ApiResultCode_41", error.ResultCode);
            Assert.Equal("r2", error.RequestId);
            Assert.Equal("card missing", error.Message);
            Assert.Equal(ApiName.YKSE_SOLNOVO_CARD_GETCARD, error.ApiName);
            Assert.False(error.IsServiceError);

            _gateway.Reply(ApiName.YKSE_SOLNOVO_CARD_GETCARD, "{\"resultCode\":\"3001\",\"resultMsg\":\"frozen\",\"success\":false,\"request_id\":\"r3\"}");
            // The log path follows Logs/ApiErrorLog under the base directory, a yyyyMM folder and
            // a yyyyMMdd.txt file for the current day.
            var log = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Logs", "ApiErrorLog", DateTime.Now.ToString("yyyyMM"), DateTime.Now.ToString("yyyyMMdd") + ".txt");
            // The length is read before the second failure, so the check below searches only what
            // that failure appended.
            var logged = File.ReadAllText(log).Length;
            error = Assert.Throws<ApiException>(() => _service.GetCard("N1"));
            Assert.Equal("ApiResultCode_3001", error.ResultCode);
            Assert.Equal("frozen", error.Message);
            Assert.Contains(",r3,", File.ReadAllText(log).Substring(logged));
        }

        [Fact]
        public void DeadGateway_IsAServiceError()
        {
            Login();
            _gateway.Dispose();

            var error = Assert.Throws<ApiException>(() => _service.GetCard("N1"));

            Assert.True(error.IsServiceError);
            Assert.Equal(ApiName.YKSE_SOLNOVO_CARD_GETCARD, error.ApiName);
        }

        [Fact]
        public void SeatLockAndRelease_SendTheSeatsAndHandBackTheServersLock()
        {
            Login();
            _gateway.Data(ApiName.YKSE_SOLNOVO_SEAT_LOCKSEATS, "{\"lockOrderId\":\"LK1\",\"outLockId\":\"OL1\",\"seats\":[{\"seatCode\":\"2\"}]}");

            var locked = _service.LockSeats(null, "OL1", "P1", true, "K1", new List<string> { "1", "2" });

            Assert.Equal(new[] { "2" }, locked.Seats);
            Assert.Equal(new[] { "LK1", "OL1" }, new[] { locked.LockOrderId, locked.OutLockId });
            var call = _gateway.Calls.Last();
            Assert.Equal(new[] { "Y", "[\"1\",\"2\"]", "K1", "u1" }, new[] { call["throughFlag"], call["seatCodes"], call["scheduleKey"], call["operatorUserId"] });
            Assert.False(call.ContainsKey("lockOrderId"));

            _service.ReleaseSeats(locked.LockOrderId, locked.OutLockId, "P1", false, "K1", locked.Seats);
            call = _gateway.Calls.Last();
            Assert.Equal(ApiName.YKSE_SOLNOVO_SEAT_RELEASESEATS, call["method"]);
            Assert.Equal(new[] { "LK1", "OL1", "N", "[\"2\"]" }, new[] { call["lockOrderId"], call["outLockId"], call["throughFlag"], call["seatCodes"] });
        }

        [Fact]
        public void VerifyTicket_ReadsTheStatusAndTheFirstTicketInYuan()
        {
            Login();
            var api = ApiName.YKSE_SOLNOVO_TICKET_VERIFYTICKET;
            _gateway.Data(api, "{\"verifyStatusCode\":\"SHOWED\",\"orderInfo\":{\"startDateTime\":1700000000000,\"duration\":90,\"ticketInfos\":[{\"seatCode\":\"1\",\"price\":4500,"
                + "\"serviceFee\":200,\"channelFee\":100,\"paymentList\":[{\"paymentMethodCode\":\"Cash\",\"payAmount\":4700}]},{\"seatCode\":\"2\"}]}}");

            var ticket = _service.VerifyTicket("T1", "I1");

            Assert.Equal(VerifyStatus.SHOWED, ticket.VerifyStatus);
            Assert.Equal("1", ticket.SeatCode);
            Assert.Equal(new[] { 45m, 2m, 1m }, new[] { ticket.Price, ticket.ServiceFee, ticket.ChannelFee });
            Assert.Equal(FromMilliseconds(1700000000000).AddMinutes(90), ticket.EndShowTime);
            Assert.Equal(47m, ticket.PaymentList.Single().PayAmount);
            Assert.Empty(ticket.RefundPaymentList);
            Assert.Equal(new[] { "T1", "I1" }, new[] { _gateway.Calls.Last()["ticketNo"], _gateway.Calls.Last()["infoCode"] });

            // A reply with no status reads as an invalid device, with no order.
            _gateway.Data(api, "{}");
            ticket = _service.VerifyTicket("T1", "I1");
            Assert.Equal(VerifyStatus.INVALID_DEVICE, ticket.VerifyStatus);
            Assert.Null(ticket.PaymentList);
        }

        [Fact]
        public void CardRecharge_SendsCentsAndReadsTheOrderToPay()
        {
            Login();
            _gateway.Data(ApiName.YKSE_SOLNOVO_ORDER_SUBMITCARDRECHARGEORDER, "{\"orderId\":\"R1\",\"cardAmount\":15050,\"orderStatus\":\"ORDER_SUCCESS\",\"payCode\":\"PC1\"}");
            var order = new CardRechargeOrderModel { CardNo = "N1", OrderAmount = 100.5m, PayAmount = 90.25m, CardAmount = 110m, ActivityCodes = new List<string> { "A1" } };

            var result = _service.SubmitCardRechargeOrder("OUT1", order, new[] { new PaymentWayModel { PaymentMethodCode = "Cash", PayAmount = 90.25m } });

            Assert.Equal(new[] { "R1", "PC1" }, new[] { result.OrderId, result.PayCode });
            Assert.Equal(150.5m, result.CardAmount);
            Assert.Equal(OrderStatus.ORDER_SUCCESS, result.OrderStatus);
            var call = _gateway.Calls.Last();
            Assert.Equal(new[] { "OUT1", "10050", "9025", "11000", "[\"A1\"]" }, new[] { call["outOrderId"], call["orderAmount"], call["payAmount"], call["cardAmount"], call["activityCodeList"] });
            Assert.Equal(9025m, (decimal)JArray.Parse(call["paymentList"]).Single()["payAmount"]);
        }

        [Fact]
        public void TicketRefund_SendsCentsAndRefreshesThatDaysSchedules()
        {
            Login();
            var show = new DateTime(2023, 11, 14, 19, 30, 0);
            _gateway.Data(ApiName.YKSE_SOLNOVO_SCHEDULE_GETSCHEDULES, "[]");
            _gateway.Data(ApiName.YKSE_SOLNOVO_ORDER_REFUNDORDER, "{\"needApply\":true}");
            _service.GetSchedules(show.Date);

            var needApply = _service.RefundOrder(show, "P1", false, "OUT1", "O1", 45.5m, true,
                new List<PaymentWayModel> { new PaymentWayModel { PaymentMethodCode = "Cash", PayAmount = 45.5m } }, "R1", new List<string> { "T1" });

            Assert.True(needApply);
            var call = _gateway.Calls.Last();
            // The amount is parsed with the invariant culture and compared as a number, so only
            // its value in cents, 45.5 to 4550, is checked.
            Assert.Equal(4550m, decimal.Parse(call["amount"], CultureInfo.InvariantCulture));
            Assert.Equal(4550m, (decimal)JArray.Parse(call["paymentList"]).Single()["payAmount"]);
            Assert.Equal("[\"T1\"]", call["ticketNoList"]);
            _service.GetSchedules(show.Date);
            Assert.Equal(2, _gateway.Count(ApiName.YKSE_SOLNOVO_SCHEDULE_GETSCHEDULES));
        }

        [Fact]
        public void GoodsRefund_SendsTheAmountAndEachLineInCents()
        {
            Login();

            _service.RefundGoods("OUT1", "G1", 30.5m, true, new List<PaymentWayModel>
            {
                new PaymentWayModel { PaymentMethodCode = "Cash", PayAmount = 20m }, new PaymentWayModel { PaymentMethodCode = "WeChat", PayAmount = 10.5m }
            });

            var call = _gateway.Calls.Last();
            Assert.Equal(ApiName.YKSE_SOLNOVO_ORDER_REFUNDGOODS, call["method"]);
            Assert.Equal("3050", call["amount"]);
            Assert.Equal(new[] { 2000m, 1050m }, JArray.Parse(call["paymentList"]).Select(x => (decimal)x["payAmount"]));
        }

        [Fact]
        public void PullMoney_SendsCentsAndTheHashedPassword()
        {
            Login();
            _gateway.DataText(ApiName.YKSE_SOLNOVO_FINANCE_POSADDPULLMONEY, "");

            _service.PosAddPullMoney("PN1", "boss", "pw", "MAC", 100.5m, 50.25m);

            var call = _gateway.Calls.Last();
            Assert.Equal(10050m, decimal.Parse(call["totalMoney"], CultureInfo.InvariantCulture));
            Assert.Equal(5025m, decimal.Parse(call["pullMoney"], CultureInfo.InvariantCulture));
            Assert.Equal(CryptographyHelper.MD5("pw"), call["pullPassword"]);
            Assert.Equal(new[] { "boss", "u1" }, new[] { call["pullAccount"], call["loginId"] });
        }
    }
}
