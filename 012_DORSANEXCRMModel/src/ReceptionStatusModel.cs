/*
 * Holds one reception status with its keys, a code and ReceptionStatusDes. EndWorking is a bool
 * that defaults to false.
 */
using System;
using System.Collections.Generic;

namespace DORSANEX.CRMModel
{
    public class ReceptionStatusModel
    {
        public int ReceptionStatusID { get; set; }
        public Guid GReceptionStatusID { get; set; }
        public string ReceptionStatusCode { get; set; }
        public string ReceptionStatusDes { get; set; }
        public bool EndWorking { get; set; }
    }
}
