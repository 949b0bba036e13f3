namespace JalnovoAccModel
{
    /// <summary>A note of the accounting module (the dashboard's notes source is typed by it).</summary>
    public class NoteModel
    {
    }
}
