/*
 * Holds one employee's record as a mutable data carrier. It covers personal, education, military,
 * insurance, employment and contact details, stores dates as strings and coded choices as bytes,
 * and holds several Guid link properties. Every property reads and writes its own backing field
 * with no checks, except empSexName, whose value is derived from empSex. Because of that, setters
 * can be called in any order.
 */
using System;

namespace DORSANEX.IndustrialAccModel
{
    public class EmployeeModel
    {
        /// <summary>
        /// _empID and the string and byte fields below each back one like-named property; no setter
        /// checks or converts its value.
        /// </summary>
        private int _empID;
        private string _empCode;
        private string _empFamily;
        private string _empName;
        private string _empFather;
        private string _empIdNo;
        private string _empBirthCity;
        private string _empBirthDate;
        /// <summary>
        /// Read by both empSex and the empSexName getter, so it is the only input to the derived
        /// label.
        /// </summary>
        private byte _empSex;
        /// <summary>
        /// A cache that only the empSexName getter writes; no setter touches it.
        /// </summary>
        private string _empSexName;
        private byte _empMariage;
        private byte _empChildNo;
        private byte _empParentNo;
        private byte _empEduDeg;
        private string _empReshte;
        private string _empEduPlace;
        private string _empEnterDate;
        private string _empAccount;
        private byte _empMilitStatus;
        private int _empMilitMah;
        private int _empBimeMah;
        private string _empBimeNo;
        private string _empSemat;
        private string _empAddress;
        private string _empExitDate;
        /// <summary>
        /// These back GempID, GEmpParamID, GempWorkPlaceID and GcbID, and gsdid backs GSubDetailID;
        /// each stays Guid.Empty until assigned.
        /// </summary>
        private Guid geID;
        private Guid gepID;
        private Guid geWPID;
        private Guid gcbID;
        private string _empTel;
        private string _empMeli;
        private Guid gsdid;

        /// <summary>
        /// Sets nothing, so strings start null, numeric fields start at zero and Guid fields start
        /// as Guid.Empty.
        /// </summary>
        public EmployeeModel()
        {
            
        }

        public Guid GempID { get => geID; set => geID = value; }

        public Guid GEmpParamID { get => gepID; set => gepID = value; }

        public int empID
        {
            get { return _empID; }
            set { _empID = value; }
        }
        public string empCode
        {
            get { return _empCode; }
            set { _empCode = value; }
        }
        public string empFamily
        {
            get { return _empFamily; }
            set { _empFamily = value; }
        }
        public string empName
        {
            get { return _empName; }
            set { _empName = value; }
        }
        public string empFather
        {
            get { return _empFather; }
            set { _empFather = value; }
        }
        public string empIdNo
        {
            get { return _empIdNo; }
            set { _empIdNo = value; }
        }
        public string empBirthCity
        {
            get { return _empBirthCity; }
            set { _empBirthCity = value; }
        }
        /// <summary>
        /// Dates are plain strings, so any text is accepted and no format is enforced; the same
        /// holds for empEnterDate and empExitDate.
        /// </summary>
        public string empBirthDate
        {
            get { return _empBirthDate; }
            set { _empBirthDate = value; }
        }
        /// <summary>
        /// Any byte value is accepted here, but empSexName maps only 1 and 2 to a label.
        /// </summary>
        public byte empSex
        {
            get { return _empSex; }
            set { _empSex = value; }
        }
        public string empSexName
        {
            // Example: with empSex at 2, the first test fails and the second stores and returns
            // the Persian label for 2. With empSex at 0, neither test runs, so the getter returns
            // the label stored by an earlier read, or null if there was none.
            get
            {
                if (_empSex == 1)
                    _empSexName = "مرد";

                if (_empSex == 2)
                    _empSexName = "زن";
                return _empSexName;
            }
            // Assigned values are discarded; the label changes only through empSex and a later
            // read.
            set { }
        }
        public byte empMariage
        {
            get { return _empMariage; }
            set { _empMariage = value; }
        }
        public byte empChildNo
        {
            get { return _empChildNo; }
            set { _empChildNo = value; }
        }
        public byte empParentNo
        {
            get { return _empParentNo; }
            set { _empParentNo = value; }
        }
        public byte empEduDeg
        {
            get { return _empEduDeg; }
            set { _empEduDeg = value; }
        }
        public string empReshte
        {
            get { return _empReshte; }
            set { _empReshte = value; }
        }
        public string empEduPlace
        {
            get { return _empEduPlace; }
            set { _empEduPlace = value; }
        }
        public string empEnterDate
        {
            get { return _empEnterDate; }
            set { _empEnterDate = value; }
        }
        public string empAccount
        {
            get { return _empAccount; }
            set { _empAccount = value; }
        }
        public byte empMilitStatus
        {
            get { return _empMilitStatus; }
            set { _empMilitStatus = value; }
        }
        public int empMilitMah
        {
            get { return _empMilitMah; }
            set { _empMilitMah = value; }
        }
        public int empBimeMah
        {
            get { return _empBimeMah; }
            set { _empBimeMah = value; }
        }
        public string empBimeNo
        {
            get { return _empBimeNo; }
            set { _empBimeNo = value; }
        }
        public string empSemat
        {
            get { return _empSemat; }
            set { _empSemat = value; }
        }
        public string empAddress
        {
            get { return _empAddress; }
            set { _empAddress = value; }
        }
        public string empExitDate
        {
            get { return _empExitDate; }
            set { _empExitDate = value; }
        }

        public Guid GempWorkPlaceID { get => geWPID; set => geWPID = value; }

        public Guid GcbID { get => gcbID; set => gcbID = value; }

        public string empTel
        {
            get { return _empTel; }
            set { _empTel = value; }
        }

        public string empMeli
        {
            get { return _empMeli; }
            set { _empMeli = value; }
        }

        public Guid GSubDetailID { get => gsdid; set => gsdid = value; }
    }
}
