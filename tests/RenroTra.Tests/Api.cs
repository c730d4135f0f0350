/*
 * Builds, once per test run, an in-memory server with the program's routes and a shared client
 * that already carries Basic credentials. It also gives the tests small helpers for posting JSON,
 * running a parameterized query on the PMS database and counting delivered mail files. Static
 * fields initialize in their written order before the static constructor body runs. So UserName
 * exists before Create inserts it, and Server exists before Anonymous wraps it.
 */
using Npgsql;
using System;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Reflection;
using System.Text;
using System.Web.Configuration;
using System.Web.Http;

namespace RenroTra.Tests
{
    // Calls the routes as the program joins them (WebApiConfig.Register over an in-memory HttpServer),
    // with the Basic credentials of an ExternalUser row that it inserts; reads the database and the mails.
    public static class Api
    {
        public static readonly string UserName = "api-" + Tag();
        public static readonly HttpServer Server = Create();
        public static readonly HttpClient Client = Anonymous();

        static Api()
        {
            // Mono's System.Web, once EF6 loads it, puts in ConfigurationManager its own config system, which outside
            // a host reads machine.config alone: the tests keep the one that reads their App.config.
            var configSystem = typeof(ConfigurationManager).GetField("configSystem", BindingFlags.Static | BindingFlags.NonPublic);
            var appConfig = configSystem.GetValue(null);
            // Init is called while the App.config system is held in appConfig, so the next line
            // undoes whatever Init puts in its place.
            typeof(WebConfigurationManager).GetMethod("Init", BindingFlags.Static | BindingFlags.NonPublic).Invoke(null, null);
            configSystem.SetValue(null, appConfig);
            // The password matches the 'secret' that Create inserted for this user.
            Client.DefaultRequestHeaders.Authorization = Basic(UserName, "secret");
        }

        private static HttpServer Create()
        {
            // Mails reads this folder, so it is created up front; otherwise Directory.GetFiles
            // would throw before the first mail arrives.
            Directory.CreateDirectory(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Mail"));
            Directory.CreateDirectory(ConfigurationManager.AppSettings["BIDFilepath"]);
            Scalar("INSERT INTO \"ExternalUser\" (\"FirstName\", \"Password\") VALUES (@p0, 'secret')", UserName);
            var config = new HttpConfiguration();
            WebApiConfig.Register(config);
            return new HttpServer(config);
        }

        public static HttpClient Anonymous()
        {
            // With disposeHandler false, disposing a client made here does not dispose the shared
            // Server. The trailing slash of the base address lets relative routes such as
            // "project" append to it.
            return new HttpClient(Server, false) { BaseAddress = new Uri("http://localhost/api/solvinor/") };
        }

        public static AuthenticationHeaderValue Basic(string user, string password)
        {
            return new AuthenticationHeaderValue("Basic", Convert.ToBase64String(Encoding.UTF8.GetBytes(user + ":" + password)));
        }

        /// <summary>
        /// Ten hex characters of a fresh GUID keep names and keys from clashing with rows left by
        /// earlier runs.
        /// </summary>
        public static string Tag()
        {
            return Guid.NewGuid().ToString("N").Substring(0, 10);
        }

        public static HttpResponseMessage Post(string route, string json)
        {
            return Client.PostAsync(route, new StringContent(json, Encoding.UTF8, "application/json")).Result;
        }

        public static object Scalar(string sql, params object[] values)
        {
            using (var connection = new NpgsqlConnection(ConfigurationManager.ConnectionStrings["PMS"].ConnectionString))
            using (var command = new NpgsqlCommand(sql, connection))
            {
                connection.Open();
                for (int i = 0; i < values.Length; i++)
                {
                    command.Parameters.AddWithValue("p" + i, values[i]);
                }
                // Gives the first column of the first row, or null when the query returns no rows.
                return command.ExecuteScalar();
            }
        }

        public static int Mails(string text)
        {
            // Files here are never removed, so callers search for text that only their own test
            // produces.
            return Directory.GetFiles(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Mail")).Count(f => File.ReadAllText(f).Contains(text));
        }
    }
}
