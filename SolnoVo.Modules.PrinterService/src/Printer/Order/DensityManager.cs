/*
 * Keeps one shared instance that holds a fixed table of named densities and the display's pixels
 * per inch, and scales pixel counts by them. The first read of Instance runs the private
 * constructor, which fills the table, queries the display resolution through GDI and then stores
 * itself in the static field. ConvertX and ConvertY look up a density by name and scale a pixel
 * count by that density's value over the display's pixels per inch. Millimetre rates are derived
 * from the same per-inch values.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace SolnoVo.Modules.PrinterService.Printer.Order
{
    public class DensityManager
    {
        /// <summary>
        /// GetDeviceCaps indexes that return logical pixels per inch along the horizontal and
        /// vertical axes.
        /// </summary>
        const int LOGPIXELSX = 88;
        const int LOGPIXELSY = 90;

        private static DensityManager densityManager;
        private List<Density> Dens;
        private double mmtoPixel_X;
        private double mmtoPixel_Y;
        private int inToPixel_X = 0;
        private int inToPixel_Y = 0;

        [DllImport("gdi32.dll", CharSet = CharSet.Auto)]
        private static extern int GetDeviceCaps(IntPtr hDC, int Index);

        public static DensityManager Instance
        {
            get
            {
                // The result of new is discarded because the constructor itself assigns
                // densityManager.
                if (densityManager == null)
                    new DensityManager();

                return densityManager;
            }
        }

        public List<Density> Densities
        {
            get { return this.Dens; }
        }

        public double MMtoPixel_X
        {
            get { return this.mmtoPixel_X; }
        }
        public double MMtoPixel_Y
        {
            get { return this.mmtoPixel_Y; }
        }

        public int INtoPixel_X
        {
            get { return this.inToPixel_X; }
        }
        public int INtoPixel_Y
        {
            get { return this.inToPixel_Y; }
        }

        /// <summary>
        /// Density must be filled and the pixel rate measured before the instance is published, so
        /// no caller sees it half built.
        /// </summary>
        private DensityManager()
        {
            this.InitializeDensity();
            this.InitializePixelRate();

            densityManager = this;
        }

        private  void InitializeDensity()
        {
            this.Dens = new List<Density>();
            this.Dens.Add(new Density("TM-T88II/T86", 180f, 360f));
            this.Dens.Add(new Density("BA-T500/MT532", 203f, 203f));
            this.Dens.Add(new Density("BTP-203*180", 203f, 180f));
            this.Dens.Add(new Density("BTP-203*406", 203f, 406f));
        }

        public Density GetByName(string name)
        {
            // Matches the exact, case-sensitive name and returns null when no entry has it.
            return this.Dens.Find(density => density.Name == name);
        }

        public float GetWidth(string name)
        {
            Density den = this.GetByName(name);
            // An unknown name yields 0, which makes ConvertX and ConvertY return 0 as well.
            if (den == null)
                return 0;

            return den.Width;
        }

        public float GetHeight(string name)
        {
            Density den = this.GetByName(name);
            if (den == null)
                return 0;

            return den.Height;
        }

        public int ConvertX(string name, int pixel)
        {
            // Truncates toward zero; for "TM-T88II/T86" at 96 pixels per inch, 100 pixels gives
            // 180 * 100 / 96 = 187.5, returned as 187.
            return (int)(GetWidth(name) * pixel / inToPixel_X);
        }

        public int ConvertY(string name, int pixel)
        {
            return (int)(GetHeight(name) * pixel / inToPixel_Y);
        }
        //获取mm转象素的比率
        public void InitializePixelRate()
        {//水平分辨率  垂直分辨率

            // The panel's window handle supplies a screen device context so the display resolution
            // can be read without a visible form.
            Panel panel = new Panel();
            Graphics g = Graphics.FromHwnd(panel.Handle);
            IntPtr ptr = g.GetHdc();
            this.inToPixel_X = GetDeviceCaps(ptr, LOGPIXELSX);
            this.inToPixel_Y = GetDeviceCaps(ptr, LOGPIXELSY);
            // The device context is released only after both axes have been read.
            g.ReleaseHdc(ptr);

            // Divides by 25.4 mm per inch, so 96 pixels per inch gives about 3.78 pixels per
            // millimetre.
            this.mmtoPixel_X = inToPixel_X / 25.4;
            this.mmtoPixel_Y = inToPixel_Y / 25.4;
        }
    }
}
