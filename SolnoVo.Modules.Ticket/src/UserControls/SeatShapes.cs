using System.Windows.Media;

namespace SolnoVo.Modules.Ticket
{
    /// <summary>
    /// Fills shared by the seat map and its legend. All are frozen, so the worker threads that
    /// build the map can use them.
    /// </summary>
    public static class SeatsBrush
    {
        /// <summary>Seat with no area colour.</summary>
        public static readonly Brush NormalBrush = Frozen(Color.FromRgb(0xB0, 0xB0, 0xB0));

        /// <summary>Fill of a seat selected by this till.</summary>
        public static readonly Brush SelectedBrush = Frozen(Color.FromRgb(0x2E, 0x8B, 0x57));

        /// <summary>Status and type marks drawn over a seat.</summary>
        public static readonly Brush PatternBrush = Frozen(Colors.White);

        private static Brush Frozen(Color color)
        {
            var brush = new SolidColorBrush(color);
            brush.Freeze();
            return brush;
        }
    }

    /// <summary>
    /// Seat outlines. A single seat takes a 48-unit cell; a three-seat block spans three cells
    /// (144 units), so its column labels step 48 units.
    /// </summary>
    public static class SeatsTypesGeometry
    {
        public static readonly Geometry Normal = SeatGeometry.Of("M4,2 H42 V40 H4 Z");

        public static readonly Geometry ThreeSeats = SeatGeometry.Of("M4,2 H138 V40 H4 Z");

        /// <summary>Left half of a couple seat: a bar along its right edge.</summary>
        public static readonly Geometry LoversLeft = SeatGeometry.Of("M36,8 H40 V34 H36 Z");

        /// <summary>Right half of a couple seat: a bar along its left edge.</summary>
        public static readonly Geometry LoversRight = SeatGeometry.Of("M6,8 H10 V34 H6 Z");

        public static readonly Geometry Disability = SeatGeometry.Of("M23,8 A3,3 0 1 1 23,14 A3,3 0 1 1 23,8 Z M20,16 H26 V26 H32 V30 H20 Z");

        /// <summary>Box seat: a frame inside the seat.</summary>
        public static readonly Geometry Box = SeatGeometry.Of("M8,6 H38 V36 H8 Z M12,10 V32 H34 V10 Z");
    }

    /// <summary>
    /// Status marks drawn over a seat, placed in the first 48-unit cell; the converter shifts
    /// copies for the other cells of a three-seat block.
    /// </summary>
    public static class SeatsStatusGeometry
    {
        public static readonly Geometry Selected = SeatGeometry.Of("M10,20 L14,16 L20,24 L32,10 L36,14 L20,32 Z");

        public static readonly Geometry ThreeSelected = SeatGeometry.Of("M58,20 L62,16 L68,24 L80,10 L84,14 L68,32 Z");

        public static readonly Geometry Sold = SeatGeometry.Of("M10,12 L14,8 L23,17 L32,8 L36,12 L27,21 L36,30 L32,34 L23,25 L14,34 L10,30 L19,21 Z");

        public static readonly Geometry SoldOther = SeatGeometry.Of("M10,19 H36 V23 H10 Z M21,8 H25 V34 H21 Z");

        public static readonly Geometry SoldOtherChannel = SeatGeometry.Of("M10,10 H36 V14 H10 Z M10,28 H36 V32 H10 Z");

        public static readonly Geometry OrderOtherChannel = SeatGeometry.Of("M23,8 A13,13 0 1 1 22.9,8 Z M23,12 A9,9 0 1 0 23.1,12 Z");

        public static readonly Geometry Lock = SeatGeometry.Of("M14,18 H32 V34 H14 Z M17,18 V12 A6,6 0 0 1 29,12 V18 H26 V12 A3,3 0 0 0 20,12 V18 Z");

        public static readonly Geometry Damaged = SeatGeometry.Of("M10,19 H36 V23 H10 Z");

        public static readonly Geometry Reserved = SeatGeometry.Of("M14,8 H28 A7,7 0 0 1 28,22 H18 V34 H14 Z M18,12 V18 H28 A3,3 0 0 0 28,12 Z");

        public static readonly Geometry PosBooking = SeatGeometry.Of("M14,8 H26 A6,6 0 0 1 26,20 A7,7 0 0 1 26,34 H14 Z M18,12 V17 H26 A2.5,2.5 0 0 0 26,12 Z M18,23 V30 H26 A3.5,3.5 0 0 0 26,23 Z");
    }

    internal static class SeatGeometry
    {
        internal static Geometry Of(string path)
        {
            var geometry = Geometry.Parse(path);
            geometry.Freeze();
            return geometry;
        }
    }
}
