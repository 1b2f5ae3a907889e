/*
 * Builds in-memory sample collections of tourism content for design-time data, with no network or
 * database access. BaseCollection and ResultBaseCollection each create nine items describing the
 * same content in the same ContentId order, the second adding address, category, coordinate and
 * read-count fields. FestivalCollection takes a fresh ResultBaseCollection and copies every item
 * into a FestivalModel with fixed event dates. Each method allocates new objects on every call, so
 * callers can modify the returned collections without affecting one another.
 */
using KTour.Interfaces;
using KTour.Models;
using System;
using System.Collections.ObjectModel;
using Windows.UI.Xaml;

namespace KTour.Design
{
	/// <summary>
	/// Holds no fields; results depend only on the literals below.
	/// </summary>
	public static class DesignData
	{
		/// <summary>
		/// Returns the nine items typed as IBaseModel so views bound to the interface can consume
		/// them; only identification, time, image and title fields are filled.
		/// </summary>
		public static ObservableCollection<IBaseModel> BaseCollection()
		{
			var result = new ObservableCollection<IBaseModel>();
			// Time fields are 14-digit strings kept as text and never parsed here, and AreaCode
			// and SiGunGuCode are strings as well, so any comparison of them is textual.
			result.Add(new BaseModel() {AreaCode="1", ContentId="1753257", CreateTime="20121116113934", FirstImage=new Uri("http://tong.visitkorea.or.kr/cms/resource/60/1753260_image2_1.jpg"), FirstImage2=new Uri("http://tong.visitkorea.or.kr/cms/resource/60/1753260_image2_1.jpg"), ModifiedTime="20130208150458", SiGunGuCode="23", Title="스와로브스키, 그 빛나는 환상 전"});
			result.Add(new BaseModel() {AreaCode="1", ContentId="1794980", CreateTime="20130208144443", FirstImage=new Uri("http://tong.visitkorea.or.kr/cms/resource/77/1794977_image2_1.png"), FirstImage2=new Uri("http://tong.visitkorea.or.kr/cms/resource/77/1794977_image2_1.png"), ModifiedTime="20130208144443", SiGunGuCode="23", Title="트루웨스트(True West) 2013"});
			result.Add(new BaseModel() {AreaCode="31", ContentId="141799", CreateTime="20070424000000", FirstImage=new Uri("http://tong.visitkorea.or.kr/cms/resource/83/1794883_image2_1.png"), FirstImage2=new Uri("http://tong.visitkorea.or.kr/cms/resource/83/1794883_image2_1.png"), ModifiedTime="20130208142052", SiGunGuCode="2", Title="고양국제꽃박람회 2013"});
			result.Add(new BaseModel() {AreaCode="1", ContentId="705917", CreateTime="20090313094748", FirstImage=new Uri("http://tong.visitkorea.or.kr/cms/resource/41/1424941_image2_1.png"), FirstImage2=new Uri("http://tong.visitkorea.or.kr/cms/resource/41/1424941_image2_1.png"), ModifiedTime="20130208135830", SiGunGuCode="24", Title="뮤지컬 삼총사"});
			// FirstImage and FirstImage2 may differ, as here, or hold the same address, as in six
			// of the nine entries.
			result.Add(new BaseModel() {AreaCode="34", ContentId="1794639", CreateTime="20130208101100", FirstImage=new Uri("http://tong.visitkorea.or.kr/cms/resource/78/1129078_image2_1.jpg"), FirstImage2=new Uri("http://tong.visitkorea.or.kr/cms/resource/78/1129078_image3_1.jpg"), ModifiedTime="20130208101100", SiGunGuCode="1", Title="국립공주박물관 설날·대보름맞이 전통문화한마당 2013"});
			result.Add(new BaseModel() {AreaCode="1", ContentId="1794596", CreateTime="20130207170915", FirstImage=new Uri("http://tong.visitkorea.or.kr/cms/resource/98/1794598_image2_1.png"), FirstImage2=new Uri("http://tong.visitkorea.or.kr/cms/resource/98/1794598_image2_1.png"), ModifiedTime="20130207174907", SiGunGuCode="1", Title="매화, 피어 천하가 봄이로다전 (미술로 보는 인문학 02)"});
			result.Add(new BaseModel() {AreaCode="35", ContentId="522644", CreateTime="20080319094831", FirstImage=new Uri("http://tong.visitkorea.or.kr/cms/resource/23/1523423_image2_1.jpg"), FirstImage2=new Uri("http://tong.visitkorea.or.kr/cms/resource/23/1523423_image3_1.jpg"), ModifiedTime="20130207143551", SiGunGuCode="18", Title="울진대게와붉은대게축제 2013"});
			result.Add(new BaseModel() {AreaCode="32", ContentId="292938", CreateTime="20060118151456", FirstImage=new Uri("http://tong.visitkorea.or.kr/cms/resource/11/507311_image2_1.jpg"), FirstImage2=new Uri("http://tong.visitkorea.or.kr/cms/resource/11/507311_image3_1.jpg"), ModifiedTime="20130207135647", SiGunGuCode="1", Title="강릉 망월제 2013"});
			result.Add(new BaseModel() {AreaCode="1", ContentId="1426106", CreateTime="20111103101651", FirstImage=new Uri("http://tong.visitkorea.or.kr/cms/resource/85/762185_image2_1.jpg"), FirstImage2=new Uri("http://tong.visitkorea.or.kr/cms/resource/85/762185_image2_1.jpg"), ModifiedTime="20130206184613", SiGunGuCode="1", Title="서울코믹월드 2013"});
	
			return result;
		}

