/*
 * Drives a seat-map legend: it holds two toggles that choose between a price view and a pattern
 * view, and it exposes one WPF brush per seat state or seat type for the legend's swatches.
 * Setting AreaInfoList with more than one area turns the price toggle on and the pattern toggle
 * off. Each brush getter builds a new DrawingGroup on every read and wraps it in a DrawingBrush.
 * Most getters stack a status or type overlay on the plain seat shape, using the shared SeatsBrush
 * and geometry classes. ThreeSeats instead draws a three-seat shape and places the digits 1, 2 and
 * 3 on it.
 */
using System.Collections.Generic;

using SolnoVo.Infrastructure.LantatoViewModel;
using SolnoVo.Modules.Ticket.Model;
using SolnoVo.Modules.Ticket.UserControls;

using System.Windows.Media;

namespace SolnoVo.Modules.Ticket.ViewModel
{
    public class SeatLegendViewModel : LantatoViewModelBase
    {
        /// <summary>
        /// Starts true, so a new instance has the pattern toggle on and the price toggle off until
        /// a setter or AreaInfoList changes them.
        /// </summary>
        private bool _isPatternButtonChecked = true;
        private List<AreaInfoModel> _areaInfoList;

        private bool _isPriceButtonChecked;

        /// <summary>
        /// Does nothing; the starting toggle state comes from the field initializers above.
        /// </summary>
        public SeatLegendViewModel()
        {
        }

        public bool IsPriceButtonChecked
        {
            get
            {
                return _isPriceButtonChecked;
            }
            set
            {
                // The equality check means a change notification is raised only when the value
                // really changes, so setting the same value again causes no rebinding in the view.
                if (_isPriceButtonChecked != value)
                {
                    _isPriceButtonChecked = value;
                    RaisePropertyChanged(() => IsPriceButtonChecked);
                }
            }
        }

        public bool IsPatternButtonChecked
        {
            get
            {
                return _isPatternButtonChecked;
            }
            set
            {
                // Same guard as IsPriceButtonChecked. These two setters do not keep the flags
                // opposite each other; only the AreaInfoList setter changes both together.
                if (_isPatternButtonChecked != value)
                {
                    _isPatternButtonChecked = value;
                    RaisePropertyChanged(() => IsPatternButtonChecked);
                }
            }
        }

        public List<AreaInfoModel> AreaInfoList
        {
            get { return _areaInfoList; }
            set
            {
                // This compares references, not contents. A new list with the same items still
                // counts as a change, but adding to or removing from the current list in place
                // never runs this setter.
                if (_areaInfoList != value)
                {
                    _areaInfoList = value;
                    RaisePropertyChanged(() => AreaInfoList);
                    // For example, a list with 2 areas switches the legend to the price view. A
                    // null list, an empty list or a list with 1 area leaves both toggles as they
                    // were and does not switch back to the pattern view.
                    if (AreaInfoList != null && AreaInfoList.Count > 1)
                    {
                        // The list's own notification has already been raised at this point. Each
                        // toggle setter then raises its own notification, and only if its value
                        // actually changes.
                        IsPriceButtonChecked = true;
                        IsPatternButtonChecked = false;
                    }
                }
            }
        }

        /// <summary>
        ///   正常色
        /// </summary>
        public Brush Normal
        {
            // Single layer: the plain seat shape filled with the normal brush. A new brush object
            // is returned on every read, so two reads never give the same instance.
            get
            {
                DrawingGroup group = new DrawingGroup();
                // The brush is created around the group before any children are added. The group
                // is not frozen, so children added afterwards still appear in the brush.
                DrawingBrush brush = new DrawingBrush(group);
                group.Children.Add(new GeometryDrawing
                {
                    Brush = SeatsBrush.NormalBrush,
                    Geometry = SeatsTypesGeometry.Normal,
                });
                return brush;
            }
        }

        /// <summary>
        ///   选中色
        /// </summary>
        public Brush Selected
        {
            get
            {
                DrawingGroup group = new DrawingGroup();
                DrawingBrush brush = new DrawingBrush(group);
                // Children are drawn in the order they are added, so this selected-colour seat
                // shape lies underneath.
                group.Children.Add(new GeometryDrawing
                {
                    Brush = SeatsBrush.SelectedBrush,
                    Geometry = SeatsTypesGeometry.Normal,
                });
                // The selected status mark is drawn on top in the normal brush, so it stands out
                // against the selected-colour fill below it.
                group.Children.Add(new GeometryDrawing
                {
                    Brush = SeatsBrush.NormalBrush,
                    Geometry = SeatsStatusGeometry.Selected,
                });
                return brush;
            }
        }

