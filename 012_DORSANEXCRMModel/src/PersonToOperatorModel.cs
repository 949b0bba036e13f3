/*
 * Links GSubDetailID to an operator (GOperatorID), along with that operator's code, name and
 * mobile.
 */
using System;
using System.Collections.Generic;

namespace DORSANEX.CRMModel
{
    public class PersonToOperatorModel
    {
        public Guid GOperatorID { get; set; }
        public string OperatorName { get; set; }
        public string OperatorCode { get; set; }
        public string Mobile { get; set; }
        public Guid GPersonToOperatorID { get; set; }
        public Guid GSubDetailID { get; set; }
        public int PersonToOperatorID { get; set; }
        /// <summary>
        /// PersonToOperatorType is a byte code with no enum, so any value from 0 to 255 is
        /// accepted.
        /// </summary>
        public byte PersonToOperatorType { get; set; }
    }
}
