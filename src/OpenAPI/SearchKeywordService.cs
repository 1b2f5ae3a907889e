/*
 * Queries a keyword-search REST endpoint one page at a time and turns its XML reply into
 * ResultBaseModel items in ResultCollection. Calling Send with a "keyword|contentTypeId" string
 * starts a new search at page 1. Calling it with null fetches the next page, reusing the Keyword
 * and ContentTypeId kept from the previous search. The reply's header supplies ResultCode and
 * ResultMsg, and its body supplies PageNo and TotalCount, which overwrite the local values. Errors
 * are reported through message boxes rather than thrown to the caller.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.Xml.Linq;

using System.Net.Http;
using System.Collections.ObjectModel;
using Windows.Storage;
using KTour.Common;
using KTour.Models;

namespace KTour.OpenAPI
{
    public class SearchKeywordService : BaseService<ResultBaseModel>
    {
        bool _isbusy;
        string _keyword;
        string _contenttypeid;

        /// <summary>
        /// Set to true when Send begins and back to false on every exit path, including the early
        /// returns for a missing header or body and the path through the catch.
        /// </summary>
        public bool IsBusy
        {
            get { return _isbusy; }
            set { _isbusy = value; }
        }

        /// <summary>
        /// KeyWord
        /// </summary>
        public string Keyword
        {
            get { return _keyword; }
            set { _keyword = value; }
        }

        /// <summary>
        /// 컨텐츠타입아이디
        /// </summary>
        public string ContentTypeId
        {
            get { return _contenttypeid; }
            set { _contenttypeid = value; }
        }

        public SearchKeywordService()
        {
            // Placeholders {0} to {8} are filled by position in Send, so their order must match
            // the string.Format arguments there; the keyword comes last and is escaped before
            // insertion.
            ServiceUri = "http://api.visitkorea.or.kr/openapi/service/rest/KorService/searchKeyword?ServiceKey={0}&numOfRows={1}&pageNo={2}&Arrange={3}&listYN={4}&MobileOS={5}&MobileApp={6}&contentTypeId={7}&keyword={8}";
            // These defaults apply to every request: 30 items per page and arrangement code A.
            this.NumOfRows = 30;
            this.Arrange = "A";
            IsBusy = false;
        }

        public override async Task Send(string para)
        {
            IsBusy = true;
            using (var httpClient = new HttpClient())
            {
                //키워드를 가져오지 않았으면, 폼에서 키워드를 저장
                if (para != null)
                {
                    // For "abc|12", Keyword becomes "abc" and ContentTypeId becomes "12"; for
                    // "abc" alone, ContentTypeId is empty. Split always returns at least one
                    // element, so objs[0] always exists.
                    string[] objs = para.Split('|');

                    Keyword = objs.Count() >= 1 ? objs[0] : "";
                    ContentTypeId = objs.Count() >= 2 ? objs[1] : "";
                    
                    // A new search restarts paging at 1, while the null branch below advances one
                    // page and reuses the stored Keyword and ContentTypeId.
                    PageNo = 1;
                }
                else
                {
                    PageNo += 1;
                }
                try
                {
                    // Go to web site to retrieve data...
                    var requestUri = string.Format(
                        ServiceUri, Functions.ApiKey,
                        NumOfRows, PageNo, Arrange, "Y",
                        Functions.MobileOS, Functions.MobileApp, ContentTypeId,
                        Uri.EscapeDataString(Keyword));

                    // Network failures throw here and are handled by the catch below, which shows
                    // the error message and clears the collection.
                    var strResult = await httpClient.GetStringAsync(requestUri);

                    // An empty reply skips all parsing and leaves ResultCollection, PageNo and
                    // TotalCount unchanged.
                    if (!String.IsNullOrEmpty(strResult))
                    {
                        // Convert document into an XElement
                        var xmlResult = XElement.Parse(strResult);

                        //결과값
                        var xmlHeaderResult = xmlResult.Element("header");
                        if(xmlHeaderResult == null)
                        {
                            Common.Functions.MsgBox("서비스 오류 입니다.");
                            IsBusy = false;
                            return;
                        }
                        else
                        {
                            ResultCode = Functions.GetInt(xmlHeaderResult.Element("resultCode")).ToString();
                            ResultMsg = Functions.GetString(xmlHeaderResult.Element("resultMsg"));


                            var xmlBodyResult = xmlResult.Element("body");
                            if (xmlBodyResult == null)
                            {
                                Common.Functions.MsgBox("서비스 오류 입니다.");
                                IsBusy = false;
                                return;
                            }
                            else
                            {
                                // The page number returned by the server replaces the one that was
                                // sent, so the next null-parameter call continues from the page
                                // the server reports.
                                PageNo = Functions.GetInt(xmlBodyResult.Element("pageNo"));
                                TotalCount = Functions.GetInt(xmlBodyResult.Element("totalCount"));

                                switch (ResultCode)
                                {
                                    // Only code 0 rebuilds the list. Code 22 keeps the previous
                                    // results and shows no message, and any other code shows
                                    // ResultMsg and empties the list.
                                    case "0": //0
                                        
                                        // The chained into clauses carry each item element forward
                                        // while computing the formatted modified time and both
                                        // image strings once per item. The query is deferred, but
                                        // the ObservableCollection constructor below enumerates
                                        // it, so parsing errors still occur inside this try block.
                                        IEnumerable<ResultBaseModel> xmlItems = (
                                        from xmlItem in xmlResult.Descendants("item")
                                        select
                                            new
                                            {
                                                // The first eight characters of modifiedtime are
                                                // parsed as an integer and reformatted; for example,
                                                // 12345678 becomes "1234-56-78". A shorter or
                                                // non-numeric value throws, and the catch below
                                                // handles it.
                                                xmlItem = xmlItem,
                                                mtime = Convert.ToInt32(Functions.GetString(xmlItem.Element("modifiedtime")).Substring(0, 8)).ToString("####-##-##") 
                                            }
                             
                                        into d
                                        select new 
                                        {
                                            xmlItem = d.xmlItem, mtime = d.mtime,
                                            fimage = Functions.GetString(d.xmlItem.Element("firstimage"))
                                        }
                                        into d
                                        select 
                                        new
                                        { 
                                            xmlItem = d.xmlItem, mtime = d.mtime,fimage = d.fimage,
                                            fimage2 = Functions.GetString(d.xmlItem.Element("firstimage2"))
                                        }

                                        
                                        into d 
                                        select new ResultBaseModel()
                                        {
                                            // Empty image strings become null instead of a Uri, so
                                            // items without images bind to null; a non-empty
                                            // string is passed to the Uri constructor as is.
                                            Addr1 = Functions.GetString(d.xmlItem.Element("addr1")),
                                            Addr2 = Functions.GetString(d.xmlItem.Element("addr2")),
                                            AreaCode = Functions.GetString(d.xmlItem.Element("areacode")),
                                            Cat1 = Functions.GetString(d.xmlItem.Element("cat1")),//대분류
                                            Cat2 = Functions.GetString(d.xmlItem.Element("cat2")),//중분류
                                            Cat3 = Functions.GetString(d.xmlItem.Element("cat3")),//소분류
                                            ContentId = Functions.GetString(d.xmlItem.Element("contentid")),//컨텐츠ID
                                            ContentTypeId = Functions.GetString(d.xmlItem.Element("contenttypeid")),//콘텐츠타입ID
                                            CreateTime = Functions.GetString(d.xmlItem.Element("createdtime")),
                                                                                        
                                            FirstImage = string.IsNullOrEmpty(d.fimage) || d.fimage.Length < 1 ? null : new Uri( d.fimage),
                                            FirstImage2 = string.IsNullOrEmpty(d.fimage2) || d.fimage2.Length < 1 ? null : new Uri(d.fimage2),
                                            
                                            ModifiedTime = d.mtime,
                                            ReadCount = Functions.GetString(d.xmlItem.Element("readcount")),
                                            SiGunGuCode = Functions.GetString(d.xmlItem.Element("sigungucode")),//시군구코드
                                            Title = Functions.GetString(d.xmlItem.Element("title")),
                                            MapX = Functions.GetString(d.xmlItem.Element("mapx")),
                                            MapY = Functions.GetString(d.xmlItem.Element("mapy")),
                                            MLevel = Functions.GetString(d.xmlItem.Element("mlevel")),
                                            BookTour = Functions.GetString(d.xmlItem.Element("booktour")),
                                            Tel = Functions.GetString(d.xmlItem.Element("tel"))
                                        });
                                        // A new collection is assigned on each success, so every
                                        // page replaces the previous page's items instead of being
                                        // appended to them.
                                        ResultCollection = new ObservableCollection<ResultBaseModel>(xmlItems);
                                        break;
                                    case "22":
                                        break;
                                    default:
                                        Common.Functions.MsgBox("조회 중 오류가 발생했습니다.\n" + ResultMsg);
                                        // The previous results are cleared here so that an error
                                        // reply does not leave a stale page on display.
                                        ResultCollection.Clear();
                                        break;
                                }
                            }
                        }
                    }
                }
                catch (Exception err)
                {
                    Common.Functions.MsgBox("오류"+ err.Message);
                    ResultCollection.Clear();
                }
            }
            // Reached after both normal completion and a caught exception; only the two early
            // returns above reset the flag themselves.
            IsBusy = false;
        }
    }
}
