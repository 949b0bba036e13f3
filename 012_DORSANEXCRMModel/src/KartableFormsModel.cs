/*
 * Holds one kartable form entry: a RowId, a byte OperKindCode with its OperKindName, a Guid key
 * and an IsActive flag that defaults to false.
 */
using System;
using System.Collections.Generic;

namespace DORSANEX.CRMModel
{
    public class KartableFormsModel
    {
        public int RowId { get; set; }
        public byte OperKindCode { get; set; }
        public bool IsActive { get; set; }
        public Guid KartableFormsId { get; set; }
        public string OperKindName { get; set; }
    }
}
