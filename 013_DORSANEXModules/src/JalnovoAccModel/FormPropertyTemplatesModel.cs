namespace JalnovoAccModel
{
    /// <summary>A grid template of a form: the accounting module's template (ArgessAccModel) under this module's name.</summary>
    public class FormPropertyTemplatesModel : ArgessAccModel.FormPropertyTemplatesModel
    {
    }
}
