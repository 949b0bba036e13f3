/*
 * Reads, inserts and deletes the ingredient rows of formulas in SQL Server, and maps result rows
 * onto IngredientsModel objects. Every public method gets its SqlCommand from
 * DorsanexConnectionManager.ConfigureCommand, passing the optional connection, transaction and
 * database name. When it finishes, it passes the command's connection and the same transaction to
 * CloseConnection, so a caller can group several calls under one transaction. Reads use either a
 * stored procedure plus the shared row mapper, or an inline join query with its own mapping.
 * AddKalaToFormula and RemoveKalaFromFormula act on many formulas at once by building an IN list
 * from their Guids.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using DORSANEX.IndustrialAccModel;

namespace DORSANEX.IndustrialAccDAL
{
    /// <summary>
    /// Every member is static and there are no fields, so calls share nothing except the connection
    /// and transaction the caller hands in.
    /// </summary>
    public sealed class IngredientsDAL
    {
        #region متد خصوصی که شیئ بازگشتی پایگاه داده را تبدیل به شیئ برنامه می کند

        /**************************
        *  متد خصوصی که شیئ بازگشتی پایگاه داده را تبدیل به شیئ برنامه می کند
        ***************************/


        private static IngredientsModel ConvertDataRowToObject(IDataReader iDataReader)
        {
            // Maps the reader's current row, so the caller must already have called Read. When a
            // value-typed column is DBNull, its field is skipped and keeps its default (0 or
            // Guid.Empty), so callers cannot tell a NULL reference from Guid.Empty. Text columns
            // are read with ToString, and DBNull.ToString gives an empty string, so NULL text
            // arrives as "". Every column named below must exist in the reader.
            IngredientsModel Ingredients = new IngredientsModel();
            //داده ها به فیلدها تبدیل می شوند
            if (!(iDataReader["IngredientsId"] == DBNull.Value))
                Ingredients.IngredientsId = int.Parse(iDataReader["IngredientsId"].ToString());

            // Guid columns are converted through their text form, so the column must hold a value
            // that Guid's string constructor accepts.
            if (!(iDataReader["GIngredientsId"] == DBNull.Value))
                Ingredients.GIngredientsId = new Guid(iDataReader["GIngredientsId"].ToString());

            if (!(iDataReader["GFormulaId"] == DBNull.Value))
                Ingredients.GFormulaId = new Guid(iDataReader["GFormulaId"].ToString());

            if (!(iDataReader["GKalaId"] == DBNull.Value))
                Ingredients.GKalaId = new Guid(iDataReader["GKalaId"].ToString());

            // decimal.Parse reads back the text that ToString just produced under the same current
            // culture, so the decimal value round-trips unchanged.
            if (!(iDataReader["KalaLoss"] == DBNull.Value))
                Ingredients.KalaLoss = decimal.Parse(iDataReader["KalaLoss"].ToString());

            if (!(iDataReader["KalaPercent"] == DBNull.Value))
                Ingredients.KalaPercent = decimal.Parse(iDataReader["KalaPercent"].ToString());

            if (!(iDataReader["KalaStandard"] == DBNull.Value))
                Ingredients.KalaStandard = decimal.Parse(iDataReader["KalaStandard"].ToString());

            if (!(iDataReader["Amount"] == DBNull.Value))
                Ingredients.Amount = decimal.Parse(iDataReader["Amount"].ToString());

            if (!(iDataReader["IndexSAD"] == DBNull.Value))
                Ingredients.IndexSAD = decimal.Parse(iDataReader["IndexSAD"].ToString());

            if (!(iDataReader["GInvID"] == DBNull.Value))
                Ingredients.GInvID = new Guid(iDataReader["GInvId"].ToString());

            Ingredients.InvCode = iDataReader["InvCode"].ToString();
            Ingredients.InvName = iDataReader["InvName"].ToString();

            Ingredients.SefareshNo = iDataReader["SefareshNo"].ToString();
            Ingredients.RadyabiNo = iDataReader["RadyabiNo"].ToString();

            Ingredients.IngDesc = iDataReader["IngDesc"].ToString();
            Ingredients.UsingUnit = iDataReader["UsingUnit"].ToString();

            if (!(iDataReader["GTaminInvID"] == DBNull.Value))
                Ingredients.GTaminInvID = new Guid(iDataReader["GTaminInvId"].ToString());

            Ingredients.TaminInvCode = iDataReader["TaminInvCode"].ToString();
            Ingredients.TaminInvName = iDataReader["TaminInvName"].ToString();

            Ingredients.KalaName = iDataReader["KalaName"].ToString();
            Ingredients.FaniNo = iDataReader["FaniNo"].ToString();
            Ingredients.KalaNo = iDataReader["KalaNo"].ToString();
            // The unit name comes from the column vahed1, not from a column named after the field.
            Ingredients.KalaUnitName = iDataReader["vahed1"].ToString();

            if (!(iDataReader["Scale"] == DBNull.Value))
                Ingredients.Scale = int.Parse(iDataReader["Scale"].ToString());

            if (!(iDataReader["GKalaSecUnitID"] == DBNull.Value))
                Ingredients.GKalaSecUnitID = new Guid(iDataReader["GKalaSecUnitID"].ToString());

            Ingredients.SecUnitName = iDataReader["SecUnitName"].ToString();

            if (!(iDataReader["SecUnitQuantity"] == DBNull.Value))
                Ingredients.SecUnitQuantity = decimal.Parse(iDataReader["SecUnitQuantity"].ToString());

            if (!(iDataReader["KalaAmount"] == DBNull.Value))
                Ingredients.KalaAmount = decimal.Parse(iDataReader["KalaAmount"].ToString());

            if (!(iDataReader["AvgUnitPrice"] == DBNull.Value))
                Ingredients.AvgUnitPrice = decimal.Parse(iDataReader["AvgUnitPrice"].ToString());

            if (!(iDataReader["StdUnitPrice"] == DBNull.Value))
                Ingredients.StdUnitPrice = decimal.Parse(iDataReader["StdUnitPrice"].ToString());


            // GSaleRequestID, the two CenterProjectId fields and MasrafUnitId are the references
            // that Insert sends as DBNull when they equal Guid.Empty. A NULL read here therefore
            // stays Guid.Empty and is written back as NULL.
            if (!(iDataReader["GSaleRequestID"] == DBNull.Value))
                Ingredients.GSaleRequestID = new Guid(iDataReader["GSaleRequestID"].ToString());
            Ingredients.SaleRequestNo = iDataReader["SaleRequestNo"].ToString();
            Ingredients.SaleReqCustName = iDataReader["SaleReqCustName"].ToString();


            if (!(iDataReader["CenterProjectId1"] == DBNull.Value))
                Ingredients.CenterProjectId1 = new Guid(iDataReader["CenterProjectId1"].ToString());
            Ingredients.VcpCode1 = iDataReader["VcpCode1"].ToString();
            Ingredients.VcpName1 = iDataReader["VcpName1"].ToString();

            if (!(iDataReader["CenterProjectId2"] == DBNull.Value))
                Ingredients.CenterProjectId2 = new Guid(iDataReader["CenterProjectId2"].ToString());
            Ingredients.VcpCode2 = iDataReader["VcpCode2"].ToString();
            Ingredients.VcpName2 = iDataReader["VcpName2"].ToString();


            if (!(iDataReader["MasrafUnitId"] == DBNull.Value))
                Ingredients.MasrafUnitId = new Guid(iDataReader["MasrafUnitId"].ToString());

            Ingredients.MasrafUnitCode = iDataReader["MasrafUnitCode"].ToString();
            Ingredients.MasrafUnitName = iDataReader["MasrafUnitName"].ToString();

            return Ingredients;
        }




        #endregion

        #region متد درج
        /*******************************************
        * متد درج
        * ***************************/
        public static Guid Insert(IngredientsModel Ingredients, SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            // sqlcon and sqlTran may both be null. Whatever is passed to ConfigureCommand here,
            // the same sqlTran is handed to CloseConnection in the finally block.
            SqlCommand sqlCommand = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            sqlCommand.CommandText = "usp_IngredientsInsert";
            sqlCommand.CommandType = CommandType.StoredProcedure;

            // GFormulaId, GKalaId, the decimals, GInvID, GTaminInvID and GKalaSecUnitID are sent
            // exactly as they are, so Guid.Empty reaches the procedure as Guid.Empty, not NULL.
            sqlCommand.Parameters.AddWithValue("@GFormulaId", Ingredients.GFormulaId);
            sqlCommand.Parameters.AddWithValue("@GKalaId", Ingredients.GKalaId);
            sqlCommand.Parameters.AddWithValue("@Amount", Ingredients.Amount);
            sqlCommand.Parameters.AddWithValue("@KalaLoss", Ingredients.KalaLoss);
            sqlCommand.Parameters.AddWithValue("@KalaPercent", Ingredients.KalaPercent);
            sqlCommand.Parameters.AddWithValue("@KalaStandard", Ingredients.KalaStandard);

            sqlCommand.Parameters.AddWithValue("@GInvID", Ingredients.GInvID);

            sqlCommand.Parameters.AddWithValue("@GTaminInvID", Ingredients.GTaminInvID);

            sqlCommand.Parameters.AddWithValue("@GKalaSecUnitID", Ingredients.GKalaSecUnitID);
            sqlCommand.Parameters.AddWithValue("@SecUnitQuantity", Ingredients.SecUnitQuantity);
            sqlCommand.Parameters.AddWithValue("@IndexSAD", Ingredients.IndexSAD);

            sqlCommand.Parameters.AddWithValue("@KalaAmount", Ingredients.KalaAmount);

            sqlCommand.Parameters.AddWithValue("@AvgUnitPrice", Ingredients.AvgUnitPrice);
            sqlCommand.Parameters.AddWithValue("@StdUnitPrice", Ingredients.StdUnitPrice);

            // Null strings are replaced with String.Empty because ADO.NET treats a parameter whose
            // Value is a null reference as not supplied. The procedure therefore always receives
            // text for these four fields, never NULL.
            if (Ingredients.SefareshNo == null)
                sqlCommand.Parameters.AddWithValue("@SefareshNo", String.Empty);
            else
                sqlCommand.Parameters.AddWithValue("@SefareshNo", Ingredients.SefareshNo);

            if (Ingredients.RadyabiNo == null)
                sqlCommand.Parameters.AddWithValue("@RadyabiNo", String.Empty);
            else
                sqlCommand.Parameters.AddWithValue("@RadyabiNo", Ingredients.RadyabiNo);

            if (Ingredients.IngDesc == null)
                sqlCommand.Parameters.AddWithValue("@IngDesc", String.Empty);
            else
                sqlCommand.Parameters.AddWithValue("@IngDesc", Ingredients.IngDesc);

            if (Ingredients.UsingUnit == null)
                sqlCommand.Parameters.AddWithValue("@UsingUnit", String.Empty);
            else
                sqlCommand.Parameters.AddWithValue("@UsingUnit", Ingredients.UsingUnit);

            // Optional references use Guid.Empty to mean "none" and are sent as DBNull.Value,
            // which mirrors how ConvertDataRowToObject leaves them at Guid.Empty when the column
            // is NULL.
            if (Ingredients.GSaleRequestID == default(Guid))
                sqlCommand.Parameters.AddWithValue("@GSaleRequestID", DBNull.Value);
            else
                sqlCommand.Parameters.AddWithValue("@GSaleRequestID", Ingredients.GSaleRequestID);

            if (Ingredients.CenterProjectId1 == default(Guid))
                sqlCommand.Parameters.AddWithValue("@CenterProjectId1", DBNull.Value);
            else
                sqlCommand.Parameters.AddWithValue("@CenterProjectId1", Ingredients.CenterProjectId1);

            if (Ingredients.CenterProjectId2 == default(Guid))
                sqlCommand.Parameters.AddWithValue("@CenterProjectId2", DBNull.Value);
            else
                sqlCommand.Parameters.AddWithValue("@CenterProjectId2", Ingredients.CenterProjectId2);

            if (Ingredients.MasrafUnitId == default(Guid))
                sqlCommand.Parameters.AddWithValue("@MasrafUnitId", DBNull.Value);
            else
                sqlCommand.Parameters.AddWithValue("@MasrafUnitId", Ingredients.MasrafUnitId);
            
            Guid GIngredientsId;
            try
            {
                // ExecuteScalar returns the first column of the first row, and its text is parsed
                // as the new row's Guid, so usp_IngredientsInsert must select that Guid. If it
                // returns no row, ExecuteScalar gives null, ToString throws, and the exception
                // leaves this method after the finally block.
                GIngredientsId = new Guid(sqlCommand.ExecuteScalar().ToString());
            }
            finally
            {
                // Runs on both success and failure, so the connection is handed back even when the
                // procedure or the Guid parse throws.
                DorsanexConnectionManager.CloseConnection(sqlCommand.Connection, sqlTran);
            }

            return GIngredientsId;
        }
        #endregion

        #region متد حذف


        #region متد حذف براساس کد یونیک

        /*******************************************
            * متد حذف براساس کد یونیک
            * ***************************/
        public static void Delete(Guid GIngredientsId, SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            // Deletes one ingredient by its Guid through usp_IngredientsDelete. The affected-row
            // count from ExecuteNonQuery is ignored, so an unknown Guid completes without error.
            SqlCommand sqlCommand = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);

            //Call  Stored Procedure
            sqlCommand.CommandText = "usp_IngredientsDelete";
            sqlCommand.CommandType = CommandType.StoredProcedure;

            //Add parameters
            sqlCommand.Parameters.AddWithValue("@GIngredientsId", GIngredientsId);

            //Execut command
            sqlCommand.ExecuteNonQuery();

            DorsanexConnectionManager.CloseConnection(sqlCommand.Connection, sqlTran);
        }

        #endregion
        #endregion

        #region متدهایی که داده ها را از پایگاه داده فراخوانی می کند

        #region متد انتخاب همه
        /******************************************
         * متد انتخاب همه
         * ****************************/
        public static List<IngredientsModel> SelectAllByFormulaId(Guid GFormulaId, SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DbName = "")
        {
            // Returns every ingredient of one formula. Rows come from
            // usp_IngredientsSelectAllByFormulaId and go through ConvertDataRowToObject, so that
            // procedure must return every column the mapper reads.
            SqlCommand sqlCommmand = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DbName);
            sqlCommmand.CommandText = "usp_IngredientsSelectAllByFormulaId";
            sqlCommmand.CommandType = CommandType.StoredProcedure;
            sqlCommmand.Parameters.AddWithValue("@GFormulaId", GFormulaId);

            // داده ها پشت لایهIDataReader این تابع استفاده می کند تا 
            IDataReader iDataReader = null;
            // شیئ ایجاد می شود List یک
            List<IngredientsModel> lstIngredients = new List<IngredientsModel>();
            // The list exists before the try block, so a formula with no ingredients yields an
            // empty list, not null.
            try
            {
                // One model is added per Read, so the list keeps the row order the procedure
                // returns.
                iDataReader = sqlCommmand.ExecuteReader();
                //و داده های اجرا شده از پایگاه داده به آنها تبدیل می شود Ingredients پشت لایه ایجاد می شود و هر کدام به یک ازنمونه های شیئ IDataReader شیئ 
                while (iDataReader.Read())
                    lstIngredients.Add(ConvertDataRowToObject(iDataReader));
                //این متد یک لیست از اشیاء را بر می گرداند که می تواند به لایه برنامه ارسال شود
            }
            finally
            {
                // The null test covers ExecuteReader throwing before assignment. The reader is
                // closed before its connection is handed to CloseConnection.
                if (iDataReader != null)
                    iDataReader.Close();
                DorsanexConnectionManager.CloseConnection(sqlCommmand.Connection, sqlTran);
            }

            return lstIngredients;
        }
        #endregion




        /*******************************************
            * متد حذف براساس کد فرمول
            * ***************************/
        public static void DeleteByFormulaId(Guid GFormulaId, SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            // Removes every ingredient row of one formula in a single statement. A formula with no
            // rows completes without error.
            SqlCommand sqlCommand = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);

            //Call  Stored Procedure
            sqlCommand.CommandText = "usp_IngredientsDeleteByFormulaId";
            sqlCommand.CommandType = CommandType.StoredProcedure;

            //Add parameters
            sqlCommand.Parameters.AddWithValue("@GFormulaId", GFormulaId);

            //Execut command
            sqlCommand.ExecuteNonQuery();

            DorsanexConnectionManager.CloseConnection(sqlCommand.Connection, sqlTran);
        }

        #region متد انتخاب همه

        /******************************************
            * متد انتخاب همه
            * ****************************/
        public static List<IngredientsModel> SelectAllByGProductID(Guid GProductID, SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            // Maps rows itself instead of calling ConvertDataRowToObject. This query adds
            // AmountScale, InvKalaTypeID, InvKalaTypeName and the center-base columns, but lacks
            // columns the mapper reads, such as GSaleRequestID and MasrafUnitId.
            SqlCommand sqlCommmand = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            // Amount is the ingredient amount divided by the formula amount, with a formula amount
            // of 0 treated as 1. AmountScale multiplies that result by tblKala.Scale. For example,
            // ingredient 10, formula 4 and Scale 1000 give Amount 2.5 and AmountScale 2500; with
            // formula 0, Amount is 10. AvgUnitPrice and StdUnitPrice are always 0 here.
            sqlCommmand.CommandText =
            @"SELECT dbo.Ingredients.IngredientsId, dbo.Ingredients.GIngredientsId, dbo.Ingredients.GFormulaId, dbo.Ingredients.GKalaId, 
    dbo.Ingredients.Amount / CASE dbo.Formula.Amount WHEN 0 THEN 1 ELSE dbo.Formula.Amount END AS Amount, dbo.Ingredients.GCompanyID, 0 AS AvgUnitPrice,
    dbo.Ingredients.Amount / CASE dbo.Formula.Amount WHEN 0 THEN 1 ELSE dbo.Formula.Amount END * tblKala.Scale AS AmountScale, IngDesc, 0 AS StdUnitPrice, 
    dbo.Ingredients.GInvID, dbo.Ingredients.GKalaSecUnitID, dbo.Ingredients.SecUnitQuantity, dbo.tblInv.InvCode, dbo.tblInv.InvName, dbo.tblKala.KalaNo, tblKala.FaniNo,
    dbo.tblKala.KalaName, dbo.Formula.FormulaCode, dbo.Formula.FormulaName, dbo.tblKala.vahed1, dbo.tblSecondaryUnits.SecUnitName, dbo.tblKala.SCALE,
    dbo.Ingredients.KalaPercent, dbo.Ingredients.KalaStandard, dbo.Ingredients.KalaLoss, dbo.Ingredients.IndexSAD, dbo.Ingredients.KalaAmount, UsingUnit, 
    tblKala.InvKalaTypeID, InvKalaTypeName, GcbID, cbCode, cbName, dbo.Ingredients.GTaminInvID, TaminInv.InvCode AS TaminInvCode, TaminInv.InvName AS TaminInvName,
    dbo.Ingredients.SefareshNo, dbo.Ingredients.RadyabiNo
FROM dbo.Ingredients INNER JOIN
    dbo.Formula ON dbo.Ingredients.GFormulaId = dbo.Formula.GFormulaId INNER JOIN
    dbo.tblKala ON dbo.Ingredients.GKalaId = dbo.tblKala.GKalaID INNER JOIN
    dbo.tblInv ON dbo.Ingredients.GInvID = dbo.tblInv.GInvID LEFT OUTER JOIN
    dbo.tblInv AS TaminInv ON dbo.Ingredients.GTaminInvID = TaminInv.GInvID LEFT OUTER JOIN
    dbo.tblSecondaryUnits ON dbo.Ingredients.GKalaSecUnitID = dbo.tblSecondaryUnits.GSecUnitID INNER JOIN 
	InvKalaType ON InvKalaType.InvKalaTypeID = dbo.tblKala.InvKalaTypeID OUTER APPLY (
        SELECT TOP 1 dbo.tblCenterBase.GcbID, cbCode, cbName FROM dbo.tblCenterBase INNER JOIN 
               dbo.FormulaToCenterBase ON dbo.tblCenterBase.GcbID = dbo.FormulaToCenterBase.GCbId 
        WHERE GFormulaId = dbo.Formula.GFormulaId) AS T1
WHERE dbo.Formula.GProductID = @GProductID";
            // The INNER JOINs drop ingredients that lack a matching Formula, tblKala, tblInv or
            // InvKalaType row. The LEFT JOINs keep rows that have no Tamin inventory or secondary
            // unit, returning NULLs for those columns. OUTER APPLY adds at most one center base
            // per formula, with NULLs when the formula has none.
            sqlCommmand.Parameters.AddWithValue("@GProductID", GProductID);

            // داده ها پشت لایهIDataReader این تابع استفاده می کند تا 
            IDataReader iDataReader = null;
            try
            {
            // The list is created inside the try block and returned from it, so the finally block
            // still closes the reader and connection after the return value is set.
            iDataReader = sqlCommmand.ExecuteReader();
            // شیئ ایجاد می شود List یک
            List<IngredientsModel> lstIngredients = new List<IngredientsModel>();
            //و داده های اجرا شده از پایگاه داده به آنها تبدیل می شود Ingredients پشت لایه ایجاد می شود و هر کدام به یک ازنمونه های شیئ IDataReader شیئ 
            while (iDataReader.Read())
            {
                #region IngredientsModel ایجاد یک نمونه جدید از شیئ

                // One model per row, built with the same DBNull rules as ConvertDataRowToObject:
                // value fields are skipped on NULL, and text becomes "".
                IngredientsModel Ingredients = new IngredientsModel();

                if (!(iDataReader["IngredientsId"] == DBNull.Value))
                    Ingredients.IngredientsId = int.Parse(iDataReader["IngredientsId"].ToString());

                if (!(iDataReader["GIngredientsId"] == DBNull.Value))
                    Ingredients.GIngredientsId = new Guid(iDataReader["GIngredientsId"].ToString());

                if (!(iDataReader["GFormulaId"] == DBNull.Value))
                    Ingredients.GFormulaId = new Guid(iDataReader["GFormulaId"].ToString());

                if (!(iDataReader["GKalaId"] == DBNull.Value))
                    Ingredients.GKalaId = new Guid(iDataReader["GKalaId"].ToString());

                if (!(iDataReader["KalaLoss"] == DBNull.Value))
                    Ingredients.KalaLoss = decimal.Parse(iDataReader["KalaLoss"].ToString());

                if (!(iDataReader["KalaPercent"] == DBNull.Value))
                    Ingredients.KalaPercent = decimal.Parse(iDataReader["KalaPercent"].ToString());

                if (!(iDataReader["KalaStandard"] == DBNull.Value))
                    Ingredients.KalaStandard = decimal.Parse(iDataReader["KalaStandard"].ToString());

                // This Amount is the per-unit value computed in the query, not the stored
                // ingredient amount, so writing it back would change the row.
                if (!(iDataReader["Amount"] == DBNull.Value))
                    Ingredients.Amount = decimal.Parse(iDataReader["Amount"].ToString());

                if (!(iDataReader["IndexSAD"] == DBNull.Value))
                    Ingredients.IndexSAD = decimal.Parse(iDataReader["IndexSAD"].ToString());

                if (!(iDataReader["GInvID"] == DBNull.Value))
                    Ingredients.GInvID = new Guid(iDataReader["GInvId"].ToString());
                Ingredients.InvCode = iDataReader["InvCode"].ToString();
                Ingredients.InvName = iDataReader["InvName"].ToString();
                // A missing Tamin inventory leaves GTaminInvID as Guid.Empty and the Tamin code
                // and name as empty strings.
                if (!(iDataReader["GTaminInvID"] == DBNull.Value))
                    Ingredients.GTaminInvID = new Guid(iDataReader["GTaminInvID"].ToString());
                Ingredients.TaminInvCode = iDataReader["TaminInvCode"].ToString();
                Ingredients.TaminInvName = iDataReader["TaminInvName"].ToString();

                Ingredients.IngDesc = iDataReader["IngDesc"].ToString();
                Ingredients.UsingUnit = iDataReader["UsingUnit"].ToString();
                Ingredients.KalaName = iDataReader["KalaName"].ToString();
                Ingredients.FaniNo = iDataReader["FaniNo"].ToString();
                Ingredients.KalaNo = iDataReader["KalaNo"].ToString();
                Ingredients.KalaUnitName = iDataReader["vahed1"].ToString();

                Ingredients.SefareshNo = iDataReader["SefareshNo"].ToString();
                Ingredients.RadyabiNo = iDataReader["RadyabiNo"].ToString();

                if (!(iDataReader["Scale"] == DBNull.Value))
                    Ingredients.Scale = int.Parse(iDataReader["Scale"].ToString());

                if (!(iDataReader["GKalaSecUnitID"] == DBNull.Value))
                    Ingredients.GKalaSecUnitID = new Guid(iDataReader["GKalaSecUnitID"].ToString());
                Ingredients.SecUnitName = iDataReader["SecUnitName"].ToString();

                if (!(iDataReader["SecUnitQuantity"] == DBNull.Value))
                    Ingredients.SecUnitQuantity = decimal.Parse(iDataReader["SecUnitQuantity"].ToString());

                if (!(iDataReader["KalaAmount"] == DBNull.Value))
                    Ingredients.KalaAmount = decimal.Parse(iDataReader["KalaAmount"].ToString());

                if (!(iDataReader["AvgUnitPrice"] == DBNull.Value))
                    Ingredients.AvgUnitPrice = decimal.Parse(iDataReader["AvgUnitPrice"].ToString());

                if (!(iDataReader["StdUnitPrice"] == DBNull.Value))
                    Ingredients.StdUnitPrice = decimal.Parse(iDataReader["StdUnitPrice"].ToString());

                // AmountScale is filled only by this method. Lists from SelectAllByFormulaId leave
                // it at its default.
                if (!(iDataReader["AmountScale"] == DBNull.Value))
                    Ingredients.AmountScale = decimal.Parse(iDataReader["AmountScale"].ToString());

                // No DBNull test is needed here. The INNER JOIN on InvKalaTypeID uses equality,
                // which excludes rows where tblKala.InvKalaTypeID is NULL.
                Ingredients.InvKalaTypeId = int.Parse(iDataReader["InvKalaTypeID"].ToString());
                Ingredients.InvKalaTypeName = iDataReader["InvKalaTypeName"].ToString();

                // When the OUTER APPLY found no center base, GCbId stays Guid.Empty and CbCode and
                // CbName are empty strings.
                if (!(iDataReader["GCbId"] == DBNull.Value))
                    Ingredients.GCbId = new Guid(iDataReader["GCbId"].ToString());
                Ingredients.CbCode = iDataReader["CbCode"].ToString();
                Ingredients.CbName = iDataReader["CbName"].ToString();
                #endregion

                //هر کدام به یک ازنمونه های شیئ
                lstIngredients.Add(Ingredients);
            }
            //این متد یک لیست از اشیاء را بر می گرداند که می تواند به لایه برنامه ارسال شود

            return lstIngredients;
            }
            finally
            {
                // Also runs when mapping a row throws partway through the loop. The reader is
                // closed first, then the connection is handed back.
                if (iDataReader != null)
                    iDataReader.Close();
                DorsanexConnectionManager.CloseConnection(sqlCommmand.Connection, sqlTran);
            }
        }
        #endregion

        #region متد درج
        /*******************************************
        * متد درج
        * ***************************/
        public static void AddKalaToFormula(List<FormulaModel> LstFormul, Guid GKalaId, Guid GInvID, decimal Amount, SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            // Builds the IN list. Each formula adds a leading comma, and Substring(1) later
            // removes the first one. For example, two formulas give ", 'g1' , 'g2' ", which
            // becomes " 'g1' , 'g2' ". LstFormul must not be empty: with no items the string is
            // "", and Substring(1) throws ArgumentOutOfRangeException before any SQL runs.
            string GFormulaIds = "";
            foreach (FormulaModel _Formula in LstFormul)
                GFormulaIds += ", '" + _Formula.GFormulaId.ToString()  + "' ";

            SqlCommand sqlCommand = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            // Inserts one row for each listed formula that exists in Formula and does not already
            // contain this kala. All numbers start at 0, texts start as '', and GTaminInvID is set
            // to the same @GInvID. A Guid listed twice still yields one row, because each Formula
            // row matches the IN clause once.
            sqlCommand.CommandText = @"INSERT INTO [Ingredients] ([Amount], [GFormulaId], [GInvID], [GKalaId], [SecUnitQuantity], [KalaPercent], [KalaStandard], [KalaLoss], [IndexSAD], 
	[KalaAmount], [IngDesc], [UsingUnit], [AvgUnitPrice], [StdUnitPrice], [GTaminInvID], [SefareshNo], [RadyabiNo])
