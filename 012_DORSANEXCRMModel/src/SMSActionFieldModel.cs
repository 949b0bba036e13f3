/*
 * Describes one field tied to a table by ActionTableID: its name, its caption and a FieldQuery
 * string that this type stores without running or checking it.
 */
using System;
using System.Collections.Generic;

namespace DORSANEX.CRMModel
{
    public class SMSActionFieldModel
    {
        public Guid ActionFieldID { get; set; }
        public Guid ActionTableID { get; set; }
        public string FieldName { get; set; }
        public string FieldQuery { get; set; }
        public string FieldCaption { get; set; }
    }
}
