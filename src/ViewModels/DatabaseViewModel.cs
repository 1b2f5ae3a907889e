/*
 * Opens or creates a local WinRTDatabase store named by DatabaseName, loads its CodeModel table
 * into CodeMST, and fills that table with lookup codes. Initialise must be awaited before CodeMST
 * is used. On an empty table it runs AddHead to seed fixed head and child rows for content types,
 * areas and service categories. It then runs AddAreaS and AddCategoryS, which ask AreaService and
 * CategoryService for child codes of the seeded parents and append them. All these steps share
 * _database and CodeMST, and each step ends with SaveAsync so its rows reach the store.
 */
using KTour.Common;
using KTour.Models;
using KTour.OpenAPI;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using WinRTDatabase;

namespace KTour.ViewModels
{
    /// <summary>
    /// Holds the open database and its code table for the rest of the app; CodeMST stays null until
    /// Initialise has assigned it.
    /// </summary>
    public class DatabaseViewModel : BindableBase
    {
        /// <summary>
        /// Assigned only in Initialise; AddHead, AddAreaS and AddCategoryS call SaveAsync on it, so
        /// they rely on Initialise having set it first.
        /// </summary>
        private Database _database;

        /// <summary>
        /// 코드값저장용테이블
        /// </summary>
        private Table<CodeModel> _codeMST;
        /// <summary>
        /// A row with no ParentCode is a group head (ContentType, Area or CategoryCode), and child
        /// rows point to their head through ParentCode.
        /// </summary>
        public Table<CodeModel> CodeMST
        {
            get { return _codeMST; }
            set { _codeMST = value; }
        }


        /// <summary>
        /// 데이터베이스명
        /// </summary>
        private string DatabaseName = "KTourDb";

        /// <summary>
        /// ViewModel생성자
        /// </summary>
        public DatabaseViewModel()
        {
            if (Windows.ApplicationModel.DesignMode.DesignModeEnabled)
            {
            }
            else
            {
            }
        }

        /// <summary>
        /// DB초기화
        /// </summary>
        /// <returns></returns>
        public async Task Initialise()
        {
            // The existence check chooses between creating and opening. On a first run the table
            // is created and saved before Table<CodeModel>() reads it, so the read below finds an
            // empty table rather than a missing one.
            var isExistDb = await Database.DoesDatabaseExistsAsync(DatabaseName);
            if (isExistDb == false)
            {
                // generating new database 
                _database = await Database.CreateDatabaseAsync(DatabaseName);

                // generating new tables 
                _database.CreateTable<CodeModel>();

                // saving changes into the store 
                await _database.SaveAsync();
            }
            else
            {
                // opening the existing  database 
                _database = await Database.OpenDatabaseAsync(DatabaseName);
            }

            //코드테이블 객체화
            CodeMST = await _database.Table<CodeModel>();


            // A zero count means a new or emptied store. Seeding only then keeps later starts from
            // adding the 37 fixed rows again.
            if (CodeMST.Count == 0)
            {
                // After this call, the Area and CategoryCode children that the two fetch steps
                // below iterate exist in the table.
                await AddHead();
            }

            //서버에서 받지 못한 하위 코드는 다음 실행 때 다시 받기
            if (!CodeMST.Any(p => p.ValueString == "SiGunGu"))
            {
                // The check looks for rows whose ValueString is "SiGunGu", which no seeded row
                // has, so it keeps passing until such rows are stored. If SaveAsync in AddAreaS is
                // never reached because a Send throws, the next start requests every area again.
                await AddAreaS();
            }
            // Seeded category children have both ValueString and ParentCode equal to
            // "CategoryCode", and the head row has no ValueString, so neither satisfies this test.
            // Only a stored row with ValueString "CategoryCode" and a different ParentCode stops
            // AddCategoryS from running again.
            if (!CodeMST.Any(p => p.ValueString == "CategoryCode" && p.ParentCode != "CategoryCode"))
            {
                await AddCategoryS();
            }
        }

