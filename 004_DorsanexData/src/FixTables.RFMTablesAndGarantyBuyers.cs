/*
 * Builds the RFM scoring schema and its seed data, a warranty-buyer table and view, and a
 * reception settings table. Each step sends a literal T-SQL string to ExecuteCommand, one
 * statement at a time. CreateRFMTables fills Scores with day, count and amount bands. It then
 * rebuilds the TbBasicRFM lookup of score triples through InsertToTbBasicRFM, and recreates
 * RFMCustomerScore, the procedure that fills it, and a view joining both. The procedure reads
 * Scores and TbBasicRFM, so both must be seeded before it runs. InsertToTbBasicRFM relies on
 * EscapeSqlText for its quoted text, while the other two methods stand alone.
 */
using System;
using System.Data.SqlClient;
using Dorsanex.Core;


namespace Dorsanex.Data
{
    public partial class FixTables
    {
        
        /// <summary>
        /// Runs its statements in a fixed order: bands, lookup, score table, procedure, view. The
        /// band rows are guarded, so a rerun adds no duplicate bands. TbBasicRFM is emptied and
        /// reloaded, and RFMCustomerScore and its procedure are dropped and recreated, on every
        /// run.
        /// </summary>
        private void CreateRFMTables()
        {
            // Each band maps an inclusive range to a score of 1 to 5 per kind, because the
            // procedure matches with BETWEEN. R is for days since the last purchase, F for invoice
            // count and M for amount spent. A decimal declared without precision holds no
            // fractional digits.
            string sqlCommand = "CREATE TABLE [dbo].[Scores]\r\n" +
                                "                                (kind nchar(1), FromAmount decimal , ToAmount decimal, Score int) " ;
            ExecuteCommand(sqlCommand);

            // Recency runs the opposite way to F and M: fewer days earn a higher score. Example: a
            // last purchase 90 days ago falls in 61–120 and scores 4, while anything above 370
            // days matches no band and the procedure's ISNULL makes it 0. The guard checks only
            // kind and score, so editing a range here does not change a row that already exists.
            sqlCommand = "if not exists (Select Top 1 1 From Scores Where kind = N'R' And Score = 5)\r\n" +
                          "                          Insert Into Scores (kind, FromAmount, ToAmount, Score) Values (N'R', 0, 60, 5) ";
            ExecuteCommand(sqlCommand);

            sqlCommand = "if not exists (Select Top 1 1 From Scores Where kind = N'R' And Score = 4)\r\n" +
                          "                          Insert Into Scores (kind, FromAmount, ToAmount, Score) Values (N'R', 61, 120, 4) ";
            ExecuteCommand(sqlCommand);

            sqlCommand = "if not exists (Select Top 1 1 From Scores Where kind = N'R' And Score = 3)\r\n" +
                          "                          Insert Into Scores (kind, FromAmount, ToAmount, Score) Values (N'R', 121, 180, 3) ";
            ExecuteCommand(sqlCommand);

            sqlCommand = "if not exists (Select Top 1 1 From Scores Where kind = N'R' And Score = 2)\r\n" +
                          "                          Insert Into Scores(kind, FromAmount, ToAmount, Score) Values(N'R', 181, 260, 2) ";
            ExecuteCommand(sqlCommand);

            sqlCommand = "if not exists (Select Top 1 1 From Scores Where kind = N'R' And Score = 1)\r\n" +
                          "                          Insert Into Scores(kind, FromAmount, ToAmount, Score) Values(N'R', 261, 370, 1) ";
            ExecuteCommand(sqlCommand);

            //F
            sqlCommand = "if not exists (Select Top 1 1 From Scores Where kind = N'F' And Score = 5)\r\n" +
                          "                          Insert Into Scores(kind, FromAmount, ToAmount, Score) Values(N'F', 41, 9999, 5) ";
            // Frequency bands: 41 or more invoices in the period score 5, down to 0–10, which
            // scores 1. A count above 9999 matches no band and scores 0.
            ExecuteCommand(sqlCommand);

            sqlCommand = "if not exists (Select Top 1 1 From Scores Where kind = N'F' And Score = 4)\r\n" +
                          "                          Insert Into Scores(kind, FromAmount, ToAmount, Score) Values(N'F', 31, 40, 4) ";
            ExecuteCommand(sqlCommand);

            sqlCommand = "if not exists (Select Top 1 1 From Scores Where kind = N'F' And Score = 3)\r\n" +
                          "                          Insert Into Scores(kind, FromAmount, ToAmount, Score) Values(N'F', 21, 30, 3) ";
            ExecuteCommand(sqlCommand);

            sqlCommand = "if not exists (Select Top 1 1 From Scores Where kind = N'F' And Score = 2)\r\n" +
                          "                          Insert Into Scores(kind, FromAmount, ToAmount, Score) Values(N'F', 11, 20, 2) ";
            ExecuteCommand(sqlCommand);

            sqlCommand = "if not exists (Select Top 1 1 From Scores Where kind = N'F' And Score = 1)\r\n" +
                          "                          Insert Into Scores(kind, FromAmount, ToAmount, Score) Values(N'F', 0, 10, 1) ";
            ExecuteCommand(sqlCommand);

            //M
            sqlCommand = "if not exists (Select Top 1 1 From Scores Where kind = N'M' And Score = 5)\r\n" +
                          "                          Insert Into Scores(kind, FromAmount, ToAmount, Score) Values(N'M', 270000001, 999999999999, 5) ";
            // Monetary bands compare the summed sale amount. For example, 95,000,000 falls in
            // 90,000,001–270,000,000 and scores 4. Bands of one kind must not overlap, because the
            // procedure reads each score through a scalar subquery that raises an error when more
            // than one row matches.
            ExecuteCommand(sqlCommand);

            sqlCommand = "if not exists (Select Top 1 1 From Scores Where kind = N'M' And Score = 4)\r\n" +
                          "                          Insert Into Scores(kind, FromAmount, ToAmount, Score) Values(N'M', 90000001, 270000000, 4) ";
            ExecuteCommand(sqlCommand);

            sqlCommand = "if not exists (Select Top 1 1 From Scores Where kind = N'M' And Score = 3)\r\n" +
                          "                          Insert Into Scores(kind, FromAmount, ToAmount, Score) Values(N'M', 30000001, 90000000, 3) ";
            ExecuteCommand(sqlCommand);

            sqlCommand = "if not exists (Select Top 1 1 From Scores Where kind = N'M' And Score = 2)\r\n" +
                          "                          Insert Into Scores(kind, FromAmount, ToAmount, Score) Values(N'M', 10000001, 30000000, 2) ";
            ExecuteCommand(sqlCommand);

            sqlCommand = "if not exists (Select Top 1 1 From Scores Where kind = N'M' And Score = 1)\r\n" +
                          "                          Insert Into Scores(kind, FromAmount, ToAmount, Score) Values(N'M', 0, 10000000, 1) ";
            ExecuteCommand(sqlCommand);

             
            // Holds one row per (RScore, FScore, MScore) triple, with a display name per axis, a
            // rate (CRate), a segment name (CName) and a segment number (CKind). The procedure and
            // the view join on all three scores, so a repeated triple would repeat every matching
            // customer.
            sqlCommand = "CREATE TABLE [dbo].[TbBasicRFM](\r\n" +
                           "                           [Rscore][int] NULL,  [RName] [nvarchar](50) NULL,\r\n" +
	                       "\t                       [FScore][int] NULL, [FName] [nvarchar](50) NULL,\r\n" +
	                       "\t                       [MScore][int] NULL, [MName] [nvarchar](50) NULL,\r\n"+
	                       "\t                       [CRate] [int] NULL,  [CName] [nvarchar](50) NULL) ";
            ExecuteCommand(sqlCommand);
           
            // The INSERT calls below write CKind, so this column must exist before they run.
            sqlCommand = "ALTER TABLE [dbo].[TbBasicRFM] Add [CKind] [int] NULL";
            ExecuteCommand(sqlCommand);
             

            // The lookup is cleared before reseeding because the InsertToTbBasicRFM calls have no
            // existence guard. Without this delete, each run would add every triple again.
            sqlCommand = "Delete From [dbo].[TbBasicRFM]";
            ExecuteCommand(sqlCommand);

            // s1 to s10 are the segment names written to CName.
            string s1 = "قهرمان";
            string s2 = "وفادار";
            string s3 = "به سوی وفاداری";
            string s4 = "تازه وارد";
            string s5 = "نیازمند توجه";
            string s6 = "خواب آلود";
            string s7 = "خواب زمستانی";
            string s8 = "از دست ندهید";
            string s9 = "در معرض خطر";
            string s10 = "امیدوار کننده";

            // These level names are reused for the R, F and M name columns alike. The calls pair
            // score 5 with p1_R, 4 with p2_R, 3 with p3_R, 2 with p5_R and 1 with p4_R, so the
            // number in the name is not the score.
            string p1_R = "بالا";
            string p2_R = "بالاتر از متوسط";
            string p3_R = "متوسط";
            string p4_R = "کم";
            string p5_R = "کمتر از متوسط";

            // k1 to k10 are the segment numbers stored in CKind, which the procedure groups by and
            // the view exposes.
            int k1 = 1;
            int k2 = 2;
            int k3 = 3;
            int k4 = 4;
            int k5 = 5;
            int k6 = 6;
            int k7 = 7;
            int k8 = 8;
            int k9 = 9;
            int k10 = 10;

            //1 قهرمانان
            InsertToTbBasicRFM(5, p1_R, 5, p1_R, 4, p2_R, 1, s1, k1); //قهرمانان
            // Arguments run R, R name, F, F name, M, M name, CRate, CName, CKind. This row, for
            // example, maps R=5, F=5, M=5 to rate 1, segment name s1 and kind k1.
            InsertToTbBasicRFM(5, p1_R, 5, p1_R, 5, p1_R, 1, s1, k1); //قهرمانان
            InsertToTbBasicRFM(5, p1_R, 5, p1_R, 3, p3_R, 2, s2,k2); //وفاداران
            InsertToTbBasicRFM(5, p1_R, 4, p2_R, 5, p1_R, 1, s1, k1); //قهرمانان
            //3
            InsertToTbBasicRFM(5, p1_R, 5, p1_R, 1, p4_R, 3, s3, k3); //وفاداران آتی
            InsertToTbBasicRFM(5, p1_R, 5, p1_R, 2, p5_R, 3, s3, k3); //وفاداران آتی
            InsertToTbBasicRFM(5, p1_R, 4, p2_R, 4, p2_R, 2, s2, k2); //وفاداران
            InsertToTbBasicRFM(5, p1_R, 4, p2_R, 1, p4_R, 3, s3, k3); //وفاداران آتی
            InsertToTbBasicRFM(5, p1_R, 4, p2_R, 2, p5_R, 3, s3, k3); //وفاداران آتی
            InsertToTbBasicRFM(5, p1_R, 4, p2_R, 3, p3_R, 3, s3, k3); //وفاداران آتی
            InsertToTbBasicRFM(5, p1_R, 3, p3_R, 5, p1_R, 2, s2, k2); //وفاداران
            InsertToTbBasicRFM(5, p1_R, 3, p3_R, 3, p3_R, 3, s3, k3); //وفاداران آتی
            InsertToTbBasicRFM(5, p1_R, 3, p3_R, 1, p4_R, 4, s4, k4); //تازه واردها
            InsertToTbBasicRFM(5, p1_R, 3, p3_R, 2, p5_R, 4, s4, k4); //تازه واردها
            InsertToTbBasicRFM(5, p1_R, 3, p3_R, 4, p2_R, 5, s5, k5);  //نیازمند توجه
            InsertToTbBasicRFM(5, p1_R, 2, p5_R, 5, p1_R, 1, s1, k1); // قهرمانان
            InsertToTbBasicRFM(5, p1_R, 2, p5_R, 1, p4_R, 4, s4, k4); //تازه واردها
            InsertToTbBasicRFM(5, p1_R, 2, p5_R, 2, p5_R, 4, s4, k4); //تازه واردها
            InsertToTbBasicRFM(5, p1_R, 2, p5_R, 3, p3_R, 4, s4, k4); //تازه واردها
            InsertToTbBasicRFM(5, p1_R, 2, p5_R, 4, p2_R, 4, s4, k4); //تازه واردها
            InsertToTbBasicRFM(5, p1_R, 1, p4_R, 1, p4_R, 4, s4, k4); //تازه واردها
            InsertToTbBasicRFM(5, p1_R, 1, p4_R, 2, p5_R, 4, s4, k4); //تازه واردها
            InsertToTbBasicRFM(5, p1_R, 1, p4_R, 3, p3_R, 4, s4, k4); //تازه واردها
            InsertToTbBasicRFM(5, p1_R, 1, p4_R, 4, p2_R, 4, s4, k4); //تازه واردها
            InsertToTbBasicRFM(5, p1_R, 1, p4_R, 5, p1_R, 4, s4, k4); //تازه واردها

            //2 وفاداران
            InsertToTbBasicRFM(4, p2_R, 2, p5_R, 5, p1_R, 1, s1, k1); // قهرمانان
            InsertToTbBasicRFM(4, p2_R, 4, p2_R, 5, p1_R, 1, s1, k1); // قهرمانان
            InsertToTbBasicRFM(4, p2_R, 5, p1_R, 5, p1_R, 1, s1, k1); // قهرمانان
            InsertToTbBasicRFM(4, p2_R, 5, p1_R, 4, p2_R, 1, s1, k1); // قهرمانان
            InsertToTbBasicRFM(4, p2_R, 5, p1_R, 3, p3_R, 2, s2, k2); // وفاداران
            InsertToTbBasicRFM(4, p2_R, 1, p4_R, 4, p2_R, 2, s10, k10);  // امیدوار کنده
            InsertToTbBasicRFM(3, p3_R, 2, p5_R, 4, p2_R, 2, s6, k6);  // خواب آلود
            InsertToTbBasicRFM(4, p2_R, 2, p5_R, 4, p2_R, 2, s3, k3);  // وفاداران آتی
            InsertToTbBasicRFM(3, p3_R, 5, p1_R, 4, p2_R, 2, s2, k2);  // وفاداران
            InsertToTbBasicRFM(4, p2_R, 3, p3_R, 5, p1_R, 2, s3, k3);  // وفاداران آتی
            InsertToTbBasicRFM(3, p3_R, 4, p2_R, 5, p1_R, 2, s2, k2);  // وفاداران
            InsertToTbBasicRFM(3, p3_R, 5, p1_R, 5, p1_R, 2, s2, k2);  // وفاداران
            InsertToTbBasicRFM(3, p3_R, 4, p2_R, 1, p4_R, 3, s3, k3);  // وفاداران آتی
            InsertToTbBasicRFM(4, p2_R, 4, p2_R, 1, p4_R, 3, s3, k3);  // وفاداران آتی
            InsertToTbBasicRFM(3, p3_R, 5, p1_R, 1, p4_R, 3, s3, k3);  // وفاداران آتی
            InsertToTbBasicRFM(4, p2_R, 5, p1_R, 1, p4_R, 3, s3, k3);  // وفاداران آتی
            InsertToTbBasicRFM(3, p3_R, 4, p2_R, 2, p5_R, 3, s3, k3);  // وفاداران آتی
            InsertToTbBasicRFM(4, p2_R, 4, p2_R, 2, p5_R, 3, s3, k3);  // وفاداران آتی
            InsertToTbBasicRFM(3, p3_R, 5, p1_R, 2, p5_R, 3, s3, k3);  // وفاداران آتی
            InsertToTbBasicRFM(4, p2_R, 5, p1_R, 2, p5_R, 3, s3, k3);  // وفاداران آتی
            InsertToTbBasicRFM(4, p2_R, 3, p3_R, 3, p3_R, 3, s3, k3);  // وفاداران آتی
            InsertToTbBasicRFM(3, p3_R, 4, p2_R, 3, p3_R, 3, s3, k3);  // وفاداران آتی
            InsertToTbBasicRFM(4, p2_R, 4, p2_R, 3, p3_R, 3, s3, k3);  // وفاداران آتی
            InsertToTbBasicRFM(3, p3_R, 5, p1_R, 3, p3_R, 3, s3, k3);  // وفاداران آتی

            //3, 4 تازه واردان و نیازمند توجه
            InsertToTbBasicRFM(4, p2_R, 1, p4_R, 1, p4_R, 4, s4, k4);  // تازه واردان
            InsertToTbBasicRFM(4, p2_R, 2, p5_R, 1, p4_R, 4, s4, k4);  // تازه واردان
            InsertToTbBasicRFM(4, p2_R, 3, p3_R, 1, p4_R, 4, s4, k4);  // تازه واردان
            InsertToTbBasicRFM(4, p2_R, 1, p4_R, 2, p5_R, 4, s4, k4);  // تازه واردان
            InsertToTbBasicRFM(4, p2_R, 2, p5_R, 2, p5_R, 4, s4, k4);  // تازه واردان
            InsertToTbBasicRFM(4, p2_R, 3, p3_R, 2, p5_R, 4, s4, k4);  // تازه واردان
            InsertToTbBasicRFM(3, p3_R, 1, p4_R, 3, p3_R, 4, s4, k4);  // تازه واردان
            InsertToTbBasicRFM(4, p2_R, 1, p4_R, 3, p3_R, 4, s4, k4);  // تازه واردان
            InsertToTbBasicRFM(3, p3_R, 2, p5_R, 3, p3_R, 4, s4, k4);  // تازه واردان
            InsertToTbBasicRFM(4, p2_R, 2, p5_R, 3, p3_R, 4, s4, k4);  // تازه واردان
            InsertToTbBasicRFM(3, p3_R, 1, p4_R, 4, p2_R, 4, s4, k4);  // تازه واردان
            InsertToTbBasicRFM(3, p3_R, 1, p4_R, 5, p1_R, 4, s4, k4);  // تازه واردان
            InsertToTbBasicRFM(4, p2_R, 1, p4_R, 5, p1_R, 4, s4, k4);  // تازه واردان

            InsertToTbBasicRFM(3, p3_R, 3, p3_R, 3, p3_R, 5, s5, k5);  // نیازمند توجه
            InsertToTbBasicRFM(3, p3_R, 3, p3_R, 4, p2_R, 5, s5, k5);  // نیازمند توجه
            InsertToTbBasicRFM(4, p2_R, 3, p3_R, 4, p2_R, 5, s5, k5);  // نیازمند توجه
            InsertToTbBasicRFM(3, p3_R, 4, p2_R, 4, p2_R, 5, s5, k5);  // نیازمند توجه
            InsertToTbBasicRFM(4, p2_R, 4, p2_R, 4, p2_R, 5, s5, k5);  // نیازمند توجه
            InsertToTbBasicRFM(3, p3_R, 2, p5_R, 5, p1_R, 5, s5, k5);  // نیازمند توجه
            InsertToTbBasicRFM(3, p3_R, 3, p3_R, 5, p1_R, 5, s5, k5);  // نیازمند توجه

            InsertToTbBasicRFM(3, p3_R, 3, p3_R, 1, p4_R, 6, s6, k6);  // خواب آلود
            InsertToTbBasicRFM(3, p3_R, 3, p3_R, 2, p5_R, 6, s6, k6);  // خواب آلود


            // From here most rows come in pairs that differ only in R (1 or 2), so for a given F
            // and M both low recency scores land in the same segment and rate.
            InsertToTbBasicRFM(1, p4_R, 4, p2_R, 1, p4_R, 7, s9, k9);  // در معرض خطر
            InsertToTbBasicRFM(2, p5_R, 4, p2_R, 1, p4_R, 7, s9, k9);  // در معرض خطر

            InsertToTbBasicRFM(1, p4_R, 5, p1_R, 1, p4_R, 7, s8, k8);  // از دست ندهید
            InsertToTbBasicRFM(2, p5_R, 5, p1_R, 1, p4_R, 7, s8, k8);  // از دست ندهید

            InsertToTbBasicRFM(1, p4_R, 4, p2_R, 2, p5_R,7, s9, k9);  // در معرض خطر
            InsertToTbBasicRFM(2, p5_R, 4, p2_R, 2, p5_R, 7, s9, k9);  // در معرض خطر

            InsertToTbBasicRFM(1, p4_R, 5, p1_R, 2, p5_R, 7, s8, k8);  // از دست ندهید
            InsertToTbBasicRFM(2, p5_R, 5, p1_R, 2, p5_R, 7, s8, k8);  // از دست ندهید

            InsertToTbBasicRFM(1, p4_R, 4, p2_R, 3, p3_R, 7, s9, k9);  // در معرض خطر
            InsertToTbBasicRFM(2, p5_R, 4, p2_R, 3, p3_R, 7, s9, k9);  // در معرض خطر

            InsertToTbBasicRFM(1, p4_R, 5, p1_R, 3, p3_R, 7, s8, k8);  // از دست ندهید
            InsertToTbBasicRFM(2, p5_R, 5, p1_R, 3, p3_R, 7, s8, k8);  // از دست ندهید


            // For R of 1 or 2, these pairs with F and M both at 4 or above carry rate 8 and
            // segment s8.
            InsertToTbBasicRFM(1, p4_R, 5, p1_R, 4, p2_R, 8, s8, k8);  // از دست ندهید
            InsertToTbBasicRFM(2, p5_R, 5, p1_R, 4, p2_R, 8, s8, k8);  // از دست ندهید

            InsertToTbBasicRFM(1, p4_R, 4, p2_R, 5, p1_R, 8, s8, k8);  // از دست ندهید
            InsertToTbBasicRFM(2, p5_R, 4, p2_R, 5, p1_R, 8, s8, k8);  // از دست ندهید

            InsertToTbBasicRFM(1, p4_R, 5, p1_R, 5, p1_R, 8, s8, k8);  // از دست ندهید
            InsertToTbBasicRFM(2, p5_R, 5, p1_R, 5, p1_R, 8, s8, k8);  // از دست ندهید


            InsertToTbBasicRFM(1, p4_R, 3, p3_R, 2, p5_R, 9, s9, k9);  // در معرض خطر
            InsertToTbBasicRFM(2, p5_R, 3, p3_R, 2, p5_R, 9, s9, k9);  // در معرض خطر

            InsertToTbBasicRFM(1, p4_R, 3, p3_R, 3, p3_R, 9, s9, k9);  // در معرض خطر
            InsertToTbBasicRFM(2, p5_R, 3, p3_R, 3, p3_R, 9, s9, k9);  // در معرض خطر

            InsertToTbBasicRFM(1, p4_R, 3, p3_R, 4, p2_R, 9, s9, k9);  // در معرض خطر
            InsertToTbBasicRFM(2, p5_R, 3, p3_R, 4, p2_R, 9, s9, k9);  // در معرض خطر

            InsertToTbBasicRFM(1, p4_R, 4, p2_R, 4, p2_R, 9, s9, k9);  // در معرض خطر
            InsertToTbBasicRFM(2, p5_R, 4, p2_R, 4, p2_R, 9, s9, k9);  // در معرض خطر

            InsertToTbBasicRFM(1, p4_R, 2, p5_R, 5, p1_R, 9, s7, k7);  // خواب زمستانی
            InsertToTbBasicRFM(2, p5_R, 2, p5_R, 5, p1_R, 9, s7, k7);  // خواب زمستانی

            InsertToTbBasicRFM(1, p4_R, 3, p3_R, 5, p1_R, 9, s9, k9);  // در معرض خطر
            InsertToTbBasicRFM(2, p5_R, 3, p3_R, 5, p1_R, 9, s9, k9);  // در معرض خطر

            // With low F and M, R of 1 or 2 maps to s7 and rate 10, while the interleaved R=3 rows
            // map to s6.
            InsertToTbBasicRFM(1, p4_R, 1, p4_R, 1, p4_R, 10, s7, k7);  // خواب زمستانی
            InsertToTbBasicRFM(2, p5_R, 1, p4_R, 1, p4_R, 10, s7, k7);  // خواب زمستانی

            InsertToTbBasicRFM(3, p3_R, 1, p4_R, 1, p4_R, 10, s6, k6);  // خواب آلود

            InsertToTbBasicRFM(1, p4_R, 2, p5_R, 1, p4_R, 10, s7, k7);  // خواب زمستانی
            InsertToTbBasicRFM(2, p5_R, 2, p5_R, 1, p4_R, 10, s7, k7);  // خواب زمستانی

            InsertToTbBasicRFM(3, p3_R, 2, p5_R, 1, p4_R, 10, s6, k6);  // خواب آلود

            InsertToTbBasicRFM(1, p4_R, 3, p3_R, 1, p4_R, 10, s9, k9);  // در معرض خطر
            InsertToTbBasicRFM(2, p5_R, 3, p3_R, 1, p4_R, 10, s9, k9);  // در معرض خطر

            InsertToTbBasicRFM(1, p4_R, 1, p4_R, 2, p5_R, 10, s7, k7);  // خواب زمستانی
            InsertToTbBasicRFM(2, p5_R, 1, p4_R, 2, p5_R, 10, s7, k7);  // خواب زمستانی

            InsertToTbBasicRFM(3, p3_R, 1, p4_R, 2, p5_R, 10, s6, k6);  // خواب آلود

            InsertToTbBasicRFM(1, p4_R, 2, p5_R, 2, p5_R, 10, s7, k7);  // خواب زمستانی
            InsertToTbBasicRFM(2, p5_R, 2, p5_R, 2, p5_R, 10, s7, k7);  // خواب زمستانی

            InsertToTbBasicRFM(3, p3_R, 2, p5_R, 2, p5_R, 10, s6, k6);  // خواب آلود

            InsertToTbBasicRFM(1, p4_R, 1, p4_R, 3, p3_R, 10, s7, k7);  // خواب زمستانی
            InsertToTbBasicRFM(2, p5_R, 1, p4_R, 3, p3_R, 10, s7, k7);  // خواب زمستانی

            InsertToTbBasicRFM(1, p4_R, 2, p5_R, 3, p3_R, 10, s7, k7);  // خواب زمستانی
            InsertToTbBasicRFM(2, p5_R, 2, p5_R, 3, p3_R, 10, s7, k7);  // خواب زمستانی

            InsertToTbBasicRFM(1, p4_R, 1, p4_R, 4, p2_R, 10, s7, k7);  // خواب زمستانی
            InsertToTbBasicRFM(2, p5_R, 1, p4_R, 4, p2_R, 10, s7, k7);  // خواب زمستانی

            InsertToTbBasicRFM(1, p4_R, 2, p5_R, 4, p2_R, 10, s7, k7);  // خواب زمستانی
            InsertToTbBasicRFM(2, p5_R, 2, p5_R, 4, p2_R, 10, s7, k7);  // خواب زمستانی

            InsertToTbBasicRFM(1, p4_R, 1, p4_R, 5, p1_R, 10, s7, k7);  // خواب زمستانی
            InsertToTbBasicRFM(2, p5_R, 1, p4_R, 5, p1_R, 10, s7, k7);  // خواب زمستانی




 
            //Customer RFM
            sqlCommand = "Drop Table [dbo].[RFMCustomerScore]";
            // The score table is dropped and recreated on each run, so earlier results are gone
            // until the procedure runs again.
            ExecuteCommand(sqlCommand);

            // Holds one row per customer, keyed by GCustID. RDate keeps the last sale date text
            // and RDay the days since it. FCount counts invoices, FDCount sums quantity and MPrice
            // sums the amount, with no decimal places. The three Score columns hold the band
            // results.
            sqlCommand = "CREATE TABLE[dbo].[RFMCustomerScore] (\r\n" +
                        "                        [RFMCustomerID][uniqueidentifier] NOT NULL,\r\n" +
                        "                        [ParentID] [uniqueidentifier] NOT NULL,\r\n" +
                        "                        [GCustID] [uniqueidentifier] NOT NULL,\r\n" +
                        "                        [CalcDate] [datetime] NOT NULL,\r\n" +
                        "                        [RDate] [nchar] (10) NOT NULL,\r\n" +
                        "                        [RDay] [int] NOT NULL,\r\n" +
                        "                        [RScore] [int] NOT NULL,\r\n" +
                        "                        [FCount] [int] NOT NULL,\r\n" +
                        "                        [FDCount] [int] NOT NULL,\r\n" +
                        "                        [FScore] [int] NOT NULL,\r\n" +
                        "                        [MPrice] [decimal](18, 0) NOT NULL,\r\n" +
                        "                        [MScore] [int] NOT NULL,\r\n" +
                        "                        [CustKind] [int] NULL,\r\n" +
                     "                     CONSTRAINT[PK_RFMCustomerScore] PRIMARY KEY CLUSTERED\r\n" +
                    "                    (\r\n" +
                        "                        [GCustID] ASC\r\n" +
                    "                    ) ON[PRIMARY]\r\n" +
                    "                    ) ON[PRIMARY] ";
            ExecuteCommand(sqlCommand);

            // The procedure is dropped first because CREATE PROCEDURE cannot replace one that
            // already exists.
            sqlCommand = "DROP PROCEDURE [dbo].[usp_RFMCustomerScore] ";
            ExecuteCommand(sqlCommand);

            // The procedure empties the table and adds a zeroed row for every customer with
            // CustTypeCode 2. From invoices with status below 3 whose date text lies between
            // @FromDate and @ToDate, it collects each customer's latest date and invoice count.
            // Separately, from the same invoices' detail lines, it sums quantity and quantity ×
            // unit price minus both discounts plus other cost. Inner joins copy these figures onto
            // existing rows only, so sales by customers of other types are ignored. Dates are
            // compared as nvarchar, so the bounds must use SaleFactorDate's text format.
            sqlCommand = "CREATE PROCEDURE [dbo].[usp_RFMCustomerScore]\r\n" +
                            "                            @FromDate nvarchar(10),\r\n" +
                            "                            @ToDate nvarchar(10)\r\n" +
                            "                            AS\r\n" +
                            "                            Delete From [dbo].[RFMCustomerScore]\r\n" +
                            "                            INSERT INTO [dbo].[RFMCustomerScore] ([ParentID],[RFMCustomerID],[GCustID],   CalcDate,  [RDate],[RDay],[RScore],[FCount],[FDCount],[FScore],[MPrice],[MScore])\r\n" +
                            "                            SELECT '00000000-0000-0000-0000-000000000000' ,newid() ,    GCustomerID , GETDATE(),'',      0,     0,      0,       0,        0,      0,        0\r\n" +
                            "                            From tblCustomer Where CustTypeCode = 2\r\n" +
                            "                            Select Max(SaleFactorDate) AS SaleFactorDate, Count(*) AS FCount, GCustomerID Into #SaleTmp\r\n" +
                            "                            From SaleFactorMaster m Where m.SaleFactorStatusCode < 3 And SaleFactorDate Between @FromDate And @Todate\r\n" +
                            "                            Group By GCustomerID Order by SaleFactorDate desc\r\n" +
                            "                            Select Sum(d.Quantity) AS Quantity, Sum(d.Quantity * d.UnitPrice - d.Discount - d.Discount_Koli + d.OtherCost_Koli) AS SalePrice, GCustomerID Into #SaleTmpPrice\r\n" +
                            "                            From SaleFactorMaster m  Inner Join SaleFactorDetail d On m.GSaleFactorMasterID = d.GSaleFactorMasterID\r\n" +
                            "                            Where m.SaleFactorStatusCode < 3 And SaleFactorDate Between @FromDate And @Todate\r\n" +
                             "                            Group By GCustomerID\r\n" +
                            "                            Update [RFMCustomerScore] Set RDay = DATEDIFF(d, [dbo].[DateSHDTOMD](SaleFactorDate), GETDATE()) , RDate = SaleFactorDate , CalcDate = GETDATE(), FCount = t.FCount\r\n" +
                            "                            From #SaleTmp t Inner Join [RFMCustomerScore] rfm On t.GCustomerID = rfm.GCustID\r\n" +
                            "                            Drop Table #SaleTmp\r\n" +
                            "                            UPDATE [RFMCustomerScore] Set MPrice = t.SalePrice, FDCount = t.Quantity\r\n" +
                            "                            FROM #SaleTmpPrice t Inner Join [RFMCustomerScore] rfm On t.GCustomerID = rfm.GCustID\r\n" +
                            "                            DROP table #SaleTmpPrice\r\n" +
                            "                            UPDATE [RFMCustomerScore] SET RScore = ISNULL((Select Score From Scores Where Kind = N'R' And [RFMCustomerScore].FCount > 0 And [RFMCustomerScore].RDay Between FromAmount And ToAmount),0)\r\n" +
                            "                            UPDATE [RFMCustomerScore] SET FScore = ISNULL((Select Score From Scores Where Kind = N'F' And [RFMCustomerScore].FCount Between FromAmount And ToAmount),0)\r\n" +
                            "                            UPDATE [RFMCustomerScore] SET MScore = ISNULL((Select Score From Scores Where Kind = N'M' And [RFMCustomerScore].MPrice Between FromAmount And ToAmount),0)\r\n" +
                            "                            SELECT TOP 1  1 AS cnt, 0 AS avgRDay,\r\n"+
	                        "\t                            0 AS avgRScore,\r\n"+
	                        "\t                            0 AS avgFCount,\r\n"+
 	                        "\t                            0 AS avgFScore,\r\n"+
	                        "\t                            0 AS avgMPrice,\r\n"+
                            "\t                            0 AS avgMScore,\r\n"+
	                                "\t                            NULL AS [CKind],null AS ParentID,'دسته بندی مشتریان' AS cName, 0 AS cRate, '00000000-0000-0000-0000-000000000000' AS ID\r\n"+
                            "                            FROM [RFMCustomerScore] rfm\r\n"+
                             "                            UNION\r\n"+
                            "                            SELECT   COUNT(*) AS cnt, avg(rfm.[RDay]) AS avgRDay,\r\n"+
	                        "\t                            avg(rfm.[RScore]) AS avgRScore,\r\n"+
	                        "\t                            avg(rfm.[FCount]) AS avgFCount,\r\n"+
	                        "\t                            avg(rfm.[FScore]) AS avgFScore,\r\n"+
	                        "\t                            avg(rfm.[MPrice]) AS avgMPrice,\r\n"+
	                        "\t                            avg(rfm.[MScore]) AS avgMScore,\r\n"+
	                        "\t                            tb.[CKind], rfm.ParentID ,tb.cName,tb.cRate, newid() AS ID\r\n"+
                            "                            FROM [RFMCustomerScore] rfm INNER JOIN\r\n"+
	                        "\t                            TbBasicRFM tb On tb.RScore = rfm.RScore and tb.FScore = rfm.FScore and tb.Mscore = rfm.Mscore\r\n"+
                            "                            GROUP BY tb.[CKind],tb.cName,tb.cRate,rfm.ParentID\r\n"+
                            "                            ORDER BY cnt ";
             // A customer with no invoice in range keeps RDay 0, FCount 0 and MPrice 0. It gets no R
             // score (0), so it falls in no segment. The result has a
             // header row, present only when the table has rows, plus one row per CKind, name,
             // rate and ParentID with averages, ordered by count ascending. Averages of int
             // columns come out as whole numbers. The inner join leaves out customers whose triple
             // has no lookup row.
             ExecuteCommand(sqlCommand);


            // This placeholder gives the ALTER below a view to replace when none exists yet. The
            // full definition is in the ALTER.
            sqlCommand = "CREATE VIEW [dbo].[View_RFMCustomerScore] AS\r\n"+
                                "SELECT * FROM RFMCustomerScore";
            ExecuteCommand(sqlCommand);


            // Joins each score row to its customer and to its segment. The customer join is inner,
            // so rows with no tblCustomer match are hidden. The segment join is left outer, so a
            // triple missing from TbBasicRFM shows NULL CName, CRate and CKind.
            sqlCommand = "ALTER VIEW [dbo].[View_RFMCustomerScore]\r\n" +
"AS\r\n" +
"SELECT dbo.RFMCustomerScore.* , dbo.tblCustomer.CustNo, dbo.tblCustomer.CustName, dbo.tblCustomer.Phone,\r\n" +
"    dbo.tblCustomer.Mobile, dbo.TbBasicRFM.CName, dbo.TbBasicRFM.CRate, dbo.TbBasicRFM.Ckind\r\n" +
"FROM dbo.RFMCustomerScore INNER JOIN\r\n" +
"        dbo.tblCustomer ON dbo.RFMCustomerScore.GCustID = dbo.tblCustomer.GCustomerID LEFT OUTER JOIN\r\n" +
"        dbo.TbBasicRFM ON dbo.RFMCustomerScore.RScore = dbo.TbBasicRFM.Rscore\r\n" +
"\tAND dbo.RFMCustomerScore.FScore = dbo.TbBasicRFM.FScore AND dbo.RFMCustomerScore.MScore = dbo.TbBasicRFM.MScore";
            ExecuteCommand(sqlCommand);


        }

