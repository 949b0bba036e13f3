/*
 * Wraps CrmMarketingDAL for marketing records. Insert and Update break the model into separate DAL
 * arguments, from CrmMarketingNo through ListGoal, inside a TransactionScope. Delete does the same
 * with the key alone, and the reads go directly to the DAL.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.Transactions;
using DORSANEX.CRMDAL;
using DORSANEX.CRMModel;

namespace DORSANEX.CRMBLL
{
	[DataObject]
	public class CrmMarketingBLL
	{
		public CrmMarketingBLL()
		{
		}
		
		/// <summary>
		/// The DAL returns the new key, and it is returned only when the scope has completed. The
		/// catch rethrows unchanged.
		/// </summary>
		public Guid Insert(CrmMarketingModel crmmarketingModel,string DatabaseName="")
		{
			Guid rslt = new Guid();
			try
			{
				using (TransactionScope ts = new TransactionScope()) 
				{
					rslt =
					CrmMarketingDAL.Insert(crmmarketingModel.CrmMarketingNo, crmmarketingModel.RegisterDate, crmmarketingModel.AtfNo, crmmarketingModel.CreatedBy, crmmarketingModel.CreatedDate, crmmarketingModel.LastUpdatedBy, crmmarketingModel.LastUpdatedDate, crmmarketingModel.ListGoal, null, null,"");
					ts.Complete();
				}
			}
			catch
			{
				throw;
			}
			
			return rslt;
		}
		
		/// <summary>
		/// A null argument returns null. Otherwise the lookup uses only GCrmMarketingID.
		/// </summary>
		public CrmMarketingModel Select(CrmMarketingModel crmmarketingModel,string DatabaseName="")
		{
			if (crmmarketingModel != null)
				return
				CrmMarketingDAL.Select(crmmarketingModel.GCrmMarketingID,null,null,"");
			else
				return null;
		}
		
		public List<CrmMarketingModel> SelectAll(string DatabaseName="")
		{
			return
			CrmMarketingDAL.SelectAll(null,null,"");
		}
		
		/// <summary>
		/// GCrmMarketingID selects the row, and the other fields are passed in the same order as in
		/// Insert.
		/// </summary>
		public void Update(CrmMarketingModel crmmarketingModel,string DatabaseName="")
		{
			try
			{
				using (TransactionScope ts = new TransactionScope()) 
				{
					CrmMarketingDAL.Update(crmmarketingModel.GCrmMarketingID, crmmarketingModel.CrmMarketingNo, crmmarketingModel.RegisterDate, crmmarketingModel.AtfNo, crmmarketingModel.CreatedBy, crmmarketingModel.CreatedDate, crmmarketingModel.LastUpdatedBy, crmmarketingModel.LastUpdatedDate, crmmarketingModel.ListGoal, null, null,"");
					ts.Complete();
				}
			}
			catch
			{
				throw;
			}
		}
		
		/// <summary>
		/// Always returns true, so Delete never returns early.
		/// </summary>
		private bool CanDelete(CrmMarketingModel crmmarketingModel, string DatabaseName="")
		{
			return true;
		}
		
		public void Delete(CrmMarketingModel crmmarketingModel,string DatabaseName="")
		{
			if (!CanDelete(crmmarketingModel, DatabaseName)) return;
			try
			{
				using (TransactionScope ts = new TransactionScope()) 
				{
					CrmMarketingDAL.Delete(crmmarketingModel.GCrmMarketingID,null,null,"");
					ts.Complete();
				}
			}
			catch
			{
				throw;
			}
		}
	}
}
