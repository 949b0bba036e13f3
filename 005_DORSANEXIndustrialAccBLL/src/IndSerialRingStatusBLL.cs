/*
 * Exposes the serial ring status list to the business layer as a read-only pass-through to the
 * DAL, with no transaction or filtering.
 */
using System.Collections.Generic;
using DORSANEX.Model;
using DORSANEX.IndustrialAccModel;
using DORSANEX.IndustrialAccDAL;
using System.ComponentModel;
using System.Transactions;

namespace DORSANEX.IndustrialAccBLL
{
    [DataObject]
    public class IndSerialRingStatusBLL
    {
        public IndSerialRingStatusBLL()
        {
        }

        public List<IndSerialRingStatusModel> SelectAll()
        {

            return IndSerialRingStatusDAL.SelectAll();
        }
    }
}
