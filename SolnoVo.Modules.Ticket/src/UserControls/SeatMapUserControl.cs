using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;
using SolnoVo.Contract.Models.Ticket;
using SolnoVo.Modules.Ticket.Model;

namespace SolnoVo.Modules.Ticket.UserControls
{
    /// <summary>
    /// The seat map: each seat of Seats is a rectangle on a canvas at its LeftPx/TopPx, filled by
    /// ConsumeTypeConverter with the seat as the converter parameter. A click on a seat runs
    /// SeatClickCommand with the seat.
    /// </summary>
    public class SeatMapUserControl : UserControl
    {
        /// <summary>Width of one seat cell; a three-seat block spans three.</summary>
        private const double SeatSize = 48;

        public static readonly Brush StaticSeatNumberColor = CreateSeatNumberColor();

        /// <summary>
        /// The seats now drawn. ConsumeTypeConverter looks up the other parts of a three-seat
        /// block here.
        /// </summary>
        public static List<SeatMapInfoModel> SeatMapInfoModels;

        /// <summary>Column labels already turned into outlines, by text.</summary>
        public static readonly Dictionary<string, Geometry> TextGeometrys = new Dictionary<string, Geometry>();

        public static readonly DependencyProperty SeatsProperty = DependencyProperty.Register(
            "Seats", typeof(List<SeatMapInfoModel>), typeof(SeatMapUserControl),
            new PropertyMetadata(null, (d, e) => ((SeatMapUserControl)d).Redraw()));

        public static readonly DependencyProperty SeatClickCommandProperty = DependencyProperty.Register(
            "SeatClickCommand", typeof(ICommand), typeof(SeatMapUserControl));

        private readonly ConsumeTypeConverter _converter = new ConsumeTypeConverter();
        private readonly Canvas _canvas = new Canvas();

        static SeatMapUserControl()
        {
            GetGeometry("1");
            GetGeometry("2");
            GetGeometry("3");
        }

        public SeatMapUserControl()
        {
            Content = new Viewbox { Child = _canvas, StretchDirection = StretchDirection.Both };
        }

        public List<SeatMapInfoModel> Seats
        {
            get { return (List<SeatMapInfoModel>)GetValue(SeatsProperty); }
            set { SetValue(SeatsProperty, value); }
        }

        public ICommand SeatClickCommand
        {
            get { return (ICommand)GetValue(SeatClickCommandProperty); }
            set { SetValue(SeatClickCommandProperty, value); }
        }

        /// <summary>
        /// The outline of a column label, 48 units wide at most so it fits one seat cell.
        /// </summary>
        public static Geometry GetGeometry(string text)
        {
            text = text ?? "";
            lock (TextGeometrys)
            {
                Geometry geometry;
                if (!TextGeometrys.TryGetValue(text, out geometry))
                {
                    var formattedText = new FormattedText(text, CultureInfo.InvariantCulture, FlowDirection.LeftToRight,
                        new Typeface("Arial"), 16, Brushes.Black, 1.0);
                    geometry = formattedText.BuildGeometry(new Point((SeatSize - formattedText.Width) / 2, 12));
                    geometry.Freeze();
                    TextGeometrys[text] = geometry;
                }
                return geometry;
            }
        }

        private static Brush CreateSeatNumberColor()
        {
            var brush = new SolidColorBrush(Colors.Black);
            brush.Freeze();
            return brush;
        }

        private void Redraw()
        {
            _canvas.Children.Clear();
            var seats = Seats;
            SeatMapInfoModels = seats;
            if (seats == null || seats.Count == 0)
            {
                return;
            }

            foreach (var seat in seats)
            {
                var rectangle = new Rectangle
                {
                    Width = seat.SeatType == SeatTypes.TL ? SeatSize * 3 : SeatSize,
                    Height = SeatSize,
                    Tag = seat,
                    Cursor = Cursors.Hand
                };
                Canvas.SetLeft(rectangle, (double)seat.LeftPx);
                Canvas.SetTop(rectangle, (double)seat.TopPx);
                if (!Fill(rectangle, seat))
                {
                    // The second and third parts of a three-seat block are drawn by its first part.
                    continue;
                }
                rectangle.MouseLeftButtonUp += OnSeatClick;
                PropertyChangedEventHandler handler = (s, e) =>
                {
                    if (e.PropertyName == "SeatStatus")
                    {
                        Dispatcher.BeginInvoke((Action)(() => Fill(rectangle, seat)));
                    }
                };
                seat.PropertyChanged += handler;
                _canvas.Children.Add(rectangle);
            }
            _canvas.Width = seats.Max(x => (double)x.LeftPx) + SeatSize * 3;
            _canvas.Height = seats.Max(x => (double)x.TopPx) + SeatSize;
        }

        private bool Fill(Rectangle rectangle, SeatMapInfoModel seat)
        {
            var brush = _converter.Convert(null, typeof(Brush), seat, CultureInfo.CurrentCulture) as Brush;
            rectangle.Fill = brush;
            return brush != null;
        }

        private void OnSeatClick(object sender, MouseButtonEventArgs e)
        {
            var seat = ((FrameworkElement)sender).Tag as SeatMapInfoModel;
            var command = SeatClickCommand;
            if (seat != null && command != null && command.CanExecute(seat))
            {
                command.Execute(seat);
            }
        }
    }
}
