/*
 * Outcome of a send attempt, written by name into each SendLog.txt line.
 */
namespace DORSANEX.SendAndReceive
{
    public enum ExecutiveResult { Succeed, Failed }
}
