/*
 * Holds a communication reason as an int id and a title, with an IsPermanent flag that defaults to
 * false.
 */
using System;
using System.Collections.Generic;

namespace DORSANEX.CRMModel
{
    public class CommunicationReasonModel
    {
        public int CommunicationReasonId { get; set; }
        public bool IsPermanent { get; set; }
        public string CommunicationReasonTitle { get; set; }
    }
}
