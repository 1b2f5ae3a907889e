/*
 * Drives the app inside this process through AppRun and checks the festival screen. It covers the
 * two groups built at launch, paging through "MoreData" tiles, the month filter chosen in a popup,
 * opening details, and the converters and template selectors the views use. Each test starts its
 * own app and waits with Until for view-model collections to fill. It reads view-model state
 * through Ui so that the reads run on the app's UI thread. Group is the shared way in: it blocks
 * until a group with the given code exists, then returns that group.
 */
using System;
using System.Linq;
using KTour.Common;
using KTour.Converters;
using KTour.Models;
using KTour.UserControls;
using KTour.ViewModels;
using KTour.Views;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Media;
using Xunit;

namespace KTour.Tests
{
    public class FestivalTests
    {
        private static GroupModel<FestivalModel> Group(AppRun app, string code)
        {
            // Until polls on the UI thread for up to 20 seconds. The lookup that follows also runs
            // on the UI thread, so First reads the collection on the thread that fills it.
            app.Until(() => app.Locator.FestivalVM.GroupCollection.Any(g => g.GroupCode == code));
            return app.Ui(() => app.Locator.FestivalVM.GroupCollection.First(g => g.GroupCode == code));
        }

        /// <summary>
        /// Today uses the same yyyyMMdd text as the event dates, so an ordinal string comparison
        /// orders the dates. For example, "20261218" compares as at least "20261201".
        /// </summary>
        private static string Today => DateTime.Now.ToString("yyyyMMdd");

        [Fact]
        public void Launch_shows_the_most_read_and_the_latest_festivals_each_with_a_more_tile()
        {
            using var app = new AppRun();
            var popular = Group(app, "B");
            var latest = Group(app, "C");
            var service = app.Locator.FestivalVM.FestivalS;
            int total = app.Ui(() => service.TotalCount);

            var shown = app.Ui(() => popular.Items.ToList());
            Assert.Equal("인기 행사", popular.GroupName);
            Assert.Equal(8, shown.Count);
            Assert.Contains(shown, f => f.FirstImage == null);
            // Only the first seven items are festivals; the eighth is the more tile, so the date
            // and order checks leave it out.
            Assert.All(shown.Take(7), f => Assert.True(string.CompareOrdinal(f.EventEndDate, Today) >= 0));
            Assert.Equal(shown.Take(7).Select(f => int.Parse(f.ReadCount)).OrderByDescending(n => n), shown.Take(7).Select(f => int.Parse(f.ReadCount)));
            // The page count is a ceiling division by seven festivals per page. With a total of
            // 15, (15 + 6) / 7 = 3, so the tile's title reads "1 / 3".
            Assert.Equal(("MoreData", $"1 / {(total + 6) / 7}"), (shown[7].ContentId, shown[7].Title));

            shown = app.Ui(() => latest.Items.ToList());
            Assert.Equal("최신 행사", latest.GroupName);
            Assert.Equal(20, shown.Count);
            Assert.Equal(shown.Take(19).Select(f => f.ModifiedTime).OrderByDescending(t => t), shown.Take(19).Select(f => f.ModifiedTime));
            // This is the same ceiling, but with 19 festivals per page. With a total of 40, (40 +
            // 18) / 19 = 3.
            Assert.Equal(("MoreData", $"1 / {(total + 18) / 19}"), (shown[19].ContentId, shown[19].Title));
        }

        [Fact]
        public void More_tiles_go_on_right_after_the_last_festival_shown_until_the_last_page()
        {
            using var app = new AppRun();
            var popular = Group(app, "B");
            int total = app.Ui(() => app.Locator.FestivalVM.FestivalS.TotalCount);
            // The loop clicks the last tile while it is a more tile, then re-reads the last item.
            // It stops once the last item is a real festival, which means every page has been
            // loaded.
            for (var tile = app.Ui(() => popular.Items.Last()); tile.ContentId == "MoreData"; tile = app.Ui(() => popular.Items.Last()))
            {
                // A separate local keeps the lambdas below tied to this iteration's tile, apart
                // from the loop variable that the step expression reassigns.
                var clicked = tile;
                app.Ui(() => app.Locator.FestivalVM.ItemClick(clicked));
                // The wait ends only once the clicked tile object has left the group, which shows
                // the next page has replaced it.
                app.Until(() => !popular.Items.Contains(clicked));
            }
            var reads = app.Ui(() => popular.Items.Select(f => int.Parse(f.ReadCount)).ToList());
            // After the last page, the group holds exactly TotalCount festivals with distinct ids,
            // in descending read count, and no more tile is left.
            Assert.Equal(total, reads.Count);
            Assert.Equal(reads.OrderByDescending(n => n), reads);
            Assert.Equal(total, app.Ui(() => popular.Items.Select(f => f.ContentId).Distinct().Count()));
        }

