/*
 * Holds the full common detail of one content item: ids and content type, creation and
 * modification times, homepage, booking and phone text, two image Uris, area and district codes,
 * three category levels, address and zip code, map coordinates and level, and long-form overview
 * and guide texts. Every field is a string except the two images. Of all the properties only Title
 * raises a change notification, so a bound view refreshes when Title changes later but not when
 * any other field does.
 */
using KTour.Common;
using KTour.Interfaces;
using System;

namespace KTour.Models
{
    public class DetailCommonModel : BindableBase
    {
        /// <summary>
        /// Backing fields, one per property below; no setter validates, trims or converts the value
        /// it receives.
        /// </summary>
        private string title;
        private string contentId;
        private string contentTypeId;
        private string createTime;
        private string modifiedTime;
        private string homePage;
        private string bookTour;
        private string tel;
        private string telName;
        private Uri _firstImage;
        private Uri _firstImage2;
        private string areaCode;
        private string siGunGuCode;
        private string cat1;
        private string cat2;
        private string cat3;
        private string addr1;
        private string addr2;
        private string zipCode;
        private string mapX;
        private string mapY;
        private string mLevel;
        private string overview;
        private string wayGuide;
        private string insideArea;
        private string interArea;
        private string shuttle;

        /// <summary>
        /// ContentId and ContentTypeId are strings, so ids compare as text, not as numbers.
        /// </summary>
        public string ContentId
        {
            get { return contentId; }
            set { contentId = value; }
        }

        public string ContentTypeId
        {
            get { return contentTypeId; }
            set { contentTypeId = value; }
        }

        public string CreateTime
        {
            get { return createTime; }
            set { createTime = value; }
        }

        public string ModifiedTime
        {
            get { return modifiedTime; }
            set { modifiedTime = value; }
        }

        public string HomePage
        {
            get { return homePage; }
            set { homePage = value; }
        }

        public string BookTour
        {
            get { return bookTour; }
            set { bookTour = value; }
        }

        public string Tel
        {
            get { return tel; }
            set { tel = value; }
        }

        public string TelName
        {
            get { return telName; }
            set { telName = value; }
        }

        public Uri FirstImage
        {
            get { return _firstImage; }
            set { _firstImage = value; }
        }

        public Uri FirstImage2
        {
            get { return _firstImage2; }
            set { _firstImage2 = value; }
        }

        public string AreaCode
        {
            get { return areaCode; }
            set { areaCode = value; }
        }

        public string SiGunGuCode
        {
            get { return siGunGuCode; }
            set { siGunGuCode = value; }
        }

        public string Cat1
        {
            get { return cat1; }
            set { cat1 = value; }
        }

        public string Cat2
        {
            get { return cat2; }
            set { cat2 = value; }
        }

        public string Cat3
        {
            get { return cat3; }
            set { cat3 = value; }
        }

        public string Addr1
        {
            get { return addr1; }
            set { addr1 = value; }
        }

        public string Addr2
        {
            get { return addr2; }
            set { addr2 = value; }
        }

        public string ZipCode
        {
            get { return zipCode; }
            set { zipCode = value; }
        }

        /// <summary>
        /// MapX and MapY keep coordinates as text, so any numeric use must parse them and handle a
        /// null or malformed value.
        /// </summary>
        public string MapX
        {
            get { return mapX; }
            set { mapX = value; }
        }

        public string MapY
        {
            get { return mapY; }
            set { mapY = value; }
        }

        public string MLevel
        {
            get { return mLevel; }
            set { mLevel = value; }
        }

        /// <summary>
        /// Overview, WayGuide and the area and shuttle fields hold free text and are stored exactly
        /// as given.
        /// </summary>
        public string Overview
        {
            get { return overview; }
            set { overview = value; }
        }

        public string WayGuide
        {
            get { return wayGuide; }
            set { wayGuide = value; }
        }

        public string InsideArea
        {
            get { return insideArea; }
            set { insideArea = value; }
        }

        public string InterArea
        {
            get { return interArea; }
            set { interArea = value; }
        }

        public string Shuttle
        {
            get { return shuttle; }
            set { shuttle = value; }
        }

        /// <summary>
        /// Title is the one notifying property; its getter is a plain read of the backing field.
        /// </summary>
        public string Title
        {
            get
            {
                return title;
            }

            set
            {
                title = value;
                // The name passed must match the property name exactly; if it differs, listeners
                // on Title never hear of the change.
                OnPropertyChanged("Title");
            }
        }
    }
}
