/*
 * Fetches the code list under one area code from a REST service and turns each returned XML item
 * into a CodeModel. Send fills the URI template set in the constructor, downloads the response as
 * a string, parses it and replaces ResultCollection with the new list. It sets no paging or result
 * fields, so TotalCount and TotalPage stay as they were.
 */
using KTour.Common;
using KTour.Models;
using System;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using System.Xml.Linq;

namespace KTour.OpenAPI
{
    public class AreaService : BaseService<CodeModel>
    {
        public AreaService()
        {
            ServiceUri = "http://api.visitkorea.or.kr/openapi/service/rest/KorService/areaCode?ServiceKey={0}&MobileOS={1}&MobileApp={2}&areaCode={3}&numOfRows={4}";
        }

        public async override Task Send(string areaCode)
        {
            using(HttpClient hc = new HttpClient())
            {
                try
                {
                    // Placeholders are filled in order: API key, mobile OS, app name, the given
                    // area code, then NumOfRows as numOfRows.
                    var uri = string.Format(ServiceUri, Functions.ApiKey, Functions.MobileOS, Functions.MobileApp, areaCode, NumOfRows);

                    var result = await hc.GetStringAsync(uri);

                    // An empty response leaves ResultCollection holding its previous items.
                    if (!string.IsNullOrEmpty(result))
                    {
                        var resultXml = XElement.Parse(result);

                        // Select is lazy; the ObservableCollection constructor below runs it, so
                        // each item's code, name and rnum are read at that point.
                        var models = resultXml.Descendants("item").Select(item => new CodeModel
                        {
                            ParentCode = areaCode,
                            Code = Functions.GetString(item.Element("code")),
                            Name = Functions.GetString(item.Element("name")),
                            ValueInt = Functions.GetInt(item.Element("rnum")),
                            ValueString = "SiGunGu"
                        });

                        ResultCollection = new System.Collections.ObjectModel.ObservableCollection<CodeModel>(models);
                    }
                }
                catch(Exception e)
                {
                    // Any failure, whether network or XML parsing, is shown in a message box
                    // instead of propagating, and ResultCollection keeps its previous items.
                    Functions.MsgBox("오류" + e.Message);
                }
            }
        }
    }
}
