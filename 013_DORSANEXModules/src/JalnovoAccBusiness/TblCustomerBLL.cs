/*
 * Writes customers of dbo.tblCustomer together with their sub-detail rows in
 * dbo.tblSubDetailGroup. Insert and Update first create or refresh the sub-detail through
 * SaveSubDetail and then write the customer row on the same command. InTransaction wraps this so
 * both rows commit together or both roll back. Delete removes both rows in one transaction.
 * TekrarCustomerCode is a separate read on its own connection that checks customer codes for
 * duplicates.
 */
using System;
using System.Data.SqlClient;
using System.Linq;
using JalnovoAccModel;
using DORSANEX.CommonLibrary;

namespace JalnovoAccBusiness
{
    /// <summary>Customers of the accounting module: each customer (dbo.tblCustomer) is a sub-detail (dbo.tblSubDetailGroup)
    /// of a detail group, written together in one transaction.</summary>
    public class TblCustomerBLL
    {
        /// <summary>
        /// Columns written to dbo.tblCustomer, with the key first. Update relies on that order: it
        /// skips the first entry in the SET list and uses it in the WHERE. Every name here must
        /// exist as a property on TblCustomerModel, because Update looks each one up by reflection.
        /// </summary>
        static readonly string[] Columns = { "GCustomerID", "GSubDetailID", "CustNo", "CustName", "PreName", "CompanyName", "CustomerName", "Address",
            "Credit", "Debit", "CreditChkd", "CustDesc", "EconomNo", "Email", "EshterakNo", "FaxNo", "Mobile", "Mobile2", "Mobile3", "Mobile4",
            "BirthDate", "CustomerTaxType", "CustomerTypeCode", "CardNo", "Phone", "Phone2", "Phone3", "PostCode", "RegistNo", "Semat", "UserCount",
            "WebSite", "VisitPriod", "NationalID", "GProvinceID", "GCityID", "CityTelCode", "GKnowModeID", "GCampainID", "uID", "GEshterakTypeID",
            "GRouteID", "GAreaGeoghrafiID", "Status", "CustTypeCode", "SaleStatus", "GCompanyID", "CreatedBy", "CreatedDate", "LastUpdatedBy",
            "LastUpdatedDate", "OkBy", "OkDate" };

        /// <summary>Stores a new customer, and its sub-detail in group GDetailID when it has none yet; uCode is the user
        /// who enters it. Returns the customer with its new ids.</summary>
        public TblCustomerModel Insert(TblCustomerModel Customer, Guid GDetailID, Guid uCode, string DatabaseName)
        {
            // A fresh key is set on every insert, replacing any id the caller supplied. The caller
            // gets the key back in the returned model.
            Customer.GCustomerID = Guid.NewGuid();
            Customer.CreatedBy = uCode;
            InTransaction(cmd =>
            {
                // The sub-detail is written first because SaveSubDetail may assign
                // Customer.GSubDetailID, which the customer row then stores.
                SaveSubDetail(cmd, Customer, GDetailID);
                ModuleRows.Insert(cmd, "dbo.tblCustomer", Customer, Columns);
            });
            return Customer;
        }

        /// <summary>Stores the customer's fields and its sub-detail's code and name; uCode is the user who changes it.</summary>
        public TblCustomerModel Update(TblCustomerModel Customer, Guid GDetailID, Guid uCode, string DatabaseName)
        {
            Customer.LastUpdatedBy = uCode;
            InTransaction(cmd =>
            {
                SaveSubDetail(cmd, Customer, GDetailID);
                // SaveSubDetail has already used this command for its own SQL, so the parameters
                // are cleared before the customer UPDATE is built.
                cmd.Parameters.Clear();
                // Builds "Col = @Col" for every column except GCustomerID, for example
                // "GSubDetailID = @GSubDetailID, CustNo = @CustNo, ...". Parameters are added for
                // all columns, so @GCustomerID is also available to the WHERE. Null property
                // values are sent as DBNull.
                cmd.CommandText = "UPDATE dbo.tblCustomer SET " + string.Join(", ", Columns.Skip(1).Select(c => c + " = @" + c)) + " WHERE GCustomerID = @GCustomerID";
                foreach (string c in Columns)
                    cmd.Parameters.AddWithValue("@" + c, typeof(TblCustomerModel).GetProperty(c).GetValue(Customer) ?? DBNull.Value);
                // When no customer row matches, the exception rolls back the sub-detail change
                // that SaveSubDetail made earlier in the same transaction.
                if (cmd.ExecuteNonQuery() == 0) throw new InvalidOperationException("این شخص یافت نشد.");
            });
            return Customer;
        }

