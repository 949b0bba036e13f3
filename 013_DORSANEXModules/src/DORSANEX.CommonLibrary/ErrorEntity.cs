namespace DORSANEX.CommonLibrary
{
    /// <summary>One line of a list of problems found by a check (such as a good whose stock would not suffice).</summary>
    public class ErrorEntity
    {
        public string ErrorMessage { get; set; }
    }
}
