/*
 * Returns all serial ring status rows as a list by passing the call to the data layer. It supplies
 * null for the connection and transaction and passes the caller's database name.
 */
using System.Collections.Generic;
using System.ComponentModel;
using DORSANEX.IndustrialAccModel;
using DORSANEX.IndustrialAccDAL;
using System.Transactions;

namespace DORSANEX.IndustrialAccBLL
{
    [DataObject]
    public class IndKalaSerialRingStatusBLL
    {
        public IndKalaSerialRingStatusBLL()
        {
        }

        public List<IndKalaSerialRingStatusModel> SelectAll(string DatabaseName = "")
        {
            return IndKalaSerialRingStatusDAL.SelectAll(null, null, DatabaseName);
        }
    }
}
