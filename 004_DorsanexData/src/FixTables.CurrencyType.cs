/*
 * Brings the dbo.CurrencyType table in SQL Server to a set shape and content through four commands
 * sent by ExecuteCommand, in a fixed order. First a nullable CurrencyTypeCode column is added.
 * Then 154 currency rows are seeded, but only when ExecuteCommand returns true for that column
 * add. Next a clustered primary key goes on GCurrencyTypeID. Last, one row with a fixed GUID is
 * set to code 1000. Only the first result is ever checked, so the key step and the final upsert
 * run on every call, whatever the earlier steps returned.
 */
using System.Data.SqlClient;

namespace Dorsanex.Data
{
    public partial class FixTables
    {
        /// <summary>
        /// Takes no input and returns nothing, so every effect is a change in the database that
        /// ExecuteCommand reaches. The order of its four commands matters: the seed rows exist
        /// before the key is created, and the fixed-row upsert comes after both. A failure in the
        /// key step or the upsert is not reported to the caller through this method. On a repeat
        /// call, SQL Server rejects adding a column or a primary key that already exists, while the
        /// upsert just writes the same values again. Being private in the partial FixTables class,
        /// it can only be called from FixTables code.
        /// </summary>
        private void CurrencyType()
        {
            // The column is declared NULL so SQL Server can add it to a table that already holds
            // rows without needing a default value. Those existing rows get NULL for
            // CurrencyTypeCode, and only rows written later in this method get a code.
            // nvarchar(10) allows ten characters, and the largest code written here, 1000, needs
            // four. SQL Server raises an error when a column with this name already exists, so
            // this statement cannot succeed on a table that already has CurrencyTypeCode.
            var sql =
                "ALTER TABLE dbo.CurrencyType ADD CurrencyTypeCode nvarchar(10) NULL";
            // The result of the column add is the only gate in the method. The seed batch runs
            // only when ExecuteCommand returns true for that add. If it returns false, no seed row
            // is written in this call, but control still goes on to the key and the final upsert.
            // The seed INSERTs have no existence check of their own, so this gate is the only
            // thing that ties them to the call that added the column.
            if (ExecuteCommand(sql))
            {
                sql =
                    "INSERT INTO [CurrencyType] ([CurrencyTypeCode], [CurrencyTypeName], [CurrencyTypeEName], [GCurrencyTypeID]) VALUES (8, N'لک البانی', 'ALL', '44917E2D-6AAD-4F15-A59D-3009DD77EF6A')\r\n" +
                    "INSERT INTO [CurrencyType] ([CurrencyTypeCode], [CurrencyTypeName], [CurrencyTypeEName], [GCurrencyTypeID]) VALUES (12, N'دینار الجزایر', 'DZD', '3D3250BA-588C-4941-AFDE-516046E9FD9D')\r\n" +
                    "INSERT INTO [CurrencyType] ([CurrencyTypeCode], [CurrencyTypeName], [CurrencyTypeEName], [GCurrencyTypeID]) VALUES (32, N'پزو آرژانتین', 'ARS', 'C6056883-1A5A-4421-A433-C5F332104E46')\r\n" +
                    "INSERT INTO [CurrencyType] ([CurrencyTypeCode], [CurrencyTypeName], [CurrencyTypeEName], [GCurrencyTypeID]) VALUES (36, N'دلار استرالیا', 'AUD', '9D5B64E1-7AAF-44EF-A46D-9117DFE9FD5B')\r\n" +
                    "INSERT INTO [CurrencyType] ([CurrencyTypeCode], [CurrencyTypeName], [CurrencyTypeEName], [GCurrencyTypeID]) VALUES (44, N'دلار باهاماس', 'BSD', 'B820938E-B3C8-4800-B39B-24014511EE64')\r\n" +
                    "INSERT INTO [CurrencyType] ([CurrencyTypeCode], [CurrencyTypeName], [CurrencyTypeEName], [GCurrencyTypeID]) VALUES (48, N'دینار بحرین', 'BHD', 'CC43AAF9-BCB5-40CE-B59F-C70AEE76D6D3')\r\n" +
                    "INSERT INTO [CurrencyType] ([CurrencyTypeCode], [CurrencyTypeName], [CurrencyTypeEName], [GCurrencyTypeID]) VALUES (50, N'تاکا بنگلادش', 'BDT', 'F8F4EF1F-C7B2-409E-8F90-E1E17BDDE568')\r\n" +
                    "INSERT INTO [CurrencyType] ([CurrencyTypeCode], [CurrencyTypeName], [CurrencyTypeEName], [GCurrencyTypeID]) VALUES (51, N'دام ارمنستان', 'AMD', '68059A73-AF8C-4B0A-8692-2024D1CBFCF1')\r\n" +
                    "INSERT INTO [CurrencyType] ([CurrencyTypeCode], [CurrencyTypeName], [CurrencyTypeEName], [GCurrencyTypeID]) VALUES (52, N'دلار باربادوس', 'BBD', 'F4044653-1908-414F-AF3A-90557E5CEA31')\r\n" +
                    "INSERT INTO [CurrencyType] ([CurrencyTypeCode], [CurrencyTypeName], [CurrencyTypeEName], [GCurrencyTypeID]) VALUES (60, N'دلار برمودا', 'BMD', 'D32F7A87-A893-4499-B15F-0778A13AE8A0')\r\n" +
                    "INSERT INTO [CurrencyType] ([CurrencyTypeCode], [CurrencyTypeName], [CurrencyTypeEName], [GCurrencyTypeID]) VALUES (64, N'انگلتروم بوتان', 'BTN', 'C8BC184B-6C7D-472F-B995-AD4A8252E558')\r\n" +
                    "INSERT INTO [CurrencyType] ([CurrencyTypeCode], [CurrencyTypeName], [CurrencyTypeEName], [GCurrencyTypeID]) VALUES (68, N'بولیویانو بولیوی', 'BOB', '3882A9D5-6889-497C-A35E-CB2F690F9666')\r\n" +
                    "INSERT INTO [CurrencyType] ([CurrencyTypeCode], [CurrencyTypeName], [CurrencyTypeEName], [GCurrencyTypeID]) VALUES (72, N'پولا بوتساوانا', 'BWP', 'C3F93602-D30B-4E3F-A820-00FA95E3525B')\r\n" +
                    "INSERT INTO [CurrencyType] ([CurrencyTypeCode], [CurrencyTypeName], [CurrencyTypeEName], [GCurrencyTypeID]) VALUES (84, N'دلار بلیز', 'BZD', 'D59FB2A0-DB79-40D7-A941-072650A7E831')\r\n" +
                    "INSERT INTO [CurrencyType] ([CurrencyTypeCode], [CurrencyTypeName], [CurrencyTypeEName], [GCurrencyTypeID]) VALUES (90, N'دلار جزایر سلیمان', 'SBD', '81B503AA-7D8A-428C-83FD-6B184A851469')\r\n" +
                    "INSERT INTO [CurrencyType] ([CurrencyTypeCode], [CurrencyTypeName], [CurrencyTypeEName], [GCurrencyTypeID]) VALUES (96, N'دلار برونئی', 'BND', 'C6C10E5B-E751-47EF-9741-364C00667057')\r\n" +
                    "INSERT INTO [CurrencyType] ([CurrencyTypeCode], [CurrencyTypeName], [CurrencyTypeEName], [GCurrencyTypeID]) VALUES (104, N'کیات میانمار', 'MMK', '781865C4-423D-40FD-AC36-AE0D78D2E404')\r\n" +
                    "INSERT INTO [CurrencyType] ([CurrencyTypeCode], [CurrencyTypeName], [CurrencyTypeEName], [GCurrencyTypeID]) VALUES (108, N'فرانک بوروندی', 'BIF', '72A7A0E6-4A32-4EE3-8DAC-3BCA59E66C4A')\r\n" +
                    "INSERT INTO [CurrencyType] ([CurrencyTypeCode], [CurrencyTypeName], [CurrencyTypeEName], [GCurrencyTypeID]) VALUES (116, N'ریل کامبوج', 'KHR', '59973501-1AC7-44D6-BD7D-D7FE8E89560C')\r\n" +
                    "INSERT INTO [CurrencyType] ([CurrencyTypeCode], [CurrencyTypeName], [CurrencyTypeEName], [GCurrencyTypeID]) VALUES (124, N'دلار کانادا', 'CAD', '32C35A95-D7E7-4991-8A3F-7C6CF0E55E81')\r\n" +
                    "INSERT INTO [CurrencyType] ([CurrencyTypeCode], [CurrencyTypeName], [CurrencyTypeEName], [GCurrencyTypeID]) VALUES (132, N'اسکودو کیپ ورد', 'CVE', '1CD5726C-DEC5-4478-B025-C0CD9E5F5ABF')\r\n" +
                    "INSERT INTO [CurrencyType] ([CurrencyTypeCode], [CurrencyTypeName], [CurrencyTypeEName], [GCurrencyTypeID]) VALUES (136, N'دلار جزایر کیمن', 'KYD', '01C0838D-2622-47AF-A190-CBBB592A517F')\r\n" +
                    "INSERT INTO [CurrencyType] ([CurrencyTypeCode], [CurrencyTypeName], [CurrencyTypeEName], [GCurrencyTypeID]) VALUES (144, N'روپیه سریلانکا', 'LKR', '40EB461D-5CD1-4DE8-BC64-E29A32D5F5BF')\r\n" +
                    "INSERT INTO [CurrencyType] ([CurrencyTypeCode], [CurrencyTypeName], [CurrencyTypeEName], [GCurrencyTypeID]) VALUES (152, N'پزو شیلی', 'CLP', 'D84E3743-8C9E-4114-B55F-2A659112D426')\r\n" +
                    "INSERT INTO [CurrencyType] ([CurrencyTypeCode], [CurrencyTypeName], [CurrencyTypeEName], [GCurrencyTypeID]) VALUES (156, N'یوان چین', 'CNY', '0160A974-B37D-42C1-9477-F1CEECEF85EE')\r\n" +
                    "INSERT INTO [CurrencyType] ([CurrencyTypeCode], [CurrencyTypeName], [CurrencyTypeEName], [GCurrencyTypeID]) VALUES (170, N'پزو کلمبیا', 'COP', '8009149E-C69F-4691-B60D-2575D14153BC')\r\n" +
                    "INSERT INTO [CurrencyType] ([CurrencyTypeCode], [CurrencyTypeName], [CurrencyTypeEName], [GCurrencyTypeID]) VALUES (174, N'فرانک کومور', 'KMF', 'D6AEA7CA-486E-4A3A-9E7A-8CA18D995E88')\r\n" +
                    "INSERT INTO [CurrencyType] ([CurrencyTypeCode], [CurrencyTypeName], [CurrencyTypeEName], [GCurrencyTypeID]) VALUES (188, N'کلون کاستاریکا', 'CRC', '9787B47D-A7DE-4A86-99C8-F0C429FE0B62')\r\n" +
                    "INSERT INTO [CurrencyType] ([CurrencyTypeCode], [CurrencyTypeName], [CurrencyTypeEName], [GCurrencyTypeID]) VALUES (191, N'کونا کرواسی', 'HRK', '16ED8D00-4872-43DF-B6A8-F110E2168A06')\r\n" +
                    "INSERT INTO [CurrencyType] ([CurrencyTypeCode], [CurrencyTypeName], [CurrencyTypeEName], [GCurrencyTypeID]) VALUES (192, N'پزو کوبا', 'CUP', '3A9CF318-8DCC-4F75-B60C-21A5307EE051')\r\n" +
                    "INSERT INTO [CurrencyType] ([CurrencyTypeCode], [CurrencyTypeName], [CurrencyTypeEName], [GCurrencyTypeID]) VALUES (203, N'کرونا جمهوری چک', 'CZK', 'C06811AC-5B5C-447C-B454-5330C654D055')\r\n" +
                    "INSERT INTO [CurrencyType] ([CurrencyTypeCode], [CurrencyTypeName], [CurrencyTypeEName], [GCurrencyTypeID]) VALUES (208, N'کرون دانمارک', 'DKK', '05D3697C-3017-4AFB-9A77-0431ABCD1010')\r\n" +
                    "INSERT INTO [CurrencyType] ([CurrencyTypeCode], [CurrencyTypeName], [CurrencyTypeEName], [GCurrencyTypeID]) VALUES (214, N'پزو دومینیکن', 'DOP', '0A4EB47A-1483-4CEF-BC4B-6E03B12AF727')\r\n" +
                    "INSERT INTO [CurrencyType] ([CurrencyTypeCode], [CurrencyTypeName], [CurrencyTypeEName], [GCurrencyTypeID]) VALUES (222, N'کولون السالوادور', 'SVC', '1ADDFBB8-DA35-4134-B6F8-11508968ED5A')\r\n" +
                    "INSERT INTO [CurrencyType] ([CurrencyTypeCode], [CurrencyTypeName], [CurrencyTypeEName], [GCurrencyTypeID]) VALUES (230, N'بیر اتیوپی', 'ETB', 'E31C5CFF-D51F-47B7-B935-2200B8F13D4D')\r\n" +
                    "INSERT INTO [CurrencyType] ([CurrencyTypeCode], [CurrencyTypeName], [CurrencyTypeEName], [GCurrencyTypeID]) VALUES (232, N'ناکفای اریتره ', 'ERN', '4A4D6B49-14BD-40E0-919B-2634BE6EBC37')\r\n" +
                    "INSERT INTO [CurrencyType] ([CurrencyTypeCode], [CurrencyTypeName], [CurrencyTypeEName], [GCurrencyTypeID]) VALUES (238, N'پوند جزایر فالکلند', 'FKP', '97BC614F-625D-4F1B-853E-871389C5F47B')\r\n" +
                    "INSERT INTO [CurrencyType] ([CurrencyTypeCode], [CurrencyTypeName], [CurrencyTypeEName], [GCurrencyTypeID]) VALUES (242, N'دلار فیجی', 'FJD', '760BD25D-F558-4BF4-8834-9996F8DBEAE1')\r\n" +
                    "INSERT INTO [CurrencyType] ([CurrencyTypeCode], [CurrencyTypeName], [CurrencyTypeEName], [GCurrencyTypeID]) VALUES (262, N'فرانک جیبوتی', 'DJF', '8FB8C14E-B017-4B84-A0FD-908AE23B1E44')\r\n" +
                    "INSERT INTO [CurrencyType] ([CurrencyTypeCode], [CurrencyTypeName], [CurrencyTypeEName], [GCurrencyTypeID]) VALUES (270, N'دالاسی گامبیا', 'GMD', '2574561F-6EA1-4594-B7DF-64702B515173')\r\n" +
                    "INSERT INTO [CurrencyType] ([CurrencyTypeCode], [CurrencyTypeName], [CurrencyTypeEName], [GCurrencyTypeID]) VALUES (292, N'پوند جبل الطارق', 'GIP', 'E58CE1EF-D1B4-47C0-81E5-001510CD5502')\r\n" +
                    "INSERT INTO [CurrencyType] ([CurrencyTypeCode], [CurrencyTypeName], [CurrencyTypeEName], [GCurrencyTypeID]) VALUES (320, N'کوتزل گواتمالا', 'GTQ', '23FB8C7A-0ABE-49D5-B55A-20C151DC06F3')\r\n" +
                    "INSERT INTO [CurrencyType] ([CurrencyTypeCode], [CurrencyTypeName], [CurrencyTypeEName], [GCurrencyTypeID]) VALUES (324, N'فرانک گینه', 'GNF', 'A5242C41-60FF-4213-AD6A-B88E06EA67A3')\r\n" +
                    "INSERT INTO [CurrencyType] ([CurrencyTypeCode], [CurrencyTypeName], [CurrencyTypeEName], [GCurrencyTypeID]) VALUES (328, N'دلار گویان', 'GYD', 'FAB77558-24FD-4914-8108-DF1E1690FAD8')\r\n" +
                    "INSERT INTO [CurrencyType] ([CurrencyTypeCode], [CurrencyTypeName], [CurrencyTypeEName], [GCurrencyTypeID]) VALUES (332, N'گورده هائیتی', 'HTG', '582CD2EB-168A-4EB0-8735-A8E738CA83FE')\r\n" +
                    "INSERT INTO [CurrencyType] ([CurrencyTypeCode], [CurrencyTypeName], [CurrencyTypeEName], [GCurrencyTypeID]) VALUES (340, N'لمپیرا هندوراس', 'HNL', 'F4B20C22-610E-4A1B-8C2F-E685B49907E7')\r\n" +
                    "INSERT INTO [CurrencyType] ([CurrencyTypeCode], [CurrencyTypeName], [CurrencyTypeEName], [GCurrencyTypeID]) VALUES (344, N'دلار هنگ کنگ', 'HKD', '1E3BD0E3-A383-40A8-ACDA-8B5D71AE8AFF')\r\n" +
                    "INSERT INTO [CurrencyType] ([CurrencyTypeCode], [CurrencyTypeName], [CurrencyTypeEName], [GCurrencyTypeID]) VALUES (348, N'فورینت مجارستان', 'HUF', '1B1EE464-CFF6-4B2F-8B93-E50F7D539716')\r\n" +
                    "INSERT INTO [CurrencyType] ([CurrencyTypeCode], [CurrencyTypeName], [CurrencyTypeEName], [GCurrencyTypeID]) VALUES (352, N'کرونا ایسلند', 'ISK', '32BB69A9-1E5E-4AD1-BB31-188DF5AF5E60')\r\n" +
                    "INSERT INTO [CurrencyType] ([CurrencyTypeCode], [CurrencyTypeName], [CurrencyTypeEName], [GCurrencyTypeID]) VALUES (356, N'روپیه هند', 'INR', '89A77CD7-6CAD-4912-975F-FA09AFFE3A23')\r\n" +
                    "INSERT INTO [CurrencyType] ([CurrencyTypeCode], [CurrencyTypeName], [CurrencyTypeEName], [GCurrencyTypeID]) VALUES (360, N'روپیه اندونزی', 'IDR', '90584F34-741D-4DAF-B3A8-52DC6163A7D8')\r\n" +
                    "INSERT INTO [CurrencyType] ([CurrencyTypeCode], [CurrencyTypeName], [CurrencyTypeEName], [GCurrencyTypeID]) VALUES (368, N'دینار عراق', 'IQD', 'A36C7311-122D-4B11-B779-CB13D700DD22')\r\n" +
                    "INSERT INTO [CurrencyType] ([CurrencyTypeCode], [CurrencyTypeName], [CurrencyTypeEName], [GCurrencyTypeID]) VALUES (388, N'دلار جامائیکا', 'JMD', '28344331-F2D3-459F-9D20-7AF8218B8146')\r\n" +
                    "INSERT INTO [CurrencyType] ([CurrencyTypeCode], [CurrencyTypeName], [CurrencyTypeEName], [GCurrencyTypeID]) VALUES (392, N'ین ژاپن', 'JPY', '8AF18710-B987-4043-B91E-F00DB115544A')\r\n" +
                    "INSERT INTO [CurrencyType] ([CurrencyTypeCode], [CurrencyTypeName], [CurrencyTypeEName], [GCurrencyTypeID]) VALUES (398, N'تنگه قزاقستان', 'KZT', 'D371F32D-AA24-49A7-BDC0-7378D296493C')\r\n" +
                    "INSERT INTO [CurrencyType] ([CurrencyTypeCode], [CurrencyTypeName], [CurrencyTypeEName], [GCurrencyTypeID]) VALUES (400, N'دینار اردن', 'JOD', '7ED3CF5C-7574-4893-880A-DA7065CFD337')\r\n" +
                    "INSERT INTO [CurrencyType] ([CurrencyTypeCode], [CurrencyTypeName], [CurrencyTypeEName], [GCurrencyTypeID]) VALUES (404, N'شیلینیگ کنیا', 'KES', 'CFBA4E64-8FBF-43F4-956B-E9146FEC054B')\r\n" +
                    "INSERT INTO [CurrencyType] ([CurrencyTypeCode], [CurrencyTypeName], [CurrencyTypeEName], [GCurrencyTypeID]) VALUES (408, N'وون کره شمالی', 'KPW', '5B3BFC24-D5AB-4ED4-BF62-E0CD4F9C7362')\r\n" +
                    "INSERT INTO [CurrencyType] ([CurrencyTypeCode], [CurrencyTypeName], [CurrencyTypeEName], [GCurrencyTypeID]) VALUES (410, N'وون کره جنوبی', 'KRW', 'F77687CB-58CF-4A4D-9E63-857AFA17E069')\r\n" +
                    "INSERT INTO [CurrencyType] ([CurrencyTypeCode], [CurrencyTypeName], [CurrencyTypeEName], [GCurrencyTypeID]) VALUES (414, N'دینار کویت', 'KWD', 'E2648399-6155-4B2B-9D96-4593E60961EC')\r\n" +
                    "INSERT INTO [CurrencyType] ([CurrencyTypeCode], [CurrencyTypeName], [CurrencyTypeEName], [GCurrencyTypeID]) VALUES (417, N'صوم قرقیزستان', 'KGS', 'BA11272F-B405-4CE9-818B-67A5817E5F4E')\r\n" +
                    "INSERT INTO [CurrencyType] ([CurrencyTypeCode], [CurrencyTypeName], [CurrencyTypeEName], [GCurrencyTypeID]) VALUES (418, N'کیپ لائوس', 'LAK', '1F73062C-FC50-4B89-9673-4C6EBC05D112')\r\n" +
                    "INSERT INTO [CurrencyType] ([CurrencyTypeCode], [CurrencyTypeName], [CurrencyTypeEName], [GCurrencyTypeID]) VALUES (422, N'پوند لبنان', 'LBP', '3DD87DE5-8A44-4E21-A06D-282AEA78CCFA')\r\n" +
                    "INSERT INTO [CurrencyType] ([CurrencyTypeCode], [CurrencyTypeName], [CurrencyTypeEName], [GCurrencyTypeID]) VALUES (426, N'لوتی  لسوتو', 'LSL', 'D2A5F8EE-591F-40DC-9520-0F20CCE2B544')\r\n" +
                    "INSERT INTO [CurrencyType] ([CurrencyTypeCode], [CurrencyTypeName], [CurrencyTypeEName], [GCurrencyTypeID]) VALUES (430, N'دلار لیبریا', 'LRD', '3DB44B1B-67EA-4CB4-9E92-68B581EEBADD')\r\n" +
                    "INSERT INTO [CurrencyType] ([CurrencyTypeCode], [CurrencyTypeName], [CurrencyTypeEName], [GCurrencyTypeID]) VALUES (434, N'دینار لیبی', 'LYD', 'E619C9D2-F7B7-47B8-ACAF-55F37B41A309')\r\n" +
                    "INSERT INTO [CurrencyType] ([CurrencyTypeCode], [CurrencyTypeName], [CurrencyTypeEName], [GCurrencyTypeID]) VALUES (446, N'پاتاکا ماکائو', 'MOP', '8DC5E70F-00A3-4A6F-8248-FB710BD3D8E2')\r\n" +
                    "INSERT INTO [CurrencyType] ([CurrencyTypeCode], [CurrencyTypeName], [CurrencyTypeEName], [GCurrencyTypeID]) VALUES (454, N'کواچا مالاویا', 'MWK', 'F4917C08-8927-4983-8EC9-8359A28F7885')\r\n" +
                    "INSERT INTO [CurrencyType] ([CurrencyTypeCode], [CurrencyTypeName], [CurrencyTypeEName], [GCurrencyTypeID]) VALUES (458, N'رینگیت مالزی', 'MYR', '5F2C427B-A5D9-45BD-90AC-7229F7A4D78A')\r\n" +
                    "INSERT INTO [CurrencyType] ([CurrencyTypeCode], [CurrencyTypeName], [CurrencyTypeEName], [GCurrencyTypeID]) VALUES (462, N'روفیا مالدیو', 'MVR', '6C7E4CD9-47EA-44DD-BB75-2394F68C85E9')\r\n" +
                    "INSERT INTO [CurrencyType] ([CurrencyTypeCode], [CurrencyTypeName], [CurrencyTypeEName], [GCurrencyTypeID]) VALUES (478, N'اوگویای موریتانی', 'MRO', '97D36F7C-76AA-4C61-91A6-506CC3A52129')\r\n" +
                    "INSERT INTO [CurrencyType] ([CurrencyTypeCode], [CurrencyTypeName], [CurrencyTypeEName], [GCurrencyTypeID]) VALUES (480, N'روپیه موریس', 'MUR', '6DCFECE0-8220-4B38-8376-971F97AA3213')\r\n" +
                    "INSERT INTO [CurrencyType] ([CurrencyTypeCode], [CurrencyTypeName], [CurrencyTypeEName], [GCurrencyTypeID]) VALUES (484, N'پزو مکزیک', 'MXN', 'E50BB7EF-7F2C-4984-91DE-9C533A80507A')\r\n" +
                    "INSERT INTO [CurrencyType] ([CurrencyTypeCode], [CurrencyTypeName], [CurrencyTypeEName], [GCurrencyTypeID]) VALUES (496, N'توگریک مغولستان', 'MNT', '1D3B5E7B-4A74-48A1-A78D-DAF52D12FCE4')\r\n" +
                    "INSERT INTO [CurrencyType] ([CurrencyTypeCode], [CurrencyTypeName], [CurrencyTypeEName], [GCurrencyTypeID]) VALUES (498, N'لئو مولداوی', 'MDL', 'D248A777-7CF5-4666-B370-FE4511C016DF')\r\n" +
                    "INSERT INTO [CurrencyType] ([CurrencyTypeCode], [CurrencyTypeName], [CurrencyTypeEName], [GCurrencyTypeID]) VALUES (504, N'درهم مراکش', 'MAD', 'EE2E7DA9-F7A4-49E1-927F-B536C0DE7F53')\r\n" +
                    "INSERT INTO [CurrencyType] ([CurrencyTypeCode], [CurrencyTypeName], [CurrencyTypeEName], [GCurrencyTypeID]) VALUES (512, N'ریال عمان', 'OMR', '01E16FE3-65E3-4F32-AC16-1EEB5300D6EA')\r\n" +
                    "INSERT INTO [CurrencyType] ([CurrencyTypeCode], [CurrencyTypeName], [CurrencyTypeEName], [GCurrencyTypeID]) VALUES (516, N'دلار نامیبیا', 'NAD', '50053E45-B0CE-4699-A99F-5C6EAD819006')\r\n" +
                    "INSERT INTO [CurrencyType] ([CurrencyTypeCode], [CurrencyTypeName], [CurrencyTypeEName], [GCurrencyTypeID]) VALUES (524, N'روپیه نپال', 'NPR', 'CC377405-7065-4049-877C-7E2F581EA7BC')\r\n" +
                    "INSERT INTO [CurrencyType] ([CurrencyTypeCode], [CurrencyTypeName], [CurrencyTypeEName], [GCurrencyTypeID]) VALUES (532, N'گیلدر آنتیل هلند', 'ANG', 'BF7592E0-D90C-401F-8791-D124F22306CD')\r\n" +
                    "INSERT INTO [CurrencyType] ([CurrencyTypeCode], [CurrencyTypeName], [CurrencyTypeEName], [GCurrencyTypeID]) VALUES (533, N'فلورین آروبا', 'AWG', '2F8E297E-C51C-4B0D-9CCA-5AB5F746E56E')\r\n" +
                    "INSERT INTO [CurrencyType] ([CurrencyTypeCode], [CurrencyTypeName], [CurrencyTypeEName], [GCurrencyTypeID]) VALUES (548, N'واتوی  وانواتو', 'VUV', '7EFE5732-89F5-4EB1-BD07-B685103A6AA6')\r\n" +
                    "INSERT INTO [CurrencyType] ([CurrencyTypeCode], [CurrencyTypeName], [CurrencyTypeEName], [GCurrencyTypeID]) VALUES (554, N'دلار نیوزیلند', 'NZD', '05236EA1-F6BA-42FA-AA32-3F24B51DF0F4')\r\n" +
                    "INSERT INTO [CurrencyType] ([CurrencyTypeCode], [CurrencyTypeName], [CurrencyTypeEName], [GCurrencyTypeID]) VALUES (558, N'کوردوبا نیکاراگوئه', 'NIO', '73213E26-DCCD-4206-BCD6-E5EDF201C31C')\r\n" +
                    "INSERT INTO [CurrencyType] ([CurrencyTypeCode], [CurrencyTypeName], [CurrencyTypeEName], [GCurrencyTypeID]) VALUES (566, N'نایرا نیجریه', 'NGN', '710F3C72-C86A-4817-BD08-1AA67ED67309')\r\n" +
                    "INSERT INTO [CurrencyType] ([CurrencyTypeCode], [CurrencyTypeName], [CurrencyTypeEName], [GCurrencyTypeID]) VALUES (578, N'کرون نروژ', 'NOK', '96E2F0DE-BF1A-45E4-8972-B312FF279BD5')\r\n" +
                    "INSERT INTO [CurrencyType] ([CurrencyTypeCode], [CurrencyTypeName], [CurrencyTypeEName], [GCurrencyTypeID]) VALUES (586, N'روپیه پاکستان', 'PKR', '314EE3F7-7D2E-473E-B211-43CCDA615700')\r\n" +
                    "INSERT INTO [CurrencyType] ([CurrencyTypeCode], [CurrencyTypeName], [CurrencyTypeEName], [GCurrencyTypeID]) VALUES (590, N'بالبوآ پاناما', 'PAB', '7839F98E-D89B-4483-9B00-560B7D426A4C')\r\n" +
                    "INSERT INTO [CurrencyType] ([CurrencyTypeCode], [CurrencyTypeName], [CurrencyTypeEName], [GCurrencyTypeID]) VALUES (598, N'کینای پاپوآ گینه نو', 'PGK', '197621AD-E6AF-409D-B1C2-05A5EFAF26DE')\r\n" +
                    "INSERT INTO [CurrencyType] ([CurrencyTypeCode], [CurrencyTypeName], [CurrencyTypeEName], [GCurrencyTypeID]) VALUES (600, N'گوارانی پاراگوئه', 'PYG', '9166AD31-0EFD-42EA-A618-7B680DC244AE')\r\n" +
                    "INSERT INTO [CurrencyType] ([CurrencyTypeCode], [CurrencyTypeName], [CurrencyTypeEName], [GCurrencyTypeID]) VALUES (604, N'سل پرو', 'PEN', '55902145-E945-4BA5-B745-E9DBA1595B00')\r\n" +
                    "INSERT INTO [CurrencyType] ([CurrencyTypeCode], [CurrencyTypeName], [CurrencyTypeEName], [GCurrencyTypeID]) VALUES (608, N'پزو فیلیپین', 'PHP', '658C3D9E-2EAE-461B-8994-7A62DF6BB1BF')\r\n" +
                    "INSERT INTO [CurrencyType] ([CurrencyTypeCode], [CurrencyTypeName], [CurrencyTypeEName], [GCurrencyTypeID]) VALUES (634, N'ریال قطر', 'QAR', '1BC18B32-24C5-4FC0-A99F-5B14C1751332')\r\n" +
                    "INSERT INTO [CurrencyType] ([CurrencyTypeCode], [CurrencyTypeName], [CurrencyTypeEName], [GCurrencyTypeID]) VALUES (643, N'روبل روسیه', 'RUB', 'AAA32347-CFC3-4E9F-8CB6-647E86755A34')\r\n" +
                    "INSERT INTO [CurrencyType] ([CurrencyTypeCode], [CurrencyTypeName], [CurrencyTypeEName], [GCurrencyTypeID]) VALUES (646, N'فرانک رواندا', 'RWF', '7AEBC830-A314-45D6-8DF1-2A693614CC34')\r\n" +
                    "INSERT INTO [CurrencyType] ([CurrencyTypeCode], [CurrencyTypeName], [CurrencyTypeEName], [GCurrencyTypeID]) VALUES (654, N'پوند سنت هلن', 'SHP', '5FF31B1A-2303-460C-A401-C1A59EECABFD')\r\n" +
                    "INSERT INTO [CurrencyType] ([CurrencyTypeCode], [CurrencyTypeName], [CurrencyTypeEName], [GCurrencyTypeID]) VALUES (678, N'دوبرا سائوتومه و پرینسیپ', 'STD', '7C48A787-6BB3-42B5-9FB9-625C0C6EBBD3')\r\n" +
                    "INSERT INTO [CurrencyType] ([CurrencyTypeCode], [CurrencyTypeName], [CurrencyTypeEName], [GCurrencyTypeID]) VALUES (682, N'ریال عربستان سعودی', 'SAR', '47B81DBE-CA53-4E22-A79E-A5818B08FA85')\r\n" +
                    "INSERT INTO [CurrencyType] ([CurrencyTypeCode], [CurrencyTypeName], [CurrencyTypeEName], [GCurrencyTypeID]) VALUES (690, N'روپیه سیشل', 'SCR', '027BB0C5-1716-4579-9CCE-F344CA95BCFB')\r\n" +
                    "INSERT INTO [CurrencyType] ([CurrencyTypeCode], [CurrencyTypeName], [CurrencyTypeEName], [GCurrencyTypeID]) VALUES (694, N'لئون سیرالئون', 'SLL', '441B6ECC-3918-41FB-A55C-164234AE68E9')\r\n" +
                    "INSERT INTO [CurrencyType] ([CurrencyTypeCode], [CurrencyTypeName], [CurrencyTypeEName], [GCurrencyTypeID]) VALUES (702, N'دلار سنگاپور', 'SGD', 'DABC267F-7781-4433-A0D0-68981B0EA8DC')\r\n" +
                    "INSERT INTO [CurrencyType] ([CurrencyTypeCode], [CurrencyTypeName], [CurrencyTypeEName], [GCurrencyTypeID]) VALUES (704, N'دونگ ویتنام', 'VND', '61BE1DC8-A364-45C8-82CD-F59A41D1C10B')\r\n" +
                    "INSERT INTO [CurrencyType] ([CurrencyTypeCode], [CurrencyTypeName], [CurrencyTypeEName], [GCurrencyTypeID]) VALUES (706, N'شیلینگ سومالی', 'SOS', '0FAF1CAB-1998-4D12-B6E5-62019FFEF177')\r\n" +
                    "INSERT INTO [CurrencyType] ([CurrencyTypeCode], [CurrencyTypeName], [CurrencyTypeEName], [GCurrencyTypeID]) VALUES (710, N'راند افریقای جنوبی', 'ZAR', '17DF68F0-3AFA-4624-94A7-ACB37CA1FB14')\r\n" +
                    "INSERT INTO [CurrencyType] ([CurrencyTypeCode], [CurrencyTypeName], [CurrencyTypeEName], [GCurrencyTypeID]) VALUES (748, N'لیلانگنی سوازیلند', 'SZL', '8FB71D09-16D8-4580-88A7-A731918C2872')\r\n" +
                    "INSERT INTO [CurrencyType] ([CurrencyTypeCode], [CurrencyTypeName], [CurrencyTypeEName], [GCurrencyTypeID]) VALUES (752, N'کرون سوئد', 'SEK', '420C47FC-2516-4F0A-98C2-01CC8928D27C')\r\n" +
                    "INSERT INTO [CurrencyType] ([CurrencyTypeCode], [CurrencyTypeName], [CurrencyTypeEName], [GCurrencyTypeID]) VALUES (756, N'فرانک سوئیس', 'CHF', '5AF27F9B-CECB-42C0-AACE-54C63053757B')\r\n" +
                    "INSERT INTO [CurrencyType] ([CurrencyTypeCode], [CurrencyTypeName], [CurrencyTypeEName], [GCurrencyTypeID]) VALUES (760, N'پوند سوریه', 'SYP', '480307C0-B8BA-41EC-951D-443B6CFC7D15')\r\n" +
                    "INSERT INTO [CurrencyType] ([CurrencyTypeCode], [CurrencyTypeName], [CurrencyTypeEName], [GCurrencyTypeID]) VALUES (764, N'بات تایلند', 'THB', 'ED08E2E4-CD93-4B0C-BCCC-18CCAD646A53')\r\n" +
                    "INSERT INTO [CurrencyType] ([CurrencyTypeCode], [CurrencyTypeName], [CurrencyTypeEName], [GCurrencyTypeID]) VALUES (776, N'پاآنگای تونگا', 'TOP', '828A24E6-6B41-4B37-BA62-B43298604EA7')\r\n" +
                    "INSERT INTO [CurrencyType] ([CurrencyTypeCode], [CurrencyTypeName], [CurrencyTypeEName], [GCurrencyTypeID]) VALUES (780, N'دلار ترینیداد و توباگو', 'TTD', '2B1247F1-2A35-4D2C-AD8A-9E2A0B2DCF9E')\r\n" +
                    "INSERT INTO [CurrencyType] ([CurrencyTypeCode], [CurrencyTypeName], [CurrencyTypeEName], [GCurrencyTypeID]) VALUES (784, N'درهم امارات', 'AED', '42E0A358-A5F7-4B2D-ABA7-58F2B172EB93')\r\n" +
                    "INSERT INTO [CurrencyType] ([CurrencyTypeCode], [CurrencyTypeName], [CurrencyTypeEName], [GCurrencyTypeID]) VALUES (788, N'دینار تونس', 'TND', '90578162-9817-4478-8272-5A8734416009')\r\n" +
                    "INSERT INTO [CurrencyType] ([CurrencyTypeCode], [CurrencyTypeName], [CurrencyTypeEName], [GCurrencyTypeID]) VALUES (800, N'شیلینگ اوگاندا', 'UGX', 'C8328A0B-CC88-49DE-9752-A49355D0BE9E')\r\n" +
                    "INSERT INTO [CurrencyType] ([CurrencyTypeCode], [CurrencyTypeName], [CurrencyTypeEName], [GCurrencyTypeID]) VALUES (807, N'دنار مقدونیه', 'MKD', 'B924F304-CCC5-4371-A997-209BE11E3CD0')\r\n" +
                    "INSERT INTO [CurrencyType] ([CurrencyTypeCode], [CurrencyTypeName], [CurrencyTypeEName], [GCurrencyTypeID]) VALUES (818, N'پوند مصر', 'EGP', 'A4E2DFC2-7D84-4DB0-A6E9-33ABF3B020DF')\r\n" +
                    "INSERT INTO [CurrencyType] ([CurrencyTypeCode], [CurrencyTypeName], [CurrencyTypeEName], [GCurrencyTypeID]) VALUES (826, N'پوند بریتانیا', 'GBP', '3DD1B476-BB2C-4407-92EC-09F42930009C')\r\n" +
                    "INSERT INTO [CurrencyType] ([CurrencyTypeCode], [CurrencyTypeName], [CurrencyTypeEName], [GCurrencyTypeID]) VALUES (834, N'شیلینگ تانزانیا', 'TZS', '47F21865-2A04-4FC2-AD85-9AEA6DD3F214')\r\n" +
                    "INSERT INTO [CurrencyType] ([CurrencyTypeCode], [CurrencyTypeName], [CurrencyTypeEName], [GCurrencyTypeID]) VALUES (840, N'دلار ایالات متحده', 'USD', '31BABD19-507F-4B4F-8B93-C8FDC5D81BF5')\r\n" +
                    "INSERT INTO [CurrencyType] ([CurrencyTypeCode], [CurrencyTypeName], [CurrencyTypeEName], [GCurrencyTypeID]) VALUES (858, N'پزو اروگوئه', 'UYU', '3121DE14-34D5-4B7B-8BF7-40C582A68357')\r\n" +
                    "INSERT INTO [CurrencyType] ([CurrencyTypeCode], [CurrencyTypeName], [CurrencyTypeEName], [GCurrencyTypeID]) VALUES (860, N'صوم ازبکستان', 'UZS', 'C5C514E1-EF77-4452-9FB7-FC7930258275')\r\n" +
                    "INSERT INTO [CurrencyType] ([CurrencyTypeCode], [CurrencyTypeName], [CurrencyTypeEName], [GCurrencyTypeID]) VALUES (882, N'تالا ساموا', 'WST', '6F190159-A512-4484-9B55-2F45BBF7E210')\r\n" +
                    "INSERT INTO [CurrencyType] ([CurrencyTypeCode], [CurrencyTypeName], [CurrencyTypeEName], [GCurrencyTypeID]) VALUES (886, N'ریال یمن', 'YER', '609F3B2A-28A6-4CCE-9F40-1F6DA08856FE')\r\n" +
                    "INSERT INTO [CurrencyType] ([CurrencyTypeCode], [CurrencyTypeName], [CurrencyTypeEName], [GCurrencyTypeID]) VALUES (901, N'دلار تایوان', 'TWD', 'D43AD991-BB16-450F-AC28-C7509AE116E2')\r\n" +
                    "INSERT INTO [CurrencyType] ([CurrencyTypeCode], [CurrencyTypeName], [CurrencyTypeEName], [GCurrencyTypeID]) VALUES (931, N'پزو تبدیل پذیرکوبا', 'CUC', '0C651E74-F06F-4F30-8316-C418FA864263')\r\n" +
                    "INSERT INTO [CurrencyType] ([CurrencyTypeCode], [CurrencyTypeName], [CurrencyTypeEName], [GCurrencyTypeID]) VALUES (933, N'روبل بلاروس', 'BYR', '17A55F89-CDDD-44AB-B18F-624BEEFBE867')\r\n" +
                    "INSERT INTO [CurrencyType] ([CurrencyTypeCode], [CurrencyTypeName], [CurrencyTypeEName], [GCurrencyTypeID]) VALUES (934, N'منات ترکمنستان', 'TMT', '19422798-3CFA-449D-B2E9-C092B3B932CF')\r\n" +
                    "INSERT INTO [CurrencyType] ([CurrencyTypeCode], [CurrencyTypeName], [CurrencyTypeEName], [GCurrencyTypeID]) VALUES (936, N'سدی غنا', 'GHS', '70A5A261-1F2B-43AE-BB11-83FFF7B264BB')\r\n" +
                    "INSERT INTO [CurrencyType] ([CurrencyTypeCode], [CurrencyTypeName], [CurrencyTypeEName], [GCurrencyTypeID]) VALUES (937, N'بولیوار ونزوئلا', 'VEF', '09F5FED3-7B5A-42E6-9AE3-952462785104')\r\n" +
                    "INSERT INTO [CurrencyType] ([CurrencyTypeCode], [CurrencyTypeName], [CurrencyTypeEName], [GCurrencyTypeID]) VALUES (938, N'پوند سودان', 'SDG', 'CF4F5A82-AB36-44CC-B802-60B67204DAB9')\r\n" +
                    "INSERT INTO [CurrencyType] ([CurrencyTypeCode], [CurrencyTypeName], [CurrencyTypeEName], [GCurrencyTypeID]) VALUES (941, N'دینار صربستان', 'RSD', 'BB2A5B5F-76A1-44E0-A62B-2E4E729ABD8E')\r\n" +
                    "INSERT INTO [CurrencyType] ([CurrencyTypeCode], [CurrencyTypeName], [CurrencyTypeEName], [GCurrencyTypeID]) VALUES (943, N'متیکال  موزامبیک', 'MZN', '1B56591B-32E9-4BAC-B294-BE452E8B9763')\r\n" +
                    "INSERT INTO [CurrencyType] ([CurrencyTypeCode], [CurrencyTypeName], [CurrencyTypeEName], [GCurrencyTypeID]) VALUES (944, N'منات آذربایجان', 'AZN', '912E3BA1-B515-40DB-9A09-1B22A470EA09')\r\n" +
                    "INSERT INTO [CurrencyType] ([CurrencyTypeCode], [CurrencyTypeName], [CurrencyTypeEName], [GCurrencyTypeID]) VALUES (946, N'لئو رومانی', 'RON', 'D2448778-B504-4322-BDE6-AA6337EEC5BC')\r\n" +
                    "INSERT INTO [CurrencyType] ([CurrencyTypeCode], [CurrencyTypeName], [CurrencyTypeEName], [GCurrencyTypeID]) VALUES (949, N'لیره ترکیه', 'TRY', 'A3A0BEB4-5265-4961-8D54-FEBC63C360BE')\r\n" +
                    "INSERT INTO [CurrencyType] ([CurrencyTypeCode], [CurrencyTypeName], [CurrencyTypeEName], [GCurrencyTypeID]) VALUES (950, N'فرانک سی\u200Cاف\u200Cای آفریقای میانه', 'XAF', 'B67E990E-E050-4070-81D7-5B9E0A0DC2B5')\r\n" +
                    "INSERT INTO [CurrencyType] ([CurrencyTypeCode], [CurrencyTypeName], [CurrencyTypeEName], [GCurrencyTypeID]) VALUES (951, N'دلار شرق کارائیب', 'XCD', '8F8D2053-D8DE-470A-87B3-6EFA042FED4C')\r\n" +
                    "INSERT INTO [CurrencyType] ([CurrencyTypeCode], [CurrencyTypeName], [CurrencyTypeEName], [GCurrencyTypeID]) VALUES (952, N'فرانک سی\u200Cاف\u200Cای آفریقای غربی', 'XOF', '652B7A27-50B3-4FE8-9C8B-4EF0C7181998')\r\n" +
                    "INSERT INTO [CurrencyType] ([CurrencyTypeCode], [CurrencyTypeName], [CurrencyTypeEName], [GCurrencyTypeID]) VALUES (953, N'فرانک اقیانوس آرام', 'XPF', 'D1F84DEC-F764-40D2-84D0-CCB50DB72CB0')\r\n" +
                    "INSERT INTO [CurrencyType] ([CurrencyTypeCode], [CurrencyTypeName], [CurrencyTypeEName], [GCurrencyTypeID]) VALUES (967, N'کواچای زامبیا', 'ZMW', 'E1257AEA-59BF-4112-BC86-0201C970FE84')\r\n" +
                    "INSERT INTO [CurrencyType] ([CurrencyTypeCode], [CurrencyTypeName], [CurrencyTypeEName], [GCurrencyTypeID]) VALUES (968, N'دلار سورینام', 'SRD', '3BBF7431-8D3E-4F90-BCDE-78986B334A4C')\r\n" +
                    "INSERT INTO [CurrencyType] ([CurrencyTypeCode], [CurrencyTypeName], [CurrencyTypeEName], [GCurrencyTypeID]) VALUES (969, N'آریاری ماداگاسکار', 'MGA', '487A4E84-F03A-4E72-90AE-F8DFFFB269FC')\r\n" +
                    "INSERT INTO [CurrencyType] ([CurrencyTypeCode], [CurrencyTypeName], [CurrencyTypeEName], [GCurrencyTypeID]) VALUES (971, N'افغانی افغانستان', 'AFN', 'D04D0260-1E47-4F30-AD26-7670A87CB0A5')\r\n" +
                    "INSERT INTO [CurrencyType] ([CurrencyTypeCode], [CurrencyTypeName], [CurrencyTypeEName], [GCurrencyTypeID]) VALUES (972, N'سامانی تاجیکستان', 'TJS', 'A97B57C8-F30A-4A9D-806D-A87A4E217485')\r\n" +
                    "INSERT INTO [CurrencyType] ([CurrencyTypeCode], [CurrencyTypeName], [CurrencyTypeEName], [GCurrencyTypeID]) VALUES (973, N'کوانزای آنگولا', 'AOA', '93E68BA0-74B5-41D8-8E4C-A7E79DB9A0E2')\r\n" +
                    "INSERT INTO [CurrencyType] ([CurrencyTypeCode], [CurrencyTypeName], [CurrencyTypeEName], [GCurrencyTypeID]) VALUES (974, N'روبل بلاروس', 'BYR', '85302EF1-E870-4DC8-B802-782BAC12D2D5')\r\n" +
                    "INSERT INTO [CurrencyType] ([CurrencyTypeCode], [CurrencyTypeName], [CurrencyTypeEName], [GCurrencyTypeID]) VALUES (975, N'لو بلغارستان', 'BGN', 'F7BA1723-6BCF-4FC7-B496-FC1509E33648')\r\n" +
                    "INSERT INTO [CurrencyType] ([CurrencyTypeCode], [CurrencyTypeName], [CurrencyTypeEName], [GCurrencyTypeID]) VALUES (976, N'فرانک کنگو', 'CDF', '0F645BEF-4682-415A-8A97-3F4BD78ACF6E')\r\n" +
                    "INSERT INTO [CurrencyType] ([CurrencyTypeCode], [CurrencyTypeName], [CurrencyTypeEName], [GCurrencyTypeID]) VALUES (977, N'مارک تبدیل پذیر بوسنی و هرزگوین', 'BAM', '8492F4C3-371E-4D09-9DE9-5F0F7BFF0151')\r\n" +
                    "INSERT INTO [CurrencyType] ([CurrencyTypeCode], [CurrencyTypeName], [CurrencyTypeEName], [GCurrencyTypeID]) VALUES (978, N'یورو اتحادیه اروپا', 'EUR', 'FA55F106-6686-4256-8051-BBC10863CE1B')\r\n" +
                    "INSERT INTO [CurrencyType] ([CurrencyTypeCode], [CurrencyTypeName], [CurrencyTypeEName], [GCurrencyTypeID]) VALUES (980, N'هریونا اوکراین', 'UAH', '26B6DC6E-593E-40F9-A2E2-A16EBC91A3AE')\r\n" +
                    "INSERT INTO [CurrencyType] ([CurrencyTypeCode], [CurrencyTypeName], [CurrencyTypeEName], [GCurrencyTypeID]) VALUES (981, N'لاری گرجستان', 'GEL', 'A45076CD-DC22-4076-A338-6A9F745B31EC')\r\n" +
                    "INSERT INTO [CurrencyType] ([CurrencyTypeCode], [CurrencyTypeName], [CurrencyTypeEName], [GCurrencyTypeID]) VALUES (985, N'زلوتی لهستان', 'PLN', '032D84BE-B59A-445F-80D1-BE62F01CF658')\r\n" +
                    "INSERT INTO [CurrencyType] ([CurrencyTypeCode], [CurrencyTypeName], [CurrencyTypeEName], [GCurrencyTypeID]) VALUES (986, N'رئال برزیل', 'BRL', '3010FA4C-A022-4594-96D5-8977795145EF')";
                // The return value is discarded here, so a failed seed batch looks the same to
                // this method as a successful one. Either way, control moves on to the key step.
                // Because the seed is written before the key is created, the key's uniqueness
                // check covers these rows as well as any rows the table already held.
                ExecuteCommand(sql);
            }
            // Creates a clustered primary key on GCurrencyTypeID, so rows are stored in GUID order
            // and each GUID may appear only once. SQL Server refuses to create it if
            // GCurrencyTypeID is nullable, holds duplicate values, or the table already has a
            // primary key. IGNORE_DUP_KEY = OFF makes any later duplicate insert raise an error
            // instead of being skipped. STATISTICS_NORECOMPUTE = OFF leaves automatic statistics
            // updates on. ON [PRIMARY] places the index in the primary filegroup.
            sql = "ALTER TABLE dbo.CurrencyType ADD CONSTRAINT\r\n" +
                  "\tPK_CurrencyType PRIMARY KEY CLUSTERED\r\n" +
                  "\t(\r\n" +
                  "\tGCurrencyTypeID\r\n" +
                  "\t) WITH( STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]";
            // The outcome of the key step is not checked. On a call where PK_CurrencyType already
            // exists, SQL Server rejects this command, and the method still goes on to the upsert
            // below.
            ExecuteCommand(sql);

            // An upsert keyed on one fixed GUID. IF EXISTS with SELECT TOP 1 1 stops at the first
            // matching row. It then either rewrites that row's code, Persian name and English
            // code, or inserts a new row with the same four values. Either branch leaves the
            // GUID's row with code 1000, name N'ریال ایران' and English code 'IRR'. Code 1000 is
            // above every seeded code (the highest is 986), so it repeats none of them. Unlike the
            // seed, this step can run again: a later call finds the row and writes identical
            // values.
            sql = "IF EXISTS (SELECT TOP 1 1 FROM [CurrencyType] WHERE [GCurrencyTypeID] = '8C48881B-6040-4BD1-A2CE-7D3FBE92F06F')\r\n" +
                  "BEGIN\r\n" +
                  "\tUPDATE [CurrencyType] SET [CurrencyTypeCode] = 1000, [CurrencyTypeName] = N'ریال ایران', [CurrencyTypeEName] = 'IRR'\r\n" +
                  "\tWHERE [GCurrencyTypeID] = '8C48881B-6040-4BD1-A2CE-7D3FBE92F06F'\r\n" +
                  "END\r\n" +
                  "ELSE\r\n" +
                  "BEGIN\r\n" +
                  "\tINSERT INTO [CurrencyType] ([CurrencyTypeCode], [CurrencyTypeName], [CurrencyTypeEName], [GCurrencyTypeID])\r\n" +
                  "\tVALUES (1000, N'ریال ایران', 'IRR', '8C48881B-6040-4BD1-A2CE-7D3FBE92F06F')\r\n" +
                  "END";
            // This command runs on every call, whatever the column add returned, so this row's
            // values are applied even when the seed batch was skipped. Its result is also
            // discarded, so the method reports no outcome to its caller for any of its four
            // commands.
            ExecuteCommand(sql);
        }

    }
}
