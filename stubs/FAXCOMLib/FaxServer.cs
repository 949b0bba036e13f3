// Stand-in for FAXCOMLib (the Windows fax service COM library; fax hardware can't be had here):
// a connected server queues each sent document into a FaxOutbox folder in the temp folder, with
// a text file of its recipient fields.
using System;
using System.IO;

namespace FAXCOMLib
{
    public interface FaxServer
    {
        void Connect(string ServerName);
        object CreateDocument(string FileName);
        void Disconnect();
    }

    public interface FaxDoc
    {
        string RecipientName { get; set; }
        string FaxNumber { get; set; }
        string CoverpageSubject { get; set; }
        string DisplayName { get; set; }
        string RecipientTitle { get; set; }
        string Tsid { get; set; }
        int Send();
    }

    public class FaxServerClass : FaxServer
    {
        internal string Outbox;

        public void Connect(string ServerName)
        {
            // Unlike the Windows fax service, this stub connects to no server. It makes a folder
            // under the temp path named after ServerName, and Send copies the document there with
            // a text file of the recipient fields instead of transmitting it.
            Outbox = Path.Combine(Path.GetTempPath(), "FaxOutbox", ServerName);
            Directory.CreateDirectory(Outbox);
        }

        public object CreateDocument(string FileName)
        {
            if (Outbox == null) throw new InvalidOperationException("The fax server is not connected.");
            if (!File.Exists(FileName)) throw new FileNotFoundException("The document to fax does not exist.", FileName);
            return new FaxDocClass { Server = this, FileName = FileName };
        }

        public void Disconnect() { Outbox = null; }
    }

    public class FaxDocClass : FaxDoc
    {
        internal FaxServerClass Server;
        internal string FileName;
        static int lastJob;
        public string RecipientName { get; set; }
        public string FaxNumber { get; set; }
        public string CoverpageSubject { get; set; }
        public string DisplayName { get; set; }
        public string RecipientTitle { get; set; }
        public string Tsid { get; set; }

        /// <summary>Queues the document and returns its job id.</summary>
        public int Send()
        {
            if (Server.Outbox == null) throw new InvalidOperationException("The fax server is not connected.");
            int job = System.Threading.Interlocked.Increment(ref lastJob);
            string stem = Path.Combine(Server.Outbox, DateTime.Now.ToString("yyyyMMddHHmmss") + "-" + job);
            File.Copy(FileName, stem + Path.GetExtension(FileName), true);
            File.WriteAllLines(stem + ".txt", new[] { FaxNumber, RecipientName, RecipientTitle, CoverpageSubject, DisplayName, Tsid });
            return job;
        }
    }
}
