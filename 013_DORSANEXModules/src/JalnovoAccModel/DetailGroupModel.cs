namespace JalnovoAccModel
{
    /// <summary>A detail group (dbo.tblDetailGroup) with its kind and the range of its sub-detail codes.</summary>
    public class DetailGroupModel : ArgessAccModel.DetailGroupModel
    {
        public int GroupType { get; set; }
        public string MinSubDetailCode { get; set; }
        public string MaxSubDetailCode { get; set; }
    }
}
