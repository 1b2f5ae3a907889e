/*
 * Adds twelve more string properties to IBaseModel, so every implementer carries both sets; values
 * that look numeric, such as MapX, MapY and ReadCount, must be parsed by callers.
 */
namespace KTour.Interfaces
{
    /// <summary>
    /// 관광정보 기본 정보와 부가 정보
    /// </summary>
    public interface IResultBaseModel : IBaseModel
    {
        string Addr1 { get; set; }
        string Addr2 { get; set; }
        string Cat1 { get; set; }
        string Cat2 { get; set; }
        string Cat3 { get; set; }
        string ContentTypeId { get; set; }
        string MapX { get; set; }
        string MapY { get; set; }
        string MLevel { get; set; }
        string ReadCount { get; set; }
        string BookTour { get; set; }
        string Tel { get; set; }
    }
}
