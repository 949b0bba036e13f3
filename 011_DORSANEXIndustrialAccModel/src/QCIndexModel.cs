/*
 * Defines a quality-control index by a Guid, code, name and description, with no logic.
 */
using System;

namespace DORSANEX.IndustrialAccModel
{
    public class QCIndexModel
    {
        public QCIndexModel()
        {

        }

        public Guid QCIndexID { get; set; }

        public string QCIndexCode { get; set; }

        public string QCIndexName { get; set; }

        public string QCIndexDesc { get; set; }
    }
}