SELECT 0, GFormulaId, @GInvID, @GKalaId, 0, 0, 0, 0, 0, 0, '', '', 0, 0, @GInvID, '', ''
FROM Formula 
WHERE GFormulaId IN (" + GFormulaIds.Substring(1) + @")
	AND NOT EXISTS (SELECT TOP 1 1 FROM Ingredients WHERE GFormulaId = Formula.GFormulaId AND GKalaId = @GKalaId)";

            sqlCommand.Parameters.AddWithValue("@GKalaID", GKalaId);
            sqlCommand.Parameters.AddWithValue("@GInvID", GInvID);
            sqlCommand.ExecuteNonQuery();


            // Adds Amount to this kala's row in every listed formula, whether just inserted or
            // already present. In SQL Server each right-hand [Amount] reads the pre-update value,
            // so KalaStandard ends equal to the new Amount. For example, a new row at 0 with
            // Amount 3 becomes 3 and 3, and an existing row at 2 becomes 5 and 5.
            sqlCommand.CommandText = @"UPDATE [Ingredients] SET [Amount] = [Amount] + @Amount, [KalaStandard] = [Amount] + @Amount
WHERE GKalaId = @GKalaId 
    AND GFormulaId IN (" + GFormulaIds.Substring(1) + ")";

            // The same command is reused, so its parameter list is rebuilt from empty and the
            // UPDATE is sent only @GKalaID and @Amount.
            sqlCommand.Parameters.Clear();

            sqlCommand.Parameters.AddWithValue("@GKalaID", GKalaId);
            sqlCommand.Parameters.AddWithValue("@Amount", Amount);
            sqlCommand.ExecuteNonQuery();

            DorsanexConnectionManager.CloseConnection(sqlCommand.Connection, sqlTran);
        }
        #endregion

        #region متد حذف
        /*******************************************
        * متد حذف
        * ***************************/
        public static void RemoveKalaFromFormula(List<FormulaModel> LstFormul, Guid GKalaId, SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            // Builds the same comma-led IN list as AddKalaToFormula, with the same rule: an empty
            // LstFormul makes Substring(1) throw before the DELETE runs.
            string GFormulaIds = "";
            foreach (FormulaModel _Formula in LstFormul)
                GFormulaIds += ", '" + _Formula.GFormulaId.ToString() + "' ";

            SqlCommand sqlCommand = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            // Deletes this kala's rows from the listed formulas only. Listed formulas that do not
            // contain the kala are left unchanged, and the affected-row count is not checked.
            sqlCommand.CommandText = @"DELETE FROM [Ingredients] WHERE [GKalaId] = @GKalaID 
	AND [GFormulaId] IN (" + GFormulaIds.Substring(1) + ")";

            sqlCommand.Parameters.AddWithValue("@GKalaID", GKalaId);
            sqlCommand.ExecuteNonQuery();

            DorsanexConnectionManager.CloseConnection(sqlCommand.Connection, sqlTran);
        }
        #endregion


        #endregion
    }
}
