/*
 * Requests the sub-category codes under a one- or two-level category from the KorService
 * categoryCode REST operation and turns each returned item into a CodeModel. Send splits its
 * '|'-separated argument into the two level codes and fills the ServiceUri template inherited from
 * BaseService. It then downloads the XML and copies header and body values into ResultCode,
 * ResultMsg, PageNo and TotalCount. A success code rebuilds ResultCollection, and errors go to
 * Functions.MsgBox instead of being thrown to the caller.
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
    /// TourAPI 4.0 콘텐츠 목록(지역기반, 위치기반, 공통정보, 추가정보, 분류별 관광정보, 키워드 검색 등으로 서비스 가능한 콘텐츠 목록)
    /// </summary>
    public class CategoryService : BaseService<CodeModel>
    {
        public CategoryService() : base()
        {
            // Send fills the placeholders by position: key, mobile OS, app name, NumOfRows, then
            // the first and second category codes.
            ServiceUri = "http://api.visitkorea.or.kr/openapi/service/rest/KorService/categoryCode?ServiceKey={0}&MobileOS={1}&MobileApp={2}&numOfRows={3}&cat1={4}&cat2={5}";
        }

        /// <summary>
        /// 현재(cate1+cate2 분류에 대한 하위카테고리 리스트 return)
        /// </summary>
        /// <param name="cate">분류코드(2Depth)</param>
        public override async Task Send(string cate)
        {
            using (var client = new HttpClient())
            {
                try
                {
                    Func<XElement, CodeModel> selector = null;
                    // String.Split returns at least one element for any non-null string, so cate1
                    // is always cates[0]; a null argument throws here and ends in the catch below.
                    string[] cates = cate.Split('|');                                             // -- 전달 받은 parameter를 구분자 '|'로 나눔.

                    // -- 코드 분류 단계 확인
                    string cate1 = (cates.Count() >= 1) ? cates[0] : "";
                    // Without a '|' in the argument, cate2 is empty and the query sends an empty
                    // cat2 value.
                    string cate2 = (cates.Count() >= 2) ? cates[1] : "";
                    string uri = string.Format(ServiceUri, Functions.ApiKey, Functions.MobileOS, Functions.MobileApp, NumOfRows, cate1, cate2);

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


                        XElement body = xml.Element("body");

                        // -- 페이지번호
                        PageNo = Functions.GetInt(body.Element("pageNo"));

                        // -- 총데이타 수
                        TotalCount = Functions.GetInt(body.Element("totalCount"));


                        // -- 결과코드 단위 처리
                        switch (ResultCode)
                        {
                            case "0":                                                                 // -- 조회 성공
                                // ParentCode records the deepest code passed in: for an argument
                                // "X|Y" it is Y, for "X" it is X, and with three or more parts it
                                // is empty even though the first two still reach the URL.
                                selector = item => new CodeModel
                                {
                                    ParentCode = (cates.Count() == 1) ? cate1 : (cates.Count() == 2) ? cate2 : "", Code = Functions.GetString(item.Element("code")),
                                    Name = Functions.GetString(item.Element("name")),
                                    ValueInt = Functions.GetInt(item.Element("rnum")),
                                    ValueString = "CategoryCode"
                                };

                                var clist = xml.Descendants("item")
                                               .Select(selector);


                                // The Select is deferred, so the items are actually mapped while
                                // this collection is built, still inside the try.
                                ResultCollection = new ObservableCollection<CodeModel>(clist);

                                break;
                            // Result code 22 keeps the previous ResultCollection and reports
                            // nothing.
                            case "22":
                                break;
                            default:
                                Functions.MsgBox("조회 중 오류가 발생했습니다.\n" + ResultMsg);
                                // Any other code reports the service message through
                                // Functions.MsgBox and empties the list so stale codes do not
                                // remain.
                                ResultCollection.Clear();
                                break;
                        }
                    }
                }
                catch (Exception e)
                {
                    Functions.MsgBox("오류" + e.Message);
                }
            }
        }
    }
}
