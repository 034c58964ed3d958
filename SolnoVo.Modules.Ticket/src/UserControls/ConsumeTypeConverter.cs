/*
 * Builds a WPF DrawingBrush picturing one seat of a seat map from the SeatMapInfoModel passed as
 * the converter parameter; the bound value itself is never read. Geometries are layered into a
 * DrawingGroup: a base shape filled with the area colour or a default brush, then either a status
 * mark or a seat-type mark, and for Normal seats the column name on top. Shapes, brushes and glyph
 * geometry come from static members of SeatsTypesGeometry, SeatsStatusGeometry, SeatsBrush and
 * SeatMapUserControl. For SeatTypes.TL the converter also searches
 * SeatMapUserControl.SeatMapInfoModels for the neighbouring TM and TR seats and draws their names
 * inside the same brush, while TM and TR seats themselves get null. Only one-way conversion is
 * supported.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Windows.Data;
using SolnoVo.Contract.Models.Ticket;
using SolnoVo.Modules.Ticket.Model;
using System.Windows.Media;
using SolnoVo.Modules.Ticket;
namespace SolnoVo.Modules.Ticket.UserControls
{
    public class ConsumeTypeConverter : IValueConverter
    {

        #region IValueConverter 成员

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The parameter must be a SeatMapInfoModel: any other type throws InvalidCastException
            // here, and null passes the cast but fails at the AreaTypeColor read below. Because
            // WPF re-runs a converter only when the bound value changes, changes to the seat
            // object alone do not redraw it unless the binding source changes too.
            SeatMapInfoModel seat = (SeatMapInfoModel)parameter;

            // Children are added to this group after the brush is created and still appear, since
            // the brush draws the group it holds. Children paint in the order added, so each later
            // drawing sits on top of the earlier ones.
            DrawingGroup dg = new DrawingGroup();

            DrawingBrush db = new DrawingBrush(dg);

            // A non-blank AreaTypeColor is parsed by ColorConverter, so a value such as
            // "#FF00FF00" gives an opaque green fill; a blank or null value falls back to
            // SeatsBrush.NormalBrush. A string the converter cannot parse throws, and a new
            // SolidColorBrush is made on every call.
            Brush normalBrush = string.IsNullOrWhiteSpace(seat.AreaTypeColor) ? SeatsBrush.NormalBrush
                             : new SolidColorBrush((Color)ColorConverter.ConvertFromString(seat.AreaTypeColor));

            // TM and TR seats return null before anything is drawn, so the group and brush built
            // above are dropped; their names are drawn by the matching TL seat further down.
            if (seat.SeatType == SeatTypes.TM || seat.SeatType == SeatTypes.TR)
            {
                return null;
            }
            // The base shape is chosen by type alone: SeatTypes.TL uses ThreeSeats and every other
            // type uses Normal.
            if (seat.SeatType == SeatTypes.TL)
            {
                dg.Children.Add(new GeometryDrawing() { Brush = normalBrush, Geometry = SeatsTypesGeometry.ThreeSeats });
            }
            else
            {
                dg.Children.Add(new GeometryDrawing() { Brush = normalBrush, Geometry = SeatsTypesGeometry.Normal });
            }
            // Any status other than Normal takes this branch. A status with no case adds no mark,
            // and only the base shape is returned.
            if (seat.SeatStatus != SeatStatus.Normal)
            {
                // A status with no case here falls to default and adds nothing, leaving only the
                // base shape.
                switch (seat.SeatStatus)
                {
                    // The base is first covered with SelectedBrush, then the selection mark is
                    // painted in normalBrush, so the area colour shows through as the mark.
                    case SeatStatus.Selected: //座位被选中;
                        if (seat.SeatType == SeatTypes.TL)
                        {
                            dg.Children.Add(new GeometryDrawing() { Brush = SeatsBrush.SelectedBrush, Geometry = SeatsTypesGeometry.ThreeSeats });
                            dg.Children.Add(new GeometryDrawing() { Brush = normalBrush, Geometry = SeatsStatusGeometry.ThreeSelected });
                        }
                        else
                        {
                            dg.Children.Add(new GeometryDrawing() { Brush = SeatsBrush.SelectedBrush, Geometry = SeatsTypesGeometry.Normal });
                            dg.Children.Add(new GeometryDrawing() { Brush = normalBrush, Geometry = SeatsStatusGeometry.Selected });
                        }

                        break;
                    case SeatStatus.Sold:
                        if (seat.SeatType == SeatTypes.TL)
                        {
                            // For TL the mark is drawn three times: once at the geometry's own
                            // origin, then shifted 53 right and 5 down, then 101 right and 5 down,
                            // one copy over each part of the ThreeSeats shape.
                            dg.Children.Add(new GeometryDrawing() { Brush = SeatsBrush.PatternBrush, Geometry = SeatsStatusGeometry.Sold });
                            // The static geometry is shared by every seat, so setting Transform on
                            // it directly would move the mark for all of them, and would throw if
                            // it is already frozen; the clone carries the offset instead. Freezing
                            // the clone makes it read-only, so WPF does not have to track changes
                            // to it.
                            Geometry gs1 = SeatsStatusGeometry.Sold.CloneCurrentValue();
                            gs1.Transform = new TranslateTransform(53, 5);
                            gs1.Freeze();
                            dg.Children.Add(new GeometryDrawing() { Brush = SeatsBrush.PatternBrush, Geometry = gs1 });
                            Geometry gs2 = SeatsStatusGeometry.Sold.CloneCurrentValue();
                            gs2.Transform = new TranslateTransform(101, 5);
                            gs2.Freeze();
                            dg.Children.Add(new GeometryDrawing() { Brush = SeatsBrush.PatternBrush, Geometry = gs2 });
                        }
                        else
                        {
                            dg.Children.Add(new GeometryDrawing() { Brush = SeatsBrush.PatternBrush, Geometry = SeatsStatusGeometry.Sold });
                        }
                        break;
                    case SeatStatus.SoldOtherChannel:
                        // Same three-copy layout and offsets as the Sold case, with the
                        // SoldOtherChannel mark.
                        if (seat.SeatType == SeatTypes.TL)
                        {
                            dg.Children.Add(new GeometryDrawing() { Brush = SeatsBrush.PatternBrush, Geometry = SeatsStatusGeometry.SoldOtherChannel });
                            Geometry gs1 = SeatsStatusGeometry.SoldOtherChannel.CloneCurrentValue();
                            gs1.Transform = new TranslateTransform(53, 5);
                            gs1.Freeze();
                            dg.Children.Add(new GeometryDrawing() { Brush = SeatsBrush.PatternBrush, Geometry = gs1 });
                            Geometry gs2 = SeatsStatusGeometry.SoldOtherChannel.CloneCurrentValue();
                            gs2.Transform = new TranslateTransform(101, 5);
                            gs2.Freeze();
                            dg.Children.Add(new GeometryDrawing() { Brush = SeatsBrush.PatternBrush, Geometry = gs2 });
                        }
                        else
                        {
                            dg.Children.Add(new GeometryDrawing() { Brush = SeatsBrush.PatternBrush, Geometry = SeatsStatusGeometry.SoldOtherChannel });
                        }
                        break;
                    case SeatStatus.OrderOtherChannel:
                        // Same layout as Sold, using the OrderOtherChannel mark.
                        if (seat.SeatType == SeatTypes.TL)
                        {
                            dg.Children.Add(new GeometryDrawing() { Brush = SeatsBrush.PatternBrush, Geometry = SeatsStatusGeometry.OrderOtherChannel });
                            Geometry gs1 = SeatsStatusGeometry.OrderOtherChannel.CloneCurrentValue();
                            gs1.Transform = new TranslateTransform(53, 5);
                            gs1.Freeze();
                            dg.Children.Add(new GeometryDrawing() { Brush = SeatsBrush.PatternBrush, Geometry = gs1 });
                            Geometry gs2 = SeatsStatusGeometry.OrderOtherChannel.CloneCurrentValue();
                            gs2.Transform = new TranslateTransform(101, 5);
                            gs2.Freeze();
                            dg.Children.Add(new GeometryDrawing() { Brush = SeatsBrush.PatternBrush, Geometry = gs2 });
                        }
                        else
                        {
                            dg.Children.Add(new GeometryDrawing() { Brush = SeatsBrush.PatternBrush, Geometry = SeatsStatusGeometry.OrderOtherChannel });
                        }
                        break;
                    case SeatStatus.SoldOther:
                        // Same layout as Sold, using the SoldOther mark.
                        if (seat.SeatType == SeatTypes.TL)
                        {
                            dg.Children.Add(new GeometryDrawing() { Brush = SeatsBrush.PatternBrush, Geometry = SeatsStatusGeometry.SoldOther });
                            Geometry gs1 = SeatsStatusGeometry.SoldOther.CloneCurrentValue();
                            gs1.Transform = new TranslateTransform(53, 5);
                            gs1.Freeze();
                            dg.Children.Add(new GeometryDrawing() { Brush = SeatsBrush.PatternBrush, Geometry = gs1 });
                            Geometry gs2 = SeatsStatusGeometry.SoldOther.CloneCurrentValue();
                            gs2.Transform = new TranslateTransform(101, 5);
                            gs2.Freeze();
                            dg.Children.Add(new GeometryDrawing() { Brush = SeatsBrush.PatternBrush, Geometry = gs2 });
                        }
                        else
                        {
                            dg.Children.Add(new GeometryDrawing() { Brush = SeatsBrush.PatternBrush, Geometry = SeatsStatusGeometry.SoldOther });
                        }
                        break;
                    case SeatStatus.Lock:
                        if (seat.SeatType == SeatTypes.TL)
                        {
                            // The Lock copies sit 55 and 103 right and 4 down, unlike the 53/101
                            // and 5 used by the sold marks.
                            dg.Children.Add(new GeometryDrawing() { Brush = SeatsBrush.PatternBrush, Geometry = SeatsStatusGeometry.Lock });
                            Geometry gs1 = SeatsStatusGeometry.Lock.CloneCurrentValue();
                            gs1.Transform = new TranslateTransform(55, 4);
                            gs1.Freeze();
                            dg.Children.Add(new GeometryDrawing() { Brush = SeatsBrush.PatternBrush, Geometry = gs1 });
                            Geometry gs2 = SeatsStatusGeometry.Lock.CloneCurrentValue();
                            gs2.Transform = new TranslateTransform(103, 4);
                            gs2.Freeze();
                            dg.Children.Add(new GeometryDrawing() { Brush = SeatsBrush.PatternBrush, Geometry = gs2 });
                        }
                        else
                        {
                            dg.Children.Add(new GeometryDrawing() { Brush = SeatsBrush.PatternBrush, Geometry = SeatsStatusGeometry.Lock });
                        }
                        break;
                    case SeatStatus.Damaged:
                        if (seat.SeatType == SeatTypes.TL)
                        {
                            // The Damaged copies use the usual 53 and 101 horizontal offsets but
                            // sit 4 down.
                            dg.Children.Add(new GeometryDrawing() { Brush = SeatsBrush.PatternBrush, Geometry = SeatsStatusGeometry.Damaged });
                            Geometry gs1 = SeatsStatusGeometry.Damaged.CloneCurrentValue();
                            gs1.Transform = new TranslateTransform(53, 4);
                            gs1.Freeze();
                            dg.Children.Add(new GeometryDrawing() { Brush = SeatsBrush.PatternBrush, Geometry = gs1 });
                            Geometry gs2 = SeatsStatusGeometry.Damaged.CloneCurrentValue();
                            gs2.Transform = new TranslateTransform(101, 4);
                            gs2.Freeze();
                            dg.Children.Add(new GeometryDrawing() { Brush = SeatsBrush.PatternBrush, Geometry = gs2 });
                        }
                        else
                        {
                            dg.Children.Add(new GeometryDrawing() { Brush = SeatsBrush.PatternBrush, Geometry = SeatsStatusGeometry.Damaged });
                        }
                        break;
                    case SeatStatus.Reserved:
                        if (seat.SeatType == SeatTypes.TL)
                        {
                            // The Reserved copies sit 53 and 101 right and 6 down; PosBooking
                            // below uses the same offsets.
                            dg.Children.Add(new GeometryDrawing() { Brush = SeatsBrush.PatternBrush, Geometry = SeatsStatusGeometry.Reserved });
                            Geometry gs1 = SeatsStatusGeometry.Reserved.CloneCurrentValue();
                            gs1.Transform = new TranslateTransform(53, 6);
                            gs1.Freeze();
                            dg.Children.Add(new GeometryDrawing() { Brush = SeatsBrush.PatternBrush, Geometry = gs1 });
                            Geometry gs2 = SeatsStatusGeometry.Reserved.CloneCurrentValue();
                            gs2.Transform = new TranslateTransform(101, 6);
                            gs2.Freeze();
                            dg.Children.Add(new GeometryDrawing() { Brush = SeatsBrush.PatternBrush, Geometry = gs2 });
                        }
                        else
                        {
                            dg.Children.Add(new GeometryDrawing() { Brush = SeatsBrush.PatternBrush, Geometry = SeatsStatusGeometry.Reserved });
                        }
                        break;
                    case SeatStatus.PosBooking:
                        if (seat.SeatType == SeatTypes.TL)
                        {
                            dg.Children.Add(new GeometryDrawing() { Brush = SeatsBrush.PatternBrush, Geometry = SeatsStatusGeometry.PosBooking });
                            Geometry gs1 = SeatsStatusGeometry.PosBooking.CloneCurrentValue();
                            gs1.Transform = new TranslateTransform(53, 6);
                            gs1.Freeze();
                            dg.Children.Add(new GeometryDrawing() { Brush = SeatsBrush.PatternBrush, Geometry = gs1 });
                            Geometry gs2 = SeatsStatusGeometry.PosBooking.CloneCurrentValue();
                            gs2.Transform = new TranslateTransform(101, 6);
                            gs2.Freeze();
                            dg.Children.Add(new GeometryDrawing() { Brush = SeatsBrush.PatternBrush, Geometry = gs2 });
                        }
                        else
                        {
                            dg.Children.Add(new GeometryDrawing() { Brush = SeatsBrush.PatternBrush, Geometry = SeatsStatusGeometry.PosBooking });
                        }
                        break;
                    default:
                        break;
                }
                // Returning here means no seat with a non-Normal status gets a column name. Only
                // the Normal path continues to the name-drawing step.
                return db;
            }
            else
            {
                
                // Normal seats get a type overlay only for DL, DR, Disabled and Vip; TL and any
                // other type keep just the base shape before the names are added.
                switch (seat.SeatType)
                {
                    case SeatTypes.DL:
                        dg.Children.Add(new GeometryDrawing() { Brush = SeatsBrush.PatternBrush, Geometry = SeatsTypesGeometry.LoversLeft });
                        break;
                    case SeatTypes.DR:
                        dg.Children.Add(new GeometryDrawing() { Brush = SeatsBrush.PatternBrush, Geometry = SeatsTypesGeometry.LoversRight });
                        break;
                    case SeatTypes.Disabled:
                        dg.Children.Add(new GeometryDrawing() { Brush = SeatsBrush.PatternBrush, Geometry = SeatsTypesGeometry.Disability });
                        break;
                    case SeatTypes.Vip:
                        dg.Children.Add(new GeometryDrawing() { Brush = SeatsBrush.PatternBrush, Geometry = SeatsTypesGeometry.Box });
                        break;
                    default:
                        break;
                }
            }

            //三座画字母
            if (seat.SeatType == SeatTypes.TL)
            {
                // The TL seat's own column name is drawn at the brush origin, with no offset.
                dg.Children.Add(new GeometryDrawing() { Brush = SeatMapUserControl.StaticSeatNumberColor, Geometry = SeatMapUserControl.GetGeometry(seat.ColName) });

                var subSeatCo1 = "";
                var subSeatCol2 = "";
                // If the static seat list is null, only the TL seat's own name is drawn and the
                // two neighbour names are skipped.
                if (SeatMapUserControl.SeatMapInfoModels != null)
                {
                    // The neighbour is found by position, not by a link: for a TL seat at ColNum
                    // 5, RowNum 3, the match is the TM seat at ColNum 6 in row 3 with the same
                    // SectionCode. FirstOrDefault scans the whole list on every conversion and
                    // takes the first match if there are duplicates.
                    var subSeatMapInfos1 = SeatMapUserControl.SeatMapInfoModels.FirstOrDefault(
                        x =>
                        x.SeatType == SeatTypes.TM &&
                        x.ColNum == seat.ColNum + 1 && x.RowNum == seat.RowNum &&
                        x.SectionCode == seat.SectionCode
                        );
                    if (subSeatMapInfos1 != null)
                    {
                        subSeatCo1 = subSeatMapInfos1.ColName;
                        var g1 = SeatMapUserControl.GetGeometry(subSeatCo1).CloneCurrentValue();

                        // The name copies move 48 and 96 to the right with no vertical shift,
                        // while the status marks above use 53 and 101 with a small drop.
                        g1.Transform = new TranslateTransform(48, 0);
                        g1.Freeze();
                        dg.Children.Add(new GeometryDrawing() { Brush = SeatMapUserControl.StaticSeatNumberColor, Geometry = g1 });
                    }
                    // The second neighbour must be a TR seat two columns right of the TL seat, so
                    // in the example above ColNum 7 in row 3. If either neighbour is not found,
                    // only that name is left out.
                    var subSeatMapInfos2 = SeatMapUserControl.SeatMapInfoModels.FirstOrDefault(
                        x =>
                        x.SeatType == SeatTypes.TR && x.ColNum == seat.ColNum + 2 && x.RowNum == seat.RowNum &&
                        x.SectionCode == seat.SectionCode
                        );
                    if (subSeatMapInfos2 != null)
                    {
                        subSeatCol2 = subSeatMapInfos2.ColName;
                        var g2 = SeatMapUserControl.GetGeometry(subSeatCol2).CloneCurrentValue();
                        g2.Transform = new TranslateTransform(96, 0);
                        g2.Freeze();
                        dg.Children.Add(new GeometryDrawing() { Brush = SeatMapUserControl.StaticSeatNumberColor, Geometry = g2 });
                    }
                }
            }
            else
            {
                // Every type other than TL draws only its own column name at the origin, with no
                // search of the seat list.
                dg.Children.Add(new GeometryDrawing() { Brush = SeatMapUserControl.StaticSeatNumberColor, Geometry = SeatMapUserControl.GetGeometry(seat.ColName) });
            }
            return db;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Only the seat-to-brush direction is supported, so bindings using this converter must
            // be one-way; a two-way binding that writes back gets NotSupportedException.
            throw new NotSupportedException();
        }

        #endregion
    }
}
