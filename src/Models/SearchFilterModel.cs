/*
 * Represents one search filter with a query, a result count and an active flag, shown through a
 * derived Description text.
 */
using KTour.Common;
using System;

namespace KTour.Models
{
    public class SearchFilterModel : BindableBase
    {
        public SearchFilterModel(string query, int count, bool active = false)
        {
            Query = query;
            Count = count;
            Active = active;
        }

        private string _query;
        public string Query
        {
            get { return _query; }
            // Description depends on Query and Count, so their setters announce it as well, but
            // only when SetProperty reports that the value changed.
            set { if (SetProperty(ref _query, value)) OnPropertyChanged("Description"); }
        }

        private int _count;
        public int Count
        {
            get { return _count; }
            set { if (SetProperty(ref _count, value)) OnPropertyChanged("Description"); }
        }

        private bool _active;
        public bool Active
        {
            get { return _active; }
            set { SetProperty(ref _active, value); }
        }

        public string Description
        {
            // Count uses the "N0" format of the current culture: Query "park" with Count 1234
            // gives "park (1,234)" under an English culture.
            get { return String.Format("{0} ({1})", _query, _count.ToString("N0")); }
        }

        public override string ToString()
        {
            return Description;
        }
    }
}
