using System;
using GalaSoft.MvvmLight;

namespace SolnoVo.Modules.Ticket.Model
{
    /// <summary>
    /// One entry of the schedule screen's left list: a film (film and time modes) or a hall (hall
    /// mode) with its first showing of the day. IsChecked notifies, because the time mode's check
    /// boxes bind to it and the view model sets it.
    /// </summary>
    public class LeftScheduleModel : ViewModelBase
    {
        private bool _isChecked;

        public string FilmName { get; set; }

        public string FilmShortName { get; set; }

        public string FilmCode { get; set; }

        public string Language { get; set; }

        public string Dimensional { get; set; }

        public string HallCode { get; set; }

        public string HallName { get; set; }

        public DateTime ShowDateTime { get; set; }

        public bool IsChecked
        {
            get { return _isChecked; }
            set { Set(() => IsChecked, ref _isChecked, value); }
        }
    }
}
