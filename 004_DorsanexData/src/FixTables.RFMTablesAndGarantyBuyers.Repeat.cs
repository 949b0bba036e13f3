/*
 * Builds and seeds the SQL Server objects for customer RFM scoring and creates two more tables, a
 * warranty buyers table and a CRM reception setting table. CreateRFMTables sends each statement
 * through ExecuteCommand in a fixed order. It fills the Scores range table first, then the
 * TbBasicRFM lookup through InsertToTbBasicRFM, then recreates RFMCustomerScore and
 * usp_RFMCustomerScore, which read both tables, and last the view that joins them. GarantyBuyers
 * and CRMReceptionSetting share nothing with the RFM objects except the ExecuteCommand helper.
 */
using Dorsanex.CommonLibrary.CommonModule;
using System.Data.SqlClient;
using Dorsanex.Core;

namespace Dorsanex.Data
{
  public partial class FixTables
    {
        /// <summary>
        /// Runs its statements strictly in sequence, because later objects depend on earlier ones:
        /// the procedure and view read Scores and TbBasicRFM, and each ALTER needs the object its
        /// CREATE made just before it.
        /// </summary>
        private void CreateRFMTables()
        {
            // Scores holds one row per kind ('R', 'F' or 'M') and score (1 to 5), with an
            // inclusive FromAmount..ToAmount range. The procedure finds a score by testing a
            // customer's value with BETWEEN against the ranges of one kind. For example, an RDay
            // of 90 falls in 61..120, which gives an R score of 4.
            string CommandText = @"CREATE TABLE [dbo].[Scores]
                                (kind nchar(1), FromAmount decimal , ToAmount decimal, Score int) ";
            ExecuteCommand(CommandText);
            // Each seed insert is guarded by kind plus score, so a rerun adds no duplicate rows.
            // An existing row keeps its old range even if the numbers here are changed.
            CommandText = @"if not exists (Select Top 1 1 From Scores Where kind = N'R' And Score = 5)
                          Insert Into Scores (kind, FromAmount, ToAmount, Score) Values (N'R', 0, 60, 5) ";
            ExecuteCommand(CommandText);
            CommandText = @"if not exists (Select Top 1 1 From Scores Where kind = N'R' And Score = 4)
                          Insert Into Scores (kind, FromAmount, ToAmount, Score) Values (N'R', 61, 120, 4) ";
            ExecuteCommand(CommandText);
            CommandText = @"if not exists (Select Top 1 1 From Scores Where kind = N'R' And Score = 3)
                          Insert Into Scores (kind, FromAmount, ToAmount, Score) Values (N'R', 121, 180, 3) ";
            ExecuteCommand(CommandText);
            CommandText = @"if not exists (Select Top 1 1 From Scores Where kind = N'R' And Score = 2)
                          Insert Into Scores(kind, FromAmount, ToAmount, Score) Values(N'R', 181, 260, 2) ";
            ExecuteCommand(CommandText);
            CommandText = @"if not exists (Select Top 1 1 From Scores Where kind = N'R' And Score = 1)
                          Insert Into Scores(kind, FromAmount, ToAmount, Score) Values(N'R', 261, 370, 1) ";
            ExecuteCommand(CommandText);
            // F ranges run the other way from R: a higher invoice count earns a higher score. For
            // example, an FCount of 25 falls in 21..30 and scores 3, and 41 or more scores 5.
            CommandText = @"if not exists (Select Top 1 1 From Scores Where kind = N'F' And Score = 5)
                          Insert Into Scores(kind, FromAmount, ToAmount, Score) Values(N'F', 41, 9999, 5) ";
            ExecuteCommand(CommandText);
            CommandText = @"if not exists (Select Top 1 1 From Scores Where kind = N'F' And Score = 4)
                          Insert Into Scores(kind, FromAmount, ToAmount, Score) Values(N'F', 31, 40, 4) ";
            ExecuteCommand(CommandText);
            CommandText = @"if not exists (Select Top 1 1 From Scores Where kind = N'F' And Score = 3)
                          Insert Into Scores(kind, FromAmount, ToAmount, Score) Values(N'F', 21, 30, 3) ";
            ExecuteCommand(CommandText);
            CommandText = @"if not exists (Select Top 1 1 From Scores Where kind = N'F' And Score = 2)
                          Insert Into Scores(kind, FromAmount, ToAmount, Score) Values(N'F', 11, 20, 2) ";
            ExecuteCommand(CommandText);
            CommandText = @"if not exists (Select Top 1 1 From Scores Where kind = N'F' And Score = 1)
                          Insert Into Scores(kind, FromAmount, ToAmount, Score) Values(N'F', 0, 10, 1) ";
            ExecuteCommand(CommandText);
            // M ranges are matched against the summed sale amount. For example, an MPrice of
            // 50000000 falls in 30000001..90000000 and scores 3.
            CommandText = @"if not exists (Select Top 1 1 From Scores Where kind = N'M' And Score = 5)
                          Insert Into Scores(kind, FromAmount, ToAmount, Score) Values(N'M', 270000001, 999999999999, 5) ";
            ExecuteCommand(CommandText);
            CommandText = @"if not exists (Select Top 1 1 From Scores Where kind = N'M' And Score = 4)
                          Insert Into Scores(kind, FromAmount, ToAmount, Score) Values(N'M', 90000001, 270000000, 4) ";
            ExecuteCommand(CommandText);
            CommandText = @"if not exists (Select Top 1 1 From Scores Where kind = N'M' And Score = 3)
                          Insert Into Scores(kind, FromAmount, ToAmount, Score) Values(N'M', 30000001, 90000000, 3) ";
            ExecuteCommand(CommandText);
            CommandText = @"if not exists (Select Top 1 1 From Scores Where kind = N'M' And Score = 2)
                          Insert Into Scores(kind, FromAmount, ToAmount, Score) Values(N'M', 10000001, 30000000, 2) ";
            ExecuteCommand(CommandText);
            CommandText = @"if not exists (Select Top 1 1 From Scores Where kind = N'M' And Score = 1)
                          Insert Into Scores(kind, FromAmount, ToAmount, Score) Values(N'M', 0, 10000000, 1) ";
            ExecuteCommand(CommandText);
            // TbBasicRFM maps an exact (Rscore, FScore, MScore) triple to a rate (CRate), a
            // display name (CName) and, after the ALTER below, a group number (CKind).
            CommandText = @"CREATE TABLE [dbo].[TbBasicRFM](
                           [Rscore][int] NULL,  [RName] [nvarchar](50) NULL,
	                       [FScore][int] NULL, [FName] [nvarchar](50) NULL,
	                       [MScore][int] NULL, [MName] [nvarchar](50) NULL,
	                       [CRate] [int] NULL,  [CName] [nvarchar](50) NULL) ";
            ExecuteCommand(CommandText);
            // CKind is added separately after the CREATE, so the insert helper's column list only
            // matches once this statement has run.
            CommandText = "ALTER TABLE [dbo].[TbBasicRFM] Add [CKind] [int] NULL";
            ExecuteCommand(CommandText);
            // The rows below are plain inserts with no existence check. Clearing the table first
            // means a rerun rebuilds the mapping instead of adding a second copy.
            CommandText = "Delete From [dbo].[TbBasicRFM]";
            ExecuteCommand(CommandText);
            // Persian display labels. Each R, F and M level (score 5 down to 1) gets a level name,
            // and each combination gets a category name. The values are stored as given in the N''
            // literals.
            string Hero = "قهرمان";
            string Faithful = "وفادار";
            string TowardsFaithfullness = "به سوی وفاداری";
            string FreshComer = "تازه وارد";
            string NeedAttention = "نیازمند توجه";
            string Sleepy = "خواب آلود";
            string HibernationSeason = "خواب زمستانی";
            string DontMiss = "از دست ندهید";
            string AtRisk = "در معرض خطر";
            string Hopefull = "امیدوار کننده";
            string High = "بالا";
            string AboveAverage = "بالاتر از متوسط";
            string Moderate = "متوسط";
            string Low = "کم";
            string BelowAverage = "کمتر از متوسط";
            // Group numbers written to CKind. Several category names can share one rate, so
            // grouping by CKind separates categories that CRate alone would mix.
            int Kind1 = 1;
            int Kind2 = 2;
            int Kind3 = 3;
            int Kind4 = 4;
            int Kind5 = 5;
            int Kind6 = 6;
            int Kind7 = 7;
            int Kind8 = 8;
            int Kind9 = 9;
            int Kind10 = 10;
            // Each call adds one mapping row with arguments in the order R score, R name, F score,
            // F name, M score, M name, CRate, CName, CKind. For example, a customer scored R=4,
            // F=3, M=3 by the Scores ranges matches the row (4, AboveAverage, 3, Moderate, 3,
            // Moderate, 3, TowardsFaithfullness, Kind3).
            InsertToTbBasicRFM(5, High, 5, High, 4, AboveAverage, 1, Hero, Kind1);
            InsertToTbBasicRFM(5, High, 5, High, 5, High, 1, Hero, Kind1);
            InsertToTbBasicRFM(5, High, 5, High, 3, Moderate, 2, Faithful, Kind2);
            InsertToTbBasicRFM(5, High, 4, AboveAverage, 5, High, 1, Hero, Kind1);
            InsertToTbBasicRFM(5, High, 5, High, 1, Low, 3, TowardsFaithfullness, Kind3);
            InsertToTbBasicRFM(5, High, 5, High, 2, BelowAverage, 3, TowardsFaithfullness, Kind3);
            InsertToTbBasicRFM(5, High, 4, AboveAverage, 4, AboveAverage, 2, Faithful, Kind2);
            InsertToTbBasicRFM(5, High, 4, AboveAverage, 1, Low, 3, TowardsFaithfullness, Kind3);
            InsertToTbBasicRFM(5, High, 4, AboveAverage, 2, BelowAverage, 3, TowardsFaithfullness, Kind3);
            InsertToTbBasicRFM(5, High, 4, AboveAverage, 3, Moderate, 3, TowardsFaithfullness, Kind3);
            InsertToTbBasicRFM(5, High, 3, Moderate, 5, High, 2, Faithful, Kind2);
            InsertToTbBasicRFM(5, High, 3, Moderate, 3, Moderate, 3, TowardsFaithfullness, Kind3);
            InsertToTbBasicRFM(5, High, 3, Moderate, 1, Low, 4, FreshComer, Kind4);
            InsertToTbBasicRFM(5, High, 3, Moderate, 2, BelowAverage, 4, FreshComer, Kind4);
            InsertToTbBasicRFM(5, High, 3, Moderate, 4, AboveAverage, 5, NeedAttention, Kind5);
            InsertToTbBasicRFM(5, High, 2, BelowAverage, 5, High, 1, Hero, Kind1);
            InsertToTbBasicRFM(5, High, 2, BelowAverage, 1, Low, 4, FreshComer, Kind4);
            InsertToTbBasicRFM(5, High, 2, BelowAverage, 2, BelowAverage, 4, FreshComer, Kind4);
            InsertToTbBasicRFM(5, High, 2, BelowAverage, 3, Moderate, 4, FreshComer, Kind4);
            InsertToTbBasicRFM(5, High, 2, BelowAverage, 4, AboveAverage, 4, FreshComer, Kind4);
            InsertToTbBasicRFM(5, High, 1, Low, 1, Low, 4, FreshComer, Kind4);
            InsertToTbBasicRFM(5, High, 1, Low, 2, BelowAverage, 4, FreshComer, Kind4);
            InsertToTbBasicRFM(5, High, 1, Low, 3, Moderate, 4, FreshComer, Kind4);
            InsertToTbBasicRFM(5, High, 1, Low, 4, AboveAverage, 4, FreshComer, Kind4);
            InsertToTbBasicRFM(5, High, 1, Low, 5, High, 4, FreshComer, Kind4);
            InsertToTbBasicRFM(4, AboveAverage, 2, BelowAverage, 5, High, 1, Hero, Kind3);
            InsertToTbBasicRFM(4, AboveAverage, 4, AboveAverage, 5, High, 1, Hero, Kind1);
            InsertToTbBasicRFM(4, AboveAverage, 5, High, 5, High, 1, Hero, Kind1);
            InsertToTbBasicRFM(4, AboveAverage, 5, High, 4, AboveAverage, 1, Hero, Kind2);
            InsertToTbBasicRFM(4, AboveAverage, 5, High, 3, Moderate, 2, Faithful, Kind2);
            InsertToTbBasicRFM(4, AboveAverage, 1, Low, 4, AboveAverage, 2, Hopefull, Kind10);
            InsertToTbBasicRFM(3, Moderate, 2, BelowAverage, 4, AboveAverage, 2, Sleepy, Kind6);
            InsertToTbBasicRFM(4, AboveAverage, 2, BelowAverage, 4, AboveAverage, 2, TowardsFaithfullness, Kind3);
            InsertToTbBasicRFM(3, Moderate, 5, High, 4, AboveAverage, 2, Faithful, Kind2);
            InsertToTbBasicRFM(4, AboveAverage, 3, Moderate, 5, High, 2, TowardsFaithfullness, Kind3);
            InsertToTbBasicRFM(3, Moderate, 4, AboveAverage, 5, High, 2, Faithful, Kind2);
            InsertToTbBasicRFM(3, Moderate, 5, High, 5, High, 2, Faithful, Kind2);
            InsertToTbBasicRFM(3, Moderate, 4, AboveAverage, 1, Low, 3, TowardsFaithfullness, Kind3);
            InsertToTbBasicRFM(4, AboveAverage, 4, AboveAverage, 1, Low, 3, TowardsFaithfullness, Kind3);
            InsertToTbBasicRFM(3, Moderate, 5, High, 1, Low, 3, TowardsFaithfullness, Kind3);
            InsertToTbBasicRFM(4, AboveAverage, 5, High, 1, Low, 3, TowardsFaithfullness, Kind3);
            InsertToTbBasicRFM(3, Moderate, 4, AboveAverage, 2, BelowAverage, 3, TowardsFaithfullness, Kind3);
            InsertToTbBasicRFM(4, AboveAverage, 4, AboveAverage, 2, BelowAverage, 3, TowardsFaithfullness, Kind3);
            InsertToTbBasicRFM(3, Moderate, 5, High, 2, BelowAverage, 3, TowardsFaithfullness, Kind3);
            InsertToTbBasicRFM(4, AboveAverage, 5, High, 2, BelowAverage, 3, TowardsFaithfullness, Kind3);
            InsertToTbBasicRFM(4, AboveAverage, 3, Moderate, 3, Moderate, 3, TowardsFaithfullness, Kind3);
            InsertToTbBasicRFM(3, Moderate, 4, AboveAverage, 3, Moderate, 3, TowardsFaithfullness, Kind3);
            InsertToTbBasicRFM(4, AboveAverage, 4, AboveAverage, 3, Moderate, 3, TowardsFaithfullness, Kind3);
            InsertToTbBasicRFM(3, Moderate, 5, High, 3, Moderate, 3, TowardsFaithfullness, Kind3);
            InsertToTbBasicRFM(4, AboveAverage, 1, Low, 1, Low, 4, FreshComer, Kind4);
            InsertToTbBasicRFM(4, AboveAverage, 2, BelowAverage, 1, Low, 4, FreshComer, Kind4);
            InsertToTbBasicRFM(4, AboveAverage, 3, Moderate, 1, Low, 4, FreshComer, Kind4);
            InsertToTbBasicRFM(4, AboveAverage, 1, Low, 2, BelowAverage, 4, FreshComer, Kind4);
            InsertToTbBasicRFM(4, AboveAverage, 2, BelowAverage, 2, BelowAverage, 4, FreshComer, Kind4);
            InsertToTbBasicRFM(4, AboveAverage, 3, Moderate, 2, BelowAverage, 4, FreshComer, Kind4);
            InsertToTbBasicRFM(3, Moderate, 1, Low, 3, Moderate, 4, FreshComer, Kind4);
            InsertToTbBasicRFM(4, AboveAverage, 1, Low, 3, Moderate, 4, FreshComer, Kind4);
            InsertToTbBasicRFM(3, Moderate, 2, BelowAverage, 3, Moderate, 4, FreshComer, Kind4);
            InsertToTbBasicRFM(4, AboveAverage, 2, BelowAverage, 3, Moderate, 4, FreshComer, Kind4);
            InsertToTbBasicRFM(3, Moderate, 1, Low, 4, AboveAverage, 4, FreshComer, Kind4);
            InsertToTbBasicRFM(3, Moderate, 1, Low, 5, High, 4, FreshComer, Kind4);
            InsertToTbBasicRFM(4, AboveAverage, 1, Low, 5, High, 4, FreshComer, Kind4);
            InsertToTbBasicRFM(3, Moderate, 3, Moderate, 3, Moderate, 5, NeedAttention, Kind5);
            InsertToTbBasicRFM(3, Moderate, 3, Moderate, 4, AboveAverage, 5, NeedAttention, Kind5);
            InsertToTbBasicRFM(4, AboveAverage, 3, Moderate, 4, AboveAverage, 5, NeedAttention, Kind5);
            InsertToTbBasicRFM(3, Moderate, 4, AboveAverage, 4, AboveAverage, 5, NeedAttention, Kind5);
            InsertToTbBasicRFM(4, AboveAverage, 4, AboveAverage, 4, AboveAverage, 5, NeedAttention, Kind5);
            InsertToTbBasicRFM(3, Moderate, 2, BelowAverage, 5, High, 5, NeedAttention, Kind5);
            InsertToTbBasicRFM(3, Moderate, 3, Moderate, 5, High, 5, NeedAttention, Kind5);
            InsertToTbBasicRFM(3, Moderate, 3, Moderate, 1, Low, 6, Sleepy, Kind6);
            InsertToTbBasicRFM(3, Moderate, 3, Moderate, 2, BelowAverage, 6, Sleepy, Kind6);
            // Rows with a low R score (1 or 2) mostly map to the DontMiss, AtRisk and
            // HibernationSeason categories. Which one applies depends on the F and M scores.
            InsertToTbBasicRFM(1, Low, 4, AboveAverage, 1, Low, 7, AtRisk, Kind9);
            InsertToTbBasicRFM(2, BelowAverage, 4, AboveAverage, 1, Low, 7, AtRisk, Kind9);
            InsertToTbBasicRFM(1, Low, 5, High, 1, Low, 7, DontMiss, Kind8);
            InsertToTbBasicRFM(2, BelowAverage, 5, High, 1, Low, 7, DontMiss, Kind8);
            InsertToTbBasicRFM(1, Low, 4, AboveAverage, 2, BelowAverage, 7, AtRisk, Kind9);
            InsertToTbBasicRFM(2, BelowAverage, 4, AboveAverage, 2, BelowAverage, 7, AtRisk, Kind9);
            InsertToTbBasicRFM(1, Low, 5, High, 2, BelowAverage, 7, DontMiss, Kind8);
            InsertToTbBasicRFM(2, BelowAverage, 5, High, 2, BelowAverage, 7, DontMiss, Kind8);
            InsertToTbBasicRFM(1, Low, 4, AboveAverage, 3, Moderate, 7, AtRisk, Kind9);
            InsertToTbBasicRFM(2, BelowAverage, 4, AboveAverage, 3, Moderate, 7, AtRisk, Kind9);
            InsertToTbBasicRFM(1, Low, 5, High, 3, Moderate, 7, DontMiss, Kind8);
            InsertToTbBasicRFM(2, BelowAverage, 5, High, 3, Moderate, 7, DontMiss, Kind8);
            InsertToTbBasicRFM(1, Low, 5, High, 4, AboveAverage, 8, DontMiss, Kind8);
            InsertToTbBasicRFM(2, BelowAverage, 5, High, 4, AboveAverage, 8, DontMiss, Kind8);
            InsertToTbBasicRFM(1, Low, 4, AboveAverage, 5, High, 8, DontMiss, Kind8);
            InsertToTbBasicRFM(2, BelowAverage, 4, AboveAverage, 5, High, 8, DontMiss, Kind8);
            InsertToTbBasicRFM(1, Low, 5, High, 5, High, 8, DontMiss, Kind8);
            InsertToTbBasicRFM(2, BelowAverage, 5, High, 5, High, 8, DontMiss, Kind8);
            InsertToTbBasicRFM(1, Low, 3, Moderate, 2, BelowAverage, 9, AtRisk, Kind9);
            InsertToTbBasicRFM(2, BelowAverage, 3, Moderate, 2, BelowAverage, 9, AtRisk, Kind9);
            InsertToTbBasicRFM(1, Low, 3, Moderate, 3, Moderate, 9, AtRisk, Kind9);
            InsertToTbBasicRFM(2, BelowAverage, 3, Moderate, 3, Moderate, 9, AtRisk, Kind9);
            InsertToTbBasicRFM(1, Low, 3, Moderate, 4, AboveAverage, 9, AtRisk, Kind9);
            InsertToTbBasicRFM(2, BelowAverage, 3, Moderate, 4, AboveAverage, 9, AtRisk, Kind9);
            InsertToTbBasicRFM(1, Low, 4, AboveAverage, 4, AboveAverage, 9, AtRisk, Kind9);
            InsertToTbBasicRFM(2, BelowAverage, 4, AboveAverage, 4, AboveAverage, 9, AtRisk, Kind9);
            InsertToTbBasicRFM(1, Low, 2, BelowAverage, 5, High, 9, HibernationSeason, Kind7);
            InsertToTbBasicRFM(2, BelowAverage, 2, BelowAverage, 5, High, 9, HibernationSeason, Kind7);
            InsertToTbBasicRFM(1, Low, 3, Moderate, 5, High, 9, AtRisk, Kind9);
            InsertToTbBasicRFM(2, BelowAverage, 3, Moderate, 5, High, 9, AtRisk, Kind9);
            // Rows with CRate 10 cover the low F and low M combinations. Here an R of 3 maps to
            // Sleepy, and an R of 1 or 2 maps to HibernationSeason or AtRisk.
            InsertToTbBasicRFM(1, Low, 1, Low, 1, Low, 10, HibernationSeason, Kind7);
            InsertToTbBasicRFM(2, BelowAverage, 1, Low, 1, Low, 10, HibernationSeason, Kind7);
            InsertToTbBasicRFM(3, Moderate, 1, Low, 1, Low, 10, Sleepy, Kind6);
            InsertToTbBasicRFM(1, Low, 2, BelowAverage, 1, Low, 10, HibernationSeason, Kind7);
            InsertToTbBasicRFM(2, BelowAverage, 2, BelowAverage, 1, Low, 10, HibernationSeason, Kind7);
            InsertToTbBasicRFM(3, Moderate, 2, BelowAverage, 1, Low, 10, Sleepy, Kind6);
            InsertToTbBasicRFM(1, Low, 3, Moderate, 1, Low, 10, AtRisk, Kind9);
            InsertToTbBasicRFM(2, BelowAverage, 3, Moderate, 1, Low, 10, AtRisk, Kind9);
            InsertToTbBasicRFM(1, Low, 1, Low, 2, BelowAverage, 10, HibernationSeason, Kind7);
            InsertToTbBasicRFM(2, BelowAverage, 1, Low, 2, BelowAverage, 10, HibernationSeason, Kind7);
            InsertToTbBasicRFM(3, Moderate, 1, Low, 2, BelowAverage, 10, Sleepy, Kind6);
            InsertToTbBasicRFM(1, Low, 2, BelowAverage, 2, BelowAverage, 10, HibernationSeason, Kind7);
            InsertToTbBasicRFM(2, BelowAverage, 2, BelowAverage, 2, BelowAverage, 10, HibernationSeason, Kind7);
            InsertToTbBasicRFM(3, Moderate, 2, BelowAverage, 2, BelowAverage, 10, Sleepy, Kind6);
            InsertToTbBasicRFM(1, Low, 1, Low, 3, Moderate, 10, HibernationSeason, Kind7);
            InsertToTbBasicRFM(2, BelowAverage, 1, Low, 3, Moderate, 10, HibernationSeason, Kind7);
            InsertToTbBasicRFM(1, Low, 2, BelowAverage, 3, Moderate, 10, HibernationSeason, Kind7);
            InsertToTbBasicRFM(2, BelowAverage, 2, BelowAverage, 3, Moderate, 10, HibernationSeason, Kind7);
            InsertToTbBasicRFM(1, Low, 1, Low, 4, AboveAverage, 10, HibernationSeason, Kind7);
            InsertToTbBasicRFM(2, BelowAverage, 1, Low, 4, AboveAverage, 10, HibernationSeason, Kind7);
            InsertToTbBasicRFM(1, Low, 2, BelowAverage, 4, AboveAverage, 10, HibernationSeason, Kind7);
            InsertToTbBasicRFM(2, BelowAverage, 2, BelowAverage, 4, AboveAverage, 10, HibernationSeason, Kind7);
            InsertToTbBasicRFM(1, Low, 1, Low, 5, High, 10, HibernationSeason, Kind7);
            InsertToTbBasicRFM(2, BelowAverage, 1, Low, 5, High, 10, HibernationSeason, Kind7);
            
