/*
 * Channel of a send, written by name ("Fax" or "Email") into SendLog.txt.
 */
namespace DORSANEX.SendAndReceive
{
    public enum SendType { Fax, Email }
}
