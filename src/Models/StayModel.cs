/*
 * Carries three string values alongside whatever ResultBaseModel holds, each through a plain
 * property over its own private field.
 */
namespace KTour.Models
{
    public class StayModel : ResultBaseModel
    {
        private string _GoodStay;
        /// <summary>
        /// The setters store any value, null included, without change.
        /// </summary>
        public string GoodStay
        {
            get { return _GoodStay; }
            set { _GoodStay = value; }
        }

        private string _Hanok;
        public string Hanok
        {
            get { return _Hanok; }
            set { _Hanok = value; }
        }

        private string _Benikia;
        public string Benikia
        {
            get { return _Benikia; }
            set { _Benikia = value; }
        }
    }
}
