/*
 * Holds a named density as a width and a height, set by the constructor and changeable later
 * through public setters.
 */
namespace SolnoVo.Modules.PrinterService.Printer.Order
{
    public class Density
    {
        public string Name { get; set; }
        public float Width { get; set; }
        public float Height { get; set; }
        public Density(string name, float width, float height)
        {
            this.Name = name;
            this.Height = height;
            this.Width = width;
        }
    }
}
