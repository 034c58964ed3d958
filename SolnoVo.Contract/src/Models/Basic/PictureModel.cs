/*
 * A picture described by its type, name and URL, all strings.
 */
namespace SolnoVo.Contract.Models.Basic
{
    public class PictureModel
    {
        public string PicType { get; set; }
        public string PicName { get; set; }
        public string Url { get; set; }
    }
}
