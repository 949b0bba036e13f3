/*
 * Reads and writes PreProduction rows with inline parameterized SQL and moves each row's Status
 * through fixed values. Insert lets the server create the key with newid and returns it, and
 * Update rewrites the editable columns of one row. SelectAll, SelectAllIsOk and Select share one
 * join query and turn each row into a PreProductionModel through ConvertRowToObject. Close, Cancel
 * and Confirm set Status to 2, 3 and 4, and SelectAllIsOk lists the rows at 2, so the records
 * written by Close are the ones it returns. Every public method closes through CloseConnection in
 * a finally block, passing on the caller's transaction.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using DORSANEX.IndustrialAccModel;
namespace DORSANEX.IndustrialAccDAL
{
    /// <summary>
    /// Pre-production records are handled with inline SQL. Several calls swallow database errors and
    /// return a default value, so 0, Guid.Empty or an empty model or list can mean failure as well
    /// as no match.
    /// </summary>
    public sealed class PreProductionDAL
    {
        #region Public Methods. . .
       /// <summary>
       /// Writes one new row and returns its server-generated key. Guid arguments are bound as they
       /// are, so Guid.Empty is stored as a value, not as NULL. StartTime and EndTime are bound as
       /// strings. Status and PreProductionDate are not in the column list, so they take whatever
       /// the table supplies.
       /// </summary>
       public static Guid Insert(string StartTime , 
            string EndTime , Guid GFormulaID , 
            Guid GProductID , Guid GPreProductionToCenterBaseId , 
            Guid GWorkShiftID , Guid GInvID , Guid GLastProductID , 
            decimal Amount , decimal RealAmount , string Description , 
            string PersonelFunction , string MachineFunction , 
           Guid GCreateByID ,
            SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = ""
           )
       {
           // Stays Guid.Empty if the batch returns no value, so Guid.Empty is the sign that no key
           // came back.
           Guid id = new Guid();
           // The key is made with newid into a variable, so the same value is inserted and then
           // selected back in one batch. CreateByDate comes from the server clock through GETDATE,
           // not from the client.
           string sql = @"
                                DECLARE @GPreProductionId uniqueidentifier = newid()
                                INSERT INTO PreProduction (
                                    GPreProductionId,			    
                                	StartTime,						
                                	EndTime,						
                                	GFormulaID,					
                                	GProductID,					
                                	GPreProductionToCenterBaseId,  
                                	GWorkShiftID,					
                                	GInvID,                        
                                	GLastProductID,
                                	Amount, 
                                	RealAmount, 
                                	Description, 
                                	PersonelFunction, 
                                	MachineFunction, 
                                	GCreateByID, 
                                	CreateByDate)
                                VALUES 
                                  (@GPreProductionId,			    
	                                @StartTime,						
	                                @EndTime,						
	                                @GFormulaID,					
	                                @GProductID,					
	                                @GPreProductionToCenterBaseId,  
	                                @GWorkShiftID,					
	                                @GInvID,                        
	                                @GLastProductID,
	                                @Amount, 
	                                @RealAmount, 
	                                @Description, 
	                                @PersonelFunction, 
	                                @MachineFunction, 
	                                @GCreateByID, 
	                                GETDATE()) SELECT @GPreProductionId AS Id";
           SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
           cmd.CommandText = sql;
           // Parameters are matched to the @ names in the SQL text by name, so their order does
           // not matter, but every name used in the batch must be added.
           cmd.Parameters.AddWithValue("@StartTime", StartTime);
           cmd.Parameters.AddWithValue("@EndTime", EndTime);
           cmd.Parameters.AddWithValue("@GFormulaID", GFormulaID);
           cmd.Parameters.AddWithValue("@GProductID", GProductID);
           cmd.Parameters.AddWithValue("@GPreProductionToCenterBaseId", GPreProductionToCenterBaseId);
           cmd.Parameters.AddWithValue("@GWorkShiftID", GWorkShiftID);
           cmd.Parameters.AddWithValue("@GInvID", GInvID);
           cmd.Parameters.AddWithValue("@GLastProductID", GLastProductID);
           cmd.Parameters.AddWithValue("@Amount", Amount);
           cmd.Parameters.AddWithValue("@RealAmount", RealAmount);
           // AddWithValue with a null string leaves the parameter without a value, and SQL Server
           // then rejects the batch for a parameter that was not supplied. Description and the two
           // function strings therefore need to be non-null.
           cmd.Parameters.AddWithValue("@Description", Description);
           cmd.Parameters.AddWithValue("@PersonelFunction", PersonelFunction);
           cmd.Parameters.AddWithValue("@MachineFunction", MachineFunction);
           cmd.Parameters.AddWithValue("@GCreateByID", GCreateByID);

           // A database error is passed on to the caller.
           try
           {
               // ExecuteScalar reads the first column of the first row, which here is the Id
               // selected at the end of the batch.
               var result = cmd.ExecuteScalar();
               if (result != null)
                   id = new Guid(result.ToString());
           }
           catch
           {
               throw;
           }
           finally
           {
               DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);

           }


           return id;
       }

       /// <summary>
       /// Overwrites every editable column of one row by key and stamps the editor and the server
       /// time. GCreateByID, CreateByDate, Status and PreProductionDate are left untouched, so
       /// among these methods Status changes only through Close, Cancel or Confirm.
       /// </summary>
       public static int Update(Guid GPreProductionId , 
           string StartTime , string EndTime , Guid GFormulaID , 
           Guid GProductID , Guid GPreProductionToCenterBaseId , 
           Guid GWorkShiftID , Guid GInvID , Guid GLastProductID , 
           decimal Amount , decimal RealAmount , string Description , 
           string PersonelFunction , string MachineFunction , Guid GLastUpdateByID , 

           SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = ""
           )
       {
           // Holds the number of rows the UPDATE changed, 0 when no row matches.
           int result = 0;
           // LastUpdateByDate takes the server time from GETDATE; GLastUpdateByID is the only
           // audit value the caller supplies.
           string sql = @"
                                UPDATE  PreProduction SET
                                	StartTime					  =   @StartTime,						
                                	EndTime						  =   @EndTime,						
                                	GFormulaID				      =   @GFormulaID,					
                                	GProductID				      =   @GProductID,					
                                	GPreProductionToCenterBaseId  =   @GPreProductionToCenterBaseId,  
                                	GWorkShiftID				  =   @GWorkShiftID,					
                                	GInvID                        =   @GInvID,                        
                                	GLastProductID                =   @GLastProductID,
                                	Amount                        =   @Amount, 
                                	RealAmount                    =   @RealAmount, 
                                	Description                   =   @Description, 
                                	MachineFunction               =   @MachineFunction, 
                                	PersonelFunction              =   @PersonelFunction, 
                                	GLastUpdateByID               =   @GLastUpdateByID, 
                                	LastUpdateByDate              =   GETDATE()                       
                                WHERE GPreProductionId = @GPreProductionId";

           SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
           cmd.CommandText = sql;
           cmd.Parameters.AddWithValue("@GPreProductionId", GPreProductionId);
           cmd.Parameters.AddWithValue("@StartTime", StartTime);
           cmd.Parameters.AddWithValue("@EndTime", EndTime);
           cmd.Parameters.AddWithValue("@GFormulaID", GFormulaID);
           cmd.Parameters.AddWithValue("@GProductID", GProductID);
           cmd.Parameters.AddWithValue("@GPreProductionToCenterBaseId", GPreProductionToCenterBaseId);
           cmd.Parameters.AddWithValue("@GWorkShiftID", GWorkShiftID);
           cmd.Parameters.AddWithValue("@GInvID", GInvID);
           cmd.Parameters.AddWithValue("@GLastProductID", GLastProductID);
           cmd.Parameters.AddWithValue("@Amount", Amount);
           cmd.Parameters.AddWithValue("@RealAmount", RealAmount);
           cmd.Parameters.AddWithValue("@Description", Description);
           cmd.Parameters.AddWithValue("@PersonelFunction", PersonelFunction);
           cmd.Parameters.AddWithValue("@MachineFunction", MachineFunction);
           cmd.Parameters.AddWithValue("@GLastUpdateByID", GLastUpdateByID);
                      
           // An error is passed on to the caller, so 0 means only that no row matched.
           try
           {
                // ExecuteNonQuery returns the number of rows the UPDATE changed: 1 for a single
                // matching row, and 0 for an unknown id.
                result = cmd.ExecuteNonQuery();
           }
           catch
           {
                throw;
           }
           finally
           {
               DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);

           }

           return result;
       }

       public static List<PreProductionModel> SelectAll(SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
       {
           List<PreProductionModel> list = new List<PreProductionModel>();
           // Formula and tblKala are outer-joined, so a row with no formula or product still
           // appears, with NULL names. tblInv and WorkShift are inner-joined, so a row whose
           // GInvID or GWorkShiftID has no match is left out of the result entirely. The column
           // list has to keep every name that ConvertRowToObject reads.
           string sql = @"SELECT     PreProduction.GProductID,  tblKala.KalaName as ProductName,Formula.FormulaName, tblInv.InvName, WorkShift.WorkShiftTitle, PreProduction.OkByDate, PreProduction.GOkByID, PreProduction.LastUpdateByDate, PreProduction.GLastUpdateByID, PreProduction.CreateByDate, PreProduction.Status, 
                         PreProduction.GCreateByID, PreProduction.MachineFunction,PreProduction.PersonelFunction, PreProduction.Description, PreProduction.RealAmount, PreProduction.Amount, PreProduction.GLastProductID, PreProduction.GInvID, PreProduction.GWorkShiftID, 
                         PreProduction.GPreProductionToCenterBaseId, PreProduction.GFormulaID, PreProduction.EndTime, PreProduction.StartTime, PreProduction.PreProductionDate, PreProduction.GPreProductionId
                         FROM            PreProduction Left Outer JOIN
                         Formula ON PreProduction.GFormulaID = Formula.GFormulaId Left Outer JOIN
                         tblKala ON PreProduction.GProductID = tblKala.GKalaID INNER JOIN
                         tblInv ON PreProduction.GInvID = tblInv.GInvID INNER JOIN
                         WorkShift ON PreProduction.GWorkShiftID = WorkShift.GWorkShiftId";
           SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
           cmd.CommandText = sql;

           // A failure part way through is passed on to the caller.
           try
           {
               System.Data.IDataReader dr = cmd.ExecuteReader();
               while (dr.Read())
               {
                   // A row with NULL in a column that ConvertRowToObject parses without a guard
                   // throws here. The exception is rethrown, and the rows read so far are dropped
                   // along with the list.
                   list.Add(ConvertRowToObject(dr));
               }
           }
           catch
           { throw; }
           finally
           {
               DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
           }
           return list;
       }

       /// <summary>
       /// Runs the same query as SelectAll, limited to Status = 2, the value Close writes. Its
       /// empty catch makes a failing row end the loop quietly: if the third row holds a NULL
       /// Amount, the first two rows are returned and the rest are lost without notice.
       /// </summary>
       public static List<PreProductionModel> SelectAllIsOk(SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
       {
           List<PreProductionModel> list = new List<PreProductionModel>();
           string sql = @"SELECT      PreProduction.GProductID, tblKala.KalaName as ProductName,Formula.FormulaName, tblInv.InvName, WorkShift.WorkShiftTitle, PreProduction.OkByDate, PreProduction.GOkByID, PreProduction.LastUpdateByDate, PreProduction.GLastUpdateByID, PreProduction.CreateByDate, PreProduction.Status, 
                         PreProduction.GCreateByID, PreProduction.MachineFunction,PreProduction.PersonelFunction, PreProduction.Description, PreProduction.RealAmount, PreProduction.Amount, PreProduction.GLastProductID, PreProduction.GInvID, PreProduction.GWorkShiftID, 
                         PreProduction.GPreProductionToCenterBaseId, PreProduction.GFormulaID, PreProduction.EndTime, PreProduction.StartTime, PreProduction.PreProductionDate, PreProduction.GPreProductionId
                         FROM            PreProduction Left Outer JOIN
                         Formula ON PreProduction.GFormulaID = Formula.GFormulaId Left Outer JOIN
                         tblKala ON PreProduction.GProductID = tblKala.GKalaID INNER JOIN
                         tblInv ON PreProduction.GInvID = tblInv.GInvID INNER JOIN
                         WorkShift ON PreProduction.GWorkShiftID = WorkShift.GWorkShiftId WHERE PreProduction.Status = 2 ";
           SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
           cmd.CommandText = sql;

           try
           {
               System.Data.IDataReader dr = cmd.ExecuteReader();
               while (dr.Read())
               {
                   list.Add(ConvertRowToObject(dr));
               }
           }
           catch
           { }
           finally
           {
               DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
           }
           return list;
       }

       /// <summary>
       /// Uses the shared query filtered by key. The loop assigns on each row, so if more than one
       /// row came back, the last one would be the result.
       /// </summary>
       public static PreProductionModel Select(Guid GPreProductionId , SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
       {
           // An unknown id returns a new empty model instead of null; an error is passed on.
           PreProductionModel list = new PreProductionModel();
           string sql = @"SELECT      PreProduction.GProductID, tblKala.KalaName as ProductName,Formula.FormulaName, tblInv.InvName, WorkShift.WorkShiftTitle, PreProduction.OkByDate, PreProduction.GOkByID, PreProduction.LastUpdateByDate, PreProduction.GLastUpdateByID, PreProduction.CreateByDate, PreProduction.Status, 
                         PreProduction.GCreateByID, PreProduction.MachineFunction,PreProduction.PersonelFunction, PreProduction.Description, PreProduction.RealAmount, PreProduction.Amount, PreProduction.GLastProductID, PreProduction.GInvID, PreProduction.GWorkShiftID, 
                         PreProduction.GPreProductionToCenterBaseId, PreProduction.GFormulaID, PreProduction.EndTime, PreProduction.StartTime, PreProduction.PreProductionDate, PreProduction.GPreProductionId
                         FROM            PreProduction Left Outer JOIN
                         Formula ON PreProduction.GFormulaID = Formula.GFormulaId Left Outer JOIN
                         tblKala ON PreProduction.GProductID = tblKala.GKalaID INNER JOIN
                         tblInv ON PreProduction.GInvID = tblInv.GInvID INNER JOIN
                         WorkShift ON PreProduction.GWorkShiftID = WorkShift.GWorkShiftId WHERE GPreProductionId = @GPreProductionId";
           SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
           cmd.CommandText = sql;
           cmd.Parameters.AddWithValue("@GPreProductionId", GPreProductionId);

           try
           {
               System.Data.IDataReader dr = cmd.ExecuteReader();
               while (dr.Read())
               {
                   list =ConvertRowToObject(dr);
               }
           }
           catch
           { throw; }
           finally
           {
               DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
           }
           return list;
       }

       /// <summary>
       /// Sets Status to 2 with no check of the current value, so a row at 3 or 4 is moved back to
       /// 2. The result is the number of rows changed, and because of the empty catch, 0 means
       /// either an unknown id or a database error.
       /// </summary>
       public static int Close(Guid GPreProductionId ,SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
       {
           int result = 0;
           string sql = @"UPDATE [dbo].[PreProduction]
                                   SET [Status] = 2
                                     
                                 WHERE [GPreProductionId] = @GPreProductionId";
           SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
           cmd.CommandText = sql;
           cmd.Parameters.AddWithValue("@GPreProductionId", GPreProductionId);

           try
           {
               result = cmd.ExecuteNonQuery();
           }
           catch
           { }
           finally
           {
               DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
           }
           return result;
       }

       public static int Cancel(Guid GPreProductionId, SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
       {
           int result = 0;
           // The batch reads the current status first and updates only when it is below 3: a row
           // at 1 or 2 becomes 3, and a row already at 3 or 4 is left alone. An unknown id leaves
           // @status NULL, the comparison is not true, and the ELSE branch runs.
           string sql = @" 
                        DECLARE @status tinyint = (SELECT [Status] FROM [dbo].[PreProduction]  WHERE [GPreProductionId] = @GPreProductionId)

                        IF (@status < 3 )
                        BEGIN
                                UPDATE [dbo].[PreProduction]
                                   SET [Status] = 3
                                     
                                 WHERE [GPreProductionId] = @GPreProductionId
                            SELECT 1
                        END
                        ELSE
                        BEGIN
                            SELECT -1
                        END";
           SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
           cmd.CommandText = sql;
           cmd.Parameters.AddWithValue("@GPreProductionId", GPreProductionId);

           try
           {
               // ExecuteNonQuery does not read the SELECT 1 or SELECT -1 values; it returns the
               // UPDATE's row count. A changed row yields 1, a skipped update gives -1 because no
               // data-changing statement ran, and a swallowed error leaves 0.
               result = cmd.ExecuteNonQuery();
           }
           catch
           { }
           finally
           {
               DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
           }
           return result;
       }

       /// <summary>
       /// Sets Status to 4 without checking the current value, so unlike Cancel it also applies to
       /// a row at 3. As with Close, 0 means either an unknown id or a swallowed error.
       /// </summary>
       public static int Confirm(Guid GPreProductionId, SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
       {
           int result = 0;
           string sql = @"UPDATE [dbo].[PreProduction]
                                   SET [Status] = 4
                                     
                                 WHERE [GPreProductionId] = @GPreProductionId";
           SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
           cmd.CommandText = sql;
           cmd.Parameters.AddWithValue("@GPreProductionId", GPreProductionId);

           try
           {
               result = cmd.ExecuteNonQuery();
           }
           catch
           { }
           finally
           {
               DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
           }
           return result;
       }

        #endregion

        #region Private Methods. . .

       /// <summary>
       /// Builds one model from the current row of the shared query. Most fields are parsed with no
       /// DBNull check: a NULL reads as an empty string, and decimal.Parse, int.Parse,
       /// DateTime.Parse or new Guid then throws FormatException. SelectAll and Select pass that
       /// exception on, and SelectAllIsOk swallows it.
       /// </summary>
       private static PreProductionModel ConvertRowToObject(System.Data.IDataReader dr)
       {
           PreProductionModel obj = new PreProductionModel();
           obj.Amount = decimal.Parse(dr["Amount"].ToString());
           obj.RealAmount = decimal.Parse(dr["RealAmount"].ToString());
           obj.Status  = int.Parse(dr["Status"].ToString());
           obj.Description = dr["Description"].ToString();
           obj.MachineFunction = dr["MachineFunction"].ToString();
           obj.PersonelFunction = dr["PersonelFunction"].ToString();
           obj.EndTime = dr["EndTime"].ToString();
           obj.StartTime = dr["StartTime"].ToString();
           obj.InvName = dr["InvName"].ToString();
           // PreProductionDate is turned into text and parsed back with the current culture on
           // both sides; Status above goes through int.Parse the same way.
           obj.PreProductionDate = DateTime.Parse(dr["PreProductionDate"].ToString());
           obj.WorkShiftTitle = dr["WorkShiftTitle"].ToString();
           obj.GWorkShiftID = new Guid(dr["GWorkShiftID"].ToString());
           // The two outer-joined references are guarded. A NULL GFormulaID makes new Guid throw,
           // and the catch ignores it. Both GFormulaID and FormulaName then keep their model
           // defaults, because FormulaName is assigned after the Guid in the same block.
           try
           {
               obj.GFormulaID = new Guid(dr["GFormulaID"].ToString());
               obj.FormulaName = dr["FormulaName"].ToString();
           }
           catch
           { }
           // The next three ids are parsed without a guard, so a NULL in any of them fails the
           // whole row.
           obj.GPreProductionToCenterBaseId = new Guid(dr["GPreProductionToCenterBaseId"].ToString());
           obj.GPreProductionId = new Guid(dr["GPreProductionId"].ToString());
           obj.GInvID = new Guid(dr["GInvID"].ToString());
           // The same guard applies to the product: a row with no GProductID keeps the model's
           // default GProductID and ProductName.
           try
           {
               obj.GProductID = new Guid(dr["GProductID"].ToString());
               obj.ProductName = dr["ProductName"].ToString();
           }
           catch
           { }
           return obj;
       }
        #endregion
    }
}
