/*
 * Extends ResultBaseModel with a course's schedule and theme, both stored as plain strings whose
 * setters raise no change notification.
 */
using KTour.Common;

namespace KTour.Models
{
    public class CourseModel : ResultBaseModel
    {
        private string _Schedule;
        public string Schedule
        {
            get { return _Schedule; }
            set { _Schedule = value; }
        }

        private string _Theme;
        public string Theme
        {
            get { return _Theme; }
            set { _Theme = value; }
        }
    }
}
