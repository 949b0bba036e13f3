/*
 * Plain data holder of a workflow tied to a form by GFormID, with that form's code and name held
 * alongside.
 */
using System;

namespace Dorsanex.Core.Domain.BPMS
{
    public class WorkflowModel
    {
        public Guid GWorkflowID { get; set; }
        public Guid GFormID { get; set; }
        public Guid CreatedBy { get; set; }
        public DateTime CreatedDate { get; set; }
        /// <summary>
        /// The workflow file's bytes, or null when unset.
        /// </summary>
        public byte[] WorkflowFile { get; set; }
        public bool Active { get; set; }
        public string FormCode { get; set; }
        public string FormName { get; set; }
        public string WorkflowName { get; set; }
    }
}
