/*
 * Provides the application's card reader and the lookup lists used to choose one. The lists of
 * reader types, read/write modes and baud rates are built once in the constructor. GetCardReader
 * reads the saved user settings, returns the cached reader unless re-initialization is requested,
 * and otherwise closes the old reader and builds a new one for the configured type. The class is
 * exported as Shared, so one instance, and with it one cached reader, serves every importer. Only
 * the IC-type readers are cached; ID and RFID readers are created again on each call that reaches
 * the switch.
 */
using SolnoVo.Contract.Interface.CardReaderService;
using SolnoVo.Contract.Interface.DataService;
using SolnoVo.Contract.Interface.LogService;
using SolnoVo.Contract.Models.Frame;
using SolnoVo.Contract.Models.More;
using SolnoVo.Infrastructure.Helper;
using System.Collections.Generic;
using System.ComponentModel.Composition;

using static SolnoVo.Contract.Global;

namespace SolnoVo.Modules.CardReaderService
{
    /// <summary>
    /// With the Shared creation policy the container hands out a single instance, so
    /// _cardReaderCache is common to all callers.
    /// </summary>
    [PartCreationPolicy(CreationPolicy.Shared)]
    [Export(typeof(ICardReaderService))]
    public class CardReaderService : ICardReaderService
    {
        /// <summary>
        /// Pairs of reader type code and localized name; every code here has a matching case in
        /// GetCardReader.
        /// </summary>
        private List<KeyValueModel<int, string>> _supportedReaders;

        /// <summary>
        /// Read/write mode codes 0 to 4 with labels, exposed through RwModeSource.
        /// </summary>
        private List<KeyValueModel<int, string>> _rwModeSource;

        /// <summary>
        /// Baud rate choices exposed through BaudRateSource, kept in insertion order rather than
        /// sorted.
        /// </summary>
        private List<int> _baudRateSource;

        /// <summary>
        /// Last IC reader built by GetCardReader; it stays null while the configured type is ID,
        /// RFID or unrecognized, because those paths never store into it.
        /// </summary>
        private ICCardReader _cardReaderCache = null;

        /// <summary>
        /// 构造函数。
        /// </summary>
        public CardReaderService()
        {
            // This class never changes the lists after building them here, so the getters always
            // return these same instances.
            this._supportedReaders = new List<KeyValueModel<int, string>>();
            this._supportedReaders.Add(new KeyValueModel<int, string>((int)ReaderTypeValue.德生, ResourceHelper.ToResourceString("德生读卡器")));
            this._supportedReaders.Add(new KeyValueModel<int, string>((int)ReaderTypeValue.KRF9800, ResourceHelper.ToResourceString("KRF9800读卡器")));
            this._supportedReaders.Add(new KeyValueModel<int, string>((int)ReaderTypeValue.创自三合一读卡器, ResourceHelper.ToResourceString("创自三合一读卡器")));
            this._supportedReaders.Add(new KeyValueModel<int, string>((int)ReaderTypeValue.明华, ResourceHelper.ToResourceString("明华读卡器")));
            this._supportedReaders.Add(new KeyValueModel<int, string>((int)ReaderTypeValue.D8读卡器, ResourceHelper.ToResourceString("D8读卡器")));
            this._supportedReaders.Add(new KeyValueModel<int, string>((int)ReaderTypeValue.星乔读卡器, ResourceHelper.ToResourceString("星乔读卡器")));
            this._supportedReaders.Add(new KeyValueModel<int, string>((int)ReaderTypeValue.龙杰读卡器, ResourceHelper.ToResourceString("龙杰读卡器")));
            this._supportedReaders.Add(new KeyValueModel<int, string>((int)ReaderTypeValue.精伦iDR210, ResourceHelper.ToResourceString("精伦iDR210读卡器")));
            this._supportedReaders.Add(new KeyValueModel<int, string>((int)ReaderTypeValue.创自CRT603, ResourceHelper.ToResourceString("创自CRT603读卡器")));
            this._supportedReaders.Add(new KeyValueModel<int, string>((int)ReaderTypeValue.ID读卡器, ResourceHelper.ToResourceString("ID读卡器")));
            this._supportedReaders.Add(new KeyValueModel<int, string>((int)ReaderTypeValue.RFID读卡器, ResourceHelper.ToResourceString("RFID读卡器")));

            // The keys are plain integers 0 to 4 rather than enum values; each label is resolved
            // through ResourceHelper.ToResourceString.
            this._rwModeSource = new List<KeyValueModel<int, string>>();
            this._rwModeSource.Add(new KeyValueModel<int, string>(0, ResourceHelper.ToResourceString("普通")));
            this._rwModeSource.Add(new KeyValueModel<int, string>(1, ResourceHelper.ToResourceString("UME影院")));
            this._rwModeSource.Add(new KeyValueModel<int, string>(2, ResourceHelper.ToResourceString("海岸城")));
            this._rwModeSource.Add(new KeyValueModel<int, string>(3, ResourceHelper.ToResourceString("鼎新")));
            this._rwModeSource.Add(new KeyValueModel<int, string>(4, ResourceHelper.ToResourceString("永逸")));

            this._baudRateSource = new List<int>();
            this._baudRateSource.Add(9600);
            this._baudRateSource.Add(115200);
            this._baudRateSource.Add(38400);
            this._baudRateSource.Add(119200);
            this._baudRateSource.Add(19200);
        }

