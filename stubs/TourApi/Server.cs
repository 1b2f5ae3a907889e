// Stand-in for the TourAPI web service (KorService) that the app calls and these machines can't reach.
// It answers the five XML operations the app uses, from the made-up data in tourapi.json beside it,
// on 127.0.0.1 at the port given as its first argument (8089 by default), also in the proxy form
// that HttpClient sends when http_proxy points at it.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using System.Xml.Linq;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Logging;

namespace TourApi
{
    public class CodeItem
    {
        public string Code { get; set; }
        public string Name { get; set; }
        public List<CodeItem> Children { get; set; } = new List<CodeItem>();
    }

    public class Data
    {
        public List<CodeItem> Areas { get; set; }
        public List<CodeItem> Categories { get; set; }
        public List<Dictionary<string, string>> Contents { get; set; }
    }

    public static class Server
    {
        private static readonly string[] detailOnly = { "homepage", "telname", "zipcode", "overview" };

        public static void Main(string[] args) => Build(args.Length > 0 ? args[0] : "8089").Run();

        public static WebApplication Build(string port)
        {
            var data = JsonSerializer.Deserialize<Data>(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "tourapi.json")),
                new JsonSerializerOptions { PropertyNameCaseInsensitive = true });
            var builder = WebApplication.CreateSlimBuilder();
            builder.Logging.ClearProviders();
            builder.WebHost.UseUrls("http://127.0.0.1:" + port);
            var app = builder.Build();
            app.MapGet("/openapi/service/rest/KorService/{operation}", (string operation, HttpRequest request) => Answer(data, operation, request.Query));
            return app;
        }

        private static IResult Answer(Data data, string operation, IQueryCollection query)
        {
            string Get(string name) => query[name].ToString();
            int rows = int.TryParse(Get("numOfRows"), out var r) ? r : 10;
            int page = int.TryParse(Get("pageNo"), out var p) ? p : 1;
            string required = operation switch { "searchFestival" => "eventStartDate", "searchKeyword" => "keyword", "detailCommon" => "contentId", _ => null };
            if (Get("ServiceKey") == "")
                return Response("30", "SERVICE_KEY_IS_NOT_REGISTERED_ERROR", new XElement[0], rows, page, 0);
            if (required != null && Get(required) == "")
                return Response("11", "NO_MANDATORY_REQUEST_PARAMETERS_ERROR", new XElement[0], rows, page, 0);

            List<XElement> items;
            switch (operation)
            {
                case "areaCode":
                case "categoryCode":
                    var codes = operation == "areaCode" ? data.Areas : data.Categories;
                    foreach (var parent in new[] { Get("areaCode"), Get("cat1"), Get("cat2") }.Where(c => c != ""))
                        codes = codes.FirstOrDefault(c => c.Code == parent)?.Children ?? new List<CodeItem>();
                    items = codes.Select((c, i) => new XElement("item", new XElement("code", c.Code), new XElement("name", c.Name), new XElement("rnum", i + 1))).ToList();
                    break;
                case "searchFestival":
                    items = Arrange(data.Contents.Where(c => c["contenttypeid"] == "15"
                            && string.CompareOrdinal(c["eventenddate"], Get("eventStartDate")) >= 0
                            && (Get("eventEndDate") == "" || string.CompareOrdinal(c["eventstartdate"], Get("eventEndDate")) <= 0)), Get("arrange"));
                    break;
                case "searchKeyword":
                    items = Arrange(data.Contents.Where(c => c["title"].Contains(Get("keyword"))
                            && (Get("contentTypeId") == "" || c["contenttypeid"] == Get("contentTypeId"))), Get("arrange"));
                    break;
                case "detailCommon":
                    items = data.Contents.Where(c => c["contentid"] == Get("contentId"))
                        .Select(c => new XElement("item", c.Select(f => new XElement(f.Key, f.Value)))).ToList();
                    break;
                default:
                    // Any operation other than the five handled above gets a bare 404 from this
                    // stub, with no XML response body, while the real KorService also offers
                    // further operations such as areaBasedList, locationBasedList, detailIntro and
                    // detailImage.
                    return Results.NotFound();
            }
            return Response("0000", "OK", items.Skip((page - 1) * rows).Take(rows), rows, page, items.Count);
        }

        /// <summary>Sorts by arrange (A title, B read count, C modified, D created, newest or highest first) into list items.</summary>
        private static List<XElement> Arrange(IEnumerable<Dictionary<string, string>> contents, string arrange)
        {
            var sorted = arrange switch
            {
                "B" => contents.OrderByDescending(c => int.Parse(c["readcount"])),
                "C" => contents.OrderByDescending(c => c["modifiedtime"], StringComparer.Ordinal),
                "D" => contents.OrderByDescending(c => c["createdtime"], StringComparer.Ordinal),
                _ => contents.OrderBy(c => c["title"], StringComparer.Ordinal),
            };
            return sorted.Select(c => new XElement("item", c.Where(f => !detailOnly.Contains(f.Key)).Select(f => new XElement(f.Key, f.Value)))).ToList();
        }

        private static IResult Response(string code, string message, IEnumerable<XElement> items, int rows, int page, int total)
        {
            var response = new XElement("response",
                new XElement("header", new XElement("resultCode", code), new XElement("resultMsg", message)),
                new XElement("body", new XElement("items", items), new XElement("numOfRows", rows), new XElement("pageNo", page), new XElement("totalCount", total)));
            return Results.Content(response.ToString(), "text/xml; charset=utf-8");
        }
    }
}
