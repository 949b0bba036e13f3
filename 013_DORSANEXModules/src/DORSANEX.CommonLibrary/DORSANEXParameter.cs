namespace DORSANEX.CommonLibrary
{
    /// <summary>A named value handed to a report.</summary>
    public class DORSANEXParameter
    {
        public string ParameterName { get; set; }
        public object ParameterValue { get; set; }
    }
}
