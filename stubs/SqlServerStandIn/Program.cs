// Stand-in for SQL Server: a TDS listener on 127.0.0.1 that keeps each catalog in a SQLite file.
using System;
using System.Configuration;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace SqlServerStandIn
{
    static class Log
    {
        static readonly object gate = new object();
        public static string File;
        public static void Write(string s)
        {
            lock (gate)
            {
                string line = DateTime.Now.ToString("HH:mm:ss.fff") + " " + s;
                Console.WriteLine(line);
                if (File != null) System.IO.File.AppendAllText(File, line + Environment.NewLine);
            }
        }
    }

    static class Program
    {
        static string Setting(string[] args, string name, string fallback)
        {
            int i = Array.IndexOf(args, "--" + name.ToLowerInvariant());
            if (i >= 0 && i + 1 < args.Length) return args[i + 1];
            return ConfigurationManager.AppSettings[name] ?? fallback;
        }

        static int Main(string[] args)
        {
            string baseDir = AppDomain.CurrentDomain.BaseDirectory;
            int port = int.Parse(Setting(args, "Port", "14330"));
            Session.DataDir = Path.GetFullPath(Path.Combine(baseDir, Setting(args, "DataFolder", "data")));
            Session.DefaultCatalog = Setting(args, "DefaultCatalog", "master");
            Directory.CreateDirectory(Session.DataDir);
            Log.File = Path.Combine(Session.DataDir, "standin.log");

            // The seed runs once, into a catalog that has no file yet; the base schema that ships with the modules
            // (013_DORSANEXModules/sql) goes first: the config catalogs' (ConfigSchemaFile), then the year catalogs' (SchemaFile).
            string seedCatalog = Setting(args, "SeedCatalog", ""), seed = Path.Combine(baseDir, Setting(args, "SeedFile", "seed.sql"));
            if (seedCatalog != "" && File.Exists(seed) && !File.Exists(Session.FileOf(seedCatalog)))
            {
                foreach (string kind in new[] { "ConfigSchema", "Schema" })
                {
                    string schema = Path.Combine(baseDir, Setting(args, kind + "File", ""));
                    foreach (string catalog in Setting(args, kind + "Catalogs", "").Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
                    {
                        var c = new Session(); c.Login(catalog); c.Batch(File.ReadAllText(schema), null); c.Reset();
                    }
                }
                var s = new Session(); s.Login(seedCatalog); s.Batch(File.ReadAllText(seed), null); s.Reset();
                Log.Write("seeded " + seedCatalog + " from " + seed);
            }

            // Unlike SQL Server, the listener binds only the loopback address, and its default
            // port, 14330, is not SQL Server's 1433.
            var listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            Log.Write("listening on 127.0.0.1:" + port + ", data in " + Session.DataDir);
            while (true)
            {
                var client = listener.AcceptTcpClient();
                client.NoDelay = true;
                new Thread(() =>
                {
                    var session = new Session();
                    try { new TdsConnection(client, session).Run(); }
                    catch (Exception e) { Log.Write("connection ended: " + e.Message); }
                    finally { client.Close(); session.Close(); }
                }) { IsBackground = true }.Start();
            }
        }
    }
}
