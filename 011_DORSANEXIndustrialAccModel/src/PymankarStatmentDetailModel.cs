/*
 * Holds one service line of a Pymankar statement: the service by id, code and name, its price, and
 * the parent's GPymankarStatementID.
 */
using System;

namespace DORSANEX.IndustrialAccModel
{
    public class PymankarStatmentDetailModel
    {
        public PymankarStatmentDetailModel()
        {
            
        }

        public Guid GPymankarStatmentDetailID { get; set; }

        public Guid GPymankarStatementID { get; set; }

        public Guid GServiceID { get; set; }

        public decimal Price { get; set; }

        public string ServiceCode { get; set; }
        public string ServiceName { get; set; }


    }
}