        /// <summary>Removes the customer and its sub-detail.</summary>
        public void Delete(TblCustomerModel Customer, Guid uCode, string DatabaseName)
        {
            InTransaction(cmd =>
            {
                // Both deletes run as one batch in one transaction, so the customer row and its
                // sub-detail are removed together or not at all.
                cmd.CommandText = "DELETE FROM dbo.tblCustomer WHERE GCustomerID = @GCustomerID; DELETE FROM dbo.tblSubDetailGroup WHERE GSubDetailID = @GSubDetailID";
                cmd.Parameters.AddWithValue("@GCustomerID", Customer.GCustomerID);
                cmd.Parameters.AddWithValue("@GSubDetailID", Customer.GSubDetailID);
                cmd.ExecuteNonQuery();
            });
        }

        /// <summary>Whether another customer than GCustomerID has the code CustNo.</summary>
        public bool TekrarCustomerCode(Guid GCustomerID, string CustNo, string DatabaseName)
        {
            SqlCommand cmd = ModuleConnection.Command(null, null, JalnovoAccWin.CGolobalValue.sqlconectionString);
            // The customer's own row is excluded. Passing Guid.Empty for a new customer checks the
            // code against every row.
            cmd.CommandText = "SELECT COUNT(*) FROM dbo.tblCustomer WHERE CustNo = @CustNo AND GCustomerID <> @GCustomerID";
            cmd.Parameters.AddWithValue("@CustNo", CustNo);
            cmd.Parameters.AddWithValue("@GCustomerID", GCustomerID);
            bool found = Convert.ToInt32(cmd.ExecuteScalar()) > 0;
            ModuleConnection.Close(cmd, null);
            return found;
        }

        /// <summary>A new sub-detail for a customer without one, else its code, name and group brought up to date.</summary>
        static void SaveSubDetail(SqlCommand cmd, TblCustomerModel Customer, Guid GDetailID)
        {
            // A customer without a sub-detail is recognised by an empty GSubDetailID. It gets a
            // new id, which the caller's model keeps.
            bool isNew = Customer.GSubDetailID == Guid.Empty;
            if (isNew) Customer.GSubDetailID = Guid.NewGuid();
            cmd.CommandText = isNew
                ? "INSERT INTO dbo.tblSubDetailGroup (GSubDetailID, GDetailID, SubDetailCode, SubDetailName) VALUES (@GSubDetailID, @GDetailID, @Code, @Name)"
                : "UPDATE dbo.tblSubDetailGroup SET GDetailID = @GDetailID, SubDetailCode = @Code, SubDetailName = @Name WHERE GSubDetailID = @GSubDetailID";
            cmd.Parameters.AddWithValue("@GSubDetailID", Customer.GSubDetailID);
            cmd.Parameters.AddWithValue("@GDetailID", GDetailID);
            cmd.Parameters.AddWithValue("@Code", Customer.CustNo);
            // The sub-detail name is CustomerName, or CustName when CustomerName is null or empty.
            // The sub-detail code is always the customer's CustNo.
            cmd.Parameters.AddWithValue("@Name", string.IsNullOrEmpty(Customer.CustomerName) ? Customer.CustName : Customer.CustomerName);
            cmd.ExecuteNonQuery();
            // Clearing the parameters leaves the command free for the customer write that follows
            // on the same transaction.
            cmd.Parameters.Clear();
        }

        /// <summary>
        /// Runs work on one command inside one transaction: commit when work returns, rollback and
        /// rethrow when it throws, and close the connection either way.
        /// </summary>
        static void InTransaction(Action<SqlCommand> work)
        {
            SqlCommand cmd = ModuleConnection.Command(null, null, JalnovoAccWin.CGolobalValue.sqlconectionString);
            // BeginTransaction requires an open connection, so the command returned here must
            // already have one.
            SqlTransaction tran = cmd.Connection.BeginTransaction();
            cmd.Transaction = tran;
            try
            {
                work(cmd);
                tran.Commit();
            }
            catch
            {
                // Rollback undoes every statement work has run so far. The bare throw then passes
                // the original exception on to the caller unchanged.
                tran.Rollback();
                throw;
            }
            finally
            {
                cmd.Connection.Close();
            }
        }
    }
}