        /// <summary>
        /// Writes one lookup row by splicing the values into an INSERT literal. Integers go in
        /// through ToString, and text goes in as N'...' Unicode literals, after EscapeSqlText, so
        /// the names keep their characters in nvarchar columns. A null name becomes an empty
        /// literal rather than NULL, because C# string concatenation treats null as empty.
        /// </summary>
        private void InsertToTbBasicRFM(int R,string RName,int F, string FName, int M, string MName,int CRate, string CName, int CustKind)
        {
            string sqlCommand = "INSERT [dbo].[TbBasicRFM]\r\n" +
                                "                                ([Rscore], [RName], [FScore], [FName], [MScore], [MName], [CRate], [CName],[CKind]) VALUES ( ";
            sqlCommand = sqlCommand + R.ToString() + ", N'" + EscapeSqlText(RName) + "'," + F.ToString() + ", N'" + EscapeSqlText(FName) + "',";
            sqlCommand = sqlCommand + M.ToString() + ", N'" + EscapeSqlText(MName) + "'," + CRate.ToString() + ",N'" + EscapeSqlText(CName) + "'," + CustKind.ToString() + ") ";
            ExecuteCommand(sqlCommand);

        }

        /// <summary>
        /// Doubles each single quote so the text stays inside one T-SQL string literal: a'b becomes
        /// a''b, which SQL Server reads back as a'b. Null is returned unchanged.
        /// </summary>
        private static string EscapeSqlText(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }


