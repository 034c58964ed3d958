using SolnoVo.Contract;
using SolnoVo.Contract.Interface.DataService;
using SolnoVo.Contract.Interface.LogService;
using SolnoVo.Contract.Models.Priter;
using SolnoVo.Contract.Models.Ticket;
using SolnoVo.Infrastructure.Helper;
using System;
using System.Collections.Generic;
using System.IO;

namespace SolnoVo.Modules.PrinterService.Helper
{
    /// <summary>
    /// 小票布局助手
    /// </summary>
    class TicketLayoutHelper
    {
        /// <summary>
        /// 获取票样布局
        /// </summary>
        /// <param name="isPrintTestMode">是否是打印测试模式</param>
        /// <param name="ticketOrderInfo"></param>
        /// <param name="ticketInfo"></param>
        /// <param name="ticketLayoutModels"></param>
        /// <returns></returns>
        public static List<TicketLayoutModel> GetTicketLayout(string printerType, bool isPrintTestMode, TicketOrderInfo ticketOrderInfo, TicketInfo ticketInfo, List<TicketLayoutModel> ticketLayoutModels = null)
        {
            // The relative file name resolves against the process's current working directory, not
            // the assembly folder.
            string filename = "TicketLayoutConfig.xml";
            // Test mode tries the local file first and the server second; normal mode tries the
            // server first and the file second.
            if (isPrintTestMode)
            {
                // A non-empty list passed in by the caller is used as given, and neither the file
                // nor the server is read.
                if (ticketLayoutModels == null || ticketLayoutModels.Count == 0)
                {
                    try
                    {
                        if (File.Exists(filename))
                        {
                            // A list loaded from the file gets defaults below for sizes that are
                            // zero or negative. For example, Width 0 becomes 200, Height -1
                            // becomes 32 and FontSize 0 becomes 10.
                            ticketLayoutModels = ConfigHelper.LoadFromFile<List<TicketLayoutModel>>(filename);
                            if (ticketLayoutModels != null)
                            {
                                ticketLayoutModels.ForEach(x =>
                                {
                                    x.Element = x.Element;//元素名称
                                    x.X = x.X;
                                    x.Y = x.Y;
                                    x.Width = x.Width <= 0 ? 200 : x.Width;
                                    x.Height = x.Height <= 0 ? 32 : x.Height;
                                    x.Font = x.Font;//字体名称
                                    x.FontSize = x.FontSize <= 0 ? 10 : x.FontSize;//字号
                                    x.FontBold = x.FontBold;//是否粗体
                                    // A null value is turned into an empty string so the later
                                    // Replace("{0}", ...) calls have a string to work on.
                                    x.ElementValue = x.ElementValue ?? "";//元素值
                                    x.PrinterElementName = x.PrinterElementName;//元素在小票打印机的名称
                                    x.Italic = x.Italic;//是否斜体
                                });
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // A bad or unreadable file is only logged, and the server lookup below
                        // still runs.
                        Global.Container.GetExportedValue<ILogService>().WriteSystemErrorLog(ex);
                    }
                }
                // The server is only asked when the file gave no elements.
                if (ticketLayoutModels == null || ticketLayoutModels.Count == 0)
                {
                    try
                    {
                        ticketLayoutModels = Global.Container.GetExportedValue<IDataService>().GetAvaliableTicketLayout(printerType);
                    }
                    catch (Exception ex)
                    {
                        // A server failure is logged and swallowed, leaving the built-in template
                        // as the last resort.
                        Global.Container.GetExportedValue<ILogService>().WriteSystemErrorLog(ex);
                    }
                }
            }
            else
            {
                // Outside test mode the server layout comes first. A caller-supplied non-empty
                // list still wins over both sources.
                if (ticketLayoutModels == null || ticketLayoutModels.Count == 0)
                {
                    try
                    {
                        ticketLayoutModels = Global.Container.GetExportedValue<IDataService>().GetAvaliableTicketLayout(printerType);
                    }
                    catch (Exception ex)
                    {
                        Global.Container.GetExportedValue<ILogService>().WriteSystemErrorLog(ex);
                    }
                }
                // The local file is only a fallback when the server returned nothing or threw.
                if (ticketLayoutModels == null || ticketLayoutModels.Count == 0)
                {
                    try
                    {
                        if (File.Exists(filename))
                        {
                            // Unlike the file branch above, a layout from the server is not given
                            // default sizes here.
                            ticketLayoutModels = ConfigHelper.LoadFromFile<List<TicketLayoutModel>>(filename);
                            if (ticketLayoutModels != null)
                            {
                                ticketLayoutModels.ForEach(x =>
                                {
                                    x.Element = x.Element;//元素名称
                                    x.X = x.X;
                                    x.Y = x.Y;
                                    x.Width = x.Width <= 0 ? 200 : x.Width;
                                    x.Height = x.Height <= 0 ? 32 : x.Height;
                                    x.Font = x.Font;//字体名称
                                    x.FontSize = x.FontSize <= 0 ? 10 : x.FontSize;//字号
                                    x.FontBold = x.FontBold;//是否粗体
                                    x.ElementValue = x.ElementValue ?? "";//元素值
                                    x.PrinterElementName = x.PrinterElementName;//元素在小票打印机的名称
                                    x.Italic = x.Italic;//是否斜体
                                });
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // A file failure is logged only, and the built-in templates below take
                        // over.
                        Global.Container.GetExportedValue<ILogService>().WriteSystemErrorLog(ex);
                    }
                }
            }
            // Built-in templates are used only when every source gave a null or empty list.
            if (ticketLayoutModels == null || ticketLayoutModels.Count == 0)
            {
                // Only the exact value "Y" selects the receipt-printer template. Any other value,
                // including null, gets the ticket-machine template.
                if (printerType == "Y")
                {    //能打印出售电影票的小票打印机票样
                    ticketLayoutModels = CreateOrderPrintModels(ticketOrderInfo, ticketInfo);
                }
                else
                {
                    //出票机票样
                    ticketLayoutModels = CreateDriverPrintModels(ticketOrderInfo, ticketInfo);
                }
            }

            //给票样中的元素赋值
            ticketLayoutModels.ForEach((x) =>
            {
                // Every element is filled by replacing "{0}" in its text. Built-in templates
                // already hold final text, so for them Replace changes nothing unless that text
                // itself contains "{0}".
                switch (x.Element)
                {
                    case TicketLayoutElement.CinemaName:
                        x.ElementValue = x.ElementValue.Replace("{0}", ticketOrderInfo.CinemaName);
                        break;
                    case TicketLayoutElement.CinemaShortName:
                        x.ElementValue = x.ElementValue.Replace("{0}", ticketOrderInfo.ShortName);
                        break;
                    case TicketLayoutElement.SeatCode:
                        // For unallocated seating the element text is overwritten completely, so
                        // any label in the layout text is lost.
                        if (ticketOrderInfo.IsAllocated)
                        {
                            x.ElementValue = x.ElementValue.Replace("{0}", ticketInfo.RowName + "排".ToResourceString() + ticketInfo.ColName + "座".ToResourceString());
                        }
                        else
                        {
                            // This literal is not passed through ToResourceString, unlike the
                            // built-in templates.
                            x.ElementValue = "不对号入座";
                        }
                        break;
                    case TicketLayoutElement.FilmName:
                        var start = "";
                        // A reprint gets its count appended to the film name. For example,
                        // PrintCount 2 on "Film" gives "Film(补2)".
                        if (ticketInfo.PrintCount > 0)
                        {//补打纪念票 发票面要加上"(补)"
                            start = "(补" + ticketInfo.PrintCount + ")";
                        }
                        x.ElementValue = x.ElementValue.Replace("{0}", ticketOrderInfo.FilmName + start);
                        break;
                    case TicketLayoutElement.HallName:
                        x.ElementValue = x.ElementValue.Replace("{0}", ticketOrderInfo.HallName);
                        break;
                    case TicketLayoutElement.TicketNo:
                        x.ElementValue = x.ElementValue.Replace("{0}", ticketInfo.TicketNo);
                        break;
                    case TicketLayoutElement.OnlineFee:
                        x.ElementValue = x.ElementValue.Replace("{0}", ticketInfo.AgentFee.ToString());
                        break;
                    case TicketLayoutElement.HallSection:
                        x.ElementValue = x.ElementValue.Replace("{0}", ticketInfo.SectionName);
                        break;
                    case TicketLayoutElement.TicketSeller:
                        // When Seller is null the "{0}" placeholder is left in the printed text.
                        if (ticketOrderInfo.Seller != null)
                        {
                            x.ElementValue = x.ElementValue.Replace("{0}", ticketOrderInfo.Seller);
                        }
                        break;
                    case TicketLayoutElement.TicketPrice:
                        x.ElementValue = x.ElementValue.Replace("{0}", ticketInfo.Price.ToString());
                        break;
                    case TicketLayoutElement.ServiceFee:
                        // ServiceFee is service fee plus channel fee only. For example, 3 + 1
                        // prints "4".
                        x.ElementValue = x.ElementValue.Replace("{0}", (ticketInfo.ServiceFee + ticketInfo.ChannelFee).ToString());
                        break;
                    case TicketLayoutElement.QRCode:
                        // The QR element always takes InfoCode as its whole value, whatever text
                        // the layout held.
                        x.ElementValue = ticketInfo.InfoCode;
                        break;
                    case TicketLayoutElement.PlayTime:
                        // Full date and minute, e.g. "2024-01-05 19:30" style; ShowTime below
                        // prints only the "HH:mm" part.
                        x.ElementValue = x.ElementValue.Replace("{0}", ticketOrderInfo.StartDateTime.ToString("yyyy-MM-dd HH:mm"));
                        break;
                    case TicketLayoutElement.ShowTime:
                        x.ElementValue = x.ElementValue.Replace("{0}", ticketOrderInfo.StartDateTime.ToString("HH:mm"));
                        break;
                    case TicketLayoutElement.SellingTime:
                        // SellingTime shows the order's creation time, not the clock at print
                        // time.
                        x.ElementValue = x.ElementValue.Replace("{0}", ticketOrderInfo.GmtCreate.ToString("yyyy-MM-dd HH:mm"));
                        break;
                    case TicketLayoutElement.TicketType:
                        x.ElementValue = x.ElementValue.Replace("{0}", ticketInfo.TicketTypeName);
                        break;
                    case TicketLayoutElement.FilmDimensional:
                        x.ElementValue = x.ElementValue.Replace("{0}", ticketOrderInfo.FilmDimensionalName ?? "");
                        break;
                    case TicketLayoutElement.SeatType:
                        string SeatType = "";
                        // Seat codes not listed below print as an ordinary seat. The left, middle
                        // and right parts of a group seat share one label.
                        switch (ticketInfo.SeatTypeCode)
                        {
                            case SeatTypes.Vip:
                                SeatType = "包厢".ToResourceString();
                                break;
                            case SeatTypes.RepairSeat:
                                SeatType = "维修座".ToResourceString();
                                break;
                            case SeatTypes.Disabled:
                                SeatType = "残疾座".ToResourceString();
                                break;
                            case SeatTypes.TL:
                            case SeatTypes.TR:
                            case SeatTypes.TM:
                                SeatType = "三连座".ToResourceString();
                                break;
                            case SeatTypes.DL:
                            case SeatTypes.DR:
                                SeatType = "情侣座".ToResourceString();
                                break;
                            default:
                                SeatType = "普通座".ToResourceString();
                                break;
                        }
                        x.ElementValue = x.ElementValue.Replace("{0}", SeatType);
                        break;
                    case TicketLayoutElement.PayServiceFee:
                        // PayServiceFee adds the agent fee to ServiceFee. For example, 3 + 1 + 2
                        // prints "6".
                        x.ElementValue = x.ElementValue.Replace("{0}", (ticketInfo.ServiceFee + ticketInfo.ChannelFee + ticketInfo.AgentFee).ToString());
                        break;
                    case TicketLayoutElement.SaleChannel:
                        x.ElementValue = x.ElementValue.Replace("{0}", ticketOrderInfo.ChannelType);
                        break;
                    case TicketLayoutElement.SerialNo:
                        x.ElementValue = x.ElementValue.Replace("{0}", ticketInfo.SerialNo);
                        break;
                    default:
                        break;

                }
            });
            // The same list instance is filled in place and returned, so a caller-supplied list is
            // modified.
            return ticketLayoutModels;
        }

        /// <summary>
        /// 在获取票样不成功的情况下创建模版
        /// </summary>
        /// <param name="ticketOrderInfo"></param>
        /// <param name="ticketInfo"></param>
        /// <returns></returns>
        private static List<TicketLayoutModel> CreateOrderPrintModels(TicketOrderInfo ticketOrderInfo, TicketInfo ticketInfo)
        {
            // The built-in receipt template is chosen by the logged-in user's CinemaLinkId,
            // checked in order. LeaseCode is only consulted when no id matched.
            var userModel = Global.Container.GetExportedValue<IDataService>().GetUserModel();
            var ticketLayoutModels = new List<TicketLayoutModel>();
            // This layout starts at Y=18 and prints no cinema name. The other ids below use their
            // own offsets.
            if (userModel.CinemaLinkId == "10001")
            {
                ticketLayoutModels = new List<TicketLayoutModel>
                {
                    new TicketLayoutModel{ FontBold=true, ElementValue=ticketOrderInfo.HallName, Element=TicketLayoutElement.HallName,Font="",FontSize=1,X=20,Y=18,Width=100,Height=32 },

                    new TicketLayoutModel{ FontBold=true, ElementValue=ticketOrderInfo.StartDateTime.ToString("yyyy-MM-dd HH:mm"), Element=TicketLayoutElement.PlayTime,Font="",FontSize=1,X=130,Y=14,Width=70,Height=32 },

                    new TicketLayoutModel{ FontBold=true, ElementValue=ticketOrderInfo.FilmName, Element=TicketLayoutElement.FilmName,Font="",FontSize=1,X=25,Y=55,Width=120,Height=32 },
                    new TicketLayoutModel{ FontBold=true, ElementValue=ticketOrderInfo.HallName, Element=TicketLayoutElement.HallName,Font="",FontSize=1,X=222,Y=50,Width=100,Height=32 },

                    new TicketLayoutModel{ FontBold=true, ElementValue=ticketInfo.Price+"元".ToResourceString(), Element=TicketLayoutElement.TicketPrice,Font="",FontSize=1,X=150,Y=88,Width=100,Height=32 },
                    new TicketLayoutModel{ FontBold=true, ElementValue=ticketOrderInfo.StartDateTime.ToString("yyyy-MM-dd HH:mm"), Element=TicketLayoutElement.ShowTime,Font="",FontSize=1,X=220,Y=94,Width=100,Height=32 },

                    new TicketLayoutModel{ FontBold=true, ElementValue=ticketInfo.TicketTypeName, Element=TicketLayoutElement.TicketType,Font="",FontSize=1,X=22,Y=110,Width=100,Height=32 },
                    new TicketLayoutModel{ FontBold=true, ElementValue=(ticketInfo.ServiceFee + ticketInfo.ChannelFee+ticketInfo.AgentFee)+"元".ToResourceString(), Element=TicketLayoutElement.PayServiceFee,Font="",FontSize=1,X=150,Y=110,Width=100,Height=32 },
                    new TicketLayoutModel{ FontBold=true, ElementValue=ticketOrderInfo.GmtCreate.ToString("yyyy-MM-dd HH:mm"), Element=TicketLayoutElement.SellingTime,Font="",FontSize=1,X=40,Y=130,Width=70,Height=32 },
                    new TicketLayoutModel{ FontBold=true, ElementValue=ticketOrderInfo.Seller, Element=TicketLayoutElement.TicketSeller,Font="",FontSize=1,X=130,Y=130,Width=100,Height=16 },
                    new TicketLayoutModel{ FontBold=true, ElementValue=ticketInfo.InfoCode, Element=TicketLayoutElement.QRCode,Font="",FontSize=0,X=20,Y=159,Width=100,Height=32 },
                    new TicketLayoutModel{ FontBold=true, ElementValue=ticketInfo.TicketNo, Element=TicketLayoutElement.TicketNo,Font="",FontSize=1,X=220,Y=190,Width=100,Height=100 },
                    new TicketLayoutModel{ FontBold=true, ElementValue=ticketInfo.TicketNo, Element=TicketLayoutElement.TicketNo,Font="",FontSize=1,X=20,Y=270,Width=150,Height=32 },
                    new TicketLayoutModel{ FontBold=true, ElementValue=ticketInfo.Price+"元".ToResourceString(), Element=TicketLayoutElement.TicketPrice,Font="",FontSize=1,X=226,Y=250,Width=100,Height=32 },
                };
                // The seat is printed twice, once on each part of the ticket, so both entries must
                // stay in step.
                if (ticketOrderInfo.IsAllocated)
                {
                    ticketLayoutModels.Add(new TicketLayoutModel { FontBold = true, ElementValue = ticketInfo.RowName + "排".ToResourceString() + ticketInfo.ColName + "座".ToResourceString(), Element = TicketLayoutElement.SeatCode, Font = "", FontSize = 1, X = 20, Y = 86, Width = 100, Height = 32 });
                    ticketLayoutModels.Add(new TicketLayoutModel { FontBold = true, ElementValue = ticketInfo.RowName + "排".ToResourceString() + ticketInfo.ColName + "座".ToResourceString(), Element = TicketLayoutElement.SeatCode, Font = "", FontSize = 1, X = 220, Y = 144, Width = 100, Height = 32 });
                }
                else
                {
                    ticketLayoutModels.Add(new TicketLayoutModel { FontBold = true, ElementValue = "不对号入座".ToResourceString(), Element = TicketLayoutElement.SeatCode, Font = "", FontSize = 1, X = 20, Y = 86, Width = 100, Height = 32 });
                    ticketLayoutModels.Add(new TicketLayoutModel { FontBold = true, ElementValue = "不对号入座".ToResourceString(), Element = TicketLayoutElement.SeatCode, Font = "", FontSize = 1, X = 220, Y = 144, Width = 100, Height = 32 });
                }
                return ticketLayoutModels;
            }
            else if (userModel.CinemaLinkId == "10002"||userModel.CinemaLinkId=="888888")
            {
                ticketLayoutModels = new List<TicketLayoutModel>
                {
                    new TicketLayoutModel{ FontBold=true, ElementValue=ticketOrderInfo.HallName, Element=TicketLayoutElement.HallName,Font="",FontSize=1,X=20,Y=0,Width=100,Height=32 },
                    new TicketLayoutModel{ FontBold=true, ElementValue=ticketOrderInfo.StartDateTime.ToString("yyyy-MM-dd HH:mm"), Element=TicketLayoutElement.PlayTime,Font="",FontSize=1,X=130,Y=0,Width=70,Height=32 },

                    new TicketLayoutModel{ FontBold=true, ElementValue=ticketOrderInfo.FilmName, Element=TicketLayoutElement.FilmName,Font="",FontSize=1,X=25,Y=20,Width=200,Height=32 },
                    new TicketLayoutModel{ FontBold=true, ElementValue=ticketOrderInfo.HallName, Element=TicketLayoutElement.HallName,Font="",FontSize=1,X=222,Y=10,Width=100,Height=32 },

                    new TicketLayoutModel{ FontBold=true, ElementValue=ticketInfo.Price+"元".ToResourceString(), Element=TicketLayoutElement.TicketPrice,Font="",FontSize=1,X=150,Y=44,Width=100,Height=32 },
                    new TicketLayoutModel{ FontBold=true, ElementValue=ticketOrderInfo.StartDateTime.ToString("yyyy-MM-dd HH:mm"), Element=TicketLayoutElement.ShowTime,Font="",FontSize=1,X=220,Y=60,Width=100,Height=32 },

                    new TicketLayoutModel{ FontBold=true, ElementValue=ticketInfo.TicketTypeName, Element=TicketLayoutElement.TicketType,Font="",FontSize=1,X=22,Y=68,Width=100,Height=32 },
                    new TicketLayoutModel{ FontBold=true, ElementValue=(ticketInfo.ServiceFee + ticketInfo.ChannelFee+ticketInfo.AgentFee)+"元".ToResourceString(), Element=TicketLayoutElement.PayServiceFee,Font="",FontSize=1,X=150,Y=68,Width=100,Height=32 },
                    new TicketLayoutModel{ FontBold=true, ElementValue=ticketOrderInfo.GmtCreate.ToString("yyyy-MM-dd HH:mm"), Element=TicketLayoutElement.SellingTime,Font="",FontSize=1,X=30,Y=94,Width=70,Height=32 },
                    new TicketLayoutModel{ FontBold=true, ElementValue=ticketOrderInfo.Seller, Element=TicketLayoutElement.TicketSeller,Font="",FontSize=1,X=130,Y=94,Width=100,Height=16 },
                    new TicketLayoutModel{ FontBold=true, ElementValue="影院:"+userModel.CinemaName, Element=TicketLayoutElement.CinemaName,Font="",FontSize=1,X=76,Y=114,Width=140,Height=100 },

                    new TicketLayoutModel{ FontBold=true, ElementValue=ticketInfo.InfoCode, Element=TicketLayoutElement.QRCode,Font="",FontSize=0,X=20,Y=134,Width=100,Height=32 },
                    new TicketLayoutModel{ FontBold=true, ElementValue=ticketInfo.TicketNo, Element=TicketLayoutElement.TicketNo,Font="",FontSize=1,X=220,Y=175,Width=100,Height=100 },
                    new TicketLayoutModel{ FontBold=true, ElementValue=ticketInfo.TicketNo, Element=TicketLayoutElement.TicketNo,Font="",FontSize=1,X=20,Y=244,Width=150,Height=32 },
                    new TicketLayoutModel{ FontBold=true, ElementValue=ticketInfo.Price+"元".ToResourceString(), Element=TicketLayoutElement.TicketPrice,Font="",FontSize=1,X=226,Y=240,Width=100,Height=32 },
                };
                // The two seat positions (20,44) and (220,120) must stay clear of the price and QR
                // elements in this layout.
                if (ticketOrderInfo.IsAllocated)
                {
                    ticketLayoutModels.Add(new TicketLayoutModel { FontBold = true, ElementValue = ticketInfo.RowName + "排".ToResourceString() + ticketInfo.ColName + "座".ToResourceString(), Element = TicketLayoutElement.SeatCode, Font = "", FontSize = 1, X = 20, Y = 44, Width = 100, Height = 32 });
                    ticketLayoutModels.Add(new TicketLayoutModel { FontBold = true, ElementValue = ticketInfo.RowName + "排".ToResourceString() + ticketInfo.ColName + "座".ToResourceString(), Element = TicketLayoutElement.SeatCode, Font = "", FontSize = 1, X = 220, Y = 120, Width = 100, Height = 32 });
                }
                else
                {
                    ticketLayoutModels.Add(new TicketLayoutModel { FontBold = true, ElementValue = "不对号入座".ToResourceString(), Element = TicketLayoutElement.SeatCode, Font = "", FontSize = 1, X = 20, Y = 44, Width = 100, Height = 32 });
                    ticketLayoutModels.Add(new TicketLayoutModel { FontBold = true, ElementValue = "不对号入座".ToResourceString(), Element = TicketLayoutElement.SeatCode, Font = "", FontSize = 1, X = 220, Y = 120, Width = 100, Height = 32 });
                }
                return ticketLayoutModels;
            }
            else if (userModel.CinemaLinkId == "10004" || userModel.CinemaLinkId == "000")
            {
                ticketLayoutModels = new List<TicketLayoutModel>
                {
                    new TicketLayoutModel{ FontBold=true, ElementValue="影厅:"+ticketOrderInfo.HallName, Element=TicketLayoutElement.HallName,Font="",FontSize=1,X=0,Y=0,Width=100,Height=32 },
                    new TicketLayoutModel{ FontBold=true, ElementValue="时间:"+ticketOrderInfo.StartDateTime.ToString("yyyy-MM-dd HH:mm"), Element=TicketLayoutElement.PlayTime,Font="",FontSize=1,X=100,Y=1,Width=100,Height=32 },

                    new TicketLayoutModel{ FontBold=true, ElementValue="片名:"+ticketOrderInfo.FilmName, Element=TicketLayoutElement.FilmName,Font="",FontSize=1,X=1,Y=20,Width=200,Height=32 },
                    new TicketLayoutModel{ FontBold=true, ElementValue=ticketOrderInfo.HallName, Element=TicketLayoutElement.HallName,Font="",FontSize=1,X=220,Y=0,Width=100,Height=32 },

                    new TicketLayoutModel{ FontBold=true, ElementValue="票价:"+ticketInfo.Price+"元".ToResourceString(), Element=TicketLayoutElement.TicketPrice,Font="",FontSize=1,X=100,Y=40,Width=100,Height=32 },
                    new TicketLayoutModel{ FontBold=true, ElementValue=ticketOrderInfo.StartDateTime.ToString("yyyy-MM-dd HH:mm"), Element=TicketLayoutElement.PlayTime,Font="",FontSize=1,X=220,Y=40,Width=100,Height=32 },

                    new TicketLayoutModel{ FontBold=true, ElementValue="票类:"+ticketInfo.TicketTypeName, Element=TicketLayoutElement.TicketType,Font="",FontSize=1,X=0,Y=60,Width=100,Height=32 },
                    new TicketLayoutModel{ FontBold=true, ElementValue="服务费:"+(ticketInfo.ServiceFee + ticketInfo.ChannelFee+ticketInfo.AgentFee)+"元".ToResourceString(), Element=TicketLayoutElement.ServiceFee,Font="",FontSize=1,X=100,Y=60,Width=100,Height=32 },
                    new TicketLayoutModel{ FontBold=true, ElementValue="售票时间:"+ticketOrderInfo.GmtCreate.ToString("yyyy-MM-dd HH:mm"), Element=TicketLayoutElement.SellingTime,Font="",FontSize=1,X=0,Y=80,Width=125,Height=32 },
                    new TicketLayoutModel{ FontBold=true, ElementValue="售票员:"+ticketOrderInfo.Seller, Element=TicketLayoutElement.TicketSeller,Font="",FontSize=1,X=130,Y=80,Width=100,Height=16 },

                    new TicketLayoutModel{ FontBold=true, ElementValue=ticketInfo.InfoCode, Element=TicketLayoutElement.QRCode,Font="",FontSize=0,X=0,Y=114,Width=100,Height=32 },
                    new TicketLayoutModel{ FontBold=true, ElementValue=ticketInfo.TicketNo, Element=TicketLayoutElement.TicketNo,Font="",FontSize=1,X=220,Y=160,Width=100,Height=32 },
                    new TicketLayoutModel{ FontBold=true, ElementValue="票号:"+ticketInfo.TicketNo, Element=TicketLayoutElement.TicketNo,Font="",FontSize=1,X=0,Y=220,Width=150,Height=32 },
                    new TicketLayoutModel{ FontBold=true, ElementValue=ticketInfo.Price+"元".ToResourceString(), Element=TicketLayoutElement.TicketPrice,Font="",FontSize=1,X=220,Y=220,Width=100,Height=32 },
                };
                // Only the first seat entry carries the label; the second shows the bare seat.
                if (ticketOrderInfo.IsAllocated)
                {
                    ticketLayoutModels.Add(new TicketLayoutModel { FontBold = true, ElementValue ="座号:"+ ticketInfo.RowName + "排".ToResourceString() + ticketInfo.ColName + "座".ToResourceString(), Element = TicketLayoutElement.SeatCode, Font = "", FontSize = 1, X = 0, Y = 40, Width = 100, Height = 32 });
                    ticketLayoutModels.Add(new TicketLayoutModel { FontBold = true, ElementValue = ticketInfo.RowName + "排".ToResourceString() + ticketInfo.ColName + "座".ToResourceString(), Element = TicketLayoutElement.SeatCode, Font = "", FontSize = 1, X = 220, Y = 120, Width = 100, Height = 32 });
                }
                else
                {
                    ticketLayoutModels.Add(new TicketLayoutModel { FontBold = true, ElementValue = "不对号入座".ToResourceString(), Element = TicketLayoutElement.SeatCode, Font = "", FontSize = 1, X = 0, Y = 40, Width = 100, Height = 32 });
                    ticketLayoutModels.Add(new TicketLayoutModel { FontBold = true, ElementValue = "不对号入座".ToResourceString(), Element = TicketLayoutElement.SeatCode, Font = "", FontSize = 1, X = 220, Y = 120, Width = 100, Height = 32 });
                }
                return ticketLayoutModels;
            }
            else if (userModel.LeaseCode == "ixrivel")
            {
                //取影城座位类型
                var SeatType = "";
                // Same mapping as in GetTicketLayout: unknown codes print as an ordinary seat.
                switch (ticketInfo.SeatTypeCode)
                {
                    case SeatTypes.Vip:
                        SeatType = "包厢".ToResourceString();
                        break;
                    case SeatTypes.RepairSeat:
                        SeatType = "维修座".ToResourceString();
                        break;
                    case SeatTypes.Disabled:
                        SeatType = "残疾座".ToResourceString();
                        break;
                    case SeatTypes.TL:
                    case SeatTypes.TR:
                    case SeatTypes.TM:
                        SeatType = "三连座".ToResourceString();
                        break;
                    case SeatTypes.DL:
                    case SeatTypes.DR:
                        SeatType = "情侣座".ToResourceString();
                        break;
                    default:
                        SeatType = "普通座".ToResourceString();
                        break;
                }
                var InfoCode = ticketInfo.InfoCode ?? "";
                var InfoCode1 = "";
                var InfoCode2 = "";
                var InfoCode3 = "";
                //分割InfoCode
                for (int i = 0; i < InfoCode.Length; i++)
                {
                    // Characters are grouped in runs of eight. Indexes 0-7, 8-15 and 16-23 go to
                    // the three lines, and anything past 23 is not printed.
                    if (i <= 7)
                    {
                        InfoCode1 = InfoCode1 + InfoCode[i];
                    }
                    if (i > 7 && i <= 15)
                    {
                        InfoCode2 = InfoCode2 + InfoCode[i];
                    }
                    if (i > 15 && i <= 23)
                    {
                        InfoCode3 = InfoCode3 + InfoCode[i];
                    }
                }
                var start = "";
                // The reprint marker is appended before splitting, so it can fall into the second
                // film-name line.
                if (ticketInfo.PrintCount > 0)
                {//补打纪念票 发票面要加上"(补)"
                    start = "(补" + ticketInfo.PrintCount + ")";
                }
                // Only the first two pieces of the split film name are placed on the ticket. The
                // second piece is blank when there is only one.
                var list = StringHelper.SplitString(ticketOrderInfo.FilmName+start, 10);
                // Hall names are cut to 7 characters in one place and 5 in the other to fit their
                // boxes. The ticket number is split after its 8th character, so it must be at
                // least 8 characters long or Substring throws.
                return new List<TicketLayoutModel>
                {
                    new TicketLayoutModel{ FontBold=true, ElementValue=ticketOrderInfo.HallName.Length>7?ticketOrderInfo.HallName.Substring(0,7):ticketOrderInfo.HallName, Element=TicketLayoutElement.HallName,Font="",FontSize=1,X=40,Y=60,Width=100,Height=32 },
                    new TicketLayoutModel{ FontBold=true, ElementValue=ticketOrderInfo.StartDateTime.ToString("yyyy-MM-dd HH:mm"), Element=TicketLayoutElement.PlayTime,Font="",FontSize=1,X=120,Y=60,Width=150,Height=32 },

                    new TicketLayoutModel{ FontBold=true, ElementValue=list[0], Element=TicketLayoutElement.FilmName,Font="",FontSize=1,X=40,Y=140,Width=100,Height=32 },
                    new TicketLayoutModel{ FontBold=true, ElementValue=ticketOrderInfo.HallName.Length>5?ticketOrderInfo.HallName.Substring(0,5):ticketOrderInfo.HallName, Element=TicketLayoutElement.HallName,Font="",FontSize=1,X=225,Y=140,Width=100,Height=32 },

                    new TicketLayoutModel{ FontBold=true, ElementValue=list.Count>1?list[1]:"", Element=TicketLayoutElement.FilmName,Font="",FontSize=1,X=40,Y=160,Width=100,Height=32 },

                    new TicketLayoutModel{ FontBold=true, ElementValue=ticketInfo.RowName+"排".ToResourceString()+ticketInfo.ColName+"座".ToResourceString(), Element=TicketLayoutElement.SeatCode,Font="",FontSize=1,X=40,Y=220,Width=100,Height=32 },
                    new TicketLayoutModel{ FontBold=true, ElementValue="手续费:"+ticketInfo.AgentFee, Element=TicketLayoutElement.OnlineFee,Font="",FontSize=1,X=90,Y=220,Width=100,Height=32 },
                    new TicketLayoutModel{ FontBold=true, ElementValue=(ticketInfo.ServiceFee+ticketInfo.ChannelFee).ToString(), Element=TicketLayoutElement.ServiceFee,Font="",FontSize=1,X=170,Y=220,Width=100,Height=32 },

                    new TicketLayoutModel{ FontBold=true, ElementValue=ticketOrderInfo.StartDateTime.ToString("yyyyMMdd"), Element=TicketLayoutElement.ShowTime,Font="",FontSize=1,X=225,Y=250,Width=100,Height=32 },

                    new TicketLayoutModel{ FontBold=true, ElementValue=SeatType, Element=TicketLayoutElement.SeatType,Font="",FontSize=1,X=40,Y=270,Width=100,Height=32 },
                    new TicketLayoutModel{ FontBold=true, ElementValue=ticketInfo.TicketTypeName.Length>7?ticketInfo.TicketTypeName.Substring(0,7):ticketInfo.TicketTypeName, Element=TicketLayoutElement.TicketType,Font="",FontSize=1,X=90,Y=270,Width=100,Height=32 },
                    new TicketLayoutModel{ FontBold=true, ElementValue=ticketInfo.Price.ToString(), Element=TicketLayoutElement.TicketPrice,Font="",FontSize=1,X=170,Y=270,Width=100,Height=32 },

                    new TicketLayoutModel{ FontBold=true, ElementValue=ticketOrderInfo.StartDateTime.ToString("HH:mm"), Element=TicketLayoutElement.ShowTime,Font="",FontSize=1,X=225,Y=270,Width=100,Height=32 },

                    new TicketLayoutModel{ FontBold=true, ElementValue=userModel.CinemaName+"   "+ ticketInfo.SerialNo, Element=TicketLayoutElement.CinemaName,Font="",FontSize=1,X=20,Y=320,Width=100,Height=32 },
                    new TicketLayoutModel{ FontBold=true, ElementValue=ticketInfo.TicketNo, Element=TicketLayoutElement.TicketNo,Font="",FontSize=1,X=20,Y=340,Width=100,Height=32 },
                    new TicketLayoutModel{ FontBold=true, ElementValue=ticketInfo.RowName+"排".ToResourceString()+ticketInfo.ColName+"座".ToResourceString(), Element=TicketLayoutElement.SeatCode,Font="",FontSize=1,X=225,Y=340,Width=100,Height=32 },
                    new TicketLayoutModel{ FontBold=true, ElementValue=ticketInfo.InfoCode, Element=TicketLayoutElement.QRCode,Font="",FontSize=0,X=0,Y=350,Width=100,Height=32 },
                    new TicketLayoutModel{ FontBold=true, ElementValue=" "+InfoCode1, Element=TicketLayoutElement.TicketMessageNo,Font="",FontSize=1,X=0,Y=350,Width=100,Height=32 },
                    new TicketLayoutModel{ FontBold=true, ElementValue=" "+InfoCode2, Element=TicketLayoutElement.TicketMessageNo,Font="",FontSize=1,X=0,Y=370,Width=100,Height=32 },
                    new TicketLayoutModel{ FontBold=true, ElementValue=" "+InfoCode3, Element=TicketLayoutElement.TicketMessageNo,Font="",FontSize=1,X=0,Y=380,Width=100,Height=32 },
                    new TicketLayoutModel{ FontBold=true, ElementValue=ticketInfo.TicketNo.Substring(0,8), Element=TicketLayoutElement.TicketNo,Font="",FontSize=1,X=200,Y=400,Width=100,Height=32 },
                    new TicketLayoutModel{ FontBold=true, ElementValue=ticketInfo.TicketNo.Substring(8), Element=TicketLayoutElement.TicketNo,Font="",FontSize=1,X=200,Y=410,Width=100,Height=32 },
                    new TicketLayoutModel{ FontBold=true, ElementValue=ticketOrderInfo.Seller+"  "+ticketOrderInfo.GmtCreate.ToString("yyyy-MM-dd HH:mm"), Element=TicketLayoutElement.TicketNo,Font="",FontSize=1,X=20,Y=480,Width=100,Height=32 },
                    new TicketLayoutModel{ FontBold=true, ElementValue=ticketInfo.Price.ToString(), Element=TicketLayoutElement.TicketNo,Font="",FontSize=1,X=230,Y=480,Width=100,Height=32 },
                };
            }
            else
            {
                // Default layout. The film name is cut to 7 characters plus "..." and the agent
                // fee is shown on its own line, apart from the service fee.
                ticketLayoutModels = new List<TicketLayoutModel>
                {
                    new TicketLayoutModel{ FontBold=true, ElementValue="影厅:"+ticketOrderInfo.HallName, Element=TicketLayoutElement.HallName,Font="",FontSize=1,X=0,Y=0,Width=100,Height=32 },
                    new TicketLayoutModel{ FontBold=true, ElementValue="时间:"+ticketOrderInfo.StartDateTime.ToString("yyyy-MM-dd HH:mm"), Element=TicketLayoutElement.PlayTime,Font="",FontSize=1,X=100,Y=1,Width=150,Height=32 },

                    new TicketLayoutModel{ FontBold=true, ElementValue="片名:"+(ticketOrderInfo.FilmName.Length>7?ticketOrderInfo.FilmName.Substring(0,7)+"...":ticketOrderInfo.FilmName), Element=TicketLayoutElement.FilmName,Font="",FontSize=1,X=1,Y=20,Width=100,Height=32 },
                    new TicketLayoutModel{ FontBold=true, ElementValue="网络代售费:"+ticketInfo.AgentFee+"元".ToResourceString(), Element=TicketLayoutElement.OnlineFee,Font="",FontSize=1,X=100,Y=20,Width=100,Height=32 },
                    new TicketLayoutModel{ FontBold=true, ElementValue=ticketOrderInfo.HallName, Element=TicketLayoutElement.HallName,Font="",FontSize=1,X=220,Y=20,Width=100,Height=32 },

                    new TicketLayoutModel{ FontBold=true, ElementValue="票价:"+ticketInfo.Price+"元".ToResourceString(), Element=TicketLayoutElement.TicketPrice,Font="",FontSize=1,X=100,Y=40,Width=100,Height=32 },
                    new TicketLayoutModel{ FontBold=true, ElementValue=ticketOrderInfo.StartDateTime.ToString("yyyy-MM-dd"), Element=TicketLayoutElement.ShowTime,Font="",FontSize=1,X=220,Y=40,Width=100,Height=32 },

                    new TicketLayoutModel{ FontBold=true, ElementValue="票类:"+ticketInfo.TicketTypeName, Element=TicketLayoutElement.TicketType,Font="",FontSize=1,X=0,Y=60,Width=100,Height=32 },
                    new TicketLayoutModel{ FontBold=true, ElementValue="增值服务费:"+(ticketInfo.ServiceFee + ticketInfo.ChannelFee)+"元".ToResourceString(), Element=TicketLayoutElement.ServiceFee,Font="",FontSize=1,X=100,Y=60,Width=100,Height=32 },
                    new TicketLayoutModel{ FontBold=true, ElementValue="售票时间:"+ticketOrderInfo.GmtCreate.ToString("yyyy-MM-dd HH:mm"), Element=TicketLayoutElement.SellingTime,Font="",FontSize=1,X=0,Y=80,Width=125,Height=32 },
                    new TicketLayoutModel{ FontBold=true, ElementValue="售票员:"+ticketOrderInfo.Seller, Element=TicketLayoutElement.TicketSeller,Font="",FontSize=1,X=150,Y=80,Width=100,Height=16 },

                    new TicketLayoutModel{ FontBold=true, ElementValue=ticketInfo.InfoCode, Element=TicketLayoutElement.QRCode,Font="",FontSize=0,X=0,Y=134,Width=100,Height=32 },
                    new TicketLayoutModel{ FontBold=true, ElementValue=ticketInfo.TicketNo, Element=TicketLayoutElement.TicketNo,Font="",FontSize=1,X=220,Y=160,Width=100,Height=32 },
                    new TicketLayoutModel{ FontBold=true, ElementValue="票号:"+ticketInfo.TicketNo, Element=TicketLayoutElement.TicketNo,Font="",FontSize=1,X=0,Y=240,Width=150,Height=32 },
                    new TicketLayoutModel{ FontBold=true, ElementValue=ticketInfo.Price+"元".ToResourceString(), Element=TicketLayoutElement.TicketPrice,Font="",FontSize=1,X=220,Y=240,Width=100,Height=32 },
                };
                // The labelled seat sits at (0,40) and the bare seat at (220,120), matching the
                // other layouts.
                if (ticketOrderInfo.IsAllocated)
                {
                    ticketLayoutModels.Add(new TicketLayoutModel { FontBold = true, ElementValue = "座号:"+ticketInfo.RowName + "排".ToResourceString() + ticketInfo.ColName + "座".ToResourceString(), Element = TicketLayoutElement.SeatCode, Font = "", FontSize = 1, X = 0, Y = 40, Width = 100, Height = 32 });
                    ticketLayoutModels.Add(new TicketLayoutModel { FontBold = true, ElementValue = ticketInfo.RowName + "排".ToResourceString() + ticketInfo.ColName + "座".ToResourceString(), Element = TicketLayoutElement.SeatCode, Font = "", FontSize = 1, X = 220, Y = 120, Width = 100, Height = 32 });
                }
                else
                {
                    ticketLayoutModels.Add(new TicketLayoutModel { FontBold = true, ElementValue = "不对号入座".ToResourceString(), Element = TicketLayoutElement.SeatCode, Font = "", FontSize = 1, X = 0, Y = 40, Width = 100, Height = 32 });
                    ticketLayoutModels.Add(new TicketLayoutModel { FontBold = true, ElementValue = "不对号入座".ToResourceString(), Element = TicketLayoutElement.SeatCode, Font = "", FontSize = 1, X = 220, Y = 120, Width = 100, Height = 32 });
                }
                return ticketLayoutModels;
            }

        }

        /// <summary>
        /// 观影出票打印模版
        /// </summary>
        /// <param name="ticketOrderInfo"></param>
        /// <param name="ticketInfo"></param>
        /// <returns></returns>
        private static List<TicketLayoutModel> CreateDriverPrintModels(TicketOrderInfo ticketOrderInfo, TicketInfo ticketInfo)
        {
            var userModel = Global.Container.GetExportedValue<IDataService>().GetUserModel();
            // Ticket-machine template. Font size is 10 here, whereas the receipt templates use 1,
            // so the two are on different scales.
            var ticketLayoutModels = new List<TicketLayoutModel>
            {
                    new TicketLayoutModel{ FontBold=true, ElementValue="影厅:"+ticketOrderInfo.HallName, Element=TicketLayoutElement.HallName,Font="",FontSize=10,X=0,Y=0,Width=100,Height=32 },
                    new TicketLayoutModel{ FontBold=true, ElementValue="时间:"+ticketOrderInfo.StartDateTime.ToString("yyyy-MM-dd HH:mm"), Element=TicketLayoutElement.PlayTime,Font="",FontSize=10,X=100,Y=1,Width=150,Height=32 },

                    new TicketLayoutModel{ FontBold=true, ElementValue="片名:"+ticketOrderInfo.FilmName, Element=TicketLayoutElement.FilmName,Font="",FontSize=10,X=1,Y=20,Width=100,Height=32 },
                    new TicketLayoutModel{ FontBold=true, ElementValue="网络代售费:"+ticketInfo.AgentFee+"元".ToResourceString(), Element=TicketLayoutElement.OnlineFee,Font="",FontSize=10,X=100,Y=20,Width=100,Height=32 },
                    new TicketLayoutModel{ FontBold=true, ElementValue=ticketOrderInfo.HallName, Element=TicketLayoutElement.HallName,Font="",FontSize=10,X=220,Y=20,Width=100,Height=32 },

                    new TicketLayoutModel{ FontBold=true, ElementValue="票价:"+ticketInfo.Price+"元".ToResourceString(), Element=TicketLayoutElement.TicketPrice,Font="",FontSize=10,X=100,Y=40,Width=100,Height=32 },
                    new TicketLayoutModel{ FontBold=true, ElementValue=ticketOrderInfo.StartDateTime.ToString("yyyy-MM-dd"), Element=TicketLayoutElement.ShowTime,Font="",FontSize=10,X=220,Y=40,Width=100,Height=32 },

                    new TicketLayoutModel{ FontBold=true, ElementValue="票类:"+ticketInfo.TicketTypeName, Element=TicketLayoutElement.TicketType,Font="",FontSize=10,X=0,Y=60,Width=100,Height=32 },
                    new TicketLayoutModel{ FontBold=true, ElementValue="增值服务费:"+(ticketInfo.ServiceFee + ticketInfo.ChannelFee)+"元".ToResourceString(), Element=TicketLayoutElement.ServiceFee,Font="",FontSize=10,X=100,Y=60,Width=100,Height=32 },
                    new TicketLayoutModel{ FontBold=true, ElementValue="售票时间:"+ticketOrderInfo.GmtCreate.ToString("yyyy-MM-dd HH:mm"), Element=TicketLayoutElement.SellingTime,Font="",FontSize=10,X=0,Y=80,Width=125,Height=32 },
                    new TicketLayoutModel{ FontBold=true, ElementValue="售票员:"+ticketOrderInfo.Seller, Element=TicketLayoutElement.TicketSeller,Font="",FontSize=10,X=150,Y=80,Width=100,Height=16 },

                    new TicketLayoutModel{ FontBold=true, ElementValue=ticketInfo.InfoCode, Element=TicketLayoutElement.QRCode,Font="",FontSize=10,X=0,Y=120,Width=100,Height=32 },

                    new TicketLayoutModel{ FontBold=true, ElementValue=ticketInfo.TicketNo, Element=TicketLayoutElement.TicketNo,Font="",FontSize=10,X=220,Y=160,Width=100,Height=32 },
                    new TicketLayoutModel{ FontBold=true, ElementValue="票号:"+ticketInfo.TicketNo, Element=TicketLayoutElement.TicketNo,Font="",FontSize=10,X=0,Y=240,Width=150,Height=32 },
                    new TicketLayoutModel{ FontBold=true, ElementValue=ticketInfo.Price+"元".ToResourceString(), Element=TicketLayoutElement.TicketPrice,Font="",FontSize=10,X=220,Y=240,Width=100,Height=32 },
            };

            // The serial number row is added only when SerialNo has non-whitespace text. Otherwise
            // the Y=220 slot stays empty.
            if (!string.IsNullOrWhiteSpace(ticketInfo.SerialNo))
            {
                ticketLayoutModels.Add(new TicketLayoutModel { FontBold = true, ElementValue = "序号:" + ticketInfo.SerialNo, Element = TicketLayoutElement.SerialNo, Font = "", FontSize = 10, X = 0, Y = 220, Width = 150, Height = 32 });//添加观影出票的序号
            }

            // The seat entries are appended last, so they come after the serial row in list order.
            if (ticketOrderInfo.IsAllocated)
            {
                ticketLayoutModels.Add(new TicketLayoutModel { FontBold = true, ElementValue = "座号:"+ ticketInfo.RowName + "排".ToResourceString() + ticketInfo.ColName + "座".ToResourceString(), Element = TicketLayoutElement.SeatCode, Font = "", FontSize = 10, X = 0, Y = 40, Width = 100, Height = 32 });
                ticketLayoutModels.Add(new TicketLayoutModel { FontBold = true, ElementValue = ticketInfo.RowName + "排".ToResourceString() + ticketInfo.ColName + "座".ToResourceString(), Element = TicketLayoutElement.SeatCode, Font = "", FontSize = 10, X = 220, Y = 120, Width = 100, Height = 32 });
            }
            else
            {
                ticketLayoutModels.Add(new TicketLayoutModel { FontBold = true, ElementValue = "不对号入座".ToResourceString(), Element = TicketLayoutElement.SeatCode, Font = "", FontSize = 10, X = 0, Y = 40, Width = 100, Height = 32 });
                ticketLayoutModels.Add(new TicketLayoutModel { FontBold = true, ElementValue = "不对号入座".ToResourceString(), Element = TicketLayoutElement.SeatCode, Font = "", FontSize = 10, X = 220, Y = 120, Width = 100, Height = 32 });
            }
            return ticketLayoutModels;
        }
    }
}
