/*
 * Extends ResultBaseModel with an event's start and end dates.
 */
namespace KTour.Models
{
    public class FestivalModel : ResultBaseModel
    {
        /// <summary>
        /// Dates stay as strings with no format check, so ordering or range tests need parsing
        /// first.
        /// </summary>
        private string _EventStartDate;
        public string EventStartDate
        {
            get { return _EventStartDate; }
            set { _EventStartDate = value; }
        }

        private string _EventEndDate;
        public string EventEndDate
        {
            get { return _EventEndDate; }
            set { _EventEndDate = value; }
        }
    }
}
