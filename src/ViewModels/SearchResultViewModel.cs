/*
 * Runs keyword searches and keeps each distinct search as a filter chip. AddFilter and
 * FilterSelectCommand both make one filter the only active one, set it as CurrentFilter and call
 * searchProcess. searchProcess sends the query through SearchKeywordService and copies its page of
 * results into SearchResultCollection. When that collection asks for more items, searchProcess
 * runs again with a null query to fetch the next page of the service's current keyword. In design
 * mode, sample results and two sample filters are loaded instead, and no service is created.
 */
using KTour.Common;
using KTour.Interfaces;
using KTour.Models;
using KTour.OpenAPI;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using Windows.ApplicationModel;
using Windows.UI.Xaml.Navigation;

namespace KTour.ViewModels
{
    public class SearchResultViewModel : BindableBase
    {
        #region - 0. PropertyChanged

        private string queryText;
        public string QueryText
        {
            get { return queryText; }
            set { queryText = value; OnPropertyChanged("QueryText"); }
        }

        private SearchFilterModel currentFilter;
        public SearchFilterModel CurrentFilter
        {
            get { return currentFilter; }
            set { currentFilter = value; OnPropertyChanged("CurrentFilter"); }
        }

        private ObservableCollection<SearchFilterModel> searchFilterCollection;
        /// <summary>
        /// 앱에서 검색했던 키워드를 누적해서 계속 보여줍니다.
        /// </summary>
        public ObservableCollection<SearchFilterModel> SearchFilterCollection
        {
            get { return searchFilterCollection; }
            set { searchFilterCollection = value; OnPropertyChanged("SearchFilterCollection"); }
        }

        /// <summary>
        /// Created only outside design mode, so every use of it depends on that branch having run.
        /// </summary>
        SearchKeywordService searchS;
        /// <summary>
        /// An incremental-loading collection whose HasMoreItems and IsBusy are set by searchProcess
        /// after each page.
        /// </summary>
        public CommonILC<IResultBaseModel> SearchResultCollection { get; set; }
        #endregion

        #region - 1. Constructors -
        public SearchResultViewModel()
        {
            SearchFilterCollection = new ObservableCollection<SearchFilterModel>();
            SearchResultCollection = new CommonILC<IResultBaseModel>();

            if (DesignMode.DesignModeEnabled == false)
            {
                searchS = new SearchKeywordService();

                // 스크롤 이벤트 처리
                SearchResultCollection.LoadMoreItemsEvent += (s, e) =>
                {
                    // Load-more requests are ignored until some search has set the service's
                    // keyword.
                    if (searchS.Keyword != null && searchS.Keyword.Length > 0)
                    {
                        // 현재 진행 사항과 상관없이 무조건 요청하기, 간단하게 무조건 요청, 2013-05-15
                        // 데이터를 요청한다
                        Functions.InvokeIfRequiredAsync(Functions.BaseContext, (_) =>
                            {
                                // A null query lets the service go on with its stored keyword, and
                                // the call runs through the base context.
                                searchProcess(null);
                            },null);
                    }
                };
            }
            else
            {
                // 여기서는 최소한의 데이타
                // 디자이너 모드에서는 ServerModel이 되지 않는다
                var searchTempCollection = Design.DesignData.ResultBaseCollection();
                foreach (var item in searchTempCollection)
                {
                    SearchResultCollection.Add(item);
                }

                SearchFilterCollection.Add(new SearchFilterModel("테스트", 1000, true));
                SearchFilterCollection.Add(new SearchFilterModel("테스트2", 2000, false));
                // The quotation marks match the ones AddFilter puts around the query text.
                QueryText = "“" + "테스트" + "”";
            }
        }
        #endregion


        #region - 2. Method -

        /// <summary>
        /// 검색어로 결과를 가져오는 부분, UI부분과 분리함.
        /// </summary>
        /// <param name="queryText"></param>
        public void AddFilter(string queryText)
        {
            // Null or empty input is ignored, and no filter is added.
            if (queryText != null && queryText != "")
            {
                // If a filter with the same query already exists, nothing happens: no new chip is
                // added and no search is run.
                if (SearchFilterCollection.Count(p => p.Query == queryText) == 0)
                {
                    QueryText = "“" + queryText + "”";
                    // Select is lazy, so Count forces it to enumerate and set Active to false on
                    // each existing filter.
                    SearchFilterCollection.Select(filter => filter.Active = false).Count();
                    // The count starts at 0 and is filled in from TotalCount once the search
                    // returns.
                    SearchFilterModel searchFilter = new SearchFilterModel(queryText, 0, true);
                    CurrentFilter = searchFilter; // 현재 조회한 내역으로 CurrentFilter 설정함.
                    SearchFilterCollection.Add(searchFilter);

                    searchProcess(CurrentFilter.Query);
                }
            }
        }


        /// <summary>
        /// 검색을 요청하고 결과를 목록에 추가함
        /// </summary>
        /// <param name="query"></param>
        async void searchProcess(string query)
        {
            // If a request is already in flight, this call is dropped and not queued.
            if(searchS.IsBusy == false)
            {
                await searchS.Send(query);

                // A first page replaces the earlier results, while later pages are appended.
                if (searchS.PageNo == 1)
                    SearchResultCollection.Clear();

                foreach (var item in searchS.ResultCollection)
                {
                    SearchResultCollection.Add(item);
                }

                // For example, TotalPage 3 with PageNo 1 gives true, and PageNo 3 gives false,
                // which stops further load-more calls.
                SearchResultCollection.HasMoreItems = searchS.TotalPage > searchS.PageNo ? true : false;
                SearchResultCollection.IsBusy = false;

                // The count is written to whichever filter is current when the response arrives.
                CurrentFilter.Count = searchS.TotalCount;
            }
           
        }
        #endregion

        // 필터를 선택했을 경우
        #region - 3. Command -

        private DelegateCommand filterSelectCommand;
        public DelegateCommand FilterSelectCommand
        {
            get
            {
                // The command is created on first access and the same instance is returned
                // afterwards.
                if (filterSelectCommand == null)
                {
                    filterSelectCommand = new DelegateCommand(args =>
                    {
                        SearchFilterModel selectedFilter = args as SearchFilterModel;

                        if (selectedFilter != null)
                        {
                            SearchFilterCollection.Select(filter => filter.Active = false).Count(); // Active 모두 False 로.
                            selectedFilter.Active = true;
                            CurrentFilter = selectedFilter;
                            // Selecting a filter always runs its search again, even if it was
                            // already active.
                            searchProcess(CurrentFilter.Query);
                        }
                    });
                }
                return filterSelectCommand;
            }
        }
        #endregion

        #region - 4. Functions -

        public void ItemClick(object item)
        {
            var model = item as ResultBaseModel;

            if (model != null)
            {
                // The navigation parameter joins three fields with pipes, for example ContentId
                // 100, ContentTypeId 12 and Title "A" give "100|12|A".
                Functions.NavigationPage(typeof(Views.DetailView), model.ContentId + "|" + model.ContentTypeId + "|" + model.Title);
            }
        }

        #endregion
    }

}
