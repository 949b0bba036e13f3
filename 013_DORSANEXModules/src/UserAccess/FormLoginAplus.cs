namespace UserAccess
{
    /// <summary>The production accounting program's name of the login form.</summary>
    public class FormLoginAplus : FormLgin
    {
        public FormLoginAplus(string SqlConfig, bool flag, string title) : base(SqlConfig, flag, title) { }
    }
}
