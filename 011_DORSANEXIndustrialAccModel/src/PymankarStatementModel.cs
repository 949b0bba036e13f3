/*
 * Holds a Pymankar statement header with number, title, date range and audit fields. Its priced
 * service lines are in LstDetail, and each is linked back by GPymankarStatementID.
 */
using System;
using System.Collections.Generic;

namespace DORSANEX.IndustrialAccModel
{
    public class PymankarStatementModel
    {
        public PymankarStatementModel()
        {
            // LstDetail starts empty, so a new statement has zero lines rather than null.
            LstDetail = new List<PymankarStatmentDetailModel>();
        }

        public Guid GPymankarStatementID { get; set; }

        public string PymankarStatmentNo { get; set; }

        public string PSTitel { get; set; }

        /// <summary>
        /// The range bounds are strings and are not compared or validated here.
        /// </summary>
        public string FromDate { get; set; }
        public string ToDate { get; set; }

        public Guid GCreatedBy { get; set; }

        public string CreatedDate { get; set; }

        public Guid LastUpdatedBy { get; set; }

        public string LastUpdatedDate { get; set; }

       

        public List<PymankarStatmentDetailModel> LstDetail { get; set; }
    }
}
