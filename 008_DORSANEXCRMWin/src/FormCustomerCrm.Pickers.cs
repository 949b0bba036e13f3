namespace DORSANEX.CRM.Win
{
    /// <summary>Lead source picker (dbo.KnowMode), opened from the customer screen.</summary>
    public class FormKnowModeMain : FormPick<CRMModel.KnowModeModel>
    {
        /// <param name="select">passed true (pick); not read</param>
        public FormKnowModeMain(bool select) : base("نحوه آشنایی", new CRMBLL.KnowModeBLL().SelectAll()) { }

        public CRMModel.KnowModeModel CurrentKnowMode { get { return Current; } }
    }

    /// <summary>User picker (dbo.TUA_User), for the user who follows the customer.</summary>
    public class FormUserNames : FormPick<CRMModel.UserModel>
    {
        public FormUserNames() : base("کاربر", new CRMBLL.UserBLL().SelectAll()) { }

        public CRMModel.UserModel CurrentUserM { get { return Current; } }
    }

    /// <summary>Area picker (dbo.AreaGeography).</summary>
    public class FormAreaGeographyMain : FormPick<CRMModel.AreaGeographyModel>
    {
        /// <param name="kind">passed 1 (pick); not read</param>
        public FormAreaGeographyMain(int kind) : base("منطقه جغرافیایی", new CRMBLL.AreaGeographyBLL().SelectAll()) { }

        public CRMModel.AreaGeographyModel CurrentAreaGeography { get { return Current; } }
    }

    /// <summary>Route picker (dbo.Route).</summary>
    public class FormRouteMain : FormPick<CRMModel.RouteModel>
    {
        /// <param name="select">passed true (pick); not read</param>
        public FormRouteMain(bool select) : base("مسیر", new CRMBLL.RouteBLL().SelectAll()) { }

        public CRMModel.RouteModel CurrentRoute { get { return Current; } }
    }
}
