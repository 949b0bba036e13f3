/*
 * Serializable data holder tying a person (Guid, code, name) to a byte type code, with a text
 * label derived from that code.
 */
using System;

namespace DORSANEX.IndustrialAccModel

{
     [Serializable]
    public class PersonToPymankarModel
    {
        public Guid GPersonToPymankarID
        {
            get;
            set;
        }

        public Guid GPersonID
        {
            get;
            set;
        }

        public byte PersonToPymankarType
        {
            get;
            set;
        }
        private string _PersonToPymankarTypeName;
        public string PersonToPymankarTypeName
        {
            // The label is rebuilt from PersonToPymankarType on each read: 1 and 2 each map to a
            // fixed label, and any other value, including the default 0, gives an empty string.
            get
            {
                string PersonToPymankarTypeName = "";
                if (this.PersonToPymankarType == 1) PersonToPymankarTypeName = "پرسنل";
                if (this.PersonToPymankarType == 2) PersonToPymankarTypeName = "مشتری";
                return PersonToPymankarTypeName;
            }
            set
            {
                this._PersonToPymankarTypeName = value;
            }
        }

        public string PersonCode
        {
            get;
            set;
        }

        public string PersonName
        {
            get;
            set;
        }
    }
}
