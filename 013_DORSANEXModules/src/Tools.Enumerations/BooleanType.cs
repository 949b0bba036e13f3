namespace Tools.Enumerations
{
    /// <summary>A setting that is on, off, or the control's default (def).</summary>
    public enum BooleanType { def, True, False }
}
