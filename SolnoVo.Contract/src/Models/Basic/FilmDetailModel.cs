/*
 * Film description data: names in several forms, the introduction, type, director, main actor and
 * country as strings, and picture lists for posters, horizontal posters, actor photos and logos.
 */
namespace SolnoVo.Contract.Models.Basic
{
    using System.Collections.Generic;
    /// <summary>
    /// 电影详情
    /// </summary>
    public class FilmDetailModel
    {
        public string FilmNameEn { get; set; }
        public string FilmAnotherName { get; set; }
        public string FilmName { get; set; }
        public string Introduction { get; set; }
        public string FilmType { get; set; }
        public string Director { get; set; }
        public string Mainactor { get; set; }
        public string Country { get; set; }
        /// <summary>
        /// A picture list is null until it is assigned.
        /// </summary>
        public List<PictureModel> Poster { get; set; }
        public List<PictureModel> HorizontalPoster { get; set; }
        public List<PictureModel> MainactorPhoto { get; set; }
        public List<PictureModel> FilmLogoList { get; set; }
    }
}
