/*
 * Fetches the common detail record for one content item from the KorService detailCommon operation
 * and maps the returned item into a DetailCommonModel. The request asks for default info, images,
 * area and category codes, address, map data, overview text and transport guidance. The caller
 * passes "contentId|contentTypeId", and Send fills the ServiceUri template with those two values.
 * It then parses the XML header into ResultCode and ResultMsg and replaces ResultCollection on
 * success. The IsBusy flag keeps one request in flight per instance: it is set on entry and
 * cleared when the argument is rejected or the request finishes.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.Xml.Linq;
using KTour.Common;
using KTour.Models;
using Windows.Storage;
using System.Net.Http;

namespace KTour.OpenAPI
{
    public class DetailCommonService : BaseService<DetailCommonModel>
    {
        /// <summary>
        /// Set while a request is running, and checked at the top of Send, so overlapping calls on
        /// the same instance are dropped rather than queued.
        /// </summary>
        private bool isBusy;
        public bool IsBusy { get { return this.isBusy; } set { this.isBusy = value; } }

        public DetailCommonService():base()
        {
            // Placeholders in order are key, content ID, content type ID, mobile OS and app name.
            // The YN flags are fixed, so every call requests all optional sections.
            ServiceUri = "http://api.visitkorea.or.kr/openapi/service/rest/KorService/detailCommon?ServiceKey={0}&contentId={1}&contentTypeId={2}&defaultYN=Y&firstImageYN=Y&areacodeYN=Y&catcodeYN=Y&addrinfoYN=Y&mapinfoYN=Y&overviewYN=Y&transGuideYN=Y&MobileOS={3}&MobileApp={4}";
            IsBusy = false;
        }

        public override async Task Send(string para)
        {
            Func<XElement, DetailCommonModel> selector = null;
            // A second Send while one is still awaiting returns at once without touching the
            // results, so the caller sees only the first request's outcome.
            if (IsBusy == true) return;                                              // -- 통신 중일 때 다시 Send 시에는 Return.
            IsBusy = true;

            string[] paras = para.Split('|');                                        // -- 전달 받은 parameter를 구분자 '|'로 나눔.
            // The query needs both the content ID and the type ID. With fewer than two parts the
            // flag is released and nothing is sent, and parts beyond the second are ignored.
            if (paras.Count() < 2)
            {
                IsBusy = false;
                return;
            }

            using (var client = new HttpClient())
            {
                try
                {
                    string uri = string.Format(ServiceUri, Functions.ApiKey, paras[0], paras[1], Functions.MobileOS, Functions.MobileApp);

                    // -- Http 통신 시작
                    var data = await client.GetStringAsync(uri);

                    // An empty response skips parsing and leaves the result properties from the
                    // previous call in place.
                    if (!string.IsNullOrEmpty(data))
                    {
                        // -- 내용 파싱
                        XElement xml = XElement.Parse(data);
                        XElement header = xml.Element("header");

                        // -- 결과코드
                        ResultCode = Functions.GetInt(header.Element("resultCode")).ToString();

                        // -- 결과메시지
                        ResultMsg = Functions.GetString(header.Element("resultMsg"));

                        // Only the header is read here; PageNo and TotalCount are not updated by
                        // this service.
                        switch (ResultCode)
                        {
                            case "0":                                                                 // -- 조회 성공

                                // -- 파라미터로 전달된 컨텐트ID에 의한 결과이므로 결과가 오직 1건만 있음.
                                selector = item => new DetailCommonModel
                                {
                                    ContentId = Functions.GetString(item.Element("contentid")),                    // 콘텐츠ID
                                    ContentTypeId = Functions.GetString(item.Element("contenttypeid")),            // 콘텐츠타입ID
                                    CreateTime = Functions.GetString(item.Element("createdtime")),                 // 등록일
                                    ModifiedTime = Functions.GetString(item.Element("modifiedtime")),              // 수정일

                                    HomePage = Functions.GetString(item.Element("homepage")),
                                    BookTour = Functions.GetString(item.Element("booktour")),
                                    Tel = Functions.GetString(item.Element("tel")),
                                    TelName = Functions.GetString(item.Element("telname")),
                                    FirstImage = string.IsNullOrEmpty(Functions.GetString(item.Element("firstimage"))) ? null : new Uri(Functions.GetString(item.Element("firstimage"))),
                                    FirstImage2 = string.IsNullOrEmpty(Functions.GetString(item.Element("firstimage2"))) ? null : new Uri(Functions.GetString(item.Element("firstimage2"))),
                                    AreaCode = Functions.GetString(item.Element("areacode")),
                                    SiGunGuCode = Functions.GetString(item.Element("sigungucode")),

                                    Cat1 = Functions.GetString(item.Element("cat1")),
                                    Cat2 = Functions.GetString(item.Element("cat2")),
                                    Cat3 = Functions.GetString(item.Element("cat3")),
                                    Addr1 = Functions.GetString(item.Element("addr1")),
                                    Addr2 = Functions.GetString(item.Element("addr2")),

                                    Overview = Functions.GetString(item.Element("overview")),
                                    ZipCode = Functions.GetString(item.Element("zipcode")),
                                    MapX = Functions.GetString(item.Element("mapx")),
                                    MapY = Functions.GetString(item.Element("mapy")),
                                    MLevel = Functions.GetString(item.Element("mlevel")),

                                    WayGuide = Functions.GetString(item.Element("wayguide")),
                                    InsideArea = Functions.GetString(item.Element("insidearea")),
                                    InterArea = Functions.GetString(item.Element("interarea")),
                                    Shuttle = Functions.GetString(item.Element("shuttle"))
                                };

                                var clist = xml.Descendants("item")
                                               .Select(selector);

                                // The Select above is deferred, so each field mapping runs while
                                // this collection is built. That includes the Uri construction for
                                // the image fields, where an empty value becomes null and a
                                // non-empty value that is not an absolute URI throws and ends in
                                // the catch.
                                ResultCollection = new ObservableCollection<DetailCommonModel>(clist);
                                break;
                            // Result code 22 keeps the previous ResultCollection and reports
                            // nothing.
                            case "22":
                                break;
                            default:
                                // Any other result code reports the service message and empties
                                // the collection so earlier detail is not left in it.
                                Functions.MsgBox("조회 중 오류가 발생했습니다.\n" + ResultMsg);
                                ResultCollection.Clear();
                                break;
                        }
                    }
                }
                catch (Exception e)
                {
                    Functions.MsgBox("오류" + e.Message);
                }
                // Reached after both success and a caught exception, so a failed request does not
                // leave the service permanently busy.
                IsBusy = false;
            }
        }
    }
}
