/*
 * Extends ResultBaseModel with a Dist value held as a string.
 */
namespace KTour.Models
{
    public class LocationModel : ResultBaseModel
    {
        private string _Dist;
        public string Dist
        {
            get { return _Dist; }
            set { _Dist = value; }
        }

    }
}
