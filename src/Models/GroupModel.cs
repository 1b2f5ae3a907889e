/*
 * Bundles items of type T with a group code and a group name.
 */
using KTour.Common;
using KTour.Interfaces;

namespace KTour.Models
{
    public class GroupModel<T> : BindableBase
    {
        private string _GroupCode;
        private string _GroupName;
        private CommonILC<T> _Items;

        public string GroupCode
        {
            get { return _GroupCode; }
            set { _GroupCode = value; }
        }

        public string GroupName
        {
            get { return _GroupName; }
            set { _GroupName = value; }
        }

        public CommonILC<T> Items
        {
            get { return _Items; }
            set { _Items = value; }
        }

        /// <summary>
        /// Items starts as an empty CommonILC, so it is not null unless a caller sets it so; the
        /// Items setter replaces the whole collection without notification.
        /// </summary>
        public GroupModel()
        {
            Items = new CommonILC<T>();
        }
    }
}
