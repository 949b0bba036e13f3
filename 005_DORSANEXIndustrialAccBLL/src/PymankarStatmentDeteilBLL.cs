/*
 * Internal class with only an empty constructor; it holds no state or logic.
 */
using System.Transactions;
using DORSANEX.IndustrialAccDAL;
using DORSANEX.IndustrialAccModel;

namespace DORSANEX.IndustrialAccBLL
{
    class PymankarStatmentDeteilBLL
    {



        public PymankarStatmentDeteilBLL()
        {
        }



    }
}
