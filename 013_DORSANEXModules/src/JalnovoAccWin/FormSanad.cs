using System;

namespace JalnovoAccWin
{
    /// <summary>An accounting voucher shown read-only: the accounting module's voucher screen under this name.</summary>
    public class FormSanad : ArgessAccWin.FormSanad
    {
        public FormSanad(FormMode Mode, Guid GSanadID, SoftwareType SoftwareType) : base(ArgessAccWin.FormMode.Show, GSanadID)
        {
        }
    }
}
