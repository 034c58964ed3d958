/*
 * Basic film details: full and short name, film code, language, duration as an integer,
 * dimensional format and size text.
 */
namespace SolnoVo.Contract.Models.Ticket
{
    public class FilmModel
    {
        public string Name { get; set; }

        public string ShortName { get; set; }

        public string FilmCode { get; set; }

        public string Language { get; set; }

        public int Duration { get; set; }

        public string Dimensional { get; set; }

        public string Size { get; set; }
    }
}
