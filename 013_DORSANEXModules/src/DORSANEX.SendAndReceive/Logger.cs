using System;
using System.IO;
using System.Windows.Forms;

namespace DORSANEX.SendAndReceive
{
    /// <summary>Log of sent faxes and mails: one tab-separated line per attempt in SendLog.txt beside the program.</summary>
    public static class Logger
    {
        public static string LogFile = Path.Combine(Application.StartupPath, "SendLog.txt");

        public static void SaveReportLog(SendType type, string receiver, string subject, ExecutiveResult result, DateTime time, string message)
        {
            File.AppendAllText(LogFile, string.Join("\t", time.ToString("yyyy-MM-dd HH:mm:ss"), type, receiver, subject, result, message) + Environment.NewLine);
        }
    }
}
