/*
 * Serves as the abstract base for each API client that fetches a list of T. It keeps the request
 * template, the result list and paging state, with defaults of 30 rows per page, page 1 and an
 * Arrange value of "C". Subclasses set ServiceUri in their constructor and implement Send, which
 * fills ResultCollection. TotalPage is recomputed by the base's own PropertyChanged handler
 * whenever TotalCount is assigned.
 */
using KTour.Common;
using System.Collections.ObjectModel;
using System.Threading.Tasks;

namespace KTour.OpenAPI
{
    public abstract class BaseService<T> : BindableBase
    {
        public BaseService()
        {
            ResultCollection = new ObservableCollection<T>();
            ServiceUri = "";
            NumOfRows = 30;
            Arrange = "C";
            PageNo = 1;

            // The handler is attached in the constructor, so TotalPage tracks every later
            // TotalCount assignment; it is not recomputed when NumOfRows changes, so NumOfRows
            // must be set before TotalCount.
            PropertyChanged += (s, e) =>
            {
                switch (e.PropertyName)
                {
                    case "TotalCount":
                        if(TotalCount > 0)
                        {
                            // Ceiling division: TotalCount 65 with NumOfRows 30 gives 65 / 30 = 2,
                            // remainder 5, so TotalPage becomes 3. NumOfRows must not be zero here
                            // or the division throws.
                            TotalPage = (TotalCount / NumOfRows);
                            if (TotalCount % NumOfRows > 0)
                                TotalPage += 1;
                        }                            
                        else
                        {
                            // A zero or negative count gives no pages.
                            TotalPage = 0;
                        }
                        break;
                }
            };
        }

        /// <summary>
        /// Send takes one text argument whose meaning each subclass defines; AreaService treats it
        /// as an area code.
        /// </summary>
        public abstract Task Send(string para);

        private string _ServiceUri;
        public string ServiceUri
        {
            get { return _ServiceUri; }
            set { _ServiceUri = value; }
        }

        private ObservableCollection<T> resultCollection;
        public ObservableCollection<T> ResultCollection
        {
            get { return resultCollection; }
            // Replacing the collection, not editing it, is what raises the ResultCollection
            // notification.
            set
            {
                resultCollection = value;
                OnPropertyChanged("ResultCollection");
            }
        }

        private string _ResultCode;
        public string ResultCode
        {
            get { return _ResultCode; }
            set { _ResultCode = value; }
        }

        private string _ResultMsg;
        public string ResultMsg
        {
            get { return _ResultMsg; }
            set { _ResultMsg = value; }
        }

        private int _NumOfRows;
        public int NumOfRows
        {
            get { return _NumOfRows; }
            set { _NumOfRows = value; }
        }

        private int pageNo;
        public int PageNo
        {
            get { return pageNo; }
            set
            {
                pageNo = value;
                OnPropertyChanged("PageNo");
            }
        }

        private int totalCount;
        public int TotalCount
        {
            get { return totalCount; }
            set
            {
                totalCount = value;
                OnPropertyChanged("TotalCount");
            }
        }

        private int _TotalPage;
        public int TotalPage
        {
            get { return _TotalPage; }
            set { _TotalPage = value; }
        }

        private string _Arrange;
        public string Arrange
        {
            get { return _Arrange; }
            set { _Arrange = value; }
        }
    }
}
