namespace SecretariatModel
{
    /// <summary>A unit of the organisation chart (dbo.Structures).</summary>
    public class StructuresModel
    {
        public string stName { get; set; }
    }
}
