/*
 * Queries the KorService searchFestival operation for festivals in a date range and maps each
 * returned item into a FestivalModel, reformatting the modified time for display. Send takes
 * "start|end" and stores the parts in EventStartDate and EventEndDate. It combines them with
 * Arrange, PageNo and NumOfRows from BaseService to fill the ServiceUri template. After the
 * download, the XML header and body update ResultCode, ResultMsg, PageNo and TotalCount, and a
 * success code replaces ResultCollection. Because the dates stay on the instance, a later call
 * with a null argument repeats the last date range with the current PageNo.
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
    /// <summary>
    /// TourAPI 4.0 축제 정보
    /// </summary>
    public class FestivalService : BaseService<FestivalModel>
    {
        /// <summary>
        /// Sent as eventStartDate; kept between calls and overwritten only when Send receives a
        /// non-null argument.
        /// </summary>
        private string eventStartDate;
        public string EventStartDate { get { return eventStartDate; } set { eventStartDate = value; } }

        /// <summary>
        /// Sent as eventEndDate, and written as an empty query value when it is empty.
        /// </summary>
        private string eventEndDate;
        public string EventEndDate { get { return eventEndDate; } set { eventEndDate = value; } }

        public FestivalService() : base()
        {
            ServiceUri = "http://api.visitkorea.or.kr/openapi/service/rest/KorService/searchFestival?ServiceKey={0}&eventStartDate={1}&eventEndDate={2}&arrange={3}&listYN=Y&pageNo={4}&numOfRows={5}&MobileOS={6}&MobileApp={7}";
            // Both dates start empty, so a first Send with a null argument queries with empty date
            // parameters.
            EventStartDate = "";
            EventEndDate = "";
        }

        /// <summary>
        /// 한국관광공사_국문_관광정보 서비스 축제 리스트를 조회하여 ObservableCollection으로 Return
        /// </summary>
        /// <param name="para">행사 시작일|행사 종료일</param>
        public override async Task Send(string para)
        {
            using (var client = new HttpClient())
            {
                try
                {
                    // A null argument skips the split and reuses the stored dates. A non-null
                    // argument always replaces both, so passing "D" alone also clears
                    // EventEndDate.
                    if(para != null)
                    {
                        string[] dates = para.Split('|');                                     // -- 전달 받은 parameter를 구분자 '|'로 나눔.
                        EventStartDate = (dates.Count() >= 1) ? dates[0] : "";
                        EventEndDate = (dates.Count() >= 2) ? dates[1] : "";
                    }

                    // PageNo is sent as currently set and is then overwritten by the page number
                    // the response reports.
                    string uri = string.Format(ServiceUri, Functions.ApiKey, EventStartDate, EventEndDate, Arrange, PageNo, NumOfRows, Functions.MobileOS, Functions.MobileApp);

                    // -- Http 통신 시작
                    string data = await client.GetStringAsync(uri);

                    if (!string.IsNullOrEmpty(data))
                    {
                        // -- 내용 파싱
                        XElement xml = XElement.Parse(data);
                        XElement header = xml.Element("header");

                        // -- 결과코드
                        ResultCode = Functions.GetInt(header.Element("resultCode")).ToString();

                        // -- 결과메시지
                        ResultMsg = Functions.GetString(header.Element("resultMsg"));


                        // The body supplies the paging figures, so the PageNo used by the next
                        // request becomes whatever page the service returned.
                        XElement body = xml.Element("body");

                        // -- 페이지번호
                        PageNo = Functions.GetInt(body.Element("pageNo"));

                        // -- 총데이타 수
                        TotalCount = Functions.GetInt(body.Element("totalCount"));

                        // -- 결과코드 단위 처리
                        switch (ResultCode)
                        {
                            case "0":                                                                 // -- 조회 성공
                                // The first Select pairs each item with its display date. The
                                // first eight characters of modifiedtime are parsed as an integer
                                // and formatted with "####-##-##", so a value beginning 12345678
                                // becomes "1234-56-78". A modifiedtime that is shorter than eight
                                // characters or not numeric throws when the collection is built,
                                // and the catch reports it.
                                var fstlist = xml.Descendants("item")
                                             .Select(item => new
                                             {
                                                 item,
                                                 mtime = Convert.ToInt32(Functions.GetString(item.Element("modifiedtime")).Substring(0, 8)).ToString("####-##-##")
                                             }).
                                             Select(d => new FestivalModel
                                             {
                                                 Addr1 = Functions.GetString(d.item.Element("addr1")),                      // 주소
                                                 Addr2 = Functions.GetString(d.item.Element("addr2")),                      // 상세주소
                                                 AreaCode = Functions.GetString(d.item.Element("areacode")),                // 지역코드
                                                 Cat1 = Functions.GetString(d.item.Element("cat1")),                        // 분류1
                                                 Cat2 = Functions.GetString(d.item.Element("cat2")),                        // 분류2 
                                                 Cat3 = Functions.GetString(d.item.Element("cat3")),                        // 분류3
                                                 ContentId = Functions.GetString(d.item.Element("contentid")),              // 컨텐츠 ID
                                                 ContentTypeId = Functions.GetString(d.item.Element("contenttypeid")),      // 컨텐츠 타입 ID(15:축제공연행사) 
                                                 CreateTime = Functions.GetString(d.item.Element("createdtime")),           // 컨텐츠 등록 일
                                                 FirstImage = string.IsNullOrEmpty(Functions.GetString(d.item.Element("firstimage"))) ? null : new Uri(Functions.GetString(d.item.Element("firstimage"))),   // 큰이미지
                                                 FirstImage2 = string.IsNullOrEmpty(Functions.GetString(d.item.Element("firstimage2"))) ? null : new Uri(Functions.GetString(d.item.Element("firstimage2"))), // 작은 이미지 
                                                 ModifiedTime = d.mtime,     // 수정일
                                                 ReadCount = Functions.GetString(d.item.Element("readcount")),              // 조회수 
                                                 SiGunGuCode = Functions.GetString(d.item.Element("sigungucode")),          // 시군구 코드
                                                 Title = Functions.GetString(d.item.Element("title")),                      // 콘텐츠 명
                                                 MapX = Functions.GetString(d.item.Element("mapx")),                        // GIS X 좌표
                                                 MapY = Functions.GetString(d.item.Element("mapy")),                        // GIS Y 좌표
                                                 MLevel = Functions.GetString(d.item.Element("mlevel")),                    // 맵레벨 
                                                 BookTour = Functions.GetString(d.item.Element("booktour")),                // 교과서 여행지 유무
                                                 Tel = Functions.GetString(d.item.Element("tel")),                          // 전화 번호
                                                 EventStartDate = Functions.GetString(d.item.Element("eventstartdate")),    // 행사 시작일
                                                 EventEndDate = Functions.GetString(d.item.Element("eventenddate"))         // 행사 종료일
                                             });


                                // Building the collection runs the deferred mapping, including the
                                // Uri construction for firstimage and firstimage2, which throws on
                                // a non-empty value that is not an absolute URI.
                                ResultCollection = new ObservableCollection<FestivalModel>(fstlist);
                                break;
                            // Result code 22 leaves the previous list unchanged and reports
                            // nothing.
                            case "22":
                                break;
                            default:
                                // Other codes report the service message and empty the list.
                                Functions.MsgBox("조회 중 오류가 발생했습니다.\n" + ResultMsg);
                                ResultCollection.Clear();
                                break;
                        }
                    }
                }
                catch (Exception e)
                {
                    Functions.MsgBox("오류" + e.Message);
                    // Any exception, including one malformed date or URI in a single item, empties
                    // the whole list here rather than keeping earlier results.
                    ResultCollection.Clear();
                }
            }
        }
    }
}
