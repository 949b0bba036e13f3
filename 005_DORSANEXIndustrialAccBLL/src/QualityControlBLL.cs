/*
 * Answers whether QualityControlDAL finds a row that uses a given QC index or test method.
 * QCIndexBLL and TestMethodBLL call these methods before they delete. Each method turns the DAL's
 * object result into a bool.
 */
using System.ComponentModel;
using System.Transactions;
using DORSANEX.IndustrialAccDAL;
using DORSANEX.IndustrialAccModel;
using System.Data.SqlClient;

namespace DORSANEX.IndustrialAccBLL
{
    [DataObject]
    public class QualityControlBLL //آزمون 
    {
        public QualityControlBLL()
        {
        }

        internal bool SelectByQCIndexIDTop(QCIndexModel QCIndex, string DatabaseName = "")
        {
            object rv = QualityControlDAL.SelectByQCIndexIDTop(QCIndex.QCIndexID,null,null, DatabaseName);
            // The result is read through ToString and int.Parse. Exactly 1 gives true; null or any
            // other number gives false. Text that is not numeric makes int.Parse throw
            // FormatException.
            if (rv != null && int.Parse(rv.ToString()) == 1)
                return true;
            return false;
        }

        internal bool SelectByTestMethodIDTop(TestMethodModel TestMethod, string DatabaseName = "")
        {
            object rv = QualityControlDAL.SelectByTestMethodIDTop(TestMethod.TestMethodID,null,null, DatabaseName);
            if (rv != null && int.Parse(rv.ToString()) == 1)
                return true;
            return false;
        }
    }
}
