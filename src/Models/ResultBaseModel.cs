/*
 * Holds one tourism content record as text fields plus two image Uris, with a constructor that
 * defaults MLevel to "7" and ReadCount to an empty string while every other field starts null.
 */
using KTour.Common;
using KTour.Interfaces;
using System;

namespace KTour.Models
{
	/// <summary>
	/// Derives from BindableBase, but every setter below writes its field directly instead of
	/// calling SetProperty, so changing a property raises no PropertyChanged event and bound views
	/// do not refresh.
	/// </summary>
	public class ResultBaseModel : BindableBase, IResultBaseModel
	{
		// 관광서비스 부가 정보
		private String _addr1;
		private String _addr2;			// 주소
		private String _cat1;			// 분류 코드
		private String _cat2;			// 분류 코드
		private String _cat3;			// 분류 코드
		private String _contentTypeId; // 12 : Sight / 39 : Food / 15 : Event

		private String _mapX;			//관광서비스 WGS84 경도 좌표			
		private String _mapY;			//관광서비스 WGS84 위도 좌표
		private String _mLevel;			//관광서비스 Map Level
		private String _readCount;		// 조회수

		// 관광서비스 기본 정보
		private String _areaCode;
		private String _contentId;
		private String _createTime;

		private Uri _firstImage;
		private Uri _firstImage2;
		private String _modifiedTime;
		private String _siGunGuCode;
		private String _title;

		// Book Tour
		private String _bookTour;
		private String _tel;

		/// <summary>
		/// Object initializers run after this constructor, so an initializer that sets MLevel or
		/// ReadCount overrides these defaults and one that omits them keeps "7" and the empty
		/// string.
		/// </summary>
		public ResultBaseModel()
		{
			MLevel = "7";
			ReadCount = "";
		}

		public String Addr1 { get { return _addr1; } set { _addr1 = value; } }
		public String Addr2 { get { return _addr2; } set { _addr2 = value; } }
		public String AreaCode { get { return _areaCode; } set { _areaCode = value; } }
		public String Cat1 { get { return _cat1; } set { _cat1 = value; } }
		public String Cat2 { get { return _cat2; } set { _cat2 = value; } }
		public String Cat3 { get { return _cat3; } set { _cat3 = value; } }
		public String ContentId { get { return _contentId; } set { _contentId = value; } }
		public String ContentTypeId { get { return _contentTypeId; } set { _contentTypeId = value; } }
		public String CreateTime { get { return _createTime; } set { _createTime = value; } }
		public Uri FirstImage { get { return _firstImage; } set { _firstImage = value; } }
		public Uri FirstImage2 { get { return _firstImage2; } set { _firstImage2 = value; } }
		/// <summary>
		/// Coordinates and map level are stored as strings and are neither validated nor parsed
		/// here, so any text is accepted.
		/// </summary>
		public String MapX { get { return _mapX; } set { _mapX = value; } }
		public String MapY { get { return _mapY; } set { _mapY = value; } }
		public String MLevel { get { return _mLevel; } set { _mLevel = value; } }
		public String ModifiedTime { get { return _modifiedTime; } set { _modifiedTime = value; } }
		public String ReadCount { get { return _readCount; } set { _readCount = value; } }
		public String SiGunGuCode { get { return _siGunGuCode; } set { _siGunGuCode = value; } }
		public String Title { get { return _title; } set { _title = value; } }

		public String BookTour { get { return _bookTour; } set { _bookTour = value; } }
		public String Tel { get { return _tel; } set { _tel = value; } }
	}
}
