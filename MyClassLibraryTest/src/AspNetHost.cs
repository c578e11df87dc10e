using System;
using System.IO;
using System.Web;
using System.Web.Hosting;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using SqlServerStandIn;

namespace MyClassLibrary.Test
{
    /// <summary>
    /// Runs test code on a request inside a real ASP.NET application domain, made once from a temp
    /// folder that holds a Web.config and bin/ with the test output's files. Its connection string
    /// points at the SQL Server stand-in, started here with the sysMenuBase schema.
    /// </summary>
    [TestClass]
    public class AspNetHost : MarshalByRefObject
    {
        private const string WebConfig = @"<?xml version=""1.0""?>
<configuration>
  <connectionStrings>
    <add name=""SqlDbConnStr"" connectionString=""Data Source=127.0.0.1,{0}"" />
  </connectionStrings>
  <appSettings>
    <add key=""SettingsConnStr"" value=""Data Source=settings"" />
  </appSettings>
</configuration>
";

        private static string siteDir;
        private static TdsServer server;
        private static AspNetHost host;

        /// <summary>
        /// Runs job on a request for page.aspx with the query string given, and returns what the
        /// response holds after job's own result is written to it. Job must capture no variables,
        /// so that it can be handed to the other domain.
        /// </summary>
        public static string Run(Func<string> job, string query = "")
        {
            if (host == null)
            {
                server = new TdsServer(0);
                server.RunFile(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "sysMenuBase.sql"));
                server.Start();
                siteDir = Path.Combine(Path.GetTempPath(), "MyClassLibraryTest-" + Guid.NewGuid());
                string binDir = Path.Combine(siteDir, "bin");
                Directory.CreateDirectory(binDir);
                foreach (string file in Directory.GetFiles(AppDomain.CurrentDomain.BaseDirectory))
                {
                    File.Copy(file, Path.Combine(binDir, Path.GetFileName(file)));
                }
                File.WriteAllText(Path.Combine(siteDir, "Web.config"), string.Format(WebConfig, server.Port));
                host = (AspNetHost)ApplicationHost.CreateApplicationHost(typeof(AspNetHost), "/", siteDir);
            }
            return host.Execute(job, query);
        }

        public static string SiteDir
        {
            get { return siteDir; }
        }

        public static int DbPort
        {
            get { return server.Port; }
        }

        public string Execute(Func<string> job, string query)
        {
            StringWriter output = new StringWriter();
            HttpContext.Current = new HttpContext(new SimpleWorkerRequest("page.aspx", query, output));
            try
            {
                HttpContext.Current.Response.Write(job());
                HttpContext.Current.Response.Flush();
                return output.ToString();
            }
            finally
            {
                HttpContext.Current = null;
            }
        }

        public override object InitializeLifetimeService()
        {
            return null;
        }

        [AssemblyCleanup]
        public static void DeleteSite()
        {
            if (siteDir != null)
            {
                Directory.Delete(siteDir, true);
            }
        }
    }
}
