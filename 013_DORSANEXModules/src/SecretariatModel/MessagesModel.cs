namespace SecretariatModel
{
    /// <summary>A letter of the user's secretariat inbox (the dashboard's incoming letters grid is typed by it).</summary>
    public class MessagesModel
    {
    }
}