        /// <summary>
        /// Creates the Buyers table for warranty registrations and a view that adds product,
        /// invoice, serial and seller-customer details to each buyer.
        /// </summary>
        private void GarantyBuyers()
        {
            // Id is the clustered key. QRCodeId and GSellersId are required and are the columns
            // the view joins on. Province, city, address, postal code, birthday, warranty start
            // and RegCode may be NULL. Mobile allows 11 characters and ShopKey 10.
            string sqlCommand = "CREATE TABLE [dbo].[Buyers](\r\n" +
	                            "\t                            [Id] [uniqueidentifier] NOT NULL,\r\n" +
	                            "\t                            [FirstName] [nvarchar](50) NOT NULL,\r\n" +
	                            "\t                            [LastName] [nvarchar](50) NOT NULL,\r\n" +
	                            "\t                            [ProvinceId] [uniqueidentifier] NULL,\r\n" +
	                            "\t                            [CityId] [uniqueidentifier] NULL,\r\n" +
	                            "\t                            [Address] [nvarchar](500) NULL,\r\n" +
	                            "\t                            [PostalCode] [nvarchar](10) NULL,\r\n" +
	                            "\t                            [Mobile] [nvarchar](11) NOT NULL,\r\n" +
	                            "\t                            [ShopKey] [nvarchar](10) NOT NULL,\r\n" +
	                            "\t                            [RegDate] [datetime] NOT NULL,\r\n" +
	                            "\t                            [Birthday] [nvarchar](10) NULL,\r\n" +
	                            "\t                            [QRCodeId] [uniqueidentifier] NOT NULL,\r\n" +
	                            "\t                            [GSellersId] [uniqueidentifier] NOT NULL,\r\n" +
	                            "\t                            [StartWarrantyDate] [datetime] NULL,\r\n" +
	                            "\t                            [RegCode] [nvarchar](20) NULL,\r\n" +
                             "                             CONSTRAINT [PK_Buyers] PRIMARY KEY CLUSTERED\r\n" +
                            "                            (\r\n" +
	                            "\t                            [Id] ASC\r\n" +
                            "                            ) ON [PRIMARY]\r\n" +
                            "                            ) ON [PRIMARY] ";
            ExecuteCommand(sqlCommand);


            // This placeholder lets the ALTER below replace a view whether or not one existed
            // before.
            sqlCommand = "CREATE VIEW[dbo].[View_GarantyBuyers]\r\n" +
                            "                            AS\r\n" +
                        "                        SELECT 1 AS Id  ";
            ExecuteCommand(sqlCommand);

            // Every join is inner, so a buyer appears only when all of these match: its QRCodeId
            // to a SaleSerial row, its seller to a customer record, the serial's product to
            // tblKala, and the serial's GOperID to an invoice master. CustNo and CustName
            // therefore come from the seller's customer record, not the buyer.
            sqlCommand = "ALTER VIEW [dbo].[View_GarantyBuyers]\r\n" +
                        "                        AS\r\n" +
                        "                        SELECT dbo.Buyers.Id, dbo.Buyers.FirstName, dbo.Buyers.LastName, dbo.Buyers.ProvinceId, dbo.Buyers.CityId, dbo.Buyers.Address, dbo.Buyers.PostalCode, dbo.Buyers.Mobile, dbo.Buyers.ShopKey, dbo.Buyers.RegDate,\r\n"+
                               "                               dbo.Buyers.Birthday, dbo.Buyers.QRCodeId, dbo.Buyers.GSellersId, dbo.Buyers.StartWarrantyDate, dbo.Buyers.RegCode, dbo.tblCustomer.CustNo, dbo.tblCustomer.CustName, dbo.tblKala.KalaNo, dbo.tblKala.KalaName,\r\n"+
                               "                               dbo.SaleFactorMaster.SaleFactorNo, dbo.SaleFactorMaster.SaleFactorDate, dbo.SaleSerial.SerialNo\r\n"+
                        "                        FROM   dbo.Buyers INNER JOIN\r\n"+
                               "                               dbo.SaleSerial ON dbo.Buyers.QRCodeId = dbo.SaleSerial.GSaleSerialID INNER JOIN\r\n"+
                               "                               dbo.Sellers ON dbo.Buyers.GSellersId = dbo.Sellers.Id INNER JOIN\r\n"+
                               "                               dbo.tblCustomer ON dbo.Sellers.GCustomerId = dbo.tblCustomer.GCustomerID INNER JOIN\r\n"+
                               "                               dbo.tblKala ON dbo.SaleSerial.GKalaID = dbo.tblKala.GKalaID INNER JOIN\r\n"+
                               "                               dbo.SaleFactorMaster ON dbo.SaleSerial.GOperID = dbo.SaleFactorMaster.GSaleFactorMasterID  ";
            ExecuteCommand(sqlCommand);


        }

        /// <summary>
        /// Creates the table that stores the reception address (Url) under a GUID key.
        /// </summary>
        private void CRMReceptionSetting()
        {
            // The key column has no default, so each insert must supply its own GUID.
            // IGNORE_DUP_KEY OFF makes a repeated key fail the insert. Url is required and limited
            // to 250 characters.
            string sqlCommand = "CREATE TABLE [dbo].[CRMReceptionSetting](\r\n"+
	"\t[GCRMReceptionSettingId] [uniqueidentifier] ROWGUIDCOL  NOT NULL,\r\n"+
	"\t[Url] [nvarchar](250) NOT NULL,\r\n"+
" CONSTRAINT [PK_GCRMReceptionSetting] PRIMARY KEY CLUSTERED\r\n"+
"(\r\n"+
	"\t[GCRMReceptionSettingId] ASC\r\n"+
")WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]\r\n"+
") ON [PRIMARY]" ;
            ExecuteCommand(sqlCommand);




        }

    }
}
