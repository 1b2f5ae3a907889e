/*
 * Provides two fixed code lists, built in the constructor, for binding to area and content-type
 * pickers. Nothing is loaded from a database or service. Both properties have plain setters that
 * raise no change notification, so a replaced collection only reaches the view if it is assigned
 * before binding. Items added to or removed from the existing collections still notify, because
 * they are ObservableCollections.
 */
using KTour.Common;
using KTour.Models;
using System.Collections.ObjectModel;


namespace KTour.ViewModels
{
    public class PublicViewModel : BindableBase
    {
        /// <summary>
        /// Entries hold seventeen areas coded "1" to "17". Each entry's ValueInt equals its Code
        /// read as a number, for example Code "9" has ValueInt 9.
        /// </summary>
        public ObservableCollection<CodeModel> AreaCollection { get; set; }
        /// <summary>
        /// Entries hold nine content types whose codes are not consecutive, running from "12" to
        /// "40". Every entry carries the same ValueString and leaves ValueInt unset.
        /// </summary>
        public ObservableCollection<CodeModel> ContentTypeCollection { get; set; }

        public PublicViewModel()
        {
            AreaCollection = new ObservableCollection<CodeModel>
            {
                new CodeModel { Code = "1",Name = "서울", ValueInt= 1},
                new CodeModel { Code = "2",Name = "인천" , ValueInt= 2},
                new CodeModel { Code = "3",Name = "대전" , ValueInt= 3},
                new CodeModel { Code = "4",Name = "대구" , ValueInt= 4},
                new CodeModel { Code = "5",Name = "광주" , ValueInt= 5},
                new CodeModel { Code = "6",Name = "부산" , ValueInt= 6},
                new CodeModel { Code = "7",Name = "울산" , ValueInt= 7},
                new CodeModel { Code = "8",Name = "세종특별자치시" , ValueInt= 8},
                new CodeModel { Code = "9",Name = "경기도" , ValueInt= 9},
                new CodeModel { Code = "10",Name = "강원도" , ValueInt= 10},
                new CodeModel { Code = "11",Name = "충청북도" , ValueInt= 11},
                new CodeModel { Code = "12",Name = "충청남도" , ValueInt= 12},
                new CodeModel { Code = "13",Name = "경상북도" , ValueInt= 13},
                new CodeModel { Code = "14",Name = "경상남도" , ValueInt= 14},
                new CodeModel { Code = "15",Name = "전라북도" , ValueInt= 15},
                new CodeModel { Code = "16",Name = "전라남도" , ValueInt= 16},
                new CodeModel { Code = "17",Name = "제주도" , ValueInt= 17}
            };

            // Code holds the type identifier as a string, so it is matched as text and not by its
            // numeric value.
            ContentTypeCollection = new ObservableCollection<CodeModel>
            {
                new CodeModel { Code = "12", Name = "관광지", ValueString="국문" },
                new CodeModel { Code = "14", Name = "문화시설", ValueString="국문" },
                new CodeModel { Code = "15", Name = "행사/공연/축제", ValueString="국문" },
                new CodeModel { Code = "25", Name = "여행코스", ValueString="국문" },
                new CodeModel { Code = "28", Name = "레포츠", ValueString="국문" },
                new CodeModel { Code = "32", Name = "숙박", ValueString="국문" },
                new CodeModel { Code = "38", Name = "쇼핑", ValueString="국문" },
                new CodeModel { Code = "39", Name = "음식점", ValueString="국문" },
                new CodeModel { Code = "40", Name = "교통시설", ValueString="국문" }
            };
        }
    }
}
