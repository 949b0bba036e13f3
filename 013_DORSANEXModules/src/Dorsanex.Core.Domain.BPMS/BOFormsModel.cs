/*
 * Plain data holder of a form: a Guid key, with code, name and description as text.
 */
using System;

namespace Dorsanex.Core.Domain.BPMS
{
    public class BOFormsModel
    {
        public Guid GFormID { get; set; }
        public string FormCode { get; set; }
        public string FormName { get; set; }
        public string FormDescription { get; set; }
    }
}
