/*
 * Stores and reads rows made of one Guid key and ten string values, P1 to P10, through stored
 * procedures, mapping them to SMSTemplateValueModel objects. Each public method gets a command
 * from DorsanexConnectionManager.ConfigureCommand, sets a procedure name and parameters, and runs
 * it. Afterwards it passes the command's connection and the caller's transaction to
 * CloseConnection. Reads go through ConvertDataRowToObject: Select uses it for the first row and
 * SelectAll for every row. Insert and Update bind parameters the same way, sending an empty Guid
 * as DBNull and a null string as an empty string.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Collections.Generic;
using DORSANEX.CRMModel;

namespace DORSANEX.CRMDAL
{
	/// <summary>
	/// Data access for the ten SMS template values of a CRM activity, keyed by GCRMActivityID.
	/// Every method takes an optional connection and transaction and hands them to
	/// DorsanexConnectionManager, so several calls can run in one transaction.
	/// </summary>
	public sealed class SMSTemplateValueDAL
	{
		/// <summary>
		/// Reads the row the reader is positioned on, so callers must call Read first and get true.
		/// The Guid is rebuilt by parsing the column's string form. When that column is DBNull,
		/// GCRMActivityID keeps its default value, Guid.Empty.
		/// </summary>
		private static SMSTemplateValueModel ConvertDataRowToObject(IDataReader iDataReader)
		{
			SMSTemplateValueModel objSMSTemplateValue = new SMSTemplateValueModel();

			if(iDataReader["GCRMActivityID"] != DBNull.Value)
				objSMSTemplateValue.GCRMActivityID = new Guid(iDataReader["GCRMActivityID"].ToString());

			// Calling ToString on DBNull.Value gives an empty string, so a NULL in any of P1 to
			// P10 arrives as "" and never as null.
			objSMSTemplateValue.P1 = iDataReader["P1"].ToString();
			objSMSTemplateValue.P2 = iDataReader["P2"].ToString();
			objSMSTemplateValue.P3 = iDataReader["P3"].ToString();
			objSMSTemplateValue.P4 = iDataReader["P4"].ToString();
			objSMSTemplateValue.P5 = iDataReader["P5"].ToString();
			objSMSTemplateValue.P6 = iDataReader["P6"].ToString();
			objSMSTemplateValue.P7 = iDataReader["P7"].ToString();
			objSMSTemplateValue.P8 = iDataReader["P8"].ToString();
			objSMSTemplateValue.P9 = iDataReader["P9"].ToString();
			objSMSTemplateValue.P10 = iDataReader["P10"].ToString();
			
			return objSMSTemplateValue;
		}

		
		/// <summary>
		/// Unlike the other methods, DatabaseName is the second parameter here, so positional
		/// callers must pass it before the connection and transaction.
		/// </summary>
		public static void Insert(SMSTemplateValueModel SMSTemplateValue,string DatabaseName="",
 SqlConnection SqlCon=null , SqlTransaction sqlTran=null )
		{
			SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);



			cmd.CommandText = "usp_SMSTemplateValueInsert";
			cmd.CommandType = CommandType.StoredProcedure;
			
						
			// Guid.Empty is treated as "no key" and sent as a database NULL. For example, a new
			// model whose GCRMActivityID was never set reaches the procedure with @GCRMActivityID
			// = NULL.
			if(SMSTemplateValue.GCRMActivityID == default(Guid))
				cmd.Parameters.AddWithValue("@GCRMActivityID", DBNull.Value);
			else
				cmd.Parameters.AddWithValue("@GCRMActivityID", SMSTemplateValue.GCRMActivityID);
			
			// A null value is sent as an empty string, so the procedure always gets a non-null
			// string for P1. The same rule applies to P2 through P10 below.
			if(SMSTemplateValue.P1 == null)
				cmd.Parameters.AddWithValue("@P1", "");
			else
				cmd.Parameters.AddWithValue("@P1", SMSTemplateValue.P1);
			
			if(SMSTemplateValue.P2 == null)
				cmd.Parameters.AddWithValue("@P2", "");
			else
				cmd.Parameters.AddWithValue("@P2", SMSTemplateValue.P2);
			
			if(SMSTemplateValue.P3 == null)
				cmd.Parameters.AddWithValue("@P3", "");
			else
				cmd.Parameters.AddWithValue("@P3", SMSTemplateValue.P3);
			
			if(SMSTemplateValue.P4 == null)
				cmd.Parameters.AddWithValue("@P4", "");
			else
				cmd.Parameters.AddWithValue("@P4", SMSTemplateValue.P4);
			
			if(SMSTemplateValue.P5 == null)
				cmd.Parameters.AddWithValue("@P5", "");
			else
				cmd.Parameters.AddWithValue("@P5", SMSTemplateValue.P5);
			
			if(SMSTemplateValue.P6 == null)
				cmd.Parameters.AddWithValue("@P6", "");
			else
				cmd.Parameters.AddWithValue("@P6", SMSTemplateValue.P6);
			
			if(SMSTemplateValue.P7 == null)
				cmd.Parameters.AddWithValue("@P7", "");
			else
				cmd.Parameters.AddWithValue("@P7", SMSTemplateValue.P7);
			
			if(SMSTemplateValue.P8 == null)
				cmd.Parameters.AddWithValue("@P8", "");
			else
				cmd.Parameters.AddWithValue("@P8", SMSTemplateValue.P8);
			
			if(SMSTemplateValue.P9 == null)
				cmd.Parameters.AddWithValue("@P9", "");
			else
				cmd.Parameters.AddWithValue("@P9", SMSTemplateValue.P9);
			
			if(SMSTemplateValue.P10 == null)
				cmd.Parameters.AddWithValue("@P10", "");
			else
				cmd.Parameters.AddWithValue("@P10", SMSTemplateValue.P10);
			
			try
			{
				// The affected-row count returned by ExecuteNonQuery is not used, so callers are
				// not told whether a row was written.
				cmd.ExecuteNonQuery();
			}
			finally
			{
				// CloseConnection is reached whether the command succeeds or throws.
				DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
			}
		}
		
		
		/// <summary>
		/// Returns null when the procedure yields no rows. If it yields several, only the first is
		/// mapped and the rest are ignored.
		/// </summary>
		public static SMSTemplateValueModel Select(Guid gCRMActivityID, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
		{
			SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);

			cmd.CommandText = "usp_SMSTemplateValueSelect";
			cmd.CommandType = CommandType.StoredProcedure;
			
			// Unlike Insert and Update, the key is passed as given, so Guid.Empty is sent as a
			// value and not as NULL.
			cmd.Parameters.AddWithValue("@GCRMActivityID", gCRMActivityID);
			
			IDataReader iDataReader = null;
			SMSTemplateValueModel objSMSTemplateValue = null;
			
			try
			{
				// If ExecuteReader throws, iDataReader stays null. The check in the finally block
				// covers that case before the connection is closed.
				iDataReader = cmd.ExecuteReader();
				if(iDataReader.Read())
					objSMSTemplateValue = ConvertDataRowToObject(iDataReader);
			}
			finally
			{
				// The reader is closed before CloseConnection runs, so the connection is released
				// with no open reader still on it.
				if(iDataReader != null)
					iDataReader.Close();
				DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
			}
			
			return objSMSTemplateValue;
		}

		
		/// <summary>
		/// Uses the same row mapping as Select, one model per row in the order the procedure
		/// returns them. With no rows, the result is an empty list, not null.
		/// </summary>
		public static List<SMSTemplateValueModel> SelectAll(SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
		{
			SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
			
			cmd.CommandText = "usp_SMSTemplateValueSelectAll";
			cmd.CommandType = CommandType.StoredProcedure;
			
			List<SMSTemplateValueModel> SMSTemplateValueCollection = new List<SMSTemplateValueModel>();
			
			IDataReader iDataReader = null;
			
			try
			{
				iDataReader = cmd.ExecuteReader();
				while(iDataReader.Read())
					SMSTemplateValueCollection.Add(ConvertDataRowToObject(iDataReader));
			}
			finally
			{
				if(iDataReader != null)
					iDataReader.Close();
				DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
			}
			
			return SMSTemplateValueCollection;
		}
		
		
		/// <summary>
		/// Runs the same procedure as SelectAll but returns the raw tables that ExecuteDataset
		/// fills, with no mapping to models. This keeps database NULLs and column types as they
		/// are.
		/// </summary>
		public static DataSet SelectAllByDataSet(SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
		{
			SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);
			
			cmd.CommandText = "usp_SMSTemplateValueSelectAll";
			cmd.CommandType = CommandType.StoredProcedure;
			
			DataSet ds = new DataSet();
			
			ds = DorsanexConnectionManager.ExecuteDataset(cmd);
            DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
			
			return ds;
		}
		
		
		/// <summary>
		/// Sends the same eleven parameters as Insert, with the same mapping: Guid.Empty becomes
		/// NULL and a null P value becomes "". An update with a model whose P3 is null therefore
		/// stores an empty string in P3, not NULL.
		/// </summary>
		public static void Update(SMSTemplateValueModel SMSTemplateValue, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
		{
			SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);


			cmd.CommandText = "usp_SMSTemplateValueUpdate";
			cmd.CommandType = CommandType.StoredProcedure;
			
						
			if(SMSTemplateValue.GCRMActivityID == default(Guid))
				cmd.Parameters.AddWithValue("@GCRMActivityID", DBNull.Value);
			else
				cmd.Parameters.AddWithValue("@GCRMActivityID", SMSTemplateValue.GCRMActivityID);
			
			if(SMSTemplateValue.P1 == null)
				cmd.Parameters.AddWithValue("@P1", "");
			else
				cmd.Parameters.AddWithValue("@P1", SMSTemplateValue.P1);
			
			if(SMSTemplateValue.P2 == null)
				cmd.Parameters.AddWithValue("@P2", "");
			else
				cmd.Parameters.AddWithValue("@P2", SMSTemplateValue.P2);
			
			if(SMSTemplateValue.P3 == null)
				cmd.Parameters.AddWithValue("@P3", "");
			else
				cmd.Parameters.AddWithValue("@P3", SMSTemplateValue.P3);
			
			if(SMSTemplateValue.P4 == null)
				cmd.Parameters.AddWithValue("@P4", "");
			else
				cmd.Parameters.AddWithValue("@P4", SMSTemplateValue.P4);
			
			if(SMSTemplateValue.P5 == null)
				cmd.Parameters.AddWithValue("@P5", "");
			else
				cmd.Parameters.AddWithValue("@P5", SMSTemplateValue.P5);
			
			if(SMSTemplateValue.P6 == null)
				cmd.Parameters.AddWithValue("@P6", "");
			else
				cmd.Parameters.AddWithValue("@P6", SMSTemplateValue.P6);
			
			if(SMSTemplateValue.P7 == null)
				cmd.Parameters.AddWithValue("@P7", "");
			else
				cmd.Parameters.AddWithValue("@P7", SMSTemplateValue.P7);
			
			if(SMSTemplateValue.P8 == null)
				cmd.Parameters.AddWithValue("@P8", "");
			else
				cmd.Parameters.AddWithValue("@P8", SMSTemplateValue.P8);
			
			if(SMSTemplateValue.P9 == null)
				cmd.Parameters.AddWithValue("@P9", "");
			else
				cmd.Parameters.AddWithValue("@P9", SMSTemplateValue.P9);
			
			if(SMSTemplateValue.P10 == null)
				cmd.Parameters.AddWithValue("@P10", "");
			else
				cmd.Parameters.AddWithValue("@P10", SMSTemplateValue.P10);
			
			try
			{
				cmd.ExecuteNonQuery();
			}
			finally
			{
				DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
			}
		}
		
		
		/// <summary>
		/// Passes the key to usp_SMSTemplateValueDelete unchanged, then releases the connection in
		/// the finally block, as Update does.
		/// </summary>
		public static void Delete(Guid gCRMActivityID, SqlConnection SqlCon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
		{
			SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(SqlCon, sqlTran, DatabaseName);

			cmd.CommandText = "usp_SMSTemplateValueDelete";
			cmd.CommandType = CommandType.StoredProcedure;
			
			cmd.Parameters.AddWithValue("@GCRMActivityID", gCRMActivityID);
			
			try
			{
				cmd.ExecuteNonQuery();
			}
			finally
			{
				DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
			}
		}
	}
}
