using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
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
            Assert.Equal(0, app.End());
            Assert.Contains("<Frame Key=\"AppFrame\">KTour.Views.FestivalView", File.ReadAllText(Path.Combine(folder, "_sessionState.xml")));
        }

        [Fact]
        public void Failed_requests_end_in_the_app_notice_and_the_app_goes_on()
        {
            var unused = new TcpListener(IPAddress.Loopback, 0);
            unused.Start();
            string deadProxy = "http://" + unused.LocalEndpoint;
            unused.Stop();

            var app = new AppProcess(Directory.CreateTempSubdirectory().FullName, deadProxy);
            app.WaitFor("Navigated to FestivalView");
            app.WaitFor("[알림] 오류");
            app.Type("축제");
            app.WaitFor("Navigated to SearchResultView (축제)");
            Assert.Equal(0, app.End());
        }

        [Fact]
        public void First_launch_fills_the_code_table_from_the_server_and_a_later_one_opens_it_asking_nothing()
        {
            string folder;
            using (var first = new AppRun())
            {
                folder = first.Folder;
                // tourapi.json: 48 sigungu in the 17 areas; 18 second-level and 42 third-level categories.
                first.Until(() => first.Locator.DatabaseVM.CodeMST.Count(p => p.ValueString == "SiGunGu") == 48
                    && first.Locator.DatabaseVM.CodeMST.Count(p => p.ValueString == "CategoryCode" && p.ParentCode.Length == 5) == 42);
                Assert.Equal(18, first.Ui(() => first.Locator.DatabaseVM.CodeMST.Count(p => p.ValueString == "CategoryCode" && p.ParentCode.Length == 3)));
                Assert.Contains(first.Ui(() => first.Locator.DatabaseVM.CodeMST.ToList()), p => p.ParentCode == "1" && p.Name == "종로구");
                first.Until(() => File.ReadAllText(Path.Combine(folder, "KTourDb", typeof(CodeModel).FullName + ".json")).Contains("A02070200"));
            }

            int asked = TourApiHost.Requests.Count;
            using (var second = new AppRun(folder: folder))
            {
                second.Until(() => second.Locator.FestivalVM.GroupCollection.Count == 2);
                Assert.Equal(37 + 48 + 60, second.Ui(() => second.Locator.DatabaseVM.CodeMST.Count));
                Assert.DoesNotContain(TourApiHost.Requests.Skip(asked), path => path.EndsWith("areaCode") || path.EndsWith("categoryCode"));
            }
        }
    }
}
