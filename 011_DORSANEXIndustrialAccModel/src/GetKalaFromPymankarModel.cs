/*
 * Serializable header of a GetKalaFromPymankar document: its own number, dates and voucher link,
 * the related SendKalaToPymankar document, the person, formula, item and production order
 * involved, several quantities, and audit fields, together with three child lists for ingredient,
 * loss and service lines. Dates are kept as strings rather than DateTime, so their format is
 * whatever the filling code supplies. The loss lines point back through GGetKalaFromPymankarID,
 * which nothing here fills in on them.
 */
using System;
using System.Collections.Generic;


namespace DORSANEX.IndustrialAccModel

{
	[Serializable]
	public class GetKalaFromPymankarModel
	{
        /// <summary>
        /// All three lists start empty rather than null, so code that reads or fills lines can use
        /// them straight away.
        /// </summary>
        public GetKalaFromPymankarModel()
        {
            LstGetKalaFromPymankarIng = new List<GetKalaFromPymankarIngModel>();
            LstGetKalaFromPymankarLoss = new List<GetKalaFromPymankarLossModel>();
            LstGetKalaFromPymankarService = new List<GetKalaFromPymankarServiceModel>();        
        }
        
        #region Public Properties

        public Guid GGetKalaFromPymankarID
        {
            get;
            set;
        }

        public string GetKalaFromPymankarNo
        {
            get;
            set;
        }

        public string GetKalaFromPymankarDate
        {
            get;
            set;
        }

        /// <summary>
        /// Read-only and always 148. With no setter and no backing field it cannot be assigned,
        /// field-based serialization stores nothing for it, and every instance, new or restored,
        /// reports the same value.
        /// </summary>
        public byte OperKind
        {
            get { return 148; }
            
        }

        public string AtfNo
        {
            get;
            set;
        }

        public string RegDate
        {
            get;
            set;
        }

        public Guid GSanadId
        {
            get;
            set;
        }

        public string SanadNo
        {
            get;
            set;
        }

        public Guid GInvId
        {
            get;
            set;
        }

        public string InvCode
        {
            get;
            set;
        }

        public string InvName
        {
            get;
            set;
        }

        public Guid GPersonID
        {
            get;
            set;
        }

        public Guid GSubDetailId
        {
            get;
            set;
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

        /// <summary>
        /// Same name and byte type as PersonToPymankarModel.PersonToPymankarType, whose label
        /// getter knows only the values 1 and 2.
        /// </summary>
        public byte PersonToPymankarType
        {
            get;
            set;
        }

        public Guid GSendKalaToPymankarID
        {
            get;
            set;
        }

        public string SendKalaToPymankarNo
        {
            get;
            set;
        }

        public string SendKalaToPymankarDate
        {
            get;
            set;
        }

        public string SendAtfNo
        {
            get;
            set;
        }

        public Guid GInvPeymankarId
        {
            get;
            set;
        }

        public string InvPeymankarName
        {
            get;
            set;
        }

        public Guid GFormulaID
        {
            get;
            set;
        }

        public string FormulaCode
        {
            get;
            set;
        }

        public string FormulaName
        {
            get;
            set;
        }

        public Guid GKalaId
        {
            get;
            set;
        }

        public string KalaNo
        {
            get;
            set;
        }

        public string KalaName
        {
            get;
            set;
        }

        public string Vahed1
        {
            get;
            set;
        }

        public Guid GProductionOrderID
        {
            get;
            set;
        }

        public string OrderNo
        {
            get;
            set;
        }

        public string  CustName
        {
            get;
            set;
        }

        public string FaniNo
        {
            get;
            set;
        }

        /// <summary>
        /// These five decimals are separate stored values, and none is computed from the others
        /// here, so any relation between them, such as a remaining amount, has to be worked out by
        /// whoever fills the object.
        /// </summary>
        public decimal Quantity
        {
            get;
            set;
        }

        public decimal SendToPymankarQuantity
        {
            get;
            set;
        }

        public decimal SumBeforeQuantity
        {
            get;
            set;
        }

        public decimal SendRemainQuantity
        {
            get;
            set;
        }

        public decimal RemainQuantity
        {
            get;
            set;
        }

        /// <summary>
        /// CreatedBy and LastUpdatedBy hold Guids with names stored alongside, while CreatedDate
        /// and LastUpdatedDate are plain strings.
        /// </summary>
        public Guid CreatedBy
        {
            get;
            set;
        }

        public string CreatedByName
        {
            get;
            set;
        }

        public string CreatedDate
        {
            get;
            set;
        }

        

        public Guid LastUpdatedBy
        {
            get;
            set;
        }

        public string LastUpdatedByName
        {
            get;
            set;
        }

        public string LastUpdatedDate
        {
            get;
            set;
        }

       

        #endregion Public Properties

        /// <summary>
        /// The setter can replace a list, including with null, which would undo the empty list the
        /// constructor provides.
        /// </summary>
        public List<GetKalaFromPymankarIngModel> LstGetKalaFromPymankarIng
        {get;set;}

        public List<GetKalaFromPymankarLossModel> LstGetKalaFromPymankarLoss
        { get; set; }


        public List<GetKalaFromPymankarServiceModel> LstGetKalaFromPymankarService
        { get; set; }


	}
}
