/*
 * Stores per-user terminal preferences: display and logging switches, ticket and goods printer
 * setup, card reader, cash box, camera and recharge hot-key lists. The constructor creates all
 * four nested device objects, so callers can set their fields without null checks. It also
 * switches on maximizing, goods printing, member printing and WinForm mode, and every other flag
 * starts false. PrinterModel, CardReaderModel and CashBoxModel each preset their own defaults in
 * their constructors.
 */
using System.Collections.Generic;
using SolnoVo.Contract.Models.Frame;

namespace SolnoVo.Contract.Models.More
{
    public class UserSettingModel
    {
        public string Lanauage { get; set; }

        public string LoginUserName { get; set; }

        public bool IsShowHoverKeyboard { get; set; }

        public bool IsAutoOpenDoubleScreen { get; set; }

        public bool IsAutoMaximized { get; set; }

        public bool IsShowSeatDirectButton { get; set; }

        public bool IsWriteBuriedPointLog { get; set; }

        public bool IsWriteDebugLog { get; set; }

        public PrinterModel TicketPrinter { get; set; }

        public PrinterModel GoodPrinter { get; set; }

        public bool IsTicketLandscape { get; set; }

        public bool IsRolate180 { get; set; }

        public string GoodLayoutName { get; set; }

        public bool IsShareTicketPrinter { get; set; }

        public bool IsWinFormMode { get; set; }

        public bool IsPrintGood { get; set; }

        public bool IsPrintMember { get; set; }

        public bool IsMemberShareTicketPrinter { get; set; }

        public CardReaderModel CardReader { get; set; }

        public CashBoxModel CashBox { get; set; }

        public string Camera { get; set; }

        /// <summary>
        /// Unlike the device objects, both hot-key lists are left null by the constructor, so
        /// readers must handle a missing list.
        /// </summary>
        public List<KeyValueModel> RechargeAmountHotKey1 { get; set; }

        public List<KeyValueModel> RechargeAmountHotKey2 { get; set; }

        public string QuanMingPayPosDriver { get; set; }

        public string AuthiruzatuionType { get; set; }

        public int Angle { get; set; }

        public int ThirdPayType { get; set; }
        

        public UserSettingModel()
        {
            // TicketPrinter and GoodPrinter get separate PrinterModel instances, so editing one
            // leaves the other untouched even though both start alike.
            TicketPrinter = new PrinterModel();
            CardReader = new CardReaderModel();
            GoodPrinter = new PrinterModel();
            CashBox = new CashBoxModel();
            IsAutoMaximized = true;
            IsPrintGood = true;
            IsPrintMember = true;
            IsWinFormMode = true;
            // The default layout name is the text "58", not a number, so any comparison must use
            // the same string form.
            GoodLayoutName = "58";
        }

        public class PrinterModel
        {
            /// <summary>
            /// Every new printer starts with the same preset name, type Order, LPT port 1, speed 5
            /// and 115200 baud.
            /// </summary>
            public PrinterModel()
            {
                Name = "EPSON TM-T88 RECEIPT";
                Type = "Order";
                PortType = "LPT";
                Port = 1;
                Speed = 5;
                BaudRate = 115200;
            }

            public string Name { get; set; }

            public string Type { get; set; }

            public string PortType { get; set; }

            public int Port { get; set; }

            public int Speed { get; set; }

            public int BaudRate { get; set; }
        }

        public class CardReaderModel
        {
            /// <summary>
            /// A new reader starts at type 0, port 1, 9600 baud and RwMode 0.
            /// </summary>
            public CardReaderModel()
            {
                Type = 0;
                Port = 1;
                BaudRate = 9600;
                RwMode = 0;
            }

            public int Type { get; set; }

            public int Port { get; set; }

            public int BaudRate { get; set; }

            public int RwMode { get; set; }
        }

        public class CashBoxModel
        {
            public CashBoxModel()
            {
                // A new cash box setting starts as NoUseCashBox.
                Key = CashBoxType.NoUseCashBox;
            }

            public CashBoxType Key { get; set; }
        }

        /// <summary>
        /// Holds five nullable amounts, so any slot may be empty. The hot-key lists above use
        /// KeyValueModel, not this type.
        /// </summary>
        public class RechargeAmountHotKey
        {
            public decimal? Key1 { get; set; }

            public decimal? Key2 { get; set; }

            public decimal? Key3 { get; set; }

            public decimal? Key4 { get; set; }

            public decimal? Key5 { get; set; }
        }
    }
}
