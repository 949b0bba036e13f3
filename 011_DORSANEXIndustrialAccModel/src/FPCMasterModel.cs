/*
 * Plain data holder for a master record that owns a list of FPCDetailModel rows, which share its
 * GFPCMasterID property. The constructor creates an empty LstFPCDetail, so details can be added
 * straight away without a null check. The remaining members are pass-through properties with no
 * validation.
 */
using System;
using System.Collections.Generic;

namespace DORSANEX.IndustrialAccModel
{
    public class FPCMasterModel
    {
        #region Private Fields

        private int _FPCMasterID;
        private String _DiagramNo;
        private String _Title;

        private string _KalaNo;
        private String _KalaName;

        private String _vahed1;

        #endregion

        #region Constructors
        public FPCMasterModel()
        {
            // LstFPCDetail has a public setter, so a caller can still replace this list, including
            // with null.
            LstFPCDetail = new List<FPCDetailModel>();
        }
        #endregion

        #region Public Properties


        public Guid GFPCMasterID { get; set; }

        public int FPCMasterID
        {
            get => _FPCMasterID;
            set => _FPCMasterID = value;
        }

        public String DiagramNo
        {
            get => _DiagramNo;
            set => _DiagramNo = value;
        }

        public String Title
        {
            get => _Title;
            set => _Title = value;
        }


        /// <summary>
        /// GKalaID is an auto-property, while KalaNo and KalaName use backing fields. The class
        /// keeps none of the three consistent with the others.
        /// </summary>
        public Guid GKalaID { get; set; }
        public string KalaNo
        {
            get => _KalaNo;
            set => _KalaNo = value;
        }

        public string KalaName
        {
            get => _KalaName;
            set => _KalaName = value;
        }


        public string vahed1
        {
            get => _vahed1;
            set => _vahed1 = value;
        }


        #endregion

        /// <summary>
        /// Rows added here do not automatically receive this master's GFPCMasterID. Each detail
        /// carries its own value.
        /// </summary>
        public List<FPCDetailModel> LstFPCDetail { get; set; }


        #region Non maped fields

        public Guid GSaleRequestID { get; set; }
        public string SaleRequestNo { get; set; }
        public string SaleReqCustName { get; set; }

        public Guid CenterProjectId1 { get; set; }
        public string VcpCode1 { get; set; }
        public string VcpName1 { get; set; }

        public Guid CenterProjectId2 { get; set; }
        public string VcpCode2 { get; set; }
        public string VcpName2 { get; set; }

        public Guid MasrafUnitId { get; set; }
        public string MasrafUnitCode { get; set; }
        public string MasrafUnitName { get; set; }
        #endregion
    }
}
