-- Seed of the SQL Server stand-in (rows only): run once into the config catalog (setting SeedCatalog) when its file
-- does not exist yet, after the base schema of 013_DORSANEXModules/sql (ArgessConfig.sql, CompanyYear.sql). One user,
-- one company and its financial year, as the login and company forms read them (config catalog ArgessConfig), and the
-- rows the programs read at start in the company catalog named by Years.DBName (Dorsanex1403).
INSERT INTO TUA_User (uID, uPW, uName, uTitle, uActive, isAdmin, GuCode) VALUES ('admin', '1234', N'مدیر سیستم', N'مدیر سیستم', 1, 1, '5d0a1f3c-0000-4000-8000-000000000001')
INSERT INTO Company VALUES (1, '5d0a1f3c-0000-4000-8000-000000000002', N'شرکت نمونه', N'مدیر عامل', '021-1234', '021-5678', N'تهران')
INSERT INTO Years VALUES (1, '1403', 'Dorsanex1403', '1403/01/01', '1403/12/30', NULL)
INSERT INTO UComp VALUES ('5d0a1f3c-0000-4000-8000-000000000003', '5d0a1f3c-0000-4000-8000-000000000002', '5d0a1f3c-0000-4000-8000-000000000001', '1403')

INSERT INTO [Dorsanex1403].dbo.TUA_User (uID, uPW, uName, uTitle, uActive, isAdmin, GuCode) SELECT uID, uPW, uName, uTitle, uActive, isAdmin, GuCode FROM TUA_User
INSERT INTO [Dorsanex1403].dbo.tblGlobalValue (AccYear) VALUES (1403)
INSERT INTO [Dorsanex1403].dbo.tblOrganDesc VALUES (0, 0)
-- The year catalog's users, settings and version stamp; screen rights read as each screen loads: the user's group,
-- and the group's rights on the cancel-reason screen (006's screens, opened from the CRM main window).
INSERT INTO [Dorsanex1403].dbo.TUA_GroupUser VALUES (1, 'admin')
INSERT INTO [Dorsanex1403].dbo.TUA_GroupMenuAccess VALUES (1, '0837', '11111111')
-- 002 transfer: a second company whose year 1403 is catalog Dorsanex1403B (the destination), the tables the transfer
-- screen reads and writes in both year catalogs with their version stamp (the transfer program's version), and two
-- sale invoices of 1403 in Dorsanex1403.
INSERT INTO Company (CompanyID, GCompanyID, CompName) VALUES (2, '5d0a1f3c-0000-4000-8000-000000000012', N'شرکت مقصد')
INSERT INTO Years VALUES (2, '1403', 'Dorsanex1403B', '1403/01/01', '1403/12/30', NULL)
-- The destination server's configuration catalog (dest.cfg of 002): the same user, and the second company only.
INSERT INTO [ArgessConfigDest].dbo.TUA_User (uID, uPW, uName, uTitle, uActive, isAdmin, GuCode) SELECT uID, uPW, uName, uTitle, uActive, isAdmin, GuCode FROM TUA_User
INSERT INTO [ArgessConfigDest].dbo.Company SELECT * FROM Company WHERE CompanyID = 2
INSERT INTO [ArgessConfigDest].dbo.Years SELECT * FROM Years WHERE CompanyID = 2
INSERT INTO [Dorsanex1403B].dbo.TUA_User (uID, uPW, uName, uTitle, uActive, isAdmin, GuCode) SELECT uID, uPW, uName, uTitle, uActive, isAdmin, GuCode FROM TUA_User
INSERT INTO [Dorsanex1403].dbo.NegareshDB VALUES ('1.0.0.0')
INSERT INTO [Dorsanex1403B].dbo.NegareshDB VALUES ('1.0.0.0')
INSERT INTO [Dorsanex1403].dbo.tblCustomer (GCustomerID, CustNo, CustName) VALUES ('5d0a1f3c-0000-4000-8000-000000000021', '1001', N'مشتری نمونه')
INSERT INTO [Dorsanex1403].dbo.SaleFactorMaster VALUES ('5d0a1f3c-0000-4000-8000-000000000031', '1', '1', '1403/05/10', NULL, NULL, '5d0a1f3c-0000-4000-8000-000000000021', 1, 1, N'فروش نقدی', 1403, 0, '5d0a1f3c-0000-4000-8000-000000000001', 0, 0, NULL)
INSERT INTO [Dorsanex1403].dbo.SaleFactorMaster VALUES ('5d0a1f3c-0000-4000-8000-000000000032', '2', '2', '1403/06/20', NULL, NULL, '5d0a1f3c-0000-4000-8000-000000000021', 1, 1, N'فروش نسیه', 1403, 0, '5d0a1f3c-0000-4000-8000-000000000001', 0, 0, NULL)
INSERT INTO [Dorsanex1403].dbo.SaleFactorDetail (GSaleFactorDetailID, GSaleFactorMasterID, GKalaID, GInvId, Quantity, UnitPrice, Discount, Descript) VALUES ('5d0a1f3c-0000-4000-8000-000000000041', '5d0a1f3c-0000-4000-8000-000000000031', NULL, NULL, 2, 150000, 0, NULL)
INSERT INTO [Dorsanex1403].dbo.SaleFactorDetail (GSaleFactorDetailID, GSaleFactorMasterID, GKalaID, GInvId, Quantity, UnitPrice, Discount, Descript) VALUES ('5d0a1f3c-0000-4000-8000-000000000042', '5d0a1f3c-0000-4000-8000-000000000032', NULL, NULL, 1, 420000, 0, NULL)
-- 008 rights: every button of the CRM screens for the admin's group (reception 0569, service invoices 0571,
-- campaign response report 0471, QR codes 0743, users 0803).
INSERT INTO [Dorsanex1403].dbo.TUA_GroupMenuAccess VALUES (1, '0569', '11111111')
INSERT INTO [Dorsanex1403].dbo.TUA_GroupMenuAccess VALUES (1, '0571', '11111111')
INSERT INTO [Dorsanex1403].dbo.TUA_GroupMenuAccess VALUES (1, '0471', '11111111')
INSERT INTO [Dorsanex1403].dbo.TUA_GroupMenuAccess VALUES (1, '0743', '11111111')
INSERT INTO [Dorsanex1403].dbo.TUA_GroupMenuAccess VALUES (1, '0803', '11111111')
-- 008 rows the CRM screens pick from: reception statuses (open and ended), a campaign type, response type, request type,
-- defect, a good, an order group (its visitor and store), an account (the service invoices need a chart of accounts),
-- the admin's right to the sample customer's sub-detail (the CRM customer pickers list the customers of the user's sub-details); the customer, province and city columns that the operators view, the customers view and the dashboard read.
INSERT INTO [Dorsanex1403].dbo.CRMReceptionStatus (GReceptionStatusID, ReceptionStatusCode, ReceptionStatusDes, EndWorking, IsSystem) VALUES ('5d0a1f3c-0000-4000-8000-000000000801', '1', N'در حال تعمیر', 0, 1)
INSERT INTO [Dorsanex1403].dbo.CRMReceptionStatus (GReceptionStatusID, ReceptionStatusCode, ReceptionStatusDes, EndWorking, IsSystem) VALUES ('5d0a1f3c-0000-4000-8000-000000000802', '2', N'تحویل شده', 1, 1)
INSERT INTO [Dorsanex1403].dbo.CampainType (GCampainTypeID, CampainTypeName) VALUES ('5d0a1f3c-0000-4000-8000-000000000811', N'تبلیغاتی')
INSERT INTO [Dorsanex1403].dbo.ResponseType (GResponseTypeID, ResponseTypeName) VALUES ('5d0a1f3c-0000-4000-8000-000000000812', N'تمایل به خرید')
INSERT INTO [Dorsanex1403].dbo.CrmRequestType (GCrmRequestTypeID, CrmRequestTypeTitle) VALUES ('5d0a1f3c-0000-4000-8000-000000000813', N'تعمیر')
INSERT INTO [Dorsanex1403].dbo.CRMDefect (GDefectID, DefectCode, DefectTitle) VALUES ('5d0a1f3c-0000-4000-8000-000000000814', '1', N'روشن نمی شود')
INSERT INTO [Dorsanex1403].dbo.tblKala (GKalaID, KalaNo, KalaName, vahed1) VALUES ('5d0a1f3c-0000-4000-8000-000000000821', '101', N'یخچال', N'عدد')
INSERT INTO [Dorsanex1403].dbo.Vizitor (GVisitorID, VizitorCode, VizitorName) VALUES ('5d0a1f3c-0000-4000-8000-000000000832', '1', N'ویزیتور نمونه')
INSERT INTO [Dorsanex1403].dbo.tblInv (GInvID, InvCode, InvName) VALUES ('5d0a1f3c-0000-4000-8000-000000000833', '81', N'انبار خدمات')
INSERT INTO [Dorsanex1403].dbo.OrderGroup (GOrderGroupID, OrderGroupNo, OrderGroupDate, AtfNo, GVisitorID, GInvID) VALUES ('5d0a1f3c-0000-4000-8000-000000000831', '1', '1403/05/01', '', '5d0a1f3c-0000-4000-8000-000000000832', '5d0a1f3c-0000-4000-8000-000000000833')
INSERT INTO [Dorsanex1403].dbo.tblCoding (GAccID, AccCode, AccName) VALUES ('5d0a1f3c-0000-4000-8000-000000000841', '1101', N'صندوق')
INSERT INTO [Dorsanex1403].dbo.SubDetailUser (GuCode, GSubDetailId) VALUES ('5d0a1f3c-0000-4000-8000-000000000001', '5d0a1f3c-0000-4000-8000-000000000a21')
-- 001 rights: every button of the production screens for the admin's group (work stations 0336, formulas 0340, production
-- orders 0342, productions 0350 / 0624 / 0843, cost report 0531, product completion formulas 0613, pre-production 0701).
INSERT INTO [Dorsanex1403].dbo.TUA_GroupMenuAccess SELECT 1, mCode, '11111111' FROM (SELECT '0336' AS mCode UNION ALL SELECT '0340' UNION ALL SELECT '0342' UNION ALL SELECT '0350' UNION ALL SELECT '0531' UNION ALL SELECT '0613' UNION ALL SELECT '0624' UNION ALL SELECT '0701' UNION ALL SELECT '0843') AS M
-- 001 rows the production screens pick from (and the stores' closing date the production screen checks): a store the admin may use, a product and two materials with their opening stock, a work shift,
-- work station types, a machine, a production unit, pause kinds and a weekly schedule with its days.
INSERT INTO [Dorsanex1403].dbo.tblInv (GInvID, InvCode, InvName) VALUES ('5d0a1f3c-0000-4000-8000-000000000901', '1', N'انبار مرکزی')
INSERT INTO [Dorsanex1403].dbo.InvUser (GInvID, GuCode) VALUES ('5d0a1f3c-0000-4000-8000-000000000901', '5d0a1f3c-0000-4000-8000-000000000001')
INSERT INTO [Dorsanex1403].dbo.tblKala (GKalaID, KalaNo, KalaName, vahed1, SCALE) VALUES ('5d0a1f3c-0000-4000-8000-000000000911', '201', N'میز', N'عدد', 0)
INSERT INTO [Dorsanex1403].dbo.tblKala (GKalaID, KalaNo, KalaName, vahed1, SCALE) VALUES ('5d0a1f3c-0000-4000-8000-000000000912', '301', N'تخته', N'عدد', 0)
INSERT INTO [Dorsanex1403].dbo.tblKala (GKalaID, KalaNo, KalaName, vahed1, SCALE) VALUES ('5d0a1f3c-0000-4000-8000-000000000913', '302', N'پیچ', N'عدد', 0)
INSERT INTO [Dorsanex1403].dbo.SanadKala (GSanadKalaID, FinancialYear, GInvID, GKalaID, OperDate, OperKind, OperNo, Varede, Sadere, UnitPrice, TotalPrice) VALUES ('5d0a1f3c-0000-4000-8000-000000000961', 1403, '5d0a1f3c-0000-4000-8000-000000000901', '5d0a1f3c-0000-4000-8000-000000000912', '1403/01/01', 1, '1', 100, 0, 50000, 5000000)
INSERT INTO [Dorsanex1403].dbo.SanadKala (GSanadKalaID, FinancialYear, GInvID, GKalaID, OperDate, OperKind, OperNo, Varede, Sadere, UnitPrice, TotalPrice) VALUES ('5d0a1f3c-0000-4000-8000-000000000962', 1403, '5d0a1f3c-0000-4000-8000-000000000901', '5d0a1f3c-0000-4000-8000-000000000913', '1403/01/01', 1, '1', 1000, 0, 1000, 1000000)
INSERT INTO [Dorsanex1403].dbo.WorkShift (GWorkShiftId, WorkShiftCode, WorkShiftTitle, FromHour, ToHour) VALUES ('5d0a1f3c-0000-4000-8000-000000000921', '1', N'شیفت صبح', '08:00', '16:00')
INSERT INTO [Dorsanex1403].dbo.WorkStationType VALUES (N'تولیدی', 1)
INSERT INTO [Dorsanex1403].dbo.WorkStationType VALUES (N'خدماتی', 2)
INSERT INTO [Dorsanex1403].dbo.Machine (MachineCode, GMachineId, MachineName, StartupDate, GKalaId, ProductionCapacity, StandardTimeZarb) VALUES ('1', '5d0a1f3c-0000-4000-8000-000000000931', N'دستگاه برش', '2024-03-20', '5d0a1f3c-0000-4000-8000-000000000911', 100, '00:10')
INSERT INTO [Dorsanex1403].dbo.ProductionUnit (GProductionUnitID, ProductionUnitTitle) VALUES ('5d0a1f3c-0000-4000-8000-000000000932', N'سالن تولید')
INSERT INTO [Dorsanex1403].dbo.PauseType VALUES (1, N'برنامه ریزی شده')
INSERT INTO [Dorsanex1403].dbo.Pause (GPauseId, PauseCode, PauseTitle, PauseTypeCode) VALUES ('5d0a1f3c-0000-4000-8000-000000000941', '1', N'ناهار', 1)
INSERT INTO [Dorsanex1403].dbo.WeeklyScheduleMaster (GWeeklyScheduleMasterId, ProgramCode, ProgramTitle) VALUES ('5d0a1f3c-0000-4000-8000-000000000951', '1', N'برنامه عادی')
INSERT INTO [Dorsanex1403].dbo.WeeklyScheduleDetail (GWeeklyScheduleDetailId, GWeeklyScheduleMasterId, DayWeek, GWorkShiftId, FromDate, ToDate, FromHour, ToHour, TimeCount) VALUES ('5d0a1f3c-0000-4000-8000-000000000952', '5d0a1f3c-0000-4000-8000-000000000951', N'شنبه', '5d0a1f3c-0000-4000-8000-000000000921', '2024-03-20', '2025-03-20', '08:00', '16:00', '08:00')
-- 008 customer: the further customer columns that the CRM customer screen stores; a detail group of persons (codes
-- 10001 to 19999) for the new customers' sub-details, two provinces with a city each, a customer group, a subscription
-- kind, a lead source, an area with a route, and the rights on the screen's bank-accounts tab (0767).
INSERT INTO [Dorsanex1403].dbo.tblDetailGroup (GDetailID, DetailName, GroupType, MinSubDetailCode, MaxSubDetailCode) VALUES ('5d0a1f3c-0000-4000-8000-000000000a01', N'اشخاص', 1, '10001', '19999')
INSERT INTO [Dorsanex1403].dbo.Province (GProvinceID, ProvinceName) VALUES ('5d0a1f3c-0000-4000-8000-000000000a11', N'تهران')
INSERT INTO [Dorsanex1403].dbo.Province (GProvinceID, ProvinceName) VALUES ('5d0a1f3c-0000-4000-8000-000000000a12', N'اصفهان')
INSERT INTO [Dorsanex1403].dbo.Cities (GCitiesID, GProvinceID, CityNameFarsi, CityNameLatin, CityTelCode) VALUES ('5d0a1f3c-0000-4000-8000-000000000a13', '5d0a1f3c-0000-4000-8000-000000000a11', N'تهران', 'Tehran', '021')
INSERT INTO [Dorsanex1403].dbo.Cities (GCitiesID, GProvinceID, CityNameFarsi, CityNameLatin, CityTelCode) VALUES ('5d0a1f3c-0000-4000-8000-000000000a14', '5d0a1f3c-0000-4000-8000-000000000a12', N'اصفهان', 'Isfahan', '031')
INSERT INTO [Dorsanex1403].dbo.CustomerGroup (GCustomerGroupID, GroupName) VALUES ('5d0a1f3c-0000-4000-8000-000000000a15', N'مشتریان عمده')
INSERT INTO [Dorsanex1403].dbo.EshterakType (GEshterakTypeId, EshterakTypeName) VALUES ('5d0a1f3c-0000-4000-8000-000000000a16', N'عادی')
INSERT INTO [Dorsanex1403].dbo.KnowMode (GKnowModeID, KnowModeTitle) VALUES ('5d0a1f3c-0000-4000-8000-000000000a17', N'تبلیغات')
INSERT INTO [Dorsanex1403].dbo.AreaGeography (GAreaGeographyID, Code, Name) VALUES ('5d0a1f3c-0000-4000-8000-000000000a18', '1', N'تهران مرکز')
INSERT INTO [Dorsanex1403].dbo.Route (GRouteID, GAreaGeographyID, Code, Title) VALUES ('5d0a1f3c-0000-4000-8000-000000000a19', '5d0a1f3c-0000-4000-8000-000000000a18', '1', N'مسیر یک')
INSERT INTO [Dorsanex1403].dbo.TUA_GroupMenuAccess VALUES (1, '0767', '11111111')
-- 008 service order: rights on the service-order screen (0570); the year's closing vouchers (none: the year is open) and
-- the right to change document dates (new documents start today, after 1403); a service centre (branch) and the admin's sale settings
-- (new documents start at that branch); a reception of the sample customer's fridge to do the service for; an
-- employee as operator; the branch's sale elements of 1403 (per line: 9% addition, 10% deduction; per document: a
-- 3% levy), the repair service (a good of code 951) and its price statement.
INSERT INTO [Dorsanex1403].dbo.TUA_GroupMenuAccess VALUES (1, '0570', '11111111')
UPDATE [Dorsanex1403].dbo.tblGlobalValue SET AccessFactDate = 1
INSERT INTO [Dorsanex1403].dbo.Branches (GBranchId, BranchCode, BranchName) VALUES ('5d0a1f3c-0000-4000-8000-000000000b01', '1', N'مرکز خدمات تهران')
INSERT INTO [Dorsanex1403].dbo.SaleConfig (GuCode, FormName, GBranchID, Vahed1Decimal, Vahed2Decimal, VahedCount, CanChangeFactNo, ChangeSaleElement, ShowRadyabi, NewRoPosition, TajmiKalaTekrari) VALUES ('5d0a1f3c-0000-4000-8000-000000000001', 'SaleFactor', '5d0a1f3c-0000-4000-8000-000000000b01', 0, 0, 1, 1, 0, 0, 1, 0)
INSERT INTO [Dorsanex1403].dbo.CRMReception (GCRMReceptionID, CRMReceptionNo, CRMReceptionDate, CRMReceptionAtf, FinancialYear, GCustomerID, GCRMReceptionStatusID, CRMReceptionDesc, ExitDate, CreatedBy, CreatedDate, LastUpdatedDate) VALUES ('5d0a1f3c-0000-4000-8000-000000000b11', '5001', '1403/05/01', '', 1403, '5d0a1f3c-0000-4000-8000-000000000021', '5d0a1f3c-0000-4000-8000-000000000801', '', '', '5d0a1f3c-0000-4000-8000-000000000001', '1403/05/01', '')
INSERT INTO [Dorsanex1403].dbo.CRMReceptionDetail (GCRMReceptionDetailID, GCRMReceptionID, SerialNo, GKalaID, HasWarranty) VALUES ('5d0a1f3c-0000-4000-8000-000000000b12', '5d0a1f3c-0000-4000-8000-000000000b11', 'SN-1001', '5d0a1f3c-0000-4000-8000-000000000821', 0)
INSERT INTO [Dorsanex1403].dbo.tblEmploy (GempID, empCode, empName, empFamily, empTel) VALUES ('5d0a1f3c-0000-4000-8000-000000000b21', '11', N'علی', N'رضایی', '0912')
INSERT INTO [Dorsanex1403].dbo.PersonToOperator (GPersonToOperatorID, PersonToOperatorID, GOperatorID, PersonToOperatorType) VALUES ('5d0a1f3c-0000-4000-8000-000000000b22', 1, '5d0a1f3c-0000-4000-8000-000000000b21', 1)
INSERT INTO [Dorsanex1403].dbo.SaleElement (GSaleElementsID, ElementName, CalcPreority, ElementKindCode, CalcKindCode, OperativeCode, Active) VALUES ('5d0a1f3c-0000-4000-8000-000000000b31', N'مالیات بر ارزش افزوده', 2, 2, 3, 2, 1)
INSERT INTO [Dorsanex1403].dbo.SaleElement (GSaleElementsID, ElementName, CalcPreority, ElementKindCode, CalcKindCode, OperativeCode, Active) VALUES ('5d0a1f3c-0000-4000-8000-000000000b32', N'تخفیف', 1, 1, 4, 2, 1)
INSERT INTO [Dorsanex1403].dbo.SaleElement (GSaleElementsID, ElementName, CalcPreority, ElementKindCode, CalcKindCode, OperativeCode, Active) VALUES ('5d0a1f3c-0000-4000-8000-000000000b33', N'عوارض', 3, 2, 1, 2, 1)
INSERT INTO [Dorsanex1403].dbo.SaleElementPeriod (GSaleElementsID, GBranchID, FromDate, ToDate, ElementValue, FromPrice, ToPrice) VALUES ('5d0a1f3c-0000-4000-8000-000000000b31', '5d0a1f3c-0000-4000-8000-000000000b01', '1403/01/01', '1403/12/30', 9, 0, 0)
INSERT INTO [Dorsanex1403].dbo.SaleElementPeriod (GSaleElementsID, GBranchID, FromDate, ToDate, ElementValue, FromPrice, ToPrice) VALUES ('5d0a1f3c-0000-4000-8000-000000000b32', '5d0a1f3c-0000-4000-8000-000000000b01', '1403/01/01', '1403/12/30', 10, 0, 0)
INSERT INTO [Dorsanex1403].dbo.SaleElementPeriod (GSaleElementsID, GBranchID, FromDate, ToDate, ElementValue, FromPrice, ToPrice) VALUES ('5d0a1f3c-0000-4000-8000-000000000b33', '5d0a1f3c-0000-4000-8000-000000000b01', '1403/01/01', '1403/12/30', 3, 0, 0)
INSERT INTO [Dorsanex1403].dbo.StatementPriceMain (GStatementPriceMainID, StatementPriceNo, StartDate) VALUES ('5d0a1f3c-0000-4000-8000-000000000b41', '1', '1403/01/01')
INSERT INTO [Dorsanex1403].dbo.tblKala (GKalaID, KalaNo, KalaName, vahed1) VALUES ('5d0a1f3c-0000-4000-8000-000000000b51', '951', N'سرویس تعمیر یخچال', N'ساعت')
INSERT INTO [Dorsanex1403].dbo.StatementPrice (GStatementPriceMainID, GKalaID, Price) VALUES ('5d0a1f3c-0000-4000-8000-000000000b41', '5d0a1f3c-0000-4000-8000-000000000b51', 500000)
-- 008 customer: a customer of the accounting module (sub-detail 10001 of the persons' group) with its group, further
-- address, a credit, a contact person and a competitor, as the CRM customer screen shows them.
INSERT INTO [Dorsanex1403].dbo.tblSubDetailGroup (GSubDetailID, GDetailID, SubDetailCode, SubDetailName) VALUES ('5d0a1f3c-0000-4000-8000-000000000a21', '5d0a1f3c-0000-4000-8000-000000000a01', '10001', N'شرکت آلفا')
INSERT INTO [Dorsanex1403].dbo.tblCustomer (GCustomerID, GSubDetailID, CustNo, CustName, PreName, CustomerName, Mobile, Phone, Address, Email, Status, SaleStatus, CustTypeCode, CustomerTypeCode, CustomerTaxType, EshterakNo, Credit, CreditChkd, Debit, UserCount, VisitPriod, GProvinceID, GCityID, GKnowModeID, GEshterakTypeID, GRouteID, GAreaGeoghrafiID, uID, CreatedBy, CreatedDate) VALUES ('5d0a1f3c-0000-4000-8000-000000000a22', '5d0a1f3c-0000-4000-8000-000000000a21', '10001', N'آلفا', N'شرکت', N'شرکت آلفا', '09121234567', '02188776655', N'تهران، خیابان آزادی', 'info@alfa.ir', '1', 1, 2, 2, 5, '1', 5000000, 2000000, 0, 3, 7, '5d0a1f3c-0000-4000-8000-000000000a11', '5d0a1f3c-0000-4000-8000-000000000a13', '5d0a1f3c-0000-4000-8000-000000000a17', '5d0a1f3c-0000-4000-8000-000000000a16', '5d0a1f3c-0000-4000-8000-000000000a19', '5d0a1f3c-0000-4000-8000-000000000a18', 'admin', '5d0a1f3c-0000-4000-8000-000000000001', '1403/05/01')
INSERT INTO [Dorsanex1403].dbo.Customer2Group (GCustomerID, GCustomerGroupID) VALUES ('5d0a1f3c-0000-4000-8000-000000000a22', '5d0a1f3c-0000-4000-8000-000000000a15')
INSERT INTO [Dorsanex1403].dbo.CustomerAddress (GCustomerID, Address1, Address2, Address3, Address4) VALUES ('5d0a1f3c-0000-4000-8000-000000000a22', N'انبار: شهرری', '', '', '')
INSERT INTO [Dorsanex1403].dbo.CustomerCredit (GCustomerCreditID, GCustomerID, CashCredit, ChkdCredit, CreditDate, ShamsiCreditDate, CreditDesc, CreatedBy, CreatedDate, ShamsiCreatedDate) VALUES ('5d0a1f3c-0000-4000-8000-000000000a23', '5d0a1f3c-0000-4000-8000-000000000a22', 5000000, 2000000, '2024-07-22', '1403/05/01', N'اعتبار اولیه', '5d0a1f3c-0000-4000-8000-000000000001', '2024-07-22', '1403/05/01')
INSERT INTO [Dorsanex1403].dbo.Contacts (GContactsID, GCustomerID, ContactCode, ContactName, Semat, Mobile, Status) VALUES ('5d0a1f3c-0000-4000-8000-000000000a24', '5d0a1f3c-0000-4000-8000-000000000a22', '1', N'رضا احمدی', N'مدیر خرید', '09120000000', 1)
INSERT INTO [Dorsanex1403].dbo.CustomertCompetitor (GCCID, GCustomerID, CompanyName, CompTel, CompStaf, CompPartsType, CompBuyPrice, CompDesc) VALUES ('5d0a1f3c-0000-4000-8000-000000000a25', '5d0a1f3c-0000-4000-8000-000000000a22', N'شرکت بتا', '02133445566', N'سعیدی', N'قطعات یدکی', 1000000, '')
-- 001 more rows: a contractor's service (code 61) with its price, a production service (code 62) for the work stations, the payables and contract-wage accounts, and the year's
-- payables account in the sale settings (tblGlobalValue.GMPardakhtAccCodeID), which the goods-from-contractor screen requires and credits.
INSERT INTO [Dorsanex1403].dbo.ServiceInfo (GServiceId, ServiceCode, ServiceName, vahed1, Price) VALUES ('5d0a1f3c-0000-4000-8000-000000000971', '61', N'مونتاژ میز', N'عدد', 200000)
INSERT INTO [Dorsanex1403].dbo.ServiceInfo (GServiceId, ServiceCode, ServiceName, vahed1, Price, IsTolid) VALUES ('5d0a1f3c-0000-4000-8000-000000000974', '62', N'برش', N'عدد', 50000, 1)
INSERT INTO [Dorsanex1403].dbo.tblCoding (GAccID, AccCode, AccName) VALUES ('5d0a1f3c-0000-4000-8000-000000000972', '3101', N'حسابهای پرداختنی')
INSERT INTO [Dorsanex1403].dbo.tblCoding (GAccID, AccCode, AccName) VALUES ('5d0a1f3c-0000-4000-8000-000000000973', '8101', N'هزینه دستمزد پیمانکاری')
UPDATE [Dorsanex1403].dbo.tblGlobalValue SET GMPardakhtAccCodeID = '5d0a1f3c-0000-4000-8000-000000000972' WHERE AccYear = 1403
-- 002 basic transfers: rows of each kind for the source year Dorsanex1403 to move into Dorsanex1403B (beside the customers,
-- employee, goods, stores and service above): a detail group of staff with one sub-detail, a service group, a goods group
-- with one good, and a second user of that year.
INSERT INTO [Dorsanex1403].dbo.tblDetailGroup (GDetailID, DetailName, GroupType, GroupTypeCode, MinSubDetailCode, MaxSubDetailCode) VALUES ('5d0a1f3c-0000-4000-8000-000000000051', N'پرسنل', 2, 2, '20001', '29999')
INSERT INTO [Dorsanex1403].dbo.tblSubDetailGroup (GSubDetailID, GDetailID, SubDetailCode, SubDetailName, Status) VALUES ('5d0a1f3c-0000-4000-8000-000000000052', '5d0a1f3c-0000-4000-8000-000000000051', '20001', N'کارمند نمونه', 1)
INSERT INTO [Dorsanex1403].dbo.ServiceGroup (SGroupID, SGroupCode, SGroupName) VALUES ('5d0a1f3c-0000-4000-8000-000000000053', '1', N'خدمات پس از فروش')
INSERT INTO [Dorsanex1403].dbo.KalaGroup (GGroupID, GroupCode, GroupName, GroupKind) VALUES ('5d0a1f3c-0000-4000-8000-000000000054', '1', N'لوازم خانگی', 1)
INSERT INTO [Dorsanex1403].dbo.tblKala (GKalaID, KalaNo, KalaName, vahed1, GGroupID) VALUES ('5d0a1f3c-0000-4000-8000-000000000056', '401', N'جاروبرقی', N'عدد', '5d0a1f3c-0000-4000-8000-000000000054')
INSERT INTO [Dorsanex1403].dbo.TUA_User (uID, uPW, uName, uTitle, uActive, isAdmin, GuCode) VALUES ('sales', '1234', N'کاربر فروش', N'کارشناس فروش', 1, 0, '5d0a1f3c-0000-4000-8000-000000000055')
