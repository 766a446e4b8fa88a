/*
 * Test host that runs the real Program against a SQLite file belonging to one factory instance.
 * Helpers create clients that do not follow redirects, run work in a fresh context scope, read
 * decoded pages and pull anti-forgery tokens out of them. Disposing the factory removes the file.
 */
using System.Net;
using System.Text.RegularExpressions;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Mvc.Testing;
using Microsoft.Data.Sqlite;
using Microsoft.Extensions.DependencyInjection;
using WaterProject.Models;

namespace WaterProject.Tests
{
    // The real app on its own temporary SQLite file.
    public class AppFactory : WebApplicationFactory<Program>
    {
        /// <summary>
        /// A new GUID per factory keeps each test's database separate.
        /// </summary>
        private readonly string _dbPath = Path.Combine(Path.GetTempPath(), $"waterproject-{Guid.NewGuid()}.db");

        protected override void ConfigureWebHost(IWebHostBuilder builder)
        {
            // Overrides the configured connection string, so Program's startup EnsureCreated
            // builds the schema in this file.
            builder.UseSetting("ConnectionStrings:DefaultConnection", $"Data Source={_dbPath}");
        }

        /// <summary>
        /// Redirects are not followed, so tests can read the Location header of each redirect.
        /// </summary>
        public HttpClient Browser() =>
            CreateClient(new WebApplicationFactoryClientOptions { AllowAutoRedirect = false });

        // A browser with no login, and the form token of one of its pages.
        public async Task<(HttpClient, (string, string))> Stranger(string page)
        {
            var browser = Browser();
            return (browser, ("__RequestVerificationToken", Token(await Page(await browser.GetAsync(page)))));
        }

        /// <summary>
        /// Each call gets its own scope and context, and SaveChanges runs after work, so added rows
        /// are stored before the app's next request reads them.
        /// </summary>
        public T Db<T>(Func<ApplicationDbContext, T> work)
        {
            using var scope = Services.CreateScope();
            var db = scope.ServiceProvider.GetRequiredService<ApplicationDbContext>();
            var result = work(db);
            db.SaveChanges();
            return result;
        }

        /// <summary>
        /// Saves the rows at once; EF writes the generated keys into the passed objects, and tests
        /// read those Ids back.
        /// </summary>
        public void Add(params object[] rows) => Db(db => { db.AddRange(rows); return 0; });

        public static async Task<string> Page(HttpResponseMessage response) =>
            WebUtility.HtmlDecode(await response.Content.ReadAsStringAsync());

        public static string Token(string page) =>
            Regex.Match(page, "name=\"__RequestVerificationToken\" type=\"hidden\" value=\"([^\"]+)\"").Groups[1].Value;

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            // Pooled connections can keep the file open, so they are cleared before the delete.
            SqliteConnection.ClearAllPools();
            File.Delete(_dbPath);
        }
    }
}
