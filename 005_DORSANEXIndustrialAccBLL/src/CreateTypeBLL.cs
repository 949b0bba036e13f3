using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Transactions;
using DORSANEX.IndustrialAccDAL;
using DORSANEX.IndustrialAccModel;
using DORSANEX.CommonLibrary;

namespace DORSANEX.IndustrialAccBLL
{
    /// <summary>
    /// Business wrapper over CreateTypeDAL. Each write runs inside an ambient TransactionScope and
    /// passes null connection and transaction, leaving the DAL to open its own connection.
    /// </summary>
    [DataObject]
    public class CreateTypeBLL
    {
        // constructor
        public CreateTypeBLL() { }
        /// <summary>
        /// درج نوع خلقت در جدول 
        /// </summary>
        /// <param name="createtypeModel"></param>
        /// <returns></returns>
        public Guid Insert(CreateTypeModel createtypeModel, string DatabaseName = "")
        {
            Guid idForReturn = Guid.Empty;
            try
            {
                using (TransactionScope trans = new TransactionScope())
                {
                    // Only the title is sent on insert. The code is produced by the DAL and
                    // returned; Guid.Empty is returned only if the DAL returns it.
                    idForReturn = CreateTypeDAL.Insert(createtypeModel.CreateTypeTitle, null, null, DatabaseName);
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
        ///ویرایش اطلاعات نوع خلقت
        /// </summary>
        /// <param name="createtypeModel"></param>
        public void Update(CreateTypeModel createtypeModel, string DatabaseName = "")
        {
            try
            {
                using (TransactionScope trans = new TransactionScope())
                {
                    // The row is located by CreateTypeCode, so a model with an unset code updates
                    // nothing that matches.
                    CreateTypeDAL.Update(createtypeModel.CreateTypeCode, createtypeModel.CreateTypeTitle, null, null, DatabaseName);
                    trans.Complete();
                }
            }
            catch
            {
                throw;
            }
        }
        /// <summary>
        /// بازگرداندن مجموع اطلاعات نوع خلقت در قالب موجودیت نوع خلقت
        /// </summary>
        /// <param name="createtypeModel"></param>
        /// <returns></returns>
        public CreateTypeModel Select(CreateTypeModel createtypeModel, string DatabaseName = "")
        {
            // A null model yields null rather than throwing.
            if (createtypeModel != null)
                return CreateTypeDAL.Select(createtypeModel.CreateTypeCode, null, null, DatabaseName);
            return null;
        }
        /// <summary>
        /// بازگرداندن همه ی  نوع خلقت
        /// </summary>
        /// <returns></returns>
        public List<CreateTypeModel> SelectAll(string DatabaseName = "")
        {
            return CreateTypeDAL.SelectAll(null, null, DatabaseName);
        }
        private bool CanDelete(CreateTypeModel createtypeModel, string DatabaseName = "")
        {
            return true;
        }
        /// <summary>
        /// حذف نوع خلقت
        /// </summary>
        /// <param name="createtypeModel"></param>
        public void Delete(CreateTypeModel createtypeModel, string DatabaseName = "")
        {
            // بررسی شرایط حذف نوع خلقت و در صورت برقراری حذف می گردد
            if (!CanDelete(createtypeModel)) return;

            try
            {
                using (TransactionScope trans = new TransactionScope())
                {
                    // A null model is not guarded here and fails when CreateTypeCode is read.
                    CreateTypeDAL.Delete(createtypeModel.CreateTypeCode, null, null, DatabaseName);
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
