/*
 * Reads and writes a barcode-setting record through the DAL, wrapping each write in a
 * TransactionScope that commits only when Complete is reached.
 */
using System;
using System.ComponentModel;
using System.Transactions;
using DORSANEX.IndustrialAccDAL;
using DORSANEX.IndustrialAccModel;
using DORSANEX.CommonLibrary;

namespace DORSANEX.IndustrialAccBLL
{
    [DataObject]
    public class IndBarcodeSettingBLL
    {
        // constructor
        public IndBarcodeSettingBLL() { }
        /// <summary>
        /// The DAL receives null connection and transaction, so the scope is the only transaction
        /// here; an exception before Complete leaves it uncommitted when disposed, and the catch
        /// rethrows it unchanged.
        /// </summary>
        public Guid Insert(IndBarcodeSettingModel indbarcodesettingModel, string DatabaseName = "")
        {
            Guid idForReturn = Guid.Empty;
            try
            {
                using (TransactionScope trans = new TransactionScope())
                {
                    idForReturn = IndBarcodeSettingDAL.Insert(indbarcodesettingModel, null, null, DatabaseName);
                    trans.Complete();
                }

            }
            catch
            {
                throw;
            }
            return idForReturn;
        }
        /// <summary>
        /// Takes no key and returns whatever record the DAL selects for the named database.
        /// </summary>
        public IndBarcodeSettingModel Select(string DatabaseName = "")
        {
            return IndBarcodeSettingDAL.Select(null, null, DatabaseName);
        }


        public void Update(IndBarcodeSettingModel indbarcodesettingModel, string DatabaseName = "")
        {
            try
            {
                using (TransactionScope trans = new TransactionScope())
                {
                    IndBarcodeSettingDAL.Update(indbarcodesettingModel, null, null, DatabaseName);
                    trans.Complete();
                }
            }
            catch
            {
                throw;
            }
        }
    }

}
