/*
 * Checks the CRM program's start against the seeded configuration database: a wrong password is
 * refused and leaves no user id, the seeded admin login is accepted, and choosing the first listed
 * company and year fills the selection form's company, year, database name and start date.
 */
using System;
using System.Configuration;
using System.Linq;
using DORSANEX.CRMDAL;
using SalMaliDAL;
using Xunit;

namespace Tests.CrmWin
{
    /// <summary>The CRM program's start: login and company choice against the seeded configuration database.</summary>
    public class CrmStartTests
    {
        /// <summary>
        /// The configuration connection string sits encoded under SqlConfig in the app config and
        /// is decoded by Decript on each read.
        /// </summary>
        static string ConfigConStr
        {
            get { return DorsanexConnectionManager.Decript(ConfigurationManager.ConnectionStrings["SqlConfig"].ConnectionString); }
        }

        [Fact]
        public void LoginRefusesWrongPasswordAndAcceptsSeededUser()
        {
            var login = new UserAccess.FormLgin(ConfigConStr, false, "");
            Assert.False(login.CheckUser("admin", "wrong"));
            // A refused login must leave uID null; only the later success sets it.
            Assert.Null(login.uID);
            Assert.True(login.CheckUser("admin", "1234"));
            Assert.Equal("admin", login.uID);
        }

        [Fact]
        public void CompanyChoiceGivesBackTheSeededYearDatabase()
        {
            var company = SalMaliData.SelectAllCompany(ConfigConStr, "0", "admin").First();
            var year = SalMaliData.SelectAllYear(ConfigConStr, company.CompanyID.ToString(), "admin", "0").First();
            var choice = new SalMali.frmSelectCompany("0", "admin", ConfigConStr);
            choice.Choose(company, year);
            Assert.Equal(company.CompanyID.ToString(), choice.CompanyID);
            Assert.Equal("1403", choice.yyear);
            Assert.Equal(year.DBName, choice.DataBaseName);
            Assert.Equal("1403/01/01", choice.FromDate);
        }
    }
}