		/// <summary>
		/// Returns the same nine items as BaseCollection, in the same order and with identical base
		/// fields, enriched with address, category, map coordinates, map level and read count;
		/// ContentTypeId is "15" for all nine.
		/// </summary>
		public static ObservableCollection<IResultBaseModel> ResultBaseCollection()
		{
			var result = new ObservableCollection<IResultBaseModel>();
			// MapX and MapY are decimal strings with a period separator, stored as text; nothing
			// here converts them to numbers.
			result.Add(new ResultBaseModel() {Addr1="서울특별시 종로구 자하문로4길 21", Addr2="(통의동)", Cat1="A02", Cat2="A0208", Cat3="A02080500", ContentTypeId="15", MapX="126.97332395865844", MapY="37.57755565056476", ReadCount="1992", AreaCode="1", ContentId="1753257", CreateTime="20121116113934", FirstImage=new Uri("http://tong.visitkorea.or.kr/cms/resource/60/1753260_image2_1.jpg"), FirstImage2=new Uri("http://tong.visitkorea.or.kr/cms/resource/60/1753260_image2_1.jpg"), ModifiedTime="20130208150458", SiGunGuCode="23", Title="스와로브스키, 그 빛나는 환상 전"});
			// ReadCount is given as an empty string here, matching the constructor default, so
			// this entry and one left unset look the same.
			result.Add(new ResultBaseModel() {Addr1="서울특별시 종로구 대학로12길 69", Addr2="(동숭동)", Cat1="A02", Cat2="A0208", Cat3="A02080200", ContentTypeId="15", MapX="127.00393495940962", MapY="37.581008576165914", ReadCount="", AreaCode="1", ContentId="1794980", CreateTime="20130208144443", FirstImage=new Uri("http://tong.visitkorea.or.kr/cms/resource/77/1794977_image2_1.png"), FirstImage2=new Uri("http://tong.visitkorea.or.kr/cms/resource/77/1794977_image2_1.png"), ModifiedTime="20130208144443", SiGunGuCode="23", Title="트루웨스트(True West) 2013"});
			// MLevel is set only on some entries; the five that omit it, such as the first two,
			// keep the constructor default of "7".
			result.Add(new ResultBaseModel() {Addr1="경기도 고양시 일산동구 호수로 595", Addr2="(장항동)", Cat1="A02", Cat2="A0207", Cat3="A02070200", ContentTypeId="15", MapX="126.76868492025082", MapY="37.6539736577635", MLevel="4", ReadCount="4591", AreaCode="31", ContentId="141799", CreateTime="20070424000000", FirstImage=new Uri("http://tong.visitkorea.or.kr/cms/resource/83/1794883_image2_1.png"), FirstImage2=new Uri("http://tong.visitkorea.or.kr/cms/resource/83/1794883_image2_1.png"), ModifiedTime="20130208142052", SiGunGuCode="2", Title="고양국제꽃박람회 2013"});
			result.Add(new ResultBaseModel() {Addr1="서울특별시 중구 퇴계로 387", Addr2="(흥인동)", Cat1="A02", Cat2="A0208", Cat3="A02080300", ContentTypeId="15", MapX="127.01477606606896", MapY="37.56592996861562", ReadCount="2385", AreaCode="1", ContentId="705917", CreateTime="20090313094748", FirstImage=new Uri("http://tong.visitkorea.or.kr/cms/resource/41/1424941_image2_1.png"), FirstImage2=new Uri("http://tong.visitkorea.or.kr/cms/resource/41/1424941_image2_1.png"), ModifiedTime="20130208135830", SiGunGuCode="24", Title="뮤지컬 삼총사"});
			// This is the only entry that omits ReadCount, so it keeps the constructor's empty
			// string rather than null.
			result.Add(new ResultBaseModel() {Addr1="충청남도 공주시 관광단지길 34", Addr2="(웅진동)", Cat1="A02", Cat2="A0208", Cat3="A02081300", ContentTypeId="15", MapX="127.11146164316759", MapY="36.465592045248705", AreaCode="34", ContentId="1794639", CreateTime="20130208101100", FirstImage=new Uri("http://tong.visitkorea.or.kr/cms/resource/78/1129078_image2_1.jpg"), FirstImage2=new Uri("http://tong.visitkorea.or.kr/cms/resource/78/1129078_image3_1.jpg"), ModifiedTime="20130208101100", SiGunGuCode="1", Title="국립공주박물관 설날·대보름맞이 전통문화한마당 2013"});
			// Addr2 holds escaped markup text, stored verbatim; nothing in this method unescapes
			// it.
			result.Add(new ResultBaseModel() {Addr1="서울특별시 강남구 테헤란로 440", Addr2="&lt;br&gt;(대치동, 포스코빌딩)", Cat1="A02", Cat2="A0208", Cat3="A02080500", ContentTypeId="15", MapX="127.05587124389547", MapY="37.506032108739205", ReadCount="5", AreaCode="1", ContentId="1794596", CreateTime="20130207170915", FirstImage=new Uri("http://tong.visitkorea.or.kr/cms/resource/98/1794598_image2_1.png"), FirstImage2=new Uri("http://tong.visitkorea.or.kr/cms/resource/98/1794598_image2_1.png"), ModifiedTime="20130207174907", SiGunGuCode="1", Title="매화, 피어 천하가 봄이로다전 (미술로 보는 인문학 02)"});
			// This entry and the next omit Addr2, which therefore stays null, unlike the string
			// defaults set in the constructor.
			result.Add(new ResultBaseModel() {Addr1="경북 울진군 후포면 후포1리", Cat1="A02", Cat2="A0207", Cat3="A02070200", ContentTypeId="15", MapX="129.45727989405984", MapY="36.679552690808066", MLevel="7", ReadCount="7550", AreaCode="35", ContentId="522644", CreateTime="20080319094831", FirstImage=new Uri("http://tong.visitkorea.or.kr/cms/resource/23/1523423_image2_1.jpg"), FirstImage2=new Uri("http://tong.visitkorea.or.kr/cms/resource/23/1523423_image3_1.jpg"), ModifiedTime="20130207143551", SiGunGuCode="18", Title="울진대게와붉은대게축제 2013"});
			result.Add(new ResultBaseModel() {Addr1="강원 강릉시 성내동 남대천", Cat1="A02", Cat2="A0207", Cat3="A02070200", ContentTypeId="15", MapX="128.89634183217723", MapY="37.74933006094517", MLevel="4", ReadCount="1758", AreaCode="32", ContentId="292938", CreateTime="20060118151456", FirstImage=new Uri("http://tong.visitkorea.or.kr/cms/resource/11/507311_image2_1.jpg"), FirstImage2=new Uri("http://tong.visitkorea.or.kr/cms/resource/11/507311_image3_1.jpg"), ModifiedTime="20130207135647", SiGunGuCode="1", Title="강릉 망월제 2013"});
			result.Add(new ResultBaseModel() {Addr1="서울특별시 서초구 강남대로 27", Addr2="(양재동)", Cat1="A02", Cat2="A0207", Cat3="A02070200", ContentTypeId="15", MapX="127.07135067627506", MapY="37.4959502239136", MLevel="4", ReadCount="2203", AreaCode="1", ContentId="1426106", CreateTime="20111103101651", FirstImage=new Uri("http://tong.visitkorea.or.kr/cms/resource/85/762185_image2_1.jpg"), FirstImage2=new Uri("http://tong.visitkorea.or.kr/cms/resource/85/762185_image2_1.jpg"), ModifiedTime="20130206184613", SiGunGuCode="1", Title="서울코믹월드 2013"});

			return result;
		}

