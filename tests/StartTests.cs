/*
 * Launch tests that span several app runs. Two tests start KTour.dll as a separate process and
 * read its output and saved files; the third runs AppRun twice on one folder. Together they check
 * that suspension writes the frame's navigation state to _sessionState.xml and that failed
 * requests print a notice while the app goes on. They also check that codes fetched at first
 * launch are stored under KTourDb and reopened later without asking the server again.
 */
using System;
using System.IO;
using System.Linq;
using KTour.Models;
using Xunit;

namespace KTour.Tests
{
    public class StartTests
    {
        [Fact]
        public void Launch_reaches_FestivalView_and_the_suspension_saves_the_navigation_state()
        {
            string folder = Directory.CreateTempSubdirectory().FullName;
            var app = new AppProcess(folder);
            app.WaitFor("Navigated to FestivalView");
            // End closes the app's input, and a clean exit returns 0.
            Assert.Equal(0, app.End());
            Assert.Contains("<Frame Key=\"AppFrame\">KTour.Views.FestivalView", File.ReadAllText(Path.Combine(folder, "_sessionState.xml")));
        }

        [Fact]
        public void Failed_requests_end_in_the_app_notice_and_the_app_goes_on()
        {
            string folder = Directory.CreateTempSubdirectory().FullName;
            // With a proxy where nothing listens, every request of this run fails.
            var app = new AppProcess(folder, TourApiHost.DeadProxy());
            app.WaitFor("Navigated to FestivalView");
            app.WaitFor("[알림] 오류");
            app.Type("축제");
            app.WaitFor("Navigated to SearchResultView (축제)");
            Assert.Equal(0, app.End());

            // The codes that the server could not give are asked for at the next launch.
            using var later = new AppRun(folder: folder);
            // The later run reuses the folder with the working server and ends with the full
            // table. Here 60 is the 18 + 42 categories.
            Assert.Equal(37 + 48 + 60, later.Ui(() => later.Locator.DatabaseVM.CodeMST.Count));
        }

        [Fact]
        public void First_launch_fills_the_code_table_from_the_server_and_a_later_one_opens_it_asking_nothing()
        {
            string folder;
            using (var first = new AppRun())
            {
                folder = first.Folder;
                // tourapi.json: 48 sigungu in the 17 areas; 18 second-level and 42 third-level categories, all there when the first page shows.
                var codes = first.Ui(() => first.Locator.DatabaseVM.CodeMST.ToList());
                Assert.Equal((48, 18, 42), (codes.Count(p => p.ValueString == "SiGunGu"), codes.Count(p => p.ValueString == "CategoryCode" && p.ParentCode.Length == 3),
                    codes.Count(p => p.ValueString == "CategoryCode" && p.ParentCode.Length == 5)));
                Assert.Contains(codes, p => p.ParentCode == "1" && p.Name == "종로구");
                Assert.Contains("A02070200", File.ReadAllText(Path.Combine(folder, "KTourDb", typeof(CodeModel).FullName + ".json")));
            }

            // The request count is taken before the second launch, so Skip(asked) leaves only the
            // paths the second app sent.
            int asked = TourApiHost.Requests.Count;
            using (var second = new AppRun(folder: folder))
            {
                // The second app is waited on until both festival groups exist, so its start-up
                // requests have been sent before the log is read.
                second.Until(() => second.Locator.FestivalVM.GroupCollection.Count == 2);
                Assert.Equal(37 + 48 + 60, second.Ui(() => second.Locator.DatabaseVM.CodeMST.Count));
                Assert.DoesNotContain(TourApiHost.Requests.Skip(asked), path => path.EndsWith("areaCode") || path.EndsWith("categoryCode"));
            }
        }
    }
}