        [Fact]
        public void Month_filter_puts_that_month_first_and_closing_without_a_month_removes_it()
        {
            using var app = new AppRun();
            var vm = app.Locator.FestivalVM;
            Group(app, "C");
            var month = app.Ui(() =>
            {
                // All popup steps run in one UI call, so Single finds exactly the popup that
                // SearchCommand has just opened.
                vm.SearchCommand.Execute(new FrameworkElement());
                var popup = VisualTreeHelper.GetOpenPopups(Window.Current).Single();
                var picker = ((FestivalUC)popup.Child).ViewModel;
                // The first code is expected to be the current month, as the check on "yyyy.MM"
                // below confirms.
                picker.SelectedItem = picker.CodeList[0];
                popup.IsOpen = false;
                return picker.CodeList;
            });
            Assert.Equal(20, month.Count);
            Assert.Equal(DateTime.Now.ToString("yyyy.MM"), month[0].Name);

            var byMonth = Group(app, "A");
            var shown = app.Ui(() => byMonth.Items.ToList());
            var festivals = shown.Where(f => f.ContentId != "MoreData").ToList();
            int total = app.Ui(() => vm.FestivalS.TotalCount);
            // Assert.Same shows the month group was put at index 0, ahead of B and C.
            Assert.Same(byMonth, app.Ui(() => vm.GroupCollection[0]));
            Assert.Equal(month[0].Name + " 행사", byMonth.GroupName);
            // At most 19 festivals are shown. When the month's total is smaller, all of them are
            // shown and no more tile follows, as the last check here expects.
            Assert.Equal(Math.Min(19, total), festivals.Count);
            Assert.Equal(festivals.Select(f => f.EventStartDate).OrderByDescending(d => d), festivals.Select(f => f.EventStartDate));
            // Every listed festival's end date sorts at or after the month code's ValueString in
            // ordinal order.
            Assert.All(festivals, f => Assert.True(string.CompareOrdinal(f.EventEndDate, month[0].ValueString) >= 0));
            Assert.Equal(total > 19, shown.Last().ContentId == "MoreData");

            // This reopens the popup, clears the selection through the locator's FestivalUCVM, and
            // closes the popup. The wait below then expects group A to be gone, leaving B and then
            // C.
            app.Ui(() =>
            {
                vm.SearchCommand.Execute(new FrameworkElement());
                app.Locator.FestivalUCVM.SelectedItem = null;
                VisualTreeHelper.GetOpenPopups(Window.Current).Single().IsOpen = false;
            });
            app.Until(() => vm.GroupCollection.All(g => g.GroupCode != "A"));
            Assert.Equal(new[] { "B", "C" }, app.Ui(() => vm.GroupCollection.Select(g => g.GroupCode).ToArray()));
        }

        [Fact]
        public void Clicking_a_festival_shows_its_details()
        {
            using var app = new AppRun();
            var popular = Group(app, "B");
            var festival = app.Ui(() => popular.Items[0]);
            app.Ui(() => app.Locator.FestivalVM.ItemClick(festival));
            // The wait ends only when the frame shows a DetailView whose view model holds one
            // group.
            app.Until(() => (app.Frame.Content as DetailView)?.DataContext is DetailViewModel vm && vm.GroupCollection.Count == 1);

            var detail = app.Ui(() => (DetailViewModel)((DetailView)app.Frame.Content).DataContext);
            // The detail carries content type "15" for a festival opened from the festival list.
            Assert.Equal((festival.ContentId, "15", festival.Title), (detail.DetailCommon.ContentId, detail.DetailCommon.ContentTypeId, detail.DetailCommon.Title));
            Assert.Null(detail.DetailCommon.FirstImage);
            Assert.Equal("소개", detail.GroupCollection[0].GroupName);
            var intro = detail.GroupCollection[0].Items.Single();
            Assert.Equal("1", intro.Code);
            Assert.Contains($"<div><p><b>행사소개</b></p><p>{detail.DetailCommon.Overview}</p></div>", intro.ValueString);
            Assert.Contains($"<div><p><b>주소</b></p><p>{festival.Addr1}{festival.Addr2}</p></div>", intro.ValueString);

            // The flag flips on any PropertyChanged from the new view model. That event is the
            // sign that its load has reported back.
            bool answered = false;
            var gone = app.Ui(() =>
            {
                // The navigation parameter packs a content id, a content type and a title,
                // separated by '|'. With id "0", the checks below expect no DetailCommon and no
                // groups.
                Functions.NavigationPage(typeof(DetailView), "0|15|없는 행사");
                var vm = (DetailViewModel)((DetailView)app.Frame.Content).DataContext;
                vm.PropertyChanged += (s, e) => answered = true;
                return vm;
            });
            app.Until(() => answered);
            Assert.Equal((null, 0), app.Ui(() => (gone.DetailCommon, gone.GroupCollection.Count)));
        }

        [Fact]
        public void Codes_turn_into_names_and_items_pick_their_templates()
        {
            using var app = new AppRun();
            var resources = Application.Current.Resources;
            // With "Area" as the parameter, code "1" maps to an area name. With no parameter, the
            // converter returns an empty string.
            Assert.Equal("서울", app.Ui(() => new CodeToTextConverter().Convert("1", typeof(string), "Area", null)));
            Assert.Equal("", app.Ui(() => new CodeToTextConverter().Convert("1", typeof(string), null, null)));

            var popular = Group(app, "B");
            var selector = app.Locator.FestivalVM.Selector;
            // At launch, the last item of group B is the more tile, so it gets the more template;
            // a real festival gets the plain one.
            Assert.Same(resources["MoreFestivallItemTemplate"], selector.SelectTemplate(app.Ui(() => popular.Items.Last()), null));
            Assert.Same(resources["FestivallItemTemplate"], selector.SelectTemplate(app.Ui(() => popular.Items[0]), null));

            // A DetailViewModel is built on the UI thread only to reach its Selector.
            var detail = app.Ui(() => new DetailViewModel()).Selector;
            // Codes "1" and "3" share the intro template and "2" gets the picture template. Any
            // other code, or an item that is not a CodeModel, gets null.
            Assert.Same(resources["DetailIntroItemTemplate"], detail.SelectTemplate(new CodeModel { Code = "1" }, null));
            Assert.Same(resources["DetailPictureItemTemplate"], detail.SelectTemplate(new CodeModel { Code = "2" }, null));
            Assert.Same(resources["DetailIntroItemTemplate"], detail.SelectTemplate(new CodeModel { Code = "3" }, null));
            Assert.Null(detail.SelectTemplate(new CodeModel { Code = "4" }, null));
            Assert.Null(detail.SelectTemplate("1", null));
        }
    }
}
