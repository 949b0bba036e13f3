/*
 * Defines a test method by a Guid, code, name and description. QualityControlModel refers to a
 * test method through TestMethodID.
 */
using System;

namespace DORSANEX.IndustrialAccModel
{
    public class TestMethodModel
    {
        public TestMethodModel()
        {

        }

        public Guid TestMethodID { get; set; }

        public string TestMethodCode { get; set; }

        public string TestMethodName { get; set; }

        public string TestMethodDesc { get; set; }
    }
}
