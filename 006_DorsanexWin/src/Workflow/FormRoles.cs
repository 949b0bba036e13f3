/*
 * Maps each form that has a workflow to a fixed GUID and a numeric code. WfForms gives the forms
 * codes 1 through 18, and the FormRoles table holds one FormRole per code with the same order and
 * names, so casting a WfForms value to int finds its row. Lookups go by GUID or by code through
 * List.Find. Because FormRole is a struct, a miss returns a default value with an empty GUID, code
 * 0 and a null name, not null.
 */
using System;
using System.Collections.Generic;

namespace Dorsanex.Win.Workflow
{
    /// <summary>
    /// فرمهای مختلف با گردش کار
    /// </summary>
    public enum WfForms
    {
        /// <summary>
        /// Starting at 1 makes the later members count up in order (Customer 2 through OrderStock
        /// 18), matching the codes given in the FormRoles table.
        /// </summary>
        SaleFactor = 1,
        Customer,
        Employ,
        CenterBase,
        ProjectInfo,
        Vizitor,
        LC,
        Tafzil,
        KalaGroup,
        Kala,
        ServiceGroup,
        ServiceInfo,
        SaleInquery,
        SaleRequest,
        PreFactor,
        SaleReturnFactor,
        RecieptStock,
        OrderStock
    }
    
    public struct FormRole
    {
        /// <summary>
        /// Chaining to this() zero-initialises the struct so the auto-property setters may be
        /// called in the constructor body.
        /// </summary>
        public FormRole(Guid GFormID, int formCode, string name)
            : this()
        {
            this.Uuid = GFormID;
            this.FormCode = formCode;
            this.FormName = name;
        }

        public Guid Uuid { get; private set; }
        public int FormCode { get; private set; }
        public string FormName { get; private set; }
    }

    public static class FormRoles
    {
        /// <summary>
        /// Filled once by the static constructor and never changed afterwards, so lookups only read
        /// it.
        /// </summary>
        private static List<FormRole> _roles;

        static FormRoles()
        {
            _roles = new List<FormRole>
            {
                new FormRole(new Guid("3712AF6D-1572-485C-BB98-62DE6AA187D1"),
                    1, "SaleFactor"),
                new FormRole(new Guid("36A25ACD-BA26-4417-A75C-C5209592652E"), 2, "Customer"),
                new FormRole(new Guid("1520DBD1-DDEC-4A8C-9A04-895040401E6F"), 3, "Employ"),
                new FormRole(new Guid("2290FE55-B93E-4408-9D5F-95E7290115F8"), 4, "CenterBase"),
                new FormRole(new Guid("B9561999-7B66-42C0-8988-2BAAAAC41169"), 5, "ProjectInfo"),
                new FormRole(new Guid("6BBE1005-CB79-4653-9F37-FF4C336FC42B"), 6, "Vizitor"),
                new FormRole(new Guid("EC048B78-23A4-432A-80A6-8443CF2CEF4C"), 7, "LC"),
                new FormRole(new Guid("ABE6D6B1-5FE1-47AD-8A46-19EF70870B64"), 8, "Tafzil"),
                new FormRole(new Guid("D512EA57-0978-4155-B8DA-0669DD74971B"), 9, "KalaGroup"),
                new FormRole(new Guid("D0A1DD23-602F-4149-B82B-182D0A3E7997"), 10, "Kala"),
                new FormRole(new Guid("15882931-1614-4B84-A7AF-7F11B33A7F27"), 11, "ServiceGroup"),
                new FormRole(new Guid("2077B3CB-5631-41B6-A6B1-D9317932BC6E"), 12, "ServiceInfo"),
                new FormRole(new Guid("E3CDB6C3-52EA-4B33-8081-F260C99827C7"), 13, "SaleInquery"),
                new FormRole(new Guid("10DE3C4E-0BED-4EA0-A5CE-61510EB48FDC"), 14, "SaleRequest"),
                new FormRole(new Guid("04980B17-6C3A-475C-894E-897C20EC650A"), 15, "PreFactor"),
                new FormRole(new Guid("0730E540-7A05-4901-8C09-66122FA2F79E"), 16, "SaleReturnFactor"),
                new FormRole(new Guid("F296DC23-D1DA-4A75-AA31-73BD1D0DBAAA"), 17, "RecieptStock"),
                new FormRole(new Guid("810EBAF7-038B-44F5-A25E-6AF53D91A7C6"), 18, "OrderStock"),
            };
        }

        /// <summary>
        /// Scans the list in order and returns the first FormRole whose GUID matches, or the
        /// default FormRole when none does.
        /// </summary>
        public static FormRole GetRole(Guid uuid)
        {
            return _roles.Find(r => r.Uuid == uuid);
        }

        /// <summary>
        /// For example, GetRole(4) returns the CenterBase entry, and GetRole(0) returns the default
        /// FormRole because no entry has code 0.
        /// </summary>
        public static FormRole GetRole(int formCode)
        {
            return _roles.Find(r => r.FormCode == formCode);
        }
    }
}
