/*
 * Checks keyword search end to end: a cold start with a query argument, queries typed on the app's
 * input, result paging, switching back to an earlier filter, and opening a result's details.
 * Expected totals come from a separate SearchKeywordService call to the same local server rather
 * than fixed counts. Results waits until the frame shows SearchResultView with exactly the given
 * number of results; 30 is the first page. The last test exercises CommonILC alone.
 */
using System.Linq;
using System.Threading.Tasks;
using KTour.Common;
using KTour.Interfaces;
using KTour.OpenAPI;
using KTour.ViewModels;
using KTour.Views;
using Xunit;

namespace KTour.Tests
{
    public class SearchTests
    {
        private static int Total(string keyword)
        {
            // This blocks on Send and then reads the TotalCount the server reported.
            var service = new SearchKeywordService();
            service.Send(keyword).Wait();
            return service.TotalCount;
        }

        private static SearchResultViewModel Results(AppRun app, int count)
        {
            var vm = app.Locator.SearchResultVM;
            app.Until(() => app.Frame.Content is SearchResultView && vm.SearchResultCollection.Count == count);
            return vm;
        }

        [Fact]
        public void A_cold_start_search_shows_one_active_filter_and_the_first_30_results()
        {
            using var app = new AppRun("축제");
            var vm = Results(app, 30);
            // The navigation state lists the page stack: FestivalView, then SearchResultView with
            // the query as its parameter.
            Assert.Equal("KTour.Views.FestivalView\t\nKTour.Views.SearchResultView\t축제", app.Ui(() => app.Frame.GetNavigationState()));
            var filter = app.Ui(() => vm.SearchFilterCollection.Single());
            Assert.True(filter.Active);
            Assert.Equal($"축제 ({Total("축제")})", filter.Description);
            Assert.All(app.Ui(() => vm.SearchResultCollection.ToList()), r => Assert.Contains("축제", r.Title));
        }

        [Fact]
        public void A_typed_search_adds_the_only_active_filter_and_replaces_the_results()
        {
            using var app = new AppRun();
            app.Type("축제");
            var vm = Results(app, 30);
            app.Type("경복궁");
            app.Until(() => vm.SearchResultCollection.Count == 1);
            Assert.Equal("경복궁", app.Ui(() => vm.SearchResultCollection[0].Title));

            // The test types "축제" again, then an empty line, then a new query. The check below
            // expects three filters, so the repeated query adds no second filter and the empty
            // line adds none.
            app.Type("축제");
            app.Type("");
            app.Type("설악산");
            app.Until(() => vm.SearchFilterCollection.Count == 3 && vm.SearchResultCollection.Count == 1 && vm.SearchResultCollection[0].Title == "설악산 국립공원");
            var filters = app.Ui(() => vm.SearchFilterCollection.Select(f => (f.Query, f.Active)).ToArray());
            Assert.Equal(new[] { ("축제", false), ("경복궁", false), ("설악산", true) }, filters);
        }

        [Fact]
        public void Scrolling_appends_the_next_page_until_the_last()
        {
            using var app = new AppRun("축제");
            var results = Results(app, 30).SearchResultCollection;
            Assert.True(app.Ui(() => results.HasMoreItems));
            int total = Total("축제");
            // A non-null operation shows the load started. The test then waits until the
            // collection holds the full total with no load running.
            Assert.NotNull(results.LoadMoreItemsAsync(30));
            app.Until(() => results.Count == total && !results.IsBusy);
            Assert.False(app.Ui(() => results.HasMoreItems));
            // Distinct ids equal to the count show that no page was appended twice.
            Assert.Equal(results.Count, app.Ui(() => results.Select(r => r.ContentId).Distinct().Count()));
        }

        [Fact]
        public void Selecting_an_earlier_filter_shows_its_results_again_from_the_first_page()
        {
            using var app = new AppRun("축제");
            var vm = Results(app, 30);
            app.Type("경복궁");
            app.Until(() => vm.SearchResultCollection.Count == 1);
            // The first filter, "축제", is selected again on the UI thread; its results come back as
            // a full first page of 30.
            app.Ui(() => vm.FilterSelectCommand.Execute(vm.SearchFilterCollection[0]));
            app.Until(() => vm.SearchResultCollection.Count == 30);
            Assert.Equal(new[] { true, false }, app.Ui(() => vm.SearchFilterCollection.Select(f => f.Active).ToArray()));
            // The filter object is compared by reference, so CurrentFilter must be the same
            // instance, not a copy.
            Assert.Same(app.Ui(() => vm.SearchFilterCollection[0]), vm.CurrentFilter);
        }

        [Fact]
        public void Clicking_a_result_shows_its_details()
        {
            using var app = new AppRun("경복궁");
            var vm = Results(app, 1);
            var result = app.Ui(() => vm.SearchResultCollection[0]);
            app.Ui(() => vm.ItemClick(result));
            app.Until(() => (app.Frame.Content as DetailView)?.DataContext is DetailViewModel detail && detail.GroupCollection.Count == 1);
            var shown = app.Ui(() => (DetailViewModel)((DetailView)app.Frame.Content).DataContext);
            // The detail keeps the clicked result's content id and carries content type "12" for
            // this place.
            Assert.Equal((result.ContentId, "12", "경복궁"), (shown.ContentId, shown.ContentTypeId, shown.DetailCommon.Title));
            Assert.Contains(shown.DetailCommon.Overview, shown.GroupCollection[0].Items[0].ValueString);
        }

        [Fact]
        public void MainViewModel_lists_the_areas_from_the_code_table_by_name()
        {
            using var app = new AppRun();
            var main = app.Locator.MainVM;
            app.Ui(() => main.Init());
            var names = main.AreaCollection.Select(a => a.Name).ToList();
            // The code table yields 17 areas, already sorted by name.
            Assert.Equal(17, names.Count);
            Assert.Equal(names.OrderBy(n => n), names);
            Assert.Contains("서울", names);
        }

        [Fact]
        public async Task While_busy_a_further_load_asks_for_nothing()
        {
            var items = new CommonILC<IResultBaseModel>();
            int asked = 0;
            // The handler counts how many times a load is asked for.
            items.LoadMoreItemsEvent += (s, page) => asked++;
            var first = items.LoadMoreItemsAsync(30);
            // The first load reports 30 items but leaves IsBusy set.
            Assert.Equal(30u, (await first).Count);
            Assert.True(items.IsBusy);
            // While busy, a second call returns null and raises no event, so the count stays at 1.
            Assert.Null(items.LoadMoreItemsAsync(30));
            Assert.Equal(1, asked);
        }
    }
}
