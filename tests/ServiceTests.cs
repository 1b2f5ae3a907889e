using System.Linq;
using KTour.OpenAPI;
using Xunit;

namespace KTour.Tests
{
    public class ServiceTests
    {
        [Fact]
        public void A_search_that_the_server_refuses_ends_in_the_app_notice()
        {
            Assert.NotNull(TourApiHost.Proxy);
            var service = new SearchKeywordService();
            string printed = TourApiHost.Printed(() => service.Send(""));
            Assert.Contains("조회 중 오류가 발생했습니다.\nNO_MANDATORY_REQUEST_PARAMETERS_ERROR", printed);
            Assert.Equal("11", service.ResultCode);
            Assert.Empty(service.ResultCollection);
        }

        [Fact]
        public void BaseService_counts_pages_from_the_total_and_the_rows()
        {
            var service = new FestivalService { NumOfRows = 7 };
            service.TotalCount = 14;
            Assert.Equal(2, service.TotalPage);
            service.TotalCount = 15;
            Assert.Equal(3, service.TotalPage);
            service.TotalCount = 0;
            Assert.Equal(0, service.TotalPage);
        }
    }
}
