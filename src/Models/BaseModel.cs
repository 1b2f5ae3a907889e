/*
 * Holds the fields shared by a listed content item: area and district codes, a content id,
 * creation and modification times kept as strings, two image addresses as Uri, and a title. Every
 * property is a plain wrapper around its field and raises no change notification, so a view bound
 * to this model is not told about later changes. The class also implements IBaseModel.
 */
using KTour.Common;
using KTour.Interfaces;
using System;

namespace KTour.Models
{
    public class BaseModel : BindableBase, IBaseModel
    {
        public BaseModel()
        {

        }

        private string _AreaCode;
        public string AreaCode
        {
            get { return _AreaCode; }
            set { _AreaCode = value; }
        }

        private string _ContentId;
        public string ContentId
        {
            get { return _ContentId; }
            set { _ContentId = value; }
        }

        private string _CreateTime;
        public string CreateTime
        {
            get { return _CreateTime; }
            set { _CreateTime = value; }
        }

        /// <summary>
        /// Images are typed Uri rather than string, so whoever fills the model must build a Uri
        /// from the text it receives.
        /// </summary>
        private Uri _FirstImage;
        public Uri FirstImage
        {
            get { return _FirstImage; }
            set { _FirstImage = value; }
        }

        private Uri _FirstImage2;
        public Uri FirstImage2
        {
            get { return _FirstImage2; }
            set { _FirstImage2 = value; }
        }

        private string _ModifiedTime;
        public string ModifiedTime
        {
            get { return _ModifiedTime; }
            set { _ModifiedTime = value; }
        }

        private string _SiGunGuCode;
        public string SiGunGuCode
        {
            get { return _SiGunGuCode; }
            set { _SiGunGuCode = value; }
        }

        private string _Title;
        public string Title
        {
            get { return _Title; }
            set { _Title = value; }
        }
    }
}