        /// <summary>
        /// 读取读卡器。
        /// </summary>
        /// <param name="isReInitialization">是否需要重新初始化读卡器实例。</param>
        public ICardReader GetCardReader(bool isReInitialization = false)
        {
            // The settings are read on every call, even when the cached reader is returned and the
            // settings go unused.
            UserSettingModel userSettingModel = Container.GetExportedValue<IDataService>().GetUserSettingModel(true);
            // Without isReInitialization, an existing cached reader is returned as it is, even if
            // the configured type, port or baud rate has changed since it was built.
            if (!isReInitialization && this._cardReaderCache != null && this._cardReaderCache != null)
            {
                return this._cardReaderCache;
            }
            else
            {
                // The previous reader is closed before being dropped only on explicit
                // re-initialization; when the cache is simply empty there is nothing to close.
                if(isReInitialization&&this._cardReaderCache!=null)
                {
                    this._cardReaderCache.Close();
                }
                // The cache is cleared before the switch, so ID, RFID and unknown types leave it
                // empty and send the next call down this branch again.
                this._cardReaderCache = null;

                // Each IC case builds its reader from the same three settings (RwMode, Port and
                // BaudRate), stores it and returns it. For example, a Type equal to
                // (int)ReaderTypeValue.D8读卡器 yields a D8CardReader.
                switch (userSettingModel.CardReader.Type)
                {
                    case (int)ReaderTypeValue.德生:
                        {
                            this._cardReaderCache=new TesumCardReader(userSettingModel.CardReader.RwMode, userSettingModel.CardReader.Port, userSettingModel.CardReader.BaudRate);
                            return this._cardReaderCache;
                        }                        
                    case (int)ReaderTypeValue.KRF9800:
                        {
                            this._cardReaderCache = new KRF9800CardReader(userSettingModel.CardReader.RwMode, userSettingModel.CardReader.Port, userSettingModel.CardReader.BaudRate);
                            return this._cardReaderCache;
                        }                        
                    case (int)ReaderTypeValue.创自三合一读卡器:
                        {
                            this._cardReaderCache = new CreatorThreeInOneCardReader(userSettingModel.CardReader.RwMode, userSettingModel.CardReader.Port, userSettingModel.CardReader.BaudRate);
                            return this._cardReaderCache;
                        }
                    case (int)ReaderTypeValue.明华:
                        {
                            this._cardReaderCache = new MWCardReader(userSettingModel.CardReader.RwMode, userSettingModel.CardReader.Port, userSettingModel.CardReader.BaudRate);
                            return this._cardReaderCache;
                        }
                    case (int)ReaderTypeValue.D8读卡器:
                        {
                            this._cardReaderCache = new D8CardReader(userSettingModel.CardReader.RwMode, userSettingModel.CardReader.Port, userSettingModel.CardReader.BaudRate);
                            return this._cardReaderCache;
                        }
                    case (int)ReaderTypeValue.星乔读卡器:
                        {
                            this._cardReaderCache = new SenorCardReader(userSettingModel.CardReader.RwMode, userSettingModel.CardReader.Port, userSettingModel.CardReader.BaudRate);
                            return this._cardReaderCache;
                        }
                    case (int)ReaderTypeValue.龙杰读卡器:
                        {
                            this._cardReaderCache = new AcsCardReader(userSettingModel.CardReader.RwMode, userSettingModel.CardReader.Port, userSettingModel.CardReader.BaudRate);
                            return this._cardReaderCache;
                        }
                    case (int)ReaderTypeValue.精伦iDR210:
                        {
                            this._cardReaderCache = new RoutonIDR210CardReader(userSettingModel.CardReader.RwMode, userSettingModel.CardReader.Port, userSettingModel.CardReader.BaudRate);
                            return this._cardReaderCache;
                        }
                    case (int)ReaderTypeValue.创自CRT603:
                        {
                            this._cardReaderCache = new CreatorCRT603CardReader(userSettingModel.CardReader.RwMode, userSettingModel.CardReader.Port, userSettingModel.CardReader.BaudRate);
                            return this._cardReaderCache;
                        }
                    case (int)ReaderTypeValue.ID读卡器:
                        // The ID reader needs no settings and is returned without being cached.
                        return new IDCardReader();
                    case (int)ReaderTypeValue.RFID读卡器:
                        // The RFID reader is not cached either; isReInitialization is passed on so
                        // it can decide whether to replace the serial port that all of its
                        // instances share.
                        return new RFIDCardReader(isReInitialization, userSettingModel.CardReader.Port, userSettingModel.CardReader.BaudRate);
                    default:
                        // An unrecognized type yields null, so callers must check the result.
                        return null;
                };
            }
        }

        /// <summary>
        /// 获取支持的读卡器集合。
        /// </summary>
        public List<KeyValueModel<int, string>> SupportedReaders
        {
            // Returns the live list, not a copy, so a change made by one caller is seen by every
            // other user of this shared service.
            get 
            {
                return this._supportedReaders;
            }
        }

        /// <summary>
        /// 获取读写模式源
        /// </summary>
        public List<KeyValueModel<int, string>> RwModeSource
        {
            // Returns the same list instance on every call; its keys are the mode codes 0 to 4.
            get 
            {
                return this._rwModeSource;
            }
        }

        /// <summary>
        /// 获取波特率源
        /// </summary>       
        public List<int> BaudRateSource
        {
            // Returns the same list instance on every call, in the order 9600, 115200, 38400,
            // 119200, 19200.
            get
            {
                return this._baudRateSource;
            }
        }
    }
}