        /// <summary>
        ///   已售色
        /// </summary>
        public Brush Sold
        {
            get
            {
                DrawingGroup group = new DrawingGroup();
                DrawingBrush brush = new DrawingBrush(group);
                // Base layer: the plain seat shape in the normal brush, the same layer the other
                // status swatches begin with.
                group.Children.Add(new GeometryDrawing
                {
                    Brush = SeatsBrush.NormalBrush,
                    Geometry = SeatsTypesGeometry.Normal,
                });
                // The sold status geometry is drawn over the base in the pattern brush. The next
                // status getters repeat this two-layer recipe and change only the overlay
                // geometry.
                group.Children.Add(new GeometryDrawing
                {
                    Brush = SeatsBrush.PatternBrush,
                    Geometry = SeatsStatusGeometry.Sold,
                });
                return brush;
            }
        }

        /// <summary>
        ///   已售其他窗口色
        /// </summary>
        public Brush SoldOther
        {
            get
            {
                DrawingGroup group = new DrawingGroup();
                DrawingBrush brush = new DrawingBrush(group);
                // Same base layer as Sold; only the overlay geometry below differs.
                group.Children.Add(new GeometryDrawing
                {
                    Brush = SeatsBrush.NormalBrush,
                    Geometry = SeatsTypesGeometry.Normal,
                });
                group.Children.Add(new GeometryDrawing
                {
                    Brush = SeatsBrush.PatternBrush,
                    Geometry = SeatsStatusGeometry.SoldOther,
                });
                return brush;
            }
        }

        /// <summary>
        ///   已售 其他渠道色
        /// </summary>
        public Brush SoldOtherChannel
        {
            get
            {
                DrawingGroup group = new DrawingGroup();
                DrawingBrush brush = new DrawingBrush(group);
                // Same two-layer recipe, with the other-channel sold mark as the overlay.
                group.Children.Add(new GeometryDrawing
                {
                    Brush = SeatsBrush.NormalBrush,
                    Geometry = SeatsTypesGeometry.Normal,
                });
                group.Children.Add(new GeometryDrawing
                {
                    Brush = SeatsBrush.PatternBrush,
                    Geometry = SeatsStatusGeometry.SoldOtherChannel,
                });
                return brush;
            }
        }

        /// <summary>
        ///   其他渠道预约色
        /// </summary>
        public Brush OrderOtherChannel
        {
            get
            {
                DrawingGroup group = new DrawingGroup();
                DrawingBrush brush = new DrawingBrush(group);
                // Same recipe, with the other-channel order mark as the overlay.
                group.Children.Add(new GeometryDrawing
                {
                    Brush = SeatsBrush.NormalBrush,
                    Geometry = SeatsTypesGeometry.Normal,
                });
                group.Children.Add(new GeometryDrawing
                {
                    Brush = SeatsBrush.PatternBrush,
                    Geometry = SeatsStatusGeometry.OrderOtherChannel,
                });
                return brush;
            }
        }

        /// <summary>
        ///   锁定色
        /// </summary>
        public Brush Lock
        {
            get
            {
                DrawingGroup group = new DrawingGroup();
                DrawingBrush brush = new DrawingBrush(group);
                // Same recipe, with the lock mark as the overlay.
                group.Children.Add(new GeometryDrawing
                {
                    Brush = SeatsBrush.NormalBrush,
                    Geometry = SeatsTypesGeometry.Normal,
                });
                group.Children.Add(new GeometryDrawing
                {
                    Brush = SeatsBrush.PatternBrush,
                    Geometry = SeatsStatusGeometry.Lock,
                });
                return brush;
            }
        }

        /// <summary>
        ///   破损色
        /// </summary>
        public Brush Damaged
        {
            get
            {
                DrawingGroup group = new DrawingGroup();
                DrawingBrush brush = new DrawingBrush(group);
                // Same recipe, with the damaged mark as the overlay.
                group.Children.Add(new GeometryDrawing
                {
                    Brush = SeatsBrush.NormalBrush,
                    Geometry = SeatsTypesGeometry.Normal,
                });
                group.Children.Add(new GeometryDrawing
                {
                    Brush = SeatsBrush.PatternBrush,
                    Geometry = SeatsStatusGeometry.Damaged,
                });
                return brush;
            }
        }

        /// <summary>
        ///   预留，预约
        /// </summary>
        public Brush Reserved
        {
            get
            {
                DrawingGroup group = new DrawingGroup();
                DrawingBrush brush = new DrawingBrush(group);
                // Same recipe, with the reserved mark as the overlay.
                group.Children.Add(new GeometryDrawing
                {
                    Brush = SeatsBrush.NormalBrush,
                    Geometry = SeatsTypesGeometry.Normal,
                });
                group.Children.Add(new GeometryDrawing
                {
                    Brush = SeatsBrush.PatternBrush,
                    Geometry = SeatsStatusGeometry.Reserved,
                });
                return brush;
            }
        }