		/// <summary>
		/// Builds festival samples from ResultBaseCollection rather than separate literals, so both
		/// sets stay aligned item for item; editing a ResultBaseCollection entry changes the
		/// matching festival entry too.
		/// </summary>
		public static ObservableCollection<FestivalModel> FestivalCollection()
		{
			// 기존의 Sample Collection을 활용
			var bCollection = ResultBaseCollection();

			//IResultBaseModel FestivalModel로 변환
			var result = new ObservableCollection<FestivalModel>();
			// Copies each property by hand into a new FestivalModel; every item gets the same
			// start and end dates, and BookTour and Tel, which no sample sets, arrive as null. A
			// property added to ResultBaseModel is not carried over unless it is added to this
			// initializer.
			foreach (var item in bCollection)
			{
				// 날짜는 샘플로 임시로 설정함
				result.Add(new FestivalModel()
				{
					EventStartDate="20130216",
					EventEndDate="20130217",
					Addr1 = item.Addr1,
					Addr2 = item.Addr2,
					AreaCode=item.AreaCode,
					Cat1=item.Cat1,
					Cat2=item.Cat2,
					Cat3=item.Cat3,
					ContentId=item.ContentId,
					ContentTypeId=item.ContentTypeId,
					CreateTime=item.CreateTime,
					FirstImage=item.FirstImage,
					FirstImage2=item.FirstImage2,
					MapX=item.MapX,
					MapY=item.MapY,
					MLevel=item.MLevel,
					ModifiedTime=item.ModifiedTime,
					ReadCount=item.ReadCount,
					SiGunGuCode=item.SiGunGuCode,
					Title=item.Title,
					BookTour = item.BookTour,
					Tel = item.Tel,
				});
			}

			// The intermediate ResultBaseModel collection is not returned; only the nine
			// FestivalModel copies are.
			return result;
		}
	}
}