        /// <summary>
        /// 부모코드초기화
        /// </summary>
        private async Task AddHead()
        {
            #region 관광정보타입코드
            // The head row carries only Code and Name. The nine children below all use ValueString
            // "국문" and keep their numeric codes as strings, for example "12".
            CodeMST.Add(new CodeModel
            {
                Code = "ContentType",
                Name = "관광정보타입코드"
            });
            CodeMST.Add(new CodeModel
            {
                ParentCode = "ContentType",
                Code = "12",
                Name = "관광지",
                ValueString = "국문"

            });
            CodeMST.Add(new CodeModel
            {
                ParentCode = "ContentType",
                Code = "14",
                Name = "문화시설",
                ValueString = "국문"

            });
            CodeMST.Add(new CodeModel
            {
                ParentCode = "ContentType",
                Code = "15",
                Name = "행사/공연/축제",
                ValueString = "국문"

            });
            CodeMST.Add(new CodeModel
            {
                ParentCode = "ContentType",
                Code = "25",
                Name = "여행코스",
                ValueString = "국문"

            });
            CodeMST.Add(new CodeModel
            {
                ParentCode = "ContentType",
                Code = "28",
                Name = "레포츠",
                ValueString = "국문"

            });
            CodeMST.Add(new CodeModel
            {
                ParentCode = "ContentType",
                Code = "32",
                Name = "숙박",
                ValueString = "국문"

            });
            CodeMST.Add(new CodeModel
            {
                ParentCode = "ContentType",
                Code = "38",
                Name = "쇼핑",
                ValueString = "국문"

            });
            CodeMST.Add(new CodeModel
            {
                ParentCode = "ContentType",
                Code = "39",
                Name = "음식점",
                ValueString = "국문"

            });
            CodeMST.Add(new CodeModel
            {
                ParentCode = "ContentType",
                Code = "40",
                Name = "교통시설",
                ValueString = "국문"

            });
            #endregion

            #region 지역코드
            // Each area child repeats its Code as an int in ValueInt, for example Code "31" with
            // ValueInt 31. There are 17 children, and AddAreaS sends one request for each.
            CodeMST.Add(new CodeModel
            {
                Code = "Area",
                Name = "지역코드"
            });
            CodeMST.Add(new CodeModel
            {
                ParentCode = "Area",
                Code = "1",
                Name = "서울",
                ValueInt = 1,
                ValueString = "Area"

            });
            CodeMST.Add(new CodeModel
            {
                ParentCode = "Area",
                Code = "2",
                Name = "인천",
                ValueInt = 2,
                ValueString = "Area"

            });
            CodeMST.Add(new CodeModel
            {
                ParentCode = "Area",
                Code = "3",
                Name = "대전",
                ValueInt = 3,
                ValueString = "Area"

            });
            CodeMST.Add(new CodeModel
            {
                ParentCode = "Area",
                Code = "4",
                Name = "대구",
                ValueInt = 4,
                ValueString = "Area"

            });
            CodeMST.Add(new CodeModel
            {
                ParentCode = "Area",
                Code = "5",
                Name = "광주",
                ValueInt = 5,
                ValueString = "Area"

            });
            CodeMST.Add(new CodeModel
            {
                ParentCode = "Area",
                Code = "6",
                Name = "부산",
                ValueInt = 6,
                ValueString = "Area"

            });
            CodeMST.Add(new CodeModel
            {
                ParentCode = "Area",
                Code = "7",
                Name = "울산",
                ValueInt = 7,
                ValueString = "Area"

            });
            CodeMST.Add(new CodeModel
            {
                ParentCode = "Area",
                Code = "8",
                Name = "세종특별자치시",
                ValueInt = 8,
                ValueString = "Area"

            });
            CodeMST.Add(new CodeModel
            {
                ParentCode = "Area",
                Code = "31",
                Name = "경기도",
                ValueInt = 31,
                ValueString = "Area"

            });
            CodeMST.Add(new CodeModel
            {
                ParentCode = "Area",
                Code = "32",
                Name = "강원도",
                ValueInt = 32,
                ValueString = "Area"

            });
            CodeMST.Add(new CodeModel
            {
                ParentCode = "Area",
                Code = "33",
                Name = "충청북도",
                ValueInt = 33,
                ValueString = "Area"

            });
            CodeMST.Add(new CodeModel
            {
                ParentCode = "Area",
                Code = "34",
                Name = "충청남도",
                ValueInt = 34,
                ValueString = "Area"

            });
            CodeMST.Add(new CodeModel
            {
                ParentCode = "Area",
                Code = "35",
                Name = "경상북도",
                ValueInt = 35,
                ValueString = "Area"

            });
            CodeMST.Add(new CodeModel
            {
                ParentCode = "Area",
                Code = "36",
                Name = "경상남도",
                ValueInt = 36,
                ValueString = "Area"

            });
            CodeMST.Add(new CodeModel
            {
                ParentCode = "Area",
                Code = "37",
                Name = "전라북도",
                ValueInt = 37,
                ValueString = "Area"

            });
            CodeMST.Add(new CodeModel
            {
                ParentCode = "Area",
                Code = "38",
                Name = "전라남도",
                ValueInt = 38,
                ValueString = "Area"

            });
            CodeMST.Add(new CodeModel
            {
                ParentCode = "Area",
                Code = "39",
                Name = "제주도",
                ValueInt = 39,
                ValueString = "Area"

            });
            #endregion

            #region 서비스 분류코드

            //관광서비스분류
            CodeMST.Add(new CodeModel
            {
                Code = "CategoryCode",
                Name = "서비스분류코드"
            });
            // Category children use ValueInt as a running order from 1 to 8 (A01 is 1, B01 is 6,
            // C01 is 8), so it does not match the code text.
            CodeMST.Add(new CodeModel
            {
                ParentCode = "CategoryCode",
                Code = "A01",
                Name = "자연",
                ValueInt = 1,
                ValueString = "CategoryCode"

            });
            CodeMST.Add(new CodeModel
            {
                ParentCode = "CategoryCode",
                Code = "A02",
                Name = "인문(문화/예술/역사)",
                ValueInt = 2,
                ValueString = "CategoryCode"

            });
            CodeMST.Add(new CodeModel
            {
                ParentCode = "CategoryCode",
                Code = "A03",
                Name = "레포츠",
                ValueInt = 3,
                ValueString = "CategoryCode"

            });
            CodeMST.Add(new CodeModel
            {
                ParentCode = "CategoryCode",
                Code = "A04",
                Name = "쇼핑",
                ValueInt = 4,
                ValueString = "CategoryCode"

            });
            CodeMST.Add(new CodeModel
            {
                ParentCode = "CategoryCode",
                Code = "A05",
                Name = "음식",
                ValueInt = 5,
                ValueString = "CategoryCode"

            });
            CodeMST.Add(new CodeModel
            {
                ParentCode = "CategoryCode",
                Code = "B01",
                Name = "교통",
                ValueInt = 6,
                ValueString = "CategoryCode"

            });
            CodeMST.Add(new CodeModel
            {
                ParentCode = "CategoryCode",
                Code = "B02",
                Name = "숙박",
                ValueInt = 7,
                ValueString = "CategoryCode"

            });
            CodeMST.Add(new CodeModel
            {
                ParentCode = "CategoryCode",
                Code = "C01",
                Name = "추천코스",
                ValueInt = 8,
                ValueString = "CategoryCode"

            });


            #endregion

            // A single save writes all 37 seeded rows: three heads, nine content types, 17 areas
            // and eight categories.
            await _database.SaveAsync();

        }