            // The score table is dropped and recreated rather than altered, so any stored scores
            // are lost. The procedure clears and refills it on every run anyway.
            CommandText = "Drop Table [dbo].[RFMCustomerScore]";
            ExecuteCommand(CommandText);
            // Keyed on GCustID, so each customer can have only one score row at a time. RDay,
            // FCount, FDCount, MPrice and the three scores are NOT NULL, so the procedure seeds
            // them with zeros before filling them in.
            CommandText = @"CREATE TABLE[dbo].[RFMCustomerScore] (
                        [RFMCustomerID][uniqueidentifier] NOT NULL,
                        [ParentID] [uniqueidentifier] NOT NULL,
                        [GCustID] [uniqueidentifier] NOT NULL,
                        [CalcDate] [datetime] NOT NULL,
                        [RDate] [nchar] (10) NOT NULL,
                        [RDay] [int] NOT NULL,
                        [RScore] [int] NOT NULL,
                        [FCount] [int] NOT NULL,
                        [FDCount] [int] NOT NULL,
                        [FScore] [int] NOT NULL,
                        [MPrice] [decimal](18, 0) NOT NULL,
                        [MScore] [int] NOT NULL,
                        [CustKind] [int] NULL,
                     CONSTRAINT[PK_RFMCustomerScore] PRIMARY KEY CLUSTERED
                    (
                        [GCustID] ASC
                    ) ON[PRIMARY]
                    ) ON[PRIMARY] ";
            ExecuteCommand(CommandText);
            // CREATE PROCEDURE fails if the procedure already exists, so the old one is dropped
            // first and the new definition can be installed.
            CommandText = @"DROP PROCEDURE [dbo].[usp_RFMCustomerScore] ";
            ExecuteCommand(CommandText);
            // Rebuilds RFMCustomerScore for one date range in this order: a zeroed row for each
            // tblCustomer with CustTypeCode 2; the last invoice date and invoice count per
            // customer; the summed quantity and net amount from the detail lines; then the R, F
            // and M scores looked up in Scores. Only invoices with SaleFactorStatusCode below 3
            // count. The dates are nvarchar values compared with BETWEEN as text.
            CommandText = @"CREATE PROCEDURE [dbo].[usp_RFMCustomerScore]
                            @FromDate nvarchar(10),
                            @ToDate nvarchar(10)
                            AS
                            Delete From [dbo].[RFMCustomerScore]
                            INSERT INTO [dbo].[RFMCustomerScore] ([ParentID],[RFMCustomerID],[GCustID],   CalcDate,  [RDate],[RDay],[RScore],[FCount],[FDCount],[FScore],[MPrice],[MScore])
                            SELECT '00000000-0000-0000-0000-000000000000' ,newid() ,    GCustomerID , GETDATE(),'',      0,     0,      0,       0,        0,      0,        0
                            From tblCustomer Where CustTypeCode = 2
                            Select Max(SaleFactorDate) AS SaleFactorDate, Count(*) AS FCount, GCustomerID Into #SaleTmp
                            From SaleFactorMaster m Where m.SaleFactorStatusCode < 3 And SaleFactorDate Between @FromDate And @Todate
                            Group By GCustomerID Order by SaleFactorDate desc
                            Select Sum(d.Quantity) AS Quantity, Sum(d.Quantity * d.UnitPrice - d.Discount - d.Discount_Koli + d.OtherCost_Koli) AS SalePrice, GCustomerID Into #SaleTmpPrice
                            From SaleFactorMaster m  Inner Join SaleFactorDetail d On m.GSaleFactorMasterID = d.GSaleFactorMasterID
                            Where m.SaleFactorStatusCode < 3 And SaleFactorDate Between @FromDate And @Todate
                            Group By GCustomerID
                            Update [RFMCustomerScore] Set RDay = DATEDIFF(d, [dbo].[DateSHDTOMD](SaleFactorDate), GETDATE()) , RDate = SaleFactorDate , CalcDate = GETDATE(), FCount = t.FCount
                            From #SaleTmp t Inner Join [RFMCustomerScore] rfm On t.GCustomerID = rfm.GCustID
                            Drop Table #SaleTmp
                            UPDATE [RFMCustomerScore] Set MPrice = t.SalePrice, FDCount = t.Quantity
                            FROM #SaleTmpPrice t Inner Join [RFMCustomerScore] rfm On t.GCustomerID = rfm.GCustID
                            DROP table #SaleTmpPrice
                            UPDATE [RFMCustomerScore] SET RScore = ISNULL((Select Score From Scores Where Kind = N'R' And [RFMCustomerScore].FCount > 0 And [RFMCustomerScore].RDay Between FromAmount And ToAmount),0)
                            UPDATE [RFMCustomerScore] SET FScore = ISNULL((Select Score From Scores Where Kind = N'F' And [RFMCustomerScore].FCount Between FromAmount And ToAmount),0)
                            UPDATE [RFMCustomerScore] SET MScore = ISNULL((Select Score From Scores Where Kind = N'M' And [RFMCustomerScore].MPrice Between FromAmount And ToAmount),0)
                            SELECT TOP 1  1 AS cnt, 0 AS avgRDay,
	                            0 AS avgRScore,
	                            0 AS avgFCount,
	                            0 AS avgFScore,
	                            0 AS avgMPrice,
	                            0 AS avgMScore,
	                            NULL AS [CKind],null AS ParentID,'دسته بندی مشتریان' AS cName, 0 AS cRate, '00000000-0000-0000-0000-000000000000' AS ID
                            FROM [RFMCustomerScore] rfm
                            UNION
                            SELECT   COUNT(*) AS cnt, avg(rfm.[RDay]) AS avgRDay,
	                            avg(rfm.[RScore]) AS avgRScore,
	                            avg(rfm.[FCount]) AS avgFCount,
	                            avg(rfm.[FScore]) AS avgFScore,
	                            avg(rfm.[MPrice]) AS avgMPrice,
	                            avg(rfm.[MScore]) AS avgMScore,
	                            tb.[CKind], rfm.ParentID ,tb.cName,tb.cRate, newid() AS ID
                            FROM [RFMCustomerScore] rfm INNER JOIN
	                            TbBasicRFM tb On tb.RScore = rfm.RScore and tb.FScore = rfm.FScore and tb.Mscore = rfm.Mscore
                            GROUP BY tb.[CKind],tb.cName,tb.cRate,rfm.ParentID
                            ORDER BY cnt ";
            // The RScore lookup also requires FCount > 0. Without that check, a customer with no
            // invoices would keep RDay 0, fall into 0..60 and score 5. Such a customer ends up as
            // R=0, F=1, M=1, so the inner join to TbBasicRFM leaves them out of the per-category
            // summary. That summary is one constant heading row united with per-CKind counts and
            // averages, ordered by cnt.
            ExecuteCommand(CommandText);
            // The view is first created as a plain SELECT * so that the ALTER below always has an
            // existing view to replace.
            CommandText = @"CREATE VIEW [dbo].[View_RFMCustomerScore] AS
SELECT * FROM RFMCustomerScore";
            ExecuteCommand(CommandText);

