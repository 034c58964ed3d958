/*
 * Holds a product configuration whose constructor presets Type to the Normal constant and Theme to
 * "Default". ProductConstants defines the two Type strings.
 */
namespace SolnoVo.Contract.Models.More
{
    public class ProductConfigModel
    {
        public string Type { get; set; }
        public string Theme { get; set; }

        public ProductConfigModel()
        {
            Type = ProductConstants.Normal;
            Theme = "Default";
        }
    }

    public class ProductConstants
    {
        public const string Normal = "Normal";
        public const string Customize = "Customize";
    }
}
