/*
 * Represents one entry of a code list: its own code and name, the code of the parent it sits
 * under, and three value slots of string, int and bool type. AreaService creates one per returned
 * item, using ValueString as a "SiGunGu" tag and ValueInt for the row number.
 */
using KTour.Common;
using KTour.Interfaces;

namespace KTour.Models
{
    public class CodeModel : BindableBase
    {
        public CodeModel()
        {
            // ParentCode starts as an empty string rather than null until a caller sets it.
            ParentCode = string.Empty;
        }

        private string _ParentCode;
        public string ParentCode
        {
            get { return _ParentCode; }
            set { _ParentCode = value; }
        }

        private string _Code;
        public string Code
        {
            get { return _Code; }
            set { _Code = value; }
        }

        private string _Name;
        public string Name
        {
            get { return _Name; }
            set { _Name = value; }
        }

        private string _ValueString;
        public string ValueString
        {
            get { return _ValueString; }
            set { _ValueString = value; }
        }

        private int _ValueInt;
        public int ValueInt
        {
            get { return _ValueInt; }
            set { _ValueInt = value; }
        }

        private bool _ValueBool;
        public bool ValueBool
        {
            get { return _ValueBool; }
            set { _ValueBool = value; }
        }
    }
}