            // Adds the customer details and the category through a LEFT join on the three scores.
            // A score row with no mapping, such as the R=0 case above, still appears with null
            // CName, CRate and Ckind.
            CommandText = @"ALTER VIEW [dbo].[View_RFMCustomerScore]
AS
SELECT dbo.RFMCustomerScore.* , dbo.tblCustomer.CustNo, dbo.tblCustomer.CustName, dbo.tblCustomer.Phone,
    dbo.tblCustomer.Mobile, dbo.TbBasicRFM.CName, dbo.TbBasicRFM.CRate, dbo.TbBasicRFM.Ckind
FROM dbo.RFMCustomerScore INNER JOIN
        dbo.tblCustomer ON dbo.RFMCustomerScore.GCustID = dbo.tblCustomer.GCustomerID LEFT OUTER JOIN
        dbo.TbBasicRFM ON dbo.RFMCustomerScore.RScore = dbo.TbBasicRFM.Rscore
	AND dbo.RFMCustomerScore.FScore = dbo.TbBasicRFM.FScore AND dbo.RFMCustomerScore.MScore = dbo.TbBasicRFM.MScore";
            ExecuteCommand(CommandText);

        }

        /// <summary>
        /// Adds one TbBasicRFM row by building a single INSERT statement from its arguments and
        /// running it through ExecuteCommand. The score and kind arguments become numeric literals,
        /// and the four names become N'' Unicode literals so the Persian labels are stored as
        /// nvarchar.
        /// </summary>
        private void InsertToTbBasicRFM(int R, string RName, int F, string FName, int M, string MName, int CRate, string CName, int CustKind)
        {
            // The column list is fixed in the same order in which the VALUES below are appended,
            // with CKind last.
            string CommandText = @"INSERT [dbo].[TbBasicRFM]
                                ([Rscore], [RName], [FScore], [FName], [MScore], [MName], [CRate], [CName],[CKind]) VALUES ( ";
            // The argument values are concatenated directly into the statement text, so each name
            // must be written without its own quote characters.
            CommandText += R.ToString() + ", N'" + RName + "'," + F.ToString() + ", N'" + FName + "',";
            // The closing parenthesis ends the VALUES list, which gives exactly nine values for
            // the nine listed columns.
            CommandText += M.ToString() + ", N'" + MName + "'," + CRate.ToString() + ",N'" + CName + "'," + CustKind.ToString() + ") ";
            ExecuteCommand(CommandText);
        }


        /// <summary>
        /// Creates the Buyers table and then the View_GarantyBuyers view over it. The view is
        /// created first as a placeholder and then replaced by ALTER.
        /// </summary>
        private void GarantyBuyers()
        {
            // Id is the clustered primary key. QRCodeId and GSellersId are NOT NULL because the
            // view below joins on both.
            string CommandText = @"CREATE TABLE [dbo].[Buyers](
	                            [Id] [uniqueidentifier] NOT NULL,
	                            [FirstName] [nvarchar](50) NOT NULL,
	                            [LastName] [nvarchar](50) NOT NULL,
	                            [ProvinceId] [uniqueidentifier] NULL,
	                            [CityId] [uniqueidentifier] NULL,
	                            [Address] [nvarchar](500) NULL,
	                            [PostalCode] [nvarchar](10) NULL,
	                            [Mobile] [nvarchar](11) NOT NULL,
	                            [ShopKey] [nvarchar](10) NOT NULL,
	                            [RegDate] [datetime] NOT NULL,
	                            [Birthday] [nvarchar](10) NULL,
	                            [QRCodeId] [uniqueidentifier] NOT NULL,
	                            [GSellersId] [uniqueidentifier] NOT NULL,
	                            [StartWarrantyDate] [datetime] NULL,
	                            [RegCode] [nvarchar](20) NULL,
                             CONSTRAINT [PK_Buyers] PRIMARY KEY CLUSTERED
                            (
	                            [Id] ASC
                            ) ON [PRIMARY]
                            ) ON [PRIMARY] ";
            ExecuteCommand(CommandText);
            // A one-column placeholder view, so that the ALTER VIEW that follows has an object to
            // replace.
            CommandText = @"CREATE VIEW[dbo].[View_GarantyBuyers]
                            AS
                        SELECT 1 AS Id  ";
            ExecuteCommand(CommandText);

            // A buyer appears in this view only when every inner join finds a match: QRCodeId to a
            // SaleSerial row, GSellersId to a Sellers row, that seller to tblCustomer, the serial
            // to tblKala, and the serial's GOperID to a SaleFactorMaster row.
            CommandText = @"ALTER VIEW [dbo].[View_GarantyBuyers]
                        AS
                        SELECT dbo.Buyers.Id, dbo.Buyers.FirstName, dbo.Buyers.LastName, dbo.Buyers.ProvinceId, dbo.Buyers.CityId, dbo.Buyers.Address, dbo.Buyers.PostalCode, dbo.Buyers.Mobile, dbo.Buyers.ShopKey, dbo.Buyers.RegDate,
                               dbo.Buyers.Birthday, dbo.Buyers.QRCodeId, dbo.Buyers.GSellersId, dbo.Buyers.StartWarrantyDate, dbo.Buyers.RegCode, dbo.tblCustomer.CustNo, dbo.tblCustomer.CustName, dbo.tblKala.KalaNo, dbo.tblKala.KalaName,
                               dbo.SaleFactorMaster.SaleFactorNo, dbo.SaleFactorMaster.SaleFactorDate, dbo.SaleSerial.SerialNo
                        FROM   dbo.Buyers INNER JOIN
                               dbo.SaleSerial ON dbo.Buyers.QRCodeId = dbo.SaleSerial.GSaleSerialID INNER JOIN
                               dbo.Sellers ON dbo.Buyers.GSellersId = dbo.Sellers.Id INNER JOIN
                               dbo.tblCustomer ON dbo.Sellers.GCustomerId = dbo.tblCustomer.GCustomerID INNER JOIN
                               dbo.tblKala ON dbo.SaleSerial.GKalaID = dbo.tblKala.GKalaID INNER JOIN
                               dbo.SaleFactorMaster ON dbo.SaleSerial.GOperID = dbo.SaleFactorMaster.GSaleFactorMasterID  ";
            ExecuteCommand(CommandText);
        }

        /// <summary>
        /// Creates the CRMReceptionSetting table, with one Url per row keyed by a GUID.
        /// </summary>
        private void CRMReceptionSetting()
        {

            // The key column is marked ROWGUIDCOL and is the clustered primary key, and Url is
            // required.
            string CommandText = @"CREATE TABLE [dbo].[CRMReceptionSetting](
	[GCRMReceptionSettingId] [uniqueidentifier] ROWGUIDCOL  NOT NULL,
	[Url] [nvarchar](250) NOT NULL,
 CONSTRAINT [PK_GCRMReceptionSetting] PRIMARY KEY CLUSTERED
(
	[GCRMReceptionSettingId] ASC
)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
) ON [PRIMARY]";
            ExecuteCommand(CommandText);
        }
    }
}
