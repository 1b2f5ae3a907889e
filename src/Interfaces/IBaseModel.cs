/*
 * Common fields of a tour content item: codes and times are kept as strings, and the two images as
 * Uri values.
 */
using System;

namespace KTour.Interfaces
{
    /// <summary>
    /// 관광정보 기본 정보
    /// </summary>
    public interface IBaseModel
    {
        string AreaCode { get; set; }
        string ContentId { get; set; }
        string CreateTime { get; set; }
        Uri FirstImage { get; set; }
        Uri FirstImage2 { get; set; }
        string ModifiedTime { get; set; }
        string SiGunGuCode { get; set; }
        string Title { get; set; }
    }
}
