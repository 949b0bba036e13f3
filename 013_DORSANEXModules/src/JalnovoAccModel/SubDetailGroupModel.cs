namespace JalnovoAccModel
{
    /// <summary>A sub-detail (dbo.tblSubDetailGroup) of the accounting module under this name.</summary>
    public class SubDetailGroupModel : ArgessAccModel.SubDetailGroupModel
    {
    }
}