        /// <summary>
        /// 지역기반 관련 코드 추가
        /// </summary>
        private async Task AddAreaS()
        {
            // One service object is reused, and ResultCollection is read right after each awaited
            // Send, before the next Send is issued.
            AreaService area = new AreaService();
            //지역코드 가져와서
            List<CodeModel> modelS = CodeMST.Where(p => p.ParentCode == "Area").ToList();
            // The Area query is copied into a list before the loop. Because of that, rows the loop
            // adds to CodeMST do not change the set being iterated.
            foreach (var item in modelS)
            {
                // The area code string is the request key; for Seoul that is "1", for Gyeonggi-do
                // "31". Every returned row is added as it is.
                await area.Send(item.Code);
                foreach (var data in area.ResultCollection)
                {
                    CodeMST.Add(data);
                }
            }

            await _database.SaveAsync();
        }

        /// <summary>
        /// 서비스 분류 코드 추가
        /// </summary>
        private async Task AddCategoryS()
        {

            // Category codes are fetched two levels deep below each seeded top category. There is
            // one request per top code and one per second-level code. All rows are saved together
            // after the loops end.
            CategoryService service = new CategoryService();

            //대분류코드 가져와서
            List<CodeModel> modelS = CodeMST.Where(p => p.ParentCode == "CategoryCode").ToList();


            //하위코드 가져오기
            foreach (var item in modelS)
            {
                // The first request uses the top code alone, for example "A01", and returns that
                // category's second-level rows.
                await service.Send(item.Code);

                // The rows are copied because the same service is sent again inside the inner
                // loop, and ResultCollection is read again after that call. The copy keeps this
                // level's rows fixed while the loop walks them.
                List<CodeModel> tempList = service.ResultCollection.ToList();
                foreach (var temp in tempList)
                {
                    //코드 추가
                    CodeMST.Add(temp);

                    //하위 코드 읽기 (하위 코드 읽기)
                    await service.Send(item.Code + "|" + temp.Code);
                    // The third-level request key joins the top and second-level codes with a bar.
                    // With item.Code "A01" and a returned code X, the key is "A01|X". Its results
                    // are added right after their second-level row.
                    foreach (var data in service.ResultCollection)
                    {
                        // Rows are added as returned, with no duplicate check. A repeated run of
                        // this method therefore adds the same codes again.
                        CodeMST.Add(data);
                    }
                }
            }

            //하위 코드 저장
            await _database.SaveAsync();
        }
    }
}