        /// <summary>
        ///   POS预约
        /// </summary>
        public Brush PosBooking
        {
            get
            {
                DrawingGroup group = new DrawingGroup();
                DrawingBrush brush = new DrawingBrush(group);
                // Same recipe, with the POS booking mark as the overlay.
                group.Children.Add(new GeometryDrawing
                {
                    Brush = SeatsBrush.NormalBrush,
                    Geometry = SeatsTypesGeometry.Normal,
                });
                group.Children.Add(new GeometryDrawing
                {
                    Brush = SeatsBrush.PatternBrush,
                    Geometry = SeatsStatusGeometry.PosBooking,
                });
                return brush;
            }
        }

        /// <summary>
        ///   残疾席
        /// </summary>
        public Brush Disability
        {
            get
            {
                DrawingGroup group = new DrawingGroup();
                DrawingBrush brush = new DrawingBrush(group);
                group.Children.Add(new GeometryDrawing
                {
                    Brush = SeatsBrush.NormalBrush,
                    Geometry = SeatsTypesGeometry.Normal,
                });
                // This overlay comes from SeatsTypesGeometry, not SeatsStatusGeometry, so this
                // swatch marks a seat type rather than a seat status.
                group.Children.Add(new GeometryDrawing
                {
                    Brush = SeatsBrush.PatternBrush,
                    Geometry = SeatsTypesGeometry.Disability,
                });
                return brush;
            }
        }

        /// <summary>
        ///   包厢矩形座位
        /// </summary>
        public Brush Box
        {
            get
            {
                DrawingGroup group = new DrawingGroup();
                DrawingBrush brush = new DrawingBrush(group);
                group.Children.Add(new GeometryDrawing
                {
                    Brush = SeatsBrush.NormalBrush,
                    Geometry = SeatsTypesGeometry.Normal,
                });
                // Seat-type overlay, as with Disability: the box shape is drawn in the pattern
                // brush over the plain seat.
                group.Children.Add(new GeometryDrawing
                {
                    Brush = SeatsBrush.PatternBrush,
                    Geometry = SeatsTypesGeometry.Box,
                });
                return brush;
            }
        }

        /// <summary>
        ///   情侣座2人
        /// </summary>
        public Brush TwoSeats
        {
            get
            {
                DrawingGroup group = new DrawingGroup();
                DrawingBrush brush = new DrawingBrush(group);
                group.Children.Add(new GeometryDrawing
                {
                    Brush = SeatsBrush.NormalBrush,
                    Geometry = SeatsTypesGeometry.Normal,
                });
                // Only the left-hand paired-seat geometry is overlaid here; no seat numbers are
                // drawn, unlike ThreeSeats.
                group.Children.Add(new GeometryDrawing
                {
                    Brush = SeatsBrush.PatternBrush,
                    Geometry = SeatsTypesGeometry.LoversLeft,
                });
                return brush;
            }
        }

        /// <summary>
        ///   情侣座3人
        /// </summary>
        public Brush ThreeSeats
        {
            get
            {
                DrawingGroup group = new DrawingGroup();
                DrawingBrush brush = new DrawingBrush(group);
                // The base is the three-seat geometry, not the plain seat shape, and it is filled
                // with the normal brush. The digits are drawn on top of it.
                group.Children.Add(new GeometryDrawing
                {
                    Brush = SeatsBrush.NormalBrush,
                    Geometry = SeatsTypesGeometry.ThreeSeats,
                });
                //组成情侣座的座位号，位置顺序：123
                group.Children.Add(new GeometryDrawing
                {
                    Brush = SeatMapUserControl.StaticSeatNumberColor,
                    Geometry = SeatMapUserControl.TextGeometrys["1"],
                });
                // The shared geometry is cloned so that setting a Transform changes only this copy
                // and not the cached entry in TextGeometrys. Digit "1" needs no shift, so the
                // cached geometry is used as it is.
                var g2 = SeatMapUserControl.TextGeometrys["2"].CloneCurrentValue();
                // Digits are spaced 48 units apart: "1" sits at x 0, "2" at 48 and "3" at 96,
                // following the seat order 1-2-3.
                g2.Transform = new TranslateTransform(48, 0);
                // The freeze comes after the transform is set, because a frozen geometry can no
                // longer be modified.
                g2.Freeze();
                group.Children.Add(new GeometryDrawing
                {
                    Brush = SeatMapUserControl.StaticSeatNumberColor,
                    Geometry = g2,
                });
                var g3 = SeatMapUserControl.TextGeometrys["3"].CloneCurrentValue();
                // Twice the 48-unit step, which puts "3" over the third seat.
                g3.Transform = new TranslateTransform(96, 0);
                g3.Freeze();
                group.Children.Add(new GeometryDrawing
                {
                    Brush = SeatMapUserControl.StaticSeatNumberColor,
                    Geometry = g3,
                });
                // The returned brush draws four layers: the three-seat shape, then the digits 1, 2
                // and 3 in the seat-number colour.
                return brush;
            }
        }
    }
}
