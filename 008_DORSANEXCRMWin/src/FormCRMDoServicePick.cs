using System;

namespace DORSANEX.CRM.Win
{
    /// <summary>Reception picker for a service order: each reception line (good and serial) with its customer
    /// (CRMReceptionDAL.SelectAllWithDetail; type 2 lists the lines).</summary>
    public class FormReceptionList : FormPick<CRMModel.CRMReceptionWithDetailModel>
    {
        /// <param name="multi">passed false; one line is picked</param>
        public FormReceptionList(int type, bool multi, Guid GCRMReceptionID)
            : base("پذیرش", CRMDAL.CRMReceptionDAL.SelectAllWithDetail(type, GCRMReceptionID)) { }

        public CRMModel.CRMReceptionWithDetailModel ReceptionSelect { get { return Current; } }
    }

    /// <summary>Operator picker (dbo.PersonToOperator).</summary>
    public class FormPersonToOperator : FormPick<CRMModel.PersonToOperatorModel>
    {
        /// <param name="select">passed true (pick); not read</param>
        public FormPersonToOperator(bool select) : base("اپراتور", CRMDAL.PersonToOperatorDAL.SelectAll()) { }

        public CRMModel.PersonToOperatorModel m_CurrentPersonToOperator { get { return Current; } }
    }
}
