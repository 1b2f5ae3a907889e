/*
 * Calls the OpenAPI service classes directly against the local server, using Printed to capture
 * the notices they write to the console. One test sets HttpClient.DefaultProxy to an address with
 * nothing listening so its requests fail, and restores it in finally because the setting is
 * process-wide. The last test checks only the TotalPage arithmetic.
 */
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using KTour.OpenAPI;
using Xunit;

namespace KTour.Tests
{
    public class ServiceTests
    {
        [Fact]
        public void A_search_that_the_server_refuses_ends_in_the_app_notice()
        {
            // Touching Proxy runs TourApiHost's static constructor, so the server is up and
            // http_proxy is set before the service sends anything.
            Assert.NotNull(TourApiHost.Proxy);
            var service = new SearchKeywordService();
            string printed = TourApiHost.Printed(() => service.Send(""));
            Assert.Contains("조회 중 오류가 발생했습니다.\nNO_MANDATORY_REQUEST_PARAMETERS_ERROR", printed);
            // An empty keyword makes the server answer with result code "11", and no results are
            // kept.
            Assert.Equal("11", service.ResultCode);
            Assert.Empty(service.ResultCollection);
        }

        [Fact]
        public async Task A_request_that_fails_leaves_no_results_of_the_one_before()
        {
            Assert.NotNull(TourApiHost.Proxy);
            var search = new SearchKeywordService();
            var festivals = new FestivalService();
            await search.Send("축제");
            await festivals.Send("20261218");
            Assert.NotEmpty(search.ResultCollection);
            Assert.NotEmpty(festivals.ResultCollection);

            var proxy = HttpClient.DefaultProxy;
            HttpClient.DefaultProxy = new WebProxy(TourApiHost.DeadProxy());
            try
            {
                Assert.Contains("[알림] 오류", TourApiHost.Printed(() => search.Send("경복궁")));
                Assert.Contains("[알림] 오류", TourApiHost.Printed(() => festivals.Send(null)));
            }
            finally { HttpClient.DefaultProxy = proxy; }
            // After a failed request, each service's ResultCollection is empty, even though the
            // earlier request had filled it.
            Assert.Empty(search.ResultCollection);
            Assert.Empty(festivals.ResultCollection);
        }

        [Fact]
        public void BaseService_counts_pages_from_the_total_and_the_rows()
        {
            var service = new FestivalService { NumOfRows = 7 };
            service.TotalCount = 14;
            // TotalPage is the ceiling of TotalCount over NumOfRows: 14 / 7 gives 2, 15 / 7 rounds
            // up to 3, and 0 gives 0.
            Assert.Equal(2, service.TotalPage);
            service.TotalCount = 15;
            Assert.Equal(3, service.TotalPage);
            service.TotalCount = 0;
            Assert.Equal(0, service.TotalPage);
        }
    }
}
